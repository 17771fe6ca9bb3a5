// Replaces the lightweight XMLParser plug-in's XMLNode: reads a parsed document by path, element
// names and indexes joined by '>' ("ROOT>0>table>3"), ending in "@name" for an attribute.
using System.Linq;
using System.Xml.Linq;

public class XMLNode
{
	XContainer mContainer;

	internal XMLNode(XContainer container)
	{
		mContainer = container;
	}

	public XMLNodeList GetNodeList(string path)
	{
		string[] parts = path.Split('>');
		return new XMLNodeList(Find(parts).Elements(parts[parts.Length - 1]).ToList());
	}

	// A missing attribute gives null.
	public string GetValue(string path)
	{
		string[] parts = path.Split('>');
		return (string)((XElement)Find(parts)).Attribute(parts[parts.Length - 1].Substring(1));
	}

	// Follows the name/index pairs before the last part of the path.
	XContainer Find(string[] parts)
	{
		XContainer node = mContainer;
		for (int i = 0; i + 1 < parts.Length; i += 2)
		{
			node = node.Elements(parts[i]).ElementAt(int.Parse(parts[i + 1]));
		}
		return node;
	}
}

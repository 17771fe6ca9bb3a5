// Replaces the lightweight XMLParser plug-in: parses XML text (with System.Xml) into an XMLNode.
using System.Xml.Linq;

public class XMLParser
{
	public XMLNode Parse(string content)
	{
		return new XMLNode(XDocument.Parse(content));
	}
}

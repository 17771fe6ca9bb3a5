// Replaces the lightweight XMLParser plug-in's XMLNodeList: the elements found by a path.
using System.Collections.Generic;
using System.Xml.Linq;

public class XMLNodeList
{
	List<XElement> mElements;

	internal XMLNodeList(List<XElement> elements)
	{
		mElements = elements;
	}

	public int Count { get { return mElements.Count; } }
}

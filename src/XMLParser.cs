/*
 * Turns XML into nested XMLNodes, each holding _name, its trimmed direct text as _text, and one
 * XMLNodeList per child element name, in document order.
 */
using System.Xml;

public class XMLParser
{
	public XMLNode Parse(string content)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(content);
		// The root is the document itself, named "#document", with its top element in a list.
		return Node(doc);
	}

	XMLNode Node(XmlNode x)
	{
		XMLNode node = new XMLNode();
		node["_name"] = x.Name;
		string text = "";
		foreach (XmlNode c in x.ChildNodes)
		{
			if (c is XmlElement)
			{
				if (!node.ContainsKey(c.Name))
				{
					node[c.Name] = new XMLNodeList();
				}
				((XMLNodeList)node[c.Name]).Add(Node(c));
			}
			else if (c is XmlText || c is XmlCDataSection)
			{
				text += c.Value;
			}
		}
		node["_text"] = text.Trim();
		return node;
	}
}

/// <summary>
/// A Hashtable that XMLParser fills with a node's name, text and child lists.
/// </summary>
public class XMLNode : System.Collections.Hashtable
{
}

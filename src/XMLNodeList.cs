/// <summary>
/// An ArrayList holding every child XMLNode that shares one element name.
/// </summary>
public class XMLNodeList : System.Collections.ArrayList
{
}

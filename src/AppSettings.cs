using UnityEngine;
using System.Collections.Generic;

public class AppSettings
{
	private static bool banner;
	private static string boundle;
	
	private static float screenWidth;
	private static float screenHeight;
	
	private static SystemLanguage language = SystemLanguage.Unknown;
		
	static AppSettings() 
	{
		//Prepare XmlParser --------------------------------------------------
		string configAddress = "AppSettings";

		TextAsset xmlText = Resources.Load(configAddress) as TextAsset;
		XMLParser parser = new XMLParser();
		XMLNode xmlDoc = parser.Parse(xmlText.text);
		
		// Find body node that includes all  others
		XMLNodeList body = (XMLNodeList)xmlDoc["body"];
		
		// Find Build node --------------------------------------------------------
		XMLNodeList build = FindNode(body, "Build");
	
		// Find  Banner node
		XMLNodeList banners = FindNode(build, "Banner");
		banner = bool.Parse(GetValue(banners, "Banner"));
		
		// Find BundleIdentifier node
		XMLNodeList bounles = FindNode(build, "BundleIdentifier");
		boundle = GetValue(bounles, "BundleIdentifier");

		//Получение языка
		XMLNodeList langs = FindNode(build, "Language");
		string str = GetValue(langs, "Language");
		
		List<string> l = new List<string>();
		while(str.IndexOf(";") > 0)
		{
			int index = str.IndexOf(";");
			l.Add(str.Substring(0, index));
			str = str.Substring(index + 1);
		}
		if(str.Length > 0)
			l.Add(str);
		
		language = GetLanguage(l);
		
		//Screen resolution
		screenWidth = Screen.width;
		screenHeight = banner ? Screen.height * 0.84f : Screen.height;
	}
	
	public static bool	Banner 				{get {return banner;}}
	public static string	Boundle 			{get {return boundle;}}
	
	public static float 	ScreenWidth 		{get {return screenWidth;}}
	public static float 	ScreenHeight 		{get {return screenHeight;}}
	
	public static SystemLanguage Language 	{get{return language;}}
		
	/// <summary>
	/// Finds the node in XMLNodeList.
	/// </summary>
	/// <returns>
	/// The node.
	/// </returns>
	/// <param name='source'>
	/// Source.
	/// </param>
	/// <param name='key'>
	/// Key.
	/// </param>
	private static XMLNodeList FindNode(XMLNodeList source, object key)
	{
		try
		{
			XMLNodeList result = null;
			
			foreach(XMLNode node in source)
			{
				if(node.ContainsKey(key))
				{
					result = (XMLNodeList)node[key];
				}
			}
			
			return result;
		}
		catch(System.Exception e)
		{
			Debug.Log("FindNode: " + e.Message);
			return null;
		}
	}
	
	/// <summary>
	/// Gets the value from XMLNodeList.
	/// </summary>
	/// <returns>
	/// The value.
	/// </returns>
	/// <param name='source'>
	/// Source.
	/// </param>
	/// <param name='key'>
	/// Key.
	/// </param>
	private static string GetValue(XMLNodeList source, object key)
	{
		try
		{
			string result = string.Empty;
			
			foreach(XMLNode node in source)
			{
				if(node["_name"].ToString() == key.ToString())
				{	
					result = node["_text"].ToString();
				}
			}

			return result;
		}
		catch(System.Exception e)
		{
			Debug.Log("FindNode: " + e.Message);
			return null;
		}
	}
	
	// Найти язык в данным из XML на основе языка системы
	private static SystemLanguage GetLanguage(List<string> langs)
	{
		SystemLanguage result = SystemLanguage.Unknown;
		
		foreach(string lang in langs)
		{
			SystemLanguage current = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), lang); 
			if(Application.systemLanguage == current)
				result = current;
		}
		
		if(result != SystemLanguage.Unknown)
			return result;
			
		if(langs.Count > 0)
			return (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), langs[0]); 
		
		return SystemLanguage.English;
	}
}

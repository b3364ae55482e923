/*
 * Scans the Resources text file named by AppSettings.Language, reloaded on each call, for a
 * key=value line, returning the first match's value or else the key itself.
 */
using UnityEngine;

public static class Localizator
{
	public static string GetString(string key)
	{
		TextAsset asset = Resources.Load("Localization/" + AppSettings.Language) as TextAsset;
		if (asset != null)
		{
			foreach (string line in asset.text.Split('\n'))
			{
				int i = line.IndexOf('=');
				if (i > 0 && line.Substring(0, i) == key)
				{
					return line.Substring(i + 1).TrimEnd('\r');
				}
			}
		}
		return key;
	}
}

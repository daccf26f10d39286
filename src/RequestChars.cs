using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The request, at the start of the menu and game scenes, for the characters the scene's labels
/// draw, so the dynamic font holds their glyphs before the first frame shows them. Glyphs belong
/// to the renderer, which here is the engine's stand-in and draws nothing, so the request keeps
/// the set of characters asked for.
/// </summary>
public class RequestChars
{
	private static RequestChars pInstance = null;

	public static RequestChars GetInstance()
	{
		if (pInstance == null)
		{
			pInstance = new RequestChars();
		}
		return pInstance;
	}

	/// <summary>The characters asked for by the last Set_Start, each once.</summary>
	public string m_strRequested = string.Empty;

	public void Set_Start()
	{
		HashSet<char> chars = new HashSet<char>();
		foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
		{
			if (label.text != null)
			{
				chars.UnionWith(label.text);
			}
		}
		m_strRequested = new string(new List<char>(chars).ToArray());
	}
}

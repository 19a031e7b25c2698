// Stand-in for the SocialConnector share plug-in: prints what it would share.
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string textureUrl)
	{
		Engine.Print("share", text + (url != null ? " " + url : "") + (textureUrl != null ? " [" + textureUrl + "]" : ""));
	}
}

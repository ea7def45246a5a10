// Stand-in for the share plug-in: prints what would be shared.
using UnityEngine;

public static class SocialConnector
{
	public static void Share( string text, string url, string imagePath )
	{
		Debug.Log( "Share: " + text + " " + url + " " + imagePath );
	}
}

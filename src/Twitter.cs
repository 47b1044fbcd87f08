/*
 * Opens Twitter's status page in the browser with the URL-escaped text, logging the text first.
 */
using UnityEngine;

public static class Twitter
{
		static	void tweet (string text)
		{
				var url = "http://twitter.com/?status=" + WWW.EscapeURL (text);
    Debug.Log(text);
				Application.OpenURL (url);
		}

		public static	void Tweet (string text)
		{
				tweet (text);
		}
}

// Stand-in of the sign-in and sharing service: it signs nobody in and posts nothing; the share
// dialog only logs the post it was given.
using System.Collections.Generic;
using UnityEngine;

public enum FacebookSessionLoginBehavior { SUPPRESS_SSO }

public static class FacebookAndroid
{
	public static void init(bool printDebug) { }
	public static void setSessionLoginBehavior(FacebookSessionLoginBehavior loginBehavior) { }
	public static void showFacebookShareDialog(Dictionary<string, object> parameters)
	{
		List<string> fields = new List<string>();
		foreach (KeyValuePair<string, object> p in parameters) fields.Add(p.Key + "=" + p.Value);
		Debug.Log("Share dialog: " + string.Join(", ", fields));
	}
}

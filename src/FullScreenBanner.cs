/*
 * Calls a static method on an Android Java class and, when DebugMode is set, draws the outcome of
 * the last call as a full-screen label.
 */
using UnityEngine;
using System;

public class FullScreenBanner : MonoBehaviour {
	public bool DebugMode;

	/// <summary>
	/// Holds the result of the most recent Show call: "Success!" or the caught exception's message.
	/// It stays empty until Show runs.
	/// </summary>
	string msg = string.Empty;

	public void Show()
	{
		try
		{
			using (AndroidJavaObject pluginClass = new AndroidJavaObject("com.am.unity.Events"))
				pluginClass.CallStatic("showInterstitial");

			msg = "Success!";
		}
		catch (Exception e)
		{
			msg = e.Message;
		}
	}

	void OnGUI()
	{
		if (DebugMode)
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), msg);
	}
}

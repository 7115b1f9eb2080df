using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// This class is a test implementation to show how to listen for notifications from the
/// NativeNotificationAgent. Note that the MonoBehaviour should not be connected to a GameObject
/// for this to operate correctly. Install it manually in the scene.
/// </summary>
public class NativeNotificationListener : MonoBehaviour
{
	public bool debug = true;
	
	private static bool _instanceFound = false;
	
	void Awake()
	{
		NativeNotificationAgent.RetainGameObject(ref _instanceFound, gameObject);
	}
	
	void OnEnable()
	{
		NativeNotificationAgent.OnNotificationClicked += OnNotificationClicked;
	}
	
	void OnDisable()
	{
		NativeNotificationAgent.OnNotificationClicked -= OnNotificationClicked;
	}

	void OnNotificationClicked(Dictionary<string, string> notification)
	{
		// The notification must carry "action", and "actioninfo" for both known actions; a missing
		// key makes the indexer throw. Any other action is ignored.
		if (notification["action"]=="opengame") {
			// For opengame, actioninfo is appended to the market details URL as the package id.
			Application.OpenURL ("market://details?id="+notification["actioninfo"]);
		} else if (notification["action"]=="openurl") {
			string link = notification["actioninfo"];
			// For openurl, only absolute http or https links are opened.
			if (IsWebLink (link))
				Application.OpenURL (link);
			else if (debug)
				Debug.Log (GetType().ToString() + "::OnNotificationClicked ignored link that is not http or https");
		}
	}

	/// <summary>
	/// Returns false for null, relative links and any other scheme.
	/// </summary>
	private static bool IsWebLink(string link)
	{
		Uri uri;
		return link != null
			&& Uri.TryCreate (link, UriKind.Absolute, out uri)
			&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
	}
}

// Stand-in for the local notification plugin: the Player's "notify" command stands for a tap on a
// notification and raises OnNotificationClicked with its fields.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NativeNotificationAgent
{
	public static Action<Dictionary<string, string>> OnNotificationClicked;

	static GameObject retained;

	public static void RetainGameObject(ref bool instanceFound, GameObject listener)
	{
		NativeGCMAgent.Retain(ref instanceFound, ref retained, listener);
	}

	public static void NotificationClicked(Dictionary<string, string> notification)
	{
		NativeGCMAgent.Raise(OnNotificationClicked, notification);
	}
}

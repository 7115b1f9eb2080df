// Stand-in for the push plugin's event agent: the events that the push service raises, and the
// keeping of one listener object across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NativeGCMAgent
{
	public static Action<string> OnDeviceRegistered;
	public static Action<string> OnFailedToRegisterDevice;
	public static Action OnDeviceUnregistered;
	public static Action<string> OnFailedToUnregisterDevice;
	public static Action<string> OnMessageSentToCloud;
	public static Action<string, string> OnFailedToSendMessageToCloud;
	public static Action<string, string> OnDeviceRegistrationIdPosted;
	public static Action<string, string> OnFailedToPostDeviceRegistrationId;
	public static Action<Dictionary<string, string>> OnNotificationReceived;

	static GameObject retained;

	/// <summary>Keeps the first listener across scene loads; a later one is destroyed.</summary>
	public static void RetainGameObject(ref bool instanceFound, GameObject listener)
	{
		Retain(ref instanceFound, ref retained, listener);
	}

	internal static void Retain(ref bool instanceFound, ref GameObject kept, GameObject listener)
	{
		if (instanceFound && kept)
		{
			UnityEngine.Object.DestroyObject(listener);
			return;
		}
		instanceFound = true;
		kept = listener;
		UnityEngine.Object.DontDestroyOnLoad(listener);
	}

	internal static void Raise<T>(Action<T> handlers, T value)
	{
		if (handlers != null) handlers(value);
	}
}

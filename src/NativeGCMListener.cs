/*
 * Registers the device for push messages at startup and reports the registration id to a remote
 * server. Awake passes the static _instanceFound flag by reference to
 * NativeGCMAgent.RetainGameObject and calls NativeGCM.Instance() early. Start initialises it with
 * one project id and the garteren.houseadslink base address, then requests registration. OnEnable
 * and OnDisable add and remove the same nine handlers on NativeGCMAgent's static events, so the
 * listener gets events only while enabled. On successful registration, a coroutine uploads the id
 * together with bundle and device identifiers. Every other handler only logs, and only when _debug
 * is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This class is a test implementation to show how to listen for notifications from the
/// NativeGCMAgent. Note that the MonoBehaviour should not be connected to a GameObject
/// for this to operate correctly. Install it manually in the scene.
/// </summary>
public class NativeGCMListener : MonoBehaviour {
	/// <summary>
	/// Gates the logging in every handler and has no other effect.
	/// </summary>
	private bool _debug = true;

	/// <summary>
	/// Static, so it is shared by every instance of this class; passing it by ref lets
	/// RetainGameObject read and update it.
	/// </summary>
	private static bool _instanceFound = false;

	void Awake()
	{
		NativeGCMAgent.RetainGameObject(ref _instanceFound, gameObject);

		// The returned instance is discarded; the call only makes sure NativeGCM.Instance() has
		// run before Start.
		NativeGCM.Instance();
	}

	void Start()
	{
		// A single project id is used, filled in from garteren.GAndroidPushNotId.
		string[] strProjects = new string[]{
		"" };
		
		// The array has one slot, so Init receives exactly this one project id.
		strProjects [0] = garteren.GAndroidPushNotId;
		Debug.Log ("startup "+strProjects[0]);

		// Init is called before RegisterDevice within the same Start.
		NativeGCM.Instance().Init(strProjects, true, garteren.houseadslink);
		NativeGCM.Instance().RegisterDevice();
	}
	
	void OnEnable()
	{
		// Listen to all GCM events
		NativeGCMAgent.OnDeviceRegistered			+= OnDeviceRegistered;
		NativeGCMAgent.OnFailedToRegisterDevice		+= OnFailedToRegisterDevice;
		NativeGCMAgent.OnDeviceUnregistered			+= OnDeviceUnregistered;
		NativeGCMAgent.OnFailedToUnregisterDevice	+= OnFailedToUnregisterDevice;
		NativeGCMAgent.OnMessageSentToCloud			+= OnMessageSentToCloud;
		NativeGCMAgent.OnFailedToSendMessageToCloud	+= OnFailedToSendMessageToCloud;
		NativeGCMAgent.OnDeviceRegistrationIdPosted	+= OnDeviceRegistrationIdPosted;
		NativeGCMAgent.OnFailedToPostDeviceRegistrationId		+= OnFailedToPostDeviceRegistrationId;
		NativeGCMAgent.OnNotificationReceived 		+= OnNotificationReceived;
	}
	
	void OnDisable()
	{
		// Remove all event handlers
		NativeGCMAgent.OnDeviceRegistered			-= OnDeviceRegistered;
		NativeGCMAgent.OnFailedToRegisterDevice		-= OnFailedToRegisterDevice;
		NativeGCMAgent.OnDeviceUnregistered			-= OnDeviceUnregistered;
		NativeGCMAgent.OnFailedToUnregisterDevice	-= OnFailedToUnregisterDevice;
		NativeGCMAgent.OnMessageSentToCloud			-= OnMessageSentToCloud;
		NativeGCMAgent.OnFailedToSendMessageToCloud	-= OnFailedToSendMessageToCloud;
		NativeGCMAgent.OnDeviceRegistrationIdPosted	-= OnDeviceRegistrationIdPosted;
		NativeGCMAgent.OnFailedToPostDeviceRegistrationId		-= OnFailedToPostDeviceRegistrationId;
		NativeGCMAgent.OnNotificationReceived 		-= OnNotificationReceived;
	}
	
	void OnDeviceRegistered(string registrationId)
	{
		// The upload runs as a coroutine on this component, so the handler returns at once.
		// Destroying the component or deactivating its GameObject stops the upload.
		StartCoroutine (savecodenow (registrationId));
		if(_debug)
			Debug.Log(GetType().ToString() + "::OnDeviceRegistered fired. registrationId -> " + registrationId);	
	}

	IEnumerator savecodenow(string code)
	{
		// Builds a GET request to androidpush.php under houseadslink with the query parameters
		// savedevicecode, bid and deviceid.
		WWW www = new WWW(garteren.houseadslink+"/androidpush.php?savedevicecode="+code+
			"&bid="+garteren.GBundleId+
			"&deviceid="+SystemInfo.deviceUniqueIdentifier);
		// Waits for the request to finish; the response is not read.
		yield return www;
	}
	
	void OnFailedToRegisterDevice(string err)
	{
		if(_debug)
			Debug.Log(GetType().ToString() + "::OnFailedToRegisterDevice fired. Error -> " + err);	
	}
	
	void OnDeviceUnregistered()
	{
		if(_debug)
			Debug.Log(GetType().ToString() + "::OnDeviceUnregistered fired.");	
	}
	
	void OnFailedToUnregisterDevice(string err)
	{
		if(_debug)
			Debug.Log(GetType().ToString() + "::OnFailedToUnregisterDevice fired. Error -> " + err);	
	}
	
	void OnMessageSentToCloud(string msgId)
	{
		if(_debug)
			Debug.Log(GetType().ToString() + "::OnMessageSentToCloud fired. msgId -> " + msgId);	
	}
	
	void OnFailedToSendMessageToCloud(string msgId, string err)
	{
		if(_debug)
			Debug.Log(GetType().ToString() + "::OnFailedToSendMessageToCloud fired. msgId -> " + msgId + ", Error -> " + err);	
	}
	
	void OnDeviceRegistrationIdPosted(string registrationId, string response)
	{
		if(_debug)
			Debug.Log(GetType().ToString() + "::OnDeviceRegistrationIdPosted fired. registrationId -> " + registrationId + ", response -> " + response);	
	}
	
	void OnFailedToPostDeviceRegistrationId(string registrationId, string err)
	{
		if(_debug)
			Debug.Log(GetType().ToString() + "::OnFailedToPostDeviceRegistrationId fired. registrationId -> " + registrationId + ", Error -> " + err);	
	}
	
	void OnNotificationReceived(Dictionary<string, string> notification)
	{
		if(_debug) {
			// Only the field count is logged on this line; the loop below prints each key and
			// value pair.
			Debug.Log(GetType().ToString() + "::OnNotificationReceived fired. notification.fields -> " + notification.Count);	
			
			// The keys are copied into a list, so the loop indexes a snapshot instead of
			// enumerating the dictionary.
			List<string> keyList = new List<string>(notification.Keys);
			
			for (int i = 0; i < keyList.Count; i++) {
				string key = keyList[i];
				// Entries with a null key or value are skipped. For example, 3 fields with one
				// null value log the count and then 2 lines.
				if (key == null)
					continue;
				string val = notification[key];
				if (val == null)
					continue;
				
				Debug.Log("notification[\"" + key + "\"] -> " + val);
			}
		}
	}
	
}

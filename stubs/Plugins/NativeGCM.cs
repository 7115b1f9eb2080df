// Stand-in for the push (GCM) plugin: there is no push service here. RegisterDevice answers at once
// through NativeGCMAgent, with a registration id made from the project id and this device.
using UnityEngine;

public class NativeGCM
{
	static NativeGCM instance;
	string[] projectIds = new string[0];

	public static NativeGCM Instance()
	{
		if (instance == null) instance = new NativeGCM();
		return instance;
	}

	public void Init(string[] projectIds, bool debug, string serverUrl)
	{
		this.projectIds = projectIds;
		if (debug) Debug.Log("NativeGCM: init for " + string.Join(",", projectIds) + ", server " + serverUrl);
	}

	public void RegisterDevice()
	{
		if (projectIds.Length == 0 || string.IsNullOrEmpty(projectIds[0]))
			NativeGCMAgent.Raise(NativeGCMAgent.OnFailedToRegisterDevice, "no project id");
		else
			NativeGCMAgent.Raise(NativeGCMAgent.OnDeviceRegistered, projectIds[0] + "-" + SystemInfo.deviceUniqueIdentifier);
	}
}

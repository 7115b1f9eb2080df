// Stand-in for the screenshot-to-gallery plugin: there is no screen or gallery here, so Save waits
// for the end of the frame, prints where the picture would go and raises ScreenshotFinishedSaving.
using System;
using System.Collections;
using UnityEngine;

public static class ScreenshotManager
{
	public static event Action<string> ScreenshotFinishedSaving;

	public static IEnumerator Save(string fileName, string albumName, bool callback)
	{
		yield return new WaitForEndOfFrame();
		string path = albumName + "/" + fileName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
		Engine.Print("screenshot saved: " + path);
		if (callback && ScreenshotFinishedSaving != null) ScreenshotFinishedSaving(path);
	}
}

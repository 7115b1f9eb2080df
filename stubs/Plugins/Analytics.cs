// Stand-in for the analytics plugin: an event hit is printed instead of sent.
using UnityEngine;

public class Analytics
{
	public static readonly Analytics gua = new Analytics();

	public void sendEventHit(string category, string action, string label)
	{
		Engine.Print("analytics event sent: " + category + " " + action + (label == null ? "" : " " + label));
	}
}

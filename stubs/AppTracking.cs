// Stand-in for the app-tracking SDK: prints each tracked event.
using UnityEngine;

public enum MVRAppEvent { CUSTOM }

public static class MVRAppTracking
{
	public static void Track(MVRAppEvent appEvent, string label) => Engine.Out.WriteLine("[track] " + appEvent + " " + label);
}

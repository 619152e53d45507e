// The promo cube and the app-tracking demo.
using UnityEngine;

public static partial class Scenes
{
	static void Promo()
	{
		Common();
	}

	static void DemoAppTrackingScene()
	{
		Common();
	}
}

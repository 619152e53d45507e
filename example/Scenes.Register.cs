// The registration forms (side-by-side with the gaze keyboard, and flat with touch) and the billing demo.
using UnityEngine;

public static partial class Scenes
{
	static void Registro(bool sbs)
	{
		Common();
	}

	static void DemoBillingScene()
	{
		Common();
	}
}

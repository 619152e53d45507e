/*
 * Base for objects the gaze ray notifies when it starts and stops pointing at them.
 */
using UnityEngine;

using UnityEngine.UI;

public abstract class MVRRayCasterListener : MonoBehaviour {

	public abstract void OnRaycastEnter();
	public abstract void OnRaycastExit();
}

/*
 * Base for hidden input gestures; a subclass calls RaiseActivation once its sequence completes.
 */
using UnityEngine;


using UnityEngine.EventSystems;



public abstract class HackActivator : MonoBehaviour {

	public delegate void OnActivate();

	public OnActivate OnActivated;

	protected void RaiseActivation() {
		if (OnActivated != null) {
			OnActivated();
		}
	}

}

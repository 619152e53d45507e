/*
 * Restores the starting local rotation after animation runs each frame.
 */
using UnityEngine;

public class AnimatedMeshRotation : MonoBehaviour {
	
	private Quaternion rotation;
	
	// Use this for initialization
	void Start () {
		rotation = this.transform.localRotation;
	}
	
	void LateUpdate () {
		this.transform.localRotation = rotation;
	}
}

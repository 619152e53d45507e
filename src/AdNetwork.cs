using UnityEngine;

/// <summary>
/// Start and OnAdStatusChanged are empty, so this component currently does nothing.
/// </summary>
public class AdNetwork : MonoBehaviour {
	public AdNetwork() {}
	// Use this for initialization
	void Start () {
	}
	
	void OnAdStatusChanged () {
	}
	
}

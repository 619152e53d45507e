using UnityEngine;

/// <summary>
/// Logs when a collision with this object starts and ends.
/// </summary>
public class SandCollisionEvents : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision col)
	{
		Debug.Log("aleta dentro");
	}
	void OnCollisionExit(Collision col)
	{
		Debug.Log("aleta fuera");
	}
}

using UnityEngine;

/// <summary>
/// Bobs 0.5 units vertically and sways yaw 1.5 degrees around its start pose.
/// </summary>
public class GiantGrouper : MonoBehaviour {

	private Vector3 initPos;
	private Vector3 initRot;

	// Use this for initialization
	void Start () {
		initPos = transform.position;
		initRot = transform.rotation.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 pos = initPos;
		pos.y += Mathf.Sin(Time.time) * 0.5F;
		Vector3 rot = initRot;
		rot.y += Mathf.Sin(Time.time * 2.0F) * 1.5F;

		transform.rotation = Quaternion.Euler(rot);
		transform.position = pos;
	}
}

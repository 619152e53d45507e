using UnityEngine;
using System.Collections.Generic; 

// Clase que orienta los billboards según la rotación de la cámara, conservando su rotación inicial
public class Billboards : MonoBehaviour {
	public GameObject playerEye;
	public Camera curCamera;
	public float EnabledDistance = 60;
	private GameObject[] billboards;
	private Dictionary<object, Vector3> _initialRotation = new Dictionary<object, Vector3>();//save initial rotation

	// Use this for initialization
	void Start () {
		// Only objects tagged at Start are handled; later ones are ignored.
		billboards = GameObject.FindGameObjectsWithTag("Billboard");
		//save initial rotation
		foreach(GameObject billboard in billboards)
		_initialRotation[billboard] = billboard.transform.eulerAngles ;
	}

	// Update is called once per frame
	void Update () {
		if (curCamera == null)
			curCamera = Camera.main;
		if (curCamera != null)
		foreach(GameObject billboard in billboards) {
			Renderer rend = billboard.GetComponent<Renderer>();
			// Only the z gap is compared, so objects far off to the side still count as near.
			rend.enabled = Mathf.Abs(curCamera.transform.position.z - billboard.transform.position.z) < EnabledDistance;
			if(rend.enabled && rend.isVisible)
			{
				Vector3 halfTurn = new Vector3(0.0f, 180.0f, 0.0f);
				// The camera's Euler angles plus a 180 degree yaw are added to the saved rotation,
				// so the billboard turns with the camera.
				Vector3 finalRotation = _initialRotation[billboard] + curCamera.transform.eulerAngles + halfTurn ;
				billboard.transform.eulerAngles = finalRotation ;
			}
		}
	}
}

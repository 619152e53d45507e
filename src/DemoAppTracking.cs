using UnityEngine;

public class DemoAppTracking : MonoBehaviour {

	// Use this for initialization
	void Start () {

		MVRAppTracking.Track(MVRAppEvent.CUSTOM, "started");
	}

	//Button to switch to the next scene
	void OnGUI() {
		
		// Bottom-left button: half the screen width wide and a twelfth of the width tall.
		if (GUI.Button(new Rect(0, Screen.height-Screen.width/12f, Screen.width/2f, Screen.width/12f), "Next scene")) {
			Application.LoadLevel(1);
		}
	}
}

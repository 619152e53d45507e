// Stand-in for the Google VR SDK's gaze pointer: raycasts from Camera.main's centre each frame, tells the gazed
// IGvrGazeResponder when the gaze enters and leaves it, and triggers it on the viewer trigger (a click or a tap).
using UnityEngine;

public interface IGvrGazeResponder
{
	void OnGazeEnter();
	void OnGazeExit();
	void OnGazeTrigger();
}

public class GvrGaze : MonoBehaviour
{
	IGvrGazeResponder gazed;

	void Update()
	{
		Camera cam = Camera.main;
		IGvrGazeResponder now = null;
		if (cam != null && Physics.Raycast(new Ray(cam.transform.position, cam.transform.forward), out RaycastHit hit))
			now = hit.collider.GetComponent<IGvrGazeResponder>();
		if (now != gazed) {
			gazed?.OnGazeExit();
			gazed = now;
			gazed?.OnGazeEnter();
		}
		if (gazed != null && Input.GetMouseButtonDown(0)) gazed.OnGazeTrigger();
	}
}

/*
 * Keeps either both eye cameras or the flat camera object active, never both; Awake applies the
 * inspector's sbs value and makes this the static active camera, so the last MVRCamera to wake is
 * the one GetActiveCamera returns.
 */
using UnityEngine;

// Cámara del visor: dos ojos (side-by-side) o la cámara plana "Camera no-SBS".
public class MVRCamera : MonoBehaviour {
	public Camera leftEye;
	public Camera rightEye;
	public GameObject noSBSCamera;
	public bool sbs = true;

	private static MVRCamera activeCamera;

	public static MVRCamera GetActiveCamera() {
		return activeCamera;
	}

	void Awake () {
		activeCamera = this;
		SetSBS(sbs);
	}

	public void EnableSBS() {
		SetSBS(true);
	}

	public void DisableSBS() {
		SetSBS(false);
	}

	public bool IsSBS() {
		return sbs;
	}

	void SetSBS(bool on) {
		sbs = on;
		leftEye.gameObject.SetActive(on);
		rightEye.gameObject.SetActive(on);
		noSBSCamera.SetActive(!on);
	}
}

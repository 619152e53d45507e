using UnityEngine;

/// <summary>
/// Logs the screen position of the first detected face once the device camera is ready.
/// </summary>
public class DemoAR : MonoBehaviour
{
	//Camera-related members
	public MVRDeviceCamera deviceCamera;
	private MVRFaceDetection faceDetection;

	private void Start() {

		deviceCamera.SetOnReadyDelegate(this.OnCameraReady);
	}

	//AR Demo
	void OnCameraReady() {

		Debug.Log("OnCameraReady");

		WebCamTexture texture = deviceCamera.GetCameraTexture();

		// Detection is created only after the camera texture exists; until then Update returns
		// early every frame.
		faceDetection = new MVRFaceDetection();		
		faceDetection.Init(texture, 1, 200);
	}

	void Update () {

		//Waiting until camera is ready to start AR detection...
		if (faceDetection == null) return;

		//Async detection. Remember in this case the result from image processing will be retrieved in the next frame!
		faceDetection.TestAsync();

		if (faceDetection.GetNumFaces() > 0)
		{
			// Only face 0 is examined. A confidence at or below 0.3 is logged as unclear and gives
			// no position.
			if (faceDetection.GetConfidence(0) > 0.3f)
			{
				Vector3 facePos = faceDetection.GetFacePosition(0);
				facePos = deviceCamera.CameraToScreenPoint(facePos);
				Debug.Log("Rostro detectado en la posición: " + facePos);
			}
			else
			{
				Debug.Log("Detección confusa");
			}
		}
		else
		{
			//No detection, we could detect patterns or whatever...
		}
	}
}

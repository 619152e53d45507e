/*
 * Handles photographing animals. Objects registered with AddTargetable keep their colliders off
 * except during TakePhoto, which raycasts from a fixed screen point. On an Animal-tagged hit
 * closer than its minDistance, it records positions and calls CheckPhoto 0.1 s later to judge the
 * shot and update the album. Each shot also starts a fading flash and a blinking target image, and
 * takingPhoto blocks new shots until the fade ends.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class ScoutingMode : MonoBehaviour {

	public GameObject noSBSCamera;
	public AudioSource playerAudio;
	public AudioClip photoSound;
	public GUITexture flash;
	public GUITexture targetImg;
	public Camera cam;

	public static bool disableNextPhoto = false;

	public UserMessage msg;

	private Vector3 target;
	private bool takingPhoto = false;
	private static List<GameObject> targetables;

	//UI SUPPORT
	public Button photoButton;
	public GameObject gameInterface;

	/// <summary>
	/// The static list is recreated here, so registrations need this Awake to have run, and any
	/// made before it are dropped.
	/// </summary>
	void Awake () {
		targetables = new List<GameObject>();
	}

	// Use this for initialization
	void Start () {
		targetImg.enabled = false;
		takingPhoto = false;
		disableNextPhoto = false;
		// Screen sizes are integers, so the aim point uses integer division: 1920x1080 gives (480,
		// 540).
		target = new Vector3(Screen.width / 4, Screen.height / 2, 0);

		photoOK = MVRTranslations.GetText ("Nueva foto en tu álbum.{n}Te faltan {0} para completarlo");
		photoOKSBS = MVRTranslations.GetText ("Nueva foto en tu álbum. Te faltan {0}.{n}{n}Mantén botón derecho{n}para ver el álbum");
		photoMoved = MVRTranslations.GetText ("Foto movida");
		photoFar = MVRTranslations.GetText ("Debes acercarte más");
		photoAlready = MVRTranslations.GetText ("Ya tienes ese animal");
		photoCongrats = MVRTranslations.GetText ("¡ENHORABUENA!{n}¡Acabas de completar el album!");

		MVRInput.rightButton.AddPressedDelegate(OnPhotoButtonPressed);

		//UI
		bool prevActive = gameInterface.active;
		gameInterface.SetActive(true);
		photoButton.gameObject.active = true;
		photoButton.AddPressedDelegate(OnPhotoUIButtonPressed);
		gameInterface.SetActive(prevActive);
	}

	private void PhotoAction(){
		// A pending disableNextPhoto swallows exactly one request.
		if(disableNextPhoto) {
			disableNextPhoto = false;
			return;
		}
		if(GameManager.IsPaused()) {
			return;
		}
		TakePhoto();
	}

	public void OnPhotoUIButtonPressed () {
		Debug.Log("foto");
		if(gameInterface.active) {
			PhotoAction();
		}
	}

	public void OnShotButtonClick () {
		Debug.Log ("Disparo");
	}

	private void OnPhotoButtonPressed () {
		Debug.Log("foto");
		if (MVRInput.rightButton.cancelNextClick)
			return;
		if (GameManager.gameMode == GameManager.PHOTO_MODE){
			PhotoAction();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}



	//Animal stuff
	private Vector3 camLastPos;
	private Vector3 camLastPos2;
	private Vector3 curAnimalPos;
	private Vector3 curCamPos;
	private GameObject curAnimal;

	//checks whether the photographed animal was captured
	void CheckPhoto () {

		// Animal displacement minus camera displacement is their relative motion: if both shifted
		// 1 unit the same way it is 0. More than 2 units rejects the shot.
		Vector3 animalMove = curAnimal.transform.position - curAnimalPos;
		Vector3 camMove = curCamPos - cam.transform.position;
		float moveUser = (animalMove+camMove).magnitude;

		if (moveUser > 2.0f) {
			msg.ShowMessage(string.Format(photoMoved), 4.0f);
		} else {
			int prevPhotos = AlbumMenu.GetPhotosLeft();
			AlbumMenu.SetCaptured(curAnimal.name);
			int photosLeft = AlbumMenu.GetPhotosLeft();
			// If AlbumMenu's remaining count did not drop, this animal was already captured;
			// reaching 0 means the album is complete.
			int capturedDiff = prevPhotos - photosLeft;
			if(capturedDiff <= 0){
				msg.ShowMessage(photoAlready, 3.0f);
			} else if(photosLeft <= 0){
				msg.ShowMessage(string.Format(photoCongrats), 4.0f);
			} else {
				if(noSBSCamera.active){
					msg.ShowMessage(string.Format(photoOK, photosLeft), 4.0f);
				} else {
					msg.ShowMessage(string.Format(photoOKSBS, photosLeft), 4.0f);
				}
			}
		}
	}

	string photoOKSBS; //FORMAT
	string photoOK; //FORMAT
	string photoMoved;
	string photoFar;
	string photoAlready;
	string photoCongrats;

	private void TakePhoto () {
		if(GameManager.IsPaused()){
			return;
		}
		if (takingPhoto)
			return;
		
		takingPhoto = true;

		// Targetable colliders are switched on just for this raycast and off again below, and only
		// the first hit counts.
		foreach (GameObject obj in targetables) {
			Collider sCol = obj.GetComponent<Collider>();
			sCol.enabled = true;
		}

		int found = 0;
		Ray ray = cam.ScreenPointToRay(target);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, float.PositiveInfinity)) {
				String tag = hit.collider.gameObject.tag;
				if (tag == "Animal") {
					curAnimal = hit.collider.gameObject;

					float distAnim = (curAnimal.transform.position -
					                  cam.transform.position).magnitude;

					float minDist = curAnimal.GetComponent<Animal>().minDistance;
					Debug.Log ("minDist: " + minDist);

					if (distAnim < minDist) {
						curAnimalPos = hit.collider.gameObject.transform.position;
						curCamPos = cam.transform.position;

						Invoke ("CheckPhoto", 0.1f);
						found = 1;
						Debug.Log(tag);
					}

				}
		}

		if (found != 1) {
			msg.ShowMessage(photoFar, 3.0f);
		}

		foreach (GameObject obj in targetables) {
			Collider sCol = obj.GetComponent<Collider>();
			sCol.enabled = false;
		}

		// Sound and flash play whether or not an animal was photographed.
		playerAudio.clip = photoSound;
		playerAudio.Play();
		flash.color = new Vector4(1.0F, 1.0F, 1.0F, 0.5F);
		flashFrame = 0;
		InvokeRepeating ("Flashing", 0, 1.0F/30.0F);
		InvokeRepeating ("ShowTarget", 0, 1.0F/12.0F);
	}

	/// <summary>
	/// Multiplies localScale.z up the parent chain: 2 under a parent of 0.5 yields 1.
	/// </summary>
	private float GetScaleZ (Transform t) {
		float scaleSum = t.localScale.z;

		while (t.parent != null) {
			t = t.parent;

			scaleSum *= t.localScale.z;
		}

		return scaleSum;
	}

	private int flashFrame = 0;

	void ShowTarget () {
		targetImg.enabled = !targetImg.enabled;
	}

	/// <summary>
	/// Alpha fades by 0.01 per call at 30 calls a second, so from 0.5 it takes 50 calls, about 1.7
	/// s, before both repeats stop and shots are allowed again.
	/// </summary>
	void Flashing () {
		Vector4 col = flash.color;
		float factor = col[3];

		factor -= 0.01F;

		if (factor <= 0.0F) {
			CancelInvoke("Flashing");
			factor = 0.0F;
			takingPhoto = false;

			CancelInvoke("ShowTarget");
			targetImg.enabled = false;
		}
		col[3] = factor;
		
		flash.color = col;

	}

	/// <summary>
	/// The object must carry a SphereCollider, which stays disabled until TakePhoto needs it.
	/// </summary>
	public static void AddTargetable (GameObject obj) {
		SphereCollider sCol = obj.GetComponent<SphereCollider>();

		sCol.enabled = false;

		targetables.Add(obj);
	}


}

/*
 * Builds the capture album as a grid of photo frames, tracks which captures were taken and saves
 * that list to sharksvr.dat in the persistent data path. Start loads the names and saved data,
 * lays out the frames and maps each image name to its frame index. The static SetCaptured then
 * marks frames by image name and saves at once. Frames, the name map and the data are static, so
 * those calls rely on Start having run first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

// Menu del album y clase para guardado de datos
public class AlbumMenu : MonoBehaviour {
	public AlbumMenu() {}
	[Serializable]
	private class AlbumData {
		public int version;
		public int[] captured;
	}
	
	// Solo permite leer los datos del album desde el archivo guardado
	private sealed class AlbumDataBinder : SerializationBinder {
		/// <summary>
		/// Resolves each type named in the stream and throws SerializationException for anything
		/// but AlbumData or int[], which LoadData's catch turns into fresh default data.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName) {
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if(type != typeof(AlbumData) && type != typeof(int[]))
				throw new SerializationException("Unexpected type in album data: " + typeName);
			return type;
		}
	}
	
	public Transform player;
	public GameObject frame; // Marco del album
	public Vector3 startPos; // Posición inicial del album
	public int columns;
	public int rows;
	public Vector3 separation; // Separación entre marcos
	public Texture[] images; // Capturas
	public TextAsset[] namesFiles; // Archivos con nombre de las capturas
	public Texture imgUnavailable; // Imagen por defecto para capturas no tomadas
	public GameObject gameInterface;
	public GameManager gameManager;
	public GameObject mvrCamera;
	
	private static GameObject[] frames; // Array of images
	private Vector3 playerLastPosition;
	private Quaternion playerLastRotation;
	private bool isActive;
	private float lastPressedTime;
	private bool leftPressed;
	private string[] namesList; // Nombre de los marcos
	/// <summary>
	/// Maps an image texture name to its frame index, filled only for frames that have both a name
	/// and an image.
	/// </summary>
	private static Dictionary<string, int> namesMap;
	private static AlbumData albumData;
	
	/// <summary>
	/// Index 0 is used for Spanish and index 1 otherwise; if the file ends with a newline, Split
	/// adds an empty last entry that still counts toward the album length.
	/// </summary>
	private void CreateNamesList() {
		if(MVRTranslations.GetLanguage() == "es") {
			namesList = namesFiles[0].text.Split(new char[] { '\n' });
		} else {
			namesList = namesFiles[1].text.Split(new char[] { '\n' });
		}
	}

	// Use this for initialization
	void Awake () {
		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}

	void Start () {
		CreateNamesList();
		// Data is loaded after the names list exists, because its length sizes new or grown
		// capture arrays.
		LoadData();
		namesMap = new Dictionary<string, int>();
		GameObject album = this.gameObject;
		album.transform.position = startPos;
		album.transform.rotation = Quaternion.Euler(0, 180, 0);
		GameObject empty = new GameObject();
		empty.transform.parent = album.transform;
		empty.transform.localPosition = new Vector3(0, 0, 12.0f);
		empty.transform.localRotation = Quaternion.Euler(0, 180, 90);
		frames = new GameObject[columns * rows];
		// The album was already positioned, so this only moves the point EnterAlbum uses; with 3
		// rows and separation.y 2 it drops by 3.
		startPos.y -= rows * separation.y / 2;
		startPos.x += 1;
		int n = 0;
		// Frames are spawned at the child anchor 12 units in front, and turning the album 20
		// degrees after each one spreads a row along an arc; each row resets the turn and drops by
		// separation.y, so frame n is row n / columns, column n % columns.
		for(int i = 0; i < rows; ++i) {
			for(int j = 0; j < columns; ++j) {
				frames[n] = Instantiate(frame, empty.transform.position, empty.transform.rotation);
				TextMesh txt = frames[n].GetComponentsInChildren<TextMesh>()[0];
				if(namesList.Length > n) {
					txt.text = namesList[n];
					if(images.Length > n) {
						frames[n].GetComponent<Renderer>().materials[0].mainTexture = images[n];
						namesMap[images[n].name] = n;
					}
				}
				else {
					txt.text = MVRTranslations.GetText("Próximamente");
				}
				Vector3 angles = album.transform.rotation.eulerAngles;
				angles.y += 20;
				album.transform.rotation = Quaternion.Euler(angles);
				++n;
			}
			album.transform.rotation = Quaternion.Euler(0, 180, 0);
			Vector3 newpos = album.transform.position;
			newpos.y -= separation.y;
			album.transform.position = newpos;
		}
		frame.active = false;
		UpdateData();
	}
	
	void Update() {
		if(Input.anyKey || Input.GetMouseButtonUp(0)) {
			if(isActive)
				ExitAlbum();
		}
	}
	
	public void EnterAlbum() {
		// Pause game mode and set player pos to watch the album
		ScoutingMode.disableNextPhoto = true;
		isActive = true;
		GameManager.Pause(true);
		// Time keeps running at normal speed while the album is open.
		Time.timeScale = 1.0f;
		playerLastPosition = player.position;
		playerLastRotation = player.rotation;
		float mvrFacingAngle = mvrCamera.transform.localRotation.eulerAngles.y;
		// Subtracts the camera's local yaw so the view faces the album; a local yaw of 30 gives a
		// player yaw of 200.
		this.player.transform.rotation = Quaternion.Euler(0.0f, 230.0f - mvrFacingAngle, 0.0f);
		Vector3 newPosition = startPos;
		newPosition += mvrCamera.transform.forward * 4.0f;
		newPosition.y = startPos.y;
		player.position = newPosition;
	}
	
	public void ExitAlbum() {
		Time.timeScale = 1.0f;
		if(!gameManager.isSBSMode())
			gameInterface.SetActive(true);
		ScoutingMode.disableNextPhoto = true;
		isActive = false;
		GameManager.Pause(false);
		player.position = playerLastPosition;
		player.rotation = playerLastRotation;
	}
	
	private static void SaveData() {
		if(albumData == null) {
			Debug.Log("Error guardando datos del album");
			return;
		}
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Open(Application.persistentDataPath + "/sharksvr.dat", FileMode.Create);
		bf.Serialize(file, albumData);
		file.Close();
	}
	
	private void LoadData() {
		BinaryFormatter bf = new BinaryFormatter();
		bf.Binder = new AlbumDataBinder();
		FileStream file = null;
		try {
			if(!File.Exists(Application.persistentDataPath + "/sharksvr.dat")) {
				CreateData();
				SaveData();
			}
			file = File.Open(Application.persistentDataPath + "/sharksvr.dat", FileMode.Open);
		} catch(Exception) {
			// Opening failed before a stream existed, so defaults stay in memory and nothing is
			// read.
			if(file == null) {
				CreateData();
				return;
			}
		}
		try {
			albumData = (AlbumData)bf.Deserialize(file);
		} catch(Exception) {
			// A truncated or foreign file leaves defaults in memory; the next save rewrites it.
			CreateData();
		} finally {
			file.Close();
		}
		// Si hemos añadido nuevos elementos al album, hay que añadir más posiciones al array de datos
		if(albumData.captured.Length < namesList.Length) {
			int[] copyCaptured = new int[namesList.Length];
			for(int i = 0; i < copyCaptured.Length; ++i) {
				copyCaptured[i] = 0;
			}
			for(int i = 0; i < albumData.captured.Length; ++i) {
				copyCaptured[i] = albumData.captured[i];
			}
			albumData.captured = copyCaptured;
			SaveData();
		}
	}
	
	private void CreateData() {
		albumData = new AlbumData();
		albumData.version = 1;
		albumData.captured = new int[namesList.Length];
		for(int i = 0; i < albumData.captured.Length; i++) {
			albumData.captured[i] = 0;
		}
	}
	
	private void UpdateData() {
		for(int i = 0; i < frames.Length; ++i) {
			// Frames past the saved data show the placeholder image.
			if(i < albumData.captured.Length) {
				if(albumData.captured[i] == 0) {
					frames[i].GetComponent<Renderer>().material.shader = Shader.Find ("Custom/NoLights2");
				} else {
					frames[i].GetComponent<Renderer>().material.shader = Shader.Find ("Custom/NoLights");
				}
			} else {
				frames[i].GetComponent<Renderer>().material.shader = Shader.Find ("Custom/NoLights");
				frames[i].GetComponent<Renderer>().materials[0].mainTexture = imgUnavailable;
			}
		}
	}
	
	private void ResetData() {
		Debug.Log("Reset album");
		CreateData();
		SaveData();
	}
	
	// Cambia el estado de un marco a capturado
	public static void SetCaptured(string name) {
		if(name.Contains("Shoal-")) {
			SetCapturedShoal(name);
			return;
		}
		
		int n = namesMap[name];
		// The shader change comes before the length check, so an index past the saved array
		// updates the frame but is not saved.
		if(n < frames.Length)
			frames[namesMap[name]].GetComponent<Renderer>().material.shader = Shader.Find ("Custom/NoLights");
		else
			return;
		if(n >= albumData.captured.Length)
			return;
		albumData.captured[n] = 1;
		SaveData();
	}
	
	public static void SetCapturedShoal(string name) {
		// For Shoal-A-B the split gives Shoal, A and B, and the loop from 1 marks A and B.
		string[] names = name.Split(new char[] { '-' });
		for(int i = 1; i < names.Length; ++i) {
			SetCaptured(names[i]);
		}
	}
	
	public static int GetPhotosLeft() {
		int captured = 0;
		foreach(var capture in albumData.captured) {
			if(capture == 1)
				++captured;
		}
		Debug.Log("Faltan: " + (albumData.captured.Length - captured));
		// Example: captured {1, 0, 1} returns 1.
		return albumData.captured.Length - captured;
	}
}

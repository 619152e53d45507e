using UnityEngine;

// Clase que representa el arpon y se encarga de manejar las flechas. La camara de unity está situada
// en el arpon para que las flechas tambien se muevan con el arpon.
public class Arpon : MonoBehaviour {
	public bool active {
		get{return gameObject.activeSelf;}
		set{gameObject.SetActive(value);}
	}
	public AudioSource playerAudio;
	public AudioClip arponSound;
	public int numFlechas;
	public Flecha flecha;
	public CameraManager camera;
	public Texture targetTexture;
	public Button shotButton;
	private Flecha[] flechas;
	public float shotDelay = 0.3f;
	/// <summary>
	/// This is static, so it is shared by every harpoon; it swallows one press and is cleared in
	/// Start.
	/// </summary>
	public static bool disableNextShot = false;
	
	// Posiciones
	private int curFlecha = 0;
	private float lastShot = 0;
	private GameObject target;
	private Transform player;
	private Vector3 lastPlayerPos;
	private Quaternion lastPlayerRot;
	private Vector3 arponCenter;
	private Quaternion arponRot;
	private bool shooted;
	
	// Use this for initialization
	void Start () {
		disableNextShot = false;
		curFlecha = 0;
		lastShot = 0;
		player = camera.gameObject.transform;
		lastPlayerPos = player.position;
		lastPlayerRot = player.rotation;
		arponCenter = this.transform.localPosition;
		arponRot = this.transform.localRotation;
		// Crea el target del arpón
		target = new GameObject();
		GUITexture gui = target.AddComponent<GUITexture>();
		gui.texture = targetTexture;
		// Viewport centre; zero scale makes pixelInset alone set a 32x32 pixel sprite offset by
		// 13,7. Layer 5 is Unity's UI layer.
		gui.transform.position = new Vector3(0.5f, 0.5f, 0.0f);
		gui.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		gui.pixelInset = new Rect(13.0f, 7.0f, 32.0f, 32.0f);
		gui.gameObject.layer = 5;
		gui.enabled = false;
		// Crea las flechas
		flechas = new Flecha[numFlechas];
		// A pool of numFlechas arrows reused in turn; each shot takes the next one.
		for(int i=0; i<numFlechas; i++) {
			flechas[i] = Instantiate(flecha, flecha.transform.position, flecha.transform.rotation);
			flechas[i].transform.localScale = this.transform.localScale;
			flechas[i].name = flecha.name;
			flechas[i].active = false;
		}
		// La flecha del arpón no produce impactos
		flecha.noHit = true;
		// Binds input buttons to shots. 
		MVRInput.rightButton.AddPressedDelegate(new MVRButton.onPressedDelegate(OnShotButtonPressed));
		MVRInput.rightButton.AddReleasedDelegate(new MVRButton.onReleasedDelegate(OnShotButtonReleased));
		shotButton.AddPressedDelegate(OnShotUIButtonPressed);
	}
	
	void OnDestroy() {
		MVRInput.rightButton.ClearDelegates();
	}
	
	void OnEnable() {
		if(target != null)
			target.GetComponent<GUITexture>().enabled = true;
	}
	
	void OnDisable() {
		if(target != null)
			target.GetComponent<GUITexture>().enabled = false;
	}
	
	void OnShotUIButtonPressed() {
		if(disableNextShot) {
			disableNextShot = false;
			return;
		}
		if(GameManager.IsPaused())
			return;
		Shot();
	}
	
	void OnShotButtonPressed() {
		if(GameManager.gameMode == GameManager.SAFARI_MODE)
			OnShotUIButtonPressed();
	}
	
	void OnShotButtonReleased() {
		// The loaded arrow reappears only if the harpoon is showing and a shot was fired.
		if(GetComponent<Renderer>().enabled && shooted) {
			shooted = false;
			flecha.GetComponent<Renderer>().enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// En modo ataque, muestra u oculta el target, la flecha y el arpón según la altura del jugador
		if(GameManager.gameMode == GameManager.SAFARI_MODE) {
			// Above y = -0.16 the target, loaded arrow and harpoon are hidden.
			if(player.position.y > (-0.16f)) {
				target.GetComponent<GUITexture>().enabled = false;
				flecha.GetComponent<Renderer>().enabled = false;
				GetComponent<Renderer>().enabled = false;
			} else {
				target.GetComponent<GUITexture>().enabled = true;
				if(!shooted)
					flecha.GetComponent<Renderer>().enabled = true;
				GetComponent<Renderer>().enabled = true;
			}
			
			// This runs after the height check, so a pause hides the target at any height.
			if(GameManager.IsPaused()) {
				target.GetComponent<GUITexture>().enabled = false;
			} else if(player.position.y <= (-0.16f)) {
				target.GetComponent<GUITexture>().enabled = true;
			}
		}
		
		// Mueve el arpon según la velocidad de la cámara
		Vector3 speed;
		// The harpoon lags opposite the camera's motion: speed (0,0,2) puts it 3 units back on z.
		// When speed is zero it stays at the last offset.
		speed = camera.GetSpeed() * 1.5f;
		if(speed != Vector3.zero) {
			this.transform.localPosition = arponCenter - speed;
		}
		
		lastPlayerPos = player.position;
	}
	
	// Dispara la flecha
	void Shot() {
		if(!this.GetComponent<Renderer>().enabled)
			return; // Skip shot if arpon is disabled
		// Shots closer together than shotDelay (0.3 s by default) are dropped.
		if(Time.time - lastShot < shotDelay)
			return; // Skip shot if too quick
		flecha.GetComponent<Renderer>().enabled = false;
		shooted = true;
		lastShot = Time.time;
		playerAudio.clip = arponSound; 
		playerAudio.Play();
		// If the pooled arrow is still flying, Shot returns false and the index stays put, though
		// the sound has already played and the delay restarted.
		if(flechas[curFlecha].Shot(flecha.transform.position, flecha.transform.rotation)) {
			++curFlecha;
			if(curFlecha >= numFlechas) curFlecha = 0;
		};
	}
}

using UnityEngine;

// Clase que controla el movimiento de la flecha
public class Flecha : MonoBehaviour {
	public bool active {
		get{return gameObject.activeSelf;}
		set{gameObject.SetActive(value);}
	}
	public float speed = 2.0f;
	public float lifeTime = 2.0f;
	public float gravity = 0.01f;
	public bool noHit;
	
	private bool isReady = true;
	private float verticalSpeed;
	private float shotTime;
	
	// Use this for initialization
	void Start () {
		isReady = true;
	}

	// Update is called once per frame
	void Update () {
	}
	
	// Si choca con el tiburón
	void OnTriggerEnter(Collider col) {
		if(noHit)
			return;
		// Only a collider whose object is named exactly "Shark" counts.
		if(col.name == "Shark") {
			col.gameObject.GetComponent<SharkController>().Hit();
			Stop();
		}
	}
	
	public bool Shot(Vector3 position, Quaternion rotation) {
		// Returns false while in flight, so the pool owner does not advance past it.
		if(!isReady)
			return false;
		// Mueve la flecha a la posición adecuada y la deja activa
		transform.position = position;
		transform.rotation = rotation;
		this.gameObject.active = true;
		shotTime = Time.time;
		isReady = false;
		verticalSpeed = 0.0f;
		// Speed and gravity apply per 1/30 s tick, not per second: after 3 ticks the drop is
		// 0.01+0.02+0.03 = 0.06.
		InvokeRepeating("Move", 0.0f, (1.0f / 30.0f)); // 30 fps
		return true;
	}
	
	void Stop() {
		CancelInvoke("Move");
		this.gameObject.active = false;
		isReady = true;
	}
	
	void Move() {
		// Lifetime is measured in scaled Time.time.
		if(Time.time - shotTime > lifeTime) {
			Stop();
			return;
		}
		// Movemos la bala
		this.transform.position += this.transform.forward * speed;
		Vector3 pos = this.transform.position;
		verticalSpeed -= gravity;
		pos.y += verticalSpeed;
		this.transform.position = pos;
	}
}

using UnityEngine;

// Avanza al jugador hacia donde mira la cámara mientras el juego no está en pausa.
public class CameraManager : MonoBehaviour {
	public Transform head;
	public float speed = 1.5f;

	private bool stopped;
	private Vector3 localSpeed;

	void Update () {
		if (stopped || GameManager.IsPaused()) {
			localSpeed = Vector3.zero;
			return;
		}
		// The harpoon hangs from the head, so its lag is read in the head's axes.
		Transform view = head != null ? head : transform;
		Vector3 velocity = view.forward * speed;
		transform.position += velocity * Time.deltaTime;
		localSpeed = Quaternion.Inverse(view.rotation) * velocity;
	}

	public void Stop() {
		stopped = true;
	}

	public Vector3 GetSpeed() {
		return localSpeed;
	}
}

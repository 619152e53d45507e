using UnityEngine;

public class AnimatedMeshScale : MonoBehaviour {
	
	private Vector3 scale;
	
	// Use this for initialization
	void Start () {
		scale = this.transform.localScale;
	}
	
	// Protegemos la escala de las animaciones
	void LateUpdate () {
		this.transform.localScale = scale;
	}
}

using UnityEngine;

public class Animal : MonoBehaviour {
	public bool disableOnAttackMode;
	public float photoRadius = 2.0f;
	public float minDistance = 20.0f;
	
	// Use this for initialization
	protected virtual void Start () {
		// Por defecto añadimos el gameObject al tag "Animal"
		this.gameObject.tag = "Animal";
		// An existing SphereCollider keeps its own radius; photoRadius applies only to an added
		// one.
		SphereCollider col = this.gameObject.GetComponent<SphereCollider>();
		if(col == null) {
			SphereCollider collider = this.gameObject.AddComponent<SphereCollider>();
			collider.radius = photoRadius;
		}
		// Añadimos el gameObject a la lista de targets posibles
		if(GameManager.gameMode == GameManager.PHOTO_MODE) {
			ScoutingMode.AddTargetable(this.gameObject);
		}
	}
	
	/// <summary>
	/// Animals flagged for attack mode are hidden whenever they are enabled in safari mode.
	/// </summary>
	void OnEnable () {
		if(disableOnAttackMode && GameManager.gameMode == GameManager.SAFARI_MODE)
			this.gameObject.SetActive(false);
	}
}

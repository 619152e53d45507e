using UnityEngine;

public class AttackMode : MonoBehaviour {
	public Arpon arpon;
	public Button shotButton;

	// Use this for initialization
	void Start () {
		// Shows the shot button and harpoon as soon as attack mode starts.
		shotButton.gameObject.active = true;
		arpon.active = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
}

/*
 * Fires the particle emitter while the player is within maxProximity until energy runs out, and
 * damages the player every frame within damageDistance.
 */
using UnityEngine;

public class AnguilaElectricidad : MonoBehaviour {

	public int maxEnergy = 90;
	public float maxProximity = 6.0f;
	public float damageDistance = 3.0f;
	public Transform player;
	public PlayerAudio playerAudio;
	
	private bool attacking;
	private int energy;
	private ParticleEmitter emitter;

	// Use this for initialization
	void Start () {
		attacking = false;
		energy = maxEnergy;
		emitter = this.gameObject.GetComponent<ParticleEmitter>();
	}
	
	/// <summary>
	/// Energy drops one per fixed step while attacking and refills likewise; from 90 it empties
	/// after about 90 steps.
	/// </summary>
	void FixedUpdate () {
		if(attacking)
			--energy;
		else
			++energy;
	}

	// Update is called once per frame
	void Update () {
		float distance = (this.transform.position - player.position).magnitude;
		
		if(distance < maxProximity) {
			attacking = true;
			if(distance < damageDistance) {
				playerAudio.SetDamage();
			}
		} else {
			attacking = false;
		}

		energy = Mathf.Clamp(energy, 0, maxEnergy);

		if(energy > 0 && attacking) {
			emitter.emit = true;
		} else {
			emitter.emit = false;
		}
	}
}

/*
 * Drives the player's sounds. The own AudioSource plays breathing, surfacing, diving, damage and
 * death clips, and ambient loops one of two clips depending on whether the player is above or
 * below y 0. Music loops a danger clip chosen by the shark level. Update runs the in/out water
 * state unless the player is killed or a damage clip is pending.
 */
using UnityEngine;

public class PlayerAudio : MonoBehaviour {

	public AudioClip[] breath;
	public AudioClip emerge;
	public AudioClip dip;
	public AudioClip outAmbient;
	public AudioClip inAmbient;
	public AudioClip jawsMusic;
	public AudioClip death;
	public AudioClip damage;

	public AudioSource ambient;
	public AudioSource music;

	public AudioClip[] dangerClips1;
	public AudioClip[] dangerClips2;

	private int curState = STATE_IN;

	private const int STATE_IN = 1;
	private const int STATE_OUT = 2;

	private int sharkDanger = 0;
	private int curDangerClip = 0;

	private bool killed = false;
	private bool giveDamage = false;

	private AudioClip lastClip;
	private float lastVolume;

	// Use this for initialization
	void Start () {

		// Integer Random.Range excludes its upper bound, so index 0 or 1 is picked and breath
		// needs at least two clips.
		GetComponent<AudioSource>().clip = breath[Random.Range(0, 2)];
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().Play();

		ambient.clip = inAmbient;
		ambient.loop = true;

		ambient.Play();

		music.clip = dangerClips1[curDangerClip];
		music.loop = true;
		music.Play();
	}

	AudioClip SelectDangerClip (int clip) {
		if (Random.Range(0, 2) == 1)
			return dangerClips1[clip];
		else
			return dangerClips2[clip];
	}

	/// <summary>
	/// Stops looping and reports true once the main source has gone quiet.
	/// </summary>
	public bool FinishPlay () {
		GetComponent<AudioSource>().loop = false;
		if (!GetComponent<AudioSource>().isPlaying)
			return true;
		
		return false;
	}

	// Update is called once per frame
	void Update () {

		if (!killed) {
		
			if (!giveDamage) {
		
				if (curState == STATE_IN)
					UpdateStateIn();
				else if (curState == STATE_OUT)
					UpdateStateOut();
		
			} else {
				// After the one-shot damage clip ends, the saved clip and volume resume, played once.
				if (!GetComponent<AudioSource>().isPlaying) {
					giveDamage = false;
					GetComponent<AudioSource>().volume = lastVolume;
					GetComponent<AudioSource>().clip = lastClip;
					GetComponent<AudioSource>().loop = false;
					GetComponent<AudioSource>().Play();
				}
			}
		}
	}

	/// <summary>
	/// The shark level only rises within a frame: SetSharkFar leaves any level in place,
	/// SetSharkNear lifts it to 1 unless it is already 2, and SetSharkAttack forces 2.
	/// </summary>
	public void SetSharkFar () {
		if (sharkDanger > 0)
			return;

		sharkDanger = 0;
	}

	public void SetSharkNear () {
		if (sharkDanger > 1)
			return;
		
		sharkDanger = 1;
	}

	public void SetSharkAttack () {
		sharkDanger = 2;
	}

	public void SetKill () {

		killed = true;
		GetComponent<AudioSource>().volume = 0.8F;
		GetComponent<AudioSource>().clip = death;
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Ignored while a damage clip is pending; saves the current clip and volume so Update can
	/// restore them.
	/// </summary>
	public void SetDamage () {
		if (giveDamage)
			return;

		lastVolume = GetComponent<AudioSource>().volume;
		lastClip = GetComponent<AudioSource>().clip;

		giveDamage = true;
		GetComponent<AudioSource>().volume = 0.8F;
		GetComponent<AudioSource>().clip = damage;
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().Play();
	}

	void SetStateIn () {
		curState = STATE_IN;
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().clip = dip;
		GetComponent<AudioSource>().Play();

		ambient.clip = inAmbient;
		ambient.Play();

		sharkDanger = 0;
	}

	/// <summary>
	/// Music switches only when the level differs from last frame's, always to the dangerClips1
	/// entry. The level then resets to 0, so callers must set it again every frame to keep it.
	/// </summary>
	void LateUpdate () {
		if (curDangerClip != sharkDanger) {
			music.clip = dangerClips1[sharkDanger];
			music.Play();
		}

		curDangerClip = sharkDanger;

		sharkDanger = 0;
	}

	void UpdateStateIn () {
		// Crossing above y 0 starts the emerge clip, so the idle check below does not start a
		// breath in the same frame.
		if (transform.position.y > 0) {
			SetStateOut();
		}

		if (!GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().clip = breath[Random.Range(0, 2)];
			GetComponent<AudioSource>().Play();
		}


	}

	void SetStateOut () {
		curState = STATE_OUT;
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().clip = emerge;
		GetComponent<AudioSource>().Play();

		ambient.clip = outAmbient;
		ambient.Play();
	}

	void UpdateStateOut () {
		if (transform.position.y < 0) {
			SetStateIn();
		}
	}
}

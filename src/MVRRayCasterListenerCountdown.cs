/*
 * Counts down from CountdownSet while gazed, starting on ray enter and cancelled on exit, and
 * raises OnCountdownEvented once when it reaches zero.
 */
using UnityEngine;

public class MVRRayCasterListenerCountdown : MVRRayCasterListener {

	public delegate void OnCountdownEvent(MVRRayCasterListenerCountdown countdown);
	

	public OnCountdownEvent OnCountdownEvented;
    public float CountdownSet;

	public float Countdown { get; protected set; }

    public override void OnRaycastEnter() {
        StartCountdown();
    }

    public override void OnRaycastExit() {
		Countdown = 0f;
	}

    protected void StartCountdown() {
        Countdown = CountdownSet;
		// A zero duration fires at once, since Update only ticks positive values.
		if (Countdown == 0f) {
			RaiseEvent();
		}
    }

	protected virtual void Update() {		
		if (0f < Countdown) {
			Countdown -= Time.deltaTime;
			if (0f >= Countdown) {
				// Clamped to zero so progress displays never get a negative ratio.
				Countdown = 0f;
				RaiseEvent();
			}
		}
	}

	private void RaiseEvent() {
		if (OnCountdownEvented != null) {
			OnCountdownEvented(this);
		}
	}

}

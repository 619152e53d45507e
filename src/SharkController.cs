using UnityEngine;

// Tiburón: sigue su camino, avisa del peligro al audio del jugador, le ataca de cerca (su mordisco mata) hasta que un arpón le alcanza.
public class SharkController : PathFollowingSmooth {
	public Transform player;
	public PlayerAudio playerAudio;
	public float nearDistance = 30.0f;
	public float attackDistance = 10.0f;
	public float killDistance = 2.0f;

	private bool drivenOff;
	private bool bitten;

	protected override void Update () {
		float distance = Vector3.Distance(transform.position, player.position);
		if (distance < attackDistance && !drivenOff) {
			playerAudio.SetSharkAttack();
			SetPriorityPoint(player.position);
			// The bite kills once.
			if (distance < killDistance && !bitten) {
				bitten = true;
				playerAudio.SetKill();
			}
		} else {
			UnsetPriorityPoint();
			if (distance >= nearDistance) {
				drivenOff = false;
				playerAudio.SetSharkFar();
			} else {
				playerAudio.SetSharkNear();
			}
		}
		base.Update();
	}

	public void Hit() {
		Debug.Log("Tiburón alcanzado");
		drivenOff = true;
		UnsetPriorityPoint();
		direction = -direction;
		if (pathPoints != null)
			curPoint = (curPoint + direction + pathPoints.Length) % pathPoints.Length;
	}
}

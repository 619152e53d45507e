using UnityEngine;

// Tiburón: sigue su camino, avisa del peligro al audio del jugador y le ataca de cerca hasta que un arpón le alcanza.
public class SharkController : PathFollowingSmooth {
	public Transform player;
	public PlayerAudio playerAudio;
	public float nearDistance = 30.0f;
	public float attackDistance = 10.0f;

	private bool drivenOff;

	protected override void Update () {
		float distance = Vector3.Distance(transform.position, player.position);
		if (distance >= nearDistance) {
			drivenOff = false;
			playerAudio.SetSharkFar();
		} else if (distance < attackDistance && !drivenOff) {
			playerAudio.SetSharkAttack();
			SetPriorityPoint(player.position);
		} else {
			playerAudio.SetSharkNear();
		}
		base.Update();
	}

	public void Hit() {
		Debug.Log("Tiburón alcanzado");
		drivenOff = true;
		UnsetPriorityPoint();
		direction = -direction;
		curPoint = (curPoint + direction + pathPoints.Length) % pathPoints.Length;
	}
}

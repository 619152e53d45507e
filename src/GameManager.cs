using UnityEngine;

// Estado de la partida: modo de juego, pausa, premium y vista (side-by-side o plana).
public class GameManager : MonoBehaviour {
	public const int PHOTO_MODE = 1;
	public const int SAFARI_MODE = 2;

	// Static so the mode survives scene loads; animals read it in Start, before any menu choice.
	public static int gameMode = PHOTO_MODE;

	public AttackMode attackMode;
	public GameObject arpon;
	public GameObject gameInterface;
	public GameObject menuEndGame;

	private static bool paused;
	private static bool premium;

	public static void Pause(bool pause) {
		paused = pause;
	}

	public static bool IsPaused() {
		return paused;
	}

	public static void SetPremium(bool isPremium) {
		premium = isPremium;
	}

	public static bool IsPremium() {
		return premium;
	}

	public void SelectMode(int mode) {
		gameMode = mode;
		attackMode.enabled = mode == SAFARI_MODE;
		menuEndGame.SetActive(mode == SAFARI_MODE);
		if (mode == PHOTO_MODE)
			arpon.SetActive(false);
	}

	public void OnMenuEnter() {
		Pause(true);
	}

	public void OnMenuExit() {
		Pause(false);
	}

	public void SetSBSMode(bool sbs) {
		if (sbs)
			MVRCamera.GetActiveCamera().EnableSBS();
		else
			MVRCamera.GetActiveCamera().DisableSBS();
		gameInterface.SetActive(!sbs);
	}

	public bool isSBSMode() {
		return MVRCamera.GetActiveCamera().IsSBS();
	}

	public void StartGame() {
		SelectMode(gameMode);
		OnMenuExit();
	}
}

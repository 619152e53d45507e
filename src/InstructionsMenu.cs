using UnityEngine;

// Pantallas de instrucciones tras elegir side-by-side: cada click pasa a la siguiente y la última empieza la partida.
public class InstructionsMenu : MVRMenuOld {
	public GameManager gameManager;

	protected override void OnLeftClick () {
		NextPage();
	}

	protected override void OnRightClick () {
		NextPage();
	}

	void NextPage () {
		if (nextMenu != null) {
			openNextMenu();
			return;
		}
		gameObject.SetActive(false);
		gameManager.StartGame();
		MVRInput.Enable();
	}
}

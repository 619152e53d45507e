using UnityEngine;

// Entrada del visor: el botón derecho (gatillo o mitad derecha de la pantalla) y las teclas de cada lado.
public static class MVRInput {
	private static MVRButton button;

	// Made on first use in the current scene, and made again once that scene is gone.
	public static MVRButton rightButton {
		get {
			if (button == null) {
				button = new GameObject("MVRInput").AddComponent<MVRButton>();
				button.side = MVRButton.Side.RIGHT;
				button.SetBindings(GetRightButtonBindings());
			}
			return button;
		}
	}

	public static void Enable() {
		rightButton.enabled = true;
	}

	public static void Disable() {
		rightButton.enabled = false;
	}

	public static KeyCode[] GetLeftButtonBindings() {
		return new KeyCode[] { KeyCode.LeftArrow, KeyCode.JoystickButton2 };
	}

	public static KeyCode[] GetRightButtonBindings() {
		return new KeyCode[] { KeyCode.RightArrow, KeyCode.JoystickButton0, KeyCode.JoystickButton1 };
	}
}

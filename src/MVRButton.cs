using UnityEngine;

// Botón del visor que ocupa su mitad de la pantalla.
public class MVRButton : Button {
	public enum Side { LEFT, RIGHT }

	public Side side = Side.RIGHT;

	public void ClearDelegates() {
		ClearEvents();
	}

	protected override bool Test(Vector3 position) {
		if (side == Side.LEFT)
			return position.x < Screen.width / 2;
		return position.x >= Screen.width / 2;
	}
}

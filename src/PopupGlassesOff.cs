// Pide quitarse las gafas antes de abrir un enlace; al tocar, abre el enlace (callback).
public class PopupGlassesOff : MVRUserTouchMessage {
	public static PopupGlassesOff Instance { get; private set; }

	protected override void Awake () {
		Instance = this;
		base.Awake();
	}
}

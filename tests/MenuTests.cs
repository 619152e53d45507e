/*
 * Drives the Menu and MenuSBS scenes, plus scenes registered inside a test, through host scripts,
 * then checks the printed log and the game state that is left once Play.Run returns. Touches,
 * keys, waits and host presses are chained as script text, so each constant below is a reusable
 * fragment. Runs that share a directory from Play.NewData carry stored purchase and registration
 * state from one run to the next. Statics are reset at the start of every run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game scene's menus (Menu and MenuSBS as the host builds them), driven by host commands.
public class MenuTests
{
	// Touch points of the mode menu's buttons, and the secret quadrant sequence (1 2 3 4: top left, clockwise).
	const string Action = "touch 576 648\n", Photo = "touch 1344 648\n", Buy = "touch 576 378\n", Restore = "touch 1344 378\n";
	const string Quadrants = "touch 10 1070\ntouch 1910 1070\ntouch 1910 10\ntouch 10 10\n";
	/// <summary>
	/// A held trigger: key down, 1.6 seconds, key up, then one more frame before the next command.
	/// </summary>
	const string LongPress = "keydown RightArrow\nwait 1.6\nkeyup RightArrow\nframes 1\n";

	/// <summary>
	/// Counts whole lines equal to line, so the same text inside a longer line is not counted.
	/// </summary>
	static int Count(string output, string line) => output.Split('\n').Count(l => l == line);

	/// <summary>
	/// Logs the two clicks instead of acting on them, so the test can see which side MVRMenuOld
	/// picked.
	/// </summary>
	public class ProbeMenu : MVRMenuOld
	{
		protected override void OnLeftClick() => Debug.Log("left click");
		protected override void OnRightClick() => Debug.Log("right click");
	}

	[Fact]
	public void SideBySideMenuTakesKeysAndScreenHalvesInThePhonesLanguage()
	{
		Engine.RegisterScene("ProbeSBS", 90, () => {
			Scenes.Common();
			Scenes.MainCamera();
			GameObject menu = Scenes.Obj("Menu");
			Scenes.Text("Title", menu.transform, "Opciones");
			Scenes.Add<ProbeMenu>(menu, m => {
				m.leftButton = Scenes.GameButton("Left", menu.transform, 0.25f, 0.5f, 0.5f, 1, "Menú principal");
				m.rightButton = Scenes.GameButton("Right", menu.transform, 0.75f, 0.5f, 0.5f, 1, "Continuar");
				// Both buttons are disabled, so the right and left clicks in the log come from the
				// menu's own key and screen-half handling; x 400 lies in the left half.
				m.leftButton.enabled = m.rightButton.enabled = false;
			});
		});
		string output = Play.Run("ProbeSBS", "key RightArrow\nclick 400 500\nscreen\n", lang: "en");
		Assert.Contains("right click\nleft click\n", output);
		// The Spanish texts built into the scene come out in English because the run uses lang en.
		Assert.Contains("[screen] Options", output);
		Assert.Contains("[screen] Main menu", output);
	}

	[Fact]
	public void PurchaseAndRestoreAnswerUnpaidAndATapBringsTheModeMenuBack()
	{
		// Each answer is shown, waited out for 1.2 seconds and dismissed with a tap at 900 900
		// before the next button is touched.
		string output = Play.Run("Menu", Buy + "screen\nwait 1.2\nscreen\ntouch 900 900\n" + Restore + "wait 1.2\nscreen\ntouch 900 900\nscreen\n");
		Assert.Contains("Iniciando compra\n[screen] Procesando...\n", output);
		Assert.Contains("[store] purchase com.landerex.sharksvr.premium: not paid\n[screen] Error al procesar la compra\n         Toca para continuar...\n", output);
		Assert.Contains("[screen] Sin versión PREMIUM\n         Toca para continuar...\n", output);
		// The last mode-menu screen comes after the restore answer, so the tap brought the menu
		// back.
		Assert.True(output.LastIndexOf("[screen] Comprar PREMIUM") > output.IndexOf("Sin versión PREMIUM"));
	}

	[Fact]
	public void ModeMenuOpensOnThePremiumAnswerAndStartsTheChosenMode()
	{
		// Play.Run leaves the scene alive, so the Find and pause checks below see the state after
		// the script ends.
		Assert.Contains("Free version\n", Play.Run("Menu", Action));
		Assert.Null(GameObject.Find("MenuGameMode"));
		Assert.True(GameManager.IsPaused());
		Assert.NotNull(GameObject.Find("Camera no-SBS"));

		Play.Run("Menu", Photo);
		Assert.Equal(GameManager.PHOTO_MODE, GameManager.gameMode);
		Assert.False(GameManager.IsPaused());
		Assert.Null(GameObject.Find("Camera no-SBS"));
		Assert.True(MVRInput.rightButton.enabled);

		// The quadrant sequence opens the hidden popup; marking the player registered there makes
		// the action button start safari, with the harpoon.
		Play.Run("Menu", Quadrants + "press TogRegistered\n" + Action);
		Assert.Equal(GameManager.SAFARI_MODE, GameManager.gameMode);
		Assert.False(GameManager.IsPaused());
		Assert.NotNull(GameObject.Find("Arpon"));
	}

	[Fact]
	public void ViewChoiceStartsFlatOrShowsTheInstructionsInSideBySide()
	{
		// A touch on the left half picks the flat view, which unpauses and keeps the flat camera
		// and the pause button.
		Play.Run("MenuSBS", "touch 480 500\n");
		Assert.False(GameManager.IsPaused());
		Assert.NotNull(GameObject.Find("Camera no-SBS"));
		Assert.NotNull(GameObject.Find("Pause"));

		// The right half picks side-by-side: two trigger presses page through the two instruction
		// screens, then play resumes with neither the flat camera nor the second instruction
		// panel.
		string output = Play.Run("MenuSBS", "screen\ntouch 1440 500\nscreen\nkey RightArrow\nscreen\nkey RightArrow\n");
		Assert.Contains("[screen] ¿Cómo quieres jugar?\n[screen] Sin gafas\n[screen] Con gafas VR\n", output);
		Assert.Contains("[screen] Mira a tu alrededor para nadar\n[screen] Siguiente\n", output);
		Assert.Contains("[screen] Mantén el botón derecho\n         para abrir el menú\n[screen] Jugar\n", output);
		Assert.False(GameManager.IsPaused());
		Assert.Null(GameObject.Find("Camera no-SBS"));
		Assert.Null(GameObject.Find("Instructions2"));
	}

	[Fact]
	public void PauseOpensTheInGameMenuAndOptionsContinueOrGoToTheMainMenu()
	{
		// The second touch hits the flat view's pause button, which stops time as well as opening
		// the in-game menu.
		Play.Run("MenuSBS", "touch 480 500\ntouch 115 972\n");
		Assert.True(GameManager.IsPaused());
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("MenuInGame"));

		string output = Play.Run("Menu", Photo + "screen\n" + LongPress + "screen\nkey RightArrow\nkey RightArrow\nscreen\n"
			+ LongPress + "key RightArrow\nkey LeftArrow\nwait 5\n");
		// Splitting on the hold hint must give exactly two parts, so the hint appears once, and
		// the pause menu's texts follow it.
		string[] screens = output.Split("[screen] Mantén el botón derecho\n         para ver las opciones\n");
		Assert.Equal(2, screens.Length);
		Assert.Contains("[screen] Pausa\n[screen] Álbum\n[screen] Opciones\n", screens[1]);
		// Menu choices are logged as bare lines, here options twice; main menu loads Ommi_Scene,
		// and Menu is loaded again after the ad closes.
		Assert.Equal(2, Count(output, "opciones"));
		Assert.Contains("continuar\n", output);
		Assert.Contains("menu principal\n[scene] Ommi_Scene\n", output);
		Assert.Contains("[ad] closed\n[scene] Menu\n", output);
	}

	[Fact]
	public void AStickPicksTheMenuSideUntilItIsDisconnected()
	{
		string output = Play.Run("Menu", Photo + LongPress + "joystick on\naxis Horizontal -1\nframes 1\nkey RightArrow\nkey A\naxis Horizontal 0\n"
			+ LongPress + "key LeftArrow\njoystick off\nframes 1\nkey LeftArrow\n");
		string[] menus = { "album", "opciones", "continuar", "menu principal" };
		// The log is cut down to the menu names in order, so any extra or missing choice, with the
		// stick connected or after it is turned off, changes the sequence.
		Assert.Equal(new[] { "album", "opciones", "menu principal" }, output.Split('\n').Where(menus.Contains));
	}

	[Fact]
	public void AGameButtonClicksOnlyForATouchThatBeginsAndEndsOnIt()
	{
		// An empty script only builds the scene; touches are then fed one frame each, with the log
		// captured in a new writer.
		Play.Run("Menu", "");
		var log = new StringWriter();
		Engine.Out = log;
		void Touch(float x, float y, bool begin) { Input.HostTouch(x, y, begin); Engine.Frame(); }
		// A touch that begins off the buy button and ends on it, and one that begins on it and
		// ends off it, must both give no click.
		Touch(900, 900, true); Touch(576, 378, false);
		Touch(576, 378, true); Touch(900, 900, false);
		Assert.DoesNotContain("Iniciando compra", log.ToString());
		Touch(576, 378, true); Touch(576, 378, false);
		Assert.Contains("Iniciando compra", log.ToString());
	}

	[Fact]
	public void FreeZoneSendsAFreePlayerBackAndTheReefEndPauses()
	{
		// Moving the free player to z -130 ends with the player back at z -100, checked to one
		// decimal place.
		Play.Run("Menu", Photo + "move Player 0 -5 -130\n");
		Assert.Equal(-100, GameObject.Find("Player").transform.position.z, 1);

		string output = Play.Run("Menu", Photo + "move Player 0 -5 -130\nscreen\ntouch 900 900\nwait 5\n");
		Assert.Contains("[screen] Fin de la zona gratuita.\n         Regístrate para seguir explorando\n", output);
		Assert.Contains("[scene] Ommi_Scene\n", output);
		Assert.Contains("[ad] closed\n[scene] Menu\n", output);

		// Made premium in the popup after choosing safari: the free zone's tap loads Menu, where photo mode has no end message.
		string data = Play.NewData();
		output = Play.Run("Menu", Quadrants + "press TogBought\n" + Action + "move Player 0 -5 -130\ntouch 900 900\n"
			+ Photo + "move Player 0 -5 -1650\nscreen\n", data);
		Assert.Contains("[scene] Menu\nSystem language: es\n", output);
		Assert.DoesNotContain("Ommi_Scene", output);
		Assert.Contains("PREMIUM!\n", output);
		Assert.DoesNotContain("arrecife", output);
		Assert.False(GameManager.IsPaused());

		// The premium player's first game, in safari: the end message pauses until a click.
		output = Play.Run("Menu", Action + "move Player 0 -5 -1650\nscreen\n", data);
		Assert.Contains("[screen] ¡Has llegado al final del arrecife!\n", output);
		Assert.True(GameManager.IsPaused());
		// The host hooks are called directly after the run to click and advance one frame.
		Input.HostMouse(900, 900, true);
		Engine.Frame();
		Assert.False(GameManager.IsPaused() || GameObject.Find("EndMessage") != null);
	}

	[Fact]
	public void QuadrantSequenceOpensThePopupWhoseTogglesKeepTheStoredState()
	{
		string data = Play.NewData();
		// The popup's toggles write both the stored state in data and the static flags checked
		// here.
		Play.Run("Menu", Quadrants + "press TogRegistered\npress Refunded\n", data);
		Assert.True(MVRRegister.IsRegistered);
		Assert.Equal(Hack.GooglePlayStaticResponse.Refunded, Hack.GooglePlayResponse);

		// A second run on the same data reopens the popup with its toggles set from what was
		// stored.
		Play.Run("Menu", Quadrants, data);
		Assert.True(GameObject.Find("TogRegistered").GetComponent<Toggle>().isOn);
		Assert.False(GameObject.Find("TogBought").GetComponent<Toggle>().isOn);
		Assert.True(GameObject.Find("Refunded").GetComponent<Toggle>().isOn);
	}

	[Fact]
	public void AWrongQuadrantRestartsTheSequence()
	{
		// The third touch repeats the first quadrant instead of giving the third, so the sequence
		// starts over and the last two touches don't finish it; only the first press of TogBought
		// fails.
		string output = Play.Run("Menu", "touch 10 1070\ntouch 1910 1070\ntouch 10 1070\ntouch 1910 10\ntouch 10 10\npress TogBought\n"
			+ Quadrants + "press TogBought\n");
		Assert.Equal(1, Count(output, "[host] no active object TogBought"));
	}

	[Fact]
	public void RemoteControlHooksFollowTheAppAndQueriesReportNoMessage()
	{
		// Pausing and resuming the app calls the remote-control pause and resume hooks, in that
		// order.
		string output = Play.Run("Menu", "pause on\npause off\n");
		Assert.Contains("startRC\n", output);
		Assert.Contains("pauseRC\nresumeRC\n", output);
		int eventId = 0, touchId = 0;
		float x = 0, y = 0;
		Assert.False(NMRCManager.getRCButtonMessage("ctrl", ref eventId));
		// With no message queued, the query returns false and sets the event id to -1.
		Assert.Equal(-1, eventId);
		eventId = 0;
		Assert.False(NMRCManager.getRCTrackpadMessage("ctrl", ref eventId, ref x, ref y, ref touchId));
		Assert.Equal(-1, eventId);
	}
}

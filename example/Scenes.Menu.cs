// The game scene (Menu) and its variant with the view choice open at start (MenuSBS).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The album's animals in the order of album.es/album.en: the images and the reef's animals take these names.</summary>
	public static readonly string[] Animals = { "Tortuga", "Mero", "Morena", "Payaso", "Cirujano", "Anguila", "Manta", "Caballito", "Pulpo", "Medusa", "Sardina", "Barracuda" };

	/// <summary>Messages go out in creation order: the album, the options and the instructions are made before the menus that open them.</summary>
	public static void Menu(bool viewChoice)
	{
		Common();
		GameManager gm = Add<GameManager>(Obj("GameManager"));

		// The player starts in the water facing -z; the rig holds the eyes, the flat camera and the harpoon.
		GameObject player = Obj("Player", null, 0, -5, 0);
		// Euler(0, 180, 0) turns the player's forward from +z to -z, toward the reef laid out at
		// negative z below.
		player.transform.rotation = Quaternion.Euler(0, 180, 0);
		Add<AudioSource>(player);
		// This Effects source is handed to both the harpoon and the scouting mode as their
		// playerAudio.
		AudioSource effects = Add<AudioSource>(Obj("Effects", player.transform));
		// Clip lengths are in seconds at 44100 samples per second, so each four-second breath clip
		// holds 176400 samples.
		PlayerAudio audio = Add<PlayerAudio>(player, a => {
			a.breath = new[] { Clip("breath1", 4), Clip("breath2", 4) };
			a.emerge = Clip("emerge", 2); a.dip = Clip("dip", 2); a.outAmbient = Clip("outAmbient", 20); a.inAmbient = Clip("inAmbient", 20);
			a.jawsMusic = Clip("jaws", 20); a.death = Clip("death", 3); a.damage = Clip("damage", 1);
			a.ambient = Add<AudioSource>(Obj("Ambient", player.transform));
			a.music = Add<AudioSource>(Obj("Music", player.transform));
			a.dangerClips1 = Danger("danger1"); a.dangerClips2 = Danger("danger2");
		});
		GameObject rig = Obj("MVRCamera", player.transform);
		CameraManager swim = Add<CameraManager>(player, c => c.head = rig.transform);
		// Each eye is made by MainCamera, so it carries the MainCamera tag, then goes under the
		// rig keeping its local origin; rect picks its horizontal slice of the screen.
		Camera Cam(string name, float x, float width) {
			Camera c = MainCamera(name);
			c.transform.SetParent(rig.transform, false);
			c.rect = new Rect(x, 0, width, 1);
			return c;
		}
		// The left eye covers x 0 to 0.5, the right 0.5 to 1, and the flat camera the full width.
		Camera left = Cam("Left Eye", 0, 0.5f), right = Cam("Right Eye", 0.5f, 0.5f);
		GameObject flat = Cam("Camera no-SBS", 0, 1).gameObject;
		Add<MVRCamera>(rig, m => { m.leftEye = left; m.rightEye = right; m.noSBSCamera = flat; });
		Add<MVRRayCaster>(rig);
		// Being under the rig, the harpoon turns with the view; the arrow sits half a unit further
		// ahead of it.
		GameObject arpon = Thing("Arpon", new Vector3(0.3f, -0.4f, 1), rig.transform);
		GameObject flecha = Thing("Flecha", new Vector3(0, 0, 0.5f), arpon.transform);
		Add<SphereCollider>(flecha, s => { s.isTrigger = true; s.radius = 0.3f; });
		Arpon harpoon = Add<Arpon>(arpon, a => {
			a.playerAudio = effects; a.arponSound = Clip("arpon", 0.5f); a.numFlechas = 5;
			a.flecha = Add<Flecha>(flecha); a.camera = swim; a.targetTexture = new Texture2D(1, 1);
		});
		// The harpoon is deactivated only after its components are set, so its references are in
		// place while it starts hidden.
		arpon.SetActive(false);
		Add<BoxCollider>(Obj("Aleta", player.transform, 0, -1.5f, 0), b => b.size = new Vector3(0.5f, 0.2f, 0.5f));

		// The touch interface of the flat view (icons, no labels).
		GameObject ui = Obj("GameInterface");
		// GameButton takes centre x, y and size w, h as viewport fractions: Pause sits near the
		// top left, Photo and Shot on the right edge.
		Button pause = GameButton("Pause", ui.transform, 0.06f, 0.9f, 0.08f, 0.12f, "");
		Button photo = GameButton("Photo", ui.transform, 0.92f, 0.25f, 0.1f, 0.15f, "");
		Button shot = GameButton("Shot", ui.transform, 0.92f, 0.5f, 0.1f, 0.15f, "");
		shot.gameObject.SetActive(false);
		// The whole touch interface starts hidden, and Shot stays hidden inside it as well.
		ui.SetActive(false);
		harpoon.shotButton = shot;

		GameObject scouting = Obj("ScoutingMode");
		Add<ScoutingMode>(scouting, s => {
			s.noSBSCamera = flat; s.playerAudio = effects; s.photoSound = Clip("photo", 0.5f); s.cam = left;
			s.flash = Add<GUITexture>(Obj("Flash", scouting.transform, 0.5f, 0.5f), g => g.color = new Color(1, 1, 1, 0));
			s.targetImg = Add<GUITexture>(Obj("Target", scouting.transform, 0.25f, 0.5f));
			s.targetImg.transform.localScale = new Vector3(0.05f, 0.08f, 1);
			s.msg = Add<UserMessage>(Text("PhotoMessage", scouting.transform, "", 0.5f, 0.3f).gameObject);
			s.photoButton = photo; s.gameInterface = ui;
		});
		// AttackMode starts with its component disabled.
		gm.attackMode = Add<AttackMode>(Obj("AttackMode"), a => { a.arpon = harpoon; a.shotButton = shot; a.enabled = false; });
		gm.arpon = arpon; gm.gameInterface = ui;

		// The album frame starts far below the reef, at y -100.
		GameObject frame = Thing("Frame", new Vector3(0, -100, 0));
		Add<TextMesh>(Obj("Name", frame.transform));
		AlbumMenu album = Add<AlbumMenu>(Obj("Album"), a => {
			a.player = player.transform; a.frame = frame; a.startPos = new Vector3(0, -10, 300);
			// Columns times rows is 16, four more than the twelve names in Animals.
			a.columns = 4; a.rows = 4; a.separation = new Vector3(0, 2, 0);
			// One blank texture per animal, named and ordered as in Animals.
			a.images = Animals.Select(n => (Texture)new Texture2D(1, 1) { name = n }).ToArray();
			a.namesFiles = new[] { (TextAsset)Resources.Load("album.es", typeof(TextAsset)), (TextAsset)Resources.Load("album.en", typeof(TextAsset)) };
			a.imgUnavailable = new Texture2D(1, 1) { name = "Unavailable" };
			a.gameInterface = ui; a.gameManager = gm; a.mvrCamera = rig;
		});

		GameObject purchase = Obj("PremiumPurchase");
		GUIText purchaseText = Text("Message", purchase.transform, "");
		purchaseText.gameObject.SetActive(false);
		Add<PremiumPurchase>(purchase, p => { p.gameManager = gm; p.gameInterface = ui; p.arpon = arpon; p.message = purchaseText; });

		// Menu2 takes the title, then the left and right labels; the options menu is made before
		// the in-game menu, which holds it.
		MenuOptions options = Menu2<MenuOptions>("MenuOptions", "Opciones", "Menú principal", "Continuar");
		options.gameInterface = ui; options.gameManager = gm; options.arpon = arpon;
		MenuInGame inGame = Menu2<MenuInGame>("MenuInGame", "Pausa", "Álbum", "Opciones");
		inGame.pauseButton = pause; inGame.gameInterface = ui; inGame.arpon = arpon; inGame.menuOptions = options; inGame.menuAlbum = album;

		// MenuSBS takes the mode menu's place: MainMenu's premium answer still opens it, but in a holder kept inactive.
		GameObject holder = Obj("ModeMenuHolder");
		// Only the holder's state differs between the two scenes; the mode menu inside it is
		// created active itself.
		holder.SetActive(!viewChoice);
		GameObject modes = Obj("MenuGameMode", holder.transform);
		GameButton("ActionButton", modes.transform, 0.3f, 0.6f, 0.25f, 0.15f, "Safari");
		GameButton("PhotoButton", modes.transform, 0.7f, 0.6f, 0.25f, 0.15f, "Foto");
		GameButton("BuyButton", modes.transform, 0.3f, 0.35f, 0.25f, 0.15f, "Comprar PREMIUM");
		GameButton("RestoreButton", modes.transform, 0.7f, 0.35f, 0.25f, 0.15f, "Restaurar compras");
		MenuGameMode modeMenu = Add<MenuGameMode>(modes, m => { m.gameManager = gm; m.gameInterface = ui; });
		options.menuGameMode = modeMenu;

		// The second page is made first so that the first page's nextMenu can point to it; both of
		// its buttons read Jugar.
		InstructionsMenu last = Menu2<InstructionsMenu>("Instructions2", "Mantén el botón derecho{n}para abrir el menú", "Jugar", "Jugar");
		InstructionsMenu first = Menu2<InstructionsMenu>("Instructions1", "Mira a tu alrededor para nadar", "Siguiente", "Siguiente");
		first.nextMenu = last.gameObject;
		// The chained assignment gives both pages the same GameManager.
		first.gameManager = last.gameManager = gm;
		modeMenu.instructions = first;

		GUIText freeText = Text("FreeZoneMessage", null, "Fin de la zona gratuita.{n}Regístrate para seguir explorando");
		MVRUserTouchMessage freeZone = Add<MVRUserTouchMessage>(freeText.gameObject, t => t.message = freeText);
		// Its Start must come before MenuSBS's, which picks touch input once the mode menu has turned the view flat.
		Add<MainMenu>(Obj("MainMenu"), m => {
			m.gameManager = gm; m.menuInGame = inGame; m.menuGameMode = modeMenu; m.pauseButton = pause; m.gameInterface = ui;
			m.arpon = arpon; m.player = player.transform; m.camera = swim; m.freeZoneMessage = freeZone;
		});
		// open is viewChoice, so this menu is active at start only in MenuSBS.
		MenuSBS sbs = Menu2<MenuSBS>("MenuSBS", "¿Cómo quieres jugar?", "Sin gafas", "Con gafas VR", viewChoice);
		sbs.gameManager = gm; sbs.instructions1 = first.gameObject;

		GameObject end = Obj("MenuEndGame");
		GameObject endMessage = Obj("EndMessage", end.transform);
		Text("Text", endMessage.transform, "¡Has llegado al final del arrecife!");
		endMessage.SetActive(false);
		Add<MenuEndGame>(end, e => { e.message = endMessage; e.player = player.transform; });
		gm.menuEndGame = end;
		// The reminder sits low and centred, at viewport 0.5, 0.15.
		Add<OptionsReminder>(Text("OptionsReminder", null, "Mantén el botón derecho{n}para ver las opciones", 0.5f, 0.15f).gameObject);
		GameObject badge = Obj("PremiumBadge", null, 0.93f, 0.93f);
		badge.transform.localScale = new Vector3(0.08f, 0.08f, 1);
		Add<GUITexture>(badge);
		// The badge is the object the activator switches, set to show when premium is true.
		Add<MVRPremiumActiver>(Obj("PremiumActiver"), p => { p.ActiverTarget = badge; p.ActiveWhenPremiumIs = true; });
		Add<NMRCManager>(Obj("NMRCManager"));

		// The hack popup listens to the first activator: the quadrants in Menu, the timed taps (on the sphere
		// above the view's centre at start) in MenuSBS.
		GameObject hack = Obj("Hack", null, 0, -2, -10);
		Add<SphereCollider>(hack, s => s.radius = 1);
		// Both activators are added, the scene's own first: with viewChoice true the taps come at
		// i 0 and the quadrants at i 1; with it false the order flips.
		for (int i = 0; i < 2; i++) {
			if (viewChoice == (i == 0))
				Add<HackActivatorTaps>(hack, t => t.Key = new List<Vector2> { new Vector2(0, 0.4f), new Vector2(0, 0.4f), new Vector2(0.5f, 1) });
			else
				Add<HackActivatorQuadrants>(hack, q => q.Key = new List<int> { 1, 2, 3, 4 });
		}
		// The purchase toggles must be active when HackPopup wakes (it gathers them then), so they sit outside Root.
		GameObject popup = Obj("HackPopup");
		GameObject root = Obj("Root", popup.transform);
		Transform purchaseRoot = Obj("PurhcaseRoot", popup.transform).transform;
		string[] responses = System.Enum.GetNames(typeof(Hack.GooglePlayStaticResponse));
		// One gaze toggle per GooglePlayStaticResponse name, at x = 2i - 4, so they start at -4
		// and step by 2 along y -6.
		for (int i = 0; i < responses.Length; i++) GazeToggle(responses[i], purchaseRoot, 2 * i - 4, -6);
		Add<HackPopup>(popup, h => {
			h.Root = root; h.PurhcaseRoot = purchaseRoot;
			h.TogBought = GazeToggle("TogBought", root.transform, -2, -4);
			h.TogRegistered = GazeToggle("TogRegistered", root.transform, 0, -4);
			h.TogPurchaseConsumable = GazeToggle("TogPurchaseConsumable", root.transform, 2, -4);
		});
		// Root is hidden only after the popup's toggle fields point into it; the response toggles
		// under PurhcaseRoot stay active.
		root.SetActive(false);

		// The reef: the album's animals ahead of the start, the shoal of sardines, two sharks on their rings.
		var animals = new Dictionary<string, GameObject>();
		// Sardina is skipped, so it has no entry in animals. The others alternate x between 4 and
		// -4, drop y by i % 3 and step 12 back in z: Tortuga lands at 4, -5, -18 and Barracuda at
		// -4, -7, -150.
		for (int i = 0; i < Animals.Length; i++)
			if (Animals[i] != "Sardina")
				Add<Animal>(animals[Animals[i]] = Thing(Animals[i], new Vector3(i % 2 == 0 ? 4 : -4, -5 - i % 3, -18 - 12 * i)));
		Add<GiantGrouper>(animals["Mero"]);
		Add<ParticleEmitter>(animals["Anguila"]);
		Add<AnguilaElectricidad>(animals["Anguila"], e => { e.player = player.transform; e.playerAudio = audio; });
		Add<PathFollowing>(animals["Manta"], p => { p.path = Ring("MantaPath", animals["Manta"].transform.position, 6); p.maxSpeed = 2; });
		Add<AnimatedMeshScale>(animals["Pulpo"]);
		Add<AnimatedMeshRotation>(animals["Medusa"]);

		Transform[] rocks = { Thing("Roca", new Vector3(-30, -10, -45)).transform, Thing("Roca", new Vector3(2, -14, -66)).transform };
		rocks[1].localScale = new Vector3(8, 8, 8);
		// Each obstacle's radius is its rock's x scale: 1 for the first rock, 8 for the second.
		foreach (Transform rock in rocks) Add<FishObstacle>(rock.gameObject, o => o.radius = rock.localScale.x);
		GameObject shoal = Obj("Shoal", null, -6, -8, -40);
		GameObject fish = Thing("Fish", Vector3.zero, shoal.transform);
		Add<FishShoal>(shoal, f => { f.fishType = fish; f.shoalTag = "Sardina"; f.path = Ring("ShoalPath", shoal.transform.position, 10); f.obstacles = rocks; f.speed = 1; f.migratoryScale = 2; });

		for (int i = 0; i < 2; i++) {
			// The first shark's ring is centred at 15, -10, -80, the second at -15, -10, -230;
			// each shark starts 20 along +x from its centre, on its ring's Point0.
			Vector3 centre = new Vector3(i == 0 ? 15 : -15, -10, -80 - 150 * i);
			GameObject shark = Thing("Shark", centre + new Vector3(20, 0, 0));
			Add<SphereCollider>(shark, s => s.radius = 1.5f);
			Add<SharkController>(shark, s => { s.path = Ring("SharkPath", centre, 20); s.player = player.transform; s.playerAudio = audio; s.speed = 3; });
		}
		// Three algae at x 6, 0, -6 and z -30, -70, -110, tagged Billboard for the Billboards
		// object made next.
		for (int i = 0; i < 3; i++) Thing("Alga", new Vector3(6 - 6 * i, -20, -30 - 40 * i)).tag = "Billboard";
		Add<Billboards>(Obj("Billboards"), b => b.playerEye = rig);
		// The sand box is 400 by 2 by 2400 at y -31 and z -1000, so its top is at y -30 and it
		// spans z from -2200 to 200.
		Add<SandCollisionEvents>(Add<BoxCollider>(Obj("Arena", null, 0, -31, -1000), b => b.size = new Vector3(400, 2, 2400)).gameObject);
	}

	/// <summary>A two-button MVRMenuOld with its "Title" and Left/Right game Buttons (disabled: SelectInput enables them in flat view).</summary>
	static T Menu2<T>(string name, string title, string left, string right, bool open = false) where T : MVRMenuOld
	{
		// The title is created before the component, and the menu is deactivated last, after its
		// buttons are assigned.
		GameObject go = Obj(name);
		Text("Title", go.transform, title, 0.5f, 0.8f);
		T menu = Add<T>(go);
		menu.leftButton = GameButton("Left", go.transform, 0.25f, 0.45f, 0.3f, 0.3f, left);
		menu.rightButton = GameButton("Right", go.transform, 0.75f, 0.45f, 0.3f, 0.3f, right);
		menu.leftButton.enabled = menu.rightButton.enabled = false;
		go.SetActive(open);
		return menu;
	}

	/// <summary>An object with a blank mesh.</summary>
	static GameObject Thing(string name, Vector3 p, Transform parent = null)
	{
		// Thing places the object through Obj's local position, so p is relative to the parent
		// when one is given.
		GameObject go = Obj(name, parent, p.x, p.y, p.z);
		Add<MeshRenderer>(go);
		return go;
	}

	/// <summary>A path of four waypoints (direct children) around a centre.</summary>
	static Transform Ring(string name, Vector3 c, float r)
	{
		Transform path = Obj(name, null, c.x, c.y, c.z).transform;
		// The offsets for points 0 to 3 are (r, 0, 0), (0, 0, -r), (-r, 0, 0), (0, 0, r); radius
		// 20 around a shark's centre puts Point0 at +20 x.
		for (int i = 0; i < 4; i++) Obj("Point" + i, path, r * new[] { 1, 0, -1, 0 }[i], 0, r * new[] { 0, -1, 0, 1 }[i]);
		return path;
	}

	/// <summary>
	/// Three eight-second clips per set, named set far, set near and set attack, in that order.
	/// </summary>
	static AudioClip[] Danger(string set) => new[] { Clip(set + " far", 8), Clip(set + " near", 8), Clip(set + " attack", 8) };

	/// <summary>A world-space UI toggle that the gaze flips (box collider, MVRRayCasterListenerToggle, progress bar).</summary>
	static Toggle GazeToggle(string name, Transform parent, float x, float y)
	{
		// Each toggle sits 6 units toward -z in its parent's space, with its progress bar half a
		// unit below.
		GameObject go = Obj(name, parent, x, y, -6);
		Add<BoxCollider>(go, b => b.size = new Vector3(1.5f, 0.8f, 0.2f));
		Add<MVRRayCasterListenerToggle>(go, l => l.CountdownSet = 2);
		Add<MVRRayCasterListenerProgress>(Obj("Bar", go.transform, 0, -0.5f));
		// The Toggle is added last and returned, so callers get it rather than the object.
		return Add<Toggle>(go);
	}
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Safari mode, the reef's life and the player's audio in the Menu scene as the host builds it.
public class SafariTests
{
	// The mode menu's Action button, then past the harpoon's first shot delay; a touch on the right half
	// is the viewer's right button in side-by-side, and the flat view's shot button.
	const string Safari = "touch 576 648\nwait 1\n", Fire = "touch 1766 540\n";

	static string Registered()
	{
		string data = Play.NewData();
		File.WriteAllText(Path.Combine(data, "playerprefs.txt"), "_mvr_register_registered_\t1\n");
		return data;
	}

	static int Count(string output, string text) => output.Split('\n').Count(l => l.StartsWith(text));

	static void InOrder(string output, params string[] texts)
	{
		int at = 0;
		foreach (string text in texts) {
			at = output.IndexOf(text, at);
			Assert.True(at >= 0, text + " missing or out of order in:\n" + output);
		}
	}

	static Transform Get(string name) => GameObject.Find(name).transform;

	[Fact]
	public void HarpoonDrivesTheSharkOffButNotAboveWaterNorWhilePaused()
	{
		// The shark in attack range; the hit lowers the danger though it is still close.
		string output = Play.Run("Menu", Safari + "move Shark 4 -5 -8\nlook Shark\n" + Fire + "wait 0.5\n"
			+ "move Player 0 0.5 -5\n" + Fire + "wait 0.5\nmove Player 0 -5 -130\nkey RightArrow\n", Registered());
		InOrder(output, "[sound] danger1 attack", "[sound] arpon", "Tiburón alcanzado", "[sound] danger1 near");
		Assert.Equal(1, Count(output, "[sound] arpon"));
		// The free zone paused the game: the target hides, the harpoon keeps its lag behind the head's swim.
		Arpon arpon = Object.FindObjectOfType<Arpon>();
		Assert.False(Engine.AllComponents().OfType<GUITexture>().Single(g => g.texture == arpon.targetTexture).enabled);
		Assert.InRange((arpon.transform.localPosition - new Vector3(0.3f, -0.4f, 1 - 1.5f * 1.5f)).magnitude, 0, 1e-3f);

		// A shark placed with no path stays put and is still driven off.
		Engine.RegisterScene("PathlessShark", 97, () => { Scenes.Menu(false); Get("Shark").GetComponent<SharkController>().path = null; });
		output = Play.Run("PathlessShark", Safari + "move Shark 4 -5 -8\nlook Shark\n" + Fire + "wait 0.5\n", Registered());
		Assert.Contains("Tiburón alcanzado", output);
		Assert.DoesNotContain("[exception]", output);
	}

	[Fact]
	public void ShotButtonFiresPooledArrowsThatFallAndExpire()
	{
		// gameMode survives scene loads: safari chosen in Menu, then the flat view chosen in MenuSBS, where the
		// right key (MVRInput off) does not fire.
		string data = Registered();
		Play.Run("Menu", "touch 576 648\n", data);
		var output = new StringWriter();
		Host.Run("MenuSBS", data, "es", new StringReader("key LeftArrow\nwait 1\n" + Fire + Fire + "wait 1.5\n" + Fire + "wait 0.6\nkey RightArrow\n"), output);
		Assert.Equal(2, Count(output.ToString(), "[sound] arpon"));
		GameObject[] arrows = Engine.AllObjects().Where(g => g.name == "Flecha" && g.transform.parent == null).ToArray();
		Assert.Equal(5, arrows.Length);
		// The first arrow's life is over; the second has flown 2 units a tick and fallen 0.01 more each tick.
		GameObject flying = Assert.Single(arrows, a => a.activeSelf);
		Assert.InRange(Get("Flecha").position.z - flying.transform.position.z, 30, 40);
		Assert.InRange(Get("Flecha").position.y - flying.transform.position.y, 1, 2.5f);
	}

	[Fact]
	public void ReefMovesAndHoldsItsPoses()
	{
		string output = Play.Run("Menu", "move Player 0 -28.6 -5\nframes 2\nmove Player 0 -5 0\nlook Alga\nwait 2\n");
		InOrder(output, "aleta dentro", "aleta fuera");
		Assert.Equal(-6 + Mathf.Sin(Time.time) * 0.5f, Get("Mero").position.y, 3);
		Vector3 manta = Get("Manta").position;
		Assert.Equal(6, Mathf.Abs(manta.x - 4) + Mathf.Abs(manta.z + 90), 2);
		Assert.NotEqual(10, manta.x, 1);
		Assert.InRange((Get("Shark").position - new Vector3(35, -10, -80)).magnitude, 5, 7);
		Vector3[] fish = Shoal();
		Vector3 mean = fish.Aggregate(Vector3.zero, (a, b) => a + b) / fish.Length;
		Assert.All(fish, f => Assert.InRange((f - mean).magnitude, 0, 6));
		Assert.InRange((mean - new Vector3(-6, -8, -40)).magnitude, 2, 20);
		// Billboards in range turn with the camera, those beyond it hide.
		GameObject[] algae = GameObject.FindGameObjectsWithTag("Billboard");
		Assert.Equal((Camera.main.transform.eulerAngles.y + 180) % 360, algae[0].transform.eulerAngles.y, 2);
		Assert.False(algae[2].GetComponent<Renderer>().enabled);
		// An animation's changes are undone after it.
		Get("Medusa").localRotation = Quaternion.Euler(0, 40, 0);
		Get("Pulpo").localScale = Vector3.one * 2;
		Engine.Frame();
		Assert.True(Get("Medusa").localRotation == Quaternion.identity && Get("Pulpo").localScale == Vector3.one);

		// The shoal comes within 5 units of its path's waypoints in the path's order, lap after lap, and keeps away from the origin.
		Transform[] waypoints = Enumerable.Range(0, 4).Select(k => Get("ShoalPath").GetChild(k)).ToArray();
		var reached = new List<int>();
		for (int i = 0; i < 60 * 60; i++) {
			Engine.Frame();
			mean = Shoal().Aggregate(Vector3.zero, (a, b) => a + b) / fish.Length;
			Assert.True(mean.magnitude > 20, "near the origin: " + mean);
			int near = System.Array.FindIndex(waypoints, w => (w.position - mean).magnitude < 5);
			if (near >= 0 && (reached.Count == 0 || reached[^1] != near)) reached.Add(near);
		}
		Assert.Equal(new[] { 0, 1, 2, 3, 0 }, reached);

		// A lone fish whose goal lies level ahead swims level.
		Engine.RegisterScene("LevelShoal", 96, () => {
			Scenes.Menu(false);
			FishShoal shoal = Get("Shoal").GetComponent<FishShoal>();
			shoal.fishNum = 1;
			shoal.radius = 0;
			shoal.path = Scenes.Obj("Course").transform;
			Scenes.Obj("Goal", shoal.path, -6, -8, 60);
		});
		Play.Run("LevelShoal", "");
		for (int i = 0; i < 300; i++) {
			Engine.Frame();
			Assert.Equal(0, Get("Shoal-Sardina").eulerAngles.x);
		}
		Assert.Equal(-8, Get("Shoal-Sardina").position.y);
	}

	static Vector3[] Shoal() => Engine.AllObjects().Where(g => g.name == "Shoal-Sardina").Select(g => g.transform.position).ToArray();

	[Fact]
	public void PlayerBreathesEmergesDipsIsHurtAndKilled()
	{
		string output = Play.Run("Menu", "move Player -4 -7 -76\nwait 0.5\nmove Player 0 -5 0\nwait 1\nmove Player 0 1 0\nframes 2\nmove Player 0 -5 0\nwait 2.5\n"
			+ "move Shark 0 -5 -1\nframes 2\n");
		// After the damage clip, clips play once again: the dip ends and breathing goes on.
		InOrder(output, "[sound] breath", "[sound] inAmbient", "[sound] damage", "[sound] breath", "[sound] emerge", "[sound] outAmbient",
			"[sound] dip", "[sound] inAmbient", "[sound] breath", "[sound] death", "[sound] danger1 attack");
	}

	[Fact]
	public void EelSparksUntilItsEnergyRunsOutAndRefillsAway()
	{
		// The paused player stays in range: 90 physics steps drain the sparks; a second away refills 50.
		string output = Play.Run("Menu", "move Player -4 -7 -76\nwait 2.5\nmove Player 0 -5 0\nwait 1\nmove Player -4 -7 -76\nwait 1.5\n");
		Assert.Equal(2, Count(output, "[particles] Anguila on"));
		Assert.Equal(2, Count(output, "[particles] Anguila off"));
	}

	[Fact]
	public void DangerIsTheHighestReportOfTheFrame()
	{
		// The nearer shark's report outweighs the far one's; once it is far too, the level falls back.
		string output = Play.Run("Menu", "move Shark 0 -5 -20\nwait 1\nmove Shark 0 -5 -200\nframes 2\n");
		InOrder(output, "[sound] danger1 far", "[sound] danger1 near", "[sound] danger1 far");
		Assert.Equal(1, Count(output, "[sound] danger1 near"));
	}
}

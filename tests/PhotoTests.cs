/*
 * Plays photo mode in the Menu scene, and in MenuSBS for the flat view. It checks the screen
 * messages, the photos-left count, the album's frames and the save file in the run's data
 * directory. Tests chain the Start, Snap and InGameMenu fragments into host scripts. A save file
 * can be written by reflection in the game's own serialized format, so a run can start from a
 * chosen album.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

// Photo mode and the album and its save file in the Menu scene, side-by-side unless said.
public class PhotoTests
{
	// The mode menu's Photo button; the first trigger after it is swallowed (MenuGameMode.StartGame).
	const string Start = "touch 1344 648\nkey RightArrow\n";
	/// <summary>
	/// A trigger press, a screen dump 0.2 seconds later, then a 3 second wait before the next
	/// command.
	/// </summary>
	const string Snap = "key RightArrow\nwait 0.2\nscreen\nwait 3\n";
	const string InGameMenu = "keydown RightArrow\nwait 1.6\nkeyup RightArrow\n";

	/// <summary>
	/// Each text is searched from where the previous one was found, so the texts must come in the
	/// given order; a missing one fails with its own text as the message.
	/// </summary>
	static void InOrder(string output, params string[] texts)
	{
		int at = 0;
		foreach (string text in texts) Assert.True((at = output.IndexOf(text, at)) >= 0, text);
	}

	[Fact]
	public void PhotoOfANearAnimalFlashesThenTellsThePhotosLeft()
	{
		string output = Play.Run("Menu", Start + "look Tortuga\nkey RightArrow\nscreen\nwait 0.1\nscreen\n");
		InOrder(output, "[sound] photo", "[screen]", "Faltan: 11", "[screen] Nueva foto en tu álbum. Te faltan 11.");
		// No new-photo message may appear before the photos-left count is logged.
		Assert.DoesNotContain("Nueva", output.Substring(0, output.IndexOf("Faltan: 11")));
		// The flash is still bright right after the shot.
		Assert.True(UnityEngine.Object.FindObjectOfType<ScoutingMode>().flash.color.a > 0.3f);
		// Flat view: the touch interface's photo button.
		output = Play.Run("MenuSBS", "touch 400 500\nlook Tortuga\ntouch 1766 270\nwait 0.2\nscreen\n");
		Assert.Contains("[screen] Nueva foto en tu álbum.\n         Te faltan 11 para completarlo", output);
	}

	[Fact]
	public void PhotoOutcomesAndPauseIgnored()
	{
		string output = Play.Run("Menu", Start + Snap + "look Mero\n" + Snap + "move Player 0 -5 0\nlook Tortuga\n" + Snap + Snap
			+ "key RightArrow\nmove Tortuga 9 -5 -18\nwait 0.2\nscreen\n" + InGameMenu + "key RightArrow\n");
		InOrder(output, "[screen] Debes acercarte más", "[screen] Debes acercarte más", "[screen] Nueva foto",
			"[screen] Ya tienes ese animal", "[screen] Foto movida", "opciones");
		// Looks only from the last line ending in foto onward, where the menu is opened; a photo
		// sound there would mean a shot was taken while paused.
		string paused = output.Substring(output.LastIndexOf("foto\n"));
		Assert.DoesNotContain("[sound] photo", paused);
		Assert.Contains("opciones", paused);
	}

	static void SaveAlbum(string data, int[] captured)
	{
		// AlbumData is a non-public nested type, so it is created and filled by reflection, then
		// written with BinaryFormatter to sharksvr.dat.
		Type type = typeof(AlbumMenu).GetNestedType("AlbumData", BindingFlags.NonPublic);
		object album = Activator.CreateInstance(type);
		type.GetField("captured").SetValue(album, captured);
		using (var file = File.Create(Path.Combine(data, "sharksvr.dat")))
			new BinaryFormatter().Serialize(file, album);
	}

	[Fact]
	public void SaveFileGrowsAndAShoalTakesItsEntriesToTheLastPhoto()
	{
		Engine.RegisterScene("PhotoShoal", 95, () => {
			Scenes.Menu(false);
			GameObject.Find("Shoal").GetComponent<FishShoal>().shoalTag = "Sardina-Barracuda";
		});
		string data = Play.NewData();
		// Saved before Barracuda joined the list: Tortuga and Sardina not taken.
		SaveAlbum(data, Enumerable.Range(0, 11).Select(i => i == 0 || i == 10 ? 0 : 1).ToArray());
		string output = Play.Run("PhotoShoal", Start + "look Tortuga\n" + Snap
			+ "move Player -6 -8 -48\nlook Shoal-Sardina-Barracuda\n" + Snap, data);
		InOrder(output, "Faltan: 3", "Te faltan 2.", "Faltan: 0", "[screen] ¡ENHORABUENA!");

		// A file cut short, as by an interrupted save, gives a fresh album that photos go on filling.
		string path = Path.Combine(data, "sharksvr.dat");
		// Keeps only the first 40 bytes.
		File.WriteAllBytes(path, File.ReadAllBytes(path)[..40]);
		output = Play.Run("Menu", Start + "look Tortuga\n" + Snap, data);
		InOrder(output, "Faltan: 12", "Faltan: 11");
		Assert.DoesNotContain("[exception]", output);
	}

	[Fact]
	public void AlbumShowsTheFramesAndAnyKeyPutsThePlayerBack()
	{
		string open = Start + "look Tortuga\nkey RightArrow\nwait 2\n" + InGameMenu + "key LeftArrow\nwait 1\n";
		string output = Play.Run("Menu", open, lang: "en");
		Assert.Contains("album", output);
		// Opening the album moves the player far forward, past z 290.
		Assert.True(GameObject.Find("Player").transform.position.z > 290);
		var frames = Engine.AllObjects().Where(o => o.name == "Frame(Clone)").ToArray();
		// Sixteen frames: the first holds the turtle, the second the grouper, the thirteenth a
		// coming-soon slot, and the last shows the unavailable texture; frame 0 lies above frame
		// 4.
		Assert.Equal(16, frames.Length);
		Assert.Equal(new[] { "Sea turtle", "Giant grouper", "Coming soon" }, new[] { 0, 1, 12 }.Select(i => frames[i].GetComponentInChildren<TextMesh>().text));
		Assert.Equal(new[] { "Custom/NoLights", "Custom/NoLights2", "Custom/NoLights" }, new[] { 0, 1, 12 }.Select(i => frames[i].GetComponent<Renderer>().material.shader.name));
		Assert.Equal("Unavailable", frames[15].GetComponent<Renderer>().material.mainTexture.name);
		Assert.True(frames[0].transform.position.y > frames[4].transform.position.y);

		// After leaving, the first trigger is swallowed; the next one finds the turtle again.
		output = Play.Run("Menu", open + "key Space\nkey RightArrow\nkey RightArrow\nwait 0.2\n", lang: "en");
		Assert.Contains("Faltan: 11\nFaltan: 11", output.Substring(output.LastIndexOf("foto\n")));
		Assert.True(GameObject.Find("Player").transform.position.z > -20);
	}
}

using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

// A two-button menu and the album's save file, driven through the stand-in's frame loop.
public class EngineTests
{
	public class ProbeMenu : MVRMenuOld
	{
		protected override void OnLeftClick() => Debug.Log("left click");
		protected override void OnRightClick() => Debug.Log("right click");
	}

	static void ProbeMenuScene(bool flat)
	{
		Scenes.Common();
		Scenes.MainCamera(flat ? "Camera no-SBS" : "Main Camera");
		GameObject menu = Scenes.Obj("Menu");
		Scenes.Text("Title", menu.transform, "Opciones");
		Scenes.Add<ProbeMenu>(menu, m => {
			m.leftButton = Scenes.GameButton("Left", menu.transform, 0.25f, 0.5f, 0.5f, 1, "Menú principal");
			m.rightButton = Scenes.GameButton("Right", menu.transform, 0.75f, 0.5f, 0.5f, 1, "Continuar");
			m.leftButton.enabled = m.rightButton.enabled = false;
		});
	}

	[Fact]
	public void SideBySideMenuTakesKeysAndScreenHalves()
	{
		Engine.RegisterScene("ProbeSBS", 90, () => ProbeMenuScene(false));
		string output = Play.Run("ProbeSBS", "key RightArrow\nclick 400 500\nscreen\n", lang: "en");
		Assert.Contains("right click\nleft click\n", output);
		Assert.Contains("[screen] Options", output);
		Assert.Contains("[screen] Main menu", output);
	}

	[Fact]
	public void FlatMenuTakesTouchesThroughItsButtons()
	{
		Engine.RegisterScene("ProbeFlat", 91, () => ProbeMenuScene(true));
		string output = Play.Run("ProbeFlat", "touch 1500 500\nkey LeftArrow\nclick 400 500\n");
		Assert.Contains("right click\nleft click\n", output);
		Assert.DoesNotContain("left click\nleft click", output);
	}

	static void AlbumScene()
	{
		Scenes.Common();
		Scenes.MainCamera();
		GameObject frame = Scenes.Obj("Frame");
		Scenes.Add<MeshRenderer>(frame);
		Scenes.Add<TextMesh>(Scenes.Obj("Name", frame.transform));
		Scenes.Add<AlbumMenu>(Scenes.Obj("Album"), a => {
			a.frame = frame; a.columns = 4; a.rows = 4; a.separation = new Vector3(0, 2, 0);
			a.player = Scenes.Obj("Player").transform; a.mvrCamera = a.player.gameObject;
			a.namesFiles = new[] { (TextAsset)Resources.Load("album.es", typeof(TextAsset)), (TextAsset)Resources.Load("album.en", typeof(TextAsset)) };
			a.images = new Texture[] { new Texture2D(1, 1) { name = "Tortuga" }, new Texture2D(1, 1) { name = "Mero" } };
		});
	}

	public class Capture : MonoBehaviour
	{
		public bool take;
		void Start() { if (take) AlbumMenu.SetCaptured("Tortuga"); AlbumMenu.GetPhotosLeft(); }
	}

	[Fact]
	public void AlbumKeepsCapturesAndRefusesForeignFiles()
	{
		Engine.RegisterScene("Album", 92, AlbumScene);
		Engine.RegisterScene("AlbumCapture", 93, () => { AlbumScene(); Scenes.Add<Capture>(Scenes.Obj("Capture"), c => c.take = true); });
		Engine.RegisterScene("AlbumCount", 94, () => { AlbumScene(); Scenes.Add<Capture>(Scenes.Obj("Capture")); });
		string data = Play.NewData();
		Assert.Contains("Faltan: 12", Play.Run("AlbumCount", "", data));
		Assert.Contains("Faltan: 11", Play.Run("AlbumCapture", "", data));
		Assert.Contains("Faltan: 11", Play.Run("AlbumCount", "", data));

		using (var file = File.Create(Path.Combine(data, "sharksvr.dat")))
			new BinaryFormatter().Serialize(file, new List<string> { "x" });
		Assert.Contains("SerializationException in AlbumMenu.Start: Unexpected type", Play.Run("Album", "", data));
	}
}

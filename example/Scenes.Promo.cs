// The promo cube and the app-tracking demo.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>A cube spinning before the camera (which carries GvrGaze), turned 45 degrees so that its Dino and Sharks
	/// faces both face the camera at start; each face reveals its panel's four images, then its finish button. The ui holds the links and the axis swap.</summary>
	public static void Promo()
	{
		Common();
		Add<GvrGaze>(MainCamera().gameObject);
		GameObject go = Obj("Cube", null, 0, 0, 300);
		go.transform.localScale = new Vector3(108, 108, 108);
		go.transform.localRotation = Quaternion.Euler(0, 45, 0);
		RatateCube cube = Add<RatateCube>(go, c => c.cube = Add<MeshRenderer>(go));
		cube.ui = Obj("UI");
		UIButton("OpenDino", cube.ui.transform, cube.OpenDino, "Dino");
		UIButton("OpenSharks", cube.ui.transform, cube.OpenSharks, "Sharks");
		UIButton("ChangeRot", cube.ui.transform, cube.changeRot, "Rot");
		cube.paneldino = PromoFace(cube, "Dino", new Vector3(0, 0, -0.5f), new Vector3(1, 1, 0.02f));
		cube.panelsharks = PromoFace(cube, "Sharks", new Vector3(0.5f, 0, 0), new Vector3(0.02f, 1, 1));
		Add<PopupGlassesOff>(Obj("PopupGlassesOff"), p => p.message = Text("Message", p.transform, "Quítate las gafas VR{n}y toca la pantalla"));
	}

	/// <summary>A face of the cube at its local centre (so that `look` lands on it), a thin box collider with ClickGaze,
	/// its panel of four captioned images and its finish button (the first is the cube's own), all hidden.</summary>
	static Transform PromoFace(RatateCube cube, string name, Vector3 at, Vector3 size)
	{
		Transform panel = Obj("Panel" + name).transform;
		for (int i = 1; i <= 4; i++) {
			GameObject image = Obj(name + i, panel);
			Add<Image>(image);
			Add<Text>(Obj("Caption", image.transform), t => t.text = name + " " + i);
			image.SetActive(false);
		}
		GameObject finish = UIButton("Finish" + name, null, cube.OnFinish, "OK").gameObject;
		finish.SetActive(false);
		if (cube.buttonOnFinish == null) cube.buttonOnFinish = finish;   // the links reset before any face has set it
		GameObject face = Obj(name, cube.transform, at.x, at.y, at.z);
		Add<BoxCollider>(face, b => b.size = size);
		Add<ClickGaze>(face, g => { g.panel = panel; g.buttonOnfinish = finish; });
		return panel;
	}

	static void DemoAppTrackingScene()
	{
		Common();
		MainCamera();
		Add<DemoAppTracking>(Obj("DemoAppTracking"));
	}
}

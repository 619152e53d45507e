// The game scene (Menu) and its variant with the view choice open at start (MenuSBS).
using UnityEngine;

public static partial class Scenes
{
	static void Menu(bool viewChoice)
	{
		Common();
	}
}

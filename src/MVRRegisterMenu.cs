/*
 * Builds an email entry field on top of the base menu. Start runs the base setup, translates child
 * text, sizes a centered text style and a full-width field rectangle from the screen size, and
 * adds an optional backdrop texture. Each OnGUI pass draws the field as a button that opens the
 * email keyboard, then copies the keyboard's text into email, which GetEmail returns.
 */
using UnityEngine;

public class MVRRegisterMenu : MVRMenuOld
{
	public Texture2D inputTexture;
	public Font inputFont;
	private Rect inputRect;
	private bool requesting;

	private string email = string.Empty;
	private TouchScreenKeyboard keyboard;
	private GUIStyle inputBoxStyle = new GUIStyle();
		
	protected override void Start()
	{
		base.Start();

		MVRTranslations.SetTextInChildGUI(gameObject, "Text");

		//input box style
		inputBoxStyle.alignment = TextAnchor.MiddleCenter;
		inputBoxStyle.normal.textColor = new Color(0.1f, 0.1f, 0.8f);	
		inputBoxStyle.focused.textColor = new Color(0.1f, 0.1f, 0.5f);
		inputBoxStyle.border = new RectOffset(1,1,1,1);
		// Font size scales with screen height, so a 720-pixel-high screen gives 46.
		inputBoxStyle.fontSize = (int)(Screen.height * 0.06388889f );
		
		//input rect
		inputRect = new Rect(0, Screen.height * 0.35f, Screen.width, Screen.height * 0.15f);

		//texture
		if(inputTexture != null)
		{
			GameObject inputGO = new GameObject("InputTexture");		
			inputGO.layer = 5;
			inputGO.transform.parent = transform;
			inputGO.transform.localPosition = new Vector3(0.5f, 0.6f, 0);
			inputGO.transform.localScale = new Vector3(0.6f, 0.15f, 1);
			// The backdrop is only created when a texture is assigned in the inspector.
			inputGO.AddComponent("GUITexture");			
			inputGO.guiTexture.pixelInset = new Rect(0,-10,0,0);
			inputGO.guiTexture.texture = inputTexture;
		}
	}
	
	public string GetEmail()
	{
		return email;
	}
	
	void OnGUI ()
	{
		//email input text box
		if(!requesting)
		{			
			if(GUI.Button(inputRect, email, inputBoxStyle))
			{
				keyboard = TouchScreenKeyboard.Open(email, TouchScreenKeyboardType.EmailAddress);
			}			
			// The keyboard is kept across frames, so the text keeps updating while it is open; it
			// stays null until the first tap.
			if(keyboard != null)
			{
				email = keyboard.text;
			}
		}
	}
}

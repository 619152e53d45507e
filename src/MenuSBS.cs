/*
 * Display-mode choice. Left turns side-by-side off, starts the game and exits menu state. Right
 * turns side-by-side on and disables MVRInput, then shows instructions1 instead of starting the
 * game.
 */
using UnityEngine;

public class MenuSBS : MVRMenuOld
{
    
    public GameManager gameManager;
    public GameObject instructions1;

    protected override void Start()
    {
        base.Start();        
    }

    protected override void OnLeftClick()
    {
        gameManager.SetSBSMode(false);
        base.OnLeftClick();
        gameManager.StartGame();
        ExitMenu();
    }

	protected override void OnRightClick()
	{
		base.OnRightClick ();
        gameObject.SetActive(false);
        gameManager.SetSBSMode(true);
        MVRInput.Disable();
        instructions1.gameObject.SetActive(true);
	}


    public void ExitMenu()
    {
        gameManager.OnMenuExit();
    }
}

/*
 * Pause menu over MVRMenuOld. EnterMenu hides arpon and the interface, pauses GameManager and sets
 * timeScale to 0. Left opens the album and right opens options, each after the base has hidden
 * this menu. A pending disableNextClick, set by MainMenu's long hold, swallows exactly one click
 * on either side.
 */
using UnityEngine;

public class MenuInGame : MVRMenuOld
{
    public Button pauseButton;
    public GameObject gameInterface;
    public GameObject arpon;
    public MenuOptions menuOptions;
    public AlbumMenu menuAlbum;

    //this variable is set on MainMenu.cs
    public bool disableNextClick = false;

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    protected override void OnLeftClick()
    {
        if (disableNextClick)
        {
            disableNextClick = false;
            return;
        }

		Debug.Log("album");
        base.OnLeftClick();
        menuAlbum.EnterAlbum();
    }

    protected override void OnRightClick()
    {
        if (disableNextClick)
        {
            disableNextClick = false;
            return;
        }
        Debug.Log("opciones");
        base.OnRightClick();
        menuOptions.EnterMenu();
    }


    public void EnterMenu()
    {
		SelectInput ();
        gameObject.SetActive(true);
        arpon.SetActive(false);
        gameInterface.active = false;
        GameManager.Pause(true);

        Time.timeScale = 0;
    }
}

/*
 * Options menu reached from MenuInGame: left returns to the menu scene through GameConsts.Ads,
 * right resumes. ExitMenu undoes MenuInGame's pause by restoring timeScale to 1 and unpausing. It
 * shows the interface only outside SBS mode and re-enables arpon only in safari mode.
 */
using UnityEngine;

public class MenuOptions : MVRMenuOld
{
    public GameObject gameInterface;
    public MenuGameMode menuGameMode;
    public GameManager gameManager;
    public GameObject arpon;

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    protected override void OnLeftClick()
    {
        Debug.Log("menu principal");
        base.OnLeftClick();
        ExitMenu();
        GameConsts.Ads(GameConsts.Instance.MenuScene);
    }

    protected override void OnRightClick()
    {
        Debug.Log("continuar");
        base.OnRightClick();
        gameObject.SetActive(false);
        ExitMenu();
    }

    public void EnterMenu()
    {
		SelectInput ();
        gameObject.SetActive(true);
        arpon.SetActive(false);
        gameInterface.SetActive(false);
        
    }

    public void ExitMenu()
    {
        Time.timeScale = 1;
        SelectInput();
        GameManager.Pause(false);
        if (!gameManager.isSBSMode())
        {  
            gameInterface.active = true;
        }
        if (GameManager.gameMode == GameManager.SAFARI_MODE)
        {
            arpon.SetActive(true);
        }
    }

}

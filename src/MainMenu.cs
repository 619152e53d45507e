/*
 * Scene controller: the first Start after launch hides the mode menu and enters menu state, and
 * later loads just exit menu state. It wires the pause button and a long hold of MVRInput's right
 * button to the in-game menu. It also registers for the premium answer, which stores the flag,
 * exits menu state and opens the game-mode menu. In the free version Update confines the player.
 */
using UnityEngine;
using MVR.BILLING;
using MVR.BILLING.API;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour, IMVRPremiumListener
{
    public GameManager gameManager;
    public MenuInGame menuInGame;
    public MenuGameMode  menuGameMode;
    public Button pauseButton;
    public GameObject gameInterface;
    public GameObject arpon;
    public Transform player;
    public CameraManager camera;
    public MVRUserTouchMessage freeZoneMessage;

    private bool pressed;
    private float lastPressedTime;

    /// <summary>
    /// Static, so the value survives scene reloads.
    /// </summary>
    static bool firstLoad = true;

    public void OnPremiumResponse(bool premium)
    {
        GameManager.SetPremium(premium);
        if (premium)
        {
            Debug.Log("PREMIUM!");
        }
        else
        {
            Debug.Log("Free version");
        }
        gameManager.OnMenuExit();
        menuGameMode.EnterMenu();
    }

	void Start () 
    {
        if(firstLoad)
        {
            firstLoad = false;
            menuGameMode.gameObject.SetActive(false);
            gameManager.OnMenuEnter();
        }
        else
        {
            gameManager.OnMenuExit();
        }
        
        pauseButton.AddClickDelegate(OnPauseButtonClick);
        MVRInput.rightButton.AddPressedDelegate(OnPauseButtonPressed);
        MVRInput.rightButton.AddReleasedDelegate(OnPauseButtonReleased);

        pressed = false;
        MVRRegisterController.SetPremiumListener(this);
	}

    void OnDestroy()
    {
    }

    private void OnPauseButtonClick()
    {
        if(gameInterface.active)
        {
            pressed = false;
            menuInGame.EnterMenu();
        }
    }

    private void OnPauseButtonPressed()
    {
        if(!pressed)
        {
            lastPressedTime = Time.time;
            pressed = true;
        }
    }

    private void OnPauseButtonReleased()
    {
        pressed = false;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if(GameManager.IsPaused())
        {
            return;
        }


        // A hold over 1.5 seconds opens the in-game menu. pressed is not cleared here, so this
        // repeats each frame until release. disableNextClick makes MenuInGame discard its next
        // click.
        if (pressed && Time.time - lastPressedTime > 1.5f && !GameManager.IsPaused())
        {
            OptionsReminder.Hide();
            menuInGame.EnterMenu();
            menuInGame.disableNextClick = true;
        }

        if(!GameManager.IsPremium())
        {
            
            // Free version: once the player passes z < -125 they are put back at z = -100, the
            // camera stops and a message appears. Dismissing it exits menu state, sets NextScene
            // to the menu scene and loads "Ommi_Scene", or the menu scene directly if premium. The
            // position is written back every frame, unchanged if not crossed.
            Vector3 pos = player.transform.position;
            if (pos.z < -125)
            {
                pos.z = -100;
                camera.Stop();
                gameManager.OnMenuEnter();
                freeZoneMessage.Show(
                    delegate()
                    {
                        gameManager.OnMenuExit();
                        AdNetworkController.NextScene = GameConsts.Instance.MenuScene;
                        if (!MVRRegister.IsPremium)
                        {
                            SceneManager.LoadScene("Ommi_Scene");
                        }
                        else
                        {
                            SceneManager.LoadScene(GameConsts.Instance.MenuScene);
                        }                            
                    }
                );
            }
            player.transform.position = pos;
        }
	}
}

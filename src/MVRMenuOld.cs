/*
 * Two-button menu base: Start binds both buttons to MVRInput key bindings and click delegates,
 * translates their labels and picks the input path. Update turns key releases, mouse clicks and
 * joystick tilt into clicks. Every click passes through _OnLeftClick or _OnRightClick, which defer
 * to any joystick selection, then reach the virtual OnLeftClick or OnRightClick; by default these
 * open nextMenu and hide this one.
 */
using UnityEngine;
using MVR.BILLING;
using MVR.BILLING.API;

public class MVRMenuOld : MonoBehaviour
{
    public bool openAtStart = false;
    public GameObject nextMenu;

    //buttons
    public Button leftButton;
    public Button rightButton;

    private GameObject cameraNoSBS;

    //if the user opens more than one menu (it re-set to false when a "left" or a "right" event occurs)
    protected bool disableNextLeftClick = false;

    protected bool disableNextRightClick = false;

    private bool leftPressed;
    private bool rightPressed;
    private float leftPressedTime;
    private float rightPressedTime;

    /// <summary>
    /// With hasSelection false, a click acts on the side actually pressed; with it true,
    /// selectedButton decides instead.
    /// </summary>
    private MVRButton.Side selectedButton;
    private bool hasSelection = false;

    /// <summary>
    /// Resets on every enable, so a joystick choice from an earlier opening never redirects the
    /// first click.
    /// </summary>
    protected virtual void OnEnable()
    {
        selectedButton = MVRButton.Side.RIGHT;
        hasSelection = false;
    }

    protected virtual void Start()
    {
        leftButton.SetBindings(MVRInput.GetLeftButtonBindings());
        rightButton.SetBindings(MVRInput.GetRightButtonBindings());

        leftButton.AddClickDelegate(_OnLeftClick);
        rightButton.AddClickDelegate(_OnRightClick);
        
        MVRTranslations.SetTextInChildGUI(gameObject, "Title");
        MVRTranslations.SetTextInChildGUI(leftButton.gameObject, "Text");
        MVRTranslations.SetTextInChildGUI(rightButton.gameObject, "Text");
        if (openAtStart) gameObject.SetActive(true);

        SelectInput();
    }

    /// <summary>
    /// A scene object named "Camera no-SBS" switches input to the buttons themselves and disables
    /// MVRInput; Update also skips its key and mouse polling in that case.
    /// </summary>
    protected void SelectInput()
    {
        //Use the cross button on no-sbs
        if (GameObject.Find("Camera no-SBS") != null)
        {
            MVRInput.Disable();
            leftButton.enabled = true;
            rightButton.enabled = true;
        }
        else
        {
            MVRInput.Enable();
        }
    }

    /// <summary>
    /// When a joystick selection exists, either click runs the selected side and returns true, so
    /// the caller skips its own handler; e.g. with LEFT selected, the right button runs
    /// OnLeftClick.
    /// </summary>
    private bool checkSelectedButton()
    {
        if (!hasSelection)
        {
            return false;
        }

        if (selectedButton == MVRButton.Side.LEFT)
        {
            OnLeftClick();
        }
        if (selectedButton == MVRButton.Side.RIGHT)
        {
            OnRightClick();
        }
        return true;
    }

    private void _OnLeftClick()
    {
        if(checkSelectedButton())
        {
            return;
        }
        OnLeftClick();
    }

    private void _OnRightClick()
    {
        if (checkSelectedButton())
        {
            return;
        }
        OnRightClick();
    }

    protected virtual void OnLeftClick()
    {
        openNextMenu();
    }

    protected virtual void OnRightClick()
    {
        openNextMenu();
    }

    /// <summary>
    /// nextMenu is activated before OnEnter is called on its MVRMenuOld component, then this object
    /// is hidden.
    /// </summary>
    protected void openNextMenu()
    {
        if (nextMenu != null)
        {
            nextMenu.SetActive(true);
            nextMenu.GetComponent<MVRMenuOld>().OnEnter();
        }
        gameObject.SetActive(false);
    }

    public virtual void ExitMenu()
    {

    }

    protected virtual void OnEnter()
    {

    }

    public void RemoveSelection()
    {
        leftButton.Select();
        rightButton.Select();
        hasSelection = false;
    }

    public void SelectRight()
    {
        selectedButton = MVRButton.Side.RIGHT;
        hasSelection = true;
        rightButton.Select();
        leftButton.Deselect();
    }

    public void SelectLeft()
    {
        selectedButton = MVRButton.Side.LEFT;
        hasSelection = true;
        leftButton.Select();
        rightButton.Deselect();
    }

    /// <summary>
    /// Only with a joystick connected: horizontal axis above 0.5 selects right, below -0.5 left,
    /// otherwise right is chosen if nothing is selected yet. Without a joystick, any selection is
    /// dropped.
    /// </summary>
    private void CheckJoystick()
    {
        if(Input.GetJoystickNames().Length > 0)
        {
            if (Input.GetAxis("Horizontal") > 0.5)
            {
                SelectRight();
            }
            else if (Input.GetAxis("Horizontal") < -0.5)
            {
                SelectLeft();
            }
            else if(!hasSelection)
            {
                SelectRight();
            }

        }
        else if (hasSelection)
        {
            RemoveSelection();
        }
    }

    protected virtual void Update()
    {
        if (GameObject.Find("Camera no-SBS") == null)
        {
            foreach (KeyCode key in leftButton.GetBindings())
            {
                if (Input.GetKeyUp(key))
                {
                    _OnLeftClick();
                    break;
                }
            }

            foreach (KeyCode key in rightButton.GetBindings())
            {
                if (Input.GetKeyUp(key))
                {
                    _OnRightClick();
                    break;
                }
            }

            // Screen.width / 2 is integer division; on a 1920-wide screen x = 959 counts as left,
            // x = 960 as right.
            if (Input.GetMouseButtonUp(0))
            {
                if (Input.mousePosition.x < Screen.width / 2)
                {
                    _OnLeftClick();
                }
                else
                {
                    _OnRightClick();
                }
            }
        }

        CheckJoystick();
    }
}

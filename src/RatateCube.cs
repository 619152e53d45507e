using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// state 0 and 1 spin slowly. State 2 spins at speed_rotator_max and shrinks toward zero. Steps are
/// scheduled through Invoke by method name, so renaming those methods breaks the chain with no
/// error.
/// </summary>
public class RatateCube : MonoBehaviour {

    /// <summary>
    /// The cube.
    /// </summary>
    public MeshRenderer cube;
    /// <summary>
    /// The dino.
    /// </summary>
    public Transform paneldino;
    /// <summary>
    /// The sharks.
    /// </summary>
    public Transform panelsharks;
    /// <summary>
    /// The panelaux.
    /// </summary>
    public Transform panelaux;
    /// <summary>
    /// The state.
    /// </summary>
    public short state;

    /// <summary>
    /// The user interface.
    /// </summary>
    public GameObject ui;

    public GameObject buttonOnFinish;

    /// <summary>
    /// The speed_rotator.
    /// </summary>
    public float speed_rotator = 10f;
    /// <summary>
    /// The speed_rotator_max.
    /// </summary>
    public float speed_rotator_max = 400f;
    /// <summary>
    /// The speed_scale.
    /// </summary>
    public float speed_scale = 4f;
    /// <summary>
    /// The time_invoke.
    /// </summary>
    public float time_invoke = 2;
    /// <summary>
    /// The time_finish.
    /// </summary>
    public float time_finish = 5;
    /// <summary>
    /// The time_between_images.
    /// </summary>
    public float time_between_images = 1;
    /// <summary>
    /// The rot.
    /// </summary>
    public Vector3 rot = Vector3.up;
    // Use this for initialization
    void Start () {
        // panelsharks must have at least as many children as paneldino, because both are indexed
        // by paneldino's count.
        state = 0;
        for (int i = 0; i < paneldino.childCount; i++)
        {
            paneldino.GetChild(i).gameObject.SetActive(false);
            panelsharks.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Swaps the axis every 5 s once called. Each call starts its own chain, so a second call makes
    /// the swaps double up.
    /// </summary>
    public void changeRot()
    {
        rot = rot == Vector3.up ? Vector3.right : Vector3.up;
        Invoke("changeRot", 5f);
    }
	// Update is called once per frame
	void Update () {
        switch (state)
        {
            case 0:
                //rotar
                transform.Rotate(rot, speed_rotator * Time.deltaTime);
                break;
            case 1:
                transform.Rotate(rot, speed_rotator * Time.deltaTime);
                break;
            case 2:
                transform.Rotate(rot, speed_rotator_max * Time.deltaTime);
                // Slerp with factor speed_scale * deltaTime. At 60 fps that is 4/60 ≈ 0.067, so
                // the scale drops about 6.7% per frame and never reaches exactly zero.
                transform.localScale = Vector3.Slerp(transform.localScale, Vector3.zero, speed_scale * Time.deltaTime);
                break;
        }
    }

    /// <summary>
    /// Reveals panelaux children 0 to 3, one per time_between_images, so panelaux needs at least
    /// four children. With the defaults, Begin at 0 s gives images at 2, 3, 4 and 5 s, then the
    /// finish button.
    /// </summary>
    public void OnEnter()
    {
        //tirar primera imagen 
        panelaux.GetChild(0).gameObject.SetActive(true);
        // Hiding the renderer also blocks further ClickGaze triggers until OnFinish or an URL
        // opener turns it back on.
        cube.enabled = false;       
        
        Invoke("OnImage2", time_between_images);
    }

    public void OnImage2()
    {
        panelaux.GetChild(1).gameObject.SetActive(true);
        Invoke("OnImage3", time_between_images);
    }

    public void OnImage3()
    {
        panelaux.GetChild(2).gameObject.SetActive(true);
        Invoke("OnImage4", time_between_images);
    }


    public void OnImage4()
    {
        panelaux.GetChild(3).gameObject.SetActive(true);
        buttonOnFinish.SetActive(true);
    }

    /// <summary>
    /// Resets to the idle spin. The scale is hard-set to 108, so it must match the scene's starting
    /// scale.
    /// </summary>
    public void OnFinish()
    {
        buttonOnFinish.SetActive(false);
        cube.enabled = true;
        for (int i = 0; i < paneldino.childCount; i++)
        {
            paneldino.GetChild(i).gameObject.SetActive(false);
            panelsharks.GetChild(i).gameObject.SetActive(false);
        }
        state = 0;
        transform.localScale = new Vector3(108,108,108);
        ui.SetActive(true);
    }

    /// <summary>
    /// Same reset as OnFinish, except the cube stays hidden. The URL callback re-enables it.
    /// </summary>
    public void OnFinishOpenRL()
    {
        buttonOnFinish.SetActive(false);
        cube.enabled = false;
        for (int i = 0; i < paneldino.childCount; i++)
        {
            paneldino.GetChild(i).gameObject.SetActive(false);
            panelsharks.GetChild(i).gameObject.SetActive(false);
        }
        state = 0;
        transform.localScale = new Vector3(108, 108, 108);
        ui.SetActive(true);
    }

    /// <summary>
    /// Begin().
    /// </summary>
    public void Begin()
    {
        ui.SetActive(false);
        state = 2;
        // Guards against queuing a second reveal. state is still set to 2 on every call.
        if (!IsInvoking("OnEnter"))
            Invoke("OnEnter", time_invoke);
    }

    /// <summary>
    /// Disables the cube.
    /// </summary>
    public void DisableCube()
    {
        // Every direct child must have a BoxCollider, or this loop throws.
        cube.enabled = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Enables the cube.
    /// </summary>
    public void EnableCube()
    {
        cube.enabled = true;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Opens the dino.
    /// </summary>
    public void OpenDino()
    {
        // Shows the popup with the URL callback, then resets right away. The cube reappears only
        // when the callback runs.
        PopupGlassesOff.Instance.Show(OpenURLDino);
        OnFinishOpenRL();
    }
    /// <summary>
    /// Opens the UR.
    /// </summary>
    public void OpenURLDino()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.landerex.dino");
        cube.enabled = true;
    }
    /// <summary>
    /// Opens the UR.
    /// </summary>
    public void OpenURLSharks()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.BloompixStudios.HouseOfTerrorVRFree");
        cube.enabled = true;
    }
    /// <summary>
    /// Opens the sharks.
    /// </summary>
    public void OpenSharks()
    {
        PopupGlassesOff.Instance.Show(OpenURLSharks);
        OnFinishOpenRL();
    }
}

/*
 * Shows the message once, when the player passes z = -1645, and pauses the game until the next
 * mouse press; the object disables itself in photo mode. shown prevents a second showing, and
 * showing allows dismissal.
 */
using UnityEngine;

public class MenuEndGame : MonoBehaviour
{

    public GameObject message;
    public Transform player;

    private bool shown;
    private bool showing;

    // Use this for initialization
    void Start()
    {
        MVRTranslations.SetTextInChildGUI(message, "Text");

        if (GameManager.gameMode == GameManager.PHOTO_MODE)
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (!shown)
        {
            if (player.position.z < -1645.0f)
            {
                shown = true;
                showing = true;
                message.SetActive(true);
                GameManager.Pause(true);
            }
        }

        if (showing && Input.GetMouseButtonDown(0))
        {
            message.SetActive(false);
            GameManager.Pause(false);
            showing = false;
        }
    }
}

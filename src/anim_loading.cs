/*
 * Every time_change seconds, checked in FixedUpdate, appends a dot; at 12 characters, "LOADING"
 * plus five dots, the text resets.
 */
using UnityEngine;

public class anim_loading : MonoBehaviour {



    public TextMesh textMesh;

    public float time_offset = 0f;
    public float time_change = .5f;
    private void FixedUpdate()
    {
        if (Time.time - time_offset >= time_change)
        {
            time_offset = Time.time;
            textMesh.text = textMesh.text + ".";
            if (textMesh.text.Length >= 12)
            {
                textMesh.text = "LOADING";
            }
        }

    }
}

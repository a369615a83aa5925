/*
 * Same countdown as countDown, but it also switches the GUIText off at zero and clears
 * capsule.activate while it is off.
 */
using System;
using UnityEngine;

[Serializable]
public class countDown2 : MonoBehaviour
{
    private float timer;
    public countDown2()
    {
        timer = 10f;
    }

    public virtual void Update()
    {
        if (((GUIText)GetComponent(typeof(GUIText))).enabled)
        {
            timer -= Time.deltaTime;
            float roundTimer = Mathf.Floor(timer * 1000) / 1000;
            ((GUIText)GetComponent(typeof(GUIText))).text = string.Format("{0:f1}", roundTimer);
        }
        else
        {
            timer = 10;
            ((GUIText)GetComponent(typeof(GUIText))).text = "10";
            // Reached each frame the text is disabled, so capsule protection ends along with the
            // countdown.
            capsule.activate = false;
        }
        // Text such as "0.0" parses to 0 and disables the GUIText. The next frame resets it to 10.
        if (float.Parse(((GUIText)GetComponent(typeof(GUIText))).text) <= 0) ((GUIText)GetComponent(typeof(GUIText))).enabled = false;
    }
}

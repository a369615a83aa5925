/*
 * While the GUIText is enabled, counts down from 10 seconds and shows one decimal. While it is
 * disabled, resets to 10.
 */
using System;
using UnityEngine;

[Serializable]
public class countDown : MonoBehaviour
{
    private float timer;
    public countDown()
    {
        timer = 10f;
    }

    public virtual void Update()
    {
        if (((GUIText)GetComponent(typeof(GUIText))).enabled)
        {
            timer -= Time.deltaTime;
            // Floors to thousandths, then f1 rounds. For example 9.4567 becomes 9.456 and shows
            // "9.5".
            float roundTimer = Mathf.Floor(timer * 1000) / 1000;
            ((GUIText)GetComponent(typeof(GUIText))).text = string.Format("{0:f1}", roundTimer);
        }
        else
        {
            timer = 10;
            ((GUIText)GetComponent(typeof(GUIText))).text = "10";
        }
    }
}

/*
 * Applies the font size and colour set in the inspector to this GUIText once, at start.
 */
using System;
using UnityEngine;

[Serializable]
public class gui : MonoBehaviour
{
    public int fontSize;
    public Color fontColor;
    public gui()
    {
        fontSize = 12;
        fontColor = Color.white;
    }

    /// <summary>
    /// The colour is set on the text material, not on the GUIText itself.
    /// </summary>
    public virtual void Start()
    {
        ((GUIText)GetComponent(typeof(GUIText))).fontSize = fontSize;
        ((GUIText)GetComponent(typeof(GUIText))).material.color = fontColor;
    }
}

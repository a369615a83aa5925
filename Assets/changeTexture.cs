/*
 * Swaps the GUITexture image while the mouse hovers over it and restores it on exit.
 */
using System;
using UnityEngine;

[Serializable]
public class changeTexture : MonoBehaviour
{
    public Texture2D normalTexture;
    public Texture2D overTexture;
    public virtual void OnMouseOver()
    {
        this.guiTexture.texture = overTexture;
    }

    public virtual void OnMouseExit()
    {
        this.guiTexture.texture = normalTexture;
    }
}

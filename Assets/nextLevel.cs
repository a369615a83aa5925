/*
 * A mouse click on this object loads scene index 1.
 */
using System;
using UnityEngine;

[Serializable]
public class nextLevel : MonoBehaviour
{
    public virtual void OnMouseDown()
    {
        Application.LoadLevel(1);
    }
}

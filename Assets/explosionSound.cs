/*
 * Deletes its object once its audio is no longer playing.
 */
using System;
using UnityEngine;

[Serializable]
public class explosionSound : MonoBehaviour
{
    public virtual void LateUpdate()
    {
        if (!audio.isPlaying) Destroy(this.gameObject);
    }
}

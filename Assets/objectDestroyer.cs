/*
 * Destroys any object that enters this trigger, whatever its tag.
 */
using System;
using UnityEngine;

[Serializable]
public class objectDestroyer : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider @object)
    {
        Destroy(@object.gameObject);
    }
}

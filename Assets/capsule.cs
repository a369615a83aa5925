/*
 * Destroys enemy bullets that touch this object with sparks and a sound, but only while the shared
 * activate flag is set.
 */
using System;
using UnityEngine;

[Serializable]
public class capsule : MonoBehaviour
{
    public GameObject sparks;

    public AudioClip collisionSound;
    /// <summary>
    /// Static, so one flag turns every capsule on or off; countDown2 clears it.
    /// </summary>
    [NonSerialized]
    public static bool activate;

    public virtual void OnTriggerEnter(Collider @object)
    {
        if (@object.gameObject.tag == "enemyBullet" && activate)
        {
            audio.PlayOneShot(collisionSound);
            Destroy(@object.gameObject);
            Instantiate(sparks, @object.transform.position, Quaternion.identity);
        }
    }
}

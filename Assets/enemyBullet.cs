/*
 * Launches the bullet leftward once, with a single force of bulletSpeed, when it is created.
 */
using System;
using UnityEngine;

[Serializable]
public class enemyBullet : MonoBehaviour
{
    public float bulletSpeed;
    public enemyBullet()
    {
        bulletSpeed = 100;
    }

    public virtual void Start()
    {
        rigidbody.AddForce(-Vector3.right * bulletSpeed);
    }
}

/*
 * Spins the object about its local z axis at 500 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        base.transform.Rotate((Vector3.forward * Time.deltaTime) * 500f);
    }
}

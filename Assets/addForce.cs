/*
 * Sets the rigidbody velocity each physics step to Direction times Speed times the step length;
 * with a 0.02 s step, 70 × 0.02 gives 1.4 units per second.
 */
using System;
using UnityEngine;

[Serializable]
public class addForce : MonoBehaviour
{
    public Vector3 Direction = -Vector3.right;
    public float Speed = 70f;

    public virtual void FixedUpdate()
    {
        base.rigidbody.velocity = (this.Direction * Time.deltaTime) * this.Speed;
    }
}

using System;
using UnityEngine;

[Serializable]
public class RingRotate : MonoBehaviour
{
	
	public float rotateSpeed = 5f;
	
	// Update is called once per frame
    void Update ()
	{
		// Degrees per second around local z. A negative value spins the other way.
		transform.Rotate(0,0,rotateSpeed * Time.deltaTime);
	}
}

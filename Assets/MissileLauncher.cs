/*
 * Each left click spawns a missile 10 units ahead of and 2 units below this object, (0, -0.2, 1)
 * times 10 in local space, with this object's rotation, and makes it ignore this object's
 * collider.
 */
using System;
using UnityEngine;

[Serializable]
public class MissileLauncher : MonoBehaviour
{
	
	public GameObject missile;
	
	// Update is called once per frame
    void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			Vector3 instanceLocation = new Vector3(0, -0.2f, 1);
			instanceLocation *= 10;
			instanceLocation = transform.TransformPoint(instanceLocation);
			var newMissile = Instantiate (missile, instanceLocation, transform.rotation) as GameObject;
			Physics.IgnoreCollision (newMissile.collider, this.collider);
		}
	}
}

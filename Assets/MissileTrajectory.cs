/*
 * Pushes the missile forward each physics step; on its first collision it spawns an explosion,
 * destroys enemy-tagged targets and removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class MissileTrajectory : MonoBehaviour
{
	
	public GameObject explosion;

	void FixedUpdate ()
	{
		rigidbody.AddForce ((transform.TransformDirection (Vector3.forward)) * 200f);
	}
	
	void OnCollisionEnter (Collision collision)
	{
        ContactPoint contact = collision.contacts[0];
		// The explosion is placed 5 units out from the first contact point along that contact's
		// normal.
		GameObject expl = (GameObject)Instantiate(explosion, contact.point+contact.normal * 5.0f, Quaternion.identity);

		if (collision.gameObject.tag == "enemy") {
			Destroy (collision.gameObject);
		}

		Destroy (expl, 2.0f);
		Destroy (gameObject);
	}
}

/*
 * Gives each spawned bullet a single push along world +X when it starts.
 */
using UnityEngine;

[System.Serializable]
public class playerBullet : MonoBehaviour {
	public float bulletSpeed;
	
	public playerBullet (){bulletSpeed = 100;}
	
	public virtual void  Start (){
		rigidbody.AddForce(Vector3.right * bulletSpeed);
	}
}

using UnityEngine;

[System.Serializable]
[AddComponentMenu("Physics/Constrain Motion")]
public class ConstrainMotion : MonoBehaviour
{
	// Let the inspector know which movements can be constrained
	public bool xMotion = true;
	public bool yMotion = true;
	public bool zMotion = true;
	
	/// <summary>
	/// Runs every physics step, so the locked axes are cancelled before the next step. Axes are
	/// local, so they turn with the object.
	/// </summary>
	void  FixedUpdate ()
	{

		// Get the current velocity of the rigidbody
		Vector3 velocityLocal = transform.InverseTransformDirection (rigidbody.velocity);
			
		// Keep only the x, y or z velocity of the locked axes, to be cancelled below
		if (xMotion)
			velocityLocal.x = 0;
		if (yMotion)
			velocityLocal.y = 0;
		if (zMotion)
			velocityLocal.z = 0;
		
		// Apply the updated velocity
		rigidbody.AddRelativeForce (-velocityLocal, ForceMode.VelocityChange);	
		
	}
}

using System;
using UnityEngine;

[Serializable]
public class SmoothFollow : MonoBehaviour
{
	
	public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    /// <summary>
    /// Both damping values are multiplied by Time.deltaTime and used as Lerp factors. Higher values
    /// catch up faster, and a product of 1 or more snaps straight to the target.
    /// </summary>
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
	
	// Update is called once per frame
    void LateUpdate ()
	{
		
		// Early out if we don't have a target
        if (!target)
            return;
		
		// Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
		
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
 		
 		// Damp the height
        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
 
        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
        
        // Set the position of the object on the x-z plane to:
        // distance meters behind the target
        Vector3 camPos = target.position;
        // Only yaw and height are damped; x and z follow the target exactly. With distance 10 and
        // yaw 0, the camera sits 10 units behind on z.
        camPos -= currentRotation * Vector3.forward * distance;
        
        // Set the height of the object to the currentHeight
        camPos.y = currentHeight;
        
        transform.position = camPos;
        

        // Always look at the target
        transform.LookAt (target);
	}
}

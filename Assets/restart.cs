/*
 * Clicking this object reloads scene index 0, the first scene in the build order.
 */
using UnityEngine;

[System.Serializable]
public class restart : MonoBehaviour {
	
	public virtual void  OnMouseDown (){
		Application.LoadLevel(0);
	}
}

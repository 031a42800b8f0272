using System;
using UnityEngine;


/// <summary>
///  Timer to destroy the object after few seconds
/// </summary>
[System.Serializable]
public class TimerToDestroy : MonoBehaviour {
	
	public float timeOut = 1.0F;
	public bool detachChildren = false;
	
	public void Awake () {
		// timeOut is read once here, so changing it after Awake has no effect.
		Invoke("DestroyNow", timeOut);
	}
	
	//Destroying the game object
	public void DestroyNow () {
		if (detachChildren) {
			// Detached children survive the parent's destruction.
			transform.DetachChildren();
		}
		DestroyObject(gameObject);
	}
	public void Main () {}
} 

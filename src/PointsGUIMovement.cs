using UnityEngine;

[System.Serializable]
public class PointsGUIMovement : MonoBehaviour {
	
	public float laserSpeed;

	public void Start () {}
	
	// Update is called once per frame
	public void Update () {
		// Scaled by frame time, so laserSpeed is units per second upward in local space.
		transform.Translate(0, laserSpeed * Time.deltaTime, 0);
	}
	public void Main () {}
}

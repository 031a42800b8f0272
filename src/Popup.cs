/*
 * Moves an object up 0.02 units and lowers its material alpha by 0.02 on each frame, then destroys
 * it once 2.2 seconds have passed since Start.
 */
using UnityEngine;

[System.Serializable]
public class Popup : MonoBehaviour {
	
	float life = 2.2F;
	float BirthTime;
	
	public void Start () {
		BirthTime = Time.time;
	}
	
	public void Update () {
		if(Time.time - BirthTime > life)
			Destroy(gameObject);
		transform.position = new Vector3(transform.position.x, transform.position.y + 0.02f, transform.position.z);
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, renderer.material.color.a - 0.02f);
	}
	public void Main () {}
}

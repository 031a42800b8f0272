/*
 * Starts fully transparent, then each frame drifts toward negative z and fades in, destroying
 * itself two seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class TimeUP : MonoBehaviour
{
	float life = 2;
	private float BirthTime;
	
	// Use this for initialization
	public virtual void Start()
	{
		BirthTime = Time.time;
		Color color = renderer.material.color;
		color.a = 0;
		renderer.material.color = color;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if (Time.time - BirthTime > life)
		{
			Destroy(this.gameObject);
		}
		Vector3 position = transform.position;
		position.z -= .05f;
		transform.position = position;
		Color color = renderer.material.color;
		// Adds 0.05 per frame, so alpha reaches 1 after 20 frames.
		color.a += .05f;
		renderer.material.color = color;
	}
	public virtual void Main(){}
}

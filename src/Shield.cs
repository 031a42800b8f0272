/*
 * Destroys itself after a random whole-second life, and bounces entering bodies back along z with
 * a sound.
 */
using UnityEngine;

[System.Serializable]
public class Shield : MonoBehaviour
{
	private float life;
	private float BirthTime;
	public AudioClip reflectSound;
	
	// Use this for initialization
	public virtual void Start()
	{
		// The integer overload excludes 8, so life is 4 to 7 seconds.
		life = (Random.Range(4,8));
		BirthTime = Time.time;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if (Time.time - BirthTime > life)
		{
			Destroy(this.gameObject);
		}
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		Vector3 velocity = other.rigidbody.velocity;
		// For example, (1,2,5) becomes (1,2,-5).
		velocity.z = velocity.z * -1;
		other.rigidbody.velocity = velocity;
		this.audio.PlayOneShot(reflectSound);
	}
	public virtual void Main(){}
}

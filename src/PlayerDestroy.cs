/*
 * When a Player enters this trigger, tells the main camera whether it was hit, then destroys that
 * object.
 */
using UnityEngine;

[System.Serializable]
public class PlayerDestroy : MonoBehaviour
{
	// Update is called once per frame
	public virtual void Update()
	{
	}
	
	public virtual void OnTriggerEnter( Collider other )
	{
		if ( ((Player)other.GetComponent(typeof(Player))).isHit )
			Camera.mainCamera.SendMessage("ContinueHit");
		else
			Camera.mainCamera.SendMessage("MissHit");
		Destroy(other.gameObject);
	}
	
	public virtual void Main(){}
}

/*
 * Holds a hit flag that starts false and is set true by getHit.
 */
using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour
{
	public bool isHit;
	
    public virtual void Start() => isHit = false;
	
	public virtual void getHit() => isHit = true;

	public virtual void Main(){}
}

/*
 * Handles a player hitting a bottle. A hit inside a 1-unit-wide band around the bottle breaks it
 * once, marks the player as hit, adds to the stored score and shows popups. A hit outside the band
 * only wobbles the bottle.
 */
using UnityEngine;

[System.Serializable]
public class BottleColider : MonoBehaviour
{
    public int myPosition = 0;
    public bool isBroken ;
    public AudioClip BreakSound;
    public AudioClip HitSound;
    public TextMesh scorePop;
    public TextMesh yesPop;
    public TextMesh bravoPop;
    public Transform yesPos;
    public Transform  bravoPos;
    	public  void Start()
	{
		isBroken = false;
	}

    public  void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player(Clone)" && !isBroken)
        {
            // The player's x must lie within 0.5 of the bottle's x; for example, a bottle at 3.0
            // accepts 2.5 through 3.5.
            if (other.transform.position.x >= gameObject.transform.position.x -0.5f && other.transform.position.x <= gameObject.transform.position.x + 0.5f)
            {
                isBroken = true;
                audio.PlayOneShot(BreakSound);
                ((Player)other.GetComponent(typeof(Player))).isHit = true;
                Camera.main.SendMessage("GotHit", myPosition);
                int incrementScore = PlayerPrefs.GetInt("IncrementScore",1);

                // The text is set before the instantiation below, so the spawned copy shows the
                // increment.
                scorePop.text = incrementScore.ToString();
                // The score persists in PlayerPrefs, starting from 0 and adding 1 per break when
                // no increment is stored.
                int Score = PlayerPrefs.GetInt("Score", 0)+incrementScore;

                Instantiate(scorePop, gameObject.transform.position, Quaternion.identity);
                PlayerPrefs.SetInt("Score", Score);
				// Increments of 1 to 3 spawn the yes popup, and 4 or more spawn the bravo popup.
				if(incrementScore<4){
					Instantiate(yesPop, yesPos.position, Quaternion.identity);
					}else{
					Instantiate(bravoPop, bravoPos.position, Quaternion.identity);
					}

            }
            else
                if (other.transform.position.x < gameObject.transform.position.x -0.5f)
                {
                    // The player passed to the left of the band.
                    audio.PlayOneShot(HitSound);
                    animation.Play("RightAnimate");
                }
                else
                {
                    audio.PlayOneShot(HitSound);
                    animation.Play("LeftAnimate");
                }
        }
      
    }
}

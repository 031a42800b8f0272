/*
 * Gives a bomb a random lifespan after which it removes itself; any collider that enters its
 * trigger is destroyed, while the camera is notified and an explosion effect and sound play.
 */
using UnityEngine;

[System.Serializable]
public class Bomb : MonoBehaviour
{
    float life;
    float BirthTime;

    public GameObject bombAnimation;
    public AudioClip exploisionSound;

    public  void Start()
    {
        // Integer overload, so life is a whole number of seconds from 2 to 7.
        life = Random.Range(2,8);
        BirthTime = Time.time;
    }
  
    // Update is called once per frame
    public  void Update()
    {
        if (Time.time - BirthTime > life)
        {
            Destroy(gameObject);
        }
    }

    public  void OnTriggerEnter(Collider other)
    {
        Camera.main.SendMessage("BombHit");
        Instantiate(bombAnimation, gameObject.transform.position, Quaternion.identity);
        audio.PlayOneShot(exploisionSound);
        Destroy(other.gameObject);
    }
}

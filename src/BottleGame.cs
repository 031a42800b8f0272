/*
 * Runs one timed round of a bottle-throwing game. A row of bottle planes gets random textures, the
 * player swipes the spawned thrower object, and the bottles break through GotHit until the timer
 * runs out. Start reads and clears the one-shot shield, bomb and bonus flags from PlayerPrefs,
 * then sets up the round. Update turns mouse press and release into a swipe for DoInput, which
 * launches the grabbed object and asks LateUpdate to spawn the next one. The countdown uses real
 * time, so pausing shifts endTime. OnGUI checks it and starts timeUP, which loads the Levels
 * scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BottleGame : MonoBehaviour {
	
	public Texture2D[] Bottels;
	public Texture2D[] BrokenBottels;
	public Material[] BrokenBottelsAnimation;
	public GameObject BrokeAnimation;
	public GameObject pointAnimation;
	public GameObject Player;
	/// <summary>
	/// Per slot, an index into Bottels, BrokenBottels and BrokenBottelsAnimation, so those three
	/// arrays must match in length and order.
	/// </summary>
	private int[] BootlePattern;
	public bool[] BootleHits;
	public int maxBottle;
	/// <summary>
	/// Needs at least maxBottle entries, each carrying a BottleColider component.
	/// </summary>
	public GameObject[] BottlePlane;
	public Transform SpwanPoint;
	public bool ForceAdded;
	/// <summary>
	/// Bottles broken since the last refill; Update resets it when it reaches maxBottle, outside
	/// bonus rounds.
	/// </summary>
	private int HitCount;
	private Vector3 touchStart;
	private Vector3 touchEnd;
	private bool touched = false;
	private RaycastHit hit;
	private GameObject CurrentPlayer;
	public int IncrementScore;
	public GameObject shield;
	public GameObject stars;
	float shieldInterval;
	float lastShieldTime;
	float BombInterval;
	float lastBombTime;
	public GameObject bombObj;

	public TextMesh scoreTxt;
	public TextMesh timeTxt;
	public TextMesh targetTxt;
	public TextMesh levelTxt;
	public GUIStyle resumeStyle;
	public GUIStyle quitStyle;
	public GUIStyle moreStyle;
	public int level;
	public int timelimit;
	/// <summary>
	/// Deadline in realtimeSinceStartup seconds, set on the first release in DoInput and pushed
	/// later by resumeGame.
	/// </summary>
	public float endTime;
	public bool gameStart;
	int timeLeft;
	public bool ispause = false;
	public float pauseTime;
	/// <summary>
	/// Once true, it blocks swipes, spawns and a second timeUP.
	/// </summary>
	bool istimeup;
	bool isShield, isBomb,isBonus;
	public Transform timeupPos;
	public GameObject TimeupObj;
	public AudioClip timeAudio;

	int buttonHeight;
	int buttonWidth;
	public AudioClip starSound;

	public void Start () {
		IncrementScore = 1;
		// The arrays are created here, so GotHit and AllNewBottle must not run before Start.
		BootlePattern = new int[maxBottle];
		BootleHits = new bool[maxBottle];

		for (int i = 0; i < maxBottle; i++) {
			// The integer Random.Range excludes its maximum, giving 0 to Bottels.Length-1.
			BootlePattern [i] = Random.Range (0, Bottels.Length);
			BootleHits [i] = false;
			BottlePlane [i].renderer.material.mainTexture = Bottels [BootlePattern [i]];
			((BottleColider)BottlePlane[i].GetComponent(typeof(BottleColider))).isBroken = false;

		}
		Instantiate (Player, SpwanPoint.position, Quaternion.identity);
		PlayerPrefs.SetInt ("IncrementScore", 1);

		targetTxt.text = "Target : "+PlayerPrefs.GetInt ("Target", 0);



		if (PlayerPrefs.GetInt ("isShield", 0) == 0)
			isShield = false;
		else {
			isShield = true;
			// Integer arithmetic before the float store: Level 3 with a roll of 7 (range 5 to 9)
			// gives (60-10)/2 = 25 seconds to the first shield.
			shieldInterval = (60 - (PlayerPrefs.GetInt ("Level", 1) + Random.Range (5, 10)))/2;
			print ("Shield : "+shieldInterval);
			lastShieldTime = Time.time;
			// The flag is cleared once read, so each round needs the Levels scene to set it again.
			PlayerPrefs.SetInt ("isShield", 0);
		}

		if (PlayerPrefs.GetInt ("isBomb", 0) == 0)
			isBomb = false;
		else {
		isBomb = true;
			// Level 3 with a roll of 5 (range 3 to 7) gives 52 seconds to the first bomb.
			BombInterval =  60 - (PlayerPrefs.GetInt("Level",1) + Random.Range(3,8));
			lastBombTime = Time.time;
			PlayerPrefs.SetInt ("isBomb", 0);
		}

		if (PlayerPrefs.GetInt ("isBonus", 0) == 0){
			isBonus = false;
			timelimit = 60;
			timeLeft = timelimit;
		}
		else {
			// A bonus round overrides shield and bomb and halves the time to 30 seconds.
			targetTxt.text = "Bonus Stage";
			timelimit = 30;
			timeLeft = timelimit;
			isBonus = true;
			isBomb = false;
			isShield = false;
			PlayerPrefs.SetInt ("isBonus", 0);
		}


		buttonHeight = Screen.height / 7;
		buttonWidth = (int)(buttonHeight * 3.54f);

		levelTxt.text = "Level : "+PlayerPrefs.GetInt("Level",1);

		// The HUD text is placed at fixed viewport spots 5 units in front of the camera, so it
		// stays on screen at any aspect ratio.
		Vector3 scoreTextPos = Camera.mainCamera.ViewportToWorldPoint (new Vector3 (0.23f, 0.97f, 5));
		scoreTxt.transform.position = scoreTextPos;
		Vector3 targetTextPos = Camera.mainCamera.ViewportToWorldPoint (new Vector3 (0.23f, 0.925f, 5));
		targetTxt.transform.position = targetTextPos;
		Vector3 timeTextPos = Camera.mainCamera.ViewportToWorldPoint (new Vector3 (0.8f, 0.97f, 5));
		timeTxt.transform.position = timeTextPos;
		Vector3 levelTextPos = Camera.mainCamera.ViewportToWorldPoint (new Vector3 (0.79f, 0.925f, 5));
		levelTxt.transform.position = levelTextPos;
	}

	public void saveGameState ()
	{
	PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score",0));
	}

	public IEnumerator BombHit ()
	{
		// Sets the round-over flag first so input and spawns stop during the one-second wait.
		istimeup = true;
		yield  return new WaitForSeconds (1);
		Application.LoadLevel("BombHit");
	}
	public IEnumerator timeUP ()
	{
		audio.PlayOneShot (timeAudio);
		istimeup = true;
		saveGameState ();
		Instantiate (TimeupObj, timeupPos.position, Quaternion.identity);
		yield  return new WaitForSeconds (1.5f);
		Application.LoadLevel("Levels");
	}
	public void pauseGame ()
	{
		// Escape uses GetKey and calls this every frame it is held, so the pause start is taken
		// only on the first call.
		if (ispause == false)
			pauseTime = Time.realtimeSinceStartup;
		Time.timeScale = 0;
		 ispause = true;

	}
	public void resumeGame ()
	{
		// Adds the paused span to the deadline: endTime 100, paused at 40, resumed at 55, gives
		// 115.
		endTime = endTime + (Time.realtimeSinceStartup-pauseTime);
		ispause = false;
		Time.timeScale = 1;
	}

	public void OnGUI(){
		scoreTxt.text = "Score : "+PlayerPrefs.GetInt("Score",0);
		if (gameStart == true && ispause == false) {

			// realtimeSinceStartup ignores timeScale, hence the manual pause handling; before the
			// first swipe timeLeft stays at timelimit.
			timeLeft = (int)(endTime - Time.realtimeSinceStartup);
		}
		// The cast truncates toward zero, so -0.5 becomes 0; timeUP starts only once a full second
		// has passed the deadline, while the text shows 0.
		if (timeLeft < 0 && istimeup == false) {
			istimeup = true;
			StartCoroutine("timeUP");
		}
		else
			timeTxt.text = (timeLeft <= 0) ? "Time : 0" : "Time : "+timeLeft;

		if (ispause == true) {

			if (GUI.Button (new Rect (Screen.width * 0.3f, Screen.height * 0.4f, Screen.width * 0.45f, Screen.height * 0.12f), "", resumeStyle)) {
				resumeGame ();
			}
			if (GUI.Button (new Rect (Screen.width * 0.3f, Screen.height * 0.6f, Screen.width * 0.45f, Screen.height * 0.12f), "", quitStyle)) {

				// Keeps Level, LevelEndScore, HighScore and Target across DeleteAll; every other
				// key, Score included, is wiped before quitting.
				int level = PlayerPrefs.GetInt ("Level", 1);
				int score = PlayerPrefs.GetInt ("LevelEndScore", 0);
				int hscore = PlayerPrefs.GetInt("HighScore",0);
				int target = PlayerPrefs.GetInt ("Target", 0);
				PlayerPrefs.DeleteAll ();
				PlayerPrefs.SetInt ("Level", level);
				PlayerPrefs.SetInt ("LevelEndScore", score);
				PlayerPrefs.SetInt("HighScore",hscore);
				PlayerPrefs.SetInt ("Target", target);
				Application.Quit ();
			}
		}
	}
	
	public void CreateShield (){
		// Picks slot 0 to maxBottle-1; the shield appears at that bottle's position.
		int bottleNo = Random.Range (0, maxBottle);
		Vector3 shieldPos = BottlePlane [bottleNo].transform.position;
		Instantiate (shield, shieldPos, Quaternion.Euler(0, 180, 180));
	}
	public void CreateBomb (){
		int bottleNo = Random.Range (0, maxBottle);
		Vector3 bombPos = BottlePlane [bottleNo].transform.position;
		// Moves the bomb one unit below the chosen bottle and half a unit nearer on z.
		bombPos.y = bombPos.y - 1;
		bombPos.z = bombPos.z - 0.5f;
		Instantiate (bombObj, bombPos, Quaternion.Euler(90, 180, 0));
	}

	public IEnumerator  GotHit(int pos){
		BootleHits [pos] = true;
		BottlePlane [pos].renderer.material.mainTexture = BrokenBottels [BootlePattern [pos]];
		// Sets the material on the BrokeAnimation prefab itself before instantiating, so the clone
		// plays this bottle's animation.
		BrokeAnimation.renderer.material = BrokenBottelsAnimation [BootlePattern [pos]] ;
		HitCount += 1;
		Instantiate (BrokeAnimation, BottlePlane [pos].transform.position, Quaternion.identity);
		// In bonus rounds the slot refills after 0.5 seconds, so bottles never run out; Update
		// skips the HitCount refill there.
		if (isBonus == true) {
			yield return new WaitForSeconds (0.5f);

			BootlePattern [pos] = Random.Range (0, Bottels.Length);
			BootleHits [pos] = false;
			BottlePlane [pos].renderer.material.mainTexture = Bottels [BootlePattern [pos]];
			((BottleColider)BottlePlane[pos].GetComponent(typeof(BottleColider))).isBroken = false;
		}
	}
	
	public void ContinueHit(){
		// Pre-increment stores the new value: a multiplier of 2 becomes 3 and 3 is saved.
		PlayerPrefs.SetInt ("IncrementScore",IncrementScore+=1);
	}
	
	
	public void  MissHit(){
		IncrementScore = 1;
		PlayerPrefs.SetInt ("IncrementScore",IncrementScore);
	}
	public void Update (){
		if(Input.GetKey(KeyCode.Escape)){
			pauseGame();
		}
		if(Input.GetButtonDown("Fire1")) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// Only a press that starts on an object named "Player(Clone)" grabs it, but touchStart
			// is recorded for every press.
			if(Physics.Raycast(
				ray.origin, ray.direction, out hit, Mathf.Infinity) 
				&& hit.collider.gameObject.name == "Player(Clone)") { 
				CurrentPlayer = hit.collider.gameObject;
				touched = true;
			}
			touchStart = Input.mousePosition;
		}
		if(Input.GetButtonUp("Fire1") && istimeup == false){ 
			touchEnd = Input.mousePosition;
			DoInput();
		}
		// HitCount is zeroed before starting the coroutine, so the refill starts once per full
		// clear.
		if (HitCount == maxBottle && isBonus == false) {
			HitCount = 0;
			StartCoroutine ("AllNewBottle");
		}
		// While five bottles are broken, any shield clone is removed; this check repeats each
		// frame at that count.
		if (HitCount == 5 && isBonus == false) {
			GameObject shld = GameObject.Find ("Shield(Clone)");
			if (shld != null)
					Destroy (shld);
		}

		if (isShield && Time.time - lastShieldTime > shieldInterval && istimeup == false) {
			// After the first appearance, shields come every 15 to 29 seconds.
			shieldInterval = Random.Range (15, 30);
			CreateShield ();
			lastShieldTime = Time.time;
		}

		if (isBomb && Time.time - lastBombTime > BombInterval && istimeup == false) {
			BombInterval = Random.Range (15, 30);
			CreateBomb ();
			lastBombTime = Time.time;
		
		}
	}

	public IEnumerator AllNewBottle(){

		// The stars spawn at slot 2, so BottlePlane needs at least three entries.
		Instantiate (stars,BottlePlane[2].transform.position, Quaternion.identity);
		audio.PlayOneShot (starSound);
		yield return new WaitForSeconds (1);
		for (int i = 0; i < maxBottle; i++) {
			BootleHits [i] = false;
			BootlePattern [i] = Random.Range (0, Bottels.Length);
			BottlePlane [i].renderer.material.mainTexture = Bottels [BootlePattern [i]];
			BottlePlane[i].renderer.material.mainTexture.mipMapBias = 0.5f;
			((BottleColider)BottlePlane[i].GetComponent(typeof(BottleColider))).isBroken = false;
		}
	}



	public void DoInput (){
		if(touched == true){
			touched=false;
			
			Vector3 touchStartNew=new Vector3();
			Vector3 touchEndNew = new Vector3();
			
			// Both points sit just in front of the near clip plane at slightly different depths,
			// so their world difference follows the swipe.
			touchStart.z = Camera.main.nearClipPlane - 0.1f; 
			touchEnd.z = Camera.main.nearClipPlane - 0.02f; 
			
			touchStartNew= Camera.main.ScreenToWorldPoint(touchStart);
			touchEndNew= Camera.main.ScreenToWorldPoint(touchEnd);
			
			Vector3 direction = touchEndNew - touchStartNew;
			
			// Vertical movement is dropped and forward push is fixed at 0.2; before the 35x
			// impulse only the sideways swipe varies.
			direction.y = 0;
			direction.z = 0.2f;
			
			CurrentPlayer.rigidbody.AddForce(direction*35,ForceMode.Impulse);
			CurrentPlayer.rigidbody.AddTorque(10000f,0f,0f);
			
			// The next thrower is spawned in LateUpdate, after this frame's force is applied.
			CreatePlayer ();
		}
		// The first release starts the clock, even if it grabbed nothing.
		if (gameStart == false) {
			gameStart = true;
			endTime = Time.realtimeSinceStartup + timelimit;
		}
	}

	public void CreatePlayer(){
		ForceAdded = true;
	}
	
	public void LateUpdate (){
		if(ForceAdded == true){
			ForceAdded = false;
			Instantiate(Player,SpwanPoint.position,Quaternion.identity);
		}
	}
}

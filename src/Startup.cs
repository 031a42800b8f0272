/*
 * Title-screen controller. Start loads saved progress from PlayerPrefs. Then each left click casts
 * a ray from the main camera and acts on the name of the collider it hits: NewGame, Continue,
 * Exit, Rate or Share. NewGame and Continue write the settings the Main scene starts with and load
 * it. Exit and Escape clear the prefs but save the progress keys again before quitting.
 */
using UnityEngine;

[System.Serializable]
public class Startup : MonoBehaviour {

	public GUIStyle startgameStyle;
	public GUIStyle startgame1Style;
	public GUIStyle quitStyle;
	public GUIStyle textStyle;
	public GUIStyle continueStyle;
	public GUIStyle moreStyle;
	public Texture2D background;
	
	private int level;
	private int target;
	private int score;
	public int shieldLevel;
	public int bombLevel;
	public int bonusLevelInterval;
	
	private int levelEndScore;
	private int highScore;
	private int buttonHeight;
	private int buttonWidth;
	/// <summary>
	/// Amount the target rises per level; see the Continue branch.
	/// </summary>
	private int incFactor = 20;
	public GUISkin mySkin;

	public FacebookShare fbShare;
	
	// Use this for initialization
	public void Start () {
		// Defaults apply when a key is absent, so a first run starts at level 1 with zeros
		// elsewhere.
		highScore = PlayerPrefs.GetInt("HighScore",0);
		buttonHeight = 40;
		buttonWidth = 140;
		level = PlayerPrefs.GetInt("Level",1);
		levelEndScore = PlayerPrefs.GetInt("LevelEndScore",0);
		target = PlayerPrefs.GetInt("Target",0);
		score = PlayerPrefs.GetInt("Score",0);
	}
	
	public void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			print("Quit");
			// DeleteAll then restores only Level, LevelEndScore, HighScore and Target. Score,
			// TimeLimit and the isBomb, isShield and isBonus flags are left cleared.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("Level",level);
			PlayerPrefs.SetInt("LevelEndScore",levelEndScore);
			PlayerPrefs.SetInt("HighScore",highScore);
			PlayerPrefs.SetInt("Target",target);
			Application.Quit();
		}
		
		if (Input.GetMouseButtonDown(0)){
			Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			// Only the first collider hit by the ray is checked against the names.
			if (Physics.Raycast(ray, out hit)){
				if(hit.collider.name == "NewGame")
				{
					// A new game starts at level 1 with target 20, a 60 time limit and all
					// power-up flags off.
					PlayerPrefs.SetInt("Score",0);
					PlayerPrefs.SetInt("Level",1);
					PlayerPrefs.SetInt("LevelEndScore",0);
					PlayerPrefs.SetInt("Target",20);
					PlayerPrefs.SetInt("TimeLimit",60);
					PlayerPrefs.SetInt("isBomb", 0);
					PlayerPrefs.SetInt("isShield", 0);
					PlayerPrefs.SetInt("isBonus", 0);
					Application.LoadLevel("Main");
				}
				if(hit.collider.name == "Continue")
				{
					// Flags are only switched on here. Below a threshold, this branch leaves any
					// stored value as it is.
					if(level >= shieldLevel)
					{
						PlayerPrefs.SetInt("isShield", 1);
					}
					if(level >= bombLevel)
					{
						PlayerPrefs.SetInt("isBomb",1);
					}
					// With an interval of 5, levels 5, 10 and 15 get the bonus. The level > 0 test
					// excludes level 0.
					if(level > 0 && level % bonusLevelInterval == 0)
					{
						PlayerPrefs.SetInt("isBonus",1);					
					}
					// Level 3 with levelEndScore 45 gives 60 + 45 = 105.
					int newTarget = (incFactor * level) + levelEndScore;
					PlayerPrefs.SetInt("Target",newTarget);
					// Score restarts from levelEndScore, so the target sits incFactor * level
					// above it.
					PlayerPrefs.SetInt("Score",levelEndScore);
					Application.LoadLevel("Main");
				}
				if(hit.collider.name == "Exit")
				{
					PlayerPrefs.DeleteAll();
					PlayerPrefs.SetInt("Level",level);
					PlayerPrefs.SetInt("LevelEndScore",levelEndScore);
					PlayerPrefs.SetInt("HighScore",highScore);
					PlayerPrefs.SetInt("Target",target);
					Application.Quit();
				}
				if(hit.collider.name == "Rate")
				{
		   			Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenvetro.bottlebash&hl=en");			
				}
				if(hit.collider.name == "Share")
				{
		   			fbShare.shareApp();			
				}
			}
		}
		
	}	
	
	public void OnGUI() {
	}
	public void Main () {}
}

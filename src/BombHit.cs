/*
 * Shows the game-over screen after a bomb hit. Start caches the saved score, level-end score,
 * level, target and high score from PlayerPrefs, and OnGUI draws the cached score with four
 * buttons on every GUI pass. Retry puts the score back to its level-start value and reloads
 * "main". New game wipes PlayerPrefs but keeps the level, level-end score, high score and target,
 * then loads "Startup". The last two buttons open a store page and call fbShare.
 */
using UnityEngine;

[System.Serializable]
public class BombHit: MonoBehaviour {
    private int score;
    public Texture2D background;
    public GUIStyle textStyle ;
    public int lastLevelScore ;
    public GUIStyle restartStyle ;
    public GUIStyle retryStyle ;
    public GUIStyle quitStyle ;
    public GUIStyle newgameStyle ;
    public GUIStyle moreStyle ;
    private int highScore ;
    
    public Texture2D scoreBackground;

    private int buttonHeight;
    private int buttonWidth;
    private int target ;

    public int shieldLevel = 0 ;
    public int bombLevel = 0 ;
    public int bonusLevelInterval  ;
    public GUIStyle rateStyle ;
    public GUIStyle shareStyle;

	// Use this for initialization
	virtual public void Start () {
        // Each key falls back to its default when absent, so a first run shows a score of 0 and
        // level 1.
        score = PlayerPrefs.GetInt("Score", 0);
        // Retry writes this back as Score, so the failed level restarts from the score it began
        // with.
        lastLevelScore = PlayerPrefs.GetInt("LevelEndScore", 0);
        level =PlayerPrefs.GetInt("Level", 1);
        target = PlayerPrefs.GetInt("Target", 0);
        highScore = PlayerPrefs.GetInt("HighScore", 0);
    }
    public Texture2D gameover;
    private int level;
    public GUIStyle textStyle2;
    public FacebookShare fbShare;
   
    virtual public void OnGUI() {
        
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);

        GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.05f,
                           Screen.width * 0.8f, Screen.height * 0.1f), gameover);

        // The group starts at (0,0), so the child rects below use plain screen coordinates;
        // drawing is clipped to 95% of the screen.
        GUI.BeginGroup(new Rect(0, 0, Screen.width * 0.95f, Screen.height * 0.95f));
        // This rect is never drawn; only its width and height are used as a layout base. On a
        // 480-wide screen its width is 384, so labels start at x ≈ 80.6.
        Rect buttonBackRec = new Rect(Screen.width * 0.1f,
                Screen.height * 0.25f,
                Screen.width * 0.8f,
                Screen.height * 0.3f );

        GUI.DrawTexture(new Rect(Screen.width * 0.1f,
                Screen.height * 0.25f,
                Screen.width * 0.8f,
                Screen.height * 0.16f ), scoreBackground);

        // Only the exact widths 480 and 1080 change the font size; other widths keep the size each
        // style already has. The change stays on the style objects for later frames.
        if (Screen.width == 480)
        {
            textStyle.fontSize = 35;
            textStyle2.fontSize = 35;
        }
        else if (Screen.width == 1080)
        {
            textStyle.fontSize = 80;
            textStyle2.fontSize = 80;
        }


        GUI.Label(
                new Rect(buttonBackRec.width * 0.21f,
                        Screen.height * 0.18f,
                        buttonBackRec.width * 0.8f,
                        buttonBackRec.height * 0.2f )
                , "Booom !!!",
                textStyle2);

        GUI.Label(
                new Rect(buttonBackRec.width * 0.21f,
                        Screen.height * 0.27f,
                        buttonBackRec.width * 0.8f,
                        buttonBackRec.height * 0.2f )
                , "Score",
                textStyle);

        GUI.Label(
                new Rect(buttonBackRec.width * 0.23f,
                        Screen.height * 0.34f,
                        buttonBackRec.width * 0.8f,
                        buttonBackRec.height * 0.2f )
                , score.ToString(),
                textStyle);

        if (GUI.Button(new Rect(buttonBackRec.width * 0.35f,
                        Screen.height * 0.50f,
                        buttonBackRec.width * 0.58f,
                         Screen.height * 0.125f),
                        string.Empty, retryStyle)) {

            // Level and Target are read fresh from PlayerPrefs here, not taken from the cached
            // fields, and are written back unchanged.
            int level = PlayerPrefs.GetInt("Level", 1);
            int target = PlayerPrefs.GetInt("Target", 0);
            
            PlayerPrefs.SetInt("Level", level);
            PlayerPrefs.SetInt("Score", lastLevelScore);
            PlayerPrefs.SetInt("Target", target);

            Application.LoadLevel("main");
        }
        if (GUI.Button(new Rect(buttonBackRec.width * 0.35f,
                        Screen.height * 0.63f,
                        buttonBackRec.width * 0.58f,
                        Screen.height * 0.125f),
                        string.Empty, newgameStyle))
        {

            int level = PlayerPrefs.GetInt("Level", 1);
            int target = PlayerPrefs.GetInt("Target", 0);

            // DeleteAll erases every key, so the values to keep are read before it and written
            // back after it. Score is not written back, so it is gone.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("Level", level);
            PlayerPrefs.SetInt("LevelEndScore", lastLevelScore);
            PlayerPrefs.SetInt("HighScore", highScore);
            PlayerPrefs.SetInt("Target", target);
            Application.LoadLevel("Startup");
        }
        // This button sits in the bottom-left corner, and the share button sits in the
        // bottom-right.
        if (GUI.Button(new Rect(Screen.width*0.06f,
                        Screen.height*0.8f,
                        Screen.width*0.14f,
                        Screen.height* 0.08f),
                        string.Empty, rateStyle))
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenvetro.bottlebash&hl=en");
        if (GUI.Button(new Rect(Screen.width * 0.8f,
                         Screen.height * 0.8f,
                         Screen.width * 0.14f,
                         Screen.height * 0.08f),
                         string.Empty, shareStyle))
        {
            // fbShare.one is set to true only after shareScore returns.
            fbShare.shareScore();

            fbShare.one = true;
        }
         // EndGroup must pair with the BeginGroup above on every pass, including the pass in which
         // a button loads another scene.
         GUI.EndGroup();
    }

	virtual public void Main () {
	 
	}
}

/*
 * Shows the results screen between rounds. Start reads Score, LevelEndScore and Level from
 * PlayerPrefs and checks the score against a target. On a clear it saves the score as
 * LevelEndScore, updates HighScore, advances the level and computes the next target. It then
 * writes the shield, bomb and bonus flags that the next BottleGame round reads and clears. OnGUI
 * draws either the clear or the failed layout, and its buttons write PlayerPrefs before loading
 * the next scene.
 */
using UnityEngine;

[System.Serializable]
public class Levels : MonoBehaviour
{

	private int level = 0;
	private int score = 0;
	private bool clear;
	private int lastLevelScore;
	/// <summary>
	/// Points added to the target per level.
	/// </summary>
	private int incFactor = 20;
	public int shieldLevel = 0;
	public int bombLevel = 0;
	public int bonusLevelInterval = 0;
	public Texture2D background;
	public Texture2D scoreBackground;
	public GUIStyle textStyle;
	public GUIStyle textStyle2;
	public GUIStyle textStyle3;
	public GUIStyle restartStyle;
	public GUIStyle retryStyle;
	public GUIStyle nextStyle;
	public GUIStyle rateStyle;
	public GUIStyle shareStyle;
	private int highScore;
	private int buttonHeight;
	private int buttonWidth;
	private int target = 0;
	public AudioClip gameoverAudio;
	public FacebookShare fbShare;
	public Texture2D gameover;

	public void Update()
	{
	}

	public void Start()
	{
		score = PlayerPrefs.GetInt("Score", 0);
		lastLevelScore = PlayerPrefs.GetInt("LevelEndScore", 0);
		level = PlayerPrefs.GetInt("Level", 1);
		print(level.ToString());

		if (level == 1)
		{
			target = 20;
		}
		else
		{
			// With a LevelEndScore of 50 at level 3, the target is 50 + 20*3 = 110.
			target = lastLevelScore + incFactor * level;
		}
		print(target.ToString());

		// The score must beat the target strictly; every fourth level clears whatever the score.
		if (score > target || level % 4 == 0)
		{
			clear = true;
			PlayerPrefs.SetInt("LevelEndScore", score);
			int checkHigh = PlayerPrefs.GetInt("HighScore", 0);
			if (score > checkHigh)
				PlayerPrefs.SetInt("HighScore", score);
			level++;
			// With a score of 120 and the level now 4, the next target is 120 + 80 = 200.
			target = score + incFactor * level;
		}
		// After a clear this compares against the upcoming level.
		if (level >= shieldLevel)
			PlayerPrefs.SetInt("isShield", 1);
		if (level >= bombLevel)
			PlayerPrefs.SetInt("isBomb", 1);
		// Uses the advanced level too, so the bonus flag marks the next stage.
		if (level % bonusLevelInterval == 0)
			PlayerPrefs.SetInt("isBonus", 1);


		highScore = PlayerPrefs.GetInt("HighScore", 0);

		buttonHeight = Screen.height / 12;
		buttonWidth = (int)(buttonHeight * 3.54f);
	}

	public void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
		// Every GUI call below is laid out inside this group, which covers 95 percent of the
		// screen.
		GUI.BeginGroup(new Rect(0, 0, Screen.width * 0.95f, Screen.height * 0.95f));
		Rect scoreRect = new Rect(Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.8f, Screen.height * 0.3f);
		GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.8f, Screen.height * 0.16f), scoreBackground);

		if (clear)
		{
			// sreen rez
			if (Screen.width == 480)
			{
				// Font sizes are chosen by exact screen width; any other width takes the final
				// branch.
				textStyle.fontSize = 35;
				textStyle2.fontSize = 35;
				textStyle3.fontSize = 40;
			}
			else if (Screen.width == 540)
			{
				textStyle.fontSize = 42;
				textStyle2.fontSize = 42;
				textStyle3.fontSize = 42;
			}
			else if (Screen.width == 1080)
			{
				textStyle.fontSize = 80;
				textStyle2.fontSize = 80;
				textStyle3.fontSize = 85;
			}
			else
			{
				textStyle.fontSize = 60;
				textStyle2.fontSize = 55;
				textStyle3.fontSize = 60;
			}

			// Start has already advanced the level, so level-1 is the stage just cleared.
			GUI.Label(new Rect(scoreRect.width * 0.23f, Screen.height * 0.15f, scoreRect.width * 0.8f, scoreRect.height * 0.2f), "Stage " + (level - 1) + " Clear", textStyle3);
			GUI.Label(new Rect(scoreRect.width * 0.21f, Screen.height * 0.27f, scoreRect.width * 0.8f, scoreRect.height * 0.2f), "Score", textStyle);
			GUI.Label(new Rect(scoreRect.width * 0.23f, Screen.height * 0.34f, scoreRect.width * 0.8f, scoreRect.height * 0.2f), score.ToString(), textStyle);
			GUI.Label(new Rect(scoreRect.width * 0.12f, Screen.height * 0.43f, scoreRect.width * 0.8f, scoreRect.height * 0.2f), "High Score : " + PlayerPrefs.GetInt("HighScore", 0), textStyle2);
			// Repeats the bonus test from Start, so the label matches the flag written there.
			if (level > 0 && level % bonusLevelInterval == 0)
				GUI.Label(new Rect(scoreRect.width * 0.18f, Screen.height * 0.49f, scoreRect.width * 0.9f, scoreRect.height * 0.2f), "Bonus Stage", textStyle2); 
			else
				GUI.Label(new Rect(scoreRect.width * 0.05f, Screen.height * 0.49f, scoreRect.width * 0.9f, scoreRect.height * 0.2f), "Next Target : " + target, textStyle2);

			if (GUI.Button(new Rect(scoreRect.width * 0.35f, Screen.height * 0.6f, scoreRect.width * 0.58f, Screen.height * 0.125f), "", nextStyle))
			{
				// Next stores the advanced level and target; BottleGame shows this Target in its
				// HUD.
				PlayerPrefs.SetInt("Level", level);
				PlayerPrefs.SetInt("Target", target);
				Application.LoadLevel("main");
			}

			if (GUI.Button(new Rect(scoreRect.width * 0.35f, Screen.height * 0.73f, scoreRect.width * 0.58f, Screen.height * 0.125f), "", retryStyle))
			{
				// Keeps HighScore, Level and LevelEndScore through DeleteAll; LoadLevel switches
				// scenes only after the frame, so the writes after it still run.
				PlayerPrefs.DeleteAll();
				Application.LoadLevel("Startup");
				PlayerPrefs.SetInt("HighScore", highScore);
				PlayerPrefs.SetInt("Level", level);
				PlayerPrefs.SetInt("LevelEndScore", score);
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.05f, Screen.width * 0.8f, Screen.height * 0.1f), gameover);
			// This branch has no fallback, so other widths keep whatever sizes were last set.
			if (Screen.width == 480)
			{
				textStyle.fontSize = 35;
				textStyle2.fontSize = 35;
				textStyle3.fontSize = 35;
			}
			else if (Screen.width == 540)
			{
				textStyle.fontSize = 42;
				textStyle2.fontSize = 42;
				textStyle3.fontSize = 42;
			}
			else if (Screen.width == 1080)
			{
				textStyle.fontSize = 80;
				textStyle2.fontSize = 80;
				textStyle3.fontSize = 80;
			}
			GUI.Label(new Rect(scoreRect.width * 0.24f, Screen.height * 0.18f, scoreRect.width * 0.9f, scoreRect.height * 0.23f), "Stage Failed", textStyle2);
			GUI.Label(new Rect(scoreRect.width * 0.22f, Screen.height * 0.27f, scoreRect.width * 0.9f, scoreRect.height * 0.23f), "Score", textStyle);
			GUI.Label(new Rect(scoreRect.width * 0.23f, Screen.height * 0.34f, scoreRect.width * 0.8f, scoreRect.height * 0.2f), score.ToString(), textStyle);

			if (GUI.Button(new Rect(scoreRect.width * 0.35f, Screen.height * 0.6f, scoreRect.width * 0.58f, Screen.height * 0.125f), "", restartStyle))
			{
				// Restart rolls the score back to the previous level's end score; Level stays
				// unchanged.
				PlayerPrefs.SetInt("Score", lastLevelScore);
				Application.LoadLevel("Main");
			}

			if (GUI.Button(new Rect(scoreRect.width * 0.35f, Screen.height * 0.73f, scoreRect.width * 0.58f, Screen.height * 0.125f), "", retryStyle))
			{
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetInt("HighScore", highScore);
				Application.LoadLevel("Startup");
				PlayerPrefs.SetInt("Level", level);
				PlayerPrefs.SetInt("LevelEndScore", score);
			}
		}

		// Opens an external rating page in the browser.
		if (GUI.Button(new Rect(Screen.width * 0.06f, Screen.height * 0.8f, Screen.width * 0.14f, Screen.height * 0.08f), "", rateStyle))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenvetro.bottlebash&hl=en");
		}
		if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.8f, Screen.width * 0.14f, Screen.height * 0.08f), "", shareStyle))
		{
			// Calls shareScore, then sets the component's one field to true.
			fbShare.shareScore();
			fbShare.one = true;
		}

		GUI.EndGroup();
	}
}

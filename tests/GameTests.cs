/*
 * Drives whole scenes through Host. Each test writes PlayerPrefs, loads a scene, then presses,
 * clicks, swipes, keys and waits frame by frame. It checks the saved values, the report log, what
 * OnGUI drew and which objects are live. The constructor re-registers the scenes, wipes the prefs,
 * restores timeScale and points Host.Report at this test's own log. Pref reads a missing key as
 * -1, so a -1 in an expected list means the key was deleted or never written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	const string Store = "https://play.google.com/store/apps/details?id=com.zenvetro.bottlebash&hl=en";
	/// <summary>
	/// Escaped the same way as FacebookShare does, so the expected line matches the reported one
	/// exactly.
	/// </summary>
	static readonly string Share = "open https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(Store);
	readonly List<string> log = new List<string>();

	public GameTests()
	{
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Host.Report = log.Add;
	}

	static void Prefs(params (string key, int value)[] prefs)
	{
		foreach (var (key, value) in prefs)
			PlayerPrefs.SetInt(key, value);
	}

	static int Pref(string key) => PlayerPrefs.GetInt(key, -1);

	/// <summary>
	/// The frame after the load runs every behaviour's Start and a first OnGUI, so GUI.drawn
	/// already holds the scene's buttons when Click looks for them.
	/// </summary>
	static void Load(string scene)
	{
		Host.Load(scene);
		Host.Step();
	}

	// Presses on a scene object; the scene it loads is built by the end of that frame.
	static void Press(string name)
	{
		// Converts world position to pixels from the top left. NewGame at (0, 2, 10) has half
		// height 10 × tan 30° ≈ 5.77 and viewport y (2 / 5.77 + 1) / 2 ≈ 0.673, so the press lands
		// at 240, 261. Only a press is sent, never a release.
		var point = Camera.main.WorldToViewportPoint(GameObject.Find(name).transform.position);
		Host.Mouse(point.x * Screen.width, (1 - point.y) * Screen.height, true);
	}

	static void Click(Func<(string kind, string text, Rect rect, string style), bool> which)
	{
		// Presses and releases at the centre, because GUI.Button answers only to a release inside
		// its rect. The release frame redraws the buttons with Input.up set.
		var r = GUI.drawn.First(d => d.kind == "button" && which(d)).rect;
		Host.Mouse(r.x + r.width / 2, r.y + r.height / 2, true);
		Host.Mouse(r.x + r.width / 2, r.y + r.height / 2, false);
	}

	static void Click(string style) => Click(d => d.style == style);

	// Swipes from the ball so that it meets the row (z 10) at world x.
	static void Throw(float x)
	{
		// The press lands where the spawn point (0, -1, 2) shows on screen. Half height 2 × tan
		// 30° ≈ 1.155 gives viewport y ≈ 0.067, and 800 × 0.933 ≈ 746. Throw(0) releases at x 240,
		// straight ahead; Throw(2.6) releases near 412.
		Host.Mouse(240, 746, true);
		Host.Mouse(240 * (1 + x / 3.636f), 700, false);
	}

	static string Text(string name) => ((TextMesh)GameObject.Find(name).GetComponent(typeof(TextMesh))).text;

	static string Texture(string name) => GameObject.Find(name).renderer.material.mainTexture.name;

	static bool Live(string name) => GameObject.Find(name) != null;

	/// <summary>
	/// Instantiate names each copy of the Player prefab "Player(Clone)".
	/// </summary>
	static IEnumerable<GameObject> Balls => Host.objects.Where(o => o.name == "Player(Clone)");

	[Fact]
	public void NewGameResetsProgress()
	{
		Prefs(("Score", 50), ("Level", 4), ("LevelEndScore", 40), ("isShield", 1), ("isBomb", 1), ("isBonus", 1));
		Load("Startup");
		Press("NewGame");
		Assert.Equal(new[] { 0, 1, 0, 20, 0, 0, 0 }, new[] { "Score", "Level", "LevelEndScore", "Target", "isShield", "isBomb", "isBonus" }.Select(Pref));
		// The press frame ended by building Main. This frame runs Main's Start, after which the
		// texts are checked.
		Host.Step();
		Assert.Equal("Target : 20", Text("TargetText"));
		Assert.Equal("Level : 1", Text("LevelText"));
	}

	[Theory]
	[InlineData(1, -1, -1, -1)]
	[InlineData(3, 1, 1, -1)]
	[InlineData(5, 1, 1, 1)]
	public void ContinueSetsTargetAndPickups(int level, int shield, int bomb, int bonus)
	{
		Prefs(("Level", level), ("LevelEndScore", 45));
		Load("Startup");
		Press("Continue");
		// Level 3, for example, expects Target 20 × 3 + 45 = 105 and Score 45.
		Assert.Equal(new[] { 20 * level + 45, 45, shield, bomb, bonus }, new[] { "Target", "Score", "isShield", "isBomb", "isBonus" }.Select(Pref));
		Assert.Contains("load Main", log);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ExitKeepsProgressAndQuits(bool escape)
	{
		Prefs(("Score", 7), ("Level", 3), ("LevelEndScore", 40), ("HighScore", 99), ("Target", 100), ("isBomb", 1));
		Load("Startup");
		if (escape)
			Host.Key(KeyCode.Escape);
		else
			Press("Exit");
		Assert.Equal(new[] { 3, 40, 99, 100, -1, -1 }, new[] { "Level", "LevelEndScore", "HighScore", "Target", "Score", "isBomb" }.Select(Pref));
		Assert.Contains("quit", log);
	}

	[Fact]
	public void ThrowBreaksASquareBottleAndWobblesAnOffCentreOne()
	{
		Load("Main");
		Throw(0);
		Assert.Equal(2, Balls.Count());
		// The ball covers the 8 units from z 2 to the row at z 10 at 7 units a second, about 1.14
		// s, so 1.2 s is just past the hit.
		Host.Wait(1.2f);
		Assert.StartsWith("broken", Texture("Bottle3"));
		Assert.Equal(1, Pref("Score"));
		Assert.Equal("1", Text("ScorePop(Clone)"));
		Assert.True(Live("Yes(Clone)"));
		Assert.Equal("Time : 58", Text("TimeText"));
		var y = GameObject.Find("ScorePop(Clone)").transform.position.y;
		Host.Wait(0.5f);
		Assert.True(GameObject.Find("ScorePop(Clone)").transform.position.y > y);
		Host.Wait(2);
		Assert.False(Live("ScorePop(Clone)") || Live("Yes(Clone)"));

		// Aimed at 2.6, which is 0.6 off the centre of Bottle5 at x 2. The test expects this to
		// wobble the bottle, not break it, and to score nothing.
		Throw(2.6f);
		Host.Wait(1.2f);
		Assert.Contains("animation Bottle5 LeftAnimate", log);
		Assert.StartsWith("bottle", Texture("Bottle5"));
		Assert.Equal(1, Pref("Score"));
	}

	[Fact]
	public void StreakRisesOnAHitAndFallsBackOnAMiss()
	{
		Load("Main");
		Throw(0);
		Host.Wait(2);
		Assert.Equal(2, Pref("IncrementScore"));
		Throw(0);
		Host.Wait(2);
		Assert.Equal(1, Pref("IncrementScore"));
		Assert.Equal(1, Pref("Score"));
	}

	[Fact]
	public void BreakingTheRowBringsStarsAndAFreshRow()
	{
		Load("Main");
		// x runs from -3 to 2, aiming one ball at each of the six bottles.
		for (int x = -3; x <= 2; x++)
			Throw(x);
		Host.Wait(1.3f);
		Assert.Equal(6, Pref("Score"));
		Assert.True(Live("Stars(Clone)"));
		Assert.Contains("sound stars", log);
		Host.Wait(1);
		for (int i = 0; i < 6; i++)
			Assert.StartsWith("bottle", Texture("Bottle" + i));
	}

	[Fact]
	public void TimeUpClearsTheStageAndNextLoadsTheNextLevel()
	{
		Prefs(("Level", 1), ("Target", 20), ("Score", 24));
		Load("Main");
		Throw(0);
		// Waiting 61.2 s runs out the 60-second clock, but Levels must not load until a further
		// 1.5 s. The one hit lifts Score from 24 to 25, and 25 + 20 × 2 gives the next target, 65.
		Host.Wait(61.2f);
		Assert.True(Live("TimeUp(Clone)"));
		Assert.DoesNotContain("load Levels", log);
		Host.Wait(1.5f);
		Assert.Contains("load Levels", log);
		Assert.Equal(new[] { 25, 25 }, new[] { "HighScore", "LevelEndScore" }.Select(Pref));
		Assert.Contains(GUI.drawn, d => d.text == "Next Target : 65");
		Click("next");
		Assert.Equal(new[] { 2, 65 }, new[] { "Level", "Target" }.Select(Pref));
		Assert.Contains("load main", log);
	}

	// Stage 1 needs 20; later stages the end score plus 20 per stage; every fourth clears.
	// The pickups are set for the stage that comes next.
	[Theory]
	[InlineData(1, 20, false, -1, -1, -1)]
	[InlineData(3, 110, false, 1, 1, -1)]
	[InlineData(3, 111, true, 1, 1, -1)]
	[InlineData(4, 0, true, 1, 1, 1)]
	public void LevelsClearsByTheRules(int level, int score, bool clear, int shield, int bomb, int bonus)
	{
		// Level 3 with end score 50 needs 50 + 20 × 3 = 110. A score of 110 fails and 111 clears,
		// so the score must exceed the target.
		Prefs(("Level", level), ("LevelEndScore", level == 1 ? 0 : 50), ("Score", score));
		Load("Levels");
		Assert.Equal(clear, GUI.drawn.Any(d => d.text == "Stage " + level + " Clear"));
		Assert.Equal(new[] { shield, bomb, bonus }, new[] { "isShield", "isBomb", "isBonus" }.Select(Pref));
	}

	[Fact]
	public void FailedStageRestartsOrRetries()
	{
		// Level 2 with end score 30 needs 70, so 35 fails. Restart sets Score back to 30; retry
		// goes to Startup and deletes Score.
		Prefs(("Level", 2), ("LevelEndScore", 30), ("Score", 35), ("HighScore", 80));
		Load("Levels");
		Assert.Contains(GUI.drawn, d => d.text == "Stage Failed");
		Click("restart");
		Assert.Equal(30, Pref("Score"));
		Assert.Contains("load Main", log);
		Load("Levels");
		Click("retry");
		Assert.Contains("load Startup", log);
		Assert.Equal(new[] { 80, -1 }, new[] { "HighScore", "Score" }.Select(Pref));
	}

	[Fact]
	public void BombLoadsBombHitWhoseButtonsReplayOrWipe()
	{
		// Level 60 with isBomb set is expected to make Main place a bomb, and the throw aims at
		// its x.
		Prefs(("Level", 60), ("LevelEndScore", 40), ("Score", 55), ("Target", 1240), ("HighScore", 90), ("isBomb", 1));
		Load("Main");
		Throw(GameObject.Find("Bomb(Clone)").transform.position.x);
		Host.Wait(1);
		Assert.Contains("sound explosion", log);
		Host.Wait(1.1f);
		Assert.Contains("load BombHit", log);
		Click("retry");
		Assert.Equal(40, Pref("Score"));
		Assert.Contains("load main", log);
		Load("BombHit");
		Click("newgame");
		Assert.Contains("load Startup", log);
		Assert.Equal(new[] { 60, 40, 90, 1240, -1 }, new[] { "Level", "LevelEndScore", "HighScore", "Target", "Score" }.Select(Pref));
	}

	[Fact]
	public void ShieldSendsTheBallBack()
	{
		Prefs(("Level", 60), ("isShield", 1));
		Load("Main");
		Throw(GameObject.Find("Shield(Clone)").transform.position.x);
		Host.Wait(1.2f);
		Assert.Contains("sound reflect", log);
		Assert.Contains(Balls, b => b.rigidbody.velocity.z < 0);
	}

	[Fact]
	public void PauseStopsTheClockAndQuitKeepsProgress()
	{
		Prefs(("Score", 5), ("Level", 2), ("LevelEndScore", 3), ("HighScore", 9), ("Target", 43));
		Load("Main");
		Throw(0);
		Host.Wait(5);
		Host.Key(KeyCode.Escape);
		// The 10 s waited while paused must not count. The 5 s before the pause and 0.5 s after
		// the resume leave the clock showing 54.
		Host.Wait(10);
		Host.Key(KeyCode.Escape);
		Click("resume");
		Host.Wait(0.5f);
		Assert.Equal("Time : 54", Text("TimeText"));
		Host.Key(KeyCode.Escape);
		Click("quit");
		Assert.Contains("quit", log);
		Assert.Equal(new[] { 2, 3, 9, 43, -1 }, new[] { "Level", "LevelEndScore", "HighScore", "Target", "Score" }.Select(Pref));
	}

	[Fact]
	public void BonusStageLastsThirtySecondsWithoutPickupsAndRefillsBottles()
	{
		Prefs(("Level", 60), ("isBonus", 1), ("isShield", 1), ("isBomb", 1));
		Load("Main");
		Assert.Equal("Bonus Stage", Text("TargetText"));
		Throw(0);
		Host.Wait(1.2f);
		// On the 30-second bonus clock, about 1.2 s gone leaves 28 shown.
		Assert.Equal("Time : 28", Text("TimeText"));
		Assert.StartsWith("broken", Texture("Bottle3"));
		Host.Wait(0.5f);
		Assert.StartsWith("bottle", Texture("Bottle3"));
		Assert.False(Live("Shield(Clone)") || Live("Bomb(Clone)"));
	}

	[Fact]
	public void MoreAppOpensARowsAddressAndEscapeGoesBack()
	{
		Load("MoreApp");
		Click(d => d.text == "Valentine Live WallPaper");
		Assert.Contains("open https://market.android.com/details?id=com.drabevik.valentine", log);
		Host.Key(KeyCode.Escape);
		Assert.Contains("load Startup", log);
	}

	[Fact]
	public void StartupRateAndShareOpenTheirAddresses()
	{
		Load("Startup");
		// Press sends only a press, so these buttons are expected to act on the press alone, with
		// both addresses reported in this order.
		Press("Rate");
		Press("Share");
		Assert.Equal(new[] { "open " + Store, Share }, log.Where(l => l.StartsWith("open")));
	}

	[Theory]
	[InlineData("Levels")]
	[InlineData("BombHit")]
	public void RateAndShareOpenTheStoreAndTheScore(string scene)
	{
		Prefs(("Score", 35));
		Load(scene);
		Click("rate");
		Click("share");
		// FacebookShare reads the saved Score, so 35 appears in the quote.
		Assert.Equal(new[] { "open " + Store, Share + "&quote=" + Uri.EscapeDataString("My score: 35") }, log.Where(l => l.StartsWith("open")));
	}
}

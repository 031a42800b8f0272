/*
 * Builds every scene's objects in code and registers each builder under its name in Host.Scenes,
 * so Register must run before Host.Load can find a scene. Each builder makes one "Main Camera"
 * object that carries a Camera and the scene's behaviour. It then fills that behaviour's fields
 * with name-only assets, live objects and prefab templates. Host.Prefab takes the templates out of
 * the live object list, so they run no frames and only serve Instantiate.
 */
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code, with the inspector values set, as Unity would load them
/// from the editor's scene files; textures and clips are named placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The Startup, Levels and BombHit behaviours all get these three numbers, so the three scenes
	/// share one set of thresholds.
	/// </summary>
	public const int ShieldLevel = 2, BombLevel = 3, BonusLevelInterval = 5;

	/// <summary>
	/// Host.Scenes matches keys regardless of case, so loading "main" also finds MainScene. Calling
	/// Register again only overwrites the same five entries.
	/// </summary>
	public static void Register()
	{
		Host.Scenes["Startup"] = StartupScene;
		Host.Scenes["Main"] = MainScene;
		Host.Scenes["Levels"] = LevelsScene;
		Host.Scenes["BombHit"] = BombHitScene;
		Host.Scenes["MoreApp"] = MoreAppScene;
	}

	static void StartupScene()
	{
		var startup = Camera<Startup>();
		startup.fbShare = startup.gameObject.AddComponent<FacebookShare>();
		startup.shieldLevel = ShieldLevel;
		startup.bombLevel = BombLevel;
		startup.bonusLevelInterval = BonusLevelInterval;
		// The buttons stack at x 0 and z 10 from y 2 downward, so NewGame is at y 2 and Share (i =
		// 4) at y -2. Each has a solid 3 by 0.8 box, and the boxes are one unit apart, so they
		// never overlap.
		string[] buttons = { "NewGame", "Continue", "Exit", "Rate", "Share" };
		for (int i = 0; i < buttons.Length; i++)
			Box(Object(buttons[i], 0, 2 - i, 10), 3, 0.8f, 0.1f, false);
	}

	// The ball flies along +z at 7 units a second; only the swipe's sideways part steers it.
	static void MainScene()
	{
		var game = Camera<BottleGame>();
		game.gameObject.AddComponent<AudioSource>();
		game.maxBottle = 6;
		game.Bottels = new Texture2D[3];
		game.BrokenBottels = new Texture2D[3];
		game.BrokenBottelsAnimation = new Material[3];
		for (int i = 0; i < 3; i++)
		{
			game.Bottels[i] = Texture("bottle" + i);
			game.BrokenBottels[i] = Texture("broken" + i);
			game.BrokenBottelsAnimation[i] = new Material { mainTexture = Texture("breaking" + i) };
		}
		game.BrokeAnimation = Prefab("BrokeAnimation", "breaking");
		game.BrokeAnimation.AddComponent<TimerToDestroy>();
		game.stars = Prefab("Stars", "stars");
		game.stars.AddComponent<TimerToDestroy>();
		// The ball is the only object in this scene with a Rigidbody. Host's trigger check needs a
		// body on one side and a trigger on the other, so every OnTriggerEnter here involves the
		// ball.
		game.Player = Prefab("Player", "ball");
		game.Player.AddComponent<Player>();
		game.Player.AddComponent<Rigidbody>();
		Box(game.Player, 0.5f, 0.5f, 0.5f, false);
		game.SpwanPoint = Object("SpawnPoint", 0, -1, 2).transform;
		game.shield = Prefab("Shield", "shield");
		game.shield.AddComponent<AudioSource>();
		game.shield.AddComponent<Shield>().reflectSound = Clip("reflect");
		Box(game.shield, 1.2f, 2, 2, true);
		game.bombObj = Prefab("Bomb", "bomb");
		game.bombObj.AddComponent<AudioSource>();
		var bomb = game.bombObj.AddComponent<Bomb>();
		bomb.exploisionSound = Clip("explosion");
		bomb.bombAnimation = Prefab("Explosion", "explosion");
		bomb.bombAnimation.AddComponent<TimerToDestroy>();
		Box(game.bombObj, 1, 1, 1, true);
		game.TimeupObj = Prefab("TimeUp", "timeup");
		game.TimeupObj.AddComponent<TimeUP>();
		game.timeupPos = Object("TimeUpPosition", 0, 0, 5).transform;
		game.timeAudio = Clip("timeup");
		game.starSound = Clip("stars");
		game.scoreTxt = Text("ScoreText");
		game.timeTxt = Text("TimeText");
		game.targetTxt = Text("TargetText");
		game.levelTxt = Text("LevelText");
		game.resumeStyle = Style("resume");
		game.quitStyle = Style("quit");

		// Unlike the Pop prefabs, the score popup has no Renderer, only a TextMesh. It leaves the
		// live list before its components are added, which works because Host.Prefab only edits
		// that list.
		var scorePop = Text(Host.Prefab(new GameObject("ScorePop")));
		scorePop.gameObject.AddComponent<PointsGUIMovement>().laserSpeed = 1;
		scorePop.gameObject.AddComponent<TimerToDestroy>();
		var yesPop = Pop("Yes", "Yes!");
		var bravoPop = Pop("Bravo", "Bravo!");
		var yesPos = Object("YesPosition", 0, 1.5f, 7).transform;
		var bravoPos = Object("BravoPosition", 0, 2, 7).transform;
		game.BottlePlane = new GameObject[game.maxBottle];
		for (int i = 0; i < game.maxBottle; i++)
		{
			// With x = i - 3, the six bottles stand at x -3 to 2 on the row at z 10, and Bottle3
			// is the one at x 0. Their 1-wide boxes touch edge to edge, with no gap between them.
			var bottle = game.BottlePlane[i] = Object("Bottle" + i, i - 3, -0.5f, 10);
			bottle.AddComponent<Renderer>();
			bottle.AddComponent<AudioSource>();
			bottle.AddComponent<Animation>();
			Box(bottle, 1, 2, 0.5f, true);
			var colider = bottle.AddComponent<BottleColider>();
			colider.myPosition = i;
			colider.BreakSound = Clip("break");
			colider.HitSound = Clip("hit");
			colider.scorePop = scorePop;
			colider.yesPop = yesPop;
			colider.bravoPop = bravoPop;
			colider.yesPos = yesPos;
			colider.bravoPos = bravoPos;
		}
		// This trigger sits 3 units past the row and is 20 units wide and high, so a ball that
		// misses every bottle still meets a trigger.
		var wall = Object("Wall", 0, 0, 13);
		Box(wall, 20, 20, 1, true);
		wall.AddComponent<PlayerDestroy>();
	}

	static void LevelsScene()
	{
		var levels = Camera<Levels>();
		levels.fbShare = levels.gameObject.AddComponent<FacebookShare>();
		levels.shieldLevel = ShieldLevel;
		levels.bombLevel = BombLevel;
		levels.bonusLevelInterval = BonusLevelInterval;
		levels.background = Texture("background");
		levels.scoreBackground = Texture("scoreBackground");
		levels.gameover = Texture("gameover");
		levels.textStyle = Style("text");
		levels.textStyle2 = Style("text2");
		levels.textStyle3 = Style("text3");
		levels.restartStyle = Style("restart");
		levels.retryStyle = Style("retry");
		levels.nextStyle = Style("next");
		levels.rateStyle = Style("rate");
		levels.shareStyle = Style("share");
	}

	static void BombHitScene()
	{
		var bombHit = Camera<BombHit>();
		bombHit.fbShare = bombHit.gameObject.AddComponent<FacebookShare>();
		bombHit.shieldLevel = ShieldLevel;
		bombHit.bombLevel = BombLevel;
		bombHit.bonusLevelInterval = BonusLevelInterval;
		bombHit.background = Texture("background");
		bombHit.scoreBackground = Texture("scoreBackground");
		bombHit.gameover = Texture("gameover");
		bombHit.textStyle = Style("text");
		bombHit.textStyle2 = Style("text2");
		bombHit.retryStyle = Style("retry");
		bombHit.newgameStyle = Style("newgame");
		bombHit.rateStyle = Style("rate");
		bombHit.shareStyle = Style("share");
	}

	static void MoreAppScene()
	{
		var moreApp = Camera<MoreApp>();
		moreApp.saibabaIMG = Texture("saibaba");
		moreApp.ShreenathjiIMG = Texture("shreenathji");
		moreApp.SwamiNarayanIMG = Texture("swaminarayan");
		moreApp.TirupatiBalajiIMG = Texture("tirupatibalaji");
		moreApp.ValentineIMG = Texture("valentine");
		moreApp.skin = new GUISkin { name = "skin" };
		moreApp.background = Texture("background");
		moreApp.listBackground = Texture("listBackground");
	}

	/// <summary>
	/// Camera.main returns the first live object that has a Camera. Each scene makes only this one,
	/// at the origin, looking along +z.
	/// </summary>
	static T Camera<T>() where T : MonoBehaviour, new()
	{
		var camera = Object("Main Camera", 0, 0, 0);
		camera.AddComponent<Camera>();
		return camera.AddComponent<T>();
	}

	static GameObject Object(string name, float x, float y, float z)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// The template leaves the live list before its Renderer is added. Host.Clone gives each copy
	/// its own material.
	/// </summary>
	static GameObject Prefab(string name, string texture)
	{
		var prefab = Host.Prefab(new GameObject(name));
		prefab.AddComponent<Renderer>().material.mainTexture = Texture(texture);
		return prefab;
	}

	/// <summary>
	/// The texture name is the lower-cased name, so "Yes" uses "yes" and "Bravo" uses "bravo".
	/// </summary>
	static TextMesh Pop(string name, string text)
	{
		var pop = Text(Prefab(name, name.ToLower()));
		pop.text = text;
		pop.gameObject.AddComponent<Popup>();
		return pop;
	}

	static TextMesh Text(string name) => Text(new GameObject(name));

	static TextMesh Text(GameObject o) => o.AddComponent<TextMesh>();

	/// <summary>
	/// The size is the full width, height and depth, centred on the object's position, as Host's
	/// overlap and ray tests read it.
	/// </summary>
	static void Box(GameObject o, float width, float height, float depth, bool trigger)
	{
		var box = o.AddComponent<Collider>();
		box.size = new Vector3(width, height, depth);
		box.isTrigger = trigger;
	}

	/// <summary>
	/// Assets carry only a name, which Show and the tests read back to tell which texture or clip
	/// is in use.
	/// </summary>
	static Texture2D Texture(string name) => new Texture2D { name = name };

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static GUIStyle Style(string name) => new GUIStyle { name = name };
}

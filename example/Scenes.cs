// The engine's part: the scenes built in code as the scene files would hold them, with plain
// objects and blank placeholder art. Names and numbers here stand in for the game's art and data.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each scene is registered with Engine as a builder that makes the objects its scripts expect and
/// fills their fields directly, the way the scene files would.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Used for the BALL_START_POSITION marker; the pins sit near z -2 to -5, so a thrown ball
	/// travels toward -z.
	/// </summary>
	public static readonly Vector3 BallStart = new Vector3(0, 0.5f, 125);

	/// <summary>Names the scenes, makes the objects kept across scenes and loads the title.</summary>
	public static void Start()
	{
		// All scenes are named before anything loads, and Kept is given to Engine.Build before the
		// title loads; StageSelect builds nothing.
		Engine.AddScene("Title", () => Add<Title>(Make("Title")));
		Engine.AddScene("Lobby", Lobby);
		Engine.AddScene("StageSelect", () => { });
		Engine.AddScene("Stage", Stage);
		Engine.AddScene("Game", Game);
		Engine.Build(Kept);
		Engine.LoadScene("Title");
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are local to the parent, and world
	/// coordinates only for a root object.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component, new() { return g.AddComponent<T>(); }

	// Sets a script's field, public or serialized, by name.
	static void Set(Component c, string field, object value)
	{
		// GetField looks only for an instance field of exactly this name, public or not; if there
		// is none it returns null and SetValue throws.
		c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
	}

	static UILabel Label(string name, GameObject parent = null) { return Add<UILabel>(Make(name, parent)); }

	/// <summary>
	/// The panel is a child that starts inactive, so a new window starts closed, matching
	/// openFlag's default of false.
	/// </summary>
	static MessageWindow Window(string name, GameObject parent = null)
	{
		MessageWindow w = Add<MessageWindow>(Make(name, parent));
		w.panel = Make(name + "Panel", w.gameObject);
		w.panel.SetActive(false);
		return w;
	}

	static T Box<T>(string name, Vector3 at, Vector3 size, GameObject parent = null) where T : Component, new()
	{
		GameObject g = Make(name, parent, at.x, at.y, at.z);
		BoxCollider box = Add<BoxCollider>(g);
		box.size = size;
		// When T is BoxCollider, GetComponent finds the collider just added, so no second one is
		// made; for any other T, T is added next to the collider.
		return g.GetComponent<T>() ?? Add<T>(g);
	}

	/// <summary>
	/// One audio source is made for each enum name in declaration order, so bgmList and seList line
	/// up with the indexes MainManager.SetBGM and PlaySound use, e.g. BGM_Home at index 0.
	/// </summary>
	static void Kept()
	{
		GameObject main = Make("MainManager");
		MainManager manager = Add<MainManager>(main);
		Add<SaveData>(main);
		Add<TimeManager>(main);
		var bgm = new List<AudioSource>();
		foreach (string music in System.Enum.GetNames(typeof(MainManager.BgmType))) bgm.Add(Add<AudioSource>(Make("BGM_" + music, main)));
		var se = new List<AudioSource>();
		foreach (string sound in System.Enum.GetNames(typeof(MainManager.SoundType))) se.Add(Add<AudioSource>(Make("SE_" + sound, main)));
		foreach (AudioSource sound in se) sound.clipLength = 1;
		manager.bgmList = bgm.ToArray();
		manager.seList = se.ToArray();
		manager.exitWindow = Window("ExitWindow", main);
		manager.admobBannerMediation = Add<JALNEDOR.Ad.AdmobBannerMediation>(Make("Banner", main));
		manager.rewardVideo = Add<JALNEDOR.Ad.RewardVideo>(Make("RewardVideo", main));

		// The scene command in Commands waits until this loading object is inactive again before
		// it counts a scene as loaded.
		SceneManager2 fader = Add<SceneManager2>(Make("SceneManager2"));
		fader.fadeTime = 0.5f;
		fader.fadeSprite = Add<UIPanel>(Make("Fade", fader.gameObject));
		fader.loading = Make("Loading", fader.gameObject);
		Add<RotatePanel>(fader.loading);
		fader.helpList = new List<GameObject>();
		for (int i = 1; i <= 3; i++) fader.helpList.Add(Make("Help" + i, fader.loading));
	}

	static void Lobby()
	{
		// The touch effect uses its own orthographic camera, set back at z -10.
		Camera camera = Add<Camera>(Make("TouchCamera", null, 0, 0, -10));
		camera.orthographic = true;
		TouchParticle touch = Add<TouchParticle>(Make("TouchParticle"));
		touch.touchCamera = camera;
		touch.activeFalse = Make("TouchEffect");
		touch.move = Make("Tap", touch.activeFalse);
		touch.sprite = Add<UISprite>(touch.move);
		touch.tweenScale = Add<TweenScale>(touch.move);
		touch.tweenScale.from = new Vector3(0.5f, 0.5f, 1);
		touch.tweenScale.duration = 0.3f;
		// When the tween ends, EndTween is called on the TouchParticle object.
		touch.tweenScale.eventReceiver = touch.gameObject;
		touch.tweenScale.callWhenFinished = "EndTween";
		touch.particle = Add<ParticleSystem>(Make("Ring", touch.activeFalse));
		touch.particle.duration = 0.5f;
		touch.particleBase = Add<ParticleSystem>(Make("Trail"));
	}

	// What both games have on the lane: camera, walls, floor, ball start, pins, pit, gutters,
	// banners, pin setter and the aim guide.
	static void Alley(out Camera camera, out GameObject pinPrefab, out GameObject pinSetter, out SetGuid guide)
	{
		// Pitched 15 degrees and turned 180 degrees around y, the camera at z 131 looks down the
		// lane toward -z; the MainCamera tag lets Camera.main find it.
		camera = Add<Camera>(Make("MainCamera", null, 0, 2.5f, 131));
		camera.transform.rotation = Quaternion.Euler(15, 180, 0);
		camera.gameObject.tag = "MainCamera";
		foreach (string wall in new[] { "left_wall", "right_wall", "back_wall_small", "roof_small", "table_floor", "table_floor_left", "table_floor_right" })
		{
			Add<MeshRenderer>(Make(wall));
		}
		Make("BALL_START_POSITION", null, BallStart.x, BallStart.y, BallStart.z);
		// Each row is an x,z pair for one pin marker at height 0.5: the head pin at z -2, then
		// rows of two, three and four pins every 1 unit back, 1 unit apart within a row.
		float[,] pins = { { 0, -2 }, { 0.5f, -3 }, { -0.5f, -3 }, { 1, -4 }, { 0, -4 }, { -1, -4 }, { 1.5f, -5 }, { 0.5f, -5 }, { -0.5f, -5 }, { -1.5f, -5 } };
		for (int i = 0; i < 10; i++) Make("Pin" + (i + 1) + "_Position", null, pins[i, 0], 0.5f, pins[i, 1]);
		// The pin's components are added to the object Engine.Prefab returns.
		pinPrefab = Engine.Prefab(Make("Pin"));
		Add<PinScript>(pinPrefab);
		Add<Rigidbody>(pinPrefab);
		Add<AudioSource>(pinPrefab).clipLength = 1;
		Add<BoxCollider>(pinPrefab).size = new Vector3(0.3f, 1, 0.3f);
		Box<BoxCollider>("Pit", new Vector3(0, 0, -10), new Vector3(10, 3, 2));
		// Each gutter trigger is centred at z 60 and is 150 long, so it covers z -15 to 135 on its
		// side of the lane at x ±4.
		Box<BoxCollider>("GuterTrigger_L", new Vector3(4, 0, 60), new Vector3(0.5f, 1, 150));
		Box<BoxCollider>("GuterTrigger_R", new Vector3(-4, 0, 60), new Vector3(0.5f, 1, 150));
		Banner<AnimStrikeScript>("GuiTexture_Strike");
		Banner<AnimDoubleScript>("GuiTexture_Double");
		Banner<AnimTurkeyScript>("GuiTexture_Turkey");
		Banner<AnimSpareScript>("GuiTexture_Spare");
		Banner<AnimGutterScript>("GuiTexture_Gutter");
		pinSetter = Make("PinSetter");
		Add<PinSetterScript>(pinSetter);
		Add<Animation>(pinSetter);
		GameObject arrow = Make("Guide", null, 0, 0.5f, 121);
		// Made as a child of the arrow at local zero, the collider sits on the arrow's position.
		guide = Box<SetGuid>("GuideCollider", Vector3.zero, new Vector3(1.5f, 0.3f, 3), arrow);
		guide.rotateObj = arrow;
		guide.camera = camera;
	}

	static void Banner<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject g = Make(name);
		T anim = Add<T>(g);
		// The Animation component goes into the banner script's field named "animation", public or
		// private.
		Set(anim, "animation", Add<Animation>(g));
	}

	// The player's object: its operation and score scripts and a board of score cells.
	static GameObject Player<TBase, TScore>(int cells) where TBase : MonoBehaviour, new() where TScore : MonoBehaviour, new()
	{
		// Every cell gets four labels in the order FrameScore reads them: three balls, then the
		// total that Commands.Show reads as labels[3].
		GameObject player = Make("Player");
		Add<TBase>(player);
		TScore score = Add<TScore>(player);
		GameObject board = Make("ScoreBoard", player);
		var list = new List<FrameScore>();
		for (int i = 1; i <= cells; i++)
		{
			GameObject cell = Make("Frame" + i, board);
			FrameScore frame = Add<FrameScore>(cell);
			frame.labels = new[] { Label("Ball1", cell), Label("Ball2", cell), Label("Ball3", cell), Label("Total", cell) };
			list.Add(frame);
		}
		Set(score, "frameScoreList", list);
		// Only the stage score manager gets the board in its scorebord field.
		if (typeof(TScore) == typeof(Player_Stage_Operation_ScoreManagerScript)) Set(score, "scorebord", board);
		return Engine.Prefab(player);
	}

	static GameObject Ball<T>() where T : MonoBehaviour, new()
	{
		GameObject ball = Make("Ball");
		// The collider radius is in local units, so at scale 120 the ball's world radius is 0.005
		// × 120 = 0.6.
		ball.transform.localScale = new Vector3(120, 120, 120);
		Add<T>(ball);
		Add<Rigidbody>(ball).mass = 10.5f;
		Add<SphereCollider>(ball).radius = 0.005f;
		Add<MeshRenderer>(ball);
		return Engine.Prefab(ball);
	}

	static void Game()
	{
		Camera camera; GameObject pinPrefab, pinSetter; SetGuid guide;
		Alley(out camera, out pinPrefab, out pinSetter, out guide);
		GameControllerScript game = Add<GameControllerScript>(Make("GameController"));
		game.ballPrefab = Ball<BallScript>();
		game.pinPrefab = pinPrefab;
		// The 10-frame game's board has 10 cells; the stage board has 6.
		game.playerOperationPrefab = Player<PlayerOperation_BaseScript, PlayerOperation_ScoreManagerScript>(10);
		game.theCamera = Add<CameraControllerScript>(camera.gameObject);
		game.pinSetter = pinSetter;
		game.guid = guide;
		game.resutlWindow = Window("ResultWindow");
		game.getScoreLabel = Label("ScoreLabel", game.resutlWindow.panel);
		game.getCoinLabel = Label("CoinLabel", game.resutlWindow.panel);
		// The result labels and icon sit under the window's panel, so they show only while the
		// window is open, and Commands.Show reports them then.
		game.perfectIcon = Make("PerfectIcon", game.resutlWindow.panel);
	}

	/// <summary>
	/// Each name becomes one gimmick prefab, added to stage.gimickList in this order.
	/// </summary>
	static readonly string[] GimmickNames = { "SpeedUp", "SpeedDown", "SizeUp", "SizeDown", "Obstacle5", "Obstacle6", "Warp", "Obstacle8",
		"Obstacle9", "Obstacle10", "Obstacle11", "Obstacle12", "Obstacle13", "Obstacle14", "Obstacle15", "Obstacle16" };

	static void Stage()
	{
		Camera camera; GameObject pinPrefab, pinSetter; SetGuid guide;
		Alley(out camera, out pinPrefab, out pinSetter, out guide);
		StageGameControllerScript stage = Add<StageGameControllerScript>(Make("GameController"));
		stage.mainCamera = camera;
		// The zoom-in camera is the main camera itself; the zoom-out camera also carries the
		// MainCamera tag but starts inactive.
		stage.zoomInCamera = camera;
		stage.zoomOutCamera = Add<Camera>(Make("ZoomOutCamera", null, 0, 30, 140));
		stage.zoomOutCamera.transform.rotation = Quaternion.Euler(40, 180, 0);
		stage.zoomOutCamera.gameObject.tag = "MainCamera";
		stage.zoomOutCamera.gameObject.SetActive(false);
		stage.theCamera = Add<CameraControllerScript>(camera.gameObject);
		stage.ballPrefab = Ball<Ball_Stage_Script>();
		stage.pinPrefab = pinPrefab;
		stage.playerOperationPrefab = Player<Player_Stage_Operation_BaseScript, Player_Stage_Operation_ScoreManagerScript>(6);
		stage.scoreManagerParent = Make("ScoreManagerParent");
		stage.pinSetter = pinSetter;
		stage.guid = guide;
		// Centred at y -0.1 with height 0.2, the floor's top is at y 0; it spans z -15 to 135.
		stage.florCollider = Box<BoxCollider>("Floor", new Vector3(0, -0.1f, 60), new Vector3(9, 0.2f, 150));
		// The 4 × 5 grid of lane tiles is 1.6 wide and 28.8 long each: rows are 28.8 apart from z
		// 1.3 to 116.5, and columns run from x 4 down to -4, so column 1 is the +x side.
		float[] rows = { 15.7f, 44.5f, 73.3f, 102.1f };
		float[] columns = { 3.2f, 1.6f, 0, -1.6f, -3.2f };
		var lanes = new List<Lane>[4];
		for (int r = 0; r < 4; r++)
		{
			lanes[r] = new List<Lane>();
			for (int c = 0; c < 5; c++)
			{
				Lane lane = Box<Lane>("Lane_" + (r + 1) + "_" + (c + 1), new Vector3(columns[c], 0, rows[r]), new Vector3(1.6f, 0.2f, 28.8f));
				lane.collider = lane.GetComponent<BoxCollider>();
				lane.renderer = Add<MeshRenderer>(lane.gameObject);
				lanes[r].Add(lane);
			}
		}
		stage.laneList1 = lanes[0]; stage.laneList2 = lanes[1]; stage.laneList3 = lanes[2]; stage.laneList4 = lanes[3];
		stage.gimickList = new List<GameObject>();
		foreach (string name in GimmickNames) stage.gimickList.Add(Engine.Prefab(Box<BoxCollider>(name, Vector3.zero, new Vector3(1.2f, 1, 1.2f)).gameObject));

		GameObject hud = Make("HUD");
		stage.cameraButton = Make("CameraButton", hud);
		stage.cameraIcon = Add<UISprite>(stage.cameraButton);
		stage.rewardButton = Make("RewardButton", hud);
		stage.menuButton = Make("MenuButton", hud);
		// Star1 to Star3 and the three HUD labels use the names Commands.Show looks up.
		stage.star_1 = Add<UISprite>(Make("Star1", hud));
		stage.star_2 = Add<UISprite>(Make("Star2", hud));
		stage.star_3 = Add<UISprite>(Make("Star3", hud));
		stage.curvenumText = Label("CurveLabel", hud);
		stage.linenumText = Label("LineLabel", hud);
		stage.wegihttext = Label("WeightLabel", hud);
		stage.stageNoInput = Add<UIInput>(Make("StageNoInput", hud));
		stage.num = Add<UIInput>(Make("NumInput", hud));
		stage.curveMaterial = new Material();
		stage.interstitial = Add<JALNEDOR.Ad.AdLauncher>(Make("Interstitial"));

		stage.resutlWindow = Window("ResultWindow");
		GameObject result = stage.resutlWindow.panel;
		stage.stageNumLabel = Label("StageLabel", result);
		stage.getScoreLabel = Label("ScoreLabel", result);
		stage.getCoinLabel = Label("CoinLabel", result);
		stage.nextButtonLabel = Label("NextLabel", result);
		stage.perfectIcon = Make("PerfectIcon", result);
		// The perfect icon starts hidden, so Show reports PERFECT only after the game makes it
		// active.
		stage.perfectIcon.SetActive(false);
		stage.resultstar_1 = Add<Animator>(Make("ResultStar1", result));
		stage.resultstar_2 = Add<Animator>(Make("ResultStar2", result));
		stage.resultstar_3 = Add<Animator>(Make("ResultStar3", result));
		// The result star Animators start disabled; Show counts only the enabled ones as earned
		// stars.
		foreach (Animator star in new[] { stage.resultstar_1, stage.resultstar_2, stage.resultstar_3 }) star.enabled = false;
		stage.rewardWindow = Window("RewardWindow");
		stage.clear_Reward_Icon = Add<UISprite>(Make("RewardIcon", stage.rewardWindow.panel));
		stage.continueWindow = Window("ContinueWindow");
		stage.videoRewardWindow = Window("VideoRewardWindow");
		stage.diamondManager = Add<DiamondManager>(Make("DiamondManager"));
		stage.diamondManager.shopWindow = Window("ShopWindow");
	}

	/// <summary>The window each window's button sits on: pressing the button closes it.</summary>
	public static readonly Dictionary<string, string> ButtonWindow = new Dictionary<string, string>
	{
		{ "GameEnd", "ContinueWindow" }, { "ShowVideo", "VideoRewardWindow" }, { "doGameEnd", "ResultWindow" },
	};
}

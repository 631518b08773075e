// The example host's scene builders: what the Unity scenes MainMenu and scene_01 to scene_03 would
// hold, namely the objects the scripts find by name, with the components and Inspector fields
// they read, and only the wiring the scripts say the scenes have. Missing art is blank: a
// material is named after its item.
using System;
using Ball;
using Basket;
using UnityEngine;

/// <summary>
/// Program registers Build as Engine.SceneLoader and calls it once for MainMenu. Each builder makes
/// its objects with Node, so scripts can find them by the names given here and read the fields set
/// here.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// BallIds and BallCosts are parallel: Items reads costs[i] for each id, so both arrays must
	/// have the same length. For example, ball_gold is index 2 and costs 2000.
	/// </summary>
	private static readonly string[] BallIds = { "ball_standard", "ball_street", "ball_gold" };
	private static readonly int[] BallCosts = { 0, 500, 2000 };
	/// <summary>
	/// The global:: prefix is needed because the field named BoardIds hides the class BoardIds
	/// inside Scenes. Its eight ids pair with the eight costs below, so RED_DEVIL at index 2 costs
	/// 1500.
	/// </summary>
	private static readonly string[] BoardIds = { "board_default", global::BoardIds.WHITEY, global::BoardIds.RED_DEVIL, global::BoardIds.SUPERSTAR,
		global::BoardIds.DIVERSITY, global::BoardIds.TRIPPY_HIPPIE, global::BoardIds.AFRICA, global::BoardIds.CELTIC };
	private static readonly int[] BoardCosts = { 0, 1000, 1500, 2000, 2500, 3000, 3500, 4000 };

	/// <summary>
	/// Exactly "MainMenu" or the eight-character "scene_01" to "scene_03" pass. "scene_04" fails on
	/// its last digit, "scene_010" fails on its length, and a null name throws at name.Length.
	/// </summary>
	public static bool Exists(string name)
	{
		return name == "MainMenu" || (name.Length == 8 && name.StartsWith("scene_0") && name[7] >= '1' && name[7] <= '3');
	}

	/// <summary>
	/// The stage number comes from the digit character: for "scene_02", '2' - '0' gives 2. An
	/// unknown name prints a message and builds nothing.
	/// </summary>
	public static void Build(string name)
	{
		if (name == "MainMenu")
			MainMenu();
		else if (Exists(name))
			Stage(name[7] - '0');
		else
			Console.WriteLine("no scene " + name);
	}

	/// <summary>
	/// Without a parent the object stays at the root, which is how panels, cameras and prefabs are
	/// made.
	/// </summary>
	private static GameObject Node(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// The text defaults to empty, so the show command prints an empty text rather than "(no
	/// label)".
	/// </summary>
	private static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Node(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	private static UISprite Sprite(string name, GameObject parent)
	{
		return Node(name, parent).AddComponent<UISprite>();
	}

	/// <summary>
	/// The BoxCollider and UIButton are what Program.Touchable checks. An empty-string text still
	/// adds a child "Label", which show finds through GetComponentInChildren; only null skips it.
	/// </summary>
	private static GameObject Button(string name, GameObject parent, string text = null)
	{
		GameObject go = Node(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>();
		if (text != null)
			Label("Label", go, text);
		return go;
	}

	/// <summary>
	/// The group number goes to tweenGroup. When finished is given, the tween calls that method on
	/// target as it finishes; the panels below use this to run Shown after group 1 and Hidden after
	/// group 2.
	/// </summary>
	private static T Tween<T>(GameObject go, int group, MonoBehaviour target, string finished) where T : UITweener, new()
	{
		T tween = go.AddComponent<T>();
		tween.tweenGroup = group;
		if (finished != null)
			tween.onFinished.Add(new EventDelegate(target, finished));
		return tween;
	}

	// Fades its panel in from nothing.
	private static TweenAlpha FadeIn(GameObject go)
	{
		// Only the start alpha is set; the end value is left as TweenAlpha has it.
		TweenAlpha tween = go.AddComponent<TweenAlpha>();
		tween.from = 0f;
		return tween;
	}

	/// <summary>
	/// Each call adds a separate AudioSource, so one object can carry several. The stage ball has
	/// three, and fields such as BounceRimSound hold the specific one.
	/// </summary>
	private static AudioSource Audio(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip);
		return source;
	}

	/// <summary>
	/// The amount is shown by a child label named "LabelCost", wired into CoinsLabel.
	/// </summary>
	private static UICoins Coins(string name, GameObject parent)
	{
		UICoins coins = Node(name, parent).AddComponent<UICoins>();
		coins.CoinsLabel = Label("LabelCost", coins.gameObject);
		return coins;
	}

	/// <summary>
	/// Each call makes a new root object "GoogleAnalytics"; MainMenu gives one to PanelMainMenu and
	/// Stage gives one to LevelManager.
	/// </summary>
	private static GoogleAnalyticsV3 Analytics()
	{
		return Node("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
	}

	// Balls and boards of the shop; the first of each is free.
	private static void Inventory()
	{
		// Both scenes call this, so each scene has its own GameInventory with the same items as
		// children.
		GameInventory inventory = Node("GameInventory").AddComponent<GameInventory>();
		inventory.Balls = Items(inventory.gameObject, BallIds, BallCosts);
		inventory.Boards = Items(inventory.gameObject, BoardIds, BoardCosts);
	}

	/// <summary>
	/// Each item gets its id, its position in the array as Index, and its cost. For example,
	/// BoardIds[1] gets Index 1 and Cost 1000.
	/// </summary>
	private static InventoryItem[] Items(GameObject parent, string[] ids, int[] costs)
	{
		InventoryItem[] items = new InventoryItem[ids.Length];
		for (int i = 0; i < ids.Length; i++)
		{
			items[i] = Node(ids[i], parent).AddComponent<InventoryItem>();
			items[i].ID = ids[i];
			items[i].Index = i;
			items[i].Cost = costs[i];
			items[i].ItemMaterial = new Material(ids[i]);
		}
		return items;
	}

	private static void MainMenu()
	{
		GameObject uiCamera = Node("UICamera");
		Audio(uiCamera, "ui_sound");
		uiCamera.AddComponent<RootUICamera>();
		GameObject music = Node("MenuMusic");
		Audio(music, "game_music");
		music.AddComponent<UIMusicController>();
		GameObject camera3d = Node("Camera3D");
		camera3d.AddComponent<Camera>();
		Audio(camera3d, "ambience");
		// Group 0 with no finish callback, unlike the panel tweens, which use groups 1 and 2.
		Tween<TweenTransform>(camera3d, 0, null, null);
		// The order is menu, boards, balls, and PanelInventory receives the array in that order.
		// The camera starts at the position of the first entry.
		Transform[] cameraPositions = { Node("CameraMenu").transform, Node("CameraBoards").transform, Node("CameraBalls").transform };
		cameraPositions[1].localPosition = new Vector3(0, 2, 4);
		cameraPositions[2].localPosition = new Vector3(-3, 1, 4);
		camera3d.transform.position = cameraPositions[0].position;

		Inventory();
		// The menu ball has only a renderer and particles. Unlike the stage ball, it has no
		// collider or Rigidbody, so hit cannot use it.
		GameObject ball = Node("Ball");
		ball.AddComponent<MeshRenderer>();
		Node("BallParticles", ball).AddComponent<ParticleSystem>();
		Node("BoardFront").AddComponent<MeshRenderer>();
		GameObject background = Node("MainBackground");
		// The menu background joins intro group 1 and the shop background joins group 2, neither
		// with a callback.
		Tween<TweenAlpha>(Sprite("BackgroundMenu", background).gameObject, 1, null, null);
		Tween<TweenAlpha>(Sprite("BackgroundShop", background).gameObject, 2, null, null);

		// The menu: its buttons, with the scale tweens of its intro (group 1) and exit (group 2).
		GameObject menu = Node("PanelMainMenu");
		PanelMainMenu panelMainMenu = menu.AddComponent<PanelMainMenu>();
		panelMainMenu.googleAnalytics = Analytics();
		panelMainMenu.DebugText = Label("DebugText", menu);
		panelMainMenu.BottomPanel = Node("BottomPanel", menu);
		// Every menu button gets two TweenScale components, one per group, so a group sees one
		// scale tween on each button.
		foreach (string name in new[] { "ButtonPlay", "ButtonShop", "ButtonSettings", "ButtonHelp", "ButtonExtras" })
		{
			GameObject b = Button(name, menu);
			Tween<TweenScale>(b, 1, null, null);
			Tween<TweenScale>(b, 2, null, null);
		}
		Tween<TweenPosition>(panelMainMenu.BottomPanel, 1, null, null);
		Tween<TweenPosition>(panelMainMenu.BottomPanel, 2, null, null);
		// The camera field receives the Camera3D GameObject itself, not its Camera component.
		Button("ButtonSound", panelMainMenu.BottomPanel).AddComponent<UIButtonSound>().camera = camera3d;
		Button("ButtonMusic", panelMainMenu.BottomPanel).AddComponent<UIButtonMusic>();
		UIButtonGoogleGames googleGames = Button("ButtonGoogleGames", panelMainMenu.BottomPanel).AddComponent<UIButtonGoogleGames>();
		// UIButtonGoogleGames holds the UIButton components of the achievements and leaderboards
		// buttons. Those buttons also carry their own scripts.
		googleGames.ButtonAchievements = Button("ButtonAchievements", panelMainMenu.BottomPanel).GetComponent<UIButton>();
		googleGames.ButtonAchievements.gameObject.AddComponent<UIButtonAchievements>();
		googleGames.ButtonLeaderboards = Button("ButtonLeaderboards", panelMainMenu.BottomPanel).GetComponent<UIButton>();
		googleGames.ButtonLeaderboards.gameObject.AddComponent<UIButtonLeaderboards>();
		Button("ButtonQuit", panelMainMenu.BottomPanel).AddComponent<UIButtonQuit>();
		string[] shares = { "ButtonFacebook", "ButtonTwitter", "ButtonGoogle" };
		for (int i = 0; i < shares.Length; i++)
		{
			UIButtonSocialShare share = Button(shares[i], panelMainMenu.BottomPanel).AddComponent<UIButtonSocialShare>();
			share.Camera3d = camera3d.GetComponent<Camera>();
			// Exactly one flag is true on each button. For example, i = 1 makes ButtonTwitter with
			// Twitter true.
			share.Facebook = i == 0;
			share.Twitter = i == 1;
			share.GPlus = i == 2;
		}

		// The stage picker.
		GameObject levels = Node("PanelLevels");
		PanelLevels panelLevels = levels.AddComponent<PanelLevels>();
		// PanelLevels calls Shown when its intro tween finishes and Hidden when its exit tween
		// finishes. The shop, settings and help panels are wired the same way.
		Tween<TweenTransform>(levels, 1, panelLevels, "Shown");
		Tween<TweenTransform>(levels, 2, panelLevels, "Hidden");
		Sprite("LevelPreview", levels).gameObject.AddComponent<LevelMenuPreview>();
		// ItemNameLabel also appears directly under PanelInventory. Program's PATH#N form picks
		// between same-named active objects.
		Label("ItemNameLabel", Node("LevelItemUI", levels));
		Button("ButtonNext", levels);
		Button("ButtonPrevious", levels);
		// An empty text still gives the button a child Label whose text can be set later.
		Button("ButtonLevelSelect", levels, "").AddComponent<LevelSelectButton>();
		Sprite("LevelLockedSprite", levels);
		Coins("LevelCostCoins", levels);
		Label("LabelCoins", Node("PlayerLevelCoins", levels));
		Button("ButtonArcade", levels).AddComponent<UIButtonArcade>();
		Button("ButtonTimeAttack", levels).AddComponent<UIButtonTimeAttack>();
		Button("ButtonOneShotHero", levels).AddComponent<UIButtonOneShotHero>();

		// The shop.
		GameObject shop = Node("PanelInventory");
		PanelInventory panelInventory = shop.AddComponent<PanelInventory>();
		panelInventory.SceneCamera = camera3d.GetComponent<Camera>();
		panelInventory.CameraPositions = cameraPositions;
		panelInventory.MainBackground = background;
		Tween<TweenTransform>(shop, 1, panelInventory, "Shown");
		Tween<TweenTransform>(shop, 2, panelInventory, "Hidden");
		Label("ItemNameLabel", shop);
		Label("LabelCoins", Node("PlayerInventoryCoins", shop));
		Coins("ItemCostCoins", shop);
		Sprite("ItemLockedSprite", shop);
		GameObject selectItem = Button("ButtonSelectItem", shop, "");
		selectItem.AddComponent<InventorySelectButton>();
		// Clicking this button reaches PanelInventory.SelectItem through UIButton.onClick,
		// alongside the InventorySelectButton script on the same object.
		selectItem.GetComponent<UIButton>().onClick.Add(new EventDelegate(panelInventory, "SelectItem"));
		GameObject controls = Node("Controls", shop);
		// These buttons reuse the names ButtonNext and ButtonPrevious from PanelLevels, but sit
		// under Controls.
		Button("ButtonNext", controls);
		Button("ButtonPrevious", controls);
		Button("ButtonBoards", shop);
		Button("ButtonBalls", shop);

		// Settings, help, extras, messages and the loader.
		GameObject settings = Node("PanelSettings");
		PanelSettings panelSettings = settings.AddComponent<PanelSettings>();
		Tween<TweenPosition>(settings, 1, panelSettings, "Shown");
		Tween<TweenPosition>(settings, 2, panelSettings, "Hidden");
		Button("ButtonGPGSignOut", settings);
		Button("ButtonEnglish", settings, "English").AddComponent<LanguageButton>().LanguageID = "English";
		Button("ButtonSpanish", settings, "Español").AddComponent<LanguageButton>().LanguageID = "Spanish";

		GameObject help = Node("PanelHelp");
		PanelHelp panelHelp = help.AddComponent<PanelHelp>();
		GameObject helpContent = Node("HelpContent", help);
		// The help tweens sit on the HelpContent child, not on PanelHelp itself, yet still call
		// PanelHelp's Shown and Hidden.
		Tween<TweenPosition>(helpContent, 1, panelHelp, "Shown");
		Tween<TweenPosition>(helpContent, 2, panelHelp, "Hidden");

		GameObject extras = Node("PanelExtras");
		extras.AddComponent<PanelExtras>();
		// This tween is added without a group, so its tweenGroup stays at its default.
		extras.AddComponent<TweenPosition>();

		GameObject messages = Node("PanelMessages");
		// Touchable refuses a touch to anything under a UIPanel at alpha 0, so this panel's alpha
		// also gates its three buttons.
		messages.AddComponent<UIPanel>();
		FadeIn(messages);
		messages.AddComponent<PanelMessages>();
		Label("LabelMessage", messages);
		Button("PanelButton", messages, "OK");
		Button("ButtonConfirm", messages, "Call");
		Button("ButtonCancel", messages, "Cancel");

		GameObject phone = Node("PanelPhoneMessage");
		phone.AddComponent<UIPanel>();
		FadeIn(phone);
		phone.AddComponent<TweenPosition>();
		phone.AddComponent<PanelPhoneMessage>();

		GameObject loading = Node("PanelLoading");
		loading.AddComponent<UIPanel>();
		PanelLoading panelLoading = loading.AddComponent<PanelLoading>();
		// When the loading fade ends in the menu it calls LoadLevel; the stage version calls
		// ReturnToMenu instead.
		FadeIn(loading).onFinished.Add(new EventDelegate(panelLoading, "LoadLevel"));

		// The debug top bar makes its buttons from this prefab.
		GameObject prefab = Button("TopBarButton", null, "");
		Engine.MakePrefab(prefab);
		Node("TopBar").AddComponent<TopBarView>().buttonPrefab = prefab;
	}

	private static void Stage(int number)
	{
		Inventory();
		GameObject levelCamera = Node("LevelCamera");
		Audio(levelCamera, "game_music");
		levelCamera.AddComponent<LevelCamera>();
		// Hit needs a collider on both objects, so the floor gets one to be hit by the ball.
		Node("floor").AddComponent<BoxCollider>();
		Node("HitBurst");
		Node("ConsecutiveFire").AddComponent<ParticleSystem>();
		Node("HUDPanelsBackground").AddComponent<UISprite>();

		// The player's spots and, for each spot, basket spots of every difficulty.
		GameObject[] ballPositions = new GameObject[10];
		GameObject[] basketPositions = new GameObject[10];
		GameObject ballRoot = Node("BallPositions");
		GameObject basketRoot = Node("BasketPositions");
		for (int i = 0; i < 10; i++)
		{
			ballPositions[i] = Node("BallPosition" + i, ballRoot);
			// Ball spots form a row with x from -4.5 to 4.5 and z stepping back through -6, -7,
			// -8. For example, i = 7 gives (2.5, 1.5, -7).
			ballPositions[i].transform.position = new Vector3(i - 4.5f, 1.5f, -6f - i % 3);
			basketPositions[i] = Node("BasketPositions" + i, basketRoot);
			for (int d = 0; d < 6; d++)
			{
				// Exactly one difficulty flag is true per spot: d 0 and 1 are easy, 2 and 3
				// medium, 4 and 5 hard. The position depends only on d, so every group holds the
				// same six spots, from (-1, 3, 2) to (1, 3, 7).
				BasketPosition spot = Node("BasketPosition" + d, basketPositions[i]).AddComponent<BasketPosition>();
				spot.Easy = d < 2;
				spot.Medium = d == 2 || d == 3;
				spot.Hard = d > 3;
				spot.transform.position = new Vector3(d % 2 == 0 ? -1f : 1f, 3f, 2f + d);
			}
		}

		GameObject playerView = Node("PlayerView");
		playerView.AddComponent<PlayerViewController>();

		GameObject levelManagerGO = Node("LevelManager");
		LevelManager levelManager = levelManagerGO.AddComponent<LevelManager>();
		// Stage 3 reads "levels/level_03".
		levelManager.LevelDataPath = "levels/level_0" + number;
		levelManager.BallPositions = ballPositions;
		levelManager.BasketPositions = basketPositions;
		levelManager.googleAnalytics = Analytics();
		// There is one prefab per enum value, and PowerUpPrefabs[i] matches types[i] in the order
		// Enum.GetValues returns.
		PowerUpType[] types = (PowerUpType[])Enum.GetValues(typeof(PowerUpType));
		levelManager.PowerUpPrefabs = new GameObject[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			GameObject powerUp = Node("PowerUp" + types[i]);
			// The collider is a trigger so that hit sends OnTriggerEnter, which PowerUpView
			// accepts only from an object with a BallController.
			powerUp.AddComponent<BoxCollider>().isTrigger = true;
			powerUp.AddComponent<MeshRenderer>().material = new Material("power_up_" + types[i]);
			powerUp.AddComponent<PowerUpView>().Type = types[i];
			Engine.MakePrefab(powerUp);
			levelManager.PowerUpPrefabs[i] = powerUp;
		}

		// The basket: hoop and board under Basket, the hoop checks as triggers.
		GameObject container = Node("BasketContainer");
		container.AddComponent<BasketController>();
		GameObject basket = Node("Basket", container);
		basket.AddComponent<BasketObject>();
		GameObject board = Node("Board", basket);
		board.AddComponent<BasketBoard>();
		// The board sits one unit up and half a unit back from Basket, its parent.
		board.transform.localPosition = new Vector3(0, 1f, 0.5f);
		Node("BoardGlow", board).AddComponent<ParticleSystem>();
		GameObject boardFront = Node("BoardFront", board);
		boardFront.AddComponent<BasketFrontBoard>();
		boardFront.AddComponent<MeshRenderer>();
		boardFront.AddComponent<BoxCollider>();
		GameObject hoop = Node("HoopContainer", basket);
		hoop.AddComponent<HoopContainer>();
		hoop.AddComponent<ConfigurableJoint>();
		hoop.AddComponent<BoxCollider>();
		Node("HoopFire", hoop).AddComponent<ParticleSystem>();
		Node("HoopTorus", basket).AddComponent<HoopTorus>().transform.localScale = new Vector3(75, 75, 75);
		GameObject net = Node("HoopNet", basket);
		net.AddComponent<HoopNet>();
		net.transform.localScale = new Vector3(75, 75, 75);
		Node("NetCloth", net).AddComponent<InteractiveCloth>();
		// Both hoop checks are triggers with a net sound, so hit between them and the ball sends
		// OnTriggerEnter rather than OnCollisionEnter.
		foreach (string check in new[] { "HoopCheckUp", "HoopCheckDown" })
		{
			GameObject go = Node(check, basket);
			go.AddComponent<BoxCollider>().isTrigger = true;
			Audio(go, "net");
			go.AddComponent<HoopCheckController>();
		}

		// The throw: the catapult under its panel, the ball and the path preview.
		GameObject panelCatapult = Node("PanelCatapult");
		// PanelCatapult sets this panel's alpha, and Touchable walks up to it, so the catapult
		// takes no press while the panel is at 0.
		panelCatapult.AddComponent<UIPanel>();
		panelCatapult.AddComponent<PanelCatapult>();
		GameObject catapult = Node("ButtonBallCatapult", panelCatapult);
		catapult.AddComponent<BoxCollider>();
		catapult.AddComponent<BallCatapultController>();
		catapult.transform.position = new Vector3(0f, -1f, 0f);

		GameObject ballGO = Node("Ball");
		ballGO.AddComponent<Rigidbody>();
		ballGO.AddComponent<BoxCollider>();
		ballGO.AddComponent<MeshRenderer>();
		Audio(ballGO, "bounce_floor");
		// The first AudioSource, bounce_floor, is assigned to no field; the rim and board sounds
		// are.
		BallController ball = ballGO.AddComponent<BallController>();
		ball.BounceRimSound = Audio(ballGO, "bounce_rim");
		ball.BounceBoardSound = Audio(ballGO, "bounce_board");

		GameObject pathGO = Node("BallPathRenderer");
		BallPathRenderer path = pathGO.AddComponent<BallPathRenderer>();
		// The path preview has 18 points, each a child PathPoint with a renderer.
		path.PathBalls = new PathPoint[18];
		for (int i = 0; i < path.PathBalls.Length; i++)
		{
			path.PathBalls[i] = Node("PathPoint" + i, pathGO).AddComponent<PathPoint>();
			path.PathBalls[i].gameObject.AddComponent<MeshRenderer>();
		}

		// The HUD.
		GameObject hud = Node("PanelHUD");
		hud.AddComponent<UIPanel>();
		PanelHUD panelHUD = hud.AddComponent<PanelHUD>();
		panelHUD.catapult = catapult.GetComponent<BallCatapultController>();
		panelHUD.Swoosh = Audio(hud, "swoosh");
		panelHUD.Bell = Audio(hud, "bell");
		panelHUD.Whistle = Audio(hud, "whistle");
		panelHUD.PowerUp = Audio(hud, "power_up");
		Label("LabelScore", hud, "0").gameObject.AddComponent<TweenScale>();
		foreach (string name in new[] { "LabelHighScore", "LabelRound", "LabelTriesText", "LabelTriesValue", "LabelTimeValue", "LabelHitsValue", "LabelMultiplier" })
			Label(name, hud);
		foreach (string name in new[] { "LabelPointsScored", "LabelCleanShot", "LabelPowerUps" })
		{
			GameObject go = Label(name, hud).gameObject;
			go.AddComponent<TweenAlpha>();
			go.AddComponent<TweenPosition>();
		}
		GameObject pause = Button("ButtonPause", hud);
		pause.AddComponent<UIAnchor>();
		pause.AddComponent<UIButtonPause>();
		GameObject multiplier = Sprite("SpriteMultiplier", hud).gameObject;
		Audio(multiplier, "multiplier");
		multiplier.AddComponent<TweenScale>();
		// The multiplier fill starts empty.
		Sprite("SpriteMultiplierFill", hud).fillAmount = 0f;
		Sprite("IconTime", hud);
		Sprite("IconOneShot", hud);
		// Indices run from 1 to 10, matching the names HUDBall1 to HUDBall10.
		for (int i = 1; i <= 10; i++)
		{
			GameObject icon = Sprite("HUDBall" + i, hud).gameObject;
			icon.AddComponent<HUDBall>().Index = i;
		}

		// The panels over the HUD.
		GameObject pausePanel = Node("PanelPause");
		pausePanel.AddComponent<PanelPause>();
		pausePanel.AddComponent<TweenTransform>();
		Button("ButtonResume", pausePanel).AddComponent<UIButtonResume>();
		// ButtonContinue gets a collider but no UIButton or label, so Touchable checks only its
		// collider and the panels above it.
		GameObject cont = Node("ButtonContinue", pausePanel);
		cont.AddComponent<BoxCollider>();
		cont.AddComponent<ButtonContinue>();

		GameObject roundPanel = Node("PanelRoundComplete");
		roundPanel.AddComponent<PanelRoundComplete>();
		roundPanel.AddComponent<TweenTransform>();
		Label("LabelRoundPoints", roundPanel);
		Label("LabelCurrentRound", roundPanel);
		Button("ButtonNextRound", roundPanel).AddComponent<UIButtonNextRound>();

		GameObject highScore = Node("PanelHighScore");
		PanelNewHighScore panelHighScore = highScore.AddComponent<PanelNewHighScore>();
		highScore.AddComponent<TweenPosition>();
		// The field name LableHighScoreValue is used as the panel declares it.
		panelHighScore.LableHighScoreValue = Label("LabelHighScoreValue", highScore);
		panelHighScore.IconCup = Sprite("IconCup", highScore);
		Audio(panelHighScore.IconCup.gameObject, "cup");

		GameObject gameOver = Node("PanelGameOver");
		gameOver.AddComponent<PanelGameOver>();
		gameOver.AddComponent<TweenTransform>();
		Label("LabelCoins", Node("CoinsEarned", gameOver), "0");
		// The points label starts at "0" and carries the "tick" sound on its own object.
		Audio(Label("LabelPoints", Node("Points", gameOver), "0").gameObject, "tick");
		Label("LabelRounds", gameOver);
		Button("ButtonTryAgain", gameOver).AddComponent<UIButtonRestart>();
		Button("ButtonMainMenu", gameOver).AddComponent<UIButtonMainMenu>();
		GameObject coin = Node("Coin", gameOver);
		coin.AddComponent<ParticleSystem>();
		Audio(coin, "coins");

		GameObject startPanel = Node("PanelStartGame");
		startPanel.AddComponent<PanelStartGame>();
		startPanel.AddComponent<TweenTransform>();
		Button("ButtonStart", startPanel).AddComponent<UIAnchor>();

		Node("PanelTutorial").AddComponent<PanelTutorial>();

		GameObject loading = Node("PanelLoading");
		loading.AddComponent<UIPanel>();
		PanelLoading panelLoading = loading.AddComponent<PanelLoading>();
		FadeIn(loading).onFinished.Add(new EventDelegate(panelLoading, "ReturnToMenu"));
	}
}

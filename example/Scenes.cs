/*
 * Builds each scene of the example game in code and registers the builders with Host. Host.Load
 * picks a builder by list position or by name, removes the live objects whose root is not kept,
 * and runs it. A builder creates objects through Make and the helpers built on it, adds
 * components, then sets their fields. Load collects the new components and wakes them only after
 * the builder returns, so those links are already set when Awake runs. GamePlay also builds
 * detached stage, item, car and effect prefabs and passes them to Host.Asset, which keeps them
 * dormant and out of the live scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The scenes as the Unity project holds them: each builds its objects, names, tags, prefabs and field links.
public static class Scenes
{
	public static void Register()
	{
		// Clearing first means a repeated Register leaves eight entries, not sixteen.
		Host.scenes.Clear();
		// Position in this list is the index Host.Load(int) uses: FirstScene is 0, Menu 1 and
		// GamePlay 2, so reordering these calls changes which scene a numeric load builds.
		Add("FirstScene", Title);
		Add("Menu", Menu);
		Add("GamePlay", GamePlay);
		// Each test scene holds one component; TestManager also gets a Leaderboard on the same
		// object.
		Add("TestManager", () => New<TestManager>("TestManager").gameObject.AddComponent<Leaderboard>());
		Add("TestHelper", () => New<TestHelper>("TestHelper"));
		Add("TestNotification", () => New<TestNotification>("TestNotification"));
		Add("TestShare", () => New<TestShare>("TestShare"));
		// Appends 3, 5 and 8 to the new How's gameO before the scene wakes.
		Add("How", () => New<How>("How").gameO.AddRange(new[] { 3, 5, 8 }));
	}

	private static void Add(string name, Action build) { Host.scenes.Add(new KeyValuePair<string, Action>(name, build)); }

	/// <summary>
	/// Takes y before x. The position is set after parenting, so it is local to the parent:
	/// Make("Page2", null, 0, -1600) lands at (-1600, 0, 0).
	/// </summary>
	private static GameObject Make(string name, GameObject parent = null, float y = 0, float x = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	private static T New<T>(string name, GameObject parent = null, float y = 0, float x = 0) where T : Component
	{
		return Make(name, parent, y, x).AddComponent<T>();
	}

	/// <summary>
	/// Host's Wake only enables built components whose objects are active in the hierarchy, so a
	/// widget built with active false is not awoken on load.
	/// </summary>
	private static T Widget<T>(string name, GameObject parent, bool active = true) where T : Component
	{
		T w = New<T>(name, parent);
		w.gameObject.SetActive(active);
		return w;
	}

	/// <summary>
	/// The sprite name is the object name in lower case, so "BuyButton" gives "buybutton". Unlike
	/// Widget, signs start hidden unless active is passed as true.
	/// </summary>
	private static UISprite Sign(string name, GameObject parent, bool active = false)
	{
		UISprite s = Widget<UISprite>(name, parent, active);
		s.spriteName = name.ToLower();
		return s;
	}

	private static AudioClip Clip(string name) { return new AudioClip(name); }

	private static void Title()
	{
		FirstScene first = New<FirstScene>("FirstScene");
		first.logo = Sign("Logo", first.gameObject).gameObject;
		first.title = Widget<UILabel>("Title", first.gameObject, false).gameObject;
		first.title.GetComponent<UILabel>().text = "Street Race";
		// Each of the nine types gets its own root object named after the type, such as a
		// DataManager object holding a DataManager.
		foreach (Type manager in new[] { typeof(DataManager), typeof(InfoManager), typeof(AdManager), typeof(IAPManager), typeof(PushManager), typeof(RewardManager), typeof(SocialManager), typeof(ShareManager), typeof(SocialHelper) })
		{
			Make(manager.Name).AddComponent(manager);
		}
	}

	private static void Menu()
	{
		GameMenu menu = New<GameMenu>("GameMenu");
		GameObject ui = menu.gameObject;
		ui.AddComponent<AudioSource>();
		menu.soundBad = Clip("bad");
		menu.soundGood = Clip("good");
		menu.panelMainMenu = Make("PanelMainMenu");
		menu.pagePosition = new GameObject[4];
		// Four pages spaced 800 apart to the left, at x 0, -800, -1600 and -2400.
		for (int i = 0; i < 4; i++) menu.pagePosition[i] = Make("Page" + i, null, 0, i * -800);
		menu.labelBestScore = New<UILabel>("BestScore", ui).gameObject;
		// One LoadGame sprite serves twice: as the garage's uiLoadGameGarage and as the parent of
		// the Tip label that uiLoad uses.
		GameObject loadGame = Widget<UISprite>("LoadGame", ui).gameObject;
		menu.uiGarage = new UIGarage
		{
			uiPageGarage = New<UISprite>("Car", ui).gameObject,
			labelCostCar = New<UILabel>("CarCost", ui).gameObject,
			labelPlayerGold = New<UILabel>("Gold", ui).gameObject,
			uiSpeed = New<UISlider>("Speed", ui).gameObject,
			uiAcceleration = New<UISlider>("Acceleration", ui).gameObject,
			uiFuelTank = New<UISlider>("FuelTank", ui).gameObject,
			uiLoadGameGarage = loadGame,
			uiLockGarage = Sign("Lock", ui),
			btSellCar = Sign("BuyButton", ui),
			spriteCarLock = Sign("LockSign", ui),
		};
		menu.gameSound = new GameSound { soundGame = New<UIToggle>("Sound", ui) };
		menu.uiOption = new UIOption { resetPopUp = Sign("ResetPopUp", ui).gameObject, resetButton = Sign("ResetButton", ui).gameObject };
		menu.uiLoad = new UILoad { dialog = New<UILabel>("Tip", loadGame) };
		menu.uiStart = new UIStart { option = Sign("OptionButton", ui).gameObject, high = Sign("HighScoreButton", ui).gameObject };
	}

	/// <summary>
	/// Unlike Make, this never parents or positions the object. GamePlay hands every result to
	/// Host.Asset so it stays out of the live scene.
	/// </summary>
	private static GameObject Prefab(string name, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		return go;
	}

	private static GameObject Effect(string name)
	{
		GameObject effect = Prefab(name);
		effect.AddComponent<SelfDestroyer>().setActive = true;
		return effect;
	}

	/// <summary>
	/// Built with Make, so the car belongs to the scene unless a stage parents it or it is later
	/// given to Host.Asset. carName is the lower-cased name, and the Front trigger sits at local y
	/// 1.
	/// </summary>
	private static GameObject Car(string name, movePos lane, GameObject stage = null, float y = 0)
	{
		GameObject car = Make(name, stage, y);
		car.AddComponent<Collider>();
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		EnemyCar enemy = car.AddComponent<EnemyCar>();
		enemy.carName = name.ToLower();
		enemy.moveState = lane;
		New<SpriteRenderer>("Sprite", car);
		New<EnemyTrigger>("Front", car, 1);
		return car;
	}

	private static T Item<T>(string name, GameObject stage, float y, string tag = "Untagged") where T : Component
	{
		T item = New<T>(name, stage, y);
		item.gameObject.tag = tag;
		return item;
	}

	/// <summary>
	/// Each stage root carries the "Stage" tag and a PlaneStage whose sprite field points at the
	/// Road child object, not at its SpriteRenderer.
	/// </summary>
	private static GameObject Stage(string name, Sprite road)
	{
		GameObject stage = Prefab(name, "Stage");
		PlaneStage plane = stage.AddComponent<PlaneStage>();
		plane.sprite = New<SpriteRenderer>("Road", stage).gameObject;
		plane.sprite.GetComponent<SpriteRenderer>().sprite = road;
		return stage;
	}

	private static void GamePlay()
	{
		GameObject control = Make("ControllerGamePlay");
		UIControlGame ui = control.AddComponent<UIControlGame>();
		control.AddComponent<ControllerGamePlay>();
		GameObject hud = ui.panelJoyStick_01 = Make("PanelJoyStick");
		// The two result labels are added to this same ScoreUI further down, before PlayerScore
		// receives it.
		ScoreUI score = new ScoreUI
		{
			higthScore = Sign("HighScore", hud).gameObject,
			gamePlayScoreLabel = New<UILabel>("Score", hud),
			gamePlayGoldLabel = New<UILabel>("Gold", hud),
			gamePlayGoldPlusLabel = New<UILabel>("GoldPlus", hud),
		};
		ui.controlUI = new ControlPlayUI { gogo = Sign("Go", hud, true), fuelSprite = New<UISprite>("FuelBar", hud), getGlod = New<UILabel>("GetGold", hud), warning = Sign("Warning", hud) };
		PlayerUIController playerUI = hud.AddComponent<PlayerUIController>();
		// This must follow the ControlPlayUI assignment above: the fuel bar here is that same
		// FuelBar widget, so both controllers drive one sprite.
		playerUI.spriteUI = new SpriteUI { fuleSprite = ui.controlUI.fuelSprite, nosSprite = New<UISprite>("NOSBar", hud) };
		ui.panelPauseGame_02 = Make("PanelPause");
		ui.pauseUI = new PauseUI { soundGame = New<UIToggle>("Sound", ui.panelPauseGame_02) };
		ui.panelResultGame_03 = Make("PanelResult");
		ui.resultUI = new ResultLabel { resultLabel = New<UILabel>("LastScore", ui.panelResultGame_03) };
		score.resultGoldLabel = New<UILabel>("ResultGold", ui.panelResultGame_03);
		score.resultComboLabel = New<UILabel>("ResultCombo", ui.panelResultGame_03);
		ui.panelLoad_04 = Make("PanelLoad");
		ui.loadUI = new LoadUI { dialog = New<UILabel>("Tip", ui.panelLoad_04) };

		GameObject sound = Make("_SoundEffect");
		sound.AddComponent<AudioSource>();
		SoundEffect effect = sound.AddComponent<SoundEffect>();
		effect.scriptSoundGamePlay = sound.AddComponent<SoundBGM>();
		// The chained assignment makes SoundBGM and SoundEffect share one two-clip array.
		effect.scriptSoundGamePlay.soundBGM = effect.soundBGM = new[] { Clip("bgm1"), Clip("bgm2") };
		effect.soundHit = new[] { Clip("hit1"), Clip("hit2") };
		effect.soundBoom = new[] { Clip("boom") };
		effect.soundNOS = Clip("nos");
		effect.soundHighScore = Clip("highscore");
		effect.soundCoin = Clip("coin");
		effect.soundShowFuel = Clip("showfuel");
		effect.soundPickFuel = Clip("pickfuel");
		effect.soundGameOver = Clip("gameover");
		effect.soundBarke = Clip("brake");
		effect.soundEscape = Clip("escape");
		effect.soundCop = Clip("cop");
		effect.soundCopLoop = Clip("coploop");

		GameObject player = Make("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		PlayerMove move = player.AddComponent<PlayerMove>();
		move.animMoveCar = player.AddComponent<Animator>();
		move.spriteSetting = New<SpriteCar>("CarSprite", player);
		move.spriteSetting.gameObject.AddComponent<SpriteRenderer>();
		move.spriteSetting.CarSprite = new[] { new Sprite("car1"), new Sprite("car2"), new Sprite("car3") };
		move.linePosition = new Vector3[3];
		move.playerFollow = Make("PlayerFollow", player, 2).transform;
		move.effectPosition = Make("EffectPosition", player, -1).transform;
		move.NOSEffect = Effect("NOSEffect");
		move.SpeedEffect = Effect("SpeedEffect");
		move.nosEffect = New<ParticleSystem>("NOSFlame", player).gameObject;
		move.nosEffect.AddComponent<Renderer>();
		move.nosEffect.AddComponent<SetParticleSortingLayer>().sortingLayerName = "Effect";
		move.soundEffect = effect;
		move.getUIControlGame = ui;
		move.playerUI = playerUI;
		PlayerScore playerScore = move.playerScore = player.AddComponent<PlayerScore>();
		playerScore.soundEffect = effect;
		playerScore.uiScore = score;
		playerScore.uiControlGame = ui;
		player.AddComponent<PlayerSetting>().playerSetting = move;
		player.AddComponent<PlayerTakeItem>().soundEffect = effect;
		player.AddComponent<DestroyObj>();
		EscapeTrigger escape = player.AddComponent<EscapeTrigger>();
		escape.ui = ui;
		escape.soundEffect = effect;
		escape.escape = Sign("Escape", hud).gameObject;

		GameObject camera = playerScore.cameraS = Make("Main Camera", null, 2);
		camera.tag = "MainCamera";
		CameraMove follow = camera.AddComponent<CameraMove>();
		follow.target = player.transform;
		follow.effectScore = Effect("HighScoreFX");
		// Children move with their parent: the car destroyer sits at local y -8 and the stage
		// destroyer at -12 under the camera, while the stage generator rides at y 8 under the
		// player.
		New<DestroyCar>("CarDestroyer", camera, -8);

		CreateStage stages = New<CreateStage>("StageGenerator", player, 8);
		move.createStage = stages.gameObject;
		New<DestroyStage>("StageDestroyer", camera, -12).stageGen = stages;
		stages.gamePlayUI = control;
		stages.soundEffect = effect;
		stages.positionFuel = new[] { new Vector3(-1.5f, 0, 0), new Vector3(0, 0, 0), new Vector3(1.5f, 0, 0) };
		// Road 0 paves the first stage, road 1 the five levels and road 2 the cop stage; the
		// sprite map holds all three.
		Sprite[] roads = { new Sprite("road1"), new Sprite("road2"), new Sprite("road3") };
		stages.spriteMapList.Add(new SpriteMap { sprite = roads });
		stages.firstStage = Stage("Stage", roads[0]);
		GameObject nos = Prefab("NOS");
		nos.AddComponent<NOS>();
		GameObject speed = Prefab("Speed");
		speed.AddComponent<Speed>();
		stages.itemNOS = nos;
		stages.itemFuel = Prefab("Fuel");
		stages.itemFuel.AddComponent<FuelTrigger>().position = movePos.M;
		stages.coin = Prefab("Coin");
		stages.coin.AddComponent<CoinTrigger>();
		GameObject cop = Car("Cop", movePos.N);
		// Five references to one cop prefab, so every pick from this array yields the same car.
		stages.randomCop = new[] { cop, cop, cop, cop, cop };
		for (int level = 1; level <= 5; level++)
		{
			GameObject stage = Stage("Level" + level, roads[1]);
			Car("Car", movePos.L, stage, 3);
			Car("Truck", movePos.R, stage, 7);
			Car("People", movePos.M, stage, 2).GetComponent<EnemyCar>().texiMoveSide = true;
			Item<ObjCone>("Cone", stage, 9).gameObject.AddComponent<BoxColider>().gameObject.AddComponent<Rigidbody>();
			Item<ObjStop>("Stop", stage, 10, "Stop").gameObject.AddComponent<Rigidbody>();
			Item<NOS>("NOS", stage, 5).position = movePos.M;
			Item<Speed>("Speed", stage, 8).position = movePos.L;
			RandomItem random = Item<RandomItem>("RandomItem", stage, 5);
			random.position = movePos.R;
			// random.aj receives the nos and speed prefabs built above.
			random.aj = new[] { nos, speed };
			// The inner initializer adds to the mapArray that MapGameObject already holds.
			// Host.Asset returns the stage it marks, so marking and storing happen in one step.
			stages.randomStage.Add(new MapGameObject { mapArray = { new MapArrayInMap { mapArrayInMap = new[] { Host.Asset(stage) } } } });
		}
		GameObject copStage = Stage("CopStage", roads[2]);
		Item<Collider>("EscapeZone", copStage, 6, "Escape");
		Item<Cone>("MovingCone", copStage, 4, "Cone");
		Item<PlaneCar>("ParkedCar", copStage, 8);
		stages.randomStageCop = new[] { copStage };
		// These must be marked before GamePlay returns. Host.Asset flags each whole tree, so Wake
		// never awakens it, and drops it from the list Live reads. The level stages were marked in
		// the loop.
		foreach (GameObject prefab in new[] { stages.firstStage, copStage, nos, speed, stages.itemFuel, stages.coin, cop, move.NOSEffect, move.SpeedEffect, follow.effectScore }) Host.Asset(prefab);
		New<StartGameObject>("StartGameObject");
	}
}

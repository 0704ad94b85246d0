/*
 * Each test starts with Load on a scene, acts by sending messages, simulating touches, hits and
 * trigger entries, and moves time on with Host.Frame or Host.Wait before checking label text,
 * component fields, saved XML profiles and the console log. The checks lean on the starting data
 * shown in the menu test: 150 gold, best score 0, first car in use. Values carry from one step to
 * the next, so gold after a purchase or a coin is traced from 150. Objects are reached through
 * World's helpers or through Host.Live for ones that may be inactive or renamed clones.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static World;

// The game, driven as a player would through the example's scenes.
public class GameTests
{
	/// <summary>
	/// It is looked up again on every access, so after a reload it gives the new scene's player
	/// rather than a stale one.
	/// </summary>
	private static PlayerMove Player { get { return Get<PlayerMove>("Player"); } }

	/// <summary>
	/// One frame runs first so that objects spawned by the previous step exist. Then the first live
	/// object with exactly this name is taken. Unlike GameObject.Find in the stub, it need not be
	/// active. First throws when nothing matches, failing the test at that call.
	/// </summary>
	private static GameObject Road(string name)
	{
		Host.Frame();
		return Host.Live().First(g => g.name == name);
	}

	[Fact]
	public void TitleOpensTheMenuAfterThreeSeconds()
	{
		Load("FirstScene");
		Assert.Equal("Street Race", Text("Title"));
		// 2.9 s is just short of three seconds and 2.9 + 0.2 = 3.1 s is just past it, so the pair
		// brackets the scene switch.
		Host.Wait(2.9f);
		Assert.Equal("FirstScene", Host.scene);
		Host.Wait(0.2f);
		Assert.Equal("Menu", Host.scene);
	}

	[Fact]
	public void MenuShowsTheProfileTheCarAndTheSoundAndAsksForAnAd()
	{
		string log = Load("Menu");
		Assert.Equal("0", Text("BestScore"));
		Assert.Equal("150", Text("Gold"));
		Assert.Equal("car1", Get<UISprite>("Car").spriteName);
		// Sliders are compared to three decimals: 8/13 ≈ 0.615, 1.5/2.5 = 0.6 and 100/180 ≈ 0.556.
		Assert.Equal(8f / 13, Get<UISlider>("Speed").sliderValue, 3);
		Assert.Equal(1.5f / 2.5f, Get<UISlider>("Acceleration").sliderValue, 3);
		Assert.Equal(100f / 180, Get<UISlider>("FuelTank").sliderValue, 3);
		Assert.True(Get<UIToggle>("Sound").value);
		Assert.Contains("interstitial shown", log);
	}

	[Fact]
	public void GarageShowsALockedCarWithItsCostAndSelectsAnUnlockedOne()
	{
		Load("Menu");
		Send("GameMenu", "NextCarRight");
		Assert.Equal("car2", Get<UISprite>("Car").spriteName);
		Assert.NotNull(Find("Lock"));
		Assert.Equal("100", Text("CarCost"));
		Assert.Equal(10f / 13, Get<UISlider>("Speed").sliderValue, 3);
		Send("GameMenu", "NextCarLeft");
		// Going back to the unlocked first car hides the lock and moves the in-use flag from slot
		// 1 back to slot 0.
		Assert.Null(Find("Lock"));
		Assert.True(DataManager.carP.slotList[0].isUseCar);
		Assert.False(DataManager.carP.slotList[1].isUseCar);
	}

	[Fact]
	public void BuyingACarTakesTheGoldAndSavesAndIsRefusedWithoutEnough()
	{
		Load("Menu");
		Send("GameMenu", "NextCarRight");
		Send("GameMenu", "BuyCar");
		// 150 gold minus the 100 shown as CarCost leaves 50.
		Assert.Equal("50", Text("Gold"));
		Assert.True(DataManager.carP.slotList[1].carUnlock && DataManager.carP.slotList[1].isUseCar);
		Assert.Null(Find("Lock"));
		// Newlines, carriage returns and spaces are stripped so indentation cannot break the
		// match, but the three elements must still be adjacent and in this order.
		Assert.Contains("<carUnlock>true</carUnlock><isUseCar>true</isUseCar><carCost>100", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Data", "carprofile.xml")).Replace("\n", "").Replace(" ", "").Replace("\r", ""));
		// The log is read and the result dropped before the second purchase, whose refusal sound
		// is checked below.
		Log();
		Send("GameMenu", "NextCarRight");
		Send("GameMenu", "BuyCar");
		Assert.Equal("50", Text("Gold"));
		Assert.False(DataManager.carP.slotList[2].carUnlock);
		Assert.Contains("Sound: bad", Log());
	}

	[Fact]
	public void StartingWithAnUnlockedCarShowsATipAndLoadsTheRoad()
	{
		Load("Menu");
		Send("GameMenu", "StartGame");
		Assert.StartsWith("Tips : ", Text("Tip"));
		Host.Wait(1.1f);
		Assert.Equal("GamePlay", Host.scene);
	}

	[Fact]
	public void StartingWithALockedCarShowsTheLockSign()
	{
		Load("Menu");
		Send("GameMenu", "NextCarRight");
		Send("GameMenu", "StartGame");
		Assert.NotNull(Find("LockSign"));
		Host.Wait(2.1f);
		Assert.Null(Find("LockSign"));
		Assert.Equal("Menu", Host.scene);
	}

	[Fact]
	public void MenuButtonsMoveThePanelToTheirPage()
	{
		Load("Menu");
		Send("GameMenu", "StartButton");
		// The panel moves 800 units left per page, to -800 and then -1600, and BackButton returns
		// it to 0 and leaves a saved player profile.
		Assert.Equal(-800, Find("PanelMainMenu").transform.position.x);
		Send("GameMenu", "OptionButton");
		Assert.Equal(-1600, Find("PanelMainMenu").transform.position.x);
		Send("GameMenu", "BackButton");
		Assert.Equal(0, Find("PanelMainMenu").transform.position.x);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Data", "playerprofile.xml")));
	}

	[Fact]
	public void SoundSettingIsKeptAndTheNextSceneStartsWithIt()
	{
		Load("GamePlay");
		Assert.Equal(1, AudioListener.volume);
		Load("Menu");
		Get<UIToggle>("Sound").value = false;
		Send("GameMenu", "SoundGameCheck");
		Assert.Equal(0, PlayerPrefs.GetFloat("SoundGame"));
		Assert.Equal(0, AudioListener.volume);
		// The next scene is reached with Host.Load and one frame, and its pause toggle must
		// already match the SoundGame pref of 0.
		Host.Load("GamePlay");
		Host.Frame();
		Send("ControllerGamePlay", "GamePause");
		Assert.False(Get<UIToggle>("Sound").value);
		Get<UIToggle>("Sound").value = true;
		Send("ControllerGamePlay", "SoundGameCheck");
		Assert.Equal(1, PlayerPrefs.GetFloat("SoundGame"));
		Assert.Equal(1, NGUITools.soundVolume);
	}

	[Fact]
	public void ResetYesClearsTheProgressAndALaterSaveKeepsTheReset()
	{
		Load("Menu");
		DataManager.player.playerScore = 500;
		// BackButton writes the profile, as the last check of this test shows, so the reloaded
		// menu reads 500.
		Send("GameMenu", "BackButton");
		Host.Load("Menu");
		Host.Frame();
		Assert.Equal("500", Text("BestScore"));
		Send("GameMenu", "ResetAll");
		Assert.NotNull(Find("ResetPopUp"));
		Assert.Null(Find("ResetButton"));
		Send("GameMenu", "ResetPopUp_Yes");
		Assert.Equal("0", Text("BestScore"));
		Assert.Null(Find("ResetPopUp"));
		Send("GameMenu", "BackButton");
		Assert.Contains("<playerScore>0</playerScore>", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Data", "playerprofile.xml")));
	}

	[Fact]
	public void ResetNoKeepsTheProgress()
	{
		Load("Menu");
		DataManager.player.playerScore = 70;
		Send("GameMenu", "ResetAll");
		Send("GameMenu", "ResetPopUp_No");
		Assert.Null(Find("ResetPopUp"));
		Assert.Equal(70, DataManager.player.playerScore);
	}

	[Fact]
	public void RoadLaysStagesMakesOneForEachPassedAndFollowsTheDistance()
	{
		Load("GamePlay");
		GameObject first = Road("Stage(Clone)");
		// Two Level1 stages are laid at start, and the later one sits at y = -0.5 + 2 × 11.3 =
		// 22.1, checked to three decimals.
		Assert.Equal(2, Host.Live().Count(g => g.name == "Level1(Clone)"));
		GameObject stage = Host.Live().Last(g => g.name == "Level1(Clone)");
		Assert.Same(stage.transform, stage.GetComponent<PlaneStage>().sprite.transform.parent);
		Assert.Equal(-0.5f + 2 * 11.3f, stage.transform.position.y, 3);
		// Sending the first stage through StageDestroyer removes it and lays a third Level1 stage.
		Host.Enter(Find("StageDestroyer"), first);
		Host.Frame();
		Assert.DoesNotContain(first, Host.Live());
		Assert.Equal(3, Host.Live().Count(g => g.name == "Level1(Clone)"));
		// At y = 400 the distance is large enough that the stage laid when the next one passes is
		// a Level2.
		Player.transform.position = new Vector3(0, 400, 0);
		Host.Frame();
		Host.Enter(Find("StageDestroyer"), stage);
		Assert.Single(Host.Live(), g => g.name == "Level2(Clone)");
	}

	[Fact]
	public void RoadBringsCoinsFuelAndACopStageWithAWarning()
	{
		Load("GamePlay");
		// Timeline: one coin by 5.1 s, a fuel can by 10.1 s, a second coin by 12.1 s. By 30.1 s,
		// passing a stage brings a cop stage and a warning that has gone 1.1 s later.
		Host.Wait(5.1f);
		Assert.Single(Host.Live(), g => g.name == "Coin(Clone)");
		Host.Wait(5);
		Assert.Single(Host.Live(), g => g.name == "Fuel(Clone)");
		Host.Wait(2);
		Assert.Equal(2, Host.Live().Count(g => g.name == "Coin(Clone)"));
		Host.Wait(18);
		Host.Enter(Find("StageDestroyer"), Road("Stage(Clone)"));
		Assert.NotNull(Find("Warning"));
		Assert.Single(Host.Live(), g => g.name == "CopStage(Clone)");
		Host.Wait(1.1f);
		Assert.Null(Find("Warning"));
	}

	[Fact]
	public void PlayerCarComesFromTheCarInUse()
	{
		Load("GamePlay");
		Assert.Equal("car1", Get<SpriteRenderer>("CarSprite").sprite.name);
		Assert.Equal(100, Player.maxFuel);
		DataManager.carP.slotList[0].isUseCar = false;
		DataManager.carP.slotList[2].isUseCar = true;
		Host.Load("GamePlay");
		Host.Frame();
		Assert.Equal("car3", Get<SpriteRenderer>("CarSprite").sprite.name);
		Assert.Equal(170, Player.maxFuel);
		Assert.Equal(0.1f, Player.rigidbody.drag);
	}

	[Fact]
	public void TouchesAndButtonsMoveTheCarOneLane()
	{
		Load("GamePlay");
		Host.Touch(100);
		Host.Wait(0.5f);
		Assert.Equal(-1.5f, Player.transform.position.x);
		Host.Touch(700);
		Host.Wait(0.5f);
		Assert.Equal(-1.5f, Player.transform.position.x);
		// Lanes are 1.5 apart: two InputRight steps go -1.5 → 0 → 1.5, and one InputLeft brings
		// the car back to 0.
		Send("Player", "InputRight");
		Send("Player", "InputRight");
		Host.Wait(0.5f);
		Assert.Equal(1.5f, Player.transform.position.x);
		Host.Touch(500);
		Host.Frame();
		Send("Player", "InputLeft");
		Host.Wait(0.5f);
		Assert.Equal(0, Player.transform.position.x);
	}

	[Fact]
	public void FuelDrainsIsRefilledAndAnEmptyTankEndsTheGame()
	{
		Load("GamePlay");
		Host.Wait(1);
		// After 1 s the bar should read 1 - 1/0.833/100 ≈ 0.988, which is 0.99 at two decimals.
		Assert.Equal(1 - 1 / 0.833f / 100, Get<UISprite>("FuelBar").fillAmount, 2);
		Host.Wait(9.1f);
		// The pickup refills from 10 to 100, the first car's maxFuel.
		Player.playFuel = 10;
		Host.Enter(Road("Fuel(Clone)"), Find("Player"));
		Assert.Equal(100, Player.playFuel);
		Player.playFuel = 0.01f;
		Host.Wait(0.1f);
		Assert.True(PlayerMove.gameStop);
	}

	[Fact]
	public void ACoinAddsGoldAndScore()
	{
		Load("GamePlay");
		Host.Wait(5.1f);
		GameObject coin = Road("Coin(Clone)");
		Host.Enter(coin, Find("Player"));
		Host.Frame();
		// In-race gold has two digits, so one coin shows 01 and a smashed car later shows 05.
		Assert.Equal("01", Text("Gold"));
		Assert.Equal("+ 1 Gold", Text("GetGold"));
		Assert.DoesNotContain(coin, Host.Live());
		Assert.Contains("Sound: coin", Log());
	}

	[Fact]
	public void NOSBoostsAndRechargesAndAPickupRechargesIt()
	{
		Load("GamePlay");
		Send("Player", "SkillNOSActive");
		Host.Wait(0.1f);
		Assert.Equal(12, Player.rigidbody.velocity.y, 1);
		Assert.Equal("Effect", Get<Renderer>("NOSFlame").sortingLayerName);
		Host.Wait(15);
		// After 15 s the bar has recharged only to half and the flame is gone. Firing at half
		// charge leaves it at 0.5, and the NOS pickup fills it to 1.
		Assert.Equal(0.5f, Get<UISprite>("NOSBar").fillAmount, 1);
		Assert.Null(Find("NOSFlame"));
		Send("Player", "SkillNOSActive");
		Assert.Equal(0.5f, Get<UISprite>("NOSBar").fillAmount, 1);
		Host.Enter(Road("NOS"), Find("Player"));
		Host.Frame();
		Assert.Equal(1, Get<UISprite>("NOSBar").fillAmount);
	}

	[Fact]
	public void ASpeedPickupBoostsAndSmashesTrafficForGold()
	{
		Load("GamePlay");
		Host.Enter(Road("Speed"), Find("Player"));
		Host.Wait(0.1f);
		Assert.Equal(18, Player.rigidbody.velocity.y, 1);
		GameObject car = Road("Car");
		Host.Enter(car, Find("Player"));
		Host.Frame();
		Assert.DoesNotContain(car, Host.Live());
		Assert.Equal("+ 5 Gold", Text("GetGold"));
		Host.Wait(5);
		Assert.Null(Find("NOSFlame"));
	}

	[Fact]
	public void TrafficComesFromItsConfigSlowsBehindOthersAndStopsAtConesAndSigns()
	{
		Load("GamePlay");
		EnemyCar car = Road("Car").GetComponent<EnemyCar>(), truck = Road("Truck").GetComponent<EnemyCar>(), people = Road("People").GetComponent<EnemyCar>();
		Assert.Equal("truck", truck.carType);
		Assert.Equal("Enemy", car.gameObject.tag);
		Assert.Equal(4, car.defaultSpeed);
		// The car's second child touching the truck drops its defaultSpeed from 4 to 2.5, and the
		// truck's second child meeting a cone stops it.
		Host.Enter(car.transform.GetChild(1).gameObject, truck.gameObject);
		Assert.Equal(2.5f, car.defaultSpeed);
		Host.Enter(truck.transform.GetChild(1).gameObject, Road("Cone"));
		Host.Frame();
		Assert.Equal(0, truck.rigidbody.velocity.y);
		Host.Hit(people.gameObject, Road("Stop"));
		Assert.Equal(Color.black, people.transform.GetChild(0).renderer.material.color);
		Assert.False(people.canMove);
	}

	[Fact]
	public void HittingANormalCarDestroysItForGold()
	{
		Load("GamePlay");
		GameObject car = Road("Car");
		Host.Hit(Find("Player"), car);
		Host.Frame();
		Assert.DoesNotContain(car, Host.Live());
		Assert.Equal("+ 5 Gold", Text("GetGold"));
		Assert.Equal("05", Text("Gold"));
		Assert.False(PlayerMove.gameStop);
	}

	[Theory]
	[InlineData("Truck")]
	[InlineData("Stop")]
	public void ATruckOrAStopSignEndsTheGame(string obstacle)
	{
		Load("GamePlay");
		Host.Hit(Find("Player"), Road(obstacle));
		Assert.True(PlayerMove.gameStop);
		Assert.Equal(Color.black, Get<SpriteRenderer>("CarSprite").material.color);
	}

	[Fact]
	public void AConeCallsACopThatChasesThePlayerAndEndsTheGame()
	{
		Load("GamePlay");
		Host.Hit(Find("Player"), Road("Cone"));
		GameObject cop = Road("Cop(Clone)");
		Assert.Equal("cop", cop.GetComponent<EnemyCar>().carType);
		Assert.Contains("Sound: cop", Log());
		// The cop must climb more than 8 units in one second.
		float y = cop.transform.position.y;
		Host.Wait(1);
		Assert.True(cop.transform.position.y > y + 8);
		Host.Hit(Find("Player"), cop);
		Assert.True(PlayerMove.gameStop);
	}

	[Fact]
	public void ScoreIsDistancePlusGoldAndPassingTheBestShowsTheSign()
	{
		Load("GamePlay");
		Host.Wait(2);
		Send("Player", "TakeCoin");
		Host.Frame();
		// The score is yDirection plus one coin, shown with two digits. For example, 23.4 + 1 =
		// 24.4 shows as 24.
		Assert.Equal((Player.yDirection + 1).ToString("00"), Text("Score"));
		Assert.Null(Find("HighScore"));
		// At y = 101 the score passes the best one, which the early score did not, so the sign,
		// its sound and its effect appear.
		Player.transform.position = new Vector3(0, 101, 0);
		Host.Frame();
		Assert.NotNull(Find("HighScore"));
		Assert.Contains("Sound: highscore", Log());
		Assert.NotNull(Find("HighScoreFX(Clone)"));
	}

	[Fact]
	public void GameOverSavesTheScoresAndGoldAndShowsTheResult()
	{
		Load("GamePlay");
		Host.Wait(3);
		Send("Player", "TakeCoin");
		Send("Player", "GameOver");
		// The cast truncates, so 31.8 becomes 31. Best and last score both take it, and gold is
		// 150 + 1 = 151.
		int score = (int)(Player.yDirection + 1);
		Assert.Equal(score, DataManager.player.playerScore);
		Assert.Equal(score, DataManager.player.playerLastScore);
		Assert.Equal(151, DataManager.player.playerGold);
		Assert.Null(Find("PanelResult"));
		// The result panel appears only after about 1.6 s.
		Host.Wait(1.6f);
		Assert.Equal(score.ToString(), Text("LastScore"));
		Assert.Null(Find("PanelJoyStick"));
		Send("ControllerGamePlay", "GoMainMenu");
		Host.Wait(0.1f);
		Assert.Equal(score.ToString(), Text("BestScore"));
		Assert.Equal("151", Text("Gold"));
	}

	[Fact]
	public void PauseStopsTimeAndShowsTheBannerUntilResumed()
	{
		Load("GamePlay");
		Send("ControllerGamePlay", "GamePause");
		Assert.Contains("AdMob banner", Log());
		float y = Player.transform.position.y;
		Host.Wait(2);
		Assert.NotNull(Find("PanelPause"));
		Assert.True(Get<UIControlGame>("ControllerGamePlay").controlUI.gogo.gameObject.activeSelf);
		// The player stays put for 2 s of pause, then moves on after GameResume while the pause
		// panel and Go sign disappear.
		Assert.Equal(y, Player.transform.position.y);
		Send("ControllerGamePlay", "GameResume");
		Host.Wait(1);
		Assert.Null(Find("PanelPause"));
		Assert.Null(Find("Go"));
		Assert.True(Player.transform.position.y > y);
	}

	[Fact]
	public void RestartAndMainMenuLoadTheirScenes()
	{
		Load("GamePlay");
		Host.Wait(1);
		Send("ControllerGamePlay", "GoReStartGame");
		Host.Frame();
		Assert.Equal("GamePlay", Host.scene);
		Assert.True(Player.transform.position.y < 1);
		Send("ControllerGamePlay", "GoMainMenu");
		Assert.StartsWith("Tips : ", Text("Tip"));
		Host.Frame();
		Assert.Equal("Menu", Host.scene);
	}

	[Fact]
	public void TheResultIsSharedToFacebook()
	{
		Load("GamePlay");
		Host.Wait(1);
		Send("Player", "GameOver");
		Log();
		Send("ControllerGamePlay", "ShareFacebook");
		Assert.Contains("I scored " + PlayerPrefs.GetInt("LastScore") + " in Street Race!", Log());
	}

	[Fact]
	public void LeavingAnEscapeZoneShowsTheEscapeSign()
	{
		Load("GamePlay");
		Host.Exit(Find("Player"), new GameObject("Zone") { tag = "Escape" });
		Assert.NotNull(Find("Escape"));
		Assert.Contains("Sound: escape", Log());
		Host.Wait(1.1f);
		Assert.Null(Find("Escape"));
	}

	[Fact]
	public void StageHelpersTakeTheirLanesDetachAndMove()
	{
		Load("GamePlay");
		Host.Frame();
		Assert.Null(Host.Live().FirstOrDefault(g => g.name == "StartGameObject"));
		foreach (string name in new[] { "Car", "Truck", "People", "NOS", "Speed", "RandomItem", "Cone", "Stop" }) Assert.Null(Road(name).transform.parent);
		Assert.Equal(-1.5f, Road("Car").transform.position.x);
		Assert.Equal(1.5f, Road("Truck").transform.position.x);
		Assert.Equal(-1.5f, Road("Speed").transform.position.x);
		Assert.Equal(1.5f, Road("RandomItem").transform.position.x);
		Assert.Equal("Cone", Road("Cone").tag);
		Assert.Equal(0.2f, Road("Cone").rigidbody.mass);
		Assert.Equal(30, Road("Stop").rigidbody.mass);
		GameObject item = Road("RandomItem");
		// The RandomItem spawns a NOS or Speed clone at exactly its own x and y.
		Assert.Contains(Host.Live(), g => (g.name == "NOS(Clone)" || g.name == "Speed(Clone)") && g.transform.position.x == item.transform.position.x && g.transform.position.y == item.transform.position.y);
		// With setActive set and a time of 3, the spawned copy is hidden rather than destroyed:
		// still active at 2 s and inactive at 3.1 s.
		GameObject effect = Host.Asset(new GameObject("Effect"));
		SelfDestroyer timer = effect.AddComponent<SelfDestroyer>();
		timer.setActive = true;
		timer.time = 3;
		GameObject shown = CFX_SpawnSystem.GetNextObject(effect, true);
		Host.Wait(2);
		Assert.True(shown.activeSelf);
		Host.Wait(1.1f);
		Assert.False(shown.activeSelf);
		Send("StageGenerator", "GenerateStageCop");
		Host.Enter(Find("StageDestroyer"), Road("Stage(Clone)"));
		Host.Frame();
		float cone = Road("MovingCone").transform.position.y, parked = Road("ParkedCar").transform.position.y;
		Host.Wait(1);
		// In one second the cone drops by twice speedStage and the parked car by speedStage / 1.5,
		// and precision 0 compares whole numbers.
		Assert.Equal(cone - MainStage.speedStage * 2, Road("MovingCone").transform.position.y, 0);
		Assert.Equal(parked - MainStage.speedStage / 1.5f, Road("ParkedCar").transform.position.y, 0);
	}
}

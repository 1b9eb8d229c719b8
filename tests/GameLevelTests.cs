// The GameLevel core's jobs (J9-J15, J28, J32, J33) through the level as the example builds it and
// typed input, and the rules they rest on: parking needs both hits and a stop, the final park
// unlocks the next level once, a failed level pays a tenth, a purchase pays only when billing does.
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class GameLevelTests
	{
		/// <summary>Two seconds of gas and one of brake: the car stops 17 m on, in the next spot (18 m apart).</summary>
		const string Gas = "hold GasButton 2", Brake = "hold BrakeButton 1";

		[Fact]
		public void TheLevelStartsAsTheSettingsSayAndTheCarGoesAfterItsStartTimer()
		{
			MainCarScript mcs = Level(seconds: 2);
			// The two-second start timer keeps the game paused: a second of gas leaves the car at
			// the origin, and only gas after the timer moves it.
			Do("hold GasButton 1");
			Assert.Equal(Vector3.zero, mcs.TempCar.transform.position);
			Assert.True(Saves.Pause);
			Do("wait 1", "hold GasButton 1");
			Assert.True(mcs.TempCar.transform.position.z > 2);
			// The level number is padded to two digits, and the star counter shows 0 of the
			// level's 2 stars.
			Assert.Equal("01", Label("LevelLabel"));
			Assert.Equal("0", Label("MoneyLabel"));
			Assert.Equal("0/2", Label("CollectedStarsLabel"));
			Assert.False(Obj("HealthBar").activeSelf);
			Assert.True(Printed("Analytics event: Levels / 1_1 / Start = 0"));

			// Level 5 of area 3 starts on foot: the walker and its joystick are on, and the gas
			// pedal's collider is off.
			mcs = Level(5, area: 3);
			Assert.True(mcs.OnFoot);
			Assert.True(Obj("LevelObjects(Clone)").activeSelf);
			Assert.True(Obj("CharacterPrefab(Clone)").activeSelf);
			Assert.True(Obj("Single Joystick").GetComponent<Joystick>().enabled);
			Assert.False(Obj("GasButton").GetComponent<BoxCollider>().enabled);
			Assert.Equal("05", Label("LevelLabel"));
			NoErrors();
		}

		[Fact]
		public void PedalsWheelGearAndCameraButtonsDriveAndTurnTheView()
		{
			MainCarScript mcs = Level();
			// The inner pivot of the camera rig is where the checks below read the view's tilt (x)
			// and orbit (y).
			Transform car = mcs.TempCar.transform, pivot = Obj("Car").transform.Find("Car Camera Rig1/Pivot/Pivot");
			Do(Gas);
			// Two seconds of gas cover 10 to 14 m.
			Assert.InRange(car.position.z, 10, 14);
			// Dragging the wheel from its top moves the car off the centre line to x above 0.5.
			Do("drag SteeringWheel 100 -160 1");
			Assert.True(car.position.x > 0.5f);
			// Each grab starts from the rim's top: the same drag turns the same way again.
			float heading = car.eulerAngles.y;
			Do("drag SteeringWheel 100 -160 1");
			Assert.True(Mathf.DeltaAngle(heading, car.eulerAngles.y) > 5);
			// A grab at the rim's side, held still, turns the wheel not at all.
			Host.PointerDown(Host.ScreenPointOf(Obj("SteeringWheel")) + new Vector2(100, 0));
			// A grab 100 px right of the wheel's centre, held still for 0.3 s, leaves the wheel's
			// z angle at 0.
			Host.Run(0.3f);
			Assert.Equal(0f, Obj("steeringwheelbg").transform.localEulerAngles.z);
			Host.PointerUp();
			Do(Brake);
			// A second of brake brings the car fully to rest.
			Assert.Equal(0f, car.GetComponent<Rigidbody>().velocity.magnitude);
			// One GearBox click switches to mode 2, shown by the gearboxBack sprite; gas in that
			// mode backs the car up.
			Do("click GearBox");
			Assert.Equal(2, car.GetComponent<CarController>().GearMode);
			Assert.Equal("gearboxBack", Obj("GearBoxbg").GetComponent<UISprite>().spriteName);
			float z = car.position.z;
			// In mode 2, a second of gas moves the car more than 2 m back, and a second click
			// returns to mode 1.
			Do("hold GasButton 1", Brake, "click GearBox");
			Assert.True(car.position.z < z - 2);
			Assert.Equal(1, car.GetComponent<CarController>().GearMode);
			Do("click CamTop", "wait 1");
			// The top view tilts the pivot down to 53 to 56 degrees; the car camera button puts it
			// back to 344 to 350, that is 10 to 16 degrees up.
			Assert.InRange(pivot.localEulerAngles.x, 53, 56);
			Do("click CarCam_btn", "wait 3");
			Assert.InRange(pivot.localEulerAngles.x, 344, 350);
			// The top view's button again goes back too, and the orbit comes back with it.
			Do("click CamTop", "wait 1", "click CamTop", "wait 3");
			Assert.InRange(pivot.localEulerAngles.x, 344, 350);
			float yaw = pivot.eulerAngles.y;
			// A drag over the HUD's time label orbits the view by more than 30 degrees.
			Do("drag TimeLabel 150 0 1");
			Assert.True(Mathf.Abs(Mathf.DeltaAngle(yaw, pivot.eulerAngles.y)) > 30);
			NoErrors();
		}

		[Fact]
		public void EachParkCountsDownAndTheFinalParkFinishesTheLevelWithItsTally()
		{
			MainCarScript mcs = Level();
			// A second after the stop in spot 1, the park countdown shows 2; 2.5 s more completes
			// the park.
			Do(Gas, Brake, "wait 1");
			Assert.Equal("2", Label("TimeLabel"));
			Do("wait 2.5");
			Assert.Equal(1, mcs.TimesParked);
			// Each park hides its own spot and shows the next one.
			Assert.False(Obj("parking_spot_1_1").activeSelf);
			Assert.True(Obj("parking_spot_1_2").activeSelf);
			// The second park is this level's last: the level completes, and area 1 unlocks level
			// 2.
			Do(Gas, Brake, "wait 3.5");
			Assert.True(Saves.level_comp);
			Assert.Equal(2, Saves.Area_1_LevelsUnlocked);
			Assert.True(Printed("Analytics event: Levels / 1_1 / Completed = 20"));
			Do("wait 5");
			Assert.True(Obj("NGUI_LevelFinishedScreen").activeSelf);
			// The tally is the star's 100 points plus 10% for 1 of 2 stars, 100 + 10 = 110, which
			// is paid out and stored as the level's score.
			Assert.Equal("100", Label("SC_GameScore"));
			Assert.Equal("1/2 +10%", Label("SC_Star"));
			Assert.Equal("110", Label("SC_Total"));
			Assert.Equal(110, Saves.Money);
			Assert.Equal(110, Saves.Area_1_Level_1_Score);
			// Next loads level 2 and logs its start.
			Do("click next_btn", "wait 1");
			Assert.Equal(2, Saves.current_lvl);
			Assert.True(Printed("Analytics event: Levels / 1_2 / Start = 0"));
			NoErrors();
		}

		[Fact]
		public void ParkingNeedsBothHitsAndAStop()
		{
			MainCarScript mcs = Level();
			// After 1.8 s of gas and the brake, the car doesn't count as parked: no countdown
			// shows, and after 4 s there is still no park.
			Do("hold GasButton 1.8", Brake, "wait 4");
			Assert.Equal(0, mcs.TimesParked);
			Assert.Equal("", Label("TimeLabel"));
			// Another 0.6 s of gas lets it roll into place; the countdown then shows 3, and 3 s
			// later the park counts.
			Do("hold GasButton 0.6", "wait 1.5");
			Assert.Equal("3", Label("TimeLabel"));
			Do("wait 3");
			Assert.Equal(1, mcs.TimesParked);
			NoErrors();
		}

		[Fact]
		public void TheFinalParkUnlocksTheNextLevelOnceKeepsTheBestScoreAndLevel25OpensTheNextArea()
		{
			Level();
			// The stored best of 500 beats this run's 110, so it stays at 500.
			Saves.Area_1_Level_1_Score = 500;
			// The 8.5 s wait covers the finish screen before replay; replay logs a second start.
			Do(Gas, Brake, "wait 3.5", Gas, Brake, "wait 8.5", "click replay_btn", "wait 5");
			Assert.Equal(2, Count("Levels / 1_1 / Start"));
			Assert.Equal(500, Saves.Area_1_Level_1_Score);
			// Finishing level 1 again leaves area 1 at 2 unlocked levels, so the unlock happens
			// only once.
			Do(Gas, Brake, "wait 3.5", Gas, Brake, "wait 3.5");
			Assert.True(Saves.level_comp);
			Assert.Equal(2, Saves.Area_1_LevelsUnlocked);

			// Level 25 starts on foot: the walker gets into the car, which is put on the start spot.
			MainCarScript mcs = Level(25);
			// Placing the walker 1.6 m beside the car puts it close enough for the exit button to
			// get in.
			Obj("CharacterPrefab(Clone)").transform.position = mcs.PlayerCar.transform.position + new Vector3(1.6f, 1, 0);
			Do("wait 0.2", "click EE_btn", "wait 1");
			// The car goes back to the origin so that the Gas and Brake steps match the 18 m
			// spacing of the spots.
			mcs.TempCar.transform.position = Vector3.zero;
			// Level 25 needs three parks; completing it opens area 2 at one level.
			Do("wait 0.2", Gas, Brake, "wait 3.5", Gas, Brake, "wait 3.5", Gas, Brake, "wait 3.5");
			Assert.True(Saves.level_comp);
			Assert.Equal(1, Saves.Area_2_LevelsUnlocked);
			NoErrors();
		}

		[Fact]
		public void ACrashFailsTheLevelForATenthAndSkipsFollowTheirOwnedCount()
		{
			MainCarScript mcs = Level();
			// Six seconds of gas reach the wall, and the crash fails the level with no park
			// counted.
			Do("hold GasButton 6", "wait 1.5");
			Assert.True(Saves.level_failed);
			Assert.Equal(0, mcs.TimesParked);
			Assert.True(Printed("Analytics event: Levels / 1_1 / Failed = 0"));
			Do("wait 5");
			Assert.True(Obj("NGUI_LevelFailedScreen").activeSelf);
			// A fail keeps a tenth of the tally: the -90% leaves 11 of 110, which is paid out.
			Assert.Equal("-90%", Label("SC_Crash"));
			Assert.Equal("11", Label("SC_Total"));
			Assert.Equal(11, Saves.Money);
			// With no flashback owned, the prompt says so, and Yes asks billing for pack_7; with
			// no skip owned, Yes asks for pack_8; both come back unpaid, so nothing is granted.
			Do("click FlashBack_btn");
			Assert.Equal("You do not have a flashback", Label("Label1"));
			Do("click AYS_Yes", "click AYS_No", "click Skip_btn");
			Assert.Equal("You cannot skip the level", Label("Label1"));
			Do("click AYS_Yes");
			Assert.True(Printed("purchase of pack_7 asked, answered unpaid"));
			Assert.True(Printed("purchase of pack_8 asked, answered unpaid"));
			Assert.Equal(0, Saves.Bought_SkipLevel);
			// With one skip owned, Yes spends it, loads level 2 and unlocks it.
			Saves.Bought_SkipLevel = 1;
			Do("click AYS_No", "click Skip_btn");
			Assert.Equal("You can skip 1 more time.", Label("Label2"));
			Do("click AYS_Yes", "wait 1");
			Assert.Equal(2, Saves.current_lvl);
			Assert.Equal(0, Saves.Bought_SkipLevel);
			Assert.Equal(2, Saves.Area_1_LevelsUnlocked);
			NoErrors();
		}

		[Fact]
		public void AnOwnedFlashbackWindsTheCarBackAlongItsWayAndDrivesOn()
		{
			MainCarScript mcs = Level();
			Saves.Bought_FlashBack = 1;
			Transform car = mcs.TempCar.transform;
			Do("hold GasButton 2");
			// The way is recorded every quarter second, not only in every fourth frame.
			Assert.True(mcs.TempCar.GetComponent<FlashBackScript>().FlashBackPositionList.FindAll(p => p.z > 0.1f).Count >= 6);
			// Past the first coin it stands in the first spot for a while, then drives on into the wall.
			Do("hold BrakeButton 1", "wait 3", "hold GasButton 6", "wait 6.5", "click FlashBack_btn");
			// The prompt counts the owned flashback before it is spent.
			Assert.Equal("You have 1 flashback left.", Label("Label2"));
			// Using it hides the failed screen, spends the flashback and grays the camera while
			// the car is wound back.
			Do("click AYS_Yes", "wait 0.5");
			Assert.False(Obj("NGUI_LevelFailedScreen").activeSelf);
			Assert.Equal(0, Saves.Bought_FlashBack);
			Assert.True(Camera.main.GetComponent<GrayscaleEffect>().enabled);
			float z = car.position.z;
			// Dragging the slider left winds the car back more than 20 m along its recorded way.
			Do("drag NGUISlider -100 0 1", "wait 0.2");
			Assert.True(car.position.z < z - 20);
			// Wound back to before the coin, the score is the one the car had there.
			Do("drag NGUISlider -150 0 1", "wait 0.2");
			Assert.True(car.position.z < 5);
			Assert.Equal(0, Saves.current_score);
			// SelectFlashBack resumes play: unpaused, with the gray effect off, and gas then
			// drives the car on.
			Do("click SelectFlashBack", "wait 0.5");
			Assert.False(Saves.Pause);
			Assert.False(Camera.main.GetComponent<GrayscaleEffect>().enabled);
			z = car.position.z;
			Do("hold GasButton 1");
			Assert.True(car.position.z > z + 2);
			NoErrors();
		}

		[Fact]
		public void StarsAddToTheScore()
		{
			Level();
			// Two seconds of gas reach the first star, worth 100 points.
			Do(Gas);
			Assert.Equal(100, Saves.current_score);
			Assert.Equal(1, Saves.StarsCollected);
			Assert.Equal("1/2", Label("CollectedStarsLabel"));
			NoErrors();
		}

		[Fact]
		public void PauseStopsTheGameAndItsButtonsResumeSellLoseCopsAndLeave()
		{
			MainCarScript mcs = Level();
			Do("click Pause_btn");
			Assert.True(Saves.Pause);
			Assert.True(Obj("NGUI_PauseScreen").activeSelf);
			Do("click Resume_btn");
			Assert.False(Saves.Pause);
			Do("key escape");
			Assert.True(Obj("NGUI_PauseScreen").activeSelf);
			// The first press with no lose-cops owned does nothing; once one is owned, a press
			// clears the alarm and spends it to 0.
			Do("click LoseCops_Btn");
			PlayerPrefs.SetInt("IAP_LoseCops", 1);
			mcs.AlarmActive = true;
			Do("click LoseCops_Btn");
			Assert.False(mcs.AlarmActive);
			Assert.Equal(0, PlayerPrefs.GetInt("IAP_LoseCops"));
			Do("click OpenShop_btn");
			Assert.True(Obj("NGUI_Shop").activeSelf);
			// Back and then escape close the shop but leave the game paused; the next escape
			// resumes.
			Do("click BackButton", "key escape");
			Assert.False(Obj("NGUI_Shop").activeSelf);
			Assert.True(Saves.Pause);
			Do("key escape");
			Assert.False(Saves.Pause);
			// Replay from the pause screen restarts the level, which logs a second start.
			Do("click Pause_btn", "click replay_btn", "wait 5");
			Assert.Equal(2, Count("Levels / 1_1 / Start"));
			Do("click Pause_btn", "click customize_btn", "wait 2");
			Assert.Equal("CustomizeMenu", Application.loadedLevelName);
			// Each scene change leaves the level, so Level() rebuilds it before the next button is
			// tried.
			Level();
			Do("click Pause_btn", "click select_btn", "wait 2");
			Assert.Equal("level_selection", Application.loadedLevelName);
			Level();
			Do("click Pause_btn", "click Quit_btn");
			Assert.True(Host.QuitRequested);
			NoErrors();
		}

		[Fact]
		public void TheShopOpensFromTheHudAndUnpaidPurchasesChangeNothing()
		{
			MainCarScript mcs = Level();
			// Opening the shop while moving pauses the game and keeps the car's velocity in
			// Saves.CarVel.
			Do("hold GasButton 1", "click ShopHud_btn");
			Vector3 velocity = Saves.CarVel;
			Assert.True(Saves.Pause);
			Assert.True(Obj("NGUI_Shop").activeSelf);
			string[] items = { "Shop_BuyMoneyPack_1", "Shop_BuyMoneyPack_2", "Shop_BuyMoneyPack_3", "Shop_BuyMoneyPack_4", "Shop_BuySpins", "Shop_BuyInstantUnlock", "Shop_BuyLoseCops", "Shop_BuyNoAds" };
			// Each of the eight items asks billing and is answered unpaid, so money, counts and
			// the ads state stay as they were.
			foreach (string item in items) Do("click " + item);
			Assert.Equal(8, Count("answered unpaid"));
			Assert.Equal(0, Saves.Money);
			Assert.Equal("0", Label("Item5Ammount"));
			Assert.Equal("0", Label("Item1Ammount"));
			Assert.Equal("Ads Enabled", Label("Item4Ammount"));
			Do("key escape");
			Assert.False(Obj("NGUI_Shop").activeSelf);
			Assert.False(Saves.Pause);
			// Closing the shop gives the car back its kept velocity, within 0.2 below it.
			Assert.True(velocity.z > 5);
			Assert.InRange(mcs.TempCar.GetComponent<Rigidbody>().velocity.z, velocity.z - 0.2f, velocity.z);
			// The shop's Resume button closes it as well.
			Do("click ShopHud_btn", "click Resume_btn");
			Assert.False(Obj("NGUI_Shop").activeSelf);
			NoErrors();
		}

		[Fact]
		public void AShopPurchaseIsCreditedOnlyWhenBillingPays()
		{
			Level();
			Do("click ShopHud_btn", "click Shop_BuyMoneyPack_1");
			Assert.Equal(0, Saves.Money);
			// With billing answering paid, the next purchases are credited.
			Unibiller.Paid = true;
			Do("click Shop_BuyMoneyPack_1", "click Shop_BuyLoseCops");
			// Money pack 1 adds 100000, shown as 100.000, and a lose-cops purchase raises its
			// count to 1.
			Assert.Equal(100000, Saves.Money);
			Assert.Equal("100.000", Label("Item5Ammount"));
			Assert.Equal("1", Label("Item1Ammount"));
			Do("click Shop_BuyNoAds");
			Assert.Equal(1, PlayerPrefs.GetInt("DisableAds"));
			NoErrors();
		}

		[Fact]
		public void TheLimitedOfferCountsDownToItsSaleTimeAndHides()
		{
			// The sale ends 2 s of wall-clock time after setup, and the start timer is only 0.2 s.
			Level(before: () => PlayerPrefs.SetInt("saletime", sale.GetUnixTime() + 2), seconds: 0.2f);
			Assert.True(Obj("NGUI_LimitedOffer").activeSelf);
			// Depending on the time already passed, the label shows 1 or 2 seconds left.
			Assert.Matches("^00:0[12]$", Label("SaleTime"));
			// The sale time is Unix wall-clock time, so the wait has to be real time and not game
			// time.
			System.Threading.Thread.Sleep(3000);
			Do("wait 0.1");
			Assert.False(Obj("NGUI_LimitedOffer").activeSelf);
			// The expired offer deletes its sale time key.
			Assert.False(PlayerPrefs.HasKey("saletime"));
			NoErrors();
		}

		/// <summary>The taxi mission, its payout reached as driving there does.</summary>
		static void Taxi(MainCarScript mcs)
		{
			// Mission 3 is accepted while driving; the car is then put on the mission's finish
			// marker, and the 1.2 s wait lets the payout happen.
			Do("click Missions_btn", "click AcceptMission_3", "wait 0.1", "click Resume_btn_MF");
			mcs.TempCar.transform.position = mcs.MissionsParticleList[mcs.MissionFinish].transform.position;
			Do("wait 1.2");
		}

		[Fact]
		public void AFinishedMissionShowsAnInterstitialAndTheRemoveAdsMenuWhileAdsAreOn()
		{
			MainCarScript mcs = Level();
			// Preloads already logged at level start form the baseline.
			int preloads = Count("AppLovin: preload interstitial");
			Taxi(mcs);
			Assert.Equal("Reward: 2.500", Label("REWARD"));
			// One interstitial is shown, one more is preloaded, and the last preload comes after
			// the show.
			Assert.Equal(1, Count("AppLovin: show interstitial"));
			Assert.Equal(preloads + 1, Count("AppLovin: preload interstitial"));
			Assert.True(Host.Output.FindLastIndex(l => l.Contains("preload interstitial")) > Host.Output.FindIndex(l => l.Contains("show interstitial")));
			Do("click Resume_btn_MFfin");
			// The remove-ads menu pauses the game; its buy button asks billing for pack_8, and the
			// answer, though unpaid, closes the menu and resumes.
			Assert.True(Obj("BuyAdsAwayMenu").activeSelf);
			Assert.True(Saves.Pause);
			Do("click BuyAdsAway_btn");
			Assert.True(Printed("purchase of pack_8 asked, answered unpaid"));
			Assert.False(Obj("BuyAdsAwayMenu").activeSelf);
			Assert.False(Saves.Pause);
			// With ads off, a second finished mission shows neither the menu nor another
			// interstitial.
			PlayerPrefs.SetInt("DisableAds", 1);
			Taxi(mcs);
			Do("click Resume_btn_MFfin");
			Assert.False(Obj("BuyAdsAwayMenu").activeSelf);
			Assert.Equal(1, Count("AppLovin: show interstitial"));
			NoErrors();
		}
	}
}

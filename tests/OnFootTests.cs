// The on-foot jobs of GameLevel (J16-J20, J27) through the level as the example builds it and typed
// input, and the rules they rest on: missions check walking or driving, a weapon is bought only
// with the money for it, picklock presses count right and wrong (three wrong set off the alarm),
// the casino's spins count down, pay the lit piece and grow by one a new day.
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class OnFootTests
	{
		/// <summary>
		/// The spawned walker's clone; it compares equal to null once the walker gets back in a
		/// car.
		/// </summary>
		static GameObject Walker { get { return Obj("CharacterPrefab(Clone)"); } }
		/// <summary>
		/// The mission marker at the current finish index.
		/// </summary>
		static GameObject PayOut(MainCarScript mcs) { return mcs.MissionsParticleList[mcs.MissionFinish]; }
		/// <summary>
		/// A picklock button counts as lit when its texture is named Active.
		/// </summary>
		static bool Lit(string name) { return Obj(name).GetComponent<UITexture>().mainTexture.name == "Active"; }
		/// <summary>Waits for the picklock to light a button, then presses it (or the other one).</summary>
		static void Press(bool right)
		{
			// Waits up to 30 x 0.1 s for a lit button, then clicks left when the left one's lit
			// state equals right: with left lit, a right press clicks left and a wrong press
			// clicks right.
			for (int i = 0; i < 30 && !Lit("leftbtn_bg") && !Lit("rightbtn_bg"); i++) Do("wait 0.1");
			Do(Lit("leftbtn_bg") == right ? "click left_btn" : "click right_btn");
		}

		[Fact]
		public void TheExitButtonSpawnsTheWalkerTheJoystickWalksAndTurnsItAndNearTheCarItDrivesAgain()
		{
			MainCarScript mcs = Level();
			GameObject car = mcs.TempCar;
			// The walker appears at (-2, 1, 0), beside the car at the origin, and the gas pedal
			// stops taking clicks.
			Do("click EE_btn");
			Assert.True(mcs.OnFoot);
			Assert.Equal(new Vector3(-2, 1, 0), Walker.transform.position);
			Assert.False(Obj("GasButton").GetComponent<BoxCollider>().enabled);
			// Two seconds of joystick up walk it 3 to 4.5 m along z.
			Do("drag Single Joystick 0 60 2");
			Assert.InRange(Walker.transform.position.z, 3, 4.5f);
			// Back at its spawn spot 2 m from the car, the button doesn't get the walker in.
			Do("drag Single Joystick 0 -60 2", "click EE_btn");
			Assert.True(mcs.OnFoot);
			// 1.78 s of joystick right turns the model to face +x, and a short walk closes to x
			// between -1.5 and -1.1, near enough to get in.
			Do("drag Single Joystick 50 0 1.78");
			Assert.InRange(Obj("Kenzo").transform.eulerAngles.y, 88, 92);
			Do("drag Single Joystick 0 50 0.5");
			Assert.InRange(Walker.transform.position.x, -1.5f, -1.1f);
			Do("click EE_btn");
			Assert.False(mcs.OnFoot);
			// Getting in removes the walker and returns control to the same car, which drives
			// again.
			Assert.True(Walker == null);
			Assert.Same(car, mcs.TempCar);
			Do("hold GasButton 1");
			Assert.True(car.transform.position.z > 2);
			NoErrors();
		}

		[Fact]
		public void TheMissionsMenuTakesWalkingMissionsOnFootAndThePackageIsCarriedToItsPayOut()
		{
			MainCarScript mcs = Level();
			Do("click Missions_btn");
			Assert.True(Saves.Pause);
			// Missions 1, 2 and 4 need walking, and mission 3 needs driving; a refusal leaves the
			// mission untaken.
			foreach (string n in new[] { "1", "2", "4" })
			{
				Do("click AcceptMission_" + n);
				Assert.StartsWith("You need to be walking", Label("Info"));
				Do("click Resume_btn");
			}
			Do("click CloseMissions_btn", "click EE_btn", "click Missions_btn", "click AcceptMission_3");
			Assert.StartsWith("You need to be driving", Label("Info"));
			Assert.False(mcs.MissionTaken);
			// Accepting mission 1 closes the menu, and no pay-out marker shows until the package
			// is held.
			Do("click Resume_btn", "click AcceptMission_1", "wait 0.1");
			Assert.False(Obj("GetMissionsMenu").activeSelf);
			Assert.Equal("New mission! Go towards the package indicator to reach the package!", Label("InfoLabel"));
			Assert.DoesNotContain(mcs.MissionsParticleList, spot => spot.activeSelf);
			// The missions menu won't reopen while a mission is taken.
			Do("click Resume_btn_MF", "click Missions_btn");
			Assert.False(Obj("GetMissionsMenu").activeSelf);
			GameObject package = mcs.MissionPackage;
			// Stepping onto the package picks it up and removes it.
			Put(Walker, package.transform.position + Vector3.up * 0.5f);
			Assert.True(package == null);
			Assert.True(mcs.HasPackage);
			Assert.NotEqual("StartMission_3", PayOut(mcs).name);
			Do("click Resume_btn_MF");
			Put(Walker, PayOut(mcs).transform.position + Vector3.up);
			Do("wait 1");
			// Delivery pays 2500, shown grouped as 2.500, and clears the mission.
			Assert.Equal(2500, Saves.Money);
			Assert.Equal("Reward: 2.500", Label("REWARD"));
			Assert.False(mcs.MissionTaken);
			NoErrors();
		}

		[Fact]
		public void TheTaxiPassengerAndTheStolenCarAreDeliveredForPay()
		{
			MainCarScript mcs = Level();
			GameObject own = mcs.TempCar;
			Do("click Missions_btn", "click AcceptMission_3", "wait 0.1", "click Resume_btn_MF");
			// The taxi mission pays at the StartMission_3 marker.
			Assert.Equal("StartMission_3", PayOut(mcs).name);
			Put(own, PayOut(mcs).transform.position);
			Do("wait 1");
			Assert.Equal(2500, Saves.Money);
			// The ads menu is closed and the walker gets out before the next mission.
			Do("click Resume_btn_MFfin", "click CloseAdsAway_btn", "click EE_btn", "click Missions_btn");
			// This draw gives car 4, whose doors keep their glass in slot 1 as everywhere else.
			UnityEngine.Random.InitState(7);
			Do("click AcceptMission_2", "wait 0.1");
			Assert.Equal("New mission! Go towards the car indicator to find the car!", Label("InfoLabel"));
			GameObject stolen = mcs.MissionCar;
			CarUserControl user = stolen.GetComponent<CarUserControl>();
			Assert.Equal("Car_4(Clone)", stolen.name);
			Assert.Equal("Glass_" + user.SelectedGlass, user.Door1.GetComponent<MeshRenderer>().materials[1].name);
			Do("click Resume_btn_MF");
			// Getting into the stolen car makes it the driven car.
			Put(Walker, stolen.transform.position + new Vector3(-1.6f, 1, 0));
			Do("click EE_btn", "click Resume_btn_MF");
			Assert.Same(stolen, mcs.TempCar);
			GameObject payOut = PayOut(mcs);
			// The car is left 8 m from the pay-out; its reward is 750 times its CarID, so an ID of
			// 4 would pay 3000.
			Put(stolen, payOut.transform.position + new Vector3(8, 0, 0));
			Vector3 left = stolen.transform.position;
			int reward = 750 * stolen.GetComponent<CarUserControl>().CarID;
			Do("click EE_btn");
			// The walker reaching the pay-out gets paid; the stolen car is removed, and the
			// player's car is put where the stolen one was left.
			Put(Walker, payOut.transform.position + Vector3.up);
			Do("wait 1");
			Assert.Equal(2500 + reward, Saves.Money);
			Assert.True(stolen == null);
			Assert.Equal(left, mcs.PlayerCar.transform.position);
			NoErrors();
		}

		[Fact]
		public void TheGangsterMissionArmsTheWalkerWhoBuysASwitchesAndShootsEveryGangsterForPay()
		{
			MainCarScript mcs = Level();
			Do("click EE_btn", "click Missions_btn");
			// This draw gives Warehouse_1, the one by the garage store spot; the walker shoots its gangsters from the south.
			UnityEngine.Random.InitState(14);
			Do("click AcceptMission_4", "wait 0.1", "click Resume_btn_MF");
			Assert.Equal("Warehouse_1", mcs.CurrentGangsterMission.name);
			// The mission turns on the fire button and places two gangsters.
			Assert.True(Obj("FireButton").activeSelf);
			Assert.Equal(2, GameObject.FindGameObjectsWithTag("EnemyGangster").Length);
			PlayerShooting shooting = Walker.GetComponent<PlayerShooting>();
			// The walker is placed 5 m west and 2 m north of the warehouse.
			Put(Walker, mcs.CurrentGangsterMission.transform.position + new Vector3(-5, 1, 2));
			// Weapon 3 isn't owned, so its buy button asks to buy it for 10.000.
			Do("click Weapon_3_Btn", "click BuyWeapon_btn");
			Assert.Equal("You do not own this weapon, do you want to buy it for $10.000?", Label("Info"));
			Assert.True(Obj("TextPopUp").activeSelf);
			// With 12000, buying takes 10000, leaves 2000, stores the flag and equips weapon 3 in
			// place of weapon 1.
			Saves.AddMoney(12000);
			Do("click BuyWeapon_btn", "click Weapon_3_Btn");
			Assert.False(Obj("TextPopUp").activeSelf);
			Assert.Equal(2000, Saves.Money);
			Assert.Equal(1, PlayerPrefs.GetInt("BoughtWeapon_3"));
			Assert.True(shooting.Weapon_3.activeSelf);
			Assert.False(shooting.Weapon_1.activeSelf);
			// Each round picks a target if none is held, or else fires, 0.6 s apart, for at most
			// 20 rounds or until the mission ends.
			for (int i = 0; i < 20 && mcs.MissionTaken; i++)
				Do(shooting.CurrentTarget == null ? "click SwitchTargetButton" : "click FireButton", "wait 0.6");
			// The mission pays 5000 on top of the 2000, and the fire button goes away.
			Assert.Equal(7000, Saves.Money);
			Assert.Equal("Reward: 5.000", Label("REWARD"));
			Assert.False(Obj("FireButton").activeSelf);
			for (int m = 0; m < 2; m++)
			{
				Do("wait " + 3 * m, "click Missions_btn", "click AcceptMission_4", "wait 0.1", "click Resume_btn_MF");
				Put(Walker, mcs.CurrentGangsterMission.transform.position + new Vector3(-5, 1, 2));
				for (int i = 0; i < 20 && mcs.MissionTaken; i++)
					Do(shooting.CurrentTarget == null ? "click SwitchTargetButton" : "click FireButton", "wait 0.6");
				// Each repeat pays another 5000: 12000, then 17000.
				Assert.Equal(7000 + 5000 * (m + 1), Saves.Money);
			}
			NoErrors();
		}

		[Fact]
		public void GangsterShotsLowerTheWalkersHealthUntilTheMissionFails()
		{
			MainCarScript mcs = Level();
			Do("click EE_btn", "click Missions_btn", "click AcceptMission_4", "wait 0.1", "click Resume_btn_MF");
			PlayerShooting shooting = Walker.GetComponent<PlayerShooting>();
			// This spot is close enough for the gangsters to hit the walker.
			Put(Walker, mcs.CurrentGangsterMission.transform.position + new Vector3(0, 1, 2));
			// Waits up to 10 s for the health to drop below its full 30, and the label follows.
			for (int i = 0; i < 10 && shooting.Health == 30; i++) Do("wait 1");
			Assert.InRange(shooting.Health, 1, 29);
			Assert.Equal(shooting.Health.ToString(), Label("HealthLabel"));
			// Once the health runs out, the mission fails: health resets to 30, the gangsters are
			// removed, the walker is moved to (40, 1, -10), and nothing is paid.
			for (int i = 0; i < 60 && mcs.MissionTaken; i++) Do("wait 1");
			Assert.Equal("Mission failed!", Label("FinishTitle"));
			Assert.Equal("30", Label("HealthLabel"));
			Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyGangster"));
			Assert.Equal(new Vector3(40, 1, -10), Walker.transform.position);
			Assert.Equal(0, Saves.Money);
			NoErrors();
		}

		[Fact]
		public void RightPressesPicklockALockedCarAndThreeWrongOnesSetOffTheAlarmThatEndsInJail()
		{
			MainCarScript mcs = Level(5);
			// Next to this locked car, the exit button starts the picklock instead of getting in.
			Put(Walker, new Vector3(-53.4f, 1, 60));
			Do("click EE_btn");
			Assert.True(mcs.Picklocking);
			Assert.True(Obj("NGUI_PickLockScreen").activeSelf);
			// Two wrong presses leave the left lock at 100.
			Press(false);
			Press(false);
			Assert.Equal(100, Obj("LeftLock").transform.localPosition.y);
			// Three right presses move the locks to 10 and -10, and a fourth opens the car with no
			// alarm.
			Press(true);
			Press(true);
			Press(true);
			Assert.Equal(10, Obj("LeftLock").transform.localPosition.y);
			Assert.Equal(-10, Obj("RightLock").transform.localPosition.y);
			Press(true);
			Assert.False(mcs.Picklocking);
			Assert.False(Obj("NGUI_PickLockScreen").activeSelf);
			Assert.False(mcs.AlarmActive);
			// Getting in drives car 3.
			Do("click EE_btn");
			Assert.Equal("Car_3(Clone)", mcs.TempCar.name);

			Do("click EE_btn");
			Put(Walker, new Vector3(-53.4f, 1, 75));
			Do("click EE_btn");
			// At the second car, two wrong presses don't yet set off the alarm; the third one
			// does.
			Press(false);
			Press(false);
			Assert.False(mcs.AlarmActive);
			Press(false);
			Assert.True(mcs.AlarmActive);
			Do("wait 1");
			// The alarm timer starts at 05:00.
			Assert.Equal("05:00", Label("ScoreLabel"));
			score_counter counter = Obj("ScoreCounterScript").GetComponent<score_counter>();
			// Setting the counter to 0:01 lets the alarm run out, which ends in jail and closes
			// the picklock.
			counter.Minutes = 0;
			counter.Seconds = 1;
			Do("wait 2.5");
			Assert.True(mcs.InJail);
			Assert.False(mcs.Picklocking);
			Assert.False(Obj("NGUI_PickLockScreen").activeSelf);
			// The jail timer starts at 3:00, or just under after the wait.
			Assert.Matches(@"^0(3:00|2:5\d)$", Label("ScoreLabel"));
			Assert.True(Obj("NGUI_JailScreen").activeSelf);
			// Bail-out needs a rewarded video; with none available, the walker stays in jail.
			Do("click BailOut_btn");
			Assert.True(Printed("Supersonic: no rewarded video is available"));
			Assert.True(mcs.InJail);
			// When the jail timer runs out, the walker is released at (60, 1, -10).
			counter.Minutes = 0;
			counter.Seconds = 1;
			Do("wait 7.5");
			Assert.Equal(new Vector3(60, 1, -10), Walker.transform.position);
			Assert.False(Obj("Car").GetComponent<MainCarScript>().InJail);
			NoErrors();
		}

		[Fact]
		public void TheCasinoWheelSpendsASpinAndPaysTheLitPieceAndANewDayAddsOne()
		{
			int today = System.DateTime.Now.DayOfYear;
			// A spin already taken today leaves the casino's count as the save has it.
			Level(5, () => PlayerPrefs.SetInt("LastDayOfSpin", today));
			// Five seconds of walking north reach the casino, which opens paused with 2 spins.
			Do("drag Single Joystick 0 200 5");
			Assert.True(Obj("NGUI_CasinoScreen").activeSelf);
			Assert.True(Saves.Pause);
			Assert.Equal("2", Label("SpinsLeft"));
			// A press while the wheel turns spends nothing, so two presses cost one spin.
			Do("click SpinNow_Btn", "wait 1", "click SpinNow_Btn", "wait 25");
			Assert.Equal("1", Label("SpinsLeft"));
			// Prize amounts of the ten wheel pieces in order; the lit piece n pays prizes[n - 1].
			int[] prizes = { 3000, 3000, 1500, 750, 4500, 2000, 8000, 1500, 750, 4000 };
			int lit = 0;
			for (int n = 1; n <= 10; n++) if (Obj("LightPiece_" + n).activeSelf) lit = n;
			Assert.Equal(prizes[lit - 1], Saves.Money);
			Assert.Equal("You have won " + prizes[lit - 1] + " coins!", Label("WinText"));
			Do("click ExitCasino_Btn");
			Assert.False(Obj("NGUI_CasinoScreen").activeSelf);
			Assert.False(Saves.Pause);

			// With no spins left, a press does nothing: 0 left, no win text, no money.
			Level(5, () => { PlayerPrefs.SetInt("LastDayOfSpin", today); PlayerPrefs.SetInt("CasinoSpin", 0); });
			Put(Walker, new Vector3(40, 1, 10));
			Do("click SpinNow_Btn", "wait 2");
			Assert.Equal("0", Label("SpinsLeft"));
			Assert.Equal("", Label("WinText"));
			Assert.Equal(0, Saves.Money);
			// A last spin day before today adds one spin.
			Level(5, () => { PlayerPrefs.SetInt("LastDayOfSpin", today - 1); PlayerPrefs.SetInt("CasinoSpin", 0); });
			Put(Walker, new Vector3(40, 1, 10));
			Assert.Equal("1", Label("SpinsLeft"));
			NoErrors();
		}

		[Fact]
		public void TheFirstLevelRunsTheTutorialAsItsTriggersAndButtonsFireAndClosingItStoresIt()
		{
			// With the tutorial not done, level 1 opens on the welcome message.
			MainCarScript mcs = Level(tutorialDone: false);
			TutorialScript tutorial = Obj("UI Root").GetComponent<TutorialScript>();
			Assert.Equal("Welcome to the tutorial.\n First Assignment: Package delivery.", Label("Info"));
			Do("click Resume_btn");
			Assert.Equal(2, tutorial.AtAssignment);
			Do("click Resume_btn", "click EE_btn");
			// Each trigger marker, reached on foot and followed by Resume, moves the tutorial on,
			// from 2 to 6.
			foreach (string step in new[] { "TUTORIAL_StartMission_1", "TUTORIAL_Package", "TUTORIAL_PackageDropOff", "TUTORIAL_StartMission_2" })
			{
				Put(Walker, Obj(step).transform.position + Vector3.up);
				Do("click Resume_btn");
			}
			Assert.Equal(6, tutorial.AtAssignment);
			// Driving the tutorial car to its drop-off and walking onto the drop-off reach
			// assignment 8.
			Put(Walker, tutorial.TutorialCar.transform.position + new Vector3(1.6f, 1, 0));
			Do("click EE_btn", "click Resume_btn");
			Put(mcs.TempCar, Obj("TUTORIAL_CarDropOff").transform.position + new Vector3(6, 0, 0));
			Do("click EE_btn");
			Put(Walker, Obj("TUTORIAL_CarDropOff").transform.position + Vector3.up);
			Do("click Resume_btn");
			Assert.Equal(8, tutorial.AtAssignment);
			// The walker is put 1.6 m from the player car, near enough to get in.
			Put(Walker, mcs.PlayerCar.transform.position + new Vector3(0, 1, 1.6f));
			Do("click EE_btn");
			// The taxi start and drop-off are reached by car; mission 4's marker is then reached
			// on foot, which makes 11.
			foreach (string step in new[] { "TUTORIAL_StartMission_3", "TUTORIAL_TaxiDropOff" })
			{
				Put(mcs.TempCar, Obj(step).transform.position);
				Do("click Resume_btn");
			}
			Do("click EE_btn");
			Put(Walker, Obj("TUTORIAL_StartMission_4").transform.position + Vector3.up);
			Do("click Resume_btn");
			Assert.Equal(11, tutorial.AtAssignment);
			PlayerShooting shooting = Walker.GetComponent<PlayerShooting>();
			// Shooting the tutorial gangster reaches 12, stores TutorialFinished, and leaves
			// health full.
			Put(Walker, tutorial.TutorialGangsterPosition.transform.position + new Vector3(0, 1, 8));
			for (int i = 0; i < 30 && tutorial.AtAssignment < 12; i++)
				Do(shooting.CurrentTarget == null ? "click SwitchTargetButton" : "click FireButton", "wait 0.6");
			Assert.Equal("Tutorial\n Well done! Now you know the basics of becoming the best gangster!", Label("Info"));
			Assert.Equal(1, PlayerPrefs.GetInt("TutorialFinished"));
			Assert.Equal(30, shooting.Health);
			// Six seconds after the last Resume, the tutorial is off and its area hidden.
			Do("click Resume_btn", "wait 6");
			Assert.False(Obj("UI Root").GetComponent<TutorialScript>().TutorialIsActive);
			Assert.False(Obj("TutorialArea").activeSelf);
			// The screens tutorial (as the level starts it with that flag): next shows its screen for six seconds again.
			tutorial = Obj("UI Root").GetComponent<TutorialScript>();
			tutorial.ScreensTutorial = true;
			tutorial.StartTutorial();
			// Next after 4 s moves to screen 2, which stays for its own six seconds.
			Do("wait 4", "click NextButton", "wait 4");
			Assert.Equal(2, tutorial.AtScreen);
			NoErrors();
		}
	}
}

// The on-foot parts of "GameLevel": the walker, the joystick, missions, picklocking and jail,
// weapons and gangsters, the casino and the tutorial.
// West of the road (x < 0): the tutorial's course, the mission spots, the package spot and the
// parked locked cars; east: the casino by the walker's start and the gangster warehouses.
using UnityEngine;

namespace Example
{
	public static partial class GameLevelScene
	{
		/// <summary>The layer the walker's body is on: both shooting rays mask it out, so shots pass it and hit its PlayerRayCastCollider.</summary>
		const int BodyLayer = 13;

		static partial void OnFoot()
		{
			Transform ui = GameObject.Find("UI Root").transform;
			MainCarScript mcs = GameObject.Find("Car").GetComponent<MainCarScript>();
			// PlayerMovement finds the walking camera by the WalkCam tag; a lens under it is the main camera (the tag, the grayscale
			// effect FlashBackScript switches) while the drive camera is off.
			mcs.WalkingCamera.tag = "WalkCam";
			GameObject lens = Ui.Node(mcs.WalkingCamera.transform, "WalkingLens");
			lens.tag = "MainCamera";
			lens.AddComponent<UnityEngine.Camera>();
			lens.AddComponent<GrayscaleEffect>().enabled = false;
			Walker();
			for (int t = 2; t <= 4; t++)
				for (int v = 1; v <= 2; v++)
					Host.MakePrefab(Gangster(null, "Gangster_" + t + "_" + v, 0, 0), "Gangsters/Gangster_" + t + "_" + v);
			for (int n = 1; n <= 4; n++)
			{
				GameObject package = Ui.Node(null, "Package_" + n);
				Trigger(package, new Vector3(1.5f, 1, 1.5f));
				Host.MakePrefab(package, "Packages/Package_" + n);
			}
			Missions(ui);
			// Locked cars to picklock: PicklockingScript makes a car up to 5 the easiest, one of 11-15 harder.
			Parked(3, -55, 60).GetComponent<CarUserControl>().CarLocked = true;
			Parked(12, -55, 75).GetComponent<CarUserControl>().CarLocked = true;
			Picklock(ui, mcs);
			// The jail screen GoToJail shows; JailScript finds its bail-out button through its raycast.
			GameObject jail = Ui.Node(ui, "NGUI_JailScreen", 0, 0, -35);
			jail.AddComponent<JailScript>();
			Ui.Button(jail.transform, "BailOut_btn", 300, 150, 200, 60);
			mcs.JailScreen = jail;
			jail.SetActive(false);
			Casino(ui, mcs);
			TutorialCourse(ui.GetComponent<TutorialScript>());
		}

		/// <summary>Cars/CharacterPrefab: PlayerMovement and PlayerShooting on a body with a Rigidbody, "Kenzo" (the turning model) holding the weapons.</summary>
		static void Walker()
		{
			GameObject walker = Ui.Node(null, "CharacterPrefab");
			walker.layer = BodyLayer;
			walker.AddComponent<Rigidbody>();
			CapsuleCollider body = walker.AddComponent<CapsuleCollider>();
			body.center = new Vector3(0, -0.2f, 0);
			body.height = 1.6f;
			body.radius = 0.4f;
			// At head height, above the level's triggers (at most 1 m high) so they meet the body alone.
			Ui.Node(walker.transform, "PlayerRayCastCollider", 0, 1, 0).AddComponent<BoxCollider>().size = Vector3.one * 0.6f;
			GameObject kenzo = Ui.Node(walker.transform, "Kenzo");
			kenzo.AddComponent<Animator>();
			walker.AddComponent<PlayerMovement>().Character = kenzo;
			PlayerShooting shooting = walker.AddComponent<PlayerShooting>();
			Weapons(kenzo.transform, shooting);
			Art(shooting);
			Host.MakePrefab(walker, "Cars/CharacterPrefab");
		}

		/// <summary>An enemy gangster standing 1 m up (as the walker does), its model "Character" holding the weapons.</summary>
		static GameObject Gangster(Transform parent, string name, float x, float z)
		{
			GameObject gangster = Ui.Node(parent, name, x, 1, z);
			gangster.tag = "EnemyGangster";
			CapsuleCollider body = gangster.AddComponent<CapsuleCollider>();
			body.center = new Vector3(0, 0.5f, 0);
			body.radius = 0.4f;
			EnemyGangsterScript enemy = gangster.AddComponent<EnemyGangsterScript>();
			enemy.saves = Game.Saves;  // the tutorial's gangsters are still inactive when the scene's saves are wired
			enemy.Character = Ui.Node(gangster.transform, "Character");
			enemy.Character.AddComponent<Animator>();
			Weapons(enemy.Character.transform, enemy);
			return gangster;
		}
		static void Weapons(Transform model, MonoBehaviour owner)
		{
			for (int n = 1; n <= 3; n++)
			{
				GameObject weapon = Ui.Node(model, "Weapon_" + n);
				Ui.Node(weapon.transform, "MuzzleFlash").AddComponent<ParticleSystem>();
				owner.GetType().GetField("Weapon_" + n).SetValue(owner, weapon);
			}
		}

		/// <summary>A car of the given number standing as MainCarScript leaves the cars it spawns: no Rigidbody, its driving scripts and wheels off.</summary>
		static GameObject Parked(int id, float x, float z, Transform parent = null)
		{
			GameObject car = (GameObject)Object.Instantiate(Resources.Load("Cars/Car_" + id), new Vector3(x, 0, z), Quaternion.identity);
			car.transform.parent = parent;
			Object.DestroyImmediate(car.GetComponent<Rigidbody>());
			CityParked(car);
			return car;
		}

		/// <summary>The mission spots (start and pay-out of missions 1-3), the gangster mission's start and its warehouses, the package spot,
		/// the missions menu and its HUD button.</summary>
		static void Missions(Transform ui)
		{
			for (int i = 0; i < 12; i++)
			{
				GameObject spot = Ui.Node(null, "StartMission_" + (1 + i % 3), -40, 0, 15 * i);
				spot.tag = "MissionSpot";
				Trigger(spot, new Vector3(4, 2, 4));
			}
			// Not a mission spot: a pay-out drawn from those must be one the walker finishes missions 1 and 2 at.
			Trigger(Ui.Node(null, "StartMission_4", -55, 0, 0), new Vector3(4, 2, 4));
			Ui.Node(null, "PackageSpawnSpot", -55, 0.5f, 30).tag = "PackageSpawnSpot";
			// East of the truck's way (the garage store spot and the dealers' entries), so no trigger stands between a gangster and a shot.
			for (int i = 0; i < 12; i++)
			{
				GameObject house = Ui.Node(null, "Warehouse_" + (i + 1), 90, 0, 20 * i);
				house.tag = "StartGangsterMission";
				for (int s = -1; s <= 1; s += 2) Ui.Node(house.transform, "PossibleGangsterSpawn", 4 * s, 1, 12).tag = "PossibleGangsterSpawn";
			}

			HUD_CameraScript hud = ui.GetComponent<HUD_CameraScript>();
			hud.GetMissionsMenu = Ui.Node(ui, "GetMissionsMenu", 0, 0, -25);
			GetMissions missions = hud.GetMissionsMenu.AddComponent<GetMissions>();
			for (int n = 1; n <= 4; n++) Click(hud.GetMissionsMenu.transform, "AcceptMission_" + n, -450 + 300 * (n - 1), 100, missions, "AcceptMission_" + n, 200, 80);
			Click(hud.GetMissionsMenu.transform, "CloseMissions_btn", 0, -150, missions, "CloseMenu");
			Click(ui, "Missions_btn", -320, 300, hud, "OpenGetMissionsMenu", 100, 60);
		}

		/// <summary>The picklock screen PicklockingScript reads its presses from (found by name through its raycast), shown while picklocking.</summary>
		static void Picklock(Transform ui, MainCarScript mcs)
		{
			PicklockingScript pick = ui.GetComponent<PicklockingScript>();
			GameObject screen = Ui.Node(ui, "NGUI_PickLockScreen", 0, 0, -35);
			pick.LeftButton = Ui.Button(screen.transform, "left_btn", -300, -100, 160, 120);
			pick.RightButton = Ui.Button(screen.transform, "right_btn", 300, -100, 160, 120);
			Ui.Texture(pick.LeftButton.transform, "leftbtn_bg", 0, 0, 160, 120);
			Ui.Texture(pick.RightButton.transform, "rightbtn_bg", 0, 0, 160, 120);
			Ui.Button(screen.transform, "ExitPicklocking_btn", 0, -250, 200, 60);
			// The locks open as correct presses move the left one down and the right one up past 0.
			pick.LeftLock = Ui.Widget<UISprite>(screen.transform, "LeftLock", -100, 100, 40, 200).gameObject;
			pick.RightLock = Ui.Widget<UISprite>(screen.transform, "RightLock", 100, -100, 40, 200).gameObject;
			pick.Active = Ui.Blank("Active");
			pick.NonActive = Ui.Blank("NonActive");
			mcs.PicklockingScreen = screen;
			screen.SetActive(false);
		}

		/// <summary>The casino's door by the walker's start, and its screen: the wheel with its ten light pieces and star markers, the labels and buttons.</summary>
		static void Casino(Transform ui, MainCarScript mcs)
		{
			Trigger(Ui.Node(null, "parking_spot_CasinoEnter", 40, 0, 10), new Vector3(6, 2, 6));
			mcs.NGUI_CasinoScreen = Ui.Node(ui, "NGUI_CasinoScreen", 0, 0, -40);
			Transform s = mcs.NGUI_CasinoScreen.transform;
			WheelOfFortune wheel = Ui.Node(s, "WheelOfFortune").AddComponent<WheelOfFortune>();
			for (int n = 1; n <= 10; n++)
				Ui.Texture(wheel.transform, "LightPiece_" + n, 200 * Mathf.Sin(n * 36 * Mathf.Deg2Rad), 200 * Mathf.Cos(n * 36 * Mathf.Deg2Rad), 60, 60);
			wheel.Stars_1 = Ui.Texture(s, "Stars_1", -40, -200, 20, 20).gameObject;
			wheel.Stars_2 = Ui.Texture(s, "Stars_2", 0, -200, 20, 20).gameObject;
			wheel.Stars_3 = Ui.Texture(s, "Stars_3", 40, -200, 20, 20).gameObject;
			Art(wheel);
			Ui.Label(s, "SpinsLeft", -400, 200);
			Ui.Label(s, "WinText", 0, 280);
			Ui.Texture(Ui.Button(s, "SpinNow_Btn", 0, -270, 200, 80).transform, "SpinNow_bg", 0, 0, 200, 80);
			Ui.Button(s, "ExitCasino_Btn", 500, -280, 160, 60);
		}

		/// <summary>The tutorial's assignments: their TUTORIAL_* triggers along the west side,
		/// the car to steal and the three gangsters.</summary>
		static void TutorialCourse(TutorialScript tutorial)
		{
			tutorial.ScreensTutorial = false;
			tutorial.TutorialArea = Ui.Node(null, "TutorialArea");
			Transform area = tutorial.TutorialArea.transform;
			string[] steps = { "StartMission1", "TUTORIAL_StartMission_1", "-8", "10", "PackageObject", "TUTORIAL_Package", "-8", "20",
				"DropOff1", "TUTORIAL_PackageDropOff", "-8", "30", "StartMission2", "TUTORIAL_StartMission_2", "-8", "40",
				"DropOff2", "TUTORIAL_CarDropOff", "-8", "64", "StartMission3", "TUTORIAL_StartMission_3", "-25", "45",
				"DropOff3", "TUTORIAL_TaxiDropOff", "-25", "15", "StartMission4", "TUTORIAL_StartMission_4", "-8", "-10" };
			for (int i = 0; i < steps.Length; i += 4)
			{
				GameObject step = Ui.Node(area, steps[i + 1], float.Parse(steps[i + 2]), 0, float.Parse(steps[i + 3]));
				Trigger(step, new Vector3(4, 2, 4));
				typeof(TutorialScript).GetField(steps[i]).SetValue(tutorial, step);
			}
			tutorial.TutorialCar = Parked(2, -12, 50, area);
			tutorial.TutorialGangsterPosition = Ui.Node(area, "TutorialGangsterPosition", -8, 0, -30);
			for (int n = 1; n <= 3; n++)
				typeof(TutorialScript).GetField("Gangster" + n).SetValue(tutorial, Gangster(area, "Gangster" + n, -16 + 4 * n, -30));
			tutorial.TutorialArea.SetActive(false);
		}
	}
}

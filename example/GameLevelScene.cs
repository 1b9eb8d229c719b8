// The "GameLevel" scene: the city level. The core (car, HUD, parking, end screens, pause, shop)
// is built here; the on-foot, territory and city parts come from the other GameLevel files.
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static partial class GameLevelScene
	{
		/// <summary>The levels the level selection offers in each of its four areas (GameSettings has one list for all).</summary>
		public const int Levels = 25;
		/// <summary>Metres between a level's start and its parking spots, one after the other along +z.</summary>
		public const float SpotGap = 18f;

		public static void Build()
		{
			Core();
			OnFoot();
			Territory();
			City();
			// The level's AreaManager into every `AM` field, as Game does with the save.
			Game.Wire("AM", GameObject.Find("Car").GetComponent<AreaManager>());
		}

		static void Core()
		{
			Ui.Node(null, "City");
			Settings();
			Prefabs();
			World();
			GameObject car = Ui.Node(null, "Car");
			MainCarScript mcs = car.AddComponent<MainCarScript>();
			mcs.APzero = Ui.Blank("APzero");
			Transform pivot = Ui.Node(Ui.Node(Ui.Node(car.transform, "Car Camera Rig1").transform, "Pivot").transform, "Pivot").transform;
			// The outer pivot tilts 33 degrees, so the views HUD_CameraScript sets on the inner one (back -13, top 54.5)
			// fall at the ends of the pitch TouchCameraOrbit keeps in the world (20..88).
			pivot.parent.localEulerAngles = new Vector3(33, 0, 0);
			pivot.parent.parent.gameObject.AddComponent<AutoCam>();
			pivot.parent.parent.gameObject.AddComponent<ProtectCameraFromWallClip>();
			pivot.gameObject.AddComponent<TouchCameraOrbit>();
			mcs.DriveCamera = Camera(pivot, 0, 0, -7);
			mcs.WalkingCamera = Camera(car.transform, 0, 5, -10);
			mcs.WalkingCamera.SetActive(false);
			GameObject joystick = Ui.Node(null, "Single Joystick", 0.15f, 0.2f);
			joystick.AddComponent<GUITexture>().pixelInset = new Rect(-64, -64, 128, 128);
			joystick.GetComponent<GUITexture>().enabled = false;
			joystick.AddComponent<Joystick>().enabled = false;
			score_counter counter = Ui.Node(null, "ScoreCounterScript").AddComponent<score_counter>();
			counter.AsTime = true;
			Transform ui = Ui.Root();
			car.AddComponent<AreaManager>();
			Hud(ui);
			Screens(ui);
			Shop(ui);
			Tutorial(ui, mcs);
			Ui.Curtain(ui);
			counter.NGUIlabel = GameObject.Find("ScoreLabel");
		}

		/// <summary>The camera MainCarScript switches to ("Main Camera" both for driving and for walking, as the scripts find it by that name).</summary>
		static GameObject Camera(Transform parent, float x, float y, float z)
		{
			GameObject go = Ui.Node(parent, "Main Camera", x, y, z);
			go.tag = "MainCamera";
			go.AddComponent<UnityEngine.Camera>();
			go.AddComponent<AudioListener>();
			go.AddComponent<ArrowIndicator>();
			go.AddComponent<SmoothFollowCS>();
			go.AddComponent<GrayscaleEffect>().enabled = false;
			return go;
		}

		/// <summary>GAME_SETTINGS: every level parks two or three times in a car; every fifth level starts on foot.</summary>
		static void Settings()
		{
			GameSettings.AdditionalSet set = new GameSettings.AdditionalSet();
			set.HasLevelObjects = true;
			set.ChangeFieldOfViewSwitch = true;
			set.ChangeViewWhenGearSwitch = true;
			for (int l = 1; l <= Levels; l++)
			{
				set.TimesToPark[l - 1] = Spots(l);
				set.StartAsVehicle.Add(new GameSettings.StartingVehicle { v = new[] { l % 5 == 0 ? 4 : 1, 1, 1 } });
			}
			GameSettings settings = Ui.Node(null, "GAME_SETTINGS").AddComponent<GameSettings>();
			typeof(GameSettings).GetField("AdditionalSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(settings, set);
		}
		static int Spots(int level) { return 2 + (level - 1) % 2; }

		/// <summary>Each level's objects: a star on the way to the first spot, one aside.</summary>
		static void Prefabs()
		{
			for (int a = 1; a <= 4; a++)
				for (int l = 1; l <= Levels; l++)
				{
					GameObject objects = Ui.Node(null, "LevelObjects");
					Coin(objects.transform, 0, SpotGap / 2);
					Coin(objects.transform, 12, SpotGap);
					Host.MakePrefab(objects, "Levels/Level_" + a + "/LevelObjects_" + l);
				}
		}
		static void Coin(Transform parent, float x, float z)
		{
			GameObject coin = Ui.Node(parent, "Coin", x, 0.5f, z);
			coin.tag = "Coin";
			coin.AddComponent<SphereCollider>().isTrigger = true;
		}

		/// <summary>The parking spots of every level (start spot 0, then 1..n, each with HIT1 and HIT2), spawn points, a wall at the road's end.</summary>
		static void World()
		{
			for (int l = 1; l <= Levels; l++)
			{
				Ui.Node(null, "parking_spot_" + l + "_0");
				for (int n = 1; n <= Spots(l); n++)
				{
					GameObject spot = Ui.Node(null, "parking_spot_" + l + "_" + n, 0, 0, n * SpotGap);
					spot.tag = "ParkingSpot";
					// Tall enough that the forklift's ray under its forks starts inside it and so meets the ground, not its top.
					Trigger(spot, new Vector3(3, 8, 8));
					Trigger(Ui.Node(spot.transform, "HIT1", 0, 0, 1.5f), new Vector3(3, 2, 2));
					Trigger(Ui.Node(spot.transform, "HIT2", 0, 0, -1.5f), new Vector3(3, 2, 2));
				}
			}
			string[] spawns = { "FreeRideCarSpawnPosition", "GarageRideCarSpawnPosition", "PlayerSpawnPosition", "TutorialPlayerSpawnPosition", "JailPlayerSpawnPosition", "GarageSpawnPosition", "TruckSpawnPosition", "JailTruckSpawnPosition" };
			for (int i = 0; i < spawns.Length; i++) Ui.Node(null, spawns[i], 20 + 10 * i, 0, -10);
			for (int i = 0; i < 3; i++) Ui.Node(null, "CarSpawnSpot", -20, 0, 30 * i).tag = "CarSpawnSpot_1";
			Ui.Node(null, "Wall", 0, 0, 4 * SpotGap).AddComponent<BoxCollider>().size = new Vector3(30, 4, 1);
		}
		static void Trigger(GameObject go, Vector3 size)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = true;
		}

		/// <summary>"UI Root" with the level's scripts, the driving HUD wired to HUD_CameraScript and its labels.</summary>
		static void Hud(Transform ui)
		{
			GameObject root = ui.gameObject;
			HUD_CameraScript hud = root.AddComponent<HUD_CameraScript>();
			root.AddComponent<level_complete>();
			root.AddComponent<PauseMenuScript>();
			root.AddComponent<TutorialScript>();
			root.AddComponent<PicklockingScript>();
			ShopScript shop = root.AddComponent<ShopScript>();
			GarageScript garage = root.AddComponent<GarageScript>();
			DealerScript dealer = root.AddComponent<DealerScript>();
			Art(hud, shop);
			hud.UIcam = ui.Find("UICamera").GetComponent<UnityEngine.Camera>();

			GameObject wheel = Ui.Button(ui, "SteeringWheel", -480, -200, 220, 220);
			// Grabbed at its rim, the top of the wheel: a drag from there turns it about its centre.
			wheel.GetComponent<BoxCollider>().center = new Vector3(0, 80, 0);
			wheel.GetComponent<BoxCollider>().size = new Vector3(220, 60, 1);
			hud.NGUIwheel = Ui.Widget<UISprite>(wheel.transform, "steeringwheelbg", 0, 0, 220, 220).gameObject;
			Press(wheel, hud, "OnPressSteeringWheel", "OnReleaseSteeringWheel");
			// A grab first clears the wheel, then OnPressSteeringWheel takes the angle it grabs at.
			wheel.GetComponent<UIEventTrigger>().onPress.Insert(0, new EventDelegate(hud, "reset"));
			Press(Background(Ui.Button(ui, "GasButton", 560, -220, 120, 200), "gasbg"), hud, "OnGasPress", "OnGasRelease");
			Press(Background(Ui.Button(ui, "BrakeButton", 420, -240, 120, 160), "brakebg"), hud, "OnBrakePress", "OnBrakeRelease");
			hud.GearBoxO = Background(Click(ui, "GearBox", 280, -260, hud, "OnClickGear", 100, 120), "GearBoxbg").transform.Find("GearBoxbg").gameObject;
			Background(Click(ui, "CamTop", 560, 20, hud, "OnClickCarCam", 100, 80), "CamTopbg");
			Click(ui, "CarCam_btn", 560, 120, hud, "ResetToBack", 100, 60);
			Background(Click(ui, "EE_btn", -560, 300, hud, "EE_Vehicle", 100, 60), "EEbg");
			Click(ui, "Light_btn", -440, 300, hud, "OnClickLightSwitch", 100, 60);
			Click(ui, "MoreGames_btn", 340, 310, hud, "OnClickMoreGames", 100, 60);
			Click(ui, "ShopHud_btn", 460, 310, hud, "OnClickShop", 100, 60);
			Click(ui, "Pause_btn", 580, 310, hud, "OnClickPause", 100, 60);
			string[] weapons = { "Weapon_1_Btn", "SwitchToPistol", "Weapon_2_Btn", "SwitchToShotgun", "Weapon_3_Btn", "SwitchToTommy", "FireButton", "Fire", "CamBackToPlayerButton", "CamBackToPlayer", "SwitchTargetButton", "SwitchTarget" };
			for (int i = 0; i < weapons.Length; i += 2)
				typeof(HUD_CameraScript).GetField(weapons[i]).SetValue(hud, Click(ui, weapons[i], -300 + 60 * (i % 6), i < 6 ? -310 : -240, hud, weapons[i + 1], 100, 50));

			Click(ui, "MiniMap", -560, 160, hud, "ShowWorldMap", 160, 160).AddComponent<UIMiniMap>();
			hud.WorldMapPanel = Ui.Node(ui, "WorldMapPanel", 0, 0, -80);
			hud.WorldMap = Ui.Node(hud.WorldMapPanel.transform, "WorldMap");
			hud.WorldMap.AddComponent<UIWorldMap>();
			Click(hud.WorldMapPanel.transform, "CloseMap_btn", 560, 300, hud, "CloseWorldMap");
			Ui.Label(ui, "MoneyLabel", -80, 330);
			Ui.Label(ui, "LevelLabel", 80, 330);
			Ui.Label(ui, "CollectedStarsLabel", 220, 330);
			Ui.Label(ui, "ScoreLabel", 0, 290);
			Ui.Label(ui, "TimeLabel", 0, 60);
			Ui.Label(ui, "HealthText", -300, 300);
			Ui.Texture(ui, "HealthBar", -300, 330, 200, 20);
			hud.HealthLabel = Ui.Label(ui, "HealthLabel", -300, 270);
			hud.GangsterLabel = Ui.Label(ui, "GangsterLabel", -360, 240);
			hud.GangsterLevelTexture = Ui.Texture(ui, "GangsterLevelTexture", -440, 240, 40, 40);
			Ui.Button(ui, "NGUISlider", 0, 230, 400, 30).AddComponent<UISlider>();
			Ui.Button(ui, "SelectFlashBack", 280, 230, 120, 40);

			hud.TextPopUp = Ui.Node(ui, "TextPopUp", 0, 0, -30);
			Ui.Label(hud.TextPopUp.transform, "Info", 0, 40);
			Click(hud.TextPopUp.transform, "Resume_btn", 0, -45, hud, "CloseTextPopUp");
			hud.TextPOP_GoToShopBtn = Click(hud.TextPopUp.transform, "GoToShop_btn", 155, -45, hud, "ShopTextPopUp");
			hud.TextPOP_BuyWeaponBtn = Click(hud.TextPopUp.transform, "BuyWeapon_btn", 155, -105, hud, "BuyWeaponBtn");
			hud.TextPopUp.SetActive(false);
			hud.HireGangstersMenu = Ui.Node(ui, "HireGangstersMenu", 0, 0, -50);
			Art(hud.HireGangstersMenu.AddComponent<HireGangstersMenu>());
			garage.GarageScreen = Ui.Node(ui, "GarageScreen", 0, 0, -100);
			Ui.Label(garage.GarageScreen.transform, "UpgradePriceText", 0, 100);
			garage.GarageMoneyLabel = Ui.Label(garage.GarageScreen.transform, "GarageMoneyLabel", 0, 60).gameObject;
			garage.GarageCarLabel = Ui.Label(garage.GarageScreen.transform, "GarageCarLabel", 0, 20).gameObject;
			garage.VotePopup = Ui.Node(ui, "VotePopup", 0, 0, -110);
			dealer.DealerScreen1 = Ui.Node(ui, "DealerScreen1", 0, 0, -100);
			dealer.DealerScreen2 = Ui.Node(ui, "DealerScreen2", 0, 0, -100);
		}

		/// <summary>The pause screen, the end screens with their tally labels, the are-you-sure box and the mission boxes, in front of the HUD.</summary>
		static void Screens(Transform ui)
		{
			PauseMenuScript pause = ui.GetComponent<PauseMenuScript>();
			level_complete end = ui.GetComponent<level_complete>();
			ui.GetComponent<HUD_CameraScript>().PauseMenu = pause.PauseMenu = Ui.Node(ui, "NGUI_PauseScreen", 0, 0, -20);
			Buttons(pause.PauseMenu.transform, -150, "Resume_btn", "OpenShop_btn", "LoseCops_Btn", "select_btn", "customize_btn", "replay_btn", "more_btn", "Quit_btn");
			string[] tally = { "SC_GameScore", "SC_Star", "SC_Damage", "SC_Flashback", "SC_Crash", "SC_Total" };
			foreach (string screen in new[] { "NGUI_GameCompleteScreen", "NGUI_LevelFinishedScreen", "NGUI_LevelFailedScreen" })
			{
				Transform t = Ui.Node(ui, screen, 0, 0, -20).transform;
				for (int i = 0; i < tally.Length; i++) Ui.Label(t, tally[i], 100, 120 - 40 * i);
				if (screen.Contains("Failed")) Buttons(t, -150, "select_btn", "customize_btn", "replay_btn", "more_btn", "quit_btn", "FlashBack_btn", "Skip_btn", "SkipVid_btn");
				else Buttons(t, -150, "select_btn", "customize_btn", "replay_btn", "more_btn", "quit_btn", "next_btn");
			}
			end.AYS = pause.AYS = Ui.Node(ui, "AYS", 0, 0, -40);
			Transform ays = Ui.Widget<UISprite>(end.AYS.transform, "aysbg", 0, 0, 500, 300).transform;
			Ui.Label(ays, "Label1", 0, 60);
			Ui.Label(ays, "Label2", 0, 20);
			Ui.Button(end.AYS.transform, "AYS_Yes", -100, -80);
			Ui.Button(end.AYS.transform, "AYS_No", 100, -80);
			end.AYS.SetActive(false);

			pause.MissionFinishMenu = Ui.Node(ui, "MissionFinishMenu", 0, 0, -30);
			Ui.Label(pause.MissionFinishMenu.transform, "FinishTitle", 0, 80);
			Ui.Label(pause.MissionFinishMenu.transform, "REWARD", 0, 20);
			Ui.Button(pause.MissionFinishMenu.transform, "Resume_btn_MFfin", -100, -60);
			pause.MissionInfoMenu = Ui.Node(ui, "MissionInfoMenu", 0, 0, -30);
			Ui.Label(pause.MissionInfoMenu.transform, "InfoLabel", 0, 40);
			Ui.Button(pause.MissionInfoMenu.transform, "Resume_btn_MF", 100, -60);
		}

		/// <summary>The in-game shop, the remove-ads menu, the limited offer with its sale countdown, and the house-ad holder.</summary>
		static void Shop(Transform ui)
		{
			ShopScript shop = ui.GetComponent<ShopScript>();
			ui.GetComponent<PauseMenuScript>().ShopMenu = shop.NGUI_Shop = Ui.Node(ui, "NGUI_Shop", 0, 0, -50);
			Transform s = shop.NGUI_Shop.transform;
			string[] items = { "Shop_BuyLoseCops", "Shop_BuySpins", "Shop_BuyInstantUnlock", "Shop_BuyNoAds", "Shop_BuyMoneyPack_1", "Shop_BuyMoneyPack_2", "Shop_BuyMoneyPack_3", "Shop_BuyMoneyPack_4" };
			for (int i = 0; i < items.Length; i++)
			{
				float x = -450 + 300 * (i % 4), y = i < 4 ? -60 : 120;
				Ui.Button(s, items[i], x, y, 200, 80);
				typeof(ShopScript).GetField("Item" + (i + 1) + "Ammount").SetValue(shop, Ui.Label(s, "Item" + (i + 1) + "Ammount", x, y - 60).gameObject);
			}
			Buttons(s, -300, "Resume_btn", "BackButton", "more_btn");

			GameObject ads = Ui.Node(ui, "BuyAdsAwayMenu", 0, 0, -60);
			BuyAdsAwayMenu adsMenu = ads.AddComponent<BuyAdsAwayMenu>();
			ui.GetComponent<HUD_CameraScript>().BuyAdsAwayMenu = ads;
			Click(ads.transform, "BuyAdsAway_btn", -100, -50, adsMenu, "BuyAdsAway");
			Click(ads.transform, "CloseAdsAway_btn", 100, -50, adsMenu, "CloseMenu");
			GameObject offer = Ui.Node(ui, "NGUI_LimitedOffer", -460, 0, -70);
			offer.AddComponent<sale>().time = Ui.Label(offer.transform, "SaleTime", 0, 30);
			Ui.Button(offer.transform, "LimitedBG", 0, -20, 200, 80);
			Ui.Button(offer.transform, "LimitedQuit", 120, 40, 40, 40);
			Ui.Node(ui, "HouseAds", 460, -20).AddComponent<houseadnew>().tempmat = new Material(Shader.Find("Unlit/Transparent"));
		}

		/// <summary>The tutorial's screens and their cameras and its buttons (its course is built on foot).</summary>
		static void Tutorial(Transform ui, MainCarScript mcs)
		{
			TutorialScript tutorial = ui.GetComponent<TutorialScript>();
			tutorial.MCS = mcs;
			tutorial.Tutorial = Ui.Node(ui, "NGUI_Tutorial", 0, 0, -90);
			tutorial.NextButton = Click(tutorial.Tutorial.transform, "NextButton", 500, -300, tutorial, "NextTutorial");
			Click(tutorial.Tutorial.transform, "SkipTutorial_btn", -500, -300, tutorial, "SkipTutorial");
			GameObject cams = Ui.Node(null, "TutorialCameras");
			for (int n = 1; n <= 10; n++)
			{
				typeof(TutorialScript).GetField("Screen_" + n).SetValue(tutorial, Ui.Texture(tutorial.Tutorial.transform, "Screen_" + n, 0, 0, 1280, 720).gameObject);
				// The screens' cameras stand in for the main camera (tag, grayscale effect) while StartTutorial has it off.
				GameObject cam = Ui.Node(cams.transform, "TutorialCam_" + n);
				cam.tag = "MainCamera";
				UnityEngine.Camera camera = cam.AddComponent<UnityEngine.Camera>();
				camera.enabled = false;
				typeof(TutorialScript).GetField("Cam_" + n).SetValue(tutorial, camera);
				cam.AddComponent<GrayscaleEffect>();
			}
			tutorial.Tutorial.SetActive(false);
		}

		static GameObject Click(Transform parent, string name, float x, float y, MonoBehaviour target, string method, int w = 120, int h = 50)
		{
			GameObject button = Ui.Button(parent, name, x, y, w, h);
			button.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
			return button;
		}
		static void Press(GameObject button, MonoBehaviour target, string press, string release)
		{
			UIEventTrigger trigger = button.AddComponent<UIEventTrigger>();
			trigger.onPress.Add(new EventDelegate(target, press));
			trigger.onRelease.Add(new EventDelegate(target, release));
		}
		/// <summary>The sprite child a HUD button keeps its look on (found by name), of the button's size.</summary>
		static GameObject Background(GameObject button, string name)
		{
			UIWidget w = button.GetComponent<UIWidget>();
			Ui.Widget<UISprite>(button.transform, name, 0, 0, w.width, w.height);
			return button;
		}
		/// <summary>Buttons a script finds by name through its own raycast, in rows of four from y down.</summary>
		static void Buttons(Transform parent, float y, params string[] names)
		{
			for (int i = 0; i < names.Length; i++) Ui.Button(parent, names[i], -450 + 300 * (i % 4), y - 80 * (i / 4), 200, 60);
		}
		/// <summary>Blank clips and textures in a script's empty sound and picture fields.</summary>
		static void Art(params MonoBehaviour[] scripts)
		{
			foreach (MonoBehaviour mb in scripts)
				foreach (FieldInfo f in mb.GetType().GetFields())
				{
					if (f.GetValue(mb) != null) continue;
					if (f.FieldType == typeof(AudioClip)) f.SetValue(mb, Ui.Clip(f.Name));
					else if (typeof(Texture).IsAssignableFrom(f.FieldType)) f.SetValue(mb, Ui.Blank(f.Name));
				}
		}

		static partial void OnFoot();
		static partial void Territory();
		static partial void City();
	}
}

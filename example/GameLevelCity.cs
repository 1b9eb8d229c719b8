// The city parts of "GameLevel": traffic and pedestrians, the car dealer, the garage, the
// forklift, indicators, the house ad and the scenery scripts.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static partial class GameLevelScene
	{
		/// <summary>The level that starts in the forklift: its package parked on the level's first spot finishes it.</summary>
		public const int ForkLiftLevel = 4;
		/// <summary>Where the city's truck is parked, right beside where the walker comes out of the garage (GarageSpawnPosition).</summary>
		public static readonly Vector3 TruckPlace = new Vector3(71.8f, 0, -10);

		static partial void City()
		{
			CityPrefabs.Register();
			CitySettings();
			Transform city = GameObject.Find("City").transform;
			Transform ui = GameObject.Find("UI Root").transform;
			MainCarScript mcs = GameObject.Find("Car").GetComponent<MainCarScript>();
			// The ground of the forklift yard and the level road (its name is one ParkingSpot does not crash on).
			BoxCollider ground = Ui.Node(city, "ground", 0, -0.5f, 30).AddComponent<BoxCollider>();
			ground.size = new Vector3(30, 1, 100);
			CityTraffic(city);
			CityPedestrians(city);
			CityDealer(city, ui, mcs);
			CityGarage(city, ui, mcs);
			CityForkLift(city, ui);
			CityArrows();
			CityScenery(city, ui);
			// The core's house ad is clicked too.
			GameObject.Find("HouseAds").AddComponent<BoxCollider>().size = new Vector3(200, 166, 1);
		}

		/// <summary>Traffic on in every level, and the forklift level (one park: the package).</summary>
		static void CitySettings()
		{
			GameSettings settings = GameObject.Find("GAME_SETTINGS").GetComponent<GameSettings>();
			GameSettings.AdditionalSet set = (GameSettings.AdditionalSet)typeof(GameSettings).GetField("AdditionalSettings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(settings);
			set.Traffic = true;
			set.StartAsVehicle[ForkLiftLevel - 1].v = new[] { 3, 3, 3 };
			set.TimesToPark[ForkLiftLevel - 1] = 1;
		}

		/// <summary>The city's blocks (x0, z0, x1, z1) besides the first road and walkway: a road around each and a walkway 6 m inside
		/// it. Together they leave points of both kinds 10-150 m away and out of the camera's view from anywhere in the city, which
		/// MainCarScript's traffic and walker checks need (they bring cars and walkers out of sight onto such points).</summary>
		static readonly float[,] Blocks = { { 120, 120, 160, 240 }, { 20, 100, 50, 240 }, { -150, -80, -120, 240 }, { -20, -120, 100, -90 } };

		/// <summary>A road east of the warehouses with three AI_Car on it, and the blocks' roads.</summary>
		static void CityTraffic(Transform city)
		{
			Waypoint[] loop = Road(city, 120, 0, 160, 80);
			for (int b = 0; b < Blocks.GetLength(0); b++) Road(city, Blocks[b, 0], Blocks[b, 1], Blocks[b, 2], Blocks[b, 3]);
			Texture2D[] paints = { Ui.Blank("Tex1"), Ui.Blank("Tex2"), Ui.Blank("Tex3"), Ui.Blank("Tex4"), Ui.Blank("Tex5") };
			for (int i = 0; i < 3; i++)
			{
				// The models' front is their -Z side, so a car stands turned 180 degrees from its waypoint.
				Transform wp = loop[i * 4].transform;
				GameObject car = Ui.Node(city, "AI_Car", wp.position.x, 0, wp.position.z);
				car.transform.rotation = Quaternion.Euler(0, wp.eulerAngles.y + 180, 0);
				car.tag = "AI";
				car.AddComponent<Rigidbody>().isKinematic = true;
				car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4.5f);
				CarAI_Basic ai = car.AddComponent<CarAI_Basic>();
				ai.BodyWithRenderer = Ui.Node(car.transform, "Body");
				ai.BodyWithRenderer.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Car Paint"));
				RandomCarTexture paint = ai.BodyWithRenderer.AddComponent<RandomCarTexture>();
				for (int t = 0; t < 5; t++) typeof(RandomCarTexture).GetField("Tex" + (t + 1)).SetValue(paint, paints[t]);
			}
		}
		/// <summary>A loop of waypoints (tag Waypoint, each looking at its next) around a block, north up its west side: at least three a
		/// side, at most 60 m apart.</summary>
		static Waypoint[] Road(Transform city, float x0, float z0, float x1, float z1)
		{
			Vector3[] corners = { new Vector3(x0, 0, z0), new Vector3(x0, 0, z1), new Vector3(x1, 0, z1), new Vector3(x1, 0, z0) };
			List<Waypoint> loop = new List<Waypoint>();
			for (int c = 0; c < 4; c++)
			{
				Vector3 from = corners[c], to = corners[(c + 1) % 4];
				int n = Mathf.Max(3, Mathf.CeilToInt(Vector3.Distance(from, to) / 60));
				// Waypoints stand 1.1 above the road: MainCarScript puts a car 1.1 below the one it picks.
				for (int i = 0; i < n; i++)
					loop.Add(CityMarker(city, "Waypoint_" + (loop.Count + 1), "Waypoint", Vector3.Lerp(from, to, (float)i / n) + Vector3.up * 1.1f).AddComponent<Waypoint>());
			}
			for (int i = 0; i < loop.Count; i++)
			{
				loop[i].next = loop[(i + 1) % loop.Count].transform;
				loop[i].transform.LookAt(loop[i].next.position);
			}
			return loop.ToArray();
		}
		/// <summary>A waypoint-like marker: tagged, with the renderer whose bounds MainCarScript tests against the view.</summary>
		static GameObject CityMarker(Transform parent, string name, string tag, Vector3 at)
		{
			GameObject go = Ui.Node(parent, name, at.x, at.y, at.z);
			go.tag = tag;
			go.AddComponent<MeshRenderer>();
			return go;
		}

		/// <summary>Walkways: one east of the casino (a PD_GF on it), one inside the first road and one in each block; inside the first
		/// a walkway with a PD_TB (turn back) at each end and a PD_RF (turn right or go on) and a PD_TR on it, which send a walker off
		/// (MainCarScript brings walkers out of sight back to the WaypointPedestrian spots); three walkers.</summary>
		static void CityPedestrians(Transform city)
		{
			Walkway(city, 49.6f, 20, 70, 80.4f);
			Walkway(city, 126, 6, 154, 74);
			for (int b = 0; b < Blocks.GetLength(0); b++) Walkway(city, Blocks[b, 0] + 6, Blocks[b, 1] + 6, Blocks[b, 2] - 6, Blocks[b, 3] - 6);
			string[] names = { "PD_GF", "PD_TB", "PD_TB", "PD_RF", "PD_TR" };
			Vector3[] spots = { new Vector3(70, 0, 50), new Vector3(60, 0, 30), new Vector3(60, 0, 70), new Vector3(60, 0, 45), new Vector3(60, 0, 58) };
			for (int i = 0; i < names.Length; i++) Trigger(Ui.Node(city, names[i], spots[i].x, 1, spots[i].z), new Vector3(2, 2, 2));
			for (int n = 1; n <= 3; n++)
			{
				GameObject walker = Ui.Node(city, "Pedestrian_" + n, 70, 0, 22 + 12 * n);
				walker.tag = "Pedestrian";
				walker.AddComponent<Rigidbody>().isKinematic = true;
				BoxCollider box = walker.AddComponent<BoxCollider>();
				box.size = new Vector3(0.8f, 1.8f, 0.8f);
				box.center = new Vector3(0, 0.9f, 0);
				box.isTrigger = true;
				Animation anim = walker.AddComponent<Animation>();
				anim.clipNames.Add("walk");
				anim.clipNames.Add("death backward");
				anim.Play("walk");
				PedestrianScript script = walker.AddComponent<PedestrianScript>();
				script.Box = Ui.Node(walker.transform, "Box", 0, 0.9f, 0);
				script.Box.AddComponent<MeshRenderer>();
				script.Paused = false;
			}
		}

		/// <summary>A walkway loop walked anticlockwise with a PD_TL 5 m before each corner: a walker turns 45 degrees a second walking 5 m a
		/// second, so a quarter turn takes it 6.4 m on and 6.4 m aside, and it meets a 2 m trigger 1.4 m before its centre. Along each side,
		/// from the turn's end to 8 m before the next trigger is met, WaypointPedestrian spots at most 50 m apart heading along it: a
		/// walker put there ignores triggers for its first second (5 m).</summary>
		static void Walkway(Transform city, float x0, float z0, float x1, float z1)
		{
			Vector3[] corners = { new Vector3(x1, 1, z1 - 5), new Vector3(x0 + 5, 1, z1), new Vector3(x0, 1, z0 + 5), new Vector3(x1 - 5, 1, z0) };
			Vector3[] from = { new Vector3(x1, 1, z0 + 6.4f), new Vector3(x1 - 6.4f, 1, z1), new Vector3(x0, 1, z1 - 6.4f), new Vector3(x0 + 6.4f, 1, z0) };
			Vector3[] to = { new Vector3(x1, 1, z1 - 14.4f), new Vector3(x0 + 14.4f, 1, z1), new Vector3(x0, 1, z0 + 14.4f), new Vector3(x1 - 14.4f, 1, z0) };
			for (int s = 0; s < 4; s++)
			{
				Trigger(Ui.Node(city, "PD_TL", corners[s].x, 1, corners[s].z), new Vector3(2, 2, 2));
				int n = Mathf.Max(1, Mathf.CeilToInt(Vector3.Distance(from[s], to[s]) / 50));
				for (int i = 0; i < n; i++)
					CityMarker(city, "WaypointPedestrian", "WaypointPedestrian", Vector3.Lerp(from[s], to[s], (i + 0.5f) / n)).transform.eulerAngles = new Vector3(0, (4 - s) % 4 * 90, 0);
			}
		}

		/// <summary>The two dealers' entries north of the city truck (a truck with cars loaded drives in), their
		/// screens' offer label and buttons (DealerScript finds them through its own raycast), the dealer's house
		/// ad, the HUD parts a dealer hides, and the city truck (MainCarScript's truck doors are its doors).</summary>
		static void CityDealer(Transform city, Transform ui, MainCarScript mcs)
		{
			DealerScript dealer = ui.GetComponent<DealerScript>();
			dealer.MoneyLabel = GameObject.Find("MoneyLabel");
			Trigger(Ui.Node(city, "parking_spot_Dealer_1_Enter", TruckPlace.x + 2.5f, 0, 45), new Vector3(6, 4, 4));
			Trigger(Ui.Node(city, "parking_spot_Dealer_2_Enter", TruckPlace.x + 2.5f, 0, 200), new Vector3(6, 4, 4));
			foreach (GameObject screen in new[] { dealer.DealerScreen1, dealer.DealerScreen2 })
			{
				Ui.Label(screen.transform, "DealerOfferText", 0, 200);
				Ui.Button(screen.transform, "ArrowLeft_Btn", -450, 0, 100, 100);
				Ui.Button(screen.transform, "ArrowRight_Btn", 450, 0, 100, 100);
				Ui.Button(screen.transform, "SellCar_Btn", -150, -250, 200, 80);
				Ui.Button(screen.transform, "Exit_Btn", 150, -250, 200, 80);
			}
			mcs.DealerMenuHouseAds = CityHouseAd(dealer.DealerScreen1.transform, "DealerMenuHouseAds", 460, 200);
			GarageScript garage = ui.GetComponent<GarageScript>();
			string[] hud = { "SteeringWheel", "GasButton", "BrakeButton", "GearBox", "CamTop" };
			for (int i = 0; i < hud.Length; i++) typeof(GarageScript).GetField("HUD_" + (i + 1)).SetValue(garage, ui.Find(hud[i]).gameObject);

			GameObject truck = CityPrefabs.Truck("CityTruck", TruckPlace.x, TruckPlace.y, TruckPlace.z).transform.Find("Truck_1").gameObject;
			CityParked(truck);
			Transform trailer = truck.transform.Find("Trailer_1");
			mcs.TruckOpenDoor = trailer.Find("TruckDoorsOpen").gameObject;
			mcs.TruckClosedDoor = trailer.Find("TruckDoorsClosed").gameObject;
			mcs.TruckRamp = trailer.Find("TruckRamp").gameObject;
		}
		/// <summary>A vehicle standing in the city as MainCarScript leaves one it spawns: wheels and driving scripts off until entered.</summary>
		static void CityParked(GameObject vehicle)
		{
			foreach (WheelCollider w in vehicle.GetComponentsInChildren<WheelCollider>()) w.enabled = false;
			foreach (Wheel w in vehicle.GetComponentsInChildren<Wheel>()) w.enabled = false;
			CarUserControl user = vehicle.GetComponent<CarUserControl>();
			user.NoStartFunction = true;
			user.enabled = false;
			vehicle.GetComponent<CarController>().enabled = false;
			vehicle.GetComponent<CarAudio>().enabled = false;
			vehicle.GetComponent<ParkingSpot>().enabled = false;
		}
		/// <summary>A house ad (houseadnew) that can be clicked.</summary>
		static GameObject CityHouseAd(Transform parent, string name, float x, float y)
		{
			GameObject ad = Ui.Button(parent, name, x, y, 200, 166);
			ad.AddComponent<houseadnew>().tempmat = new Material(Shader.Find("Unlit/Transparent"));
			return ad;
		}

		/// <summary>The garage store spot on the truck's way to the dealer (HIT1/HIT2 as a parking spot has), and the
		/// garage entry the walker uses (its icons replaced from Indicators/GI).</summary>
		static void CityGarage(Transform city, Transform ui, MainCarScript mcs)
		{
			GameObject store = Ui.Node(city, "parking_spot_GarageStoreCar", TruckPlace.x + 2.5f, 0, 15);
			Trigger(store, new Vector3(4, 4, 10));
			Trigger(Ui.Node(store.transform, "HIT1", 0, 0, 2.5f), new Vector3(3, 2, 1));
			Trigger(Ui.Node(store.transform, "HIT2", 0, 0, -2.5f), new Vector3(3, 2, 1));
			GameObject enter = Ui.Node(city, "parking_spot_GarageEnter", -25, 0, 0);
			Trigger(enter, new Vector3(4, 3, 4));
			Ui.Node(enter.transform, "GarageIndicator", 0, 3, 0);
			Ui.Node(enter.transform, "EnterIndicator", 0, 0.1f, 3);
			enter.AddComponent<ReplaceIndicators>().FindName = "GarageIndicator";
			// The house ad GarageScript closes with the garage (shown when a free ride car is stored).
			mcs.GarageHouseAds = CityHouseAd(ui, "GarageHouseAds", 460, 200);
			mcs.GarageHouseAds.SetActive(false);
		}

		/// <summary>The forklift level's yard at the start: the package ahead of the forklift, a free body with its solid crate
		/// (PlayerCrate_Col, long enough to lie over both markers of a spot, resting on the ground or the forks) and the
		/// PlayerCrate trigger the fork and spots feel, the random box holders, and the lift buttons wired to HUD_CameraScript.</summary>
		static void CityForkLift(Transform city, Transform ui)
		{
			GameObject package = Ui.Node(city, "Package", 0, 0, 6);
			package.AddComponent<Rigidbody>();
			package.AddComponent<ParkingObjectScript>();
			foreach (string name in new[] { "PlayerCrate", "PlayerCrate_Col" })
			{
				BoxCollider crate = Ui.Node(package.transform, name).AddComponent<BoxCollider>();
				crate.size = new Vector3(1.2f, 1, 2.4f);
				crate.center = new Vector3(0, 0.5f, 0);
				crate.isTrigger = name == "PlayerCrate";
			}
			GameObject holders = Ui.Node(city, "ForkLiftPackages", -6, 0, 0);
			for (int n = 1; n <= 5; n++) Ui.Node(Ui.Node(holders.transform, "BoxHolder_" + n, 0, 0, 4 * n).transform, "WoodCrate", 0, 0.5f, 0);
			holders.AddComponent<ForkLiftRandomPackage>();
			HUD_CameraScript hud = ui.GetComponent<HUD_CameraScript>();
			Press(Ui.Button(ui, "LiftUp_btn", 150, -60, 100, 80), hud, "OnLiftUpPress", "OnLiftUpRelease");
			Press(Ui.Button(ui, "LiftDown_btn", 150, -160, 100, 80), hud, "OnLiftDownPress", "OnLiftDownRelease");
		}

		/// <summary>ArrowIndicator's pictures on the main cameras.</summary>
		static void CityArrows()
		{
			foreach (ArrowIndicator a in GameObject.Find("Car").GetComponentsInChildren<ArrowIndicator>(true)) Art(a);
		}

		/// <summary>One object for each scenery script, off the roads: turning, fading, pulsing, randomised and looping
		/// things, the gate barrier with a car pushed into it, the city tiles and the car materials.</summary>
		static void CityScenery(Transform city, Transform ui)
		{
			Transform s = Ui.Node(city, "Scenery", -60, 0, -60).transform;
			Ui.Node(s, "Fan").AddComponent<RotatingScript>();
			Ui.Node(s, "Fan2", 2, 0, 0).AddComponent<RotatingScript2>();
			GameObject sign = Ui.Node(s, "Sign", 4, 0, 0);
			sign.AddComponent<RotationArroundY>();
			Ui.Node(s, "SignFlare", 4, 2, 0).AddComponent<ProFlares.CopyRotationValue>().target = sign.transform;
			Ui.Node(s, "Wheel", 6, 0, 0).AddComponent<RotationArroundZ>();
			Ui.Node(s, "platform", 8, 0, 0).AddComponent<Rotate_platform>();
			Ui.Node(s, "Tree", 10, 0, 0).AddComponent<RandomYRotation>();
			Ui.Node(s, "ParkedCar", 12, 0, 0).AddComponent<RandomYRotationCar>();
			Ui.Node(s, "Flag", 14, 0, 0).AddComponent<Animation>().clipNames.Add("wave");
			s.Find("Flag").gameObject.AddComponent<LoopAnimation>();
			GameObject fader = Ui.Node(s, "FinishSpot", 16, 0, 0);
			fader.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Transparent")) { color = new Color(1, 1, 1, 0.1f) };
			fader.AddComponent<FinishSpotFader>();
			Ui.Node(s, "Sirene_1", 18, 3, 0).AddComponent<ProFlare>();
			s.Find("Sirene_1").gameObject.AddComponent<SireneScript>();
			Ui.Node(s, "Sirene_2", 20, 3, 0).AddComponent<ProFlare>();
			s.Find("Sirene_2").gameObject.AddComponent<SireneScript>().IfWhite = true;
			// The barrier's arm plays "idle"; the car named as the script wants it is pulled onto the barrier.
			GameObject gate = Ui.Node(s, "GateBarrier", 0, 0, 20);
			gate.AddComponent<BoxCollider>().size = new Vector3(6, 2, 1);
			GameObject arm = Ui.Node(gate.transform, "BarrierArm", 0, 1, 0);
			arm.AddComponent<Animation>().clipNames.Add("idle");
			arm.animation.Play("idle");
			gate.AddComponent<GateBarrierScript>().GO = arm;
			GameObject pulled = Ui.Node(s, "Car1Prefab", 0, 0, 10);
			pulled.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
			pulled.AddComponent<Rigidbody>().drag = 10;
			ProFlares.AddForceToTarget pull = pulled.AddComponent<ProFlares.AddForceToTarget>();
			pull.target = gate.transform;
			pull.force = 1000;
			pull.mode = ForceMode.Acceleration;
			for (int t = 1; t <= 4; t++)
			{
				CityTileScript tile = Ui.Node(s, "CityTile_" + t, -10 * t, 0, 0).AddComponent<CityTileScript>();
				tile.TileNumber = t;
				tile.CityTile = 1;
			}
			Ui.Node(s, "Zenmerex").AddComponent<ZenmerexScript1>();
			Ui.Node(s, "Highscore").AddComponent<Highscore>().yourSprite = Ui.Widget<UISprite>(ui, "HighscoreSprite", 0, -340, 40, 20);
			GameObject tester = Ui.Node(s, "PlayerMoveTest", 0, 0, -10);
			tester.AddComponent<CharacterController>();
			PlayerMoveTEST move = tester.AddComponent<PlayerMoveTEST>();
			move.Character = Ui.Node(tester.transform, "Character");
			move.Character.AddComponent<Animator>();
			GameObject wheel = Ui.Node(s, "RotatableWheel");
			RotatableGuiItem item = wheel.AddComponent<RotatableGuiItem>();
			item.texture = Ui.Blank("SteeringWheelTexture");
			item.front = Ui.Node(wheel.transform, "Front").AddComponent<GUITexture>();
			item.back = Ui.Node(wheel.transform, "Back").AddComponent<GUITexture>();
			item.wheel = Ui.Node(wheel.transform, "WheelTexture").AddComponent<GUITexture>();
			NGUI_Steering dial = Ui.Widget<UISprite>(ui, "SteeringDial", -600, -340, 40, 40).gameObject.AddComponent<NGUI_Steering>();
			dial.camera = ui.Find("UICamera").GetComponent<UnityEngine.Camera>();
			Ui.Node(null, "CAR_MATERIALS").AddComponent<CarMaterials>();
		}
	}
}

// The city's jobs (J25, J26, J29-J32, J34) through the level as the example builds it and typed input, and the rules
// they rest on: a sale at the dealer removes only the car sold, a stored car takes the next free garage slot.
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class CityTests
	{
		/// <summary>Cars of these numbers stored in garage slots 1, 2, ... as the garage stores them, loaded into the truck (as the
		/// garage screen does) or not.</summary>
		static void Stored(bool loaded, params int[] cars)
		{
			for (int s = 1; s <= cars.Length; s++)
			{
				PlayerPrefs.SetInt("GarageCar_" + s + "_ID", cars[s - 1]);
				PlayerPrefs.SetInt("GarageCar_" + s + "_LoadedInTruck", loaded ? 1 : 0);
				foreach (string part in new[] { "Paint", "Decals", "Wheels", "WheelsColor", "Glass", "Neon" }) PlayerPrefs.SetInt("GarageCar_" + s + "_Selected" + part, 1);
			}
		}
		static int Slot(int s) { return PlayerPrefs.GetInt("GarageCar_" + s + "_ID"); }
		/// <summary>The car on show at the first dealer.</summary>
		static string Shown()
		{
			return Object.FindObjectsOfType(typeof(CarUserControl)).Single(c => Vector3.Distance(((CarUserControl)c).transform.position, new Vector3(-422.42f, -6.7f, 1151)) < 1).name;
		}

		[Fact]
		public void TrafficFollowsItsWaypointsAndStopsWhenCrashedWalkersTurnAtTheirTriggersAndFall()
		{
			MainCarScript mcs = Level(1);
			CarAI_Basic[] traffic = Object.FindObjectsOfType(typeof(CarAI_Basic)).Cast<CarAI_Basic>().ToArray();
			Waypoint[] waypoints = Object.FindObjectsOfType(typeof(Waypoint)).Cast<Waypoint>().ToArray();
			// The waypoints each car passes within reach (3 m), in order: each the one before's next, unless MainCarScript put
			// the car out of view back on the road (a jump) in between.
			Waypoint[] passed = new Waypoint[traffic.Length];
			Vector3[] was = traffic.Select(ai => ai.transform.position).ToArray();
			int onward = 0;
			for (int f = 0; f < 450; f++)
			{
				Host.Frame();
				for (int c = 0; c < traffic.Length; c++)
				{
					Vector3 car = traffic[c].transform.position;
					if (Vector3.Distance(car, was[c]) > 5) passed[c] = null;
					was[c] = car;
					Waypoint near = waypoints.FirstOrDefault(w => Vector2.Distance(new Vector2(w.transform.position.x, w.transform.position.z), new Vector2(car.x, car.z)) < 3);
					if (near == null || near == passed[c]) continue;
					if (passed[c] != null)
					{
						Assert.Same(passed[c].next, near.transform);
						onward++;
					}
					passed[c] = near;
				}
			}
			Assert.True(onward >= 2);
			// Two traffic cars that meet drive on: two kinematic bodies send each other no collision messages.
			Vector3[] from = { traffic[1].transform.position, traffic[1].transform.position + Vector3.forward };
			traffic[2].transform.position = from[1];
			Host.Run(0.5f);
			Assert.False(traffic[1].Crashed || traffic[2].Crashed);
			Assert.NotEqual(from[0], traffic[1].transform.position);
			Assert.NotEqual(from[1], traffic[2].transform.position);

			// South of the south block looking north, the walkway spots in range are all in view and too near (70-90 m): the first
			// walker brought out of view onto one uses them up, and the others stay where they are.
			mcs.TempCar.transform.position = new Vector3(40, 0, -166);
			Host.Run(2.5f);
			for (int n = 1; n <= 3; n++) Obj("Pedestrian_" + n).transform.position = new Vector3(30 + 10 * n, 0, -190);
			Host.Run(2.1f);
			Assert.Equal(1, Enumerable.Range(1, 3).Count(n => Obj("Pedestrian_" + n).transform.position.z > -150));
			NoErrors();

			// The car stands on the walkway looking north; a walker ahead of it walks on, turns back at PD_TB and runs into it.
			mcs.TempCar.transform.position = new Vector3(60, 0, 60);
			Host.Run(1);
			GameObject walker = Obj("Pedestrian_1");
			PedestrianScript pedestrian = walker.GetComponent<PedestrianScript>();
			while (!pedestrian.CanGetWP) Host.Frame();
			walker.transform.position = new Vector3(60, 0, 64);
			walker.transform.rotation = Quaternion.identity;
			Host.Run(0.5f);
			Assert.InRange(walker.transform.position.z, 66.4f, 66.6f);
			Host.Run(1);
			Assert.True(pedestrian.TurnBackwards);
			Host.Run(6);
			Assert.True(pedestrian.Crashed);
			Assert.Equal("death backward", walker.GetComponent<Animation>().playing);

			CarAI_Basic hit = traffic[0];
			hit.transform.position = mcs.TempCar.transform.position + Vector3.forward * 3;
			Host.Run(0.1f);
			Assert.True(hit.Crashed);
			Vector3 at = hit.transform.position;
			Host.Run(1);
			Assert.Equal(at, hit.transform.position);
			Assert.True(mcs.TempCar.GetComponent<ParkingSpot>().Crashed);
			NoErrors();
		}

		[Fact]
		public void TheTruckWithCarsLoadedOpensTheDealerWhoseSaleRemovesOnlyTheCarSold()
		{
			MainCarScript mcs = Level(5, before: () => PlayerPrefs.SetInt("SpawnAtGarage", 1));
			Stored(true, 3, 7, 9);
			Do("click EE_btn");
			Assert.Equal("Tru", mcs.CarType);
			Do("hold GasButton 5");
			Assert.True(Obj("DealerScreen1").activeSelf);
			Assert.True(Saves.Pause);
			Assert.Equal("Car_3(Clone)", Shown());
			Do("click ArrowRight_Btn");
			Assert.Equal("Car_7(Clone)", Shown());
			Do("click ArrowLeft_Btn");
			Assert.Equal("Car_3(Clone)", Shown());
			string offer = Label("DealerOfferText");
			int money = Saves.Money;
			Do("click SellCar_Btn");
			Assert.Equal(money + int.Parse(offer.Substring(7).Replace(".", "")), Saves.Money);
			Assert.Equal(new[] { 7, 9, 0 }, new[] { Slot(1), Slot(2), Slot(3) });
			Assert.Equal(1, PlayerPrefs.GetInt("GarageCar_2_LoadedInTruck"));
			Assert.Equal("Car_7(Clone)", Shown());
			Do("click Exit_Btn");
			Assert.False(Obj("DealerScreen1").activeSelf);
			Assert.False(Saves.Pause);
			Assert.True(Obj("GasButton").activeSelf);
			NoErrors();
		}

		[Fact]
		public void TheTruckParkedInTheStoreSpotPutsTheCarOfItsTrailerInTheNextFreeGarageSlot()
		{
			MainCarScript mcs = Level(5, before: () => { Stored(false, 4); PlayerPrefs.SetInt("GarageSlots", 2); });
			// The walker, put beside the level's free ride car, gets in; the car, put behind the trailer's ramp, drives up into
			// the trailer and is left there; the walker walks to the truck's door and drives it to the store spot.
			GameObject car = mcs.PlayerCar;
			Put(Obj("CharacterPrefab(Clone)"), car.transform.position + new Vector3(-1.5f, 1, 0));
			Do("click EE_btn");
			Put(car, new Vector3(74.3f, 0, -34));
			Do("hold GasButton 1.3", "hold BrakeButton 2", "click EE_btn");
			Assert.Same(car, mcs.TempCarInTrailer);
			Do("drag Single Joystick 0 60 9", "click EE_btn", "hold GasButton 3");
			Assert.Equal("Tru", mcs.CarType);
			Assert.Equal(new[] { 4, 1 }, new[] { Slot(1), Slot(2) });
			Assert.Null(mcs.TempCarInTrailer);
			Assert.True(car == null);
			NoErrors();
		}

		[Fact]
		public void TheForkLiftLiftsItsForksTheRayStopsThemOnTheGroundTheyCarryTheCrateAndItsParkedPackageFinishesTheLevel()
		{
			MainCarScript mcs = Level(Example.GameLevelScene.ForkLiftLevel);
			Assert.Equal("For", mcs.CarType);
			Transform arm2 = Obj("FLarm2").transform, arm3 = Obj("FLarm3").transform, crate = Obj("Package").transform;
			Do("hold LiftUp_btn 2");
			Assert.Equal(0.8f, arm3.localPosition.y);
			Assert.InRange(arm2.localPosition.y, 1.2f, 1.4f);
			HUD_CameraScript hud = Obj("UI Root").GetComponent<HUD_CameraScript>();
			Assert.False(hud.ForkLiftPrevention);
			Do("hold LiftDown_btn 4");
			Assert.Equal(0.9f, arm2.localPosition.y);
			Assert.Equal(-0.8f, arm3.localPosition.y);
			Assert.True(hud.ForkLiftPrevention);

			// Under the crate, lift it half a metre, drive it onto the level's spot (its HIT2 only) and set it down there.
			ParkingSpot lift = mcs.TempCar.GetComponent<ParkingSpot>();
			Do("hold GasButton 1", "hold BrakeButton 0.5");
			Assert.True(lift.ForkLiftCarryingPackage);
			Do("hold LiftUp_btn 0.5");
			Assert.InRange(crate.position.y, 0.45f, 0.5f);
			Do("hold GasButton 1.5", "hold BrakeButton 1");
			Assert.InRange(crate.position.y, 0.45f, 0.5f);
			Assert.InRange(crate.position.z, 15.5f, 16f);
			Do("hold LiftDown_btn 1");
			Assert.Equal(0, crate.position.y, 3);
			Assert.False(lift.ObjectParked);
			// Lifted on to the spot's middle, over both its markers, it is parked.
			Do("hold LiftUp_btn 0.5", "hold GasButton 0.7", "hold BrakeButton 1");
			Assert.InRange(crate.position.z, 17.5f, 18.5f);
			Do("hold LiftDown_btn 1");
			Assert.True(lift.ObjectParked);
			// Lifted a metre, the crate comes down to the ground again on whichever frame the ray under the forks samples.
			foreach (string up in new[] { "1", "1.02", "1.04" })
			{
				Do("hold LiftUp_btn " + up, "hold LiftDown_btn 2");
				Assert.Equal(0, crate.position.y, 3);
			}
			Assert.True(lift.ObjectParked);
			// Backing off the crate leaves it parked there, and it finishes the level.
			Do("click GearBox", "hold GasButton 1", "hold BrakeButton 0.5");
			Assert.False(lift.ForkLiftCarryingPackage);
			Assert.InRange(crate.position.z, 17.5f, 18.5f);
			Do("wait 3");
			Assert.Equal(1, mcs.TimesParked);
			Assert.True(Saves.level_comp);
			NoErrors();
		}

		[Fact]
		public void ArrowsPointToTheGarageAndItsIconFacesTheCamera()
		{
			MainCarScript mcs = Level(1);
			Camera cam = Obj("Main Camera").GetComponent<Camera>();
			Transform enter = Obj("parking_spot_GarageEnter").transform;
			// The garage's arrow aims 20 m up and right of it; off screen, the arrow sits on the screen's edge toward that point.
			Rect garage = Host.Drawn.Single(d => d.Key == cam.GetComponent<ArrowIndicator>().GarageIndicator).Value;
			Vector3 aim = cam.WorldToScreenPoint(enter.position + (cam.transform.right + cam.transform.up) * 20);
			Vector2 centre = new Vector2(640, 360), toAim = new Vector2(aim.x, 720 - aim.y) - centre;
			Assert.True(garage.y == 0 || garage.x == 0 || garage.xMax == 1280 || garage.yMax == 720);
			Assert.InRange(Vector2.Angle(garage.center - centre, toAim), 0, 1);
			System.IO.TextWriter console = System.Console.Out;
			System.IO.StringWriter seen = new System.IO.StringWriter();
			System.Console.SetOut(seen);
			Do("look");
			System.Console.SetOut(console);
			Assert.Contains(" at " + garage.center, seen.ToString());
			Assert.Null(enter.Find("GarageIndicator"));
			Assert.True(enter.Find("EnterIndicator").GetComponent<MeshRenderer>().enabled);
			Transform icon = enter.Find("Icon_Car");
			Host.Run(3);
			float camera = Obj("Main Camera").transform.eulerAngles.y;
			Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(icon.eulerAngles.y, camera + 180)), 0, 2);
			Assert.False(mcs.TempCar.transform.Find("Arrow").GetComponent<MeshRenderer>().enabled);
			NoErrors();
		}

		[Fact]
		public void TheHouseAdShowsItsBannerFromTheAdServerAndOpensItsLinkWhenClicked()
		{
			Level(1, seconds: 1);
			for (int i = 0; i < 100 && Obj("HouseAds").GetComponent<UITexture>() == null; i++) { System.Threading.Thread.Sleep(20); Host.Frame(); }
			Assert.Equal(1, Obj("HouseAds").GetComponent<UITexture>().mainTexture.width);
			Do("click HouseAds");
			for (int i = 0; i < 100 && !Printed("open URL"); i++) { System.Threading.Thread.Sleep(20); Host.Frame(); }
			Assert.True(Printed("open URL http://"));
			NoErrors();
		}

		[Fact]
		public void SceneryTurnsFadesPulsesRandomisesLoopsAndTheBarrierTurnsBackOnACarHit()
		{
			Level(1, seconds: 1.5f);
			Transform fan = Object.FindObjectOfType<RotatingScript>().transform, platform = Object.FindObjectOfType<Rotate_platform>().transform;
			Material spot = Object.FindObjectOfType<FinishSpotFader>().GetComponent<Renderer>().material;
			SireneScript[] sirenes = Object.FindObjectsOfType(typeof(SireneScript)).Cast<SireneScript>().ToArray();
			ProFlare red = sirenes.Single(f => !f.IfWhite).GetComponent<ProFlare>(), white = sirenes.Single(f => f.IfWhite).GetComponent<ProFlare>();
			float z = fan.localEulerAngles.z, y = platform.eulerAngles.y, alpha = spot.color.a, scale = red.GlobalScale;
			Host.Run(0.5f);
			Assert.Equal(Mathf.Repeat(z + 50, 360), fan.localEulerAngles.z, 1);
			Assert.Equal(Mathf.Repeat(y + 7.5f, 360), platform.eulerAngles.y, 1);
			Assert.NotEqual(alpha, spot.color.a);
			Assert.InRange(spot.color.a, 0.09f, 0.21f);
			Assert.NotEqual(scale, red.GlobalScale);
			Assert.InRange(red.GlobalScale, 0, 25);
			Assert.InRange(white.GlobalScale, 0, 15);
			ProFlares.CopyRotationValue flare = Object.FindObjectOfType<ProFlares.CopyRotationValue>();
			Assert.Equal(flare.target.eulerAngles.y, flare.transform.localEulerAngles.y, 1);
			Assert.Equal(WrapMode.Loop, Object.FindObjectOfType<LoopAnimation>().GetComponent<Animation>().wrapMode);
			Assert.StartsWith("Tex", Object.FindObjectOfType<RandomCarTexture>().GetComponent<Renderer>().material.mainTexture.name);
			Assert.Equal(-1f, Object.FindObjectOfType<GateBarrierScript>().GO.GetComponent<Animation>()["idle"].speed);
			NoErrors();
		}
	}
}

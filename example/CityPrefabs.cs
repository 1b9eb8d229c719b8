// The city's vehicles besides the cars: the truck with its trailer (Resources Cars/TruckTrailerPrefab, and the
// one parked in the city) and the forklift (Cars/ForkLift_1) with its lifting arms, forks and down-prevention ray.
using UnityEngine;

namespace Example
{
	public static class CityPrefabs
	{
		static readonly string[] Hubs = { "Wheel Hub Back Left", "Wheel Hub Back Right", "Wheel Hub Front Left", "Wheel Hub Front Right" };

		public static void Register()
		{
			Host.MakePrefab(Truck("TruckTrailerPrefab", 0, 0, 0), "Cars/TruckTrailerPrefab");
			Host.MakePrefab(ForkLift(), "Cars/ForkLift_1");
		}

		/// <summary>A vehicle as MainCarScript switches into it: tag Player, the driving scripts, lens flares, four
		/// wheel hubs, the body collider under "Colliders" and the hidden direction "Arrow".</summary>
		static GameObject Vehicle(Transform parent, string name, float x, float z, Vector3 body, Vector3 centre)
		{
			GameObject v = Ui.Node(parent, name, x, 0, z);
			v.tag = "Player";
			v.AddComponent<Rigidbody>();
			CarUserControl user = v.AddComponent<CarUserControl>();
			user.LenseFlare_1 = Ui.Node(v.transform, "LenseFlare_1", -0.7f, 0.6f, -body.z / 2);
			user.LenseFlare_2 = Ui.Node(v.transform, "LenseFlare_2", 0.7f, 0.6f, -body.z / 2);
			v.AddComponent<ParkingSpot>();
			v.AddComponent<CarAudio>();
			Wheels(v, body);
			BoxCollider box = Ui.Node(v.transform, "Colliders").AddComponent<BoxCollider>();
			box.size = body;
			box.center = centre;
			GameObject arrow = Ui.Node(v.transform, "Arrow", 0, 3, 0);
			arrow.AddComponent<MeshRenderer>();
			arrow.AddComponent<DirectionalArrow>();
			return v;
		}
		static void Wheels(GameObject v, Vector3 body)
		{
			for (int i = 0; i < 4; i++)
			{
				GameObject hub = Ui.Node(v.transform, Hubs[i], i % 2 == 0 ? -body.x / 2 : body.x / 2, 0.4f, i < 2 ? -body.z / 3 : body.z / 3);
				hub.AddComponent<WheelCollider>().radius = 0.4f;
				hub.AddComponent<Wheel>();
			}
		}

		/// <summary>Truck_1 (its root beside its left door, the cab to its right) pulling Trailer_1, which carries
		/// the car check trigger, the doors and the ramp. The trailer rides on the truck's transform (a fixed hitch).</summary>
		public static GameObject Truck(string name, float x, float y, float z)
		{
			GameObject root = Ui.Node(null, name, x, y, z);
			root.AddComponent<Rigidbody>();
			GameObject truck = Vehicle(root.transform, "Truck_1", 0, 0, new Vector3(2.5f, 3, 6), new Vector3(2.5f, 0, 0));
			GameObject trailer = Ui.Node(truck.transform, "Trailer_1", 2.5f, 0, -11);
			trailer.AddComponent<Rigidbody>().isKinematic = true;
			Wheels(trailer, new Vector3(2.5f, 3, 14));
			// The floor (a low body, so cars can stand on the trailer) and the check of a car on it.
			BoxCollider floor = Ui.Node(trailer.transform, "TrailerBody", 0, -0.9f, 0).AddComponent<BoxCollider>();
			floor.size = new Vector3(2.5f, 0.2f, 14);
			BoxCollider check = Ui.Node(trailer.transform, "TrailerCarCheck", 0, 0, 0).AddComponent<BoxCollider>();
			check.size = new Vector3(2.5f, 2, 12);
			check.isTrigger = true;
			Ui.Node(trailer.transform, "TruckDoorsOpen", 0, 1, -7);
			Ui.Node(trailer.transform, "TruckDoorsClosed", 0, 1, -7).SetActive(false);
			Ui.Node(trailer.transform, "TruckRamp", 0, 0, -9);
			return root;
		}

		/// <summary>ForkLift_1: FLarm2 (the mast, lifted 0.9..2.55) holding FLarm3 (the carriage, -0.8..0.8) holding
		/// the fork trigger (on the ground when down), the fork plate a crate rests on (just under the ground when down, out of
		/// reach of the ray) and in it the down-prevention ray (RayCaster1) and RayCaster2.</summary>
		static GameObject ForkLift()
		{
			GameObject lift = Vehicle(null, "ForkLift_1", 0, 0, new Vector3(1.4f, 2, 2.2f), Vector3.zero);
			GameObject arm2 = Ui.Node(lift.transform, "FLarm2", 0, 0.9f, 0.09987152f);
			GameObject arm3 = Ui.Node(arm2.transform, "FLarm3", 0, -0.8f, 0);
			GameObject fork = Ui.Node(arm3.transform, "Fork", 0, 0, 1.5f);
			BoxCollider box = fork.AddComponent<BoxCollider>();
			box.size = new Vector3(1.2f, 0.2f, 1.2f);
			box.isTrigger = true;
			BoxCollider plate = Ui.Node(fork.transform, "ForkPlate", 0, -0.16f, 0).AddComponent<BoxCollider>();
			plate.size = new Vector3(1.2f, 0.08f, 1.2f);
			fork.AddComponent<ForkLiftItemOnFork>();
			// The ray starts 1 cm above the ground when the forks are down: it sees the ground there (checked every third
			// frame, it could miss the 2 cm above the ground while the forks come down 2 cm a frame).
			Ui.Node(fork.transform, "RayCaster1", 0, -0.09f, 0.5f).AddComponent<ForkLiftDownPrevention>();
			Ui.Node(fork.transform, "RayCaster2", 0, -0.09f, -0.5f);
			return lift;
		}
	}
}

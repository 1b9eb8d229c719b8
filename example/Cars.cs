// The Resources prefabs of the cars (Cars/Car_N) with the parts the scripts find on them, and the
// blank paint and glass materials (Materials/Body_N, Materials/Glass_N) and decals (Decals/Car_N/..).
using UnityEngine;

namespace Example
{
	public static partial class Cars
	{
		/// <summary>The cars the customize screen sells (Car_Cost_1..20, btncar1..20) and the garage spawns.</summary>
		public const int Count = 20;
		/// <summary>Paints and glasses the customize screen offers (Bought_Paint_1..10, Bought_Glass_1..10).</summary>
		public const int Paints = 10;
		static readonly string[] Hubs = { "Wheel Hub Back Left", "Wheel Hub Back Right", "Wheel Hub Front Left", "Wheel Hub Front Right" };

		/// <summary>Builds every car prefab once, at start; the driving parts come from AddDrivingParts.</summary>
		public static void Register()
		{
			for (int n = 1; n <= Paints; n++)
			{
				Host.AddResource("Materials/Body_" + n, new Material(Shader.Find("Car Paint")) { name = "Body_" + n });
				Host.AddResource("Materials/Glass_" + n, new Material(Shader.Find("Car Glass")) { name = "Glass_" + n });
			}
			for (int n = 1; n <= Count; n++)
			{
				// FindDecals puts each decal at the number its name ends in (two digits, 1..12).
				for (int d = 1; d <= 12; d++)
					Host.AddResource("Decals/Car_" + n + "/Decal_" + d.ToString("00"), Ui.Blank("Decal_" + d.ToString("00")));
				GameObject car = Car(n);
				AddDrivingParts(car);
				Host.MakePrefab(car, "Cars/Car_" + n);
			}
		}

		static GameObject Car(int n)
		{
			GameObject car = Ui.Node(null, "Car_" + n);
			CarUserControl user = car.AddComponent<CarUserControl>();
			car.AddComponent<Rigidbody>();
			car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4.5f);
			user.APzero = Ui.Blank("APzero");
			user.CarPrice = 10000;
			user.BodyShaderNum = 0;
			user.Body = Painted(car, "Body");
			user.Door1 = Painted(car, "Door1");
			user.Door2 = Painted(car, "Door2");
			user.LenseFlare_1 = Ui.Node(car.transform, "LenseFlare_1", -0.7f, 0.6f, -2.2f);
			user.LenseFlare_2 = Ui.Node(car.transform, "LenseFlare_2", 0.7f, 0.6f, -2.2f);
			for (int i = 0; i < 4; i++)
			{
				float x = i % 2 == 0 ? -0.8f : 0.8f, z = i < 2 ? -1.4f : 1.4f;
				GameObject hub = Ui.Node(car.transform, Hubs[i], x, 0.35f, z);
				hub.AddComponent<WheelCollider>().radius = 0.35f;
				hub.AddComponent<Wheel>();
				typeof(CarUserControl).GetField("Wheel_" + (i + 1)).SetValue(user, Ui.Node(car.transform, "Wheel_" + (i + 1), x, 0.35f, z));
			}
			Plate(car, "LicensePlateFront", 2.25f);
			Plate(car, "LicensePlateBack", -2.25f);
			return car;
		}

		/// <summary>A body part with the paint and glass SetCarCustomization swaps (and a third slot car 3's doors use for glass).</summary>
		static GameObject Painted(GameObject car, string name)
		{
			GameObject part = Ui.Node(car.transform, name);
			Material body = (Material)Resources.Load("Materials/Body_1"), glass = (Material)Resources.Load("Materials/Glass_1");
			part.AddComponent<MeshRenderer>().materials = new[] { body, glass, glass };
			part.AddComponent<RenderCubemapReflection>();
			return part;
		}

		static void Plate(GameObject car, string name, float z)
		{
			Ui.Node(Ui.Node(car.transform, name, 0, 0.4f, z).transform, "TXT").AddComponent<TextMesh>();
		}

		/// <summary>What GameLevel needs on a car besides the customize parts (another file fills it in).</summary>
		static partial void AddDrivingParts(GameObject car);
	}
}

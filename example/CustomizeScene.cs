// The "CustomizeMenu" scene: the garage where the player picks, paints and buys cars. CustomizeMenu
// finds its buttons by name under the pointer, so each button gets its own spot on a grid; the
// car itself comes from the Cars/Car_N prefabs. MENU_SETTINGS, GoogleGamesManager and MenuSong
// come along from the menu.
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static class CustomizeScene
	{
		/// <summary>
		/// Counts the grid spots Button has handed out so far; every button made in the scene takes
		/// the next one, whatever panel it sits in.
		/// </summary>
		static int spot;

		public static void Build()
		{
			// Starts each build at spot 0, the grid's top-left corner, so the same button lands on
			// the same spot every time the scene is built.
			spot = 0;
			GameObject cam = Ui.Node(null, "CustomCam");
			// The main camera hangs under CustomCam, which the menu receives below, so moving
			// CustomCam moves the view.
			Ui.MainCamera(Vector3.zero).transform.parent = cam.transform;
			Transform ui = Ui.Root();
			CustomizeMenu menu = Ui.Node(null, "CustomizeMenuScript").AddComponent<CustomizeMenu>();
			menu.CustomCam = cam;
			menu.ClickSound = Ui.Clip("Click");
			menu.BuySound = Ui.Clip("Buy");
			menu.EditSound = Ui.Clip("Edit");
			menu.PaintSound = Ui.Clip("Paint");
			menu.TransitionSound = Ui.Clip("Transition");
			menu.APzero = Ui.Blank("APzero");
			// Each public field of CustomizeMenu whose name starts with "btn" gets a blank picture
			// named after that field.
			foreach (FieldInfo f in typeof(CustomizeMenu).GetFields())
				if (f.Name.StartsWith("btn")) f.SetValue(menu, Ui.Blank(f.Name));
			// These counts come from Cars, so the menu offers as many cars, paints and glasses as
			// Cars.Register made prefabs and materials; the 12 decals match the Decal_01..12 made
			// for each car.
			menu.TotalCarAmmount = Cars.Count;
			menu.TotalPaintAmmount = menu.TotalGlassAmmount = menu.TotalNeonAmmount = Cars.Paints;
			menu.TotalWheelAmmount = 14;
			menu.TotalDecalAmmount = 12;

			Ui.Label(ui, "MoneyLabel", 0, 330);
			Buttons(ui, "RewardAdsButton", "Shop_btn", "more_btn", "BackButton");
			menu.DoneB = Button(ui, "DoneButton");
			menu.SelectMenu = Menu(ui, "SelectMenu", 0, "SelectCarMenu", "SelectPaintMenu", "SelectDecalsMenu", "SelectWheelMenu", "SelectGlassMenu", "SelectLicensePlateMenu", "SelectPlay");
			menu.CarMenu = Menu(ui, "CarMenu", 0, "PreviousCar", "NextCar");
			menu.PaintMenu = Menu(ui, "PaintMenu", 0, "SelectedBody_1", "PreviousPaint", "NextPaint", "PreviousDecal", "NextDecal");
			// SelectedBody_1 was made by the Menu call above as a direct child of PaintMenu, which
			// is why Find locates it by its bare name.
			menu.SelectedBody_1 = menu.PaintMenu.transform.Find("SelectedBody_1").gameObject;
			menu.WheelMenu = Menu(ui, "WheelMenu", 0, "SelectWheelB", "SelectWheelColorB", "PreviousWheel", "NextWheel", "PreviousWheelColor", "NextWheelColor");
			menu.GlassMenu = Menu(ui, "GlassMenu", 0, "PreviousGlass", "NextGlass");
			menu.NeonMenu = Menu(ui, "NeonMenu", 0, "SelectGlassB", "SelectNeonB");

			menu.LicensePlateMenu = Menu(ui, "LicensePlateMenu", 0);
			menu.LicensePlateInput = Button(menu.LicensePlateMenu.transform, "LicensePlateInput");
			menu.LicensePlateInput.AddComponent<UIInput>().savedAs = "LicensePlateInput";
			menu.PlateLock = Menu(menu.LicensePlateMenu.transform, "PlateLock", 0, "LicensePlateUnlock");
			menu.PlateUnlock = Ui.Node(menu.LicensePlateMenu.transform, "PlateUnlock");

			menu.IconHolder = Ui.Node(ui, "IconHolder");
			for (int i = 1; i <= 6; i++)
			{
				GameObject icon = Button(menu.IconHolder.transform, "Icon_" + i);
				Ui.Texture(icon.transform, "Background", 0, 0);
				Ui.Label(icon.transform, "Locked", 0, 0, "locked");
				// Fills Icon_1..Icon_6 by name; GetField returns null for a name the class lacks,
				// so the loop's count must match those fields.
				typeof(CustomizeMenu).GetField("Icon_" + i).SetValue(menu, icon);
			}
			menu.Icon_Left = Button(ui, "Icon_Left");
			menu.Icon_Right = Button(ui, "Icon_Right");
			menu.Icon_Unlock = Button(ui, "Icon_Unlock");
			Ui.Texture(menu.Icon_Unlock.transform, "UnlockBG", 0, 0);
			Ui.Label(menu.Icon_Unlock.transform, "CostLabel", 0, 0);

			// Each popup sits nearer the camera than the one before, so NotEnoughMoney at -40 lies
			// in front of all the others.
			menu.SpecialOffer = Menu(ui, "SpecialOffer", -10, "OfferBG", "OfferQuit");
			menu.SpecialOffer.SetActive(false);
			menu.LimitedOffer = Menu(ui, "LimitedOffer", -20, "LimitedBG", "LimitedQuit");
			menu.LimitedOffer.AddComponent<sale>().time = Ui.Label(menu.LimitedOffer.transform, "SaleTime", 0, 250);
			menu.RGO = Menu(ui, "RateBox", -30, "Rate_Yes", "Rate_Later", "Rate_Never");
			menu.RGO.AddComponent<ratebox>();
			menu.NMM = Menu(ui, "NotEnoughMoney", -40, "Money_No", "Money_Yes");
			menu.NMM.SetActive(false);
			Ui.Curtain(ui);
		}

		/// <summary>A panel holding the named buttons; popups come nearer the camera (negative z).</summary>
		static GameObject Menu(Transform parent, string name, float z, params string[] buttons)
		{
			GameObject menu = Ui.Node(parent, name, 0, 0, z);
			// The panel's buttons draw from the shared spot counter, so they continue the grid
			// instead of starting it again.
			Buttons(menu.transform, buttons);
			return menu;
		}

		static void Buttons(Transform parent, params string[] names)
		{
			foreach (string name in names) Button(parent, name);
		}

		/// <summary>A button on the next free spot of a 9 x 11 grid over the screen.</summary>
		static GameObject Button(Transform parent, string name)
		{
			int i = spot++;
			// Spot 10, for example, gives column 10 % 9 = 1 and row 10 / 9 = 1, which places it at
			// x = -560 + 140 = -420 and y = 300 - 60 = 240.
			return Ui.Button(parent, name, -560 + i % 9 * 140, 300 - i / 9 * 60);
		}
	}
}

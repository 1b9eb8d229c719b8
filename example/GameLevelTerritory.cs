// The territory parts of "GameLevel": the area's buildings far west of the road (one of them a gun
// shop) with their indicators and entrances, the building menu, the owned-buildings list, the
// attack, result and bomb menus, the squad's hire menu and the HUD buttons that open them.
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static partial class GameLevelScene
	{
		/// <summary>Each building: id, type, first owner (family 1 is the player's), guards. They stand 30 m apart along z, each
		/// halfway between two mission spots (15 m apart at x -40), so a walk due west from the road reaches its entrance.</summary>
		static readonly int[,] TerritoryBuildings = { { 1, 1, 1, 2 }, { 2, 3, 1, 1 }, { 3, 2, 2, 2 }, { 4, 8, 3, 1 }, { 5, 4, 4, 3 }, { 6, 9, 2, 4 } };

		static partial void Territory()
		{
			Transform ui = GameObject.Find("UI Root").transform;
			HUD_CameraScript hud = ui.GetComponent<HUD_CameraScript>();
			TerritoryIcons();
			for (int i = 0; i < TerritoryBuildings.GetLength(0); i++) TerritoryBuilding(TerritoryBuildings[i, 0], TerritoryBuildings[i, 1], TerritoryBuildings[i, 2], TerritoryBuildings[i, 3], 7.5f + 30 * i);

			hud.BuildingMenu = TerritoryMenu<BuildingMenu>(ui, "BuildingMenu", "BuyGuard", "UpgradeBuildingIG", "UpgradeBuildingSS", "UpgradeGuardIG", "UpgradeGuardSS", "CloseMenu").gameObject;
			AttackMenu attack = TerritoryMenu<AttackMenu>(ui, "AttackMenu", "Attack", "Retreat");
			attack.WaitAMomentMenu = Ui.Node(attack.transform, "WaitAMomentMenu");
			attack.WaitAMomentMenu.SetActive(false);
			hud.AttackMenu = attack.gameObject;
			hud.AttackCompletedMenu = TerritoryMenu<AttackCompletedMenu>(ui, "AttackCompletedMenu", "Retreat", "OpenBuildingMenu", "CloseMenu").gameObject;
			hud.BombMenu = TerritoryMenu<BombMenu>(ui, "BombMenu", "Bomb2", "Bomb3", "Bomb4", "CloseMenu").gameObject;
			OpenBuildingSlider list = TerritoryList(ui);
			hud.BuildingSliderMenu = list.gameObject;

			// The core's hire menu gets its labels, pictures and buttons.
			HireGangstersMenu hire = hud.HireGangstersMenu.GetComponent<HireGangstersMenu>();
			TerritoryLabels(hire, hire.transform, -300, 250, 0, -40);
			hire.GangsterUpgradeIG = Ui.Texture(hire.transform, "GangsterUpgradeIG", 300, 250, 60, 60);
			hire.GangsterUpgradeSS = Ui.Texture(hire.transform, "GangsterUpgradeSS", 400, 250, 60, 60);
			TerritoryButtons(hire, "HG1", "HG2", "HG3", "HG4", "HG5", "HG6", "HG7", "HG8", "HG9", "HG10", "UpgradeGangsters_1IG", "UpgradeGangsters_1SS", "CloseMenu");

			Click(ui, "Gangsters_btn", -200, 160, hud, "OnClickHireGangsters", 100, 50);
			Click(ui, "Buildings_btn", -80, 160, list, "OpenMenu", 100, 50);
			Click(ui, "Bomb_btn", 40, 160, hud, "OpenBombMenu", 100, 50);
			Click(ui, "Assassin_btn", 160, 160, hud, "OpenAssassinMenu", 100, 50);
		}

		/// <summary>Indicators/GI: the icons AreaBuildingScript and ReplaceIndicators take out of a copy (meshes shown once placed).</summary>
		static void TerritoryIcons()
		{
			GameObject gi = Ui.Node(null, "GI");
			string icons = "parking_point Gun Money Package Taxi Car Family_1 Family_2 Family_3 Family_4 Strenght_1 Strenght_2 Strenght_3 Strenght_4 Strenght_5";
			foreach (string icon in icons.Split(' ')) Ui.Node(gi.transform, "Icon_" + icon).AddComponent<MeshRenderer>().enabled = false;
			Host.MakePrefab(gi, "Indicators/GI");
		}

		/// <summary>A building at x -90 with its minimap item, the three indicators above it and, 8 m east, its entrance (indicator and trigger).</summary>
		static void TerritoryBuilding(int id, int type, int owner, int guards, float z)
		{
			GameObject go = Ui.Node(null, "Building_ID_" + id, -90, 0, z);
			AreaBuildingScript building = go.AddComponent<AreaBuildingScript>();
			building.Building_ID = id;
			building.BuildingType = type;
			building.OwnedByFamily = owner;
			building.Guards = guards;
			go.AddComponent<NJGMapItem>();
			Transform face = Ui.Node(go.transform, "FaceToCamera", 0, 12, 0).transform;
			Ui.Node(face, "FamilyIndicator", -2, 0, 0);
			Ui.Node(face, "StrengthIndicator", 0, 0, 0);
			Ui.Node(face, "BuildingIndicator", 2, 0, 0);
			Ui.Node(go.transform, "EnterIndicator", 8, 0.1f, 0);
			Trigger(Ui.Node(go.transform, "EnterBuildingCollider", 8, 0, 0), new Vector3(4, 2, 4));
		}

		/// <summary>A menu in front of the HUD and behind the text pop-up: its script, a label for each of its label fields, and its buttons.</summary>
		static T TerritoryMenu<T>(Transform ui, string name, params string[] buttons) where T : MonoBehaviour
		{
			T menu = Ui.Node(ui, name, 0, 0, -25).AddComponent<T>();
			TerritoryLabels(menu, menu.transform, -300, 250, 0, -40);
			TerritoryButtons(menu, buttons);
			return menu;
		}
		/// <summary>Buttons named after the menu's methods they call, in rows of seven from y -200 down (clear of the text pop-up's buttons).</summary>
		static void TerritoryButtons(MonoBehaviour menu, params string[] methods)
		{
			for (int i = 0; i < methods.Length; i++) Click(menu.transform, methods[i], -450 + 150 * (i % 7), -200 - 70 * (i / 7), menu, methods[i]);
		}
		/// <summary>A label named after each empty UILabel field of the script, from (x, y) on by (dx, dy).</summary>
		static void TerritoryLabels(MonoBehaviour script, Transform parent, float x, float y, float dx, float dy)
		{
			int i = 0;
			foreach (FieldInfo f in script.GetType().GetFields())
				if (f.FieldType == typeof(UILabel) && f.GetValue(script) == null)
				{
					f.SetValue(script, Ui.Label(parent, f.Name, x + dx * i, y + dy * i));
					i++;
				}
		}

		/// <summary>The owned-buildings list ("Scroll View" with its "UIWrap Content", entries 100 px apart from the top) and the
		/// BuildingSlider/BuildingSlider entry it fills the list with: a clickable row of labels.</summary>
		static OpenBuildingSlider TerritoryList(Transform ui)
		{
			OpenBuildingSlider list = Ui.Node(ui, "BuildingSliderMenu", 0, 0, -25).AddComponent<OpenBuildingSlider>();
			GameObject view = Ui.Node(list.transform, "Scroll View");
			view.AddComponent<UIPanel>();
			Ui.Node(view.transform, "UIWrap Content", 0, 260).AddComponent<UIWrapContent>().itemSize = 100;
			Click(list.transform, "CloseMenu", 500, -300, list, "CloseMenu");

			GameObject entry = Ui.Button(null, "BuildingSlider", 0, 0, 600, 80);
			TerritoryLabels(entry.AddComponent<SliderBuilding>(), entry.transform, -270, 0, 90, 0);
			Host.MakePrefab(entry, "BuildingSlider/BuildingSlider");
			return list;
		}
	}
}

// The territory jobs (J21-J24) through the level as the example builds it and typed input, and the
// rules they rest on: AreaManager's ownership counts, CheckForBuildingType keeping the building's id,
// the day's income, and the bomb and assassin counters stopping a family's attacks.
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	/// <summary>
	/// Drives the territory features through a level started by Play's helpers, using typed click
	/// and wait commands, and checks menu labels, the Saves object and PlayerPrefs keys. Each test
	/// calls Level, which resets the engine first, and then reuses that one running level for its
	/// steps. Helpers below find buildings by their scene name, read the pop-up text and walk into
	/// an entrance. Tests run one at a time because they share one engine.
	/// </summary>
	public class TerritoryTests
	{
		/// <summary>Sets the saved day timer so that the day ends this many seconds after Level returns (the level's start runs the clock 3 s).</summary>
		static void DayEndsIn(float seconds) { PlayerPrefs.SetFloat("DayTimer", 120 - 3 - seconds); }
		/// <summary>Saves building 4 (the gun shop) as the player's, with one guard, at level 1.</summary>
		static void OwnGunShop() { foreach (string key in new[] { "OwnedByFamily", "Guards", "BuildingLevel", "GuardsLevel" }) PlayerPrefs.SetInt("AreaBuilding_4_" + key, 1); }
		/// <summary>
		/// Buildings are found by their scene name "Building_ID_" plus the id.
		/// </summary>
		static AreaBuildingScript Building(int id) { return Obj("Building_ID_" + id).GetComponent<AreaBuildingScript>(); }
		/// <summary>
		/// Gives an empty string when no pop-up is showing, so asserting "" means no message
		/// appeared.
		/// </summary>
		static string PopUp() { return Obj("TextPopUp").activeSelf ? Label("Info") : ""; }
		/// <summary>The walker steps away, then into the building's entrance.</summary>
		static void Enter(int id)
		{
			// Moves the walker far off first, so a second Enter of the same building (as in the
			// attack test) again starts from outside the entrance.
			Transform walker = Obj("CharacterPrefab(Clone)").transform;
			walker.position = new Vector3(-70, walker.position.y, -20);
			Do("wait 0.1");
			Vector3 door = Obj("Building_ID_" + id).transform.Find("EnterBuildingCollider").position;
			// Only x and z come from the door; the walker keeps its own height.
			walker.position = new Vector3(door.x, walker.position.y, door.z);
			Do("wait 0.1");
		}

		[Fact]
		public void AnOwnedBuildingsMenuBuysGuardsAndUpgradesTheListOpensItAndADayPaysItsIncome()
		{
			// DayEndsIn(6) saves the timer at 120 - 3 - 6 = 111; the level's start runs it to 114,
			// so the day ends 6 s later, during the wait below.
			Level(5, () => { DayEndsIn(6); OwnGunShop(); });
			Saves.Money = 10000;
			// Building 1 opens BuildingMenu rather than AttackMenu, so it is already the player's.
			Enter(1);
			Assert.True(Obj("BuildingMenu").activeSelf);
			Assert.True(Saves.Pause);
			Assert.Equal("Resident", Label("TitleLabel"));
			Assert.Equal("1/3", Label("BuildingLevel"));
			Assert.Equal("2", Label("GangsterAmmount"));
			Assert.Equal("100", Label("ProducingMoneyLabel"));
			// Three upgrade clicks take the building level only from 1 to 3, its maximum of 3;
			// with the guard, 10000 drops to 3900.
			Do("click BuyGuard", "click UpgradeBuildingIG", "click UpgradeBuildingIG", "click UpgradeBuildingIG");
			Assert.Equal("3", Label("GangsterAmmount"));
			Assert.Equal("3/3", Label("BuildingLevel"));
			Assert.Equal("250", Label("ProducingMoneyLabel"));
			Assert.Equal(3900, Saves.Money);
			Do("click UpgradeGuardIG");
			Assert.Equal("2", Label("GangsterLevel"));
			// The guard upgrade takes 250, and the label writes 3650 with a dot as the thousands
			// separator.
			Assert.Equal("3.650", Label("MoneyLabel"));
			Assert.Equal(new[] { 3, 3, 2 }, new[] { PlayerPrefs.GetInt("AreaBuilding_1_Guards"), PlayerPrefs.GetInt("AreaBuilding_1_BuildingLevel"), PlayerPrefs.GetInt("AreaBuilding_1_GuardsLevel") });
			Saves.Money = 50;
			Do("click BuyGuard");
			Assert.Equal("You do not have enough money!", PopUp());
			// Resume_btn closes the pop-up; CloseMenu closes the menu and ends the pause.
			Do("click Resume_btn", "click CloseMenu");
			Assert.False(Obj("BuildingMenu").activeSelf);
			Assert.False(Saves.Pause);

			Do("click Buildings_btn", "wait 0.1");
			string[] owned = { "Resident", "Casino", "Gun Shop" };
			// List rows are named "00", "01" and so on, in this order.
			for (int i = 0; i < owned.Length; i++) Assert.Equal(owned[i], Obj("0" + i).transform.Find("TitleLabel").GetComponent<UILabel>().text);
			Do("click 01");
			Assert.False(Obj("BuildingSliderMenu").activeSelf);
			Assert.Equal("Casino", Label("TitleLabel"));
			int spins = PlayerPrefs.GetInt("CasinoSpin");
			Do("click CloseMenu", "wait 8");
			// At the day's end, the 50 left plus the three owned buildings' income (250 from the
			// upgraded Resident) gives 1400, and the casino's spin counter goes up by one.
			Assert.Equal(50 + 250 + 300 + 800, Saves.Money);
			Assert.Equal(spins + 1, PlayerPrefs.GetInt("CasinoSpin"));
			Assert.Equal("1.400", Label("MoneyLabel"));
			NoErrors();
		}

		[Fact]
		public void ARivalBuildingIsAttackedWithTheSquadAndAWonOneBecomesThePlayers()
		{
			Level(5);
			Saves.AttackSquadMembers = 5;
			Saves.AttackSquadLevel = 4;
			Enter(4);
			Assert.True(Obj("AttackMenu").activeSelf);
			Assert.Equal("Gun Shop", Label("TitleLabel"));
			Do("click Retreat");
			Assert.False(Obj("AttackMenu").activeSelf);
			Assert.False(Saves.Pause);
			Enter(4);
			// The fight resolves after the "wait a moment" screen, within the 5 s wait.
			Do("click Attack");
			Assert.True(Obj("WaitAMomentMenu").activeSelf);
			Do("wait 5");
			Assert.True(Obj("AttackCompletedMenu").activeSelf);
			Assert.Equal("You won!", Label("TitleLabel"));
			Assert.Equal("1", Label("gangstersKilled"));
			Assert.Equal(1, Building(4).OwnedByFamily);
			Assert.Equal(1, PlayerPrefs.GetInt("AreaBuilding_4_OwnedByFamily"));
			// The car's AreaManager counts the won gun shop under type 8.
			Assert.Equal(1, Obj("Car").GetComponent<AreaManager>().OwnedBuildingType_8);
			Assert.Equal(5 - int.Parse(Label("GangstersLost")), Saves.AttackSquadMembers);
			Do("click OpenBuildingMenu");
			Assert.True(Obj("BuildingMenu").activeSelf);
			Assert.Equal("Gun Shop", Label("TitleLabel"));
			Do("click CloseMenu");

			// Level 1 gangsters against level 4 guards always lose.
			Building(5).GuardsLevel = 4;
			Saves.AttackSquadLevel = 1;
			Enter(5);
			Do("click Attack", "wait 5");
			Assert.Equal("You lost!", Label("TitleLabel"));
			Assert.Equal("0", Label("gangstersKilled"));
			Assert.Equal(4, Building(5).OwnedByFamily);
			Assert.Equal(0, Saves.AttackSquadMembers);
			// On a building still held by a rival, OpenBuildingMenu leads back to AttackMenu,
			// where an empty squad cannot attack.
			Do("click OpenBuildingMenu", "click Attack");
			Assert.True(Obj("AttackMenu").activeSelf);
			Assert.StartsWith("You need more gangsters!", PopUp());
			NoErrors();
		}

		[Fact]
		public void ABombOrAnAssassinStopsAFamilyForItsDaysAndCosts()
		{
			Level(5, () => DayEndsIn(4));
			Saves.Money = 2500;
			Do("click Bomb_btn");
			Assert.Equal("Bomb a family to deactivate it for 1 turn", Label("Title"));
			Do("click Bomb2");
			Assert.StartsWith("The bomb did some damage", PopUp());
			// A second bomb on a family that is already stopped is refused.
			Do("click Resume_btn", "click Bomb2");
			Assert.Equal("This family already has bin attacked, their operation are stopped for 1 days.", PopUp());
			Do("click Resume_btn", "click CloseMenu", "click Assassin_btn", "click Bomb3");
			Assert.Equal("You do not have enough money!", PopUp());
			Saves.Money = 2000;
			Do("click Resume_btn", "click Bomb3");
			// The assassin costs 2000, which is more than the bomb left, so the first try failed.
			Assert.StartsWith("The assasin did serious damage", PopUp());
			Assert.Equal(0, Saves.Money);
			// FD values are days stopped: 1 for the bomb, 3 for the assassin.
			Assert.Equal(new[] { 1, 3 }, new[] { PlayerPrefs.GetInt("FD2"), PlayerPrefs.GetInt("FD3") });
			Do("click Resume_btn", "click CloseMenu", "wait 6");
			// The day's end, 4 s in, lowers each by one.
			Assert.Equal(new[] { 0, 2 }, new[] { PlayerPrefs.GetInt("FD2"), PlayerPrefs.GetInt("FD3") });
			NoErrors();
		}

		[Fact]
		public void HiringAddsUpToFiveGangstersAndUpgradingNeedsAGunShopAndMoney()
		{
			Level(5);
			Saves.Money = 1500;
			Do("click Gangsters_btn");
			Assert.Equal("$1000", Label("HireCost"));
			Do("click HG1");
			Assert.Equal("", PopUp());
			Saves.AttackSquadMembers = 0;
			Saves.Money = 20000;
			// Six clicks cost 5000, five hires at 1000, because the sixth finds the squad full at
			// 5.
			for (int i = 1; i <= 6; i++) Do("click HG" + i);
			Assert.Equal("5/5", Label("GangsterAmmount"));
			Assert.Equal("5/5", Label("GangsterLabel"));
			Assert.Equal(15000, Saves.Money);
			Do("click UpgradeGangsters_1IG");
			Assert.StartsWith("You need a gunshop", PopUp());
			Building(4).OwnedByFamily = 1;
			// The SS button goes through a rewarded video, and none is available here.
			Do("click Resume_btn", "click UpgradeGangsters_1SS");
			Assert.True(Printed("Supersonic: no rewarded video is available"));
			// The two upgrades cost 6000 in all, and the next one is shown as 10000.
			Do("click UpgradeGangsters_1IG", "click UpgradeGangsters_1IG");
			Assert.Equal("3/4", Label("GangsterLevel"));
			Assert.Equal("$10000", Label("UpgradeCost"));
			Assert.Equal(9000, Saves.Money);
			Saves.Money = 10000;
			Do("click UpgradeGangsters_1IG");
			// Level 4 also needs the gun shop at building level 2.
			Assert.StartsWith("You need to upgrade your gun shop", PopUp());
			Building(4).BuildingLevel = 2;
			Do("click Resume_btn", "click UpgradeGangsters_1IG");
			Assert.Equal("4/4", Label("GangsterLevel"));
			Assert.Equal(0, Saves.Money);
			Assert.Equal(new[] { 5, 4 }, new[] { PlayerPrefs.GetInt("AttackSquadMembers"), PlayerPrefs.GetInt("AttackSquadLevel") });
			NoErrors();
		}

		[Fact]
		public void AtTheDaysEndARivalFamilyAttacksUnlessStoppedAndLeavingKeepsTheDayClock()
		{
			Level(5, () => { DayEndsIn(2); PlayerPrefs.SetInt("FD2", 1); PlayerPrefs.SetInt("FD4", 2); });
			Do("wait 3");
			// Families 2 and 4 are stopped, so exactly one battle is printed at the day's end.
			Assert.Equal(1, Count("a battle against"));
			Do("wait 2", "click Pause_btn", "click select_btn", "wait 2");
			Assert.Equal("level_selection", Application.loadedLevelName);
			// About 3 s of the new day had passed, so leaving saves the clock instead of resetting
			// it.
			Assert.InRange(PlayerPrefs.GetFloat("DayTimer"), 1.5f, 4.5f);
			NoErrors();
		}
	}
}

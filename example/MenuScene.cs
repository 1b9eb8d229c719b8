// The "menu" scene: the main menu's buttons and panels, and the objects that live across scenes
// (MENU_SETTINGS, GoogleGamesManager, MenuSong, the ad listener).
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the main menu scene in a fixed order. First come the objects outside the UI root: the
	/// settings with garage and Google services on, the Google manager with its achievement sound
	/// and ids, and the ad listener. Then the UI root gets the menu script, the song, the buttons
	/// and four overlay panels, with the loading curtain added last. The song must be created after
	/// the menu.
	/// </summary>
	public static class MenuScene
	{
		public static void Build()
		{
			Ui.MainCamera(new Vector3(0, 3, -10));
			MenuSettings settings = Ui.Node(null, "MENU_SETTINGS").AddComponent<MenuSettings>();
			settings.HasGarage = true;
			settings.UseGoogleServices = true;
			GoogleScript google = Ui.Node(null, "GoogleGamesManager").AddComponent<GoogleScript>();
			google.AchievementUnlocked = Ui.Clip("AchievementUnlocked");
			// The leaderboard and achievement ids: each field's own name.
			object ids = typeof(GoogleScript).GetField("GoogleServiceSettings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(google);
			// Writes each public instance field's own name into that field of the private settings
			// object, except "_1", which keeps its value.
			foreach (FieldInfo id in ids.GetType().GetFields()) if (id.Name != "_1") id.SetValue(ids, id.Name);
			Ui.Node(null, "AppLovinAddListener").AddComponent<AppLovinAdsListener>();

			Transform ui = Ui.Root();
			menu_script menu = Ui.Node(ui, "Menu").AddComponent<menu_script>();
			menu.ClickSound = Ui.Clip("Click");
			menu.TransitionSound = Ui.Clip("Transition");
			// After the menu, whose Start resets the music flag that the song's Start reads.
			MenuSongScript song = Ui.Node(null, "MenuSong").AddComponent<MenuSongScript>();
			song.MenuSong = Ui.Clip("MenuSong");
			song.GameSong = Ui.Clip("GameSong");
			song.GameSong2 = Ui.Clip("GameSong2");
			Ui.Button(ui, "play_btn", 0, -200, 200, 80);
			Ui.Button(ui, "Shop_btn", -300, -200);
			Ui.Button(ui, "more_btn", 300, -200);
			Ui.Button(ui, "Settings_Btn", 560, 300);
			Ui.Button(ui, "sound_btn", 420, 300);
			Ui.Button(ui, "Like_btn", -560, 300);
			Ui.Button(ui, "BackButton", -420, 300);
			Ui.Button(ui, "ach_btn", -560, -300);
			Ui.Button(ui, "Menu_Highscore_Button", -400, -300);

			// The settings, quit, first-login and daily-bonus panels sit at z -10, -20, -30 and
			// -40, each 10 units nearer the UI camera than the one before.
			menu.SettingsMenu = Ui.Node(ui, "SettingsMenu", 0, 0, -10);
			Transform s = menu.SettingsMenu.transform;
			Ui.Label(s, "MoneyLabel", 0, 200);
			// Each flag texture is a 20 by 20 child at the centre of its button, and the menu
			// keeps the texture's game object.
			menu.S1 = Ui.Texture(Ui.Button(s, "QualityButton", -200, 100).transform, "S1", 0, 0, 20, 20).gameObject;
			menu.S2 = Ui.Texture(Ui.Button(s, "MuteSound", 0, 100).transform, "S2", 0, 0, 20, 20).gameObject;
			menu.S3 = Ui.Texture(Ui.Button(s, "MuteMusic", 200, 100).transform, "S3", 0, 0, 20, 20).gameObject;

			menu.QuitMenu = Ui.Node(ui, "QuitMenu", 0, 0, -20);
			Ui.Button(menu.QuitMenu.transform, "QuitYes", -100, 0);
			Ui.Button(menu.QuitMenu.transform, "QuitNo", 100, 0);

			GameObject login = Ui.Node(ui, "FirstLogin", 0, 0, -30);
			Ui.Button(login.transform, "LoginYes", -100, -80);
			Ui.Button(login.transform, "LoginNo", 100, -80);

			dailybonus bonus = Ui.Node(ui, "DailyBonus", 0, 0, -40).AddComponent<dailybonus>();
			Ui.Texture(bonus.transform, "background", 0, 0, 600, 400);
			bonus.BuySound = Ui.Clip("Buy");
			// Check_1 to Check_7 are looked up by name; if one is not a public field, GetField
			// returns null and the call throws.
			for (int a = 1; a <= 7; a++) bonus.GetType().GetField("Check_" + a).SetValue(bonus, Ui.Blank("Check_" + a));

			Ui.Curtain(ui);
		}
	}
}

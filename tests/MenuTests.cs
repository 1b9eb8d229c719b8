// The main menu's jobs (J1-J5) through the menu scene and typed input, and the save rules they rest on.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class MenuTests
	{
		[Fact]
		public void FirstLaunchMakesTheSaveAndSettingsFlipTheirFlags()
		{
			Start();
			// A first launch prints the new-save line, marks the save with 5, owns car 1, and
			// stores today's day of year as FirstDay.
			Assert.True(Printed("New save!"));
			Assert.Equal(5, PlayerPrefs.GetInt("SAVEHERE"));
			Assert.True(Saves.Bought_Car_1);
			Assert.Equal(1, PlayerPrefs.GetInt("Bought_Car_1"));
			Assert.Equal(1, PlayerPrefs.GetInt("Car_7_FirstSave"));
			Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("FirstDay"));

			Saves.Money = 12345;
			Do("click Settings_Btn");
			Assert.True(Obj("SettingsMenu").activeSelf);
			// Money is grouped by thousands with a dot: 12345 shows as 12.345.
			Assert.Equal("12.345", Obj("MoneyLabel").GetComponent<UILabel>().text);
			// Each toggle stores 1; muting sound also sets the listener volume to 0.
			Do("click QualityButton", "click MuteSound", "click MuteMusic");
			Assert.Equal(1, PlayerPrefs.GetInt("HighQualityCars"));
			Assert.Equal(1, PlayerPrefs.GetInt("MuteSound"));
			Assert.Equal(0f, AudioListener.volume);
			Assert.Equal(1, PlayerPrefs.GetInt("MuteMusic"));
			// The quality indicator turns opaque; unmuting sound hides S2 and restores volume 1.
			Assert.Equal(1f, Obj("S1").GetComponent<UITexture>().color.a);
			Do("click MuteSound");
			Assert.Equal(0f, Obj("S2").GetComponent<UITexture>().color.a);
			Assert.Equal(1f, AudioListener.volume);
			NoErrors();
		}

		[Fact]
		public void EscapeAndBackCloseSettingsThenToggleTheQuitPanel()
		{
			Start();
			// The first escape only closes settings; the next escape opens the quit panel.
			Do("click Settings_Btn", "key escape");
			Assert.False(Obj("SettingsMenu").activeSelf);
			Assert.False(Obj("QuitMenu").activeSelf);
			Do("key escape");
			Assert.True(Obj("QuitMenu").activeSelf);
			Do("click QuitNo");
			Assert.False(Obj("QuitMenu").activeSelf);
			// BackButton opens the quit panel as escape does, and QuitYes asks the host to quit.
			Do("click BackButton");
			Assert.True(Obj("QuitMenu").activeSelf);
			Do("click QuitYes");
			Assert.True(Host.QuitRequested);
		}

		[Fact]
		public void LikePaysOnceAndMoreGamesOpensTheStore()
		{
			Start();
			// Both clicks open the link, but only the first pays 1000, and the money is saved at
			// once.
			Do("click Like_btn", "click Like_btn");
			Assert.Equal(2, Count("open URL https://www.facebook.com/"));
			Assert.Equal(1000, Saves.Money);
			Assert.Equal(1000, PlayerPrefs.GetInt("Money"));
			Do("click more_btn");
			// More games opens the store page for this app's bundle identifier.
			Assert.True(Printed("open URL market://details?id=" + Application.bundleIdentifier));
			// The sound button mutes and shows the S2 indicator.
			Do("click sound_btn");
			Assert.Equal(1, PlayerPrefs.GetInt("MuteSound"));
			Assert.Equal(1f, Obj("S2").GetComponent<UITexture>().color.a);
		}

		[Fact]
		public void DailyBonusPaysTheDaysRewardOnceAndClosesOnAClick()
		{
			// An existing save three days after FirstDay, at reward step 2, pays 1000 and moves
			// the step to 3.
			Start(() =>
			{
				PlayerPrefs.SetInt("SAVEHERE", 5);
				PlayerPrefs.SetInt("FirstDay", DateTime.Now.AddDays(-3).DayOfYear);
				PlayerPrefs.SetInt("DailyReward", 2);
			});
			Assert.Equal(1000, Saves.Money);
			Assert.Equal(3, PlayerPrefs.GetInt("DailyReward"));
			Assert.True(Obj("DailyBonus").activeSelf);
			// After play, the bonus panel can no longer be found, and day 3 is logged.
			Do("click play_btn");
			Assert.Null(GameObject.Find("DailyBonus"));
			Assert.True(Printed("Analytics event: DailyBonus / 3"));

			// A launch on FirstDay itself shows no bonus and pays nothing.
			Start(() => { PlayerPrefs.SetInt("SAVEHERE", 5); PlayerPrefs.SetInt("FirstDay", DateTime.Now.DayOfYear); });
			Assert.Null(GameObject.Find("DailyBonus"));
			Assert.Equal(0, Saves.Money);
		}

		[Fact]
		public void PlayClosesTheCurtainAndLoadsTheGarage()
		{
			Start();
			// Half a second after play, the garage is loaded and scene number 1 is stored.
			Do("click play_btn", "wait 0.5");
			Assert.Equal("CustomizeMenu", Application.loadedLevelName);
			Assert.Equal(1, PlayerPrefs.GetInt("LoadSceneNumber"));
		}

		[Fact]
		public void MenuSongSurvivesSceneLoadsAndTheLevelSwitchesToTheGameSong()
		{
			Start();
			// The menu song starts at volume 0.3.
			MenuSongScript song = Obj("MenuSong").GetComponent<MenuSongScript>();
			Assert.Equal(0.3f, song.MenuSongSoundSource.volume);
			Assert.True(song.MenuSongSoundSource.isPlaying);
			Do("click play_btn", "wait 3");
			Assert.Equal("CustomizeMenu", Application.loadedLevelName);
			// The same component is found after the load, so the song object carries over between
			// scenes.
			Assert.Same(song, Obj("MenuSong").GetComponent<MenuSongScript>());
			Do("click SelectPlay", "wait 3", "click LevelButton_1", "wait 3");
			Assert.Equal("GameLevel", Application.loadedLevelName);
			// In the level, the menu song drops to 0 and the second game song plays at 0.3.
			Assert.Equal(0f, song.MenuSongSoundSource.volume);
			Assert.Equal(0.3f, song.GameSong2SoundSource.volume);
		}

		[Fact]
		public void SignInIsAskedButNeverGiven()
		{
			Start();
			Assert.True(Printed("PlayGameServices: init asked"));
			Assert.True(Obj("FirstLogin").activeSelf);
			// Yes stores the login choice and asks once for sign-in, which never succeeds;
			// FirstPlay is stored although no achievement is unlocked.
			Do("click LoginYes");
			Assert.False(Obj("FirstLogin").activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("LoginGooglePlus"));
			Assert.Equal(1, Count("sign-in asked, not signed in"));
			Assert.False(Printed("unlock achievement FirstPlay"));
			Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
			// The achievements and highscore buttons each ask for sign-in again, making 3.
			Do("click ach_btn", "click Menu_Highscore_Button");
			Assert.Equal(3, Count("sign-in asked, not signed in"));
		}

		[Fact]
		public void ASecondLaunchKeepsMoneyFlagsAndTheGaragesChoices()
		{
			// A temp file carries the PlayerPrefs of the first launch into the second.
			string file = Path.GetTempFileName();
			Start();
			Do("click Like_btn", "click Settings_Btn", "click QualityButton", "click MuteSound", "click MuteMusic", "key escape");
			// In the garage: a paint bought, the owned first paint chosen again, the plate unlocked and typed, then played.
			Do("click play_btn", "wait 3", "click SelectPaintMenu", "click NextPaint", "click Icon_Unlock", "click PreviousPaint", "click DoneButton");
			UIInput input = Obj("LicensePlateInput").GetComponent<UIInput>();
			// The plate ignores typing until it is unlocked.
			Do("click SelectLicensePlateMenu", "click LicensePlateInput", "type X");
			Assert.Equal("", input.value);
			Do("click LicensePlateUnlock", "click LicensePlateInput", "type GANG 1", "wait 0.1");
			Assert.Equal("GANG 1", Obj("Car_1(Clone)").transform.Find("LicensePlateBack/TXT").GetComponent<TextMesh>().text);
			Do("click DoneButton", "click SelectPlay", "wait 3", "click LevelButton_1", "wait 3");
			Assert.Equal("GameLevel", Application.loadedLevelName);
			// The typed plate also shows on the level's clone of car 1.
			Assert.Equal("GANG 1", Obj("Car_1(Clone)").transform.Find("LicensePlateBack/TXT").GetComponent<TextMesh>().text);
			NoErrors();

			// The saved prefs are loaded before the second start, and the file is deleted
			// afterwards.
			PlayerPrefs.SaveFile(file);
			Start(() => PlayerPrefs.LoadFile(file));
			File.Delete(file);
			Assert.False(Printed("New save!"));
			// 800 is what is left of the like's 1000 after the garage purchases.
			Assert.Equal(800, Saves.Money);
			Assert.Equal(1, PlayerPrefs.GetInt("HighQualityCars"));
			// Sound and music are on again at each launch: their indicators and the menu song say so.
			Assert.Equal(0f, Obj("S2").GetComponent<UITexture>().color.a);
			Assert.Equal(0f, Obj("S3").GetComponent<UITexture>().color.a);
			Assert.Equal(0.3f, Obj("MenuSong").GetComponent<MenuSongScript>().MenuSongSoundSource.volume);
			// A second like after relaunch pays nothing, so the pay-once flag is kept in the save.
			Do("click Like_btn");
			Assert.Equal(800, Saves.Money);
			Do("click play_btn", "wait 3");
			CarUserControl car = Obj("Car_1(Clone)").GetComponent<CarUserControl>();
			// Paint 1 is still chosen and paint 2 still owned, and the plate input shows the saved
			// text.
			Assert.Equal(1, car.SelectedPaint);
			Assert.True(car.Bought_Paint_2);
			Do("click SelectLicensePlateMenu");
			Assert.Equal("GANG 1", Obj("LicensePlateInput").GetComponent<UIInput>().value);
			NoErrors();
		}
	}
}

// Level selection's jobs (J7, J8) through the scenes as the example builds them, and the lock rules.
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class LevelSelectionTests
	{
		/// <summary>
		/// Returns the named child of a level button, such as its LVL, SCORE or Lock part.
		/// </summary>
		static GameObject Part(int level, string part) { return Obj("LevelButton_" + level).transform.Find(part).gameObject; }

		[Fact]
		public void AreaOneShowsScoresAndLocksAndAnUnlockedLevelStartsGameLevel()
		{
			Start();
			// Area 1 keeps the default of one unlocked level, and area 3 gets two.
			Saves.Area_1_Level_1_Score = 75;
			Saves.Area_3_LevelsUnlocked = 2;
			Do("click play_btn", "wait 3", "click SelectPlay", "wait 3");
			Assert.Equal("level_selection", Application.loadedLevelName);
			Assert.Equal("1", Part(1, "LVL").GetComponent<UILabel>().text);
			// Scores are padded to four digits: 75 shows as 0075.
			Assert.Equal("0075", Part(1, "SCORE").GetComponent<UILabel>().text);
			Assert.False(Part(1, "Lock").activeSelf);
			Assert.True(Part(2, "Lock").activeSelf);
			Assert.False(Obj("RateBox").activeSelf);
			// Clicking locked level 2 stays on the selection screen.
			Do("click LevelButton_2", "wait 1");
			Assert.Equal("level_selection", Application.loadedLevelName);
			// Window 2 locks even level 1, since area 2 has no unlocked levels; window 3 opens
			// level 2, since area 3 has two.
			Do("click Window_2");
			Assert.True(Part(1, "Lock").activeSelf);
			Do("click Window_3");
			Assert.False(Part(2, "Lock").activeSelf);
			NoErrors();
			// Starting a level stores its number and its area and loads GameLevel.
			Do("click LevelButton_2", "wait 1");
			Assert.Equal(2, PlayerPrefs.GetInt("current_lvl"));
			Assert.Equal(3, Saves.PlayArea);
			Assert.Equal("GameLevel", Application.loadedLevelName);
		}

		[Fact]
		public void AreasThreeAndFourOpenAtThirtyTwoAndFortyTwoLevels()
		{
			Start();
			// 25 levels in area 1 plus 7 in area 2 make 32, enough to open area 3 at one level;
			// area 4 needs 42, so its label counts 42 - 32 = 10 to go.
			Saves.Area_1_LevelsUnlocked = 25;
			Saves.Area_2_LevelsUnlocked = 7;
			Do("click play_btn", "wait 3", "click SelectPlay", "wait 3");
			Assert.Equal(1, Saves.Area_3_LevelsUnlocked);
			Assert.Equal(0, Saves.Area_4_LevelsUnlocked);
			Assert.Equal("", Obj("LTU1").GetComponent<UILabel>().text);
			Assert.Equal("10levels  to unlock", Obj("LTU2").GetComponent<UILabel>().text);
		}

		[Fact]
		public void RatePromptShowsFromFiveLevelsUntilNever()
		{
			Start();
			Saves.Area_1_LevelsUnlocked = 5;
			// Later in the garage still leaves the box to show on the selection screen, since five
			// levels are unlocked.
			Do("click play_btn", "wait 3", "click Rate_Later", "click SelectPlay", "wait 3");
			Assert.True(Obj("RateBox").activeSelf);
			// Escape from level selection goes back to the garage.
			Do("key escape", "wait 3");
			Assert.Equal("CustomizeMenu", Application.loadedLevelName);
			// Never stores 2, and the box no longer shows.
			Do("click Rate_Never", "click SelectPlay", "wait 3");
			Assert.Equal(2, PlayerPrefs.GetInt("AskForRating"));
			Assert.False(Obj("RateBox").activeSelf);
			// Back also returns to the garage.
			Do("click BackButton", "wait 3");
			Assert.Equal("CustomizeMenu", Application.loadedLevelName);
			NoErrors();
		}
	}
}

// The customize screen's job (J6) through the scene as the example builds it: browsing cars and
// parts, the purchase rules, offers, rate box and plate, and where its buttons lead.
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class CustomizeTests
	{
		/// <summary>
		/// Looks up the shown car's clone by its scene name, so it finds car n only while the
		/// garage is showing that car.
		/// </summary>
		static CarUserControl Car(int n) { return Obj("Car_" + n + "(Clone)").GetComponent<CarUserControl>(); }

		[Fact]
		public void NextAndPreviousStepThroughCarsAndPartsAndEscapeRevertsWhatIsNotOwned()
		{
			Start();
			Do("click play_btn", "wait 3");
			Assert.Equal("CustomizeMenu", Application.loadedLevelName);
			// One NextCar step from car 1 shows car 2, whose price label reads 100.
			Do("click SelectCarMenu", "click NextCar");
			Assert.NotNull(Obj("Car_2(Clone)"));
			Assert.Equal("100", Obj("CostLabel").GetComponent<UILabel>().text);
			// Two steps back from car 2 pass car 1 and wrap to car 20, so the car list wraps at
			// both ends.
			Do("click PreviousCar", "click PreviousCar");
			Assert.NotNull(Obj("Car_20(Clone)"));
			// After paging the icon grid right, the sixth icon picks car 7.
			Do("click Icon_Right", "click Icon_6");
			Assert.Equal(7, Saves.SelectedCar);
			// Car 7 isn't owned, so backing out with two escapes puts the selection back to car 1
			// and returns to SelectMenu.
			Do("key escape", "key escape");
			Assert.Equal(1, Saves.SelectedCar);
			Assert.True(Obj("SelectMenu").activeSelf);

			// The three arrays are read in step by index i: paths[i] opens a part menu and steps
			// back from item 1 to wrap to the last item (neon picks icon 6 instead), fields[i] is
			// the CarUserControl field it sets, and last[i] is the value expected there, e.g.
			// PreviousDecal from 1 gives 13; their lengths and order must match.
			string[][] paths = {
				new[] { "click SelectPaintMenu", "click PreviousPaint" }, new[] { "click SelectDecalsMenu", "click PreviousDecal" },
				new[] { "click SelectWheelMenu", "click PreviousWheel" }, new[] { "click SelectWheelMenu", "click SelectWheelColorB", "click PreviousWheelColor" },
				new[] { "click SelectGlassMenu", "click PreviousGlass" }, new[] { "click SelectGlassMenu", "click SelectNeonB", "click Icon_6" } };
			string[] fields = { "SelectedPaint", "SelectedDecals", "SelectedWheels", "SelectedWheelsColor", "SelectedGlass", "SelectedNeon" };
			int[] last = { 10, 13, 14, 10, 10, 6 };
			for (int i = 0; i < paths.Length; i++)
			{
				Do(paths[i]);
				// The field is read by reflection, so one loop checks six parts; the cast requires
				// each named field to hold an int.
				Assert.Equal(last[i], (int)typeof(CarUserControl).GetField(fields[i]).GetValue(Car(1)));
				// The unlock icon showing marks the choice as not owned, which is why the escapes
				// below revert it to 1.
				Assert.True(Obj("Icon_Unlock").activeSelf);
				Do("key escape", "key escape");
				Assert.Equal(1, (int)typeof(CarUserControl).GetField(fields[i]).GetValue(Car(1)));
			}
			// Two NextPaint steps from paint 1 reach paint 3, seen in the name of the body's first
			// material.
			Do("click SelectPaintMenu", "click NextPaint", "click NextPaint");
			Assert.Equal("Body_3", Car(1).Body.renderer.materials[0].name);
			Do("key escape", "click Shop_btn", "wait 1");
			Assert.Equal("Shop", Application.loadedLevelName);
			NoErrors();
		}

		[Fact]
		public void BuyingTakesTheMoneyOnceAndAShortPurseOffersTheShop()
		{
			Start();
			// With 250 to start, paint 2 at 100 leaves 150, and the money label follows.
			Saves.Money = 250;
			Do("click play_btn", "wait 3", "click SelectPaintMenu", "click NextPaint", "click Icon_Unlock");
			Assert.Equal(150, Saves.Money);
			Assert.True(Car(1).Bought_Paint_2);
			Assert.Equal("150", Obj("MoneyLabel").GetComponent<UILabel>().text);
			// Coming back to paint 2 no longer shows the unlock icon, so a bought part is never
			// charged again.
			Do("click PreviousPaint", "click NextPaint");
			Assert.False(Obj("Icon_Unlock").activeSelf);
			// Car 2 at 100 takes 150 down to 50, and both the flag and the money are already in
			// PlayerPrefs.
			Do("click DoneButton", "click SelectCarMenu", "click NextCar", "click Icon_Unlock");
			Assert.True(Saves.Bought_Car_2);
			Assert.Equal(1, PlayerPrefs.GetInt("Bought_Car_2"));
			Assert.Equal(50, PlayerPrefs.GetInt("Money"));
			Assert.True(Obj("SpecialOffer").activeSelf);
			// Car 3 costs more than the 50 left, so the purse prompt opens and nothing is bought.
			Do("click OfferQuit", "click NextCar", "click Icon_Unlock");
			Assert.True(Obj("NotEnoughMoney").activeSelf);
			Assert.False(Saves.Bought_Car_3);
			Do("click Money_No");
			Assert.False(Obj("NotEnoughMoney").activeSelf);
			NoErrors();
			// Saying yes to the short-purse prompt leads to the Shop scene.
			Do("click Icon_Unlock", "click Money_Yes", "wait 1");
			Assert.Equal("Shop", Application.loadedLevelName);
		}

		[Fact]
		public void OffersAndTheRateBoxActAndBackLeavesForTheLevel()
		{
			Start();
			// Five unlocked levels bring up the rate box, and a sale time 600 s from now shows the
			// limited offer.
			Saves.Area_1_LevelsUnlocked = 5;
			PlayerPrefs.SetInt("saletime", sale.GetUnixTime() + 600);
			Do("click play_btn", "wait 3");
			Assert.True(Obj("RateBox").activeSelf);
			Assert.True(Obj("LimitedOffer").activeSelf);
			// Tapping the offer's background asks billing for pack_10 and hides the offer.
			Do("click LimitedBG");
			Assert.True(Printed("purchase of pack_10 asked"));
			Assert.False(Obj("LimitedOffer").activeSelf);
			Do("click Rate_Later");
			Assert.False(Obj("RateBox").activeSelf);
			// Later stores 0, while Never in the level-selection tests stores 2 and keeps the box
			// away.
			Assert.Equal(0, PlayerPrefs.GetInt("AskForRating"));
			Do("click BackButton");
			// Back from the garage stores scene number 3 for the loader.
			Assert.Equal(3, PlayerPrefs.GetInt("LoadSceneNumber"));
		}
	}
}

// The "level_selection" scene: four area windows and the 25 level buttons of the chosen area, each
// with its number, best score and lock; the rate prompt that ratebox hides. MENU_SETTINGS comes
// along from the menu.
using UnityEngine;

namespace Example
{
	public static class LevelSelectionScene
	{
		public static void Build()
		{
			Camera main = Ui.MainCamera(new Vector3(0, 3, -10));
			Transform ui = Ui.Root();
			Level_selection select = Ui.Node(null, "LevelSelection").AddComponent<Level_selection>();
			select.cc = main;
			select.ClickSound = Ui.Clip("Click");
			select.TransitionSound = Ui.Clip("Transition");
			select.BackgroundPicture = Ui.Texture(ui, "BackgroundPicture", 0, 0, 1280, 720).gameObject;
			for (int a = 1; a <= 4; a++)
			{
				typeof(Level_selection).GetField("Picture_" + a).SetValue(select, Ui.Blank("Picture_" + a));
				typeof(Level_selection).GetField("W" + a).SetValue(select, Ui.Button(ui, "Window_" + a, 540, 300 - a * 110, 160, 90));
			}
			select.LTU1 = Ui.Label(select.W3.transform, "LTU1", 0, -30).gameObject;
			select.LTU2 = Ui.Label(select.W4.transform, "LTU2", 0, -30).gameObject;
			for (int i = 0; i < 25; i++)
			{
				Transform button = Ui.Button(ui, "LevelButton_" + (i + 1), -500 + i % 5 * 180, 230 - i / 5 * 110, 150, 90).transform;
				Ui.Label(button, "LVL", 0, 20);
				Ui.Label(button, "SCORE", 0, -20);
				Ui.Label(button, "Lock", 0, 0, "locked");
			}
			Ui.Label(ui, "MoneyLabel", 0, 320);
			Ui.Button(ui, "BackButton", -560, -300);
			Ui.Button(ui, "Shop_btn", -300, -300);
			Ui.Button(ui, "more_btn", -40, -300);
			GameObject rate = Ui.Node(ui, "RateBox", 0, 0, -10);
			Ui.Label(rate.transform, "RateText", 300, -300);
			rate.AddComponent<ratebox>();
			Ui.Curtain(ui);
		}
	}
}

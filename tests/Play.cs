// Test helper: starts the program as Example does, without a prefs file, and plays typed commands.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public static class Play
	{
		/// <summary>A fresh engine and save, the program started, and the menu's first seconds run.</summary>
		public static void Start(System.Action before = null)
		{
			Host.Reset();
			Host.Echo = false;
			System.Environment.SetEnvironmentVariable("http_proxy", HouseAdServer.Address);
			Unibiller.Paid = false;
			UnityEngine.Random.InitState(1);
			if (before != null) before();
			Example.Game.Start();
			Host.Run(0.5f);
		}
		/// <summary>A returning player (tutorial done unless asked) put straight into a level, its start timer run out.</summary>
		public static MainCarScript Level(int level = 1, System.Action before = null, float seconds = 5, int area = 1, bool tutorialDone = true)
		{
			Start(() => { if (tutorialDone) { PlayerPrefs.SetInt("FirstPlayTutorial", 1); PlayerPrefs.SetInt("TutorialFinished", 1); } if (before != null) before(); });
			Saves.PlayArea = area;
			Saves.current_lvl = level;
			Host.LoadScene("GameLevel");
			Host.Run(seconds);
			return Obj("Car").GetComponent<MainCarScript>();
		}
		/// <summary>Puts the walker or a car at a place (as walking or driving there does) and lets its triggers fire.</summary>
		public static void Put(GameObject go, Vector3 at) { go.transform.position = at; Do("wait 0.2"); }
		public static string Label(string name) { return Obj(name).GetComponent<UILabel>().text; }
		public static void Do(params string[] commands)
		{
			foreach (string c in commands) Example.Commands.Run(c);
		}
		public static bool Printed(string text) { return Host.Output.Any(l => l.Contains(text)); }
		public static int Count(string text) { return Host.Output.Count(l => l.Contains(text)); }
		public static GameObject Obj(string name) { return Host.Named(name); }
		public static Save_score Saves { get { return Example.Game.Saves; } }
		public static void NoErrors() { Assert.Empty(Host.Errors); }
	}
}

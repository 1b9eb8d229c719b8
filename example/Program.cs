// The host program: it does the engine's part for the game's scripts. It loads the save, builds
// each scene in code, loads "menu", and turns typed lines on standard input into player input.
using System;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string prefs = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
			if (string.IsNullOrEmpty(prefs)) prefs = "game.prefs";
			PlayerPrefs.LoadFile(prefs);
			Game.Start();
			Console.WriteLine("scene " + Application.loadedLevelName + " (type commands: click, hold, drag, key, wait, look, where, quit)");
			string line;
			while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0) continue;
				Console.WriteLine("> " + line.Trim());
				if (!Commands.Run(line)) break;
			}
			Host.Unload();
			PlayerPrefs.SaveFile(prefs);
			Console.WriteLine("saved " + prefs);
			return 0;
		}
	}
}

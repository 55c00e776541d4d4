// The start: loads a level on the engine stand-in and plays it from commands typed on standard input,
// one a line, printing after each what the game shows. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// One frame of game time; wait SECONDS runs SECONDS ÷ FrameTime frames, rounded to the
	/// nearest, so wait 0.5 runs 15 frames.
	/// </summary>
	const float FrameTime = 1 / 30f;
	/// <summary>
	/// Names for PlayerFire.SelWeapon 0 to 3 in the report; any other value prints as its number,
	/// because ElementAtOrDefault gives null out of range.
	/// </summary>
	static readonly string[] weapons = { "none", "pistol", "rifle", "rockets" };

	static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		int level = args.Length > 0 ? int.Parse(args[0]) : 1;
		if (level < 1 || level > 3)
		{
			Console.Error.WriteLine("usage: LEVEL (1 to 3)");
			return 2;
		}
		// As the menu would: the level is stored, then its scene is loaded.
		PlayerPrefs.SetInt("levelnummm", level);
		// Level n lives in scene n + 1, so level 1 loads scene 2.
		Engine.sceneBuilder = Scene.Build;
		Engine.LoadLevel(level + 1);
		// One frame runs each behaviour's Start and first Update before anything is reported.
		Frames(1);
		var shown = new List<GameObject>();
		while (Application.loadedLevel != 1)
		{
			// Report compares the active objects now with those of the previous pass, and the
			// first pass starts from an empty list, so every active object shows as appeared;
			// clearing the sound list afterwards limits each report to the last command's sounds.
			Report(shown);
			shown = Present();
			AudioSource.started.Clear();
			var line = Console.ReadLine();
			if (line == null)
				return 0;
			try
			{
				Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine($"? {line}: touch X Y [FRAMES], key NAME, wait SECONDS, place TAG [DISTANCE], weapon N, send METHOD, pref KEY");
			}
		}
		Console.WriteLine("scene 1 loaded: the menu, which is not part of this code");
		return 0;
	}

	static void Do(string[] words)
	{
		float Number(int i, float otherwise) => words.Length > i ? float.Parse(words[i], CultureInfo.InvariantCulture) : otherwise;
		var player = GameObject.Find("Player");
		// An empty or blank line has no first word and runs no frame.
		switch (words.FirstOrDefault())
		{
			case null:
				return;
			case "touch":
				// The touch is held for FRAMES frames (1 by default), then released; it begins
				// only in the first of them, so a GUI button under it answers once.
				Input.Set(new[] { new Vector2(Number(1, 0), Number(2, 0)) });
				Frames((int)Number(3, 1));
				Input.Set(new Vector2[0]);
				return;
			case "key":
				Input.Set(new Vector2[0], Enum.Parse<KeyCode>(words[1], true));
				Frames(1);
				return;
			case "wait":
				Frames((int)Math.Round(Number(1, 0) / FrameTime));
				return;
			case "place":
				Scene.Place(words[1], Number(2, 10));
				// Commands that break rather than return run one frame afterwards, so the game
				// reacts before the next report.
				break;
			case "weapon":
				var fire = player.GetComponent<PlayerFire>();
				fire.SelWeapon = (int)Number(1, 0);
				fire.changeWeapon();
				break;
			case "send":
				player.SendMessage(words[1]);
				break;
			case "pref":
				var text = PlayerPrefs.GetString(words[1]);
				// The int is shown when no non-empty string is stored under the key, so a missing
				// key prints 0.
				Console.WriteLine($"{words[1]} = {(text != "" ? text : PlayerPrefs.GetInt(words[1]).ToString())}");
				return;
			default:
				throw new ArgumentException(words[0]);
		}
		Frames(1);
	}

	/// <summary>Runs frames of 1/30 s, stopping when the menu scene is loaded.</summary>
	static void Frames(int count)
	{
		for (int i = 0; i < count && Application.loadedLevel != 1; i++)
			Engine.Frame(FrameTime);
	}

	static List<GameObject> Present() => Engine.objects.Where(o => o.activeSelf).ToList();

	static void Report(List<GameObject> before)
	{
		var fire = GameObject.Find("Player").GetComponent<PlayerFire>();
		var breath = GameObject.Find("BreathAnim").animation.IsPlaying("BreathSimple") ? "fast" : "idle";
		string On(bool b) => b ? "on" : "off";
		Console.WriteLine($"t={Time.time:0.00} scene={Application.loadedLevel} health={PlayerProperties.playerHealth:0.####} kills={fire.counterkill} " +
			$"rifle={fire.playerGunBurst}/{fire.countReload} pistol={fire.DplayerGunBurst} rockets={fire.counterRL} weapon={weapons.ElementAtOrDefault(fire.SelWeapon) ?? fire.SelWeapon.ToString()} " +
			$"zoom={On(PlayerFire.isSnipper)} pause={On(PlayerFire.isPause)} cleared={On(fire.drawleveldialog)} breath={breath} timescale={Time.timeScale}");
		var now = Present();
		Console.WriteLine("drew: " + string.Join(", ", GUI.drawn));
		Console.WriteLine("sounds: " + string.Join(", ", AudioSource.started));
		Console.WriteLine("appeared: " + string.Join(", ", now.Except(before).Select(o => o.name)));
		Console.WriteLine("gone: " + string.Join(", ", before.Except(now).Select(o => o.name)));
	}
}

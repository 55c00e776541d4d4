using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a level as example/Program.cs does and plays it in frames of 1/30 s.</summary>
static class Play
{
	public const float Frame = 1 / 30f;

	/// <summary>Fresh stored values (set more with prefs), then the level's scene and its first frame.</summary>
	public static PlayerFire Start(int level = 1, Action prefs = null)
	{
		PlayerPrefs.DeleteAll();
		prefs?.Invoke();
		PlayerPrefs.SetInt("levelnummm", level);
		PlayerFire.isPause = false;
		SniperEnemyAI.enemiesStop = false;
		Application.platform = RuntimePlatform.Android;
		Input.axes.Clear();
		Input.Set(new Vector2[0]);
		Engine.sceneBuilder = Scene.Build;
		Engine.LoadLevel(level + 1);
		Frames(1);
		AudioSource.started.Clear();
		return Player;
	}

	public static PlayerFire Player => GameObject.Find("Player").GetComponent<PlayerFire>();

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(Frame);
	}

	public static void Wait(float seconds) => Frames((int)Math.Round(seconds / Frame));

	/// <summary>Holds a touch at a screen point (origin bottom-left) for some frames, then lifts it.</summary>
	public static void Touch(float x, float y, int frames = 1)
	{
		Input.Set(new[] { new Vector2(x, y) });
		Frames(frames);
		Input.Set(new Vector2[0]);
	}

	public static void Fire(int frames = 1) => Touch(1187, 150, frames);

	/// <summary>Taps fire frame after frame until done (at most 400 taps).</summary>
	public static void FireUntil(Func<bool> done)
	{
		for (int i = 0; i < 400 && !done(); i++)
			Fire();
	}
	public static void Zoom() => Touch(1160, 302);

	/// <summary>Waits until a whole second of game time has just begun, so that a launcher shot
	/// (spaced by whole seconds) is not let through by the second's end.</summary>
	public static void StartOfSecond()
	{
		while (Time.time % 1 > 0.2f)
			Frames(1);
	}

	public static bool Drew(string what) => GUI.drawn.Any(d => d.what == what);
	public static int Sounds(string clip) => AudioSource.started.Count(c => c == clip);
	public static bool Present(string name) => GameObject.Find(name) != null;
}

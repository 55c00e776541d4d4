/*
 * Drives the pause, game-over and level-cleared dialogs through screen touches and checks the time
 * scale, the controls, the HUD and which scene each button loads. A touch point can mean different
 * buttons in different dialogs: at height 270, x 794 leads to the menu scene from game over but to
 * the next level from level cleared, and x 474 restarts after game over but goes to the menu from
 * level cleared. Scene numbers run one above level numbers, because Play.Start loads scene level +
 * 1.
 */
using UnityEngine;
using Xunit;

/// <summary>The pause, game-over and level-cleared dialogs and where they lead.</summary>
public class DialogTests
{
	/// <summary>
	/// A touch at this point near the top-left corner sets PlayerFire.isPause.
	/// </summary>
	static void Pause() => Play.Touch(63, 659);

	[Fact]
	public void PauseStopsTheControlsAndResumeBringsThemBack()
	{
		var fire = Play.Start();
		Pause();
		Assert.True(PlayerFire.isPause);
		Play.Frames(1);
		Assert.False(fire.fpcScript.enabled);
		Assert.False(fire.radarScript.enabled);
		Assert.False(fire.touchPad.activeSelf);
		Assert.False(Play.Drew("firebtn"));
		Assert.True(Play.Drew("pause"));
		Assert.Equal(0, Time.timeScale);

		Play.Touch(346, 270);
		Assert.False(PlayerFire.isPause);
		Assert.Equal(1, Time.timeScale);
		Play.Frames(1);
		Assert.True(fire.fpcScript.enabled);
		Assert.True(fire.JoystickGameObj.activeSelf);
		Assert.True(Play.Drew("firebtn"));
	}

	[Fact]
	public void EscapePausesAndRestartReloadsTheLevelWithNoKills()
	{
		var fire = Play.Start(2);
		Play.Fire();
		Assert.Equal(1, fire.counterkill);
		// Escape held with no touches pauses the game just as the pause touch does.
		Input.Set(new Vector2[0], KeyCode.Escape);
		Play.Frames(1);
		Assert.True(PlayerFire.isPause);
		Play.Touch(634, 270);
		// Restarting level 2 reloads scene 3, and the new player starts again with no kills.
		Assert.Equal(3, Application.loadedLevel);
		Play.Frames(1);
		Assert.NotSame(fire, Play.Player);
		Assert.Equal(0, Play.Player.counterkill);
		Assert.False(PlayerFire.isPause);
		Assert.True(Play.Drew("Killed : 0/25"));
	}

	[Fact]
	public void PauseMenuGoesToTheMenuScene()
	{
		Play.Start();
		Pause();
		Play.Touch(922, 270);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("returnfrommenu"));
		Assert.Empty(Engine.objects);
	}

	[Fact]
	public void GameOverStopsTimeAndRestartBringsBackFullHealth()
	{
		var fire = Play.Start();
		// Sending GameEndWrongly to the player brings on game over.
		fire.gameObject.SendMessage("GameEndWrongly");
		Play.Frames(1);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Drew("texBG"));
		Assert.True(Play.Drew("gameOver"));
		Assert.False(fire.fpcScript.enabled);
		Assert.False(fire.JoystickBG.activeSelf);

		Play.Touch(474, 270);
		Play.Frames(1);
		Assert.NotSame(fire, Play.Player);
		Assert.Equal(1000, PlayerProperties.playerHealth);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Drew("gameOver"));
	}

	[Fact]
	public void GameOverMenuGoesToTheMenuScene()
	{
		Play.Start().gameObject.SendMessage("GameEndWrongly");
		Play.Frames(1);
		Play.Touch(794, 270);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Theory]
	[InlineData(5, 10)]
	[InlineData(50, 50)]
	public void GameOverSavesOnlyABetterScore(int saved, int expected)
	{
		// A best score is stored before the level starts; the single kill then scores 10, which
		// replaces 5 but not 50.
		var fire = Play.Start(1, () => PlayerPrefs.SetInt("bestScore", saved));
		Play.Fire();
		PlayerProperties.playerHealth = 0;
		Play.Frames(1);
		Assert.Equal(expected, PlayerPrefs.GetInt("bestScore"));
	}

	[Fact]
	public void TwentyKillsClearLevelOneAndNextUnlocksLevelTwo()
	{
		var fire = Play.Start();
		// Level one clears at 20 kills, and the dialog shows on the following frame.
		Play.FireUntil(() => fire.counterkill == 20);
		Play.Frames(1);
		Assert.True(fire.drawleveldialog);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Drew("levelCleared"));

		Play.Touch(794, 270);
		Assert.Equal(1, PlayerPrefs.GetInt("unlockleveltwoo"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelnummm"));
		Assert.Equal(3, Application.loadedLevel);
		Play.Frames(1);
		Assert.True(Play.Drew("Killed : 0/25"));
	}

	[Theory]
	[InlineData(2, 24, 25, "unlocklevelthreee", 3, 4)]
	[InlineData(3, 34, 35, null, 1, 2)]
	public void LaterLevelsClearAtTheirTargetAndNextLeadsOn(int level, int few, int enough, string unlock, int nextLevel, int nextScene)
	{
		var fire = Play.Start(level);
		fire.counterkill = few;
		Play.Frames(1);
		Assert.False(fire.drawleveldialog);
		fire.counterkill = enough;
		Play.Frames(1);
		Assert.True(fire.drawleveldialog);
		Play.Touch(794, 270);
		if (unlock != null)
			Assert.Equal(1, PlayerPrefs.GetInt(unlock));
		Assert.Equal(nextLevel, PlayerPrefs.GetInt("levelnummm"));
		Assert.Equal(nextScene, Application.loadedLevel);
	}

	[Fact]
	public void LevelClearedMenuGoesToTheMenuScene()
	{
		var fire = Play.Start();
		// The dialog is opened directly, and leaving by the menu puts the time scale back to 1.
		fire.drawleveldialog = true;
		Play.Frames(1);
		Play.Touch(474, 270);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}
}

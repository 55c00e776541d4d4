/*
 * Checks what a fresh level sets up and what the HUD draws. It also checks how weapon switches and
 * the movement stick drive the gun models and breath animation, and how PlayerProperties, timed
 * events and messages from other scripts change the player's fields. Play.Start wipes PlayerPrefs
 * before calling the prefs callback, so a value stored there shows whether the level keeps it or
 * resets it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level's start, the HUD, weapons, breath, player properties
/// and the calls that other scripts and timers make.</summary>
public class LevelTests
{
	[Fact]
	public void LevelStartsWithFullHealthAndAmmoAndResetsTheFlags()
	{
		// These values are stored before the start; the level resets both to 0 and defaults
		// SoundOn to True.
		var fire = Play.Start(1, () =>
		{
			PlayerPrefs.SetInt("admobbanner", 1);
			PlayerPrefs.SetInt("enemygroup7", 1);
		});
		Assert.Equal(1000, PlayerProperties.playerHealth);
		// The starting counts are a rifle magazine of 30 with a reserve of 90, 8 pistol rounds and
		// 10 rockets.
		Assert.Equal(new[] { 30, 90, 8, 10 }, new[] { fire.playerGunBurst, fire.countReload, fire.DplayerGunBurst, fire.counterRL });
		Assert.Equal(fire.WEAPON_GUN, fire.SelWeapon);
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("admobbanner"));
		Assert.Equal(0, PlayerPrefs.GetInt("enemygroup7"));
	}

	[Fact]
	public void SoundOffIsKeptAndSilencesTheListener()
	{
		Play.Start(1, () => PlayerPrefs.SetString("SoundOn", "False"));
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal(0, AudioListener.volume);
	}

	[Theory]
	[InlineData(1, "Killed : 0/20")]
	[InlineData(2, "Killed : 0/25")]
	[InlineData(3, "Killed : 0/35")]
	public void HudShowsCrosshairHealthKillsAndButtons(int level, string kills)
	{
		Play.Start(level);
		// Each HUD element is named in the failure message, and the kill count shows the level's
		// target of 20, 25 or 35.
		foreach (var what in new[] { "targetPointer", "redbar", "clockBG2", kills, "target", "firebtn", "btnpause" })
			Assert.True(Play.Drew(what), what);
	}

	[Fact]
	public void HealthBarIsScaledOutOfAThousand()
	{
		Play.Start();
		// The bar width is proportional to health: 292.68 at 1000 and 146.34 at 500, about 0.293
		// per point.
		float Bar() => GUI.drawn.Single(d => d.what == "redbar").rect.width;
		Assert.Equal(292.68f, Bar(), 1);
		PlayerProperties.playerHealth = 500;
		Play.Frames(1);
		Assert.Equal(146.34f, Bar(), 1);
	}

	[Fact]
	public void WeaponSwitchShowsOnlyTheChosenGunAndTheNextStartKeepsThePistol()
	{
		var fire = Play.Start();
		var properties = fire.SPlayerProperties;
		fire.SelWeapon = fire.WEAPON_RL;
		fire.changeWeapon();
		Assert.Equal(new[] { false, false, true }, new[] { properties.GunTT.activeSelf, properties.GunMachine.activeSelf, properties.RL.activeSelf });
		fire.SelWeapon = fire.WEAPON_TT;
		fire.changeWeapon();
		Assert.Equal(new[] { true, false, false }, new[] { properties.GunTT.activeSelf, properties.GunMachine.activeSelf, properties.RL.activeSelf });

		// Reloading the same scene brings the new player back with the pistol.
		Application.LoadLevel(Application.loadedLevel);
		Play.Frames(2);
		Assert.Equal(fire.WEAPON_TT, Play.Player.SelWeapon);
		Assert.True(Play.Player.SPlayerProperties.GunTT.activeSelf);
		Assert.False(Play.Player.SPlayerProperties.GunMachine.activeSelf);
	}

	[Fact]
	public void NoGunShowsWhenSwitchingDuringARifleReload()
	{
		var fire = Play.Start();
		// With one round left, a single shot empties the magazine and starts a reload that leaves
		// 60 in the reserve.
		fire.playerGunBurst = 1;
		Play.Fire();
		Assert.Equal(60, fire.countReload);
		fire.SelWeapon = fire.WEAPON_GUN;
		// Switching to the rifle in the middle of that reload leaves both guns hidden.
		fire.changeWeapon();
		Assert.False(fire.SPlayerProperties.GunMachine.activeSelf);
		Assert.False(fire.SPlayerProperties.GunTT.activeSelf);
	}

	[Fact]
	public void MovingOnTheStickMakesTheBreathFast()
	{
		Play.Start();
		var breath = GameObject.Find("BreathAnim").animation;
		// A touch at this point on the stick plays BreathSimple at speed 4; once the touch is
		// lifted, the next frame goes back to IdleBreath.
		Play.Touch(200, 150);
		Assert.True(breath.IsPlaying("BreathSimple"));
		Assert.Equal(4, breath["BreathSimple"].speed);
		Play.Frames(1);
		Assert.True(breath.IsPlaying("IdleBreath"));
		Assert.False(breath.IsPlaying("BreathSimple"));
	}

	[Fact]
	public void InTheWindowsEditorTheKeyboardAxesDecideTheBreath()
	{
		Play.Start();
		// On WindowsEditor the touch is ignored, and the Vertical axis alone brings on the fast
		// breath.
		Application.platform = RuntimePlatform.WindowsEditor;
		var breath = GameObject.Find("BreathAnim").animation;
		Play.Touch(200, 150);
		Assert.True(breath.IsPlaying("IdleBreath"));
		Input.axes["Vertical"] = 1;
		Play.Frames(1);
		Assert.True(breath.IsPlaying("BreathSimple"));
	}

	[Fact]
	public void PlayerPropertiesResetSaveAndLoad()
	{
		var fire = Play.Start();
		var properties = fire.SPlayerProperties;
		properties.playerAmmos = 3;
		PlayerProperties.playerHealth = 10;
		properties.resetPlayerProperties();
		Assert.Equal(30, properties.playerAmmos);
		Assert.Equal(1000, PlayerProperties.playerHealth);

		// savePlayerProperties writes its own name to the error stream, which is captured here and
		// then restored.
		var log = new StringWriter();
		var error = Console.Error;
		Console.SetError(log);
		properties.savePlayerProperties();
		Console.SetError(error);
		Assert.Contains("savePlayerProperties", log.ToString());

		// With the rifle held, the stored gun reads 1; storing 2 and loading switches to the
		// pistol and shows it.
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedGun"));
		PlayerPrefs.SetInt("SelectedGun", 2);
		properties.loadPlayerProperties();
		Assert.Equal(fire.WEAPON_TT, fire.SelWeapon);
		Assert.True(properties.GunTT.activeSelf);
	}

	[Fact]
	public void TimersClearTheTextsAndRaiseTheAmbientAudioFlags()
	{
		var fire = Play.Start();
		// Birds are raised by 1.1 s and the intro text is cleared by 5.2 s. Wind follows by 9.2 s
		// and crows by 20.2 s, and the birds flag rises again within 15 s of being lowered.
		Play.Wait(1.1f);
		Assert.True(fire.isPlayBirdsAudio);
		Assert.False(fire.isPlayWindCrossingAudio);
		Assert.Equal("textsing", fire.textsing.text);
		Play.Wait(4.1f);
		Assert.Equal("", fire.textsing.text);
		Play.Wait(4);
		Assert.True(fire.isPlayWindCrossingAudio);
		Assert.False(fire.isPlayCrowAudio);
		Play.Wait(11);
		Assert.True(fire.isPlayCrowAudio);
		fire.isPlayBirdsAudio = false;
		Play.Wait(15);
		Assert.True(fire.isPlayBirdsAudio);
	}

	[Fact]
	public void OtherScriptsCallsSetTheirFlagsAndTexts()
	{
		var fire = Play.Start();
		var player = fire.gameObject;
		// The flags start opposite to what the messages set, so each change shows.
		fire.isPlayLevelExplosion = false;
		fire.bollll = fire.bolsecondlevel = fire.bolthirdlevel = true;
		foreach (var call in new[] { "guitextdestroymgtanks", "hidetextsomanyenemies", "LevelExplosionTrue", "ActivateNextZombiesCollection",
			"TextureDisplay", "TextureDisplaysecond", "TextureDisplaythird" })
			player.SendMessage(call);
		Assert.Equal("", fire.textdestroymgandtanks.text);
		Assert.Equal("", fire.textsomanyenemies.text);
		Assert.False(fire.flagforsomanyenemies);
		Assert.True(fire.isPlayLevelExplosion);
		Assert.True(fire.collectionActivation);
		Assert.Equal(new[] { false, false, false }, new[] { fire.bollll, fire.bolsecondlevel, fire.bolthirdlevel });
		// Together the calls clear the three level flags, leave count at 1 and raise flagg.
		Assert.Equal(1, fire.count);
		Assert.True(fire.flagg);
	}

	[Fact]
	public void BuildingFireBurnsAtTheObjectLastHit()
	{
		var fire = Play.Start();
		var building = Scene.Place("Building", 5);
		// The shot makes the building the last object hit, which is where BuildingFire places its
		// smoke and fire.
		Play.Fire();
		fire.gameObject.SendMessage("BuildingFire");
		Play.Frames(1);
		Assert.Equal(building.transform.position.z, GameObject.Find("BuildingSmoke(Clone)").transform.position.z);
		Assert.Equal(building.transform.position.z, GameObject.Find("BuildingFire(Clone)").transform.position.z);
	}

	[Fact]
	public void StoppedEnemiesHideTheJoystickAndTheGameplayButtons()
	{
		var fire = Play.Start();
		// Raising the static stop flag, which Play.Start lowers, hides the joystick and the fire
		// button on the next frame.
		SniperEnemyAI.enemiesStop = true;
		Play.Frames(1);
		Assert.False(fire.JoystickGameObj.activeSelf);
		Assert.False(fire.JoystickBG.activeSelf);
		Assert.False(Play.Drew("firebtn"));
	}
}

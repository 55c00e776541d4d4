/*
 * Fires the rifle, pistol and rocket launcher at a target that Scene.Place puts ahead of the
 * player, then checks ammo counts, sounds, kills, spawned effects and when hit objects are
 * removed. A rifle or pistol shot hits at once, but a rocket is a flying clone that strikes some
 * frames later, so rocket tests wait a few tenths of a second before asserting. Removal times are
 * bracketed by waiting just under the expected delay and then just past it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Firing, hits and what they bring on.</summary>
public class FiringTests
{
	/// <summary>Level 1 with the rocket launcher chosen as its button would.</summary>
	static PlayerFire Launcher(System.Action prefs = null)
	{
		var fire = Play.Start(1, prefs);
		// changeWeapon applies the chosen weapon, as the weapon button would.
		fire.SelWeapon = fire.WEAPON_RL;
		fire.changeWeapon();
		return fire;
	}

	[Fact]
	public void RifleShootsOncePerShotClipAndReloadsFromTheReserve()
	{
		var fire = Play.Start();
		Scene.Place("Concrete", 5);
		// Holding fire for 30 frames (one second) shoots only four times, taking the magazine from
		// 30 to 26.
		Play.Fire(30);
		Assert.Equal(26, fire.playerGunBurst);
		Assert.Equal(4, Play.Sounds("FireSound"));

		// Fires until the magazine runs dry and a reload moves 30 rounds out of the reserve of 90,
		// leaving 60.
		Play.FireUntil(() => fire.countReload != 90);
		Assert.Equal(new[] { 30, 60 }, new[] { fire.playerGunBurst, fire.countReload });
		Assert.Equal(1, Play.Sounds("ReloadSound"));
		Assert.True(fire.SPlayerProperties.GunMachine.animation.IsPlaying("Reload"));
		float reloadEnds = fire.timeReload;
		Assert.InRange(reloadEnds - Time.time, 3, 4);

		// During the reload, neither zoom nor another two seconds of held fire shoots, and the
		// scope is off afterwards.
		Play.Zoom();
		Play.Fire(60);
		Assert.False(PlayerFire.isSnipper);
		Assert.Equal(30, fire.playerGunBurst);
		// Once the reload time has passed, two held frames give one shot, taking the magazine from
		// 30 to 29.
		Play.Wait(reloadEnds - Time.time);
		Play.Fire(2);
		Assert.Equal(29, fire.playerGunBurst);
	}

	[Fact]
	public void RifleWithMagazineAndReserveEmptyDoesNotShoot()
	{
		var fire = Play.Start();
		// The magazine and the reserve are both empty, so ten frames of fire make no sound and no
		// kill.
		fire.playerGunBurst = 0;
		fire.countReload = 0;
		Play.Fire(10);
		Assert.Equal(0, Play.Sounds("FireSound"));
		Assert.Equal(0, fire.counterkill);
	}

	[Fact]
	public void PistolShootsEightThenReloads()
	{
		// Storing SelectedGun as 2 starts the level with the pistol.
		var fire = Play.Start(1, () => PlayerPrefs.SetInt("SelectedGun", 2));
		Assert.Equal(fire.WEAPON_TT, fire.SelWeapon);
		Scene.Place("Concrete", 5);
		// Holding fire for 75 frames (2.5 s) uses up the pistol's eight rounds; the magazine is
		// back at 8 and the reload clip is playing.
		Play.Fire(75);
		Assert.Equal(8, Play.Sounds("TTFireSound"));
		Assert.Equal(8, fire.DplayerGunBurst);
		Assert.True(fire.SPlayerProperties.GunTT.animation.IsPlaying("TTReload"));
	}

	[Fact]
	public void RocketFliesAndStrikesWhatIsAhead()
	{
		var fire = Launcher();
		var container = Scene.Place("Container", 8);
		// Aligning to the start of a second puts both taps in the same second, so only one rocket
		// leaves and counterRL goes from 10 to 9.
		Play.StartOfSecond();
		Play.Fire();
		Play.Fire();
		Assert.Equal(9, fire.counterRL);
		Assert.Equal(1, Play.Sounds("RLFireSound"));
		Assert.False(fire.rlRocket.activeSelf);
		Assert.True(Play.Present("rlRocket(Clone)"));

		// Half a second (15 frames) brings the clone to the container 8 units ahead, and the
		// container is deactivated.
		Play.Wait(0.5f);
		Assert.False(container.activeSelf);
		Assert.False(Play.Present("rlRocket(Clone)"));
		Assert.True(Play.Present("WallExplosion(Clone)"));
		Assert.Equal(1, Play.Sounds("explosionSound"));
		// By 1.1 s after the shot the held rocket, hidden while the clone flew, shows again.
		Play.Wait(0.6f);
		Assert.True(fire.rlRocket.activeSelf);
	}

	[Fact]
	public void LauncherFiresTenRocketsThenOnlyClicks()
	{
		var fire = Launcher();
		Scene.Place("Concrete", 5);
		for (int i = 0; i < 10; i++)
		{
			Play.Fire();
			Play.Wait(1.1f);
		}
		Assert.Equal(0, fire.counterRL);
		Assert.False(fire.rlRocket.activeSelf);
		// Clearing the started sounds leaves only the sounds of the next tap to compare.
		AudioSource.started.Clear();
		Play.Wait(1);
		Play.Fire();
		Assert.Equal(new[] { "EmptyBurstSound" }, AudioSource.started);
		Assert.Equal(0, fire.counterRL);
	}

	[Fact]
	public void NumberedSoldierDiesCountsAndBringsOnTheNext()
	{
		var fire = Play.Start();
		// first is a soldier already in the level's scene, and killing it brings on the soldier
		// named second.
		var first = GameObject.Find("first");
		Play.Fire();
		Assert.Equal(1, fire.counterkill);
		Assert.False(first.collider.enabled);
		Assert.True(first.animation.IsPlaying("Daying_on_belt"));
		Assert.Equal(0.4f, first.animation["Daying_on_belt"].speed);
		Assert.Equal(RigidbodyConstraints.FreezeAll, first.rigidbody.constraints);
		Assert.True(Play.Present("bloodEffect(Clone)"));
		Assert.True(Play.Present("second"));
		Play.Frames(1);
		Assert.True(Play.Drew("Killed : 1/20"));
		// The corpse is removed within 3.6 s.
		Play.Wait(3.6f);
		Assert.DoesNotContain(first, Engine.objects);
	}

	[Theory]
	[InlineData("PatrolEnemy", 1, "Daying_on_belt", 3.55f)]
	[InlineData("StaticEnemyRifle", 1, "Daying_on_belt", 3.55f)]
	[InlineData("SniperLyingEnemy", 0, "Daying_lying", 2f)]
	public void OnlyRifleAndPatrolSoldiersCountAKill(string tag, int kills, string clip, float removedAfter)
	{
		var fire = Play.Start();
		var soldier = Scene.Place(tag, 5);
		Play.Fire();
		Assert.Equal(kills, fire.counterkill);
		Assert.True(soldier.animation.IsPlaying(clip));
		// The soldier is still present 0.1 s before removedAfter and gone 0.1 s after it.
		Play.Wait(removedAfter - 0.1f);
		Assert.Contains(soldier, Engine.objects);
		Play.Wait(0.2f);
		Assert.DoesNotContain(soldier, Engine.objects);
	}

	[Fact]
	public void MachineGunSoldierDiesWithoutAKill()
	{
		var fire = Play.Start();
		var soldier = Scene.Place("StaticEnemyGun", 5);
		Play.Fire();
		Assert.Equal(0, fire.counterkill);
		Assert.False(soldier.collider.enabled);
		Assert.True(soldier.animation.IsPlaying("MG_Die_on_back") || soldier.animation.IsPlaying("MG_Die_on_belt"));
	}

	[Fact]
	public void SniperBecomesARagdollThatGoes()
	{
		var fire = Play.Start();
		var sniper = Scene.Place("SniperEnemy", 5);
		Play.Fire();
		Assert.Equal(0, fire.counterkill);
		// The sniper object is replaced at once by a ragdoll clone, which is gone within 5.1 s.
		Assert.DoesNotContain(sniper, Engine.objects);
		Assert.True(Play.Present("enemyRegdoll(Clone)"));
		Play.Wait(5.1f);
		Assert.False(Play.Present("enemyRegdoll(Clone)"));
	}

	[Fact]
	public void EnemyPowerIsOneCounterSharedByAllSoldiers()
	{
		var fire = Play.Start();
		// The first hit spares the near soldier, whose collider stays on. The second hit, on a
		// different soldier, kills it and counts, leaving enemyPower at 1.
		fire.enemyPower = 2;
		var near = Scene.Place("PatrolEnemy", 5);
		Play.Fire();
		Assert.True(near.collider.enabled);
		// Hiding the near soldier lets the next ray reach first. The 0.3 s wait spaces the two
		// taps, since held rifle fire gives only four shots a second.
		near.SetActive(false);
		Play.Wait(0.3f);
		Play.Fire();
		Assert.Equal(1, fire.counterkill);
		Assert.False(GameObject.Find("first").collider.enabled);
		Assert.Equal(1, fire.enemyPower);
	}

	[Fact]
	public void MetalMakesItsEffectAndGoesAfterTwoSeconds()
	{
		Play.Start();
		var metal = Scene.Place("Metal", 5);
		Play.Fire();
		Assert.True(Play.Present("metalEffect(Clone)"));
		Assert.Equal(1, Play.Sounds("metalSound"));
		Play.Wait(1.9f);
		Assert.Contains(metal, Engine.objects);
		Play.Wait(0.2f);
		Assert.DoesNotContain(metal, Engine.objects);
	}

	[Theory]
	[InlineData("TankBody", "metalEffect")]
	[InlineData("machinegunveh", "metalEffect")]
	[InlineData("oilstorage", "metalEffect")]
	[InlineData("Concrete", "concreteEffect")]
	[InlineData("Building", "concreteEffect")]
	[InlineData("camp", "concreteEffect")]
	[InlineData("Dirt", "dirtEffect")]
	[InlineData("Terrain", "dirtEffect")]
	public void SurfacesMakeTheirEffect(string tag, string effect)
	{
		Play.Start();
		// Each tag picks its own effect, and the surface itself stays active.
		var surface = Scene.Place(tag, 5);
		Play.Fire();
		Assert.True(Play.Present(effect + "(Clone)"));
		Assert.True(surface.activeSelf);
	}

	[Fact]
	public void PickupsRefillHealthAndTheWeaponBoxClearsTheLevel()
	{
		var fire = Play.Start();
		// The health pickup refills health to 999.9999 rather than exactly 1000, and the pickup is
		// deactivated.
		PlayerProperties.playerHealth = 300;
		var health = Scene.Place("Health", 5);
		Play.Fire();
		Assert.Equal(999.9999f, PlayerProperties.playerHealth);
		Assert.False(health.activeSelf);

		PlayerProperties.playerHealth = 300;
		var box = Scene.Place("weaponbox", 5);
		// The weapon box also refills the magazine and opens the level-cleared dialog with time
		// stopped.
		Play.Wait(0.3f);
		Play.Fire();
		Assert.Equal(999.9999f, PlayerProperties.playerHealth);
		Assert.Equal(30, fire.playerGunBurst);
		Assert.False(box.activeSelf);
		Play.Frames(1);
		Assert.True(Play.Drew("levelCleared"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void RocketRayMarksTheEnemyGroup()
	{
		var fire = Launcher();
		var cube = Scene.Place("cubeenemiesgroup3", 5);
		// Hitting the group's cube stores enemygroup3 as 1 and removes the cube by the following
		// frame.
		Play.Fire();
		Play.Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("enemygroup3"));
		Assert.DoesNotContain(cube, Engine.objects);
	}

	[Theory]
	[InlineData("TankBody", 1, 0, 1.65f)]
	[InlineData("machinegunveh", 0, 1, 1.65f)]
	[InlineData("camp", 0, 0, 3.5f)]
	public void RocketRayDestroysVehiclesAndCamps(string tag, int tanks, int machineGuns, float removedAfter)
	{
		var fire = Launcher();
		var target = Scene.Place(tag, 8);
		Play.Fire();
		Assert.True(Play.Present("tankeffect(Clone)"));
		// A tank counts toward counterdestroytanks and a machine-gun vehicle toward
		// counterdestroymachineguns. A camp counts toward neither and is removed after 3.5 s
		// instead of 1.65 s.
		Assert.Equal(new[] { tanks, machineGuns }, new[] { fire.counterdestroytanks, fire.counterdestroymachineguns });
		Play.Wait(removedAfter + 0.1f);
		Assert.DoesNotContain(target, Engine.objects);
	}

	[Theory]
	[InlineData("Drum2", "WallFire(Clone)")]
	[InlineData("TankBody", "TankFire(Clone)")]
	[InlineData("oilstorage", "TankFire(Clone)")]
	[InlineData("Concrete", "TankExplosion(Clone)")]
	[InlineData("Untagged", null)]
	public void RocketImpactMakesTheTagsEffects(string tag, string effect)
	{
		var fire = Launcher();
		Scene.Place(tag, 8);
		Play.Fire();
		// 0.3 s (9 frames) is enough for the rocket to reach a target 8 units ahead and be
		// deactivated.
		Play.Wait(0.3f);
		var rocket = Engine.objects.Single(o => o.name == "rlRocket(Clone)");
		Assert.False(rocket.activeSelf);
		if (effect != null)
			Assert.True(Play.Present(effect));
		// An explosion sound goes with any effect, and an untagged target gets neither.
		Assert.Equal(effect == null ? 0 : 1, Play.Sounds("explosionSound"));
		if (tag == "Drum2")
			Assert.False(fire.rlRocket.GetComponent<bullet>().drums2.activeSelf);
	}

	[Fact]
	public void RocketImpactRemovesSoldiersSilentlyWhenSoundIsOff()
	{
		// With SoundOn stored as False, the impact still removes the soldier and shows the blast
		// but plays no explosion sound.
		var fire = Launcher(() => PlayerPrefs.SetString("SoundOn", "False"));
		var soldier = Scene.Place("SniperLyingEnemy", 8);
		Play.Fire();
		Play.Wait(0.3f);
		Assert.DoesNotContain(soldier, Engine.objects);
		Assert.True(Play.Present("TankExplosion(Clone)"));
		Assert.Equal(0, Play.Sounds("explosionSound"));
	}

	[Fact]
	public void RocketImpactOnABuildingSetsTheFireAside()
	{
		var fire = Launcher();
		Scene.Place("Building", 8);
		Play.Fire();
		Play.Wait(0.3f);
		var blast = GameObject.Find("TankExplosion(Clone)").transform.position;
		var flames = GameObject.Find("TankFire(Clone)").transform.position;
		// The flames sit 0.5 units below the blast on x, compared to three decimals.
		Assert.Equal(blast.x - 0.5f, flames.x, 3);
	}

	[Fact]
	public void ZoomTogglesTheRifleScope()
	{
		var fire = Play.Start();
		Play.Zoom();
		Assert.True(PlayerFire.isSnipper);
		Play.Frames(1);
		// Turning the scope on sets the field of view to 10 and draws the scope overlay; turning
		// it off sets 40.
		Assert.Equal(10, fire.camera.fieldOfView);
		Assert.True(Play.Drew("snipper"));
		Play.Zoom();
		Assert.False(PlayerFire.isSnipper);
		Play.Frames(1);
		Assert.Equal(40, fire.camera.fieldOfView);
		Assert.False(Play.Drew("snipper"));
	}

	[Fact]
	public void ZoomWithThePistolKeepsTheViewAndTheCrosshair()
	{
		var fire = Play.Start(1, () => PlayerPrefs.SetInt("SelectedGun", 2));
		Play.Zoom();
		Play.Frames(1);
		Assert.Equal(40, fire.camera.fieldOfView);
		Assert.False(Play.Drew("snipper"));
		Assert.True(Play.Drew("targetPointer"));
	}

	[Fact]
	public void HealthBoxComesAtEightKills()
	{
		var fire = Play.Start();
		Play.FireUntil(() => fire.counterkill == 8);
		Play.Frames(1);
		Assert.True(fire.healthbox.activeSelf);
		Assert.False(fire.healthbox1.activeSelf);
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	[InlineData(3, true)]
	public void SecondHealthBoxComesAtSixteenKillsAfterLevelOne(int level, bool shown)
	{
		var fire = Play.Start(level);
		// counterkill is set to 16 directly, and the second box appears only on levels 2 and 3.
		fire.counterkill = 16;
		Play.Frames(1);
		Assert.Equal(shown, fire.healthbox1.activeSelf);
	}
}

// The host's part: builds the level scene the way the game's scene (not part of this code) would.
// Clip lengths, positions and the placeholder textures are made up for the stand-in.
using System.Linq;
using UnityEngine;

public static class Scene
{
	/// <summary>The numbered soldiers' tags, in the order in which each brings on the next.</summary>
	public static readonly string[] chain = "first second third forth fifth sixth seventh eighth nineth tenth eleventh twelveth thirteenth fourteenth fifteenth sixteenth seventeenth eighteenth nineteenth twentyth"
		.Split(' ').Concat(Enumerable.Range(21, 13).Select(n => n.ToString())).ToArray();

	/// <summary>
	/// Eye height: the player and the character body stand here, and the soldiers and the rocket
	/// are placed from it.
	/// </summary>
	static readonly Vector3 eye = new Vector3(0, 1.7f, 0);

	/// <summary>Scenes 2 to 4 play levels 1 to 3 in the same scene; scene 1 is the menu, which has
	/// nothing of this code.</summary>
	public static void Build(int n)
	{
		// LoadLevel has cleared every object before calling this, so scenes below 2 stay empty.
		if (n < 2)
			return;
		// The joystick comes first so that PlayerProperties reads this frame's touch.
		var joystickBG = new GameObject("JoystickBG");
		var joystick = new GameObject("JoystickGameObj");
		joystick.AddComponent<Joystick>();
		var touchPad = new GameObject("touchPad");

		// Program and Place find it by the name Player.
		var player = new GameObject("Player") { tag = "MainCamera" };
		player.transform.position = eye;
		player.AddComponent<Camera>();
		player.AddComponent<AudioSource>();
		player.AddComponent<CharacterController>();
		player.AddComponent<FPSInputController>();
		var fire = player.AddComponent<PlayerFire>();
		var properties = player.AddComponent<PlayerProperties>();
		// The two scripts refer to each other; every link is set here, before the first frame
		// calls Start.
		properties.SPlayerRotation = fire;
		fire.SPlayerProperties = properties;
		fire.JoystickBG = joystickBG;
		fire.JoystickGameObj = joystick;
		fire.touchPad = touchPad;
		fire.fpcScript = new GameObject("FirstPersonControl").AddComponent<FirstPersonControl>();
		fire.radarScript = new GameObject("RadarSystem").AddComponent<RadarSystem>();

		var body = new GameObject("character");
		body.transform.position = eye;
		fire.character = body.AddComponent<CharacterController>();

		// The rifle starts shown, and the pistol and rocket launcher hidden; a clip's length is
		// how long IsPlaying stays true after Play at speed 1, so Reload runs 2 s.
		properties.GunMachine = Animated("GunMachine", true, ("Single_Shot", 0.3f), ("Reload", 2));
		properties.GunTT = Animated("GunTT", false, ("TTFire", 0.3f), ("TTReload", 1.5f));
		properties.RL = new GameObject("RL");
		properties.RL.SetActive(false);
		// Kept in no field; Program.Report finds it by name to show whether BreathSimple is
		// playing.
		Animated("BreathAnim", true, ("BreathSimple", 2), ("IdleBreath", 3));

		fire.textsing = Text("textsing");
		fire.textdestroymgandtanks = Text("textdestroymgandtanks");
		fire.textsomanyenemies = Text("textsomanyenemies");
		// One skin serves both scripts; its eight custom styles carry the names given here, in
		// this order.
		fire.guiSkin = properties.guiSkin = new GUISkin
		{
			name = "skin",
			customStyles = "hud restart menu resume hud hud next menu".Split(' ').Select(s => new GUIStyle { name = s }).ToArray()
		};
		fire.snipper = Texture("snipper");
		fire.levelCleared = Texture("levelCleared");
		fire.pause = Texture("pause");
		fire.gameOver = Texture("gameOver");
		// Each public AudioClip field of PlayerFire gets a one-second clip named after the field,
		// so the reported sounds name the field that played.
		foreach (var field in typeof(PlayerFire).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(fire, new AudioClip { name = field.Name, length = 1 });

		fire.metalEffect = Prefab("metalEffect");
		fire.concreteEffect = Prefab("concreteEffect");
		fire.dirtEffect = Prefab("dirtEffect");
		fire.bloodEffect = Prefab("bloodEffect");
		fire.tankeffect = Prefab("tankeffect");
		fire.prefabBuildingFire = Prefab("BuildingFire");
		fire.prefabBuildingSmoke = Prefab("BuildingSmoke");
		fire.enemyRegdollPrefab = Prefab("enemyRegdoll");
		// Unlike the effect prefabs, this one stays in the scene, inactive; Instantiate copies the
		// active flag, so its copies start inactive too.
		fire.prefebRLPartical = new GameObject("RLPartical");
		fire.prefebRLPartical.SetActive(false);

		var rocket = new GameObject("rlRocket") { layer = LayerMask.NameToLayer("Ignore Raycast") };
		// The rocket starts at (0.3, 1.4, 1): 0.3 right of, 0.3 below and 1 ahead of the eye.
		rocket.transform.position = eye + new Vector3(0.3f, -0.3f, 1);
		rocket.AddComponent<Collider>();
		rocket.AddComponent<Rigidbody>().isKinematic = true;
		var shell = rocket.AddComponent<bullet>();
		shell.af = rocket.transform;
		shell.prefebTankExplosion = Prefab("TankExplosion");
		shell.prefabTankFire = Prefab("TankFire");
		shell.prefabWallExplosion = Prefab("WallExplosion");
		shell.prefabWallFire = Prefab("WallFire");
		shell.drums1 = Target("Drum1", new Vector3(20, 0, 10));
		shell.drums2 = Target("Drum2", new Vector3(20, 0, 12));
		shell.drums3 = Target("Drum3", new Vector3(20, 0, 14));
		shell.explosionSound = new AudioClip { name = "explosionSound", length = 1 };
		fire.rlRocket = fire.rocket = rocket;

		// Target names each box Health after its tag; renaming tells the two apart in the report
		// while both keep the Health tag, and both start hidden.
		fire.healthbox = Target("Health", new Vector3(5, 0, 5));
		fire.healthbox.name = "healthbox";
		fire.healthbox.SetActive(false);
		fire.healthbox1 = Target("Health", new Vector3(-5, 0, 5));
		fire.healthbox1.name = "healthbox1";
		fire.healthbox1.SetActive(false);

		// All 33 soldiers stand at the same point 10 ahead of the eye; only the first starts
		// active.
		var soldiers = chain.Select(tag => Target(tag, eye + new Vector3(0, 0, 10))).ToArray();
		for (int i = 0; i < soldiers.Length; i++)
		{
			soldiers[i].SetActive(i == 0);
			if (i > 0)
				typeof(PlayerFire).GetField("enafter" + chain[i - 1]).SetValue(fire, soldiers[i]);
		}
	}

	/// <summary>A target tagged TAG on the player's line of fire, DISTANCE ahead.</summary>
	public static GameObject Place(string tag, float distance = 10)
	{
		var player = GameObject.Find("Player").transform;
		// With the player unrotated, forward stays (0, 0, 1), so place first 5 puts an active
		// target at (0, 1.7, 5).
		return Target(tag, player.position + player.TransformDirection(Vector3.forward) * distance);
	}

	/// <summary>A struck object: collider, kinematic rigidbody and the soldiers' death clips.</summary>
	static GameObject Target(string tag, Vector3 position)
	{
		// The object's name is its tag, and it gets four death clips of 2 or 3 seconds.
		var o = Animated(tag, true, ("Daying_on_belt", 3), ("MG_Die_on_back", 2), ("MG_Die_on_belt", 3), ("Daying_lying", 2));
		o.tag = tag;
		o.transform.position = position;
		o.AddComponent<Collider>();
		o.AddComponent<Rigidbody>().isKinematic = true;
		return o;
	}

	static GameObject Animated(string name, bool active, params (string name, float length)[] clips)
	{
		var o = new GameObject(name);
		o.SetActive(active);
		var animation = o.AddComponent<Animation>();
		// Each clip is stored under its own name, so Play and IsPlaying take the clip names given
		// here.
		foreach (var (clip, length) in clips)
			animation.AddClip(new AnimationClip { name = clip, length = length }, clip);
		return o;
	}

	static GUIText Text(string name)
	{
		var text = new GameObject(name).AddComponent<GUIText>();
		text.text = name;
		return text;
	}

	static Texture Texture(string name) => new Texture { name = name, width = 64, height = 64 };

	/// <summary>An effect prefab: kept out of the scene, copied in by Instantiate. No collider.</summary>
	static GameObject Prefab(string name)
	{
		var o = new GameObject(name);
		// The GameObject constructor has already added it to Engine.objects; removing it keeps it
		// out of Frame, Find and Present, while Instantiate can still copy it.
		Engine.objects.Remove(o);
		return o;
	}
}

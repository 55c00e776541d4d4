/*
 * Runs the player's shooting, on-screen controls and level flow for a touch first-person shooter.
 * Update watches the kill counter to reveal health boxes and to raise the level-cleared dialog.
 * OnGUI draws the crosshair and health bar, then exactly one of the game-over, pause,
 * level-cleared or gameplay panels; the gameplay panel turns touches on the fire button into
 * CameraJerk shots. Each shot spends ammunition, calls ReloadWeapon when a magazine empties, and
 * calls checkHit. checkHit raycasts from the screen centre into the shared hit field and routes by
 * collider tag to the Hit methods that score kills. Time.timeScale, several static flags and
 * PlayerPrefs keys carry pause, level and weapon state between these paths and across scene loads.
 */
using System;
using System.Collections;
using Boo.Lang;

using UnityEngine;


/// <summary>
/// Unity adds a CharacterController to the object if it has none when this component is added.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[Serializable]
public class PlayerFire : MonoBehaviour
{
    /// <summary>
    /// Each flag stays true until Update reveals its health box. Clearing it stops Update from
    /// switching the box back on after checkHit deactivates it on pickup.
    /// </summary>
    public bool hb = true;

    public bool hb1 = true;

    public GameObject healthbox;

    public GameObject healthbox1;

    /// <summary>
    /// checkHit switches these on when the enemy with the matching tag ("first" through "32") is
    /// hit. The activation happens on the hit itself, not only on the kill. Tags "33" to "35" have
    /// no object here.
    /// </summary>
    public GameObject enafterfirst;

    public GameObject enaftersecond;

    public GameObject enafterthird;

    public GameObject enafterforth;

    public GameObject enafterfifth;

    public GameObject enaftersixth;

    public GameObject enafterseventh;

    public GameObject enaftereighth;

    public GameObject enafternineth;

    public GameObject enaftertenth;

    public GameObject enaftereleventh;

    public GameObject enaftertwelveth;

    public GameObject enafterthirteenth;

    public GameObject enafterfourteenth;

    public GameObject enafterfifteenth;

    public GameObject enaftersixteenth;

    public GameObject enafterseventeenth;

    public GameObject enaftereighteenth;

    public GameObject enafternineteenth;

    public GameObject enaftertwentyth;

    public GameObject enafter21;

    public GameObject enafter22;

    public GameObject enafter23;

    public GameObject enafter24;

    public GameObject enafter25;

    public GameObject enafter26;

    public GameObject enafter27;

    public GameObject enafter28;

    public GameObject enafter29;

    public GameObject enafter30;

    public GameObject enafter31;

    public GameObject enafter32;

    public GameObject prefebFireEffect;

    public GameObject prefebMetal;

    public GameObject prefebWood;

    public GameObject prefebTerrain;

    public GameObject rlRocket;

    public GameObject prefebRLPartical;

    public GameObject gunFireFlamePos;

    public GameObject gunFireFlame;

    GameObject prefebRL;

    public GameObject prefabExplosion;


    public GameObject enemyRegdollPrefab;

    public GameObject enemyFirePos;


    public GameObject zombie;

    public GameObject JoystickBG;

    public GameObject JoystickGameObj;

    public GameObject touchPad;

    public GameObject metalEffect;

    public GameObject concreteEffect;

    public GameObject dirtEffect;

    public GameObject bloodEffect;

    public GameObject tankeffect;

    public GameObject brokenWall1;

    public GameObject brokenWall2;

    public GameObject brokenWall3;

    public GameObject wall1;

    public GameObject wall2;

    public GameObject wall3;

    public GameObject prefabBuildingFire;

    public GameObject prefabBuildingSmoke;

    public GameObject wall1Effect;

    public GameObject drums1;

    public GUIText textsing;

    public GUIText textdestroymgandtanks;

    public GUIText textsomanyenemies;

    public GameObject wall2Effect;

    public GameObject drums2;

    public GameObject wall3Effect;

    public GameObject drums3;

    public GameObject rocket;

    public GameObject checkpoint;

    private Vector2 touchDeltaPosition;

    [NonSerialized]
    private static bool isMenuAds = true;

    [NonSerialized]
    public static float rotationSpeed = 130f;

    [NonSerialized]
    public static bool soundscheck = true;

    public object y;

    public object x;

    public float speed = 0.8f;

    /// <summary>
    /// Hits left before the enemy under the crosshair dies. It is one shared counter for all
    /// enemies, reset to 1 after each kill. With the default of 1 every enemy dies on the first
    /// hit; any larger value would count hits on different enemies together.
    /// </summary>
    public int enemyPower = 1;



    /// <summary>
    /// Machine-gun rounds left in the current magazine. ReloadWeapon refills it to 30.
    /// </summary>
    public int playerGunBurst = 30;



    /// <summary>
    /// Pistol rounds. CameraJerk calls ReloadWeapon as soon as this reaches 0, which refills it to
    /// 8 at once.
    /// </summary>
    public int DplayerGunBurst = 8;

    /// <summary>
    /// Rocket shots before the launcher reloads. It is 1, so every rocket triggers ReloadWeapon and
    /// the one-second hide of the launcher rocket in CameraJerk.
    /// </summary>
    public int rlGunBurst = 1;

    /// <summary>
    /// Whole-second game time until which the machine gun can't fire, toggle the scope or be
    /// re-shown by changeWeapon. ReloadWeapon sets it.
    /// </summary>
    public int timeReload;

    public int DtimeReload;

    /// <summary>
    /// Whole-second game time before the next rocket or empty click. It is truncated to an int, so
    /// the wait after setting it varies: at Time.time 5.6, (int)(5.6 + 1) is 6, leaving only 0.4
    /// seconds.
    /// </summary>
    public int DFireTime;

    /// <summary>
    /// Spare machine-gun rounds, spent 30 per reload. From 90 it goes 90, 60, 30, 0, so three
    /// reloads happen; with the first magazine that gives 120 shots. At 0, CameraJerk no longer
    /// reloads and the fire check fails once the magazine is empty.
    /// </summary>
    public int countReload = 90;

    /// <summary>
    /// Rockets remaining. Start resets it to 10; at 0 the fire button only plays the empty sound.
    /// </summary>
    public int counterRL = 10;

    /// <summary>
    /// Points from kills (10), tanks (20) and machine-gun vehicles (30). Only compared with
    /// bestScore on the game-over screen.
    /// </summary>
    private int score;

    private int bestScore;

    public int tankHealth;

    /// <summary>
    /// Kills counted by HitStaticEnemyRifle only. Update compares it with exact values, which works
    /// because it rises one at a time.
    /// </summary>
    public int counterkill;

    public int counterdestroytanks;

    public int counterdestroymachineguns;

    public int enemyactive;

    /// <summary>
    /// Static, so it survives scene loads. Update derives it from the levelnummm preference: 0, 1
    /// or 2 for stored 1, 2 or 3.
    /// </summary>
    [NonSerialized]
    public static int levelActive;

    [NonSerialized]
    public static int mapActive;

    [NonSerialized]
    public static int stage;

    /// <summary>
    /// Shared result of the last checkHit raycast. All Hit methods and BuildingFire read hit.point
    /// and hit.collider from it, so they are only meaningful right after a successful raycast.
    /// </summary>
    public RaycastHit hit;

    public bool isLog;

    [NonSerialized]
    public static bool isSnipper;

    [NonSerialized]
    public static bool isPause;

    public bool isRL;

    public bool isReloadSec;

    public bool isReloadDef;

    public bool isReloadRL;

    [NonSerialized]
    public static bool isRocketFire;

    public bool istexFire = true;

    public bool istexZoom = true;

    public bool isAdsPause = true;

    public bool collectionActivation;

    public bool isDeathAds = true;

    public bool isPlayLevelExplosion = true;

    public bool drawleveldialog;

    bool toggleGUI;

    [NonSerialized]
    public static bool correctWallHit;

    public Texture snipper;

    public GUIText uiText;

    public PlayerProperties SPlayerProperties;

    public AudioClip ReloadSound;

    public AudioClip FireSound;

    public AudioClip TTFireSound;

    public AudioClip EmptyBurstSound;

    public AudioClip RLFireSound;

    public AudioClip woodSound;

    public AudioClip metalSound;

    public AudioClip concreteSound;

    public AudioClip enemyDie1;

    public AudioClip enemyDie2;

    public AudioClip buttonClick;

    public AudioClip birdsAudio;

    public AudioClip crowAudio;

    public AudioClip windCrossing;

    public AudioClip explosionSound;

    public AudioClip playerBreathe;

    public AudioClip buttonClickSound;

    public AnimationClip aniFire;

    public AnimationClip aniReload;

    public AnimationClip aniGetHit;

    public AnimationClip hit1;

    public AnimationClip hit2;

    /// <summary>
    /// Read once when the component is created. All GUI rectangles built from them keep that size
    /// if the screen resolution later changes.
    /// </summary>
    private float SW = Screen.width;

    private float SH = Screen.height;

    public GUISkin guiSkin;

    private Texture texPause;

    private Texture texFire;

    private Texture texReload;

    private Texture texSnipper;

    private Texture texRL;

    private Texture texSecGun;

    private Texture texDifGun;

    private Texture texStand;

    private Texture texSit;

    private Texture targetPointer;

    private Texture texDReload;

    private Texture clockBG;

    private Texture clockFG;

    private Texture texResume;

    private Texture texRestart;

    private Texture texMenu;

    private Texture texBG;

    private Texture checkpointClear;

    private Texture texZombie;

    private Texture texPlayerBlood;

    public Texture levelCleared;

    public Texture pause;

    public Texture gameOver;

    public Texture texscoreTT;

    public Texture texscoreGUN;

    public Texture texscoreRL;

    public Texture JoystickBGTex;

    public float clockFGMaxWidth;

    /// <summary>
    /// Health value the bar is drawn from. Start sets 100, and OnGUI copies
    /// PlayerProperties.playerHealth into it whenever health is not exactly 1000.
    /// </summary>
    public float currentHealth;

    private object startTime;

    private int btnHealthX;

    private int btnHealthY;

    private int btnHealthWidth;

    private int btnHealthHeight;

    public GameObject cameraPos;

    public Vector3 cameraVec;

    /// <summary>
    /// Weapon ids compared with SelWeapon: 1 is the pistol (GunTT), 2 the machine gun (GunMachine),
    /// 3 the rocket launcher (RL).
    /// </summary>
    public int WEAPON_TT = 1;

    public int WEAPON_GUN = 2;

    public int WEAPON_RL = 3;

    public int SelWeapon = 2;

    /// <summary>
    /// Touch hit area for the fire button, in touch coordinates whose y counts up from the screen
    /// bottom. It is set in Start and matched against Input.GetTouch positions.
    /// </summary>
    private Rect rectFire;

    private Rect rectZoom;

    public int zombieactive1;

    public int zombieactive2;

    public int zombieactive3;

    public int zombieactive4;

    public bool checklevel;

    public CharacterController character;

    public FirstPersonControl fpcScript;

    public RadarSystem radarScript;

    [NonSerialized]
    public static AndroidJavaClass pluginClassP;

    [NonSerialized]
    public static AndroidJavaObject jObjectP;

    private bool zombieActive;

    public bool isPlayBirdsAudio;

    public bool isPlayCrowAudio;

    public bool isPlayWindCrossingAudio;

    public bool isbreathe;

    public float count;

    public float countleveltwo;

    public float countlevelthree;

    public bool bollll;

    public bool bolsecondlevel;

    public bool bolthirdlevel;

    public bool flagforsomanyenemies = true;

    public bool flagg;

    public GameObject show;

    int counterzoom;


    public virtual void Start()
    {
        // These four preference flags are zeroed at each scene start. The game-over, pause and
        // level-cleared paths set two of them to 1 and set them back to 0 when leaving.
        PlayerPrefs.SetInt("admobbanner", 0);
        PlayerPrefs.SetInt("heyzap", 0);
        PlayerPrefs.SetInt("chartboost", 0);
        PlayerPrefs.SetInt("leadbolt", 0);
        // Static fields keep their values across scene loads, so stage, mapActive, isSnipper and
        // correctWallHit are reset here for each new scene.
        PlayerFire.stage = 1;
        Time.timeScale = 1;
        PlayerFire.isSnipper = false;
        counterRL = 10;
        mapActive = 1;
        correctWallHit = false;
        // Each ambience method re-invokes itself, so these first calls, at 1, 20 and 9 seconds,
        // start repeating timers.
        Invoke("ForBirdsAudio", 1);
        Invoke("ForCrowAudio", 20);
        Invoke("ForWindCrossingAudio", 9);
        // checkHit sets a group to 1 when a rocket hits its cube. Resetting them here starts every
        // scene with no group marked.
        PlayerPrefs.SetInt("enemygroup1", 0);
        PlayerPrefs.SetInt("enemygroup2", 0);
        PlayerPrefs.SetInt("enemygroup3", 0);
        PlayerPrefs.SetInt("enemygroup4", 0);
        PlayerPrefs.SetInt("enemygroup5", 0);
        PlayerPrefs.SetInt("enemygroup6", 0);
        PlayerPrefs.SetInt("enemygroup7", 0);
        SelWeapon = WEAPON_GUN;
        // The fire rect starts SH*0.1 up from the bottom in touch coordinates. This lies over the
        // fire texture drawn at GUI y SH*0.7: for SH 720 the rect spans y 72 to 227.5 from the
        // bottom, while the texture spans 60.5 to 216.
        rectFire = new Rect(SW - SH * 0.237f, SH - SH * 0.9f, SH * 0.216f, SH * 0.216f);
        rectZoom = new Rect(SW - SH * 0.2f, SH * 0.401f, SH * 0.2f, SH * 0.2f);
        SPlayerProperties.loadPlayerProperties();
        bestScore = PlayerPrefs.GetInt("bestScore");
        // Must run before clockFG.width is read below, because clockFG is only assigned inside
        // loadResources.
        loadResources();
        tankHealth = 0;
        startTime = 10f;
        clockFGMaxWidth = clockFG.width;
        currentHealth = 100;
        // Health bar geometry as fractions of screen height. For SH 720 the bar is 360 wide and 30
        // high, placed at x 122, y 46.
        btnHealthWidth = (int)(SH * 0.5f);
        btnHealthHeight = (int)(SH * 0.043f);
        btnHealthX = (int)(SH * 0.17f);
        btnHealthY = (int)(SH * 0.065f);
        // Font sizes scale with the screen. For SH 720 style 0 gets 25 and style 1 gets 39. OnGUI
        // overwrites style 2 on every pass with Screen.width / 40.
        guiSkin.customStyles[0].fontSize = (int)(SH * 0.035f);
        guiSkin.customStyles[1].fontSize = (int)(SH * 0.055f);
        guiSkin.customStyles[2].fontSize = (int)(SW * 0.05f);

        // Only the exact string "False" mutes. A missing key reads as an empty string and is
        // stored as "True". With the listener volume at 0, clips played without a SoundOn check
        // are silent as well.
        if (PlayerPrefs.GetString("SoundOn") == "False")
            AudioListener.volume = 0;
        else
        {
            PlayerPrefs.SetString("SoundOn", "True");
            AudioListener.volume = 1;
        }
    }


    public virtual void loadResources()
    {
        // Resources.Load returns null when no asset has the name. Start reads clockFG.width right
        // after this method, so "redbar" must exist in a Resources folder.
        texPause = (Texture)Resources.Load("btnpause", typeof(Texture));
        texFire = (Texture)Resources.Load("firebtn", typeof(Texture));
        texReload = (Texture)Resources.Load("texReload", typeof(Texture));
        texSnipper = (Texture)Resources.Load("target", typeof(Texture));
        texRL = (Texture)Resources.Load("r", typeof(Texture));
        texSecGun = (Texture)Resources.Load("k", typeof(Texture));
        texDifGun = (Texture)Resources.Load("P", typeof(Texture));
        texStand = (Texture)Resources.Load("texStand", typeof(Texture));
        texSit = (Texture)Resources.Load("texSit", typeof(Texture));
        targetPointer = (Texture)Resources.Load("targetPointer", typeof(Texture));
        texDReload = (Texture)Resources.Load("texDReload", typeof(Texture));
        clockBG = (Texture)Resources.Load("clockBG2", typeof(Texture));
        clockFG = (Texture)Resources.Load("redbar", typeof(Texture));
        texResume = (Texture)Resources.Load("texResume", typeof(Texture));
        texRestart = (Texture)Resources.Load("texRestart", typeof(Texture));
        texMenu = (Texture)Resources.Load("texMenu", typeof(Texture));
        texBG = (Texture)Resources.Load("texBG", typeof(Texture));
        texZombie = (Texture)Resources.Load("texZombie", typeof(Texture));
        texPlayerBlood = (Texture)Resources.Load("texPlayerBlood", typeof(Texture));
    }


    public virtual void Update()
    {
        // This is scheduled on every frame, so from 5 seconds in guitextdisp runs every frame and
        // keeps textsing empty.
        Invoke("guitextdisp", 5f);


        // Any stored value other than 1, 2 or 3 leaves levelActive unchanged. Because the field is
        // static, that can be a value left from an earlier scene.
        if (PlayerPrefs.GetInt("levelnummm") == 2)
            levelActive = 1;

        if (PlayerPrefs.GetInt("levelnummm") == 1)
            levelActive = 0;

        if (PlayerPrefs.GetInt("levelnummm") == 3)
            levelActive = 2;


        // The first health box appears at 8 kills in every level. The second appears at 16 kills
        // only in levelActive 1 and 2.
        if (hb && counterkill == 8)
        {
            healthbox.SetActive(true);
            hb = false;
        }

        // Kill targets are 20, 25 and 35 for levelActive 0, 1 and 2. OnGUI shows the level-cleared
        // dialog once drawleveldialog is set.
        if (levelActive == 0 && counterkill == 20)
            drawleveldialog = true;

        if (levelActive == 1)
        {
            if (counterkill == 25)
                drawleveldialog = true;
            else if (counterkill == 16 && hb1)
            {
                healthbox1.SetActive(true);
                hb1 = false;
            }
        }

        if (levelActive == 2)
        {
            if (counterkill == 35)
                drawleveldialog = true;
            else if (counterkill == 16 && hb1)
            {
                healthbox1.SetActive(true);
                hb1 = false;
            }
        }

        // Set once health drops below 500. Nothing in this class sets it back to false.
        if (PlayerProperties.playerHealth < 500)
            isbreathe = true;

        if (!SPlayerProperties.GunMachine.animation.isPlaying && SelWeapon == WEAPON_GUN)
        {
            Vector3 position = character.transform.position;
            position.y = character.transform.position.y;
            character.transform.position = position;
        }
    }


    public virtual void guitextdisp()
    {
        // Update schedules this by name with Invoke, so the method name must stay as it is.
        textsing.text = string.Empty;
    }


    public virtual void guitextdestroymgtanks()
    {
        textdestroymgandtanks.text = string.Empty;
    }


    public virtual void hidetextsomanyenemies()
    {
        this.textsomanyenemies.text = string.Empty;
        this.flagforsomanyenemies = false;
    }


    public virtual void OnGUI()
    {
        // The style font sizes are recalculated on every GUI pass from Screen.width. For a width
        // of 1280, styles 2 to 5 get 32, 128, 25 and 32.
        GUI.skin = guiSkin;
        guiSkin.customStyles[2].fontSize = Screen.width / 40;
        guiSkin.customStyles[3].fontSize = Screen.width / 10;
        guiSkin.customStyles[4].fontSize = Screen.width / 50;
        guiSkin.customStyles[5].fontSize = Screen.width / 40;

        // The crosshair is drawn at half texture size near the screen centre. It is hidden while
        // scoped, paused or dead; while scoped, DrawGamePlayGUI draws its own overlay.
        if (PlayerProperties.playerHealth > 0 && !isSnipper && !isPause)
            GUI.DrawTexture(new Rect(SW / 2 - (targetPointer.width / 3.7f), SH / 2 - (targetPointer.height / 3.4f), targetPointer.width / 2, targetPointer.height / 2), targetPointer);

        // The kill label needs both the static levelActive and the stored levelnummm to agree.
        // Update keeps them in step, so normally exactly one label shows.
        if (levelActive == 0 && PlayerPrefs.GetInt("levelnummm") == 1)
            GUI.Label(new Rect(SH * 0.03f, SH * 0.245f, SH * 0.3f, SH * 0.3f), "Killed : " + counterkill +
                      "/20", guiSkin.customStyles[5]);
        else if (levelActive == 1 && PlayerPrefs.GetInt("levelnummm") == 2)
            GUI.Label(new Rect(SH * 0.03f, SH * 0.245f, SH * 0.3f, SH * 0.3f), "Killed : " + counterkill +
                      "/25", guiSkin.customStyles[5]);
        else if (levelActive == 2 && PlayerPrefs.GetInt("levelnummm") == 3)
            GUI.Label(new Rect(SH * 0.03f, SH * 0.245f, SH * 0.3f, SH * 0.3f), "Killed : " + counterkill +
                      "/35", guiSkin.customStyles[5]);

        // Game over. Controls and the radar are switched off and time is frozen. This block runs
        // on every GUI pass while health stays at or below 0.
        if (PlayerProperties.playerHealth <= 0)
        {
            PlayerPrefs.SetInt("admobbanner", 1);
            PlayerPrefs.SetInt("heyzap", 1);
            fpcScript.enabled = false;
            radarScript.enabled = false;
            JoystickBG.SetActive(false);
            JoystickGameObj.SetActive(false);
            touchPad.SetActive(false);
            Time.timeScale = 0;


            // Saved only when this run beats the saved bestScore, which Start reads back.
            if (score > bestScore)
            {
                bestScore = score;
                PlayerPrefs.SetInt("bestScore", bestScore);
                PlayerPrefs.Save();
            }

            // Full-screen backdrop, then the game-over panel centred at 80% by 65% of the screen.
            GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
            GUI.DrawTexture(new Rect((SW - SW * 0.8f) / 2, (SH - SH * 0.65f) / 2, SW * 0.8f, SH * 0.65f), gameOver);



            // Restart. Time.timeScale is global and outlives the scene, so it is set back to 1
            // before reloading.
            if (GUI.Button(new Rect(SW * 0.3f, SH * 0.5f, SH * 0.25f, SH * 0.25f), string.Empty, guiSkin.customStyles[1]))
            {
                Time.timeScale = 1;
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    audio.PlayOneShot(buttonClick, 2);

                // Load only starts the device busy indicator. The level load below does not wait
                // for it.
                StartCoroutine( Load());

                isPause = false;



                PlayerPrefs.SetInt("admobbanner", 0);
                PlayerPrefs.SetInt("heyzap", 0);
                // The level load takes effect at the end of the frame, so the assignments after it
                // still run. Static flags such as MiniTankAI1.chkforsomanyenemies must be reset by
                // hand because a reload doesn't clear them.
                Application.LoadLevel(Application.loadedLevel);
                MiniTankAI1.chkforsomanyenemies = false;
                counterkill = 0;
                counterdestroytanks = 0;
                counterdestroymachineguns = 0;
            }



            // Main menu. It loads scene index 1 and marks the return through the returnfrommenu
            // preference.
            if (GUI.Button(new Rect(SW * 0.55f, SH * 0.5f, SH * 0.25f, SH * 0.25f), string.Empty, guiSkin.customStyles[2]))
            {
                Time.timeScale = 1;
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    audio.PlayOneShot(buttonClick, 2);

                StartCoroutine( Load());

                isPause = false;
                PlayerPrefs.SetInt("returnfrommenu", 1);
                PlayerPrefs.SetInt("admobbanner", 0);
                PlayerPrefs.SetInt("heyzap", 0);
                Application.LoadLevel(1);
                counterkill = 0;
                counterdestroytanks = 0;
                counterdestroymachineguns = 0;
            }
        }

        float widthPlayer;

        // The bar width is the health fraction times 81% of the bar width. At exactly 1000 the
        // value 100 in currentHealth gives the full 292.7 for a 360 bar. At health 500 the else
        // branch gives 0.5 × 360 / 1.23 ≈ 146.3.
        if (PlayerProperties.playerHealth == 1000)
            widthPlayer = currentHealth / 100 * btnHealthWidth / 1.23f;
        else
        {
            currentHealth = PlayerProperties.playerHealth;
            widthPlayer = currentHealth / 1000 * btnHealthWidth / 1.23f;
        }

        // The height works out to minus btnHealthHeight; for SH 720 that is -30.
        GUI.DrawTexture(new Rect(SH * 0.228f, btnHealthY + (btnHealthY * 0.82f), widthPlayer, btnHealthHeight - btnHealthHeight * 2), clockFG);

        // The frame texture is drawn after the fill, so it sits on top of it.
        GUI.DrawTexture(new Rect(btnHealthX, btnHealthY, btnHealthWidth * 0.98f, btnHealthHeight + Screen.height * 0.022f), clockBG);

        // While SniperEnemyAI.enemiesStop is set, the joystick stays hidden and the gameplay panel
        // below is skipped.
        if (SniperEnemyAI.enemiesStop)
        {
            JoystickBG.SetActive(false);
            JoystickGameObj.SetActive(false);
        }

        // The gameplay panel re-enables the controls on each pass. The pause, game-over and
        // level-cleared panels disable them on each pass, so whichever panel draws decides the
        // control state.
        if (!isPause && PlayerProperties.playerHealth > 0 && !SniperEnemyAI.enemiesStop && !drawleveldialog)
            DrawGamePlayGUI();

        if (isPause && PlayerProperties.playerHealth > 0)
            DrawPauseDialog();

        // Level cleared. Time is frozen and controls are hidden on every pass until a button is
        // pressed.
        if (drawleveldialog)
        {
            Time.timeScale = 0;
            PlayerPrefs.SetInt("admobbanner", 1);
            PlayerPrefs.SetInt("heyzap", 1);
            fpcScript.enabled = false;
            radarScript.enabled = false;
            JoystickBG.SetActive(false);
            JoystickGameObj.SetActive(false);
            touchPad.SetActive(false);

            GUI.DrawTexture(new Rect((SW - SW * 0.8f) / 2, (SH - SH * 0.65f) / 2, SW * 0.8f, SH * 0.65f), levelCleared);

            // This button returns to scene 1 without changing levelnummm.
            if (GUI.Button(new Rect(SW * 0.3f, SH * 0.5f, SH * 0.25f, SH * 0.25f), string.Empty, guiSkin.customStyles[7]))
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    audio.PlayOneShot(buttonClick, 2);

                PlayerPrefs.SetInt("admobbanner", 0);
                PlayerPrefs.SetInt("heyzap", 0);
                Time.timeScale = 1;
                Application.LoadLevel(1);
                counterkill = 0;
            }


            // Next level. The advance order is levelnummm 1→2→3→1, loading scenes 3, 4 and then 2,
            // so level n runs in scene n+1.
            if (GUI.Button(new Rect(SW * 0.55f, SH * 0.5f, SH * 0.25f, SH * 0.25f), string.Empty, guiSkin.customStyles[6]))
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    audio.PlayOneShot(buttonClick, 2);

                PlayerPrefs.SetInt("admobbanner", 0);
                PlayerPrefs.SetInt("heyzap", 0);

                counterkill = 0;

                drawleveldialog = false;

                Time.timeScale = 1;

                // Reaching level 3 and finishing it sets no unlock key and wraps back to level 1.
                if (levelActive == 0)
                {

                    PlayerPrefs.SetInt("unlockleveltwoo", 1);
                    PlayerPrefs.SetInt("levelnummm", 2);

                    Application.LoadLevel(3);
                }

                else if (levelActive == 1)
                {
                    PlayerPrefs.SetInt("unlocklevelthreee", 1);
                    PlayerPrefs.SetInt("levelnummm", 3);

                    Application.LoadLevel(4);
                }


                else if (levelActive == 2)
                {
                    PlayerPrefs.SetInt("levelnummm", 1);

                    Application.LoadLevel(2);
                }
            }
        }
    }


    public virtual void TextureDisplay()
    {
        bollll = false;
        count = 1;
    }


    public virtual void TextureDisplaysecond()
    {
        bolsecondlevel = false;
        flagg = true;
    }


    public virtual void TextureDisplaythird()
    {
        bolthirdlevel = false;
    }


    public virtual void DrawPauseDialog()
    {
        // Called on every GUI pass while paused, so the controls stay disabled until Resume clears
        // isPause and DrawGamePlayGUI turns them on again.
        PlayerPrefs.SetInt("admobbanner", 1);
        PlayerPrefs.SetInt("heyzap", 1);
        fpcScript.enabled = false;
        radarScript.enabled = false;
        JoystickBG.SetActive(false);
        JoystickGameObj.SetActive(false);
        touchPad.SetActive(false);

        // Slider sizes are set from the health bar size.
        guiSkin.horizontalSlider.fixedWidth = btnHealthWidth;
        guiSkin.horizontalSlider.fixedHeight = btnHealthHeight;
        guiSkin.horizontalSliderThumb.fixedWidth = btnHealthWidth * 0.1f;
        guiSkin.horizontalSliderThumb.fixedHeight = btnHealthHeight;

        GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
        guiSkin.customStyles[0].fontSize = Screen.width / 10;

        GUI.DrawTexture(new Rect((SW - SW * 0.8f) / 2, (SH - SH * 0.65f) / 2, SW * 0.8f, SH * 0.65f), pause);

        // Resume needs only isPause cleared and time restored. The next GUI pass draws the
        // gameplay panel, which re-enables the controls.
        if (GUI.Button(new Rect(SW * 0.2f, SH * 0.5f, SH * 0.25f, SH * 0.25f), string.Empty, guiSkin.customStyles[3]))
        {
            if (PlayerPrefs.GetString("SoundOn") == "True")
                audio.PlayOneShot(buttonClick, 2);

            isPause = false;

            PlayerPrefs.SetInt("admobbanner", 0);
            PlayerPrefs.SetInt("heyzap", 0);
            Time.timeScale = 1;
        }


        // Restart from pause. It mirrors the game-over restart and resets the same counters and
        // static flag.
        if (GUI.Button(new Rect(SW * 0.425f, SH * 0.5f, SH * 0.25f, SH * 0.25f), string.Empty, guiSkin.customStyles[1]))
        {
            Time.timeScale = 1;
            if (PlayerPrefs.GetString("SoundOn") == "True")
                audio.PlayOneShot(buttonClick, 2);

            StartCoroutine( Load());

            isPause = false;
            PlayerPrefs.SetInt("admobbanner", 0);
            PlayerPrefs.SetInt("heyzap", 0);
            counterkill = 0;
            counterdestroymachineguns = 0;
            counterdestroytanks = 0;
            MiniTankAI1.chkforsomanyenemies = false;
            Application.LoadLevel(Application.loadedLevel);
        }


        // Main menu from pause. It loads scene 1 and sets returnfrommenu, as on the game-over
        // screen.
        if (GUI.Button(new Rect(SW * 0.65f, SH * 0.5f, SH * 0.25f, SH * 0.25f), string.Empty, guiSkin.customStyles[2]))
        {
            Time.timeScale = 1;
            if (PlayerPrefs.GetString("SoundOn") == "True")
                audio.PlayOneShot(buttonClick, 2);

            StartCoroutine( Load());

            isPause = false;
            PlayerPrefs.SetInt("admobbanner", 0);
            PlayerPrefs.SetInt("heyzap", 0);
            PlayerPrefs.SetInt("returnfrommenu", 1);
            Application.LoadLevel(1);
            counterkill = 0;
            counterdestroytanks = 0;
            counterdestroymachineguns = 0;
        }
    }


    public virtual void DrawGamePlayGUI()
    {
        // counterzoom rises once per GUI event while scoped. OnGUI runs more than once per frame,
        // so it is not a frame count.
        if (isSnipper)
        {
            counterzoom = counterzoom + 1;
            PlayerPrefs.SetInt("checkzoom", 0);

            if (SelWeapon == WEAPON_GUN)
            {
                // Only the machine gun zooms to a 10-degree view with the scope overlay. Other
                // weapons keep the crosshair but get no narrower view. Leaving scope mode restores
                // 40.
                camera.fieldOfView = 10;
                GUI.DrawTexture(new Rect(0, 0, SW, SH), snipper, ScaleMode.ScaleToFit);
            }
            else
                GUI.DrawTexture(new Rect(SW / 2 - (targetPointer.width / 3.7f), SH / 2 - (targetPointer.height / 3.4f), targetPointer.width / 2, targetPointer.height / 2), targetPointer);
        }
        else if (!isSnipper)
            camera.fieldOfView = 40;

        // The scope toggles only when the machine gun is not reloading (Time.time past
        // timeReload).
        if (GUI.Button(new Rect(SW * 0.85f, SH * 0.48f, SH * 0.2f, SH * 0.2f), texSnipper, guiSkin.customStyles[5]))
        {
            if (Time.time > timeReload)
                isSnipper = !isSnipper;
        }


        // Re-enabled on every gameplay pass, reversing what the pause and end panels switch off.
        fpcScript.enabled = true;
        radarScript.enabled = true;
        JoystickBG.SetActive(true);
        JoystickGameObj.SetActive(true);
        touchPad.SetActive(true);

        // Every touch is checked, so a finger on the fire button fires even while another finger
        // is on the joystick.
        for (int i = 0; i < Input.touchCount; i++)
        {
            // Touch positions count y from the bottom of the screen, which is why rectFire is
            // built from SH - SH * 0.9f rather than from the GUI y of the fire texture.
            if (rectFire.Contains(Input.GetTouch(i).position) && Input.touchCount > 0)
            {
                istexFire = false;

                // The pistol fires only when it has rounds and its fire animation has finished.
                // The animation length therefore sets the fire rate.
                if (SelWeapon == WEAPON_TT &&  DtimeReload >= 0 && DplayerGunBurst > 0 && !SPlayerProperties.GunTT.animation.isPlaying)
                {
                    // The player object moves to the Ignore Raycast layer so that checkHit's ray
                    // from the camera does not stop on the player's own collider. The pistol
                    // branch of CameraJerk sets it back to Default.
                    gameObject.layer = 1;
                    gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
                    StartCoroutine( CameraJerk());
                }

                // The machine gun needs the reload time passed, spare rounds not negative, a
                // loaded magazine and the shot animation finished.
                if (SelWeapon == WEAPON_GUN && Time.time > timeReload && countReload >= 0 && playerGunBurst > 0 && !SPlayerProperties.GunMachine.animation.isPlaying)
                {
                    gameObject.layer = 1;
                    gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
                    StartCoroutine( CameraJerk());
                }

                // Rockets and empty clicks share DFireTime, so both are limited to about one per
                // second.
                if (SelWeapon == WEAPON_RL)
                {
                    if (counterRL <= 0 && Time.time > DFireTime)
                    {
                        DFireTime = (int)(Time.time + 1f);

                        if (PlayerPrefs.GetString("SoundOn") == "True")
                            AudioSource.PlayClipAtPoint(EmptyBurstSound, transform.position);
                    }
                    else if (Time.time > DFireTime)
                    {
                        DFireTime = (int)(Time.time + 1f);
                        StartCoroutine( CameraJerk());
                    }
                }


                // While a touch is on the button, the larger copy is drawn 5 pixels up and left to
                // show a press.
                if (!istexFire)
                {
                    istexFire = true;
                    GUI.DrawTexture(new Rect(SW - SH * 0.237f - 5, SH * 0.7f - 5, SH * 0.236f, SH * 0.236f), texFire);
                }
                else
                    GUI.DrawTexture(new Rect(SW - SH * 0.237f, SH * 0.7f, SH * 0.216f, SH * 0.216f), texFire);
            }
            else
                istexFire = true;
        }

        // Whenever the touch loop ran, istexFire is true here, so this draws the resting-size
        // button.
        if (!istexFire)
        {
            istexFire = true;
            GUI.DrawTexture(new Rect(SW - SH * 0.237f - 5, SH * 0.7f - 5, SH * 0.236f, SH * 0.236f), texFire);
        }
        else
            GUI.DrawTexture(new Rect(SW - SH * 0.237f, SH * 0.7f, SH * 0.216f, SH * 0.216f), texFire);

        // The Escape key (the Android back button) pauses the game as well as the on-screen pause
        // button.
        if (PlayerProperties.playerHealth > 0)
        if (GUI.Button(new Rect(SW * 0.01f, SH * 0.015f, SH * 0.14f, SH * 0.14f), texPause, guiSkin.customStyles[5]) || Input.GetKeyDown(KeyCode.Escape))
        {
            if (PlayerPrefs.GetString("SoundOn") == "True") audio.PlayOneShot(buttonClick, 2);

            isPause = true;
            Time.timeScale = 0;

            // isAdsPause only goes from true to false here, on the first pause.
            if (isAdsPause) isAdsPause = false;
        }

    }


    public virtual void onModuleFailedEvent()
    {
        loadDisplayAd();
    }


    public virtual void loadDisplayAd()
    {
    }


    public virtual void multitouchzoom()
    {
    }


    /// <summary>
    /// StartCoroutine runs this body at once up to the first yield. The gun and pistol branches
    /// therefore finish inside the GUI call. Only the rocket branch waits, and its WaitForSeconds
    /// runs on scaled time, so pausing stretches that wait.
    /// </summary>
    public virtual IEnumerator CameraJerk()
    {
        if (SelWeapon == WEAPON_GUN)
        {
            SPlayerProperties.GunMachine.animation.Play("Single_Shot");
            SPlayerProperties.GunMachine.animation["Single_Shot"].speed = 1.2f;
            if (PlayerPrefs.GetString("SoundOn") == "True") AudioSource.PlayClipAtPoint(FireSound, transform.position);
            // The animation and sound play even when the magazine is empty; only the round, the
            // hit test and the kick need a round.
            if (playerGunBurst > 0)
            {
                playerGunBurst--;
                checkHit();
                // Sets the CharacterController's object 0.05 units above this object's height as a
                // kick for each shot.
                Vector3 position = character.transform.position;
                position.y = this.transform.position.y + 0.05f;
                character.transform.position = position;
            }

            // The reload starts on the shot that empties the magazine, as long as spare rounds
            // remain and no reload is already running.
            if (Time.time > timeReload && playerGunBurst <= 0 && countReload > 0) ReloadWeapon();
        }

        if (SelWeapon == WEAPON_TT)
        {
            // Sets DFireTime, which only the rocket branch checks before firing.
            DFireTime = (int)(Time.time + 0.5f);

            if (DplayerGunBurst > 0)
            {
                SPlayerProperties.GunTT.animation.Play("TTFire");
                AudioSource.PlayClipAtPoint(TTFireSound, transform.position);
                checkHit();
                Vector3 position = character.transform.position;
                position.y = this.transform.position.y;
                character.transform.position = position;
                DplayerGunBurst--;

                // The pistol reloads straight away with no spare-round limit, so it never runs
                // dry.
                if (DplayerGunBurst <= 0)
                    ReloadWeapon();
            }

            // Back to Default after the Ignore Raycast switch made before the pistol shot.
            gameObject.layer = 2;
            gameObject.layer = LayerMask.NameToLayer("Default");
        }

        if (SelWeapon == WEAPON_RL)
        {
            rocket.rigidbody.isKinematic = false;
            counterRL--;
            AudioSource.PlayClipAtPoint(RLFireSound, transform.position);
            prefebRLPartical.gameObject.SetActive(true);
            // A copy of the launcher's rocket is spawned at the rocket's pose and pushed along the
            // player's local axes: 5000 forward with a slight push left and up.
            prefebRL = (GameObject)Instantiate(rlRocket, rlRocket.transform.position, rlRocket.transform.rotation);
            prefebRL.rigidbody.AddForce(transform.TransformDirection(new Vector3(-75, 75, 5000)));
            Vector3 position = character.transform.position;
            position.y = this.transform.position.y + 0.035f;
            character.transform.position = position;

            // The hit is decided at once by checkHit's ray, not by where the spawned rocket lands.
            if (rlGunBurst > 0)
            {
                checkHit();
                rlGunBurst--;
            }

            // Always true with rlGunBurst at 1. The launcher rocket is hidden for one second, then
            // shown again.
            if (rlGunBurst <= 0)
            {
                rlRocket.gameObject.SetActive(false);
                ReloadWeapon();
                rocket.rigidbody.isKinematic = true;
                yield return new WaitForSeconds(1);
                rlRocket.gameObject.SetActive(true);
            }

            // Runs after the wait above, so with the last rocket fired the launcher rocket is
            // shown again and then hidden here.
            if (counterRL == 0)
                rlRocket.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Hides every weapon, then shows only the selected one. The pistol choice is also saved as
    /// SelectedGun 2, which loadPlayerProperties reads back as the pistol.
    /// </summary>
    public virtual void changeWeapon()
    {
        SPlayerProperties.GunTT.SetActive(false);
        SPlayerProperties.GunMachine.SetActive(false);
        SPlayerProperties.RL.SetActive(false);
        isRL = false;

        if (SelWeapon == WEAPON_RL)
        {
            isRL = true;
            SPlayerProperties.RL.SetActive(true);
        }

        // While the machine gun is reloading, picking the pistol or the machine gun shows neither,
        // because all three were hidden above.
        if (SelWeapon == WEAPON_TT && Time.time > timeReload)
        {
            PlayerPrefs.SetInt("SelectedGun", 2);
            PlayerPrefs.Save();
            SPlayerProperties.GunTT.SetActive(true);
        }

        if (SelWeapon == WEAPON_GUN && Time.time > timeReload)
            SPlayerProperties.GunMachine.SetActive(true);
    }


    public virtual void ReloadWeapon()
    {
        if (SelWeapon == WEAPON_GUN)
        {
            if (PlayerPrefs.GetString("SoundOn") == "True")
                AudioSource.PlayClipAtPoint(ReloadSound, transform.position);

            SPlayerProperties.GunMachine.animation.Play("Reload");
            // For example, at Time.time 12.7 timeReload becomes 16, so the reload blocks firing
            // and scoping for 3.3 seconds, not 4.
            timeReload = (int)(Time.time + 4);
            isReloadSec = true;
            // Spare rounds drop by a full magazine whatever was left in the old one.
            countReload = countReload - 30;
            playerGunBurst = 30;
        }

        if (SelWeapon == WEAPON_TT)
        {
            SPlayerProperties.GunTT.animation.Play("TTReload");
            DplayerGunBurst = 8;
        }

        // Turns off the rocket particle object that CameraJerk switched on, and makes one rocket
        // ready again.
        if (SelWeapon == WEAPON_RL)
        {
            prefebRLPartical.gameObject.SetActive(false);
            rlGunBurst = 1;
        }
    }

    public virtual void checkHit()
    {
        // The viewport point (0.5, 0.5) is the screen centre, where the crosshair is drawn. Its
        // result is kept in the hit field for the methods below.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));

        // A miss leaves hit holding the previous result, but nothing below runs.
        if (Physics.Raycast(ray, out hit))
        {
            if (SelWeapon == WEAPON_TT || SelWeapon == WEAPON_GUN)
            {
                
                    // Debug.DrawLine only shows in the editor's Scene view.
                    Debug.DrawLine(transform.position, hit.point, Color.red);

                // Tags are compared as exact strings, so a tag not listed here does nothing.
                string k = hit.collider.tag;

                if (k == "StaticEnemyRifle")
                {
                    HitStaticEnemyRifle();
                }
               
                else if (k == "StaticEnemyGun")
                {
                    HitStaticEnemyGun();
                }
                
                else if (k == "PatrolEnemy")
                {
                    // Patrolling enemies use the rifle enemy's kill path, including its
                    // "Daying_on_belt" animation and the kill count.
                    HitStaticEnemyRifle();
                }
               
                else if (k == "first")
                {
                    // Numbered enemies die like rifle enemies and also switch on their linked
                    // object.
                    HitStaticEnemyRifle();

                    enafterfirst.SetActive(true);                                       
                }

                else if (k == "second")
                {
                    HitStaticEnemyRifle();

                    enaftersecond.SetActive(true);
                }

                else if (k == "third")
                {
                    HitStaticEnemyRifle();

                    enafterthird.SetActive(true);
                }

                else if (k == "forth")
                {
                    HitStaticEnemyRifle();

                    enafterforth.SetActive(true);
                }

                else if (k == "fifth")
                {
                    HitStaticEnemyRifle();

                    enafterfifth.SetActive(true);
                }

                else if (k == "sixth")
                {
                    HitStaticEnemyRifle();

                    enaftersixth.SetActive(true);
                }

                else if (k == "seventh")
                {
                    HitStaticEnemyRifle();

                    enafterseventh.SetActive(true);
                }

                else if (k == "eighth")
                {
                    HitStaticEnemyRifle();

                    enaftereighth.SetActive(true);
                }

                else if (k == "nineth")
                {
                    HitStaticEnemyRifle();

                    enafternineth.SetActive(true);
                }

                else if (k == "tenth")
                {
                    HitStaticEnemyRifle();

                    enaftertenth.SetActive(true);
                }

                else if (k == "eleventh")
                {
                    HitStaticEnemyRifle();

                    enaftereleventh.SetActive(true);
                }

                else if (k == "twelveth")
                {
                    HitStaticEnemyRifle();

                    enaftertwelveth.SetActive(true);
                }

                else if (k == "thirteenth")
                {
                    HitStaticEnemyRifle();

                    enafterthirteenth.SetActive(true);
                }

                else if (k == "fourteenth")
                {
                    HitStaticEnemyRifle();

                    enafterfourteenth.SetActive(true);
                }

                else if (k == "fifteenth")
                {
                    HitStaticEnemyRifle();
                    enafterfifteenth.SetActive(true);
                }

                else if (k == "sixteenth")
                {
                    HitStaticEnemyRifle();
                    enaftersixteenth.SetActive(true);
                }

                else if (k == "seventeenth")
                {
                    HitStaticEnemyRifle();
                    enafterseventeenth.SetActive(true);
                }

                else if (k == "eighteenth")
                {
                    HitStaticEnemyRifle();
                    enaftereighteenth.SetActive(true);
                }

                else if (k == "nineteenth")
                {
                    HitStaticEnemyRifle();
                    enafternineteenth.SetActive(true);
                }

                else if (k == "twentyth")
                {
                    HitStaticEnemyRifle();
                    enaftertwentyth.SetActive(true);
                }

                else if (k == "21")
                {
                    HitStaticEnemyRifle();
                    enafter21.SetActive(true);
                }

                else if (k == "22")
                {
                    HitStaticEnemyRifle();
                    enafter22.SetActive(true);
                }

                else if (k == "23")
                {
                    HitStaticEnemyRifle();
                    enafter23.SetActive(true);
                }

                else if (k == "24")
                {
                    HitStaticEnemyRifle();
                    enafter24.SetActive(true);
                }

                else if (k == "25")
                {
                    HitStaticEnemyRifle();
                    enafter25.SetActive(true);
                }

                else if (k == "26")
                {
                    HitStaticEnemyRifle();
                    enafter26.SetActive(true);
                }

                else if (k == "27")
                {
                    HitStaticEnemyRifle();
                    enafter27.SetActive(true);
                }

                else if (k == "28")
                {
                    HitStaticEnemyRifle();
                    enafter28.SetActive(true);
                }

                else if (k == "29")
                {
                    HitStaticEnemyRifle();
                    enafter29.SetActive(true);
                }

                else if (k == "30")
                {
                    HitStaticEnemyRifle();
                    enafter30.SetActive(true);
                }

                else if (k == "31")
                {
                    HitStaticEnemyRifle();
                    enafter31.SetActive(true);
                }

                else if (k == "32")
                {
                    HitStaticEnemyRifle();
                    enafter32.SetActive(true);
                }

                else if (k == "33")
                {
                    // Tags "33" to "35" only run the rifle kill path.
                    HitStaticEnemyRifle();
                }

                else if (k == "34")
                {
                    HitStaticEnemyRifle();
                } 
               
                else if (k == "35")
                {
                    HitStaticEnemyRifle();
                }

                else if (k == "SniperLyingEnemy")
                    HitSniperLyingEnemy();

                else if (k == "SniperEnemy")
                    HitSniperEnemy();

                else if (k == "Metal")
                {
                    // The impact effect is removed after 1 second, and the metal object itself is
                    // destroyed after 2.
                    GameObject effect = (GameObject)Instantiate(metalEffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 1);
                    UnityEngine.Object.Destroy(hit.collider.gameObject, 2);
                    AudioSource.PlayClipAtPoint(metalSound, transform.position);
                }
                else if (k == "TankBody")
                {
                    GameObject effect = (GameObject)Instantiate(metalEffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 1);

                    AudioSource.PlayClipAtPoint(metalSound, transform.position);
                }
                else if (k == "machinegunveh")
                {
                    GameObject effect = (GameObject)Instantiate(metalEffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 1);

                    AudioSource.PlayClipAtPoint(metalSound, transform.position);
                }
                else if (k == "oilstorage")
                {
                    GameObject effect = (GameObject)Instantiate(metalEffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 1);

                    AudioSource.PlayClipAtPoint(metalSound, transform.position);
                }
                else if (k == "Concrete")
                {
                    GameObject effect = (GameObject)Instantiate(concreteEffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 0.7f);

                    AudioSource.PlayClipAtPoint(concreteSound, transform.position);
                }
                else if (k == "Building")
                {
                    GameObject effect = (GameObject)Instantiate(concreteEffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 0.7f);

                    AudioSource.PlayClipAtPoint(concreteSound, transform.position);
                }
                else if (k == "Dirt")
                {
                    GameObject effect = (GameObject)Instantiate(dirtEffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 1);
                }
                else if (k == "Health")
                {
                    // Health pickup. Health is set to 999.9999, not 1000, so OnGUI's health bar
                    // takes its else branch from then on.
                    PlayerProperties.playerHealth = 999.9999f;
                    hit.collider.gameObject.SetActive(false);
                }
                else if (k == "weaponbox")
                {
                    PlayerProperties.playerHealth = 999.9999f;
                    playerGunBurst = 30;
                    // A weapon box refills health and the magazine and opens the level-cleared
                    // dialog.
                    drawleveldialog = true;
                    hit.collider.gameObject.SetActive(false);
                }
                else if (k == "Terrain")
                {
                    GameObject effect = (GameObject)Instantiate(dirtEffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 1);
                }
                else if (k == "camp")
                {
                    GameObject effect = (GameObject)Instantiate(concreteEffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 0.7f);

                    AudioSource.PlayClipAtPoint(concreteSound, transform.position);
                }
            }

            // Rockets use their own tag list. Enemy tags and "Health" have no effect here. A
            // "Building" hit returns at once with no effect.
            if (SelWeapon == WEAPON_RL)
            {
                Debug.DrawLine(transform.position, hit.point, Color.red);
                string k = hit.collider.tag;

                // Destroying an enemy-group cube records that group in its enemygroup preference,
                // which Start resets to 0.
                if (k == "cubeenemiesgroup1")
                {
                    UnityEngine.Object.Destroy(hit.collider.gameObject, 0.01f);
                    PlayerPrefs.SetInt("enemygroup1", 1);
                }

                else if (k == "cubeenemiesgroup2")
                {
                    UnityEngine.Object.Destroy(hit.collider.gameObject, 0.01f);
                    PlayerPrefs.SetInt("enemygroup2", 1);
                }

                else if (k == "cubeenemiesgroup3")
                {
                    UnityEngine.Object.Destroy(hit.collider.gameObject, 0.01f);
                    PlayerPrefs.SetInt("enemygroup3", 1);
                }

                else if (k == "cubeenemiesgroup4")
                {
                    UnityEngine.Object.Destroy(hit.collider.gameObject, 0.01f);
                    PlayerPrefs.SetInt("enemygroup4", 1);
                }

                else if (k == "cubeenemiesgroup5")
                {
                    UnityEngine.Object.Destroy(hit.collider.gameObject, 0.01f);
                    PlayerPrefs.SetInt("enemygroup5", 1);
                }

                else if (k == "cubeenemiesgroup6")
                {
                    UnityEngine.Object.Destroy(hit.collider.gameObject, 0.01f);
                    PlayerPrefs.SetInt("enemygroup6", 1);
                }

                else if (k == "cubeenemiesgroup7")
                {
                    UnityEngine.Object.Destroy(hit.collider.gameObject, 0.01f);
                    PlayerPrefs.SetInt("enemygroup7", 1);
                }

                else if (k == "camp")
                {
                   
                    // The explosion effect stays for 20 seconds, and the camp object is destroyed
                    // after 3.5.
                    GameObject effect = (GameObject)UnityEngine.Object.Instantiate(tankeffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 20);
                    UnityEngine.Object.Destroy(hit.collider.gameObject, 3.5f);
                }
                else if (k == "TankBody")
                {
                    GameObject effect = (GameObject)Instantiate(tankeffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 10);
                    // The tank is destroyed after 1.65 seconds. HitTank scores 20 and counts it,
                    // and tankbloodtexture is set to 1.
                    UnityEngine.Object.Destroy(hit.collider.gameObject, 1.65f);
                    HitTank();
                    PlayerPrefs.SetInt("tankbloodtexture", 1);
                }
                else if (k == "machinegunveh")
                {
                    GameObject effect = (GameObject)Instantiate(tankeffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 10);
                    UnityEngine.Object.Destroy(hit.collider.gameObject, 1.65f);
                    HitMachineGun();
                    PlayerPrefs.SetInt("tankbloodtexture", 1);
                }
                else if (k == "Building")
                    return;
                else if (k == "Terrain")
                {
                    // A rocket on terrain leaves a dirt effect and hides the launcher rocket, the
                    // same step CameraJerk takes on reload.
                    GameObject effect = (GameObject)Instantiate(dirtEffect, hit.point, transform.rotation);
                    UnityEngine.Object.Destroy(effect, 1);
                    rlRocket.gameObject.SetActive(false);
                }
            }
        }
    }


    /// <summary>
    /// Shared kill path for rifle, patrol and numbered enemies, and the only one that raises
    /// counterkill.
    /// </summary>
    public virtual void HitStaticEnemyRifle()
    {
        GameObject blood = (GameObject)Instantiate(bloodEffect, hit.point, transform.rotation);
        UnityEngine.Object.Destroy(blood, 0.5f);
        // Blood appears on every hit, even ones that don't kill.
        enemyPower--;

        if (enemyPower == 0)
        {
            // The collider is disabled first, so later shots pass through the dying enemy instead
            // of counting further hits during its 3.55-second death animation.
            hit.collider.enabled = false;
            score += 10;
            int a = UnityEngine.Random.Range(0, 1);
            audio.PlayOneShot(enemyDie2, 2);
            // PlayAudioClip plays the clip at the hit point and again on this object, so the death
            // sound here plays three times.
            PlayAudioClip(enemyDie2, hit.point, 1f, 25f);

            // Putting the death animation on layer 4 lets it override animations on lower layers.
            hit.collider.gameObject.animation["Daying_on_belt"].layer = 4;
            hit.collider.animation["Daying_on_belt"].speed = 0.4f;
            hit.collider.gameObject.animation.Play("Daying_on_belt");
            // Freezing the rigidbody keeps the body in place while the animation plays.
            hit.collider.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            UnityEngine.Object.Destroy(hit.collider.gameObject, 3.55f);
            counterkill++;
            // Resets the shared hit counter for the next enemy.
            enemyPower = 1;
        }
    }


    /// <summary>
    /// Same hit and kill rules as the rifle path, except that no kill is counted and one of two
    /// death animations is chosen at random.
    /// </summary>
    public virtual void HitStaticEnemyGun()
    {
        GameObject blood = (GameObject)Instantiate(bloodEffect, hit.point, transform.rotation);

        UnityEngine.Object.Destroy(blood, 0.5f);

        enemyPower--;

        if (enemyPower == 0)
        {
            hit.collider.enabled = false;
            audio.PlayOneShot(enemyDie1, 2);
            score += 10;
            // The integer overload excludes its maximum, so deathPick is 0 or 1, about half each.
            int deathPick = UnityEngine.Random.Range(0, 2);

            // Value 1 uses "MG_Die_on_back" with removal after 2.3 seconds; value 0 uses
            // "MG_Die_on_belt" with removal after 3.55.
            if (deathPick == 1)
            {
                audio.PlayOneShot(enemyDie1, 2);
                PlayAudioClip(enemyDie1, hit.point, 1f, 15f);

                hit.collider.gameObject.animation["MG_Die_on_back"].layer = 3;
                hit.collider.animation["MG_Die_on_back"].speed = 0.5f;
                hit.collider.gameObject.animation.Play("MG_Die_on_back");
                hit.collider.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                UnityEngine.Object.Destroy(hit.collider.gameObject, 2.3f);
            }
            else
            {
                PlayAudioClip(enemyDie2, hit.point, 1f, 25f);
                hit.collider.gameObject.animation["MG_Die_on_belt"].layer = 4;
                hit.collider.animation["MG_Die_on_belt"].speed = 0.8f;
                hit.collider.gameObject.animation.Play("MG_Die_on_belt");
                hit.collider.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                UnityEngine.Object.Destroy(hit.collider.gameObject, 3.55f);
            }

            enemyPower = 1;
        }
    }


    /// <summary>
    /// A lying sniper plays a slow "Daying_lying" animation and is removed after 2 seconds. It
    /// scores 10 but isn't counted as a kill.
    /// </summary>
    public virtual void HitSniperLyingEnemy()
    {
        GameObject blood = (GameObject)UnityEngine.Object.Instantiate(bloodEffect, hit.point, transform.rotation);
        UnityEngine.Object.Destroy(blood, 0.5f);
        enemyPower--;

        if (enemyPower == 0)
        {
            hit.collider.enabled = false;
            audio.PlayOneShot(enemyDie1, 2);
            score += 10;

            PlayAudioClip(enemyDie1, hit.point, 1f, 15f);

            hit.collider.gameObject.animation["Daying_lying"].layer = 3;
            hit.collider.animation["Daying_lying"].speed = 0.2f;
            hit.collider.gameObject.animation.Play("Daying_lying");
            hit.collider.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            UnityEngine.Object.Destroy(hit.collider.gameObject, 2);
            enemyPower = 1;
        }
    }


    /// <summary>
    /// A standing sniper is swapped for a ragdoll instead of playing a death animation.
    /// </summary>
    public virtual void HitSniperEnemy()
    {

        GameObject blood = (GameObject)Instantiate(bloodEffect, hit.point, transform.rotation);
        UnityEngine.Object.Destroy(blood, 0.5f);
        enemyPower--;

        if (enemyPower == 0)
        {
            hit.collider.enabled = false;
            audio.PlayOneShot(enemyDie1, 2);
            score += 10;
            audio.PlayOneShot(enemyDie1, 2);
            PlayAudioClip(enemyDie2, hit.point, 1f, 15f);

            // Object.Destroy takes effect at the end of the frame, so the enemy's rotation can
            // still be read on the next line for the ragdoll.
            UnityEngine.Object.Destroy(hit.collider.gameObject);
            // The ragdoll spawns at the hit point, not at the enemy's origin, and is removed after
            // 5 seconds.
            GameObject ragdoll = (GameObject)Instantiate(enemyRegdollPrefab, hit.point, hit.collider.gameObject.transform.rotation);
            UnityEngine.Object.Destroy(ragdoll, 5);
            enemyPower = 1;
        }
    }


    /// <summary>
    /// Called only from the rocket's "TankBody" branch. It adds 20 points and counts the tank.
    /// </summary>
    public virtual void HitTank()
    {
        score += 20;
        counterdestroytanks++;
    }


    /// <summary>
    /// Called only from the rocket's "machinegunveh" branch. It adds 30 points and counts the
    /// vehicle.
    /// </summary>
    public virtual void HitMachineGun()
    {
        score += 30;
        counterdestroymachineguns++;
    }


    /// <summary>
    /// Spawns smoke and fire at the last hit collider's position, so it relies on the hit field
    /// from a recent checkHit.
    /// </summary>
    public virtual void BuildingFire()
    {
        Instantiate(prefabBuildingSmoke, hit.collider.transform.position, hit.collider.transform.rotation);
        Instantiate(prefabBuildingFire, hit.collider.transform.position, hit.collider.transform.rotation);
    }


    public virtual void ActivateNextZombiesCollection()
    {
        collectionActivation = true;
        zombieActive = false;
    }


    /// <summary>
    /// Re-invokes itself, so after the first call from Start it sets the flag every 15 seconds. The
    /// flag is only set, never cleared, here.
    /// </summary>
    public virtual void ForBirdsAudio()
    {
        isPlayBirdsAudio = true;
        Invoke("ForBirdsAudio", 15);
    }


    public virtual void ForCrowAudio()
    {
        isPlayCrowAudio = true;
        Invoke("ForCrowAudio", 20);
    }


    public virtual void ForWindCrossingAudio()
    {
        isPlayWindCrossingAudio = true;
        Invoke("ForWindCrossingAudio", 9);
    }


    /// <summary>
    /// Zero health makes OnGUI show the game-over screen on its next pass.
    /// </summary>
    public virtual void GameEndWrongly()
    {
        PlayerProperties.playerHealth = 0;
    }


    public virtual void LevelExplosionTrue()
    {
        isPlayLevelExplosion = true;
    }


    /// <summary>
    /// Plays a clip from a temporary object at the given position, so the sound comes from that
    /// point. Volume is the given value and minDistance is the given distance.
    /// </summary>
    public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume, float distance)
    {
       
        GameObject audioObject = new GameObject("One shot audio");
        audioObject.transform.position = position;
        AudioSource source = (AudioSource)audioObject.AddComponent(typeof(AudioSource));
        source.clip = clip;
        source.volume = volume;
        // minDistance is the range within which the clip plays at full volume; beyond it the sound
        // fades with distance.
        source.minDistance = distance;
        source.Play();
        // The clip also plays through this object's own AudioSource at volume 2, so it is heard
        // near the player as well as at the point.
        audio.PlayOneShot(clip, 2);
        // The temporary object is removed once the clip's length has passed. The returned source
        // is gone after that.
        UnityEngine.Object.Destroy(audioObject, clip.length);
        return source;
    }

    /// <summary>
    /// Starts the large device busy indicator before a level load. The zero-second wait only ends
    /// the coroutine after one yield.
    /// </summary>
    public virtual IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);
    }


    public virtual void Main()
    {
    }
}

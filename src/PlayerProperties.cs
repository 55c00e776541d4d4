using UnityEngine;


/// <summary>
/// Playerive properties for health ,ammos etc.
/// </summary> 
[System.Serializable]
public class PlayerProperties : MonoBehaviour {
	/// <summary>
	/// The S player rotation.
	/// </summary>
	public PlayerFire SPlayerRotation;
	
	/// <summary>
	/// Controller skin.
	/// </summary>
	public GUISkin guiSkin;
	
	/// <summary>
	/// The default weapone (mashingun).
	/// </summary>
	public GameObject GunMachine;
	
	/// <summary>
	/// The TT gun.
	/// </summary>
	public GameObject GunTT;
	/// <summary>
	/// The Rocket Launcher.
	/// </summary>
	public GameObject RL;
		
	/// <summary>
	/// Player current health.
	/// </summary>
	[System.NonSerialized] static public float playerHealth;
	
	/// <summary>
	/// The player ammos.
	/// </summary>
	public int playerAmmos;
	
	/// <summary>
	/// Player armor power.
	/// </summary>
	public int playerArmorPower;
	
	/// <summary>
	/// The player gernades count.
	/// </summary>
	public int playerGernadesHave;	
	
	/// <summary>
	/// The  current map have index.
	/// 0 for first map.
	/// 1 for second setc.
	/// </summary>
	[System.NonSerialized] static public int mapcount;
	
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		playerAmmos =30;  //playerAmmo value 
		playerArmorPower=0; //playerArmorpower value
		playerGernadesHave=0;
		// playerHealth and mapcount are static, so every PlayerProperties instance shares them and
		// the last one to start sets them.
		playerHealth =1000;
		mapcount =0;		
	}
	
	/// <summary>
	/// Breath animation: in the Windows editor the input controller's
	/// movement state is used, elsewhere the joystick's.
	/// If moving then the animation speed is faster,
	/// otherwise the idle breath is played.
	/// </summary>	
	void Update(){
		// Only the Windows editor reads FPSInputController; every other platform, including
		// editors on other systems, reads the Joystick state.
		if(Application.platform == RuntimePlatform.WindowsEditor){
			if(FPSInputController.isPlayerMoveActive==true){
				// Play runs every frame, so the looping clip is restarted or kept each frame; the
				// speed of 4 is set again after every Play.
				GameObject.Find("BreathAnim").animation.Play("BreathSimple");
				GameObject.Find("BreathAnim").animation["BreathSimple"].speed = 4;
			}else
				GameObject.Find("BreathAnim").animation.Play("IdleBreath");
		}else if(Joystick.isPlayerMoveActive==true){
			print("true");
			GameObject.Find("BreathAnim").animation.Play("BreathSimple");
			GameObject.Find("BreathAnim").animation["BreathSimple"].speed = 4;
		}else{
			print("false");
			GameObject.Find("BreathAnim").animation.Play("IdleBreath"); 
			
		}
	} 
	
   /// <summary>
	/// Resets the player properties(health etc.,).
	/// </summary>
	public void resetPlayerProperties(){		
		// These values must match those set in Start so a reset gives the same starting state.
		playerAmmos =30;  
		playerArmorPower=0; 
		playerGernadesHave=0;		
		playerHealth =1000;
		mapcount =0;
	}
	
	/// <summary>
	/// Logs the save request.
	/// </summary>
	public void savePlayerProperties(){
		Debug.Log("savePlayerProperties");
	}	
	
	/// <summary>
	/// Loads the player properties.(health etc.,)
	/// </summary>
	public void loadPlayerProperties(){		
		// The saved value and SelWeapon are crossed: SelectedGun 2 maps to WEAPON_TT (1) with the
		// TT gun shown, and SelectedGun 1 maps to WEAPON_GUN (2) with the machine gun shown.
		if(PlayerPrefs.GetInt("SelectedGun")==2){
			SPlayerRotation.SelWeapon = SPlayerRotation.WEAPON_TT;
				GunTT.SetActive(true);     // TT gun active
				GunMachine.SetActive(false);
				
		}else if(PlayerPrefs.GetInt("SelectedGun")==1){
			SPlayerRotation.SelWeapon = SPlayerRotation.WEAPON_GUN;
				GunMachine.SetActive(true);  // machine gun active
				GunTT.SetActive(false);				
				
		}else{			
			// A missing SelectedGun key reads as 0, so a first run lands here; it stores 1 so
			// later loads take the machine gun branch, and neither gun object is toggled.
			SPlayerRotation.SelWeapon = SPlayerRotation.WEAPON_GUN;
			PlayerPrefs.SetInt("SelectedGun",1);  //machine gun
			PlayerPrefs.Save();
		}
	}
}

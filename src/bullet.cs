/*
 * Handles what happens when this projectile hits something. OnCollisionEnter checks the struck
 * object's tag against a fixed set of tags. On a match it hides the object in af, spawns explosion
 * and sometimes fire prefabs at the projectile's position, and schedules them for destruction. If
 * the stored "SoundOn" preference is exactly "True", it also plays a sound through PlayAudioClip.
 * Since each block compares the same single tag against different strings, at most one block runs
 * per collision.
 */
using UnityEngine;

[System.Serializable]
public class bullet : MonoBehaviour {

	/// <summary>
	/// Every matched branch, including "Untagged", dereferences af, so it must be assigned for any
	/// recognised hit to work.
	/// </summary>
	public Transform af;
	public GameObject prefebTankExplosion;
	public GameObject prefabTankFire;
	public GameObject prefabWallExplosion;
	public GameObject prefabWallFire;
	public GameObject brokenWall1;
	public GameObject brokenWall2;
	public GameObject brokenWall3;
	/// <summary>
	/// Drum hits hide these fields rather than the struck object, so any object tagged Drum2 causes
	/// drums2 to be hidden, wherever it is.
	/// </summary>
	public GameObject drums1;
	public GameObject drums2;
	public GameObject drums3;
	public AudioClip explosionSound;


	// Update is called once per frame
	public void Update () {
		
	}

	public void OnCollisionEnter(Collision collision){

		GameObject ObjExplosion; GameObject ObjFire;
		// The struck container is only deactivated, not destroyed, and gets an explosion with no
		// fire.
		if(collision.gameObject.tag == "Container"){
			collision.gameObject.SetActive(false);
			af.gameObject.SetActive(false);
			ObjExplosion=Instantiate(prefabWallExplosion,transform.position,transform.rotation)as GameObject;
			Destroy(ObjExplosion,3);
			if (PlayerPrefs.GetString ("SoundOn") == "True")
                PlayAudioClip (explosionSound, transform.position, 1.0f);

		}
		// The drum branches keep the fire ten seconds, against three seconds for the explosion.
		if (collision.gameObject.tag == "Drum1") {
			drums1.gameObject.SetActive (false);
			af.gameObject.SetActive (false);
			ObjExplosion = Instantiate (prefabWallExplosion, transform.position, transform.rotation)as GameObject;
			ObjFire = Instantiate (prefabWallFire, transform.position, transform.rotation)as GameObject;
			Destroy (ObjExplosion, 3);
			Destroy (ObjFire, 10f);
			if (PlayerPrefs.GetString ("SoundOn") == "True")
                PlayAudioClip (explosionSound, transform.position, 1.0f);
			
		}
		if (collision.gameObject.tag == "Drum2") {
			af.gameObject.SetActive (false);
			drums2.gameObject.SetActive (false);
			ObjExplosion = Instantiate (prefabWallExplosion, transform.position, transform.rotation)as GameObject;
			ObjFire = Instantiate (prefabWallFire, transform.position, transform.rotation)as GameObject;
			Destroy (ObjExplosion, 3);
			Destroy (ObjFire, 10f);
			if (PlayerPrefs.GetString ("SoundOn") == "True")
                PlayAudioClip (explosionSound, transform.position, 1.0f);
			
		}
		if (collision.gameObject.tag == "Drum3") {
			af.gameObject.SetActive (false);
			drums3.gameObject.SetActive (false);
			ObjExplosion = Instantiate (prefabWallExplosion, transform.position, transform.rotation)as GameObject;
			ObjFire = Instantiate (prefabWallFire, transform.position, transform.rotation)as GameObject;
			Destroy (ObjExplosion, 3);
			Destroy (ObjFire, 10f);
			if (PlayerPrefs.GetString ("SoundOn") == "True")
                PlayAudioClip (explosionSound, transform.position, 1.0f);
			
		}
		// The two vehicle tags use the tank prefabs and remove both after 1.5 seconds.
		if (collision.gameObject.tag == "TankBody") {
			af.gameObject.SetActive (false);
			ObjExplosion = Instantiate (prefebTankExplosion, transform.position, transform.rotation)as GameObject;
			GameObject obj3 = Instantiate (prefabTankFire, transform.position, transform.rotation)as GameObject;
			Destroy (ObjExplosion, 1.5f);
			Destroy(obj3,1.5f);
			if (PlayerPrefs.GetString ("SoundOn") == "True")
                PlayAudioClip (explosionSound, transform.position, 1.0f);
		}

		if (collision.gameObject.tag == "machinegunveh") {
			af.gameObject.SetActive (false);
			ObjExplosion = Instantiate (prefebTankExplosion, transform.position, transform.rotation)as GameObject;
			GameObject obj3 = Instantiate (prefabTankFire, transform.position, transform.rotation)as GameObject;
			Destroy (ObjExplosion, 1.5f);
			Destroy(obj3,1.5f);
			if (PlayerPrefs.GetString ("SoundOn") == "True")
                PlayAudioClip (explosionSound, transform.position, 1.0f);
		}

		// The oilstorage and camp tags keep the same tank effects for 3 seconds instead.
		if (collision.gameObject.tag == "oilstorage") {
			af.gameObject.SetActive (false);
			ObjExplosion = Instantiate (prefebTankExplosion, transform.position, transform.rotation)as GameObject;
			GameObject obj3 = Instantiate (prefabTankFire, transform.position, transform.rotation)as GameObject;
			Destroy (ObjExplosion, 3f);
			Destroy(obj3,3f);
			if (PlayerPrefs.GetString ("SoundOn") == "True")
				PlayAudioClip (explosionSound, transform.position, 1.0f);
		}
		if (collision.gameObject.tag == "camp") {
			af.gameObject.SetActive (false);
			ObjExplosion = Instantiate (prefebTankExplosion, transform.position, transform.rotation)as GameObject;
			GameObject obj3 = Instantiate (prefabTankFire, transform.position, transform.rotation)as GameObject;
			Destroy (ObjExplosion, 3f);
			Destroy(obj3,3f);
			if (PlayerPrefs.GetString ("SoundOn") == "True")
				PlayAudioClip (explosionSound, transform.position, 1.0f);

		}
		if (collision.gameObject.tag == "Building") {
			af.gameObject.SetActive (false);
			ObjExplosion = Instantiate (prefebTankExplosion, transform.position, transform.rotation)as GameObject;
			 // The fire is shifted 0.5 units along negative world x from the impact, and both
			 // effects are removed after one second.
			 GameObject obj3 = Instantiate (prefabTankFire, transform.position-new Vector3(0.5f,0f,0f), transform.rotation)as GameObject;
			Destroy (ObjExplosion, 1f);
			Destroy(obj3,1f);
			if (PlayerPrefs.GetString ("SoundOn") == "True")
				PlayAudioClip (explosionSound, transform.position, 1.0f);
		}
		// Enemy tags destroy the struck object outright, unlike Container, which only deactivates
		// it.
		if (collision.gameObject.tag == "StaticEnemyRifle" || collision.gameObject.tag == "StaticEnemyGun" || collision.gameObject.tag == "PatrolEnemy" 
			|| collision.gameObject.tag == "SniperLyingEnemy" || collision.gameObject.tag == "SniperEnemy") {
			af.gameObject.SetActive (false);
			Destroy(collision.gameObject);
			ObjExplosion = Instantiate (prefebTankExplosion, transform.position, transform.rotation)as GameObject;
			Destroy (ObjExplosion, 3f);
			if (PlayerPrefs.GetString ("SoundOn") == "True")
				PlayAudioClip (explosionSound, transform.position, 1.0f);
		}
		// Ground surfaces get an explosion only, with no fire and nothing removed from the scene.
		if (collision.gameObject.tag == "Concrete" || collision.gameObject.tag == "Plane") {
			af.gameObject.SetActive (false);
			ObjExplosion = Instantiate (prefebTankExplosion, transform.position, transform.rotation)as GameObject;
			Destroy (ObjExplosion, 3f);
			if (PlayerPrefs.GetString ("SoundOn") == "True")
				PlayAudioClip (explosionSound, transform.position, 1.0f);
		}
		// Untagged hits only hide af, with no effects or sound. Any tag not listed above does
		// nothing at all.
		if (collision.gameObject.tag == "Untagged")
			af.gameObject.SetActive (false);


	}



/// <summary>
/// Builds a temporary object at the given position, attaches a new AudioSource with the clip and
/// volume, and starts playback. The returned source belongs to that temporary object, so it stops
/// being usable once the object is destroyed.
/// </summary>
public AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume){
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = volume;
		// The source's minimum distance is set to 50 units. Every caller here passes volume 1.0.
		source.minDistance = 50;
		source.Play();
		// The object is destroyed after clip.length seconds, so it lasts as long as one play of
		// the clip. For a 2.5 second clip, it is removed 2.5 seconds after Play.
		Destroy(go, clip.length);
		return source;
	}

}

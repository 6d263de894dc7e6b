/*
 * Missile behaviour: it removes itself ten seconds after starting, or as soon as a contact ends.
 * On impact it spawns an explosion and plays its sound. When the struck object is tagged archer or
 * warrior, it also kills every warrior and archer within 10 units of the blast.
 */
using UnityEngine;

public class missileScript : MonoBehaviour {
	
	GameObject explosionparent;
	GameObject explosioneffect;
	GameObject[] warriorenemies;
	GameObject[] archerenemies;
	public AudioClip missilExplode;
	AudioSource myaudio;
	public GameObject explodEffect;
	GameObject explosioneff;

	void Start () {
		if (this.enabled) {
			// destroyMissile waits a further 2 s, so a missile that hits nothing lasts 10 s.
			Invoke ("destroyMissile", 8f);
		}
		myaudio = GetComponent<AudioSource> ();
		myaudio.volume = PlayerPrefs.GetFloat ("soundVol");
	}
	
	void Update () {
	
	}

	void OnCollisionEnter(Collision col)
	{
		// The tag lists are gathered at collision time, so enemies whose death has already
		// untagged them are not found.
		warriorenemies = GameObject.FindGameObjectsWithTag ("warrior");
		archerenemies = GameObject.FindGameObjectsWithTag ("archer");
		explosioneff = Instantiate (explodEffect, col.gameObject.transform.position, Quaternion.identity) as GameObject;
		myaudio.PlayOneShot (missilExplode, 1.5f);
		if (col.gameObject.tag.Equals ("archer") || col.gameObject.tag.Equals("warrior")) {
			for (int i = 0; i < warriorenemies.Length; i++) {
				
				float dist = Vector3.Distance (explosioneff.transform.position, warriorenemies [i].transform.position);
				// Distance is measured from the explosion, which sits at the struck object's
				// position rather than at the missile.
				if (dist < 10f) {
					warriorenemies [i].gameObject.GetComponent<warriorsAI> ().death ();
				}
			}
			for (int i = 0; i < archerenemies.Length; i++) {

				float dist = Vector3.Distance (explosioneff.transform.position, archerenemies [i].transform.position);
				if (dist < 10f) {
					archerenemies [i].gameObject.GetComponent<EnemyAI> ().death ();
				}
			}
		}
	}

	void OnCollisionExit(Collision col)
	{
			Destroy (gameObject, 0f);
	}

	void destroyMissile()
	{
		Destroy (this.gameObject, 2f);
	}

	void destroyEffect()
	{
	}
}

/*
 * Spawns a missile at rocketpos when shootMissile is called and flies the latest one forward at 15
 * units per second; a static field exposes the instance to other scripts.
 */
using UnityEngine;

public class missileLaunch : MonoBehaviour {

	RaycastHit hit;
	int bulletMask = 1 << 9;
	public GameObject missileprefab;
	GameObject missile;
	public GameObject rocketpos;
	bool firemissile;
	bool once;
	public static missileLaunch missilelaunchScript;

	void Start () {
		bulletMask = 1 << 9;
		firemissile = once = false;
		missilelaunchScript = this;
	}

	void Update () {
		if (firemissile && missile) {
			missile.transform.Translate (Vector3.forward * 15 * Time.deltaTime);
		}
	}

	public void shootMissile()
	{
		// A zero-delay Invoke clears once, so it only blocks further calls within the same frame.
		if (!once) {
			print ("firing missile");
			missile = Instantiate (missileprefab, rocketpos.transform.position, rocketpos.transform.rotation) as GameObject;
			firemissile = true;
			once = true;
			Invoke ("Again_shootMissile", 0f);
		}
	}

	void Again_shootMissile()
	{
		once = false;
	}
}

// Working replacement for the FPS controller kit (only the members the game calls): the held gun fires
// rounds through the screen centre while GameManager.canShoot is set, spends and saves its bullets,
// offers a reload while its magazine is empty and bullets are left; the player's weapons switch through the guns owned.
using System.Linq;
using UnityEngine;

public static class FPSPlayer
{
	/// <summary>True while the gun fires.</summary>
	public static bool fire;
}

/// <summary>On each gun (M1911, MP5, AK47, tagged gun); the M1911 never runs out.</summary>
public class WeaponBehavior : MonoBehaviour
{
	public static WeaponBehavior selfinstance;
	public int bulletsLeft;
	public int magazineSize = 10;
	public float fireRate = 0.2f;
	public float range = 100;
	int inMagazine;
	float nextShot;

	bool pistol => name.Contains ("M1911");
	string bulletsKey => name.Contains ("AK47") ? "ak47bullets" : "mp5bullets";

	void Awake ()
	{
		resetbullet ();
		reloadfunx ();
	}

	void OnEnable ()
	{
		selfinstance = this;
	}

	void Update ()
	{
		// An empty magazine with bullets left, spent or not, offers a reload.
		if (inMagazine == 0 && bulletsLeft > 0)
			GameManager.showreloadbtn = true;
		FPSPlayer.fire = GameManager.canShoot && inMagazine > 0;
		if (!FPSPlayer.fire || Time.time < nextShot)
			return;
		nextShot = Time.time + fireRate;
		inMagazine--;
		if (!pistol)
		{
			bulletsLeft--;
			PlayerPrefs.SetInt (bulletsKey, bulletsLeft);
			PlayerPrefs.Save ();
		}
		// A round flies past arrows in the air and stops at the first thing else on its line.
		RaycastHit hit = Physics.RaycastAll (Camera.main.ViewportPointToRay (new Vector3 (0.5f, 0.5f, 0)), range)
			.Where (h => !h.collider.GetComponent<arrowAttack> ()).OrderBy (h => h.distance).FirstOrDefault ();
		if (hit.collider && hit.collider.tag == "archer")
			hit.collider.GetComponent<EnemyAI> ().death ();
		else if (hit.collider && hit.collider.tag == "warrior")
			hit.collider.GetComponent<warriorsAI> ().death ();
	}

	public void reloadfunx ()
	{
		inMagazine = pistol ? magazineSize : System.Math.Min (bulletsLeft, magazineSize);
		GameManager.showreloadbtn = false;
	}

	/// <summary>Reads the gun's saved count again; a gun with none saved has 30.</summary>
	public void resetbullet ()
	{
		bulletsLeft = pistol ? magazineSize : PlayerPrefs.HasKey (bulletsKey) ? PlayerPrefs.GetInt (bulletsKey) : 30;
	}
}

/// <summary>On the player: holds the gun that weaponNum names and switches to the next one owned.</summary>
public class PlayerWeapons : MonoBehaviour
{
	public static bool changeweapon;
	/// <summary>The M1911, MP5 and AK47, for weaponNum 2, 4 and 5.</summary>
	public GameObject[] guns;
	static readonly int[] numbers = { 2, 4, 5 };

	void Start ()
	{
		changeweapon = false;
		Hold (System.Math.Max (0, System.Array.IndexOf (numbers, PlayerPrefs.GetInt ("weaponNum"))));
	}

	void Update ()
	{
		if (!changeweapon)
			return;
		changeweapon = false;
		int held = System.Array.FindIndex (guns, g => g.activeSelf), next = held;
		do
			next = (next + 1) % guns.Length;
		while (next != 0 && PlayerPrefs.GetString (next == 1 ? "mp5Equip" : "ak47Equip") != "true");
		Hold (next);
		PlayerPrefs.SetInt ("weaponNum", numbers[next]);
		PlayerPrefs.Save ();
	}

	void Hold (int index)
	{
		for (int i = 0; i < guns.Length; i++)
			guns[i].SetActive (i == index);
	}
}

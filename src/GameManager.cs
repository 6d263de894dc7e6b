/*
 * Runs one level of a touch-controlled shooter: it reads the saved mission number, enables that
 * level's enemy group, and counts the live enemies each frame to decide when the level is cleared
 * or failed. Touches on fixed screen rectangles fire the gun, reload, or switch to and launch
 * missiles. Static flags (isPause, isShop, levelclear, levelfail) are shared with other scripts
 * and gate most input here. Pause, shop, clear and fail each toggle panels, audio, the joystick
 * and look rotation, show or hide ads, and write progress, cash and missile stock to PlayerPrefs.
 */
#pragma warning disable 618, 649
using UnityEngine;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Mirrors the "UnityAdThruPause" PlayerPrefs string that pauseftn sets to "true"; nothing here
	/// resets it.
	/// </summary>
	public static bool UnityAdThruPause;
	public Image lefthealthbarfg, righthealthbarfg;
	public float currentHealth;
	public float max_Health = 1000;
	/// <summary>
	/// Written straight into the health bars' x scale by playerhealth, so 1 means a full bar; it is
	/// separate from currentHealth, which decides failure.
	/// </summary>
	public float myHealth;
	public GameObject pistolControl,missileControl,enemyLevel1,enemyLevel2,enemyLevel3,enemyLevel4,enemyLevel5;
	public Text leftenemycounter,rightenemycounter,levelnumclear_left,levelnumclear_right,levelnumfail_left,levelnumfail_right;
	/// <summary>
	/// Static so other scripts can read it; Update recomputes it every frame from tagged scene
	/// objects.
	/// </summary>
	public static int enemyCount;
	int totalenemies;
	public static bool isPause,levelclear,levelfail,isShop;
	bool once = true;
	public GameObject pausePanel, levelclearpanel, gameplaypanel, levelfailpanel,level5clearpanel;
	public static int levelno;
	public GUIStyle restartstyle;
	Transform player,missileweapon;
	public GameObject usemissileText,avoidAnimalsText,leftenemycounter_Texture,rightenemycounter_Texture;
	public GUIStyle menu_btn,resume_btn,restart_btn;
	public static GameManager selfinstance;
	/// <summary>
	/// Starts at 2 and, on levels 4 and 5, Start adds the stock saved under "missile"; shootMissile
	/// writes the reduced count back to that same key.
	/// </summary>
	int totalmissiles = 2;
	public GameObject missilePickups_level4, missilePickups_level5;
	public GameObject[] dragonbug, creaturesobj, cubecollider;
	public Sprite enemycounter_archer,enemycounter_warrior,enemycounter_both;
	public GameObject crossair; 
	bool resumeClick = false;
	public GameObject morelevels_textR,morelevels_textL;
	bool deathbool = true;
	bool showad = false;
	/// <summary>
	/// Missile mode switch: 1 means the next missile touch only equips the launcher, 0 means it
	/// also fires.
	/// </summary>
	int counter = 1;
	/// <summary>
	/// Touch areas in screen pixels with the origin at the bottom left, matching Touch.position;
	/// Start sizes them from the screen width.
	/// </summary>
	Rect fireRect, reloadRect, missileRect;
	public static bool canShoot;
	public Button firebtn, reloadbtn, missilebtn;
	public static bool showreloadbtn = false;
	GameObject weaponControl;
	public static bool checkhitmul = true;
	public Sprite firesprite, missilesprite;
	public Text usedMissileTex, totalMissilesTex, cashTex;
	public GameObject newenemies,fader,mainplayer,joystickobj,rewardedVideoPanel;
	public static bool pauseAd = false;
	public static int cash;
	public static bool nextclicked;
	GameObject currentWeapon;
    void Awake()
    {
		// Awake runs before Start, so levelno is set before Start uses it to choose the enemy
		// group.
		levelno = PlayerPrefs.GetInt ("Mission");
	}
    // Use this for initialization
    void Start() 
	{
		cash = PlayerPrefs.GetInt ("cashEarned");

		selfinstance = this;
		deathbool = true;
		pauseAd=false;

		// Each button is a square whose side is a share of the screen width; on a 1920-wide screen
		// fireRect is 230 pixels wide and begins at x = 1632.
		fireRect = new Rect (Screen.width * 0.85f, 0, Screen.width * 0.12f, Screen.width * 0.12f);
		reloadRect = new Rect (Screen.width * 0.85f, Screen.height * 0.25f, Screen.width * 0.12f, Screen.width * 0.12f);
		missileRect = new Rect (Screen.width * 0.76f, 0, Screen.width * 0.11f, Screen.width * 0.11f);
		max_Health = 1000;
		currentHealth = max_Health;

		newenemies.SetActive (true);
		if (levelno == 1) 
		{
			totalenemies = 7;
			enemyLevel1.SetActive (true);
			enemyLevel2.SetActive (false);
			enemyLevel3.SetActive (false);
			enemyLevel4.SetActive (false);
			enemyLevel5.SetActive (false);
			leftenemycounter_Texture.GetComponent<Image> ().sprite = enemycounter_archer;
			rightenemycounter_Texture.GetComponent<Image> ().sprite = enemycounter_archer;
		} 
		else if (levelno == 2) 
		{
			totalenemies = 9;
			enemyLevel1.SetActive (false);
			enemyLevel2.SetActive (true);
			enemyLevel3.SetActive (false);
			enemyLevel4.SetActive (false);
			enemyLevel5.SetActive (false);
			leftenemycounter_Texture.GetComponent<Image> ().sprite = enemycounter_warrior;
			rightenemycounter_Texture.GetComponent<Image> ().sprite = enemycounter_warrior;
		}
		else if (levelno == 3) 
		{
			totalenemies = 13;
			enemyLevel3.SetActive (true);
			enemyLevel1.SetActive (false);
			enemyLevel2.SetActive (false);
			enemyLevel4.SetActive (false);
			enemyLevel5.SetActive (false);
			leftenemycounter_Texture.GetComponent<Image> ().sprite = enemycounter_both;
			rightenemycounter_Texture.GetComponent<Image> ().sprite = enemycounter_both;
		}
		else if (levelno == 4) 
		{
			totalenemies = 22;
			enemyLevel4.SetActive (true);
			enemyLevel1.SetActive (false);
			enemyLevel2.SetActive (false);
			enemyLevel3.SetActive (false);
			enemyLevel5.SetActive (false);
			leftenemycounter_Texture.GetComponent<Image> ().sprite = enemycounter_archer;
			rightenemycounter_Texture.GetComponent<Image> ().sprite = enemycounter_archer;
		}
		else if (levelno == 5) 
		{
			totalenemies = 23;
			enemyLevel5.SetActive (true);
			enemyLevel4.SetActive (false);
			enemyLevel3.SetActive (false);
			enemyLevel2.SetActive (false);
			enemyLevel1.SetActive (false);
			leftenemycounter_Texture.GetComponent<Image> ().sprite = enemycounter_both;
			rightenemycounter_Texture.GetComponent<Image> ().sprite = enemycounter_both;
		}
		enemyCount = totalenemies;
		// These flags are static and outlive a scene load, so they have to be cleared here or a
		// restart would still see the last level's end or pause state.
		isShop = isPause = levelclear = levelfail = showad =false;
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		resumeClick = false;
		canShoot = false;
		showreloadbtn = false;
		once = true;
		// Missiles only exist from level 4 onward; on lower levels the missile button's parent is
		// hidden and Update skips the missile touch test.
		if (levelno >= 4) 
		{
			totalmissiles += PlayerPrefs.GetInt("missile");
			totalMissilesTex.text = "/" + totalmissiles.ToString();
			missilebtn.transform.parent.gameObject.SetActive (true);
		} 
		else 
		{
			missilebtn.transform.parent.gameObject.SetActive (false);
		}
		weaponControl = GameObject.FindGameObjectWithTag ("gun");
		gameplaypanel.SetActive (true);
		Camera.main.GetComponent<RadarSystem> ().enabled = true;
		joystickobj.SetActive (true);
		AdsManager.Instance.HideBanner();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Missile touches are ignored whenever any pause, shop or end state is set; the launcher
		// only reacts on the first frame of a touch.
		if (!isPause && !levelfail && !levelclear && !isShop && (levelno >= 4))
		{
			for (int i = 0; i < Input.touchCount; i++) 
			{
				Touch touch = Input.GetTouch (i);
				if (missileRect.Contains (touch.position)) 
				{
					if (Input.GetTouch (i).phase == TouchPhase.Began) 
					{
						print ("in missile shoot ftn");
						ActivateMissile ();
					} 
				} 
			}
		}
		if (Input.GetKeyDown (KeyCode.Escape)){
			// Escape closes the shop if it is open and otherwise toggles pause. When the shop is
			// closed this way, isPause is left as it was, so the branch below calls resumeftn if
			// the game was not paused.
			if (isShop) 
			{
				closeBulletsPanel ();
			} 
			else if (!isShop) 
			{
				isPause = !isPause;
			}
			if (isPause && !levelfail && !levelclear && !isShop) {
				pauseftn ();
			} 
			else if (!isPause && !levelfail && !levelclear && !isShop)
			{
				resumeftn ();
			}
		}
		// The count is the number of live tagged objects minus a fixed per-level offset. For
		// example, on level 1 with 15 objects tagged "archer", enemyCount is 15 - 8 = 7, so the
		// counter reads "7/7".
		if (levelno == 1)
		{
			enemyCount = GameObject.FindGameObjectsWithTag ("archer").Length - 8;
		} 
		else if (levelno == 2) 
		{
			enemyCount = GameObject.FindGameObjectsWithTag ("warrior").Length - 9;
		}
		else if (levelno == 3) 
		{
			enemyCount = GameObject.FindGameObjectsWithTag ("archer").Length + GameObject.FindGameObjectsWithTag ("warrior").Length - 1;
		}
		else if (levelno == 4) 
		{
			enemyCount = GameObject.FindGameObjectsWithTag ("archer").Length - 8;
		}
		else if (levelno == 5) 
		{
			enemyCount = GameObject.FindGameObjectsWithTag ("archer").Length + GameObject.FindGameObjectsWithTag ("warrior").Length;
		}
		leftenemycounter.text = enemyCount.ToString() +"/"+ totalenemies.ToString();
		rightenemycounter.text = leftenemycounter.text;
		cashTex.text = cash.ToString () + "$";
		// Cash is written to PlayerPrefs and saved on every frame, not only when it changes.
		PlayerPrefs.SetInt ("cashEarned", cash);
		PlayerPrefs.Save ();
		// This check runs every frame while the count is zero, so levelclearftn is invoked again
		// each frame; its once and deathbool guards keep progress and ads to a single run.
		// Requiring !levelfail, and !levelclear in the health check, stops both end states from
		// being set.
		if (enemyCount == 0 && !levelfail) 
		{
			levelclear = true;
			Invoke ("levelclearftn", 0.6f);
		}
		if (currentHealth <= 0 &&!levelclear) 
		{
			levelfail = true;
			Invoke ("levelfailftn",0.6f);
		} 
		if (Application.platform == RuntimePlatform.Android) 
		{
				if(missileControl.activeInHierarchy)
				{
					if (Input.GetKeyDown("f"))
					{
						shootMissile ();
					}
				}
			}
		if (levelno >= 4) 
		{
			usedMissileTex.text = totalmissiles.ToString ();
		}

	}
	private void OnGUI()
	{
		if (!levelfail && !levelclear && !isPause && !isShop)
		{
			// Runs in OnGUI, so these touch checks repeat on every GUI event, not once per frame.
			for (int i = 0; i < Input.touchCount; i++) 
			{
				Touch touch = Input.GetTouch (i);
				if (fireRect.Contains (touch.position)) 
				{
					if (Input.GetTouch (i).phase == TouchPhase.Began) 
					{
						// checkhitmul set to false makes the code below draw the fire button at
						// normal size for this pass; otherwise it is drawn at 1.1 scale.
						checkhitmul = false;
						Shoot ();
					}
				}
				// While a finger stays on the fire area, one delayed Shoot is kept queued, so
				// holding the button calls Shoot again about every 0.2 seconds until the touch
				// ends and CancelInvoke clears it.
				if (fireRect.Contains (Input.GetTouch (i).position) && !IsInvoking ("Shoot")) 
				{
					Invoke ("Shoot", 0.2f);
				}
				if (reloadRect.Contains (touch.position)) 
				{
					if (Input.GetTouch (i).phase == TouchPhase.Began) 
					{
						print ("in reload ftn");
						if (showreloadbtn)
						{
							WeaponBehavior.selfinstance.reloadfunx ();
						}
					}
				}

				// When any touch ends, firing stops, even if a different finger is still on the
				// fire button.
				if (touch.phase == TouchPhase.Ended) 
				{
					canShoot = false;
					FPSPlayer.fire = false;
					CancelInvoke ("Shoot");
				}
			}
			if (!checkhitmul) 
			{
				checkhitmul = true;
				firebtn.image.rectTransform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			} 
			else 
			{
				firebtn.image.rectTransform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
			}
		}
	}
	void Shoot()
	{
		// Pressing fire while the launcher is out swaps back to the gun and sets counter to 1, so
		// the next missile touch only equips the launcher again.
		if (missileControl.activeInHierarchy) 
		{
			ActivateShootingWeapon();
			counter = 1;
		}
		// With an empty magazine, any weapon except one whose name contains "M1911" opens the
		// rewarded-video panel instead of firing.
		if (WeaponBehavior.selfinstance.bulletsLeft < 1 && !weaponControl.name.Contains("M1911")) 
		{
			showbulletsPanel ();
			canShoot = false;
		} 
		else 
		{
			canShoot = true;
		}
	}
	void CancelShoot()
	{
		canShoot = false;
	}
	public void reloadWeaponftn()
	{
	}

	/// <summary>
	/// Entering the shop state blocks gameplay input here and freezes look rotation and audio;
	/// closeBulletsPanel undoes the same three things.
	/// </summary>
	public void showbulletsPanel()
	{
		rewardedVideoPanel.SetActive(true);
		isShop = true;
		rotationlimit.paused = true;
		AudioListener.pause = true;
	}
	public void closeBulletsPanel()
	{
		rewardedVideoPanel.SetActive(false);
		isShop = false;
		rotationlimit.paused = false;
		AudioListener.pause = false;
	}
	public void RewardedVideoFunx()
	{
		rewardedVideo.selfinstance.rewardedVideoFtn(this.weaponControl.name);
	}
	/// <summary>
	/// Refills the stored ammo to 30 for a weapon whose name contains "AK47" or "MP5", then closes
	/// the panel and has the weapon reset its bullets.
	/// </summary>
	public void awardBullets(string weaponName)
	{
		if (weaponName.Contains ("AK47")) 
		{
			PlayerPrefs.SetInt ("ak47bullets", 30);
			PlayerPrefs.Save ();
		}
		if(weaponName.Contains ("MP5"))
		{
			PlayerPrefs.SetInt ("mp5bullets", 30);
			PlayerPrefs.Save ();
		}
		closeBulletsPanel();
		WeaponBehavior.selfinstance.resetbullet ();
	}
	/// <summary>
	/// Falls back to the pistol: it hides the current "gun"-tagged object and stores weaponNum 2,
	/// which the missile code checks to decide which weapon to hide or show.
	/// </summary>
	public void DefaultWeapon()
	{
		currentWeapon = GameObject.FindGameObjectWithTag ("gun");
		pistolControl.SetActive (true);
		currentWeapon.SetActive (false);
		PlayerPrefs.SetInt ("weaponNum", 2);
		PlayerPrefs.Save ();
		closeBulletsPanel();
		WeaponBehavior.selfinstance.resetbullet ();
	}
	public void switchWeaponftn()
	{
		PlayerWeapons.changeweapon = true;
	}
	public void playerhealth()
	{
		if (!isPause && !levelfail && !levelclear && !isShop) 
		{
			// The bar is only updated while its x scale is above zero, so once it reaches zero or
			// less it stays there.
			if (lefthealthbarfg.transform.localScale.x > 0)
			{
				lefthealthbarfg.transform.localScale = new Vector3 (myHealth, lefthealthbarfg.transform.localScale.y, lefthealthbarfg.transform.localScale.z);
			}
			if(righthealthbarfg.transform.localScale.x > 0)
			{
				righthealthbarfg.transform.localScale = lefthealthbarfg.transform.localScale;
			}
		}
	}
	public void pauseftn()
	{
		isPause = true;
		AudioListener.pause = true;
		pausePanel.SetActive (true);
		gameplaypanel.SetActive (false);
		crossair.SetActive (false);
		joystickobj.SetActive (false);
		rotationlimit.paused = true;
		pauseAd = true;
		// showad is set to true just before it is tested, so the ad branch runs on every pause.
		showad = true;
		if (showad) {
			PlayerPrefs.SetString ("UnityAdThruPause", "true");
			PlayerPrefs.Save ();
			UnityAdThruPause = true;
			AdsManager.Instance.ShowBannerAtBottom();
			AdsManager.Instance.ShowUnityAddAndHeyzapp();
			showad = false;
		}
	}
	public void resumeftn()
	{
		AudioListener.pause = false;
		isPause = false;
		pausePanel.SetActive (false);
		gameplaypanel.SetActive (true);
		crossair.SetActive (true);
		joystickobj.SetActive (true);
		rotationlimit.paused = false;
		AdsManager.Instance.HideBanner();
		pauseAd = false;
	}
	public void Restartftn()
	{
		Time.timeScale = 1;
		pauseAd = false;
		// Level clear has already moved "Mission" to the next level, so this writes the current
		// level back so the reloaded scene replays the same level.
		PlayerPrefs.SetInt("Mission",levelno);
		PlayerPrefs.Save ();
		Application.LoadLevel(Application.loadedLevelName);
		AdsManager.Instance.HideBanner();
	}
	public void mainmenuftn()
	{
		Time.timeScale = 1;
		pauseAd = false;
		nextclicked = false;
		weaponselectScript.weaponselection = true;
		weaponselectScript.levelselection = false;
		Application.LoadLevel ("weaponSelection");
		AdsManager.Instance.HideBanner();
	}
	void handleAudioListener()
	{
		AudioListener.pause = false;
	}
	public void ActivateMissile()
	{
		// With no missiles left, a missile touch does nothing and the current weapon stays in
		// hand.
		if (totalmissiles == 0)
			return;
		if (counter == 1)
		{
			print ("activate missile");
			if (PlayerPrefs.GetInt ("weaponNum") == 2) 
			{
				pistolControl.SetActive (false);
			}
			else
			{
				weaponControl.SetActive (false);
			}
			missileControl.SetActive (true);
			counter = 0;
		}
		else if (counter == 0 && !missileControl.activeInHierarchy) 
		{
			if (PlayerPrefs.GetInt ("weaponNum") == 2)
			{
				pistolControl.SetActive (false);
			} 
			else 
			{
				weaponControl.SetActive (false);
			}
			missileControl.SetActive (true);
			shootMissile ();
		}
		else
		{
			shootMissile();
		}

	}
	public void shootMissile()
	{
		// Running out resets counter to 1, so the next missile touch will only equip the launcher.
		if (totalmissiles == 0)
		{
			counter = 1;
			return;
		}
		totalmissiles--;
		PlayerPrefs.SetInt ("missile", totalmissiles);
		PlayerPrefs.Save ();
		missileLaunch.missilelaunchScript.shootMissile();
	}

	public void ActivateShootingWeapon()
	{
		print ("activate shooting weapon");
		if (PlayerPrefs.GetInt ("weaponNum") == 2) 
		{
			pistolControl.SetActive (true);
		}
		else
		{
			weaponControl.SetActive (true);
		}
		if (missileControl.activeInHierarchy) 
		{
			missileControl.SetActive (false);
		}
	}
	void levelclearftn()
	{
		rotationlimit.levelend = true;
		AudioListener.pause = true;
		joystickobj.SetActive (false);
		if (levelno < 5)
		{
			levelclearpanel.SetActive (true);
		} 
		else if (levelno == 5) 
		{
			level5clearpanel.SetActive (true);
		}
		gameplaypanel.SetActive (false);
		crossair.SetActive (false);
		// Marks the level cleared and moves "Mission" to the next level once per scene; on level 5
		// the cleared flag is set but "Mission" stays 5.
		if (PlayerPrefs.GetInt ("Mission") == 1 && once) 
		{
			PlayerPrefs.SetString ("Level1Clear", "true");
			PlayerPrefs.SetInt ("Mission", 2);
			PlayerPrefs.Save ();
			once = false;
		}
		else if(PlayerPrefs.GetInt ("Mission") == 2 && once) 
		{
			PlayerPrefs.SetString ("Level2Clear", "true");
			PlayerPrefs.SetInt ("Mission", 3);
			PlayerPrefs.Save ();
			once = false;
		}
		else if(PlayerPrefs.GetInt ("Mission") == 3 && once) 
		{
			PlayerPrefs.SetString ("Level3Clear", "true");
			PlayerPrefs.SetInt ("Mission", 4);
			PlayerPrefs.Save ();
			once = false;
		}
		else if(PlayerPrefs.GetInt ("Mission") == 4 && once) 
		{
			PlayerPrefs.SetString ("Level4Clear", "true");
			PlayerPrefs.SetInt ("Mission", 5);
			PlayerPrefs.Save ();
			once = false;
		}
		else if(PlayerPrefs.GetInt ("Mission") == 5 && once) 
		{
			PlayerPrefs.SetString ("Level5Clear", "true");
			once = false;
		}
		// deathbool starts true in Start and is set to false here and in levelfailftn, so ads show
		// only once per scene whichever end screen appears.
		if (deathbool) 
		{
			AdsManager.Instance.ShowUnityAndAppLovin ();
			AdsManager.Instance.ShowBannerAtBottom ();
			deathbool = false;
		}
	}
	void levelfailftn()
	{
		levelfailpanel.SetActive (true);
		gameplaypanel.SetActive(false);
		// Shows the failed level's number on both copies of the fail panel text.
		levelnumfail_left.text = levelno.ToString();
		levelnumfail_right.text = levelnumfail_left.text;
		crossair.SetActive (false);
		AudioListener.pause = true;
		joystickobj.SetActive (false);
		rotationlimit.levelend = true;
		if (deathbool) 
		{
			AdsManager.Instance.ShowHeyzapAndAppLovinAndAdmob ();
			AdsManager.Instance.ShowBannerAtBottom ();
			deathbool = false;
		}
	}
	/// <summary>
	/// Loads the weapon-selection scene with flags set so it opens on level selection; mainmenuftn
	/// sets them the other way to open on weapon selection.
	/// </summary>
	public void loadlevelftn()
	{
		nextclicked = true;
		Application.LoadLevel("weaponSelection");
		weaponselectScript.levelselection = true;
		weaponselectScript.weaponselection = false;
		AdsManager.Instance.HideBanner();
		pauseAd=false;
	}
}

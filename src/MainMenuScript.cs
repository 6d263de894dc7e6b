/*
 * Drives the main menu scene. Start restores the saved music and sound volumes into the sliders.
 * Every frame, Update handles Escape and picks the visible panel from the isQuit, isPlay,
 * weaponselection and levelselection flags. It also refreshes level lock and weapon equip visuals
 * from PlayerPrefs and pushes slider values to the audio sources. Button handlers flip those flags
 * or write PlayerPrefs keys, and the next Update shows the change. Pressing play shows a splash
 * screen, then a coroutine requests an interstitial and loads the weapon selection scene.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
	public GameObject mainmenuPanel;

	public GameObject weaponPanel;

	public GameObject levelPanel;

	public GameObject quitPanel;

	public GameObject objPanel;

	public GameObject musicSlider;

	public GameObject soundSlider;

	public AudioClip buttonClick;

	private bool loading;

	private bool isQuit;

	private bool isPlay;

	private bool showad;

	/// <summary>
	/// Static, so both flags keep their values across scene loads; Start resets weaponselection but
	/// not levelselection.
	/// </summary>
	public static bool weaponselection;

	public static bool levelselection = false;

	private string currentbtn;

	private string currentbtnname;

	public GameObject level2btn;

	public GameObject level3btn;

	public GameObject level4btn;

	public GameObject level5btn;

	public GameObject loading_bar;

	public Image progressbar;

	private AsyncOperation async;

	/// <summary>
	/// Filled once in Start; Update sets each object's AudioSource volume every frame, so each
	/// tagged object needs one.
	/// </summary>
	private GameObject[] creaturesobj;

	public int weaponnum;

	public int missiles;

	private string levelName = "GamePlay";

	/// <summary>
	/// Slider toggle state, 0 hidden and 1 shown; every path that hides a slider resets its counter
	/// to 0.
	/// </summary>
	private int musicCounter;

	private int soundCounter;

	public GameObject musicObj;

	public GameObject m1911;

	public GameObject ak47;

	public GameObject mp5;

	public GameObject splashScreen;

	public Text musicPer;

	public Text soundPer;

	private float musicValue;

	private float soundValue;

	public Sprite level1Obj;

	public Sprite level2Obj;

	public Sprite level3Obj;

	public Sprite level4Obj;

	public Sprite level5Obj;

	public Sprite equippedImage;

	public Sprite watchvideoImage;

	private GameObject currentWeapon;

	private void Awake()
	{
		AudioListener.pause = false;
		AdsManager.Instance.ShowBannerAtBottom();
	}

	private void Start()
	{
		isPlay = isQuit = loading = weaponselection = showad = false;
		levelName = "GamePlay";
		Time.timeScale = 1f;
		// Keeps the screen on while the menu is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		creaturesobj = GameObject.FindGameObjectsWithTag("creatures");
		musicObj.GetComponent<AudioSource>().Play();
		musicCounter = soundCounter = 0;
		// Without a saved key the slider starts at full volume; otherwise it takes the value
		// Update saved last.
		if (!PlayerPrefs.HasKey("musicVol"))
		{
			musicSlider.GetComponent<Slider>().value = 1f;
		}
		else
		{
			musicSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("musicVol");
		}
		if (!PlayerPrefs.HasKey("soundVol"))
		{
			soundSlider.GetComponent<Slider>().value = 1f;
		}
		else
		{
			soundSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("soundVol");
		}
	}

	private void Update()
	{
		// Escape backs out one step. The weapon panel closes to the main menu, and the level panel
		// returns to the weapon panel. Otherwise, unless a load is under way, the quit prompt
		// toggles and an ad is requested.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			buttonclickftn();
			if (musicSlider)
			{
				musicSlider.SetActive(false);
				musicCounter = 0;
			}
			if (soundSlider)
			{
				soundSlider.SetActive(false);
				soundCounter = 0;
			}
			if (weaponselection)
			{
				closeWeaponPanelfunx();
			}
			else
			{
				if (levelselection)
				{
					closelevelPanelftn();
				}
				else if (!loading)
				{
					isQuit = !isQuit;
					showad = true;
					if (showad)
					{
						AdsManager.Instance.ShowAppLovinAndStartApp();
						showad = false;
					}
				}
			}
		}
		// The quit prompt takes priority. The main menu is shown only when neither selection panel
		// is open and play has not been pressed.
		if (isQuit)
		{
			quitPanel.SetActive(true);
			mainmenuPanel.SetActive(false);
		}
		else if (!levelselection && !weaponselection && !isPlay)
		{
			quitPanel.SetActive(false);
			mainmenuPanel.SetActive(true);
		}
		// Reapplied every frame while levelselection is true, so the weapon and main menu panels
		// stay hidden however they were set earlier.
		if (levelselection)
		{
			LevelSelectftn();
		}
		// Child 0 of each level button stays active until the previous level's clear key holds
		// exactly "true"; any other value or a missing key keeps it active.
		if (PlayerPrefs.GetString("Level1Clear").Equals("true"))
		{
			level2btn.transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			level2btn.transform.GetChild(0).gameObject.SetActive(true);
		}
		if (PlayerPrefs.GetString("Level2Clear").Equals("true"))
		{
			level3btn.transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			level3btn.transform.GetChild(0).gameObject.SetActive(true);
		}
		if (PlayerPrefs.GetString("Level3Clear").Equals("true"))
		{
			level4btn.transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			level4btn.transform.GetChild(0).gameObject.SetActive(true);
		}
		if (PlayerPrefs.GetString("Level4Clear").Equals("true"))
		{
			level5btn.transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			level5btn.transform.GetChild(0).gameObject.SetActive(true);
		}
		// progress runs from 0 to 1, matching fillAmount; async stays null until a load has
		// started.
		if (async != null)
		{
			progressbar.fillAmount = async.progress;
		}
		// The sliders decide all volumes. Each frame their values go to the music source, this
		// object's click source and every creature source. They are then saved as musicVol and
		// soundVol, which arrowAttack also reads.
		musicValue = musicSlider.GetComponent<Slider>().value;
		soundValue = soundSlider.GetComponent<Slider>().value;
		musicObj.GetComponent<AudioSource>().volume = musicValue;
		gameObject.GetComponent<AudioSource>().volume = soundValue;
		for (int i = 0; i < creaturesobj.Length; i++)
		{
			creaturesobj[i].GetComponent<AudioSource>().volume = soundValue;
		}
		// Example: a slider value of 0.456 gives RoundToInt(45.6) = 46, shown as 46%.
		musicPer.text = Mathf.RoundToInt(musicValue * 100f) + "%";
		soundPer.text = Mathf.RoundToInt(soundValue * 100f) + "%";
		PlayerPrefs.SetFloat("musicVol", musicValue);
		PlayerPrefs.SetFloat("soundVol", soundValue);
		PlayerPrefs.Save();
		// Once a weapon's equip key is "true", its button shows the equipped sprite on child 0 and
		// hides child 1; until then child 0 shows the watch-video sprite.
		if (PlayerPrefs.GetString("ak47Equip").Equals("true"))
		{
			ak47.transform.GetChild(0).GetComponent<Image>().sprite = equippedImage;
			ak47.transform.GetChild(1).gameObject.SetActive(false);
		}
		else
		{
			ak47.transform.GetChild(0).GetComponent<Image>().sprite = watchvideoImage;
			ak47.transform.GetChild(1).gameObject.SetActive(true);
		}
		if (PlayerPrefs.GetString("mp5Equip").Equals("true"))
		{
			mp5.transform.GetChild(0).GetComponent<Image>().sprite = equippedImage;
			mp5.transform.GetChild(1).gameObject.SetActive(false);
		}
		else
		{
			mp5.transform.GetChild(0).GetComponent<Image>().sprite = watchvideoImage;
			mp5.transform.GetChild(1).gameObject.SetActive(true);
		}
	}

	public void buttonclickftn()
	{
		GetComponent<AudioSource>().PlayOneShot(buttonClick, 0.2f);
	}

	public void weaponSelectftn()
	{
		// isPlay stops Update from reactivating the main menu, and loading stops Escape from
		// toggling the quit prompt while the splash screen is up.
		isPlay = true;
		mainmenuPanel.SetActive(false);
		splashScreen.SetActive(true);
		if (musicSlider)
		{
			musicSlider.SetActive(false);
			musicCounter = 0;
		}
		if (soundSlider)
		{
			soundSlider.SetActive(false);
			soundCounter = 0;
		}
		loading = true;
		StartCoroutine("showAdCoroutine");
		AdsManager.Instance.HideBanner();
	}
	/// <summary>
	/// Waits five seconds of scaled time before requesting the interstitial, then one more before
	/// the weapon selection scene starts loading.
	/// </summary>
	public IEnumerator showAdCoroutine()
	{
		yield return new WaitForSeconds(5);
		AdsManager.Instance.ShowInterstitial();

		yield return new WaitForSeconds(1);
		Selectweaponscene();
	}

	private void Selectweaponscene()
	{
		weaponselectScript.weaponselection = true;
		StartCoroutine(LoadALevel("weaponSelection"));
	}

	public void SelectWeaponfunx()
	{
		// Reads the clicked button from the EventSystem's current selection; only the first
		// matching name fragment, tested in the order below, takes effect.
		currentWeapon = EventSystem.current.currentSelectedGameObject;
		currentbtn = currentWeapon.name;
		print(currentbtn);


		// Example: a button named "ak47Button" fails the m1911 test, matches ak47, sets weaponnum
		// to 5 and saves ak47Equip, which Update then shows as equipped. m1911, shotgun and sniper
		// change only child 0 and save no equip key.
		if (currentbtn.Contains("m1911"))
		{
			currentWeapon.transform.GetChild(0).GetComponent<Image>().sprite = equippedImage;
			weaponnum = 2;
		}
		else if (currentbtn.Contains("ak47"))
		{
			currentWeapon.transform.GetChild(1).GetComponent<Image>().sprite = equippedImage;
			weaponnum = 5;
			PlayerPrefs.SetString("ak47Equip", "true");
			PlayerPrefs.Save();
		}
		else if (currentbtn.Contains("mp5"))
		{
			currentWeapon.transform.GetChild(1).GetComponent<Image>().sprite = equippedImage;
			weaponnum = 4;
			PlayerPrefs.SetString("mp5Equip", "true");
			PlayerPrefs.Save();
		}
		else if (currentbtn.Contains("shotgun"))
		{
			currentWeapon.transform.GetChild(0).GetComponent<Image>().sprite = equippedImage;
			weaponnum = 3;
		}
		else if (currentbtn.Contains("sniper"))
		{
			currentWeapon.transform.GetChild(0).GetComponent<Image>().sprite = equippedImage;
			weaponnum = 6;
		}
		else if (currentbtn.Contains("rocket"))
		{
			// Rocket sets the missile count but leaves weaponnum at its current value, which is
			// still saved as weaponNum below.
			missiles = 3;
			PlayerPrefs.SetInt("missile", missiles);
			PlayerPrefs.Save();
		}
		PlayerPrefs.SetInt("weaponNum", weaponnum);
		PlayerPrefs.Save();
	}

	public void closeWeaponPanelfunx()
	{
		weaponPanel.SetActive(false);
		mainmenuPanel.SetActive(true);
		weaponselection = false;
		isPlay = false;
	}

	public void LevelSelectftn()
	{
		weaponselection = false;
		levelselection = true;
		weaponPanel.SetActive(false);
		levelPanel.SetActive(true);
		mainmenuPanel.SetActive(false);
	}

	public void closelevelPanelftn()
	{
		levelselection = false;
		levelPanel.SetActive(false);
		weaponselection = true;
		weaponPanel.SetActive(true);
		objPanel.SetActive(false);
	}

	public void levelbuttonfunx()
	{
		// The objective panel opens and its animation restarts for any level button. Position,
		// sprite and Mission change only for level1, or for a level whose previous level's clear
		// key is "true". For example, clicking level3 with Level2Clear unset shows the panel but
		// keeps the old Mission.
		currentbtnname = EventSystem.current.currentSelectedGameObject.name;
		objPanel.SetActive(true);
		objPanel.GetComponent<Animation>().Play("levelobj1Anim", PlayMode.StopAll);

		if (currentbtnname.Equals("level1"))
		{
			objPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-872f, 130f);
			objPanel.transform.GetChild(0).GetComponent<Image>().sprite = level1Obj;
			PlayerPrefs.SetInt("Mission", 1);
			PlayerPrefs.Save();
		}
		else if (currentbtnname.Equals("level2") && PlayerPrefs.GetString("Level1Clear").Equals("true"))
		{
			objPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-599f, 130f);
			objPanel.transform.GetChild(0).GetComponent<Image>().sprite = level2Obj;
			PlayerPrefs.SetInt("Mission", 2);
			PlayerPrefs.Save();
		}
		else if (currentbtnname.Equals("level3") && PlayerPrefs.GetString("Level2Clear").Equals("true"))
		{
			objPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-475f, 141f);
			objPanel.transform.GetChild(0).GetComponent<Image>().sprite = level3Obj;
			PlayerPrefs.SetInt("Mission", 3);
			PlayerPrefs.Save();
		}
		else if (currentbtnname.Equals("level4") && PlayerPrefs.GetString("Level3Clear").Equals("true"))
		{
			objPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-745f, -28f);
			objPanel.transform.GetChild(0).GetComponent<Image>().sprite = level4Obj;
			PlayerPrefs.SetInt("Mission", 4);
			PlayerPrefs.Save();
		}
		else if (currentbtnname.Equals("level5") && PlayerPrefs.GetString("Level4Clear").Equals("true"))
		{
			objPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-445f, -30f);
			objPanel.transform.GetChild(0).GetComponent<Image>().sprite = level5Obj;
			PlayerPrefs.SetInt("Mission", 5);
			PlayerPrefs.Save();
		}
	}

	public void loadlevelfunx()
	{
		if (!loading)
		{
			// GetInt returns 0 for a missing key, so with no level chosen the game starts at
			// mission 1.
			if (PlayerPrefs.GetInt("Mission") == 0)
			{
				PlayerPrefs.SetInt("Mission", 1);
				PlayerPrefs.Save();
			}
			// Setting loading makes repeated presses do nothing and keeps Escape from opening the
			// quit prompt; Update polls async for the progress bar.
			loading_bar.SetActive(true);
			loading = true;
			async = Application.LoadLevelAsync(levelName);
			LoadALevel(levelName);
		}
		print(PlayerPrefs.GetInt("missile"));
	}

	private IEnumerator LoadALevel(string levelName)
	{
		async = Application.LoadLevelAsync(levelName);
		yield return async;
	}

	public void moregames()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
		if (musicSlider)
		{
			musicSlider.SetActive(false);
			musicCounter = 0;
		}
		if (soundSlider)
		{
			soundSlider.SetActive(false);
			soundCounter = 0;
		}
	}

	public void sharefunx()
	{
		SocialNetworks.ShareURL("Cave Adventure Shooting", "https://play.google.com/store/apps/details?id=APP_PACKAGE_ID");
		if (musicSlider)
		{
			musicSlider.SetActive(false);
			musicCounter = 0;
		}
		if (soundSlider)
		{
			soundSlider.SetActive(false);
			soundCounter = 0;
		}
	}

	/// <summary>
	/// Opening the music slider first closes the sound slider. A press with counter 0 shows it and
	/// sets 1, and the next press hides it and sets 0; soundftn mirrors this.
	/// </summary>
	public void musicftn()
	{
		if (soundSlider)
		{
			soundSlider.SetActive(false);
			soundCounter = 0;
		}
		if (musicCounter == 0)
		{
			musicSlider.SetActive(true);
			musicCounter++;
		}
		else
		{
			musicSlider.SetActive(false);
			musicCounter = 0;
		}
	}

	public void soundftn()
	{
		if (musicSlider)
		{
			musicSlider.SetActive(false);
			musicCounter = 0;
		}
		if (soundCounter == 0)
		{
			soundSlider.SetActive(true);
			soundCounter++;
		}
		else
		{
			soundSlider.SetActive(false);
			soundCounter = 0;
		}
	}

	public void yesquit()
	{
		Application.Quit();
	}

	public void noquit()
	{
		// Only clears the flag; the next Update hides the quit panel and shows the main menu if no
		// selection panel is open and play was not pressed.
		isQuit = false;
	}
}

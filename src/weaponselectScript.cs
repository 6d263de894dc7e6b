/*
 * Runs a menu scene where the player picks a gun or switches to buying missiles, pays for items
 * out of saved cash, picks one of five levels and then loads the GamePlay scene. Lasting state
 * lives in PlayerPrefs: cashEarned, weaponNum, ak47Equip, mp5Equip, missile, Mission and
 * Level1Clear to Level4Clear. Update re-reads these keys every frame to redraw level locks, price
 * tags, the selection marker and the cash text. The public static flags weaponselection,
 * levelselection and missilecliked record which step is showing and whether missile mode is on.
 * Button handlers act on the name of the object EventSystem reports as selected, so they depend on
 * how the UI objects are named.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class weaponselectScript : MonoBehaviour
{
    public GameObject weaponPanel;
    public GameObject levelPanel;
    public GameObject objPanel;
    public GameObject insufficientPanel;
    public GameObject splashpanel;
    public AudioClip buttonClick;
    /// <summary>
    /// Set once a scene load starts; it then blocks Escape handling and any repeat load from
    /// loadlevelfunx.
    /// </summary>
    bool loading;
    /// <summary>
    /// Update switches panels only when exactly one of these two flags is true; when both match,
    /// the panels stay as they are.
    /// </summary>
    public static bool weaponselection = false;
    public static bool levelselection = false;
    /// <summary>
    /// Name of the last weapon button pressed; watchVideo passes it on so a reward can be tied to
    /// that button.
    /// </summary>
    string currentbtn;
    string currentbtnname;
    public GameObject level2btn;
    public GameObject level3btn;
    public GameObject level4btn;
    public GameObject level5btn;
    public GameObject loading_bar;
    public GameObject loading_barnew;
    public Image progressbar;
    public Image progressbarNew;
    /// <summary>
    /// The pending scene load, whose progress Update copies into one of the two progress bars.
    /// </summary>
    private AsyncOperation async;
    /// <summary>
    /// Filled once in Start, so objects tagged "creatures" that appear later are not covered by the
    /// volume loop.
    /// </summary>
    GameObject[] creaturesobj;
    /// <summary>
    /// Weapon codes saved under weaponNum: 2 is m1911, 5 is ak47 and 4 is mp5.
    /// </summary>
    public int weaponnum;
    public int missiles;

    public GameObject musicObj;

    public GameObject m1911;
    public GameObject ak47;
    public GameObject mp5;
    public GameObject missileObj;
    float musicValue;
    float soundValue;

    public Sprite level1Obj;
    public Sprite level2Obj;
    public Sprite level3Obj;
    public Sprite level4Obj;
    public Sprite level5Obj;
    public Sprite equippedImage;
    public Sprite watchvideoImage;
    public Sprite pricetag_ak47;
    public Sprite pricetag_mp5;

    public static weaponselectScript weaponInstance;
    public Text cash;
    int price;
    int remainingcash;
    /// <summary>
    /// When true, the screen is in missile mode: Update shows the missile marker, and
    /// LevelSelectftn and buyfunx buy missiles instead of moving on. As a static field it keeps its
    /// value across scene loads.
    /// </summary>
    public static bool missilecliked ;
    public GameObject nextbtn;
    /// <summary>
    /// True while the insufficient-cash panel is open, so Escape closes that panel.
    /// </summary>
    bool insufficientCash ;
    GameObject currentWeapon;
    string levelName = "GamePlay";
    // Use this for initialization
    void Awake()
    {
        // AudioListener.pause is global, so a pause set in an earlier scene would otherwise carry
        // over into this one.
        AudioListener.pause = false;
        cash.text = "$" + PlayerPrefs.GetInt("cashEarned").ToString();
    }
    void Start()
    {
        loading = false;
        levelName = "GamePlay";
        // Time.timeScale is global too; resetting it keeps showAdCoroutine's waits running at
        // normal speed.
        Time.timeScale = 1;
        weaponInstance = this;
        insufficientCash = false;
        creaturesobj = GameObject.FindGameObjectsWithTag("creatures");


        // The chained assignment gives this source the saved sound volume and keeps it in
        // soundValue for the creature loop. A missing key reads as 0, which is silent.
        GetComponent<AudioSource>().volume = soundValue = PlayerPrefs.GetFloat("soundVol");
        musicObj.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("musicVol");
        musicObj.GetComponent<AudioSource>().Play();
         
		AdsManager.Instance.ShowBannerAtBottom();
    }

    // Update is called once per frame
    void Update()
    {

        // Each frame exactly one marker routine runs: the missile marker in missile mode,
        // otherwise the marker for the saved weapon.
        if(missilecliked==false)
        {
            HandleWeaponPreferenceUI();
        }
        else
        {
            handleMissileUI();
        }
        // Escape steps back one level: from the weapon panel to the Menu scene, from the level
        // panel to the weapon panel, or out of the cash panel. It is ignored while a load is
        // running.
        if (Input.GetKeyDown(KeyCode.Escape)&& !loading)
        {
            print("escapepressed");
            buttonclickftn();
            if (weaponselection)
            {
                closeWeaponPanelfunx();
            }
            else if(levelselection)
            {
                closelevelPanelftn();
            }
            else if(insufficientCash)
            {
                closeCashPanel();
            }
        }
        if (weaponselection==true && levelselection == false)
        {
            weaponPanel.SetActive(true);
            levelPanel.SetActive(false);
            
        }
        if (levelselection == true && weaponselection == false)
        {
            weaponPanel.SetActive(false);
            levelPanel.SetActive(true);
            
        }
        // Child 0 of each level button is its lock overlay. It hides only when the previous
        // level's clear key holds the string "true"; level 1 has no lock here.
        if (PlayerPrefs.GetString("Level1Clear") == "true")
        {
            level2btn.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            level2btn.transform.GetChild(0).gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetString("Level2Clear") == "true")
        {
            level3btn.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            level3btn.transform.GetChild(0).gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetString("Level3Clear") == "true")
        {
            level4btn.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            level4btn.transform.GetChild(0).gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetString("Level4Clear") == "true")
        {
            level5btn.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            level5btn.transform.GetChild(0).gameObject.SetActive(true);
        }

        // The bar chosen matches the path loadlevelfunx took: the plain bar, or the splash bar
        // when GameManager.nextclicked is set.
        if (async != null)
        {
            if (GameManager.nextclicked == false)
            {
                progressbar.fillAmount = async.progress;
            }
            else
            {
                progressbarNew.fillAmount = async.progress;
            }

        }
        for (int i = 0; i < creaturesobj.Length; i++)
        {
            creaturesobj[i].GetComponent<AudioSource>().volume =soundValue;
        }

        cash.text = "$" + PlayerPrefs.GetInt("cashEarned").ToString();
        // For ak47 and mp5, child 1 shows either the equipped sprite or the price tag, and child 0
        // is hidden once the gun is owned.
        if(PlayerPrefs.GetString("ak47Equip")=="true" )
        {
            ak47.transform.GetChild(1).GetComponent<Image>().sprite = equippedImage;
            ak47.transform.GetChild(0).gameObject.SetActive(false);

        }
        else
        {
            ak47.transform.GetChild(1).GetComponent<Image>().sprite = pricetag_ak47;
            ak47.transform.GetChild(0).gameObject.SetActive(true);

        }

        if (PlayerPrefs.GetString("mp5Equip") == "true")
        {
            mp5.transform.GetChild(1).GetComponent<Image>().sprite = equippedImage;
            mp5.transform.GetChild(0).gameObject.SetActive(false);

        }
        else
        {
            mp5.transform.GetChild(1).GetComponent<Image>().sprite = pricetag_mp5;
            mp5.transform.GetChild(0).gameObject.SetActive(true);

        }
    }

    public void buttonclickftn()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonClick, 0.2f);
    }
    /// <summary>
    /// Names are matched by substring, first match wins, in the order m1911, ak47, mp5, rocket.
    /// Choosing rocket only turns on missile mode and leaves weaponNum alone, so the saved gun is
    /// kept. Choosing any gun turns missile mode off again.
    /// </summary>
    public void SelectWeaponfunx()
    {
        currentWeapon = EventSystem.current.currentSelectedGameObject;
        currentbtn = currentWeapon.name;
        print(currentbtn);
        if (currentbtn.Contains("m1911"))
        {
            weaponnum = 2;
            PlayerPrefs.SetInt("weaponNum", weaponnum);
            PlayerPrefs.Save();
            missilecliked = false;
        }
        else if (currentbtn.Contains("ak47"))
        {
            weaponnum = 5;
            PlayerPrefs.SetInt("weaponNum", weaponnum);
            PlayerPrefs.Save();
            missilecliked = false;
        }
        else if (currentbtn.Contains("mp5"))
        {
            weaponnum = 4;
            PlayerPrefs.SetInt("weaponNum", weaponnum);
            PlayerPrefs.Save();
            missilecliked = false;
        }
        else if (currentbtn.Contains("rocket"))
        {
            missilecliked = true;
        }
    }

    /// <summary>
    /// Closing the weapon panel leaves this scene for the Menu scene.
    /// </summary>
    public void closeWeaponPanelfunx()
    {
        weaponselection = false;
        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// Uses separate ifs rather than one chain. With missile mode on, only the last block runs and
    /// buys the missiles.
    /// </summary>
    public void LevelSelectftn()
    {
        // m1911 needs no purchase. Example: weaponNum 5, no ak47Equip key and missile mode off
        // reaches the buy branch. After a successful purchase nothing moves on, so a second press
        // is needed; that press takes the owned-gun branch to level selection.
        if (PlayerPrefs.GetInt("weaponNum") == 2 && missilecliked==false)
        {
            gotoLevelSelection();
            print("m1911");
        }
        // The owned-weapon and buy branches require missile mode off.
        if (PlayerPrefs.GetInt("weaponNum") == 5&&PlayerPrefs.GetString("ak47Equip")=="true" && missilecliked==false)
        {
            gotoLevelSelection();
            print("ak47");
        }

        else if(PlayerPrefs.GetInt("weaponNum") == 5 && PlayerPrefs.GetString("ak47Equip") != "true" && missilecliked==false)
        {
            buyfunx();
            print("buy ak47");
        }

        if (PlayerPrefs.GetInt("weaponNum") == 4 && PlayerPrefs.GetString("mp5Equip") == "true" && missilecliked == false)
        {
            gotoLevelSelection();
            print("mp5");
        }

        else if(PlayerPrefs.GetInt("weaponNum") == 4 && PlayerPrefs.GetString("mp5Equip") != "true" && missilecliked == false)
        {
            buyfunx();
            print("buy mp5");
        }

        if (missilecliked == true)
        {
            buyfunx();
            print("buy missile");
        }
    }

    /// <summary>
    /// Prices: ak47 10000, mp5 20000, missiles 8000. In missile mode the missiles are bought, whatever
    /// the saved weapon.
    /// </summary>
    public void buyfunx()
    {
        // Example: cash 15000 buying an ak47 leaves 5000 and sets ak47Equip. Cash 7000 buying
        // missiles (8000) opens the cash panel. Cash equal to the price is enough.
        if (PlayerPrefs.GetInt("weaponNum") == 5 && missilecliked == false)
        {
            price = 10000;
        }
        else if (PlayerPrefs.GetInt("weaponNum") == 4 && missilecliked == false)
        {
            price = 20000;
        }
        else if (missilecliked == true)
        {
            price = 8000;
        }
        print(price);
        if (price <= PlayerPrefs.GetInt("cashEarned"))
        {
            remainingcash = PlayerPrefs.GetInt("cashEarned") - price;
            PlayerPrefs.SetInt("cashEarned", remainingcash);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("weaponNum") == 5 && missilecliked == false)
            {
                PlayerPrefs.SetString("ak47Equip", "true");
                PlayerPrefs.Save();
            }
            else if (PlayerPrefs.GetInt("weaponNum") == 4 && missilecliked == false)
            {
                PlayerPrefs.SetString("mp5Equip", "true");
                PlayerPrefs.Save();
            }
            else if(missilecliked==true)
            {
                // Buying missiles sets the saved count to 3 rather than adding to it.
                missiles = 3;
                PlayerPrefs.SetInt("missile",missiles);
                PlayerPrefs.Save();
            }
        }
        else
        {
            inSufficientCashfunx();
        }
    }
    /// <summary>
    /// Clearing weaponselection stops Update from forcing the weapon panel while this panel is up;
    /// closeCashPanel turns it back on.
    /// </summary>
    public void inSufficientCashfunx()
    {
        insufficientPanel.SetActive(true);
        insufficientCash = true;
        weaponselection = false;
        print("insufficient cash");
    }
    /// <summary>
    /// awardWeapon matches the same substrings as the button names, so a reward given with this
    /// name is for the last weapon button pressed.
    /// </summary>
    public void watchVideo()
    {
        rewardedVideo.selfinstance.rewardedVideoFtn(currentbtn);
    }
    public void closeCashPanel()
    {
        insufficientPanel.SetActive(false);
        insufficientCash = false;
        weaponselection = true;
    }
    /// <summary>
    /// Sets both the flags and the panels directly, so the change shows without waiting for the
    /// next Update.
    /// </summary>
    public void gotoLevelSelection()
    {
        weaponselection = false;
        insufficientCash = false;
        levelselection = true;
        weaponPanel.SetActive(false);
        levelPanel.SetActive(true);
    }
    /// <summary>
    /// Also hides the objective panel that a level button may have opened.
    /// </summary>
    public void closelevelPanelftn()
    {
        levelselection = false;
        levelPanel.SetActive(false);
        weaponselection = true;
        weaponPanel.SetActive(true);
        objPanel.SetActive(false);
    }

    /// <summary>
    /// The objective panel opens and animates on every press, even on a locked level. In that case
    /// the position, sprite and saved Mission stay as the last unlocked press left them. Each
    /// unlocked level moves the panel to a fixed offset near its button and saves its number as
    /// Mission.
    /// </summary>
    public void levelbuttonfunx()
    {
        currentbtnname = EventSystem.current.currentSelectedGameObject.name;
        objPanel.SetActive(true);
        objPanel.GetComponent<Animation>().Play("levelobj1Anim", PlayMode.StopAll);
        if (currentbtnname.Equals("level1"))
        {
            objPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-872,130);
            objPanel.transform.GetChild(0).GetComponent<Image>().sprite = level1Obj;
            PlayerPrefs.SetInt("Mission",1);
            PlayerPrefs.Save();
        }
        else if (currentbtnname.Equals("level2")&&PlayerPrefs.GetString("Level1Clear")=="true")
        {
            objPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-599,130);
            objPanel.transform.GetChild(0).GetComponent<Image>().sprite = level2Obj;
            PlayerPrefs.SetInt("Mission",2);
            PlayerPrefs.Save();
        }
        else if (currentbtnname.Equals("level3")&& PlayerPrefs.GetString("Level2Clear") == "true")
        {
            objPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-475,141);
            objPanel.transform.GetChild(0).GetComponent<Image>().sprite = level3Obj;
            PlayerPrefs.SetInt("Mission", 3);
            PlayerPrefs.Save();
        }
        else if (currentbtnname.Equals("level4")&& PlayerPrefs.GetString("Level3Clear") == "true")
        {
            objPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-745, -28);
            objPanel.transform.GetChild(0).GetComponent<Image>().sprite = level4Obj;
            PlayerPrefs.SetInt("Mission", 4);
            PlayerPrefs.Save();
        }
        else if (currentbtnname.Equals("level5")&& PlayerPrefs.GetString("Level4Clear") == "true")
        {
            objPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-445, -30);
            objPanel.transform.GetChild(0).GetComponent<Image>().sprite = level5Obj;
            PlayerPrefs.SetInt("Mission", 5);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// A Mission of 0 means the key was never set, and it becomes level 1. With
    /// GameManager.nextclicked off the load starts at once. With it on, the splash shows and the
    /// load waits for showAdCoroutine. The banner is hidden even when a load is already under way.
    /// </summary>
    public void loadlevelfunx()
    {
        if(loading == false)
		{
        if (PlayerPrefs.GetInt("Mission") == 0)
        {
            PlayerPrefs.SetInt("Mission", 1);
            PlayerPrefs.Save();
        }
        if (GameManager.nextclicked == false)
        {
                loading_bar.SetActive(true);
                loading = true;
                async = Application.LoadLevelAsync(levelName);
            LoadALevel(levelName);
		}
        else
        {
            splashpanel.SetActive(true);
            loading_barnew.SetActive(true);
            loading = true;
            StartCoroutine("showAdCoroutine");
        }
		}
		AdsManager.Instance.HideBanner();
        print(PlayerPrefs.GetInt("missile"));
    }
    /// <summary>
    /// Waits 5 seconds, shows an interstitial, waits 1 more second, then starts loading GamePlay.
    /// The waits run in scaled time, which Start set to 1.
    /// </summary>
    public IEnumerator showAdCoroutine()
    {
        yield return new WaitForSeconds(5f);
		AdsManager.Instance.ShowInterstitial();
        yield return new WaitForSeconds(1f);
        gamePlayScene();
    }

    private void gamePlayScene()
    {
        StartCoroutine(LoadALevel("GamePlay"));

    }
    /// <summary>
    /// Stores the operation in the async field before yielding, so Update's progress bar follows
    /// it. The parameter hides the field of the same name.
    /// </summary>
    IEnumerator LoadALevel(string levelName)
    {
        async = Application.LoadLevelAsync(levelName);
        yield return async;
    }

    /// <summary>
    /// Grants the item without charging cash. ak47 and mp5 also become the saved weapon. rocket
    /// sets the missile count to 3 and leaves weaponNum unchanged. Every path ends by closing the
    /// cash panel and returning to the weapon panel.
    /// </summary>
    public void awardWeapon(string weaponName)
    {
        print("weapon selection " + weaponName);
        if (weaponName.Contains("ak47"))
        {
            ak47.transform.GetChild(0).GetComponent<Image>().sprite = equippedImage;
            weaponnum = 5;
            PlayerPrefs.SetString("ak47Equip","true");
            PlayerPrefs.Save();
            print("in second weapon");
            PlayerPrefs.SetInt("weaponNum", weaponnum);
            PlayerPrefs.Save();
        }
        else if(weaponName.Contains("mp5"))
        {
            mp5.transform.GetChild(0).GetComponent<Image>().sprite = equippedImage;
            weaponnum = 4;
            PlayerPrefs.SetString("mp5Equip","true");
            PlayerPrefs.Save();
            print("in third weapon");
            PlayerPrefs.SetInt("weaponNum",weaponnum);
            PlayerPrefs.Save();
        }
        else if(weaponName.Contains("rocket"))
        {
            missiles = 3;
            PlayerPrefs.SetInt("missile",missiles);
            PlayerPrefs.Save();
            print("in last weapon");
        }
        closeCashPanel();
    }

    /// <summary>
    /// The selection marker is child 1 of m1911 and of the missile object, and child 2 of ak47 and
    /// mp5; one is shown at a time. Any other weaponNum, such as 0 when nothing was saved, leaves
    /// the markers as they are.
    /// </summary>
    public void HandleWeaponPreferenceUI()
    {
        if (PlayerPrefs.GetInt("weaponNum") == 2 && missilecliked ==false)
        {
            m1911.transform.GetChild(1).gameObject.SetActive(true);
            ak47.transform.GetChild(2).gameObject.SetActive(false);
            mp5.transform.GetChild(2).gameObject.SetActive(false);
            missileObj.transform.GetChild(1).gameObject.SetActive(false);
        }
        else if(PlayerPrefs.GetInt("weaponNum") == 5 && missilecliked == false)
        {
            ak47.transform.GetChild(2).gameObject.SetActive(true);
            m1911.transform.GetChild(1).gameObject.SetActive(false);
            mp5.transform.GetChild(2).gameObject.SetActive(false);
            missileObj.transform.GetChild(1).gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("weaponNum") == 4 && missilecliked == false)
        {
            mp5.transform.GetChild(2).gameObject.SetActive(true);
            m1911.transform.GetChild(1).gameObject.SetActive(false);
            ak47.transform.GetChild(2).gameObject.SetActive(false);
            missileObj.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    public void handleMissileUI()
    {
        if (missilecliked == true)
        {
            missileObj.transform.GetChild(1).gameObject.SetActive(true);
            m1911.transform.GetChild(1).gameObject.SetActive(false);
            ak47.transform.GetChild(2).gameObject.SetActive(false);
            mp5.transform.GetChild(2).gameObject.SetActive(false);
        }
    }
}

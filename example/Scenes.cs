using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The three scenes, made in code as the Unity scenes would hold them: the objects that their scripts
/// look up, find or use, with each script's fields set and each button bound to its handler.
/// </summary>
public static partial class Scenes
{
	public static void Register ()
	{
		SceneManager.builders["Menu"] = Menu;
		SceneManager.builders["weaponSelection"] = WeaponSelection;
		SceneManager.builders["GamePlay"] = GamePlay;
	}

	public static GameObject Obj (string name, Transform parent = null, string tag = "Untagged", bool active = true, params Type[] components)
	{
		GameObject g = new GameObject (name, components) { tag = tag };
		g.transform.parent = parent;
		g.SetActive (active);
		return g;
	}

	static GameObject Ui (string name, Transform parent, bool active = true) => Obj (name, parent, "Untagged", active, typeof (RectTransform));

	static Image Img (string name, Transform parent, bool active = true) => Ui (name, parent, active).AddComponent<Image> ();

	static Text Txt (string name, Transform parent) => Ui (name, parent).AddComponent<Text> ();

	static GameObject Btn (string name, Transform parent, Action onClick, bool active = true)
	{
		GameObject g = Img (name, parent, active).gameObject;
		g.AddComponent<Button> ().onClick = onClick;
		return g;
	}

	static GameObject Slide (string name, Transform parent) => Ui (name, parent, false).AddComponent<Slider> ().gameObject;

	static GameObject Sound (string name, string tag = "Untagged") => Obj (name, null, tag, true, typeof (AudioSource));

	static Sprite Spr (string name) => new Sprite { name = name };

	static AudioClip Clip (string name) => new AudioClip { name = name };

	static AnimationClip Anim (string name) => new AnimationClip { name = name };

	/// <summary>Levels 1 to 5 under the panel, the lock overlay as child 0 of 2 to 5; the buttons 2 to 5 are returned.</summary>
	static GameObject[] Levels (Transform panel, Action onClick)
	{
		Btn ("level1", panel, onClick);
		GameObject[] locked = Enumerable.Range (2, 4).Select (n => Btn ("level" + n, panel, onClick)).ToArray ();
		foreach (GameObject b in locked)
			Img ("lock", b.transform);
		return locked;
	}

	static GameObject ObjectivePanel (Transform parent)
	{
		GameObject panel = Ui ("objPanel", parent, false);
		panel.AddComponent<Animation> ();
		Img ("objective", panel.transform);
		return panel;
	}

	static Sprite[] Objectives () => Enumerable.Range (1, 5).Select (n => Spr ("level" + n + "Obj")).ToArray ();

	static void Menu ()
	{
		Transform canvas = Ui ("Canvas", null).transform;
		MainMenuScript m = Sound ("MainMenu").AddComponent<MainMenuScript> ();
		m.buttonClick = Clip ("buttonClick");
		m.musicObj = Sound ("music");
		m.equippedImage = Spr ("equipped");
		m.watchvideoImage = Spr ("watchvideo");
		Sprite[] objectives = Objectives ();
		(m.level1Obj, m.level2Obj, m.level3Obj, m.level4Obj, m.level5Obj) = (objectives[0], objectives[1], objectives[2], objectives[3], objectives[4]);

		m.mainmenuPanel = Ui ("mainmenuPanel", canvas);
		Transform main = m.mainmenuPanel.transform;
		Btn ("play", main, m.weaponSelectftn);
		Btn ("levels", main, m.LevelSelectftn);
		Btn ("music", main, m.musicftn);
		Btn ("sound", main, m.soundftn);
		Btn ("moregames", main, m.moregames);
		Btn ("share", main, m.sharefunx);
		m.musicSlider = Slide ("musicSlider", main);
		m.musicPer = Txt ("musicPer", m.musicSlider.transform);
		m.soundSlider = Slide ("soundSlider", main);
		m.soundPer = Txt ("soundPer", m.soundSlider.transform);

		m.quitPanel = Ui ("quitPanel", canvas, false);
		Btn ("yes", m.quitPanel.transform, m.yesquit);
		Btn ("no", m.quitPanel.transform, m.noquit);
		m.splashScreen = Ui ("splashScreen", canvas, false);

		m.weaponPanel = Ui ("weaponPanel", canvas, false);
		Transform weapons = m.weaponPanel.transform;
		m.m1911 = Btn ("m1911", weapons, m.SelectWeaponfunx);
		m.ak47 = Btn ("ak47", weapons, m.SelectWeaponfunx);
		m.mp5 = Btn ("mp5", weapons, m.SelectWeaponfunx);
		foreach (GameObject gun in new[] { m.m1911, m.ak47, m.mp5, Btn ("shotgun", weapons, m.SelectWeaponfunx), Btn ("sniper", weapons, m.SelectWeaponfunx) })
			Img ("icon", gun.transform);
		Img ("video", m.ak47.transform);
		Img ("video", m.mp5.transform);
		Btn ("rocket", weapons, m.SelectWeaponfunx);
		Btn ("next", weapons, m.LevelSelectftn);

		m.levelPanel = Ui ("levelPanel", canvas, false);
		Transform levels = m.levelPanel.transform;
		GameObject[] locked = Levels (levels, m.levelbuttonfunx);
		(m.level2btn, m.level3btn, m.level4btn, m.level5btn) = (locked[0], locked[1], locked[2], locked[3]);
		m.objPanel = ObjectivePanel (levels);
		Btn ("start", levels, m.loadlevelfunx);
		m.loading_bar = Ui ("loading_bar", levels, false);
		m.progressbar = Img ("progressbar", m.loading_bar.transform);
		m.progressbar.fillAmount = 0;

		Sound ("creature", "creatures");
		// The video ad's object stays through scene loads, and with it the FPS label.
		GameObject ads = Obj ("VideoAd");
		ads.AddComponent<VideoAd> ();
		ads.AddComponent<FPSAnalyzer_NortaRio> ().textStyle = new GUIStyle ();
		Obj ("StartAppBackPlugin").AddComponent<StartAppBackPlugin> ();
	}

	static void WeaponSelection ()
	{
		Transform canvas = Ui ("Canvas", null).transform;
		weaponselectScript w = Sound ("weaponSelect").AddComponent<weaponselectScript> ();
		w.buttonClick = Clip ("buttonClick");
		w.musicObj = Sound ("music");
		w.equippedImage = Spr ("equipped");
		w.watchvideoImage = Spr ("watchvideo");
		w.pricetag_ak47 = Spr ("pricetag_ak47");
		w.pricetag_mp5 = Spr ("pricetag_mp5");
		Sprite[] objectives = Objectives ();
		(w.level1Obj, w.level2Obj, w.level3Obj, w.level4Obj, w.level5Obj) = (objectives[0], objectives[1], objectives[2], objectives[3], objectives[4]);
		w.cash = Txt ("cash", canvas);

		w.weaponPanel = Ui ("weaponPanel", canvas);
		Transform weapons = w.weaponPanel.transform;
		w.m1911 = Btn ("m1911", weapons, w.SelectWeaponfunx);
		w.ak47 = Btn ("ak47", weapons, w.SelectWeaponfunx);
		w.mp5 = Btn ("mp5", weapons, w.SelectWeaponfunx);
		w.missileObj = Btn ("rocket", weapons, w.SelectWeaponfunx);
		Img ("icon", w.m1911.transform);
		foreach (GameObject gun in new[] { w.ak47, w.mp5 })
		{
			Img ("video", gun.transform);
			Img ("price", gun.transform);
		}
		Img ("price", w.missileObj.transform);
		foreach (GameObject gun in new[] { w.m1911, w.ak47, w.mp5, w.missileObj })
			Img ("highlight", gun.transform, false);
		w.nextbtn = Btn ("next", weapons, w.LevelSelectftn);

		w.levelPanel = Ui ("levelPanel", canvas, false);
		Transform levels = w.levelPanel.transform;
		GameObject[] locked = Levels (levels, w.levelbuttonfunx);
		(w.level2btn, w.level3btn, w.level4btn, w.level5btn) = (locked[0], locked[1], locked[2], locked[3]);
		w.objPanel = ObjectivePanel (levels);
		Btn ("start", levels, w.loadlevelfunx);
		w.loading_bar = Ui ("loading_bar", levels, false);
		w.progressbar = Img ("progressbar", w.loading_bar.transform);

		w.insufficientPanel = Ui ("insufficientPanel", canvas, false);
		Btn ("watchvideo", w.insufficientPanel.transform, w.watchVideo);
		Btn ("close", w.insufficientPanel.transform, w.closeCashPanel);
		w.splashpanel = Ui ("splashpanel", canvas, false);
		w.loading_barnew = Ui ("loading_barnew", w.splashpanel.transform, false);
		w.progressbarNew = Img ("progressbar", w.loading_barnew.transform);
		w.progressbar.fillAmount = w.progressbarNew.fillAmount = 0;

		Sound ("creature", "creatures");
		Obj ("rewardedVideo").AddComponent<rewardedVideo> ();
	}
}

/*
 * Reaches the weapon selection scene from the menu with a chosen cash balance, then checks what
 * choosing, buying and backing out do. Shop seeds cashEarned before clicking play and waits long
 * enough for the scene to load. Purchases are read from the cashEarned, missile and per-gun Equip
 * keys, and highlights from each button's children.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponSelectionTests : Play
{
	static void Shop (int cash = 0)
	{
		PlayerPrefs.SetInt ("cashEarned", cash);
		Do ("click play", "wait 6.2");
	}

	/// <summary>
	/// The highlight is child 1 for m1911 and rocket, and child 2 for the other guns.
	/// </summary>
	static bool Highlighted (string weapon) => Find (weapon).transform.GetChild (weapon == "m1911" || weapon == "rocket" ? 1 : 2).gameObject.activeSelf;

	[Fact]
	public void ChoosingAWeaponSavesItAndHighlightsIt ()
	{
		PlayerPrefs.SetFloat ("soundVol", 0.5f);
		Shop (1234);
		Assert.Equal ("$1234", Get<Text> ("cash").text);
		Assert.Equal (0.5f, Get<AudioSource> ("creature").volume);
		foreach (var (gun, number) in new[] { ("ak47", 5), ("mp5", 4), ("m1911", 2) })
		{
			Do ("click " + gun);
			Assert.Equal (number, PlayerPrefs.GetInt ("weaponNum"));
			// Each gun click lights only that gun, and no gun click lights the rocket.
			Assert.Equal (new[] { gun == "m1911", gun == "ak47", gun == "mp5", false }, new[] { "m1911", "ak47", "mp5", "rocket" }.Select (Highlighted));
		}
		Do ("click rocket");
		// The rocket is chosen alongside a gun. weaponNum keeps 2, the rocket lights and m1911
		// goes dark.
		Assert.Equal (2, PlayerPrefs.GetInt ("weaponNum"));
		Assert.True (Highlighted ("rocket") && !Highlighted ("m1911"));
	}

	[Fact]
	public void NextBuysWhatCashCoversElseOpensTheCashPanel ()
	{
		Shop (28000);
		// The rocket after an unowned gun buys the missiles alone, once.
		Do ("click ak47", "click rocket", "click next");
		Assert.Equal ((3, 20000, ""), (PlayerPrefs.GetInt ("missile"), PlayerPrefs.GetInt ("cashEarned"), PlayerPrefs.GetString ("ak47Equip")));
		Do ("click ak47", "click next");
		Assert.Equal (("true", 10000), (PlayerPrefs.GetString ("ak47Equip"), PlayerPrefs.GetInt ("cashEarned")));
		Assert.Equal ("equipped", Find ("ak47").transform.GetChild (1).GetComponent<Image> ().sprite.name);
		Assert.True (Shown ("weaponPanel"));
		// Clearing missile lets the rocket be bought again.
		PlayerPrefs.SetInt ("missile", 0);
		Do ("click rocket", "click next");
		Assert.Equal ((3, 2000), (PlayerPrefs.GetInt ("missile"), PlayerPrefs.GetInt ("cashEarned")));
		Do ("click mp5", "click next");
		// With 2000 left the mp5 is not bought: the cash panel opens and nothing is spent.
		Assert.True (Shown ("insufficientPanel"));
		Assert.Equal ((2000, ""), (PlayerPrefs.GetInt ("cashEarned"), PlayerPrefs.GetString ("mp5Equip")));
		Do ("key Escape");
		Assert.False (Shown ("insufficientPanel"));
		// Both Escape and the close button shut the panel.
		Do ("click next", "click close");
		Assert.False (Shown ("insufficientPanel"));
		// An owned gun passes straight to the level panel at no cost.
		Do ("click ak47", "click next");
		Assert.True (Shown ("levelPanel"));
		Assert.Equal (2000, PlayerPrefs.GetInt ("cashEarned"));
	}

	[Fact]
	public void WatchingTheVideoGrantsTheWeapon ()
	{
		Shop ();
		// With no cash, the video button grants the mp5 and selects it.
		Do ("click mp5", "click next", "click watchvideo");
		Assert.Contains ("[ad] rewarded video played", Printed ());
		Assert.Equal (("true", 4), (PlayerPrefs.GetString ("mp5Equip"), PlayerPrefs.GetInt ("weaponNum")));
		Assert.False (Shown ("insufficientPanel"));
		Do ("click m1911", "click rocket", "click next", "click watchvideo");
		Assert.Equal (3, PlayerPrefs.GetInt ("missile"));
	}

	[Fact]
	public void MissionChoiceKeepsLockedLevels ()
	{
		Shop ();
		Do ("click m1911", "click next", "click level1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Mission"));
		// Level 3 stays locked while Level2Clear is unset, so its lock shows and Mission stays 1.
		Do ("click level3");
		Assert.True (Find ("level3").transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("Mission"));
		Assert.Equal (-872f, Get<RectTransform> ("objPanel").anchoredPosition.x);
		PlayerPrefs.SetString ("Level2Clear", "true");
		Do ("click level3");
		Assert.False (Find ("level3").transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("Mission"));
		Assert.Equal ("level3Obj", Get<Image> ("objective").sprite.name);
		Assert.Equal ("levelobj1Anim", Get<Animation> ("objPanel").playing);
	}

	[Fact]
	public void StartFillsTheBarAndLoadsTheMission ()
	{
		Shop ();
		Do ("click m1911", "click next", "click start", "wait 0.04");
		Assert.True (Shown ("loading_bar"));
		// 0.04 s after start the bar is 0.3 full, checked to three decimals.
		Assert.Equal (0.3f, Get<Image> ("progressbar").fillAmount, 3);
		Do ("key Escape");
		// Escape during loading does not back out, and GamePlay still loads.
		Assert.Equal ("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void BackGoesFromLevelsToWeaponsToMenu ()
	{
		Shop ();
		Do ("key Escape");
		Assert.Equal ("Menu", Application.loadedLevelName);
		Shop ();
		// Back from levels returns to weapons, and back from weapons returns to Menu.
		Do ("click m1911", "click next", "key Escape");
		Assert.True (Shown ("weaponPanel"));
		Assert.False (Shown ("levelPanel"));
		Do ("key Escape");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}
}

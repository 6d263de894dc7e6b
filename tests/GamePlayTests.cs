/*
 * Plays the game's missions end to end through the Play base class, then checks the scene,
 * PlayerPrefs and printed output after each run of commands. A test usually seeds PlayerPrefs
 * first (cleared levels, owned guns, ammunition, missiles) and starts a mission with Mission. It
 * then passes command strings for clicks, touches, drags, keys and waits, and reads objects back
 * by name through Get, Find and Shown. Static game state such as GameManager.isShop,
 * GameManager.showreloadbtn and WeaponBehavior.selfinstance is read directly. Kill ends enemies by
 * calling their death methods, so the clearing and damage tests don't depend on aiming.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : Play
{
	/// <summary>
	/// Fire, Reload and Missile are touch commands at fixed screen points for the three weapon
	/// buttons. An extra number appended to them, as in Fire + " 0.3", goes along in the same
	/// command string.
	/// </summary>
	const string Fire = "touch 1150 70", Reload = "touch 1150 250", Missile = "touch 1000 70";

	/// <summary>
	/// The left enemy counter reads remaining/total, so one kill in mission 1 turns "7/7" into
	/// "6/7".
	/// </summary>
	static string Counter => Get<Text> ("leftenemycounter").text;

	[Fact]
	public void IntroFadesThenHandsOverAtTheMissionsStart ()
	{
		PlayerPrefs.SetString ("Level2Clear", "true");
		Do ("click levels", "click level3", "click start", "wait 3");
		// Three seconds in, the fade is almost transparent and only the demo camera shows. After
		// 5.5 more seconds (8.5 s in all) the gui, main camera and weapons take over. The other
		// tests wait the same 8.5 s after a start or restart.
		Assert.True (Get<Image> ("fade").color.a < 0.05f);
		Assert.True (Shown ("demoCamera"));
		Assert.False (Shown ("gui") || Shown ("MainCamera"));
		Do ("wait 5.5");
		Assert.True (Shown ("gui") && Shown ("MainCamera") && Shown ("weapons"));
		Assert.False (Shown ("demoCamera") || Get<Image> ("fade").enabled);
		// The positions are compared through ToString, which matches at two decimals, so small
		// float drift doesn't fail the test.
		Assert.Equal (new Vector3 (6.13f, 11.87f, 33).ToString (), Find ("Player").transform.position.ToString ());
		Assert.Equal (206.98f, Find ("Player").transform.eulerAngles.y, 1);
	}

	[Theory]
	[InlineData (1, "7/7", "archer")]
	[InlineData (2, "9/9", "warrior")]
	[InlineData (3, "13/13", "both")]
	[InlineData (4, "22/22", "archer")]
	[InlineData (5, "23/23", "both")]
	public void MissionSetUp (int mission, string counter, string sprite)
	{
		PlayerPrefs.SetInt ("missile", 3);
		Mission (mission);
		Assert.Equal (counter, Counter);
		Assert.Equal ("enemycounter_" + sprite, Get<Image> ("rightcountericon").sprite.name);
		// Comparing the five flags in order checks that the mission's own enemy group is shown and
		// that the other four are hidden.
		Assert.Equal (Enumerable.Range (1, 5).Select (m => m == mission), Enumerable.Range (1, 5).Select (m => Shown ("enemyLevel" + m)));
		Assert.Equal (mission >= 4, Shown ("missileControls"));
		if (mission >= 4)
			Assert.Equal ("/5", Get<Text> ("totalMissiles").text);
		Assert.True (Get<RadarSystem> ("MainCamera").enabled);
		Assert.Contains ("[ad] banner hidden", Printed ());
	}

	[Fact]
	public void FireKillsWhatTheCrosshairIsOn ()
	{
		Mission (1);
		Do (Fire + " 0.3");
		Assert.Equal ("6/7", Counter);
		Assert.Equal ("50$", Get<Text> ("cash").text);
		Assert.Equal (50, PlayerPrefs.GetInt ("cashEarned"));
		// A drag of 75 is expected to turn the camera by 15 degrees of yaw.
		Do ("drag 75 0");
		Assert.Equal (15, Find ("MainCamera").transform.localEulerAngles.y, 1);
		Do (Fire + " 0.3", "wait 0.2");
		Assert.Equal ("5/7", Counter);
		// A long drag down leaves the pitch at 60 degrees, so pitch is expected to stop there.
		Do ("drag 0 -1000");
		Assert.Equal (60, Find ("MainCamera").transform.localEulerAngles.x, 1);
	}

	[Fact]
	public void OutOfAmmoOffersAVideoOrThePistol ()
	{
		PlayerPrefs.SetString ("ak47Equip", "true");
		// Weapon number 5 is the AK47, as SwitchHoldsTheNextGunOwned shows. The pistol chosen
		// below sets it to 2.
		PlayerPrefs.SetInt ("weaponNum", 5);
		PlayerPrefs.SetInt ("ak47bullets", 0);
		Mission (1);
		// The Shoot that a held finger queues comes 0.2 s later and opens the panel again.
		Do (Fire, "wait 0.3");
		Assert.True (Shown ("rewardedVideoPanel") && GameManager.isShop);
		Do ("key Escape");
		Assert.False (Shown ("rewardedVideoPanel") || Shown ("pausePanel"));
		Do (Fire, "wait 0.3", "click close");
		Assert.False (Shown ("rewardedVideoPanel") || GameManager.isShop);
		Do (Fire, "wait 0.3", "click watchvideo");
		Assert.False (Shown ("rewardedVideoPanel"));
		Assert.Equal ((30, 30), (PlayerPrefs.GetInt ("ak47bullets"), WeaponBehavior.selfinstance.bulletsLeft));
		// The magazine that the mission began with was empty: the new bullets come in with a reload.
		Do (Reload, Fire + " 0.3");
		Assert.Equal ("6/7", Counter);
		PlayerPrefs.SetInt ("ak47bullets", 0);
		// The restart replays the 8.5-second intro before firing again with an empty AK47.
		Do ("click pause", "click restart", "wait 8.5", Fire, "wait 0.3", "click pistol");
		Assert.True (Shown ("M1911") && !Shown ("AK47") && !Shown ("rewardedVideoPanel"));
		Assert.Equal (2, PlayerPrefs.GetInt ("weaponNum"));
	}

	[Fact]
	public void ASpentMagazineNeedsAReload ()
	{
		Mission (1);
		// The long first hold kills nothing, since the counter still reads 7/7, but it spends the
		// magazine. After that, firing does nothing until Reload.
		Do ("drag 0 -50", Fire + " 2.2", "drag 0 50", Fire + " 0.3");
		Assert.Equal ("7/7", Counter);
		Assert.True (GameManager.showreloadbtn);
		Do (Reload, Fire + " 0.3");
		Assert.False (GameManager.showreloadbtn);
		Assert.Equal ("6/7", Counter);
	}

	[Fact]
	public void SwitchHoldsTheNextGunOwned ()
	{
		PlayerPrefs.SetString ("ak47Equip", "true");
		Mission (1);
		Assert.True (Shown ("M1911"));
		Do ("click switchWeapon");
		// The MP5 stays hidden because it isn't owned, so the switch cycles only between the M1911
		// and the AK47.
		Assert.True (Shown ("AK47") && !Shown ("M1911") && !Shown ("MP5"));
		Assert.Equal (5, PlayerPrefs.GetInt ("weaponNum"));
		Do ("click switchWeapon");
		Assert.True (Shown ("M1911") && !Shown ("AK47"));
	}

	[Fact]
	public void MissilesOnMissionFour ()
	{
		PlayerPrefs.SetInt ("missile", 3);
		Mission (4);
		// The first press only swaps the launcher in. The second press fires, and after 2 s the
		// counter has dropped by three, from 22 to 19.
		Do (Missile);
		Assert.True (Shown ("missileLauncher") && !Shown ("M1911"));
		Do (Missile, "wait 2");
		Assert.Equal ("19/22", Counter);
		// The missile pref rises from 3 to 4 with one launch, and usedMissiles shows the same
		// count.
		Assert.Equal (4, PlayerPrefs.GetInt ("missile"));
		Assert.Equal ("4", Get<Text> ("usedMissiles").text);
		Do (Fire);
		Assert.True (Shown ("M1911") && !Shown ("missileLauncher"));
	}

	[Fact]
	public void AMissileAtAWarriorInReachBlasts ()
	{
		PlayerPrefs.SetInt ("missile", 3);
		Mission (5);
		// The five-second wait comes before the missiles. The counter then drops by 11, from 23 to
		// 12, with no error line printed.
		Do ("wait 5");
		Printed ();
		Do (Missile, Missile, "wait 0.5");
		Assert.DoesNotContain ("error", Printed ());
		Assert.Equal ("12/23", Counter);
	}

	[Fact]
	public void PauseResumeRestartAndMainMenu ()
	{
		Mission (1);
		Printed ();
		Do ("key Escape");
		Assert.True (Shown ("pausePanel") && AudioListener.pause);
		Assert.Contains ("[ad] Unity and Heyzap interstitial", Printed ());
		Vector3 archer = GameObject.FindGameObjectWithTag ("archer").transform.position;
		Do ("drag 100 0", "wait 1");
		// While paused, the archer stays put and a drag leaves the camera's yaw at 0.
		Assert.Equal (archer, GameObject.FindGameObjectWithTag ("archer").transform.position);
		Assert.Equal (0, Find ("MainCamera").transform.localEulerAngles.y);
		Do ("key Escape");
		Assert.False (Shown ("pausePanel") || AudioListener.pause);
		Do ("click pause", "click restart", "wait 8.5");
		Assert.Equal (("GamePlay", "7/7"), (Application.loadedLevelName, Counter));
		Do ("click pause", "click mainmenu");
		Assert.Equal ("weaponSelection", Application.loadedLevelName);
		Assert.True (Shown ("weaponPanel") && !Shown ("levelPanel"));
	}

	/// <summary>Kills the first n enemies in the order the scene holds them, archers first.</summary>
	static void Kill (int n, int skip = 0)
	{
		// With skip 1 the first archer is left alive, so exactly one enemy keeps attacking. The
		// one-second wait lets the game react to the deaths.
		foreach (GameObject e in GameObject.FindGameObjectsWithTag ("archer").Concat (GameObject.FindGameObjectsWithTag ("warrior")).Skip (skip).Take (n))
			if (e.tag == "archer")
				e.GetComponent<EnemyAI> ().death ();
			else
				e.GetComponent<warriorsAI> ().death ();
		Do ("wait 1");
	}

	[Fact]
	public void ClearUnlocksTheNextMissionAndNextGoesToTheMissionChoice ()
	{
		Mission (1);
		Printed ();
		Kill (7);
		Assert.True (Shown ("levelclearpanel") && !Shown ("gameplaypanel"));
		Assert.Equal (("true", 2), (PlayerPrefs.GetString ("Level1Clear"), PlayerPrefs.GetInt ("Mission")));
		// Clearing prints exactly one AppLovin line.
		Assert.Single (Printed ().Split ('\n'), l => l.Contains ("Unity and AppLovin"));
		Do ("click next", "wait 0.04");
		Assert.Equal ("weaponSelection", Application.loadedLevelName);
		Assert.True (Shown ("levelPanel"));
		// While the splash shows, back does nothing and a second start loads nothing more.
		Do ("click start", "click start", "key Escape", "wait 4.8");
		Assert.True (Shown ("splashpanel") && Shown ("levelPanel"));
		Do ("wait 1.3");
		Assert.Single (Printed ().Split ('\n'), l => l.Contains ("[ad] interstitial"));
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Do ("wait 8.5", "drag 75 0");
		Assert.Equal (15, Find ("MainCamera").transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void ClearingMissionFiveShowsItsOwnPanel ()
	{
		Mission (5);
		Kill (23);
		Assert.True (Shown ("level5clearpanel") && !Shown ("levelclearpanel"));
		Assert.Equal ("true", PlayerPrefs.GetString ("Level5Clear"));
	}

	[Fact]
	public void HealthAtZeroFailsTheMission ()
	{
		Mission (1);
		// With every enemy left alive, 80 seconds is enough for health to reach zero. The fail
		// panel then names mission 1.
		Do ("wait 80");
		Assert.True (Shown ("levelfailpanel") && !Shown ("levelclearpanel"));
		Assert.Equal ("1", Get<Text> ("levelnumfail_left").text);
		Assert.Contains ("[ad] Heyzap, AppLovin and AdMob interstitial", Printed ());
	}

	[Fact]
	public void ArrowsAndMeleeCostHealth ()
	{
		Mission (1);
		Kill (6, 1);
		GameManager game = Get<GameManager> ("gui");
		// The loop steps a tenth of a second at a time until the first hit lands, so the test
		// doesn't depend on when the archer shoots.
		while (game.currentHealth == 1000)
			Do ("wait 0.1");
		// One hit takes 10 of 1000 health. Both health bars scale to 990/1000 = 0.99.
		Assert.Equal (990, game.currentHealth);
		Assert.Equal (0.99f, Get<Image> ("lefthealthbar").transform.localScale.x, 3);
		Assert.Equal (0.99f, Get<Image> ("righthealthbar").transform.localScale.x, 3);
		PlayerPrefs.SetString ("Level1Clear", "true");
		// Setting Level1Clear lets level2 be picked on the way back through the menus.
		Do ("click pause", "click mainmenu", "click m1911", "click next", "click level2", "click start", "wait 8.5");
		Kill (8, 1);
		game = Get<GameManager> ("gui");
		while (game.currentHealth == 1000)
			Do ("wait 0.1");
		// In mission 2 the one enemy left alive costs 15 health per hit, giving 985.
		Assert.Equal (985, game.currentHealth);
	}
}

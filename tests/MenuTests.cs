/*
 * Drives the main menu through typed commands and checks the objects shown, component values,
 * saved PlayerPrefs and printed lines. Each test begins on the fresh game that Play builds, so
 * nothing saved in one test carries into the next. The tests cover the volume sliders, the timed
 * path into weapon selection, both Escape routes to quitting, the menu's own level and weapon
 * panels, and the messages printed for mistyped commands.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void SlidersSetAndSaveVolumes ()
	{
		// The menu's Start has run before the first click: a second click closes the slider.
		Do ("click music", "click music");
		Assert.False (Shown ("musicSlider"));
		Do ("click music");
		Assert.True (Shown ("musicSlider"));
		Do ("slider musicSlider 0.456");
		// The percent label rounds: 0.456 shows as 46, and 0.125 below shows as 12.
		Assert.Equal ("46%", Get<Text> ("musicPer").text);
		Assert.Equal (0.456f, Get<AudioSource> ("music").volume);
		// Opening the sound slider hides the music one, so only one slider is open at a time.
		Do ("click sound", "slider soundSlider 0.125");
		Assert.False (Shown ("musicSlider"));
		Assert.Equal ("12%", Get<Text> ("soundPer").text);
		Do ("click sound");
		Assert.False (Shown ("soundSlider"));
		Assert.Equal (0.125f, Get<AudioSource> ("MainMenu").volume);
		Assert.Equal (0.125f, Get<AudioSource> ("creature").volume);
		Assert.Equal ((0.456f, 0.125f), (PlayerPrefs.GetFloat ("musicVol"), PlayerPrefs.GetFloat ("soundVol")));
	}

	[Fact]
	public void PlayShowsSplashThenAdThenWeaponSelection ()
	{
		// At 4.9 s only the splash shows. By 5.1 s the ad has printed while Menu is still loaded,
		// and by 6.3 s weaponSelection has loaded.
		Do ("click play", "wait 4.9");
		Assert.True (Shown ("splashScreen"));
		Assert.False (Shown ("mainmenuPanel"));
		Assert.DoesNotContain ("interstitial", Printed ());
		Do ("wait 0.2");
		Assert.Contains ("[ad] interstitial", Printed ());
		Assert.Equal ("Menu", Application.loadedLevelName);
		Do ("wait 1.2");
		Assert.Equal ("weaponSelection", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeAsksBeforeQuitting ()
	{
		Do ("key Escape");
		Assert.True (Shown ("quitPanel"));
		Assert.False (Shown ("mainmenuPanel"));
		Assert.Contains ("[ad] AppLovin and StartApp", Printed ());
		Do ("click no");
		Assert.True (Shown ("mainmenuPanel"));
		Assert.False (Shown ("quitPanel") || Engine.quit);
		// Restarts on the same PlayerPrefs file, so the second Escape comes from a freshly started
		// menu.
		Host.Start (PlayerPrefs.path);
		Do ("key Escape", "click yes");
		Assert.Contains ("[quit]", Printed ());
	}

	[Fact]
	public void MoreGamesAndShare ()
	{
		Do ("click moregames", "click share");
		string printed = Printed ();
		Assert.Contains ("[open] https://play.google.com/store/apps/dev", printed);
		Assert.Contains ("[share] ", printed);
	}

	[Fact]
	public void OlderWeaponAndLevelPanels ()
	{
		Do ("click levels");
		Assert.True (Shown ("levelPanel"));
		// Child 0 of a level button is its lock, and clicking a locked level leaves Mission at 0.
		Assert.True (Find ("level2").transform.GetChild (0).gameObject.activeSelf);
		Do ("click level2");
		Assert.Equal (0, PlayerPrefs.GetInt ("Mission"));
		PlayerPrefs.SetString ("Level1Clear", "true");
		Do ("click level2");
		Assert.False (Find ("level2").transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("Mission"));
		Assert.Equal ("level2Obj", Find ("objective").GetComponent<Image> ().sprite.name);
		Assert.Equal (-599f, Get<RectTransform> ("objPanel").anchoredPosition.x);
		Do ("key Escape");
		Assert.True (Shown ("weaponPanel"));
		// The ak47 sprite goes from watchvideo to equipped through the clicks below alone.
		Assert.Equal ("watchvideo", Find ("ak47").transform.GetChild (0).GetComponent<Image> ().sprite.name);
		foreach (var (gun, number) in new[] { ("m1911", 2), ("sniper", 6), ("shotgun", 3), ("mp5", 4), ("ak47", 5) })
		{
			Do ("click " + gun);
			Assert.Equal (number, PlayerPrefs.GetInt ("weaponNum"));
		}
		Assert.Equal ("equipped", Find ("ak47").transform.GetChild (0).GetComponent<Image> ().sprite.name);
		Assert.False (Find ("ak47").transform.GetChild (1).gameObject.activeSelf);
		Do ("click rocket");
		// The rocket adds 3 missiles but keeps weaponNum at 5, the last gun clicked.
		Assert.Equal ((3, 5), (PlayerPrefs.GetInt ("missile"), PlayerPrefs.GetInt ("weaponNum")));
		Do ("click next", "click start");
		Assert.True (Shown ("loading_bar"));
		Do ("wait 0.1");
		Assert.Equal ("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void BackShowsTheExitAdThenQuits ()
	{
		// In EscapeAsksBeforeQuitting, Escape is pressed at once and opens the quit panel. Here
		// 0.1 s passes first, so the first Escape only shows the exit ad and the second one quits.
		Do ("wait 0.1", "key Escape");
		Assert.Contains ("[ad] StartApp exit ad", Printed ());
		Assert.False (Engine.quit);
		Do ("key Escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void MistypedCommandsSaySoAndPlayGoesOn ()
	{
		// Each bad command prints why it failed and the rest still run, so the final click opens
		// the slider.
		Do ("fly", "click nothing", "slider musicSlider x", "click music");
		string printed = Printed ();
		Assert.Contains ("unknown command: fly", printed);
		Assert.Contains ("no active button named nothing", printed);
		Assert.Contains ("cannot do: slider musicSlider x", printed);
		Assert.True (Shown ("musicSlider"));
	}
}

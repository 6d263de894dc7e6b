/*
 * Plays into missions and checks the world itself: enemy distances, animations and damage, patrol
 * routes, the creature and follower, the bridge planes, the fps label, the older intro scene and
 * short-lived effects. Mission unlocks the earlier levels and waits out the intro. A few tests
 * instead start level 1 by hand to watch motion from its first second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : Play
{
	static float ToPlayer (GameObject g) => Vector3.Distance (g.transform.position, Find ("Player").transform.position);

	[Fact]
	public void ArchersChaseShootAndIdle ()
	{
		Mission (1);
		GameObject[] archers = GameObject.FindGameObjectsWithTag ("archer");
		Assert.InRange (ToPlayer (archers[0]), 24.8f, 25);
		Assert.Equal ("attack", archers[0].GetComponent<Animation> ().playing);
		Assert.Equal ("idle", archers[7].GetComponent<Animation> ().playing);
		Assert.Equal (60, ToPlayer (archers[7]), 1);
		GameObject arrow = null;
		// Polls for the first arrow in up to 150 steps of 0.04 s, 6 s in all.
		for (int i = 0; i < 150 && arrow == null; i++)
		{
			Do ("wait 0.04");
			arrow = Find ("arrow(Clone)");
		}
		float health = Get<GameManager> ("gui").currentHealth;
		Do ("wait 2");
		// Two seconds after the arrow appears, the player has lost 70 health.
		Assert.Equal (health - 70, Get<GameManager> ("gui").currentHealth);
		archers[0].GetComponent<EnemyAI> ().death ();
		Do ("wait 0.1");
		// A second death call pays no more, so cashEarned ends at 50.
		archers[0].GetComponent<EnemyAI> ().death ();
		Do ("wait 0.2");
		Assert.Equal (50, PlayerPrefs.GetInt ("cashEarned"));
		Assert.Equal ("death", archers[0].GetComponent<Animation> ().playing);
		// The next volley is released with its sound too.
		AudioSource bow = archers[1].GetComponent<AudioSource> ();
		// Clearing lastShot means only a shot in the next 3.2 s can set it.
		bow.lastShot = null;
		Do ("wait 3.2");
		Assert.Equal ("arrowRelease", bow.lastShot?.name);
	}

	[Fact]
	public void WarriorsChaseAttackAndIdle ()
	{
		PlayerPrefs.SetString ("Level1Clear", "true");
		Mission (2);
		GameObject[] warriors = GameObject.FindGameObjectsWithTag ("warrior");
		// State reads the Animator's playerState integer for one warrior.
		int State (int i) => warriors[i].GetComponent<Animator> ().integers["playerState"];
		Assert.Equal ((4, 0), (State (0), State (9)));
		Do ("wait 5");
		Assert.Equal (2, State (0));
		Assert.InRange (ToPlayer (warriors[0]), 1.5f, 2);
		warriors[0].GetComponent<warriorsAI> ().death ();
		warriors[0].GetComponent<warriorsAI> ().death ();
		Do ("wait 0.5");
		Assert.Equal ((3, 50), (State (0), PlayerPrefs.GetInt ("cashEarned")));
	}

	[Theory]
	[InlineData ("demoCamera", "camWaypoint")]
	[InlineData ("bat", "batWaypoint")]
	[InlineData ("dragon", "dragonWaypoint")]
	public void PatrolsWalkTheirWaypointsInOrder (string walker, string tag)
	{
		Do ("click levels", "click level1", "click start", "wait 0.2");
		List<int> nearest = new List<int> ();
		// 165 steps of 0.04 s sample 6.6 s. Each entry is the index of the nearest of waypoints 0
		// to 2, stored only when it changes.
		for (int i = 0; i < 165; i++)
		{
			Do ("wait 0.04");
			Vector3 at = Find (walker).transform.position;
			int n = Enumerable.Range (0, 3).OrderBy (k => Vector3.Distance (at, Find (tag + k).transform.position)).First ();
			if (nearest.Count == 0 || nearest[^1] != n)
				nearest.Add (n);
		}
		// The sequence 0, 1, 2, 0 means the route is walked in order and wraps back to the first
		// waypoint.
		Assert.Equal (new[] { 0, 1, 2, 0 }, nearest.Take (4));
	}

	[Fact]
	public void CreatureApproachesAndFollowerFollows ()
	{
		Do ("click levels", "click level1", "click start", "wait 1");
		GameObject creature = Find ("creature");
		// After 1 s the creature stands 2.7 from the player and matches the yaw that faces it,
		// while the follower sits exactly on the player.
		Assert.Equal (2.7, ToPlayer (creature), 1);
		Assert.Equal (Quaternion.LookRotation (Find ("Player").transform.position - creature.transform.position).eulerAngles.y, creature.transform.eulerAngles.y, 0);
		Assert.Equal (Find ("Player").transform.position, Find ("follower").transform.position);
	}

	[Fact]
	public void LookingDownAtTheBridgeTogglesWalking ()
	{
		Mission (1);
		// Dragging down stops walking. Dragging up hides both planes, and the next drag down
		// starts walking again.
		Do ("drag 0 -200");
		Assert.False (walknstop.isMove);
		Assert.True (Shown ("plane1") && !Shown ("plane2"));
		// While stopped, plane2 replaces plane1 after 0.7 s. While walking the order reverses:
		// plane1 follows after 0.45 s, and both are gone 0.4 s later.
		Do ("wait 0.7");
		Assert.True (Shown ("plane2") && !Shown ("plane1") && !walknstop.isMove);
		Do ("drag 0 200");
		Assert.False (Shown ("plane1") || Shown ("plane2"));
		Do ("drag 0 -200");
		Assert.True (walknstop.isMove && Shown ("plane2"));
		Do ("wait 0.45");
		Assert.True (Shown ("plane1") && !Shown ("plane2"));
		Do ("wait 0.4");
		Assert.False (Shown ("plane1") || Shown ("plane2"));
	}

	[Fact]
	public void FpsLabelCountsTheLastSecondThroughLoads ()
	{
		Do ("wait 1.1");
		Assert.Equal (new[] { "31" }, GUI.labels);
		Do ("click play", "wait 6.5");
		Assert.Equal ("weaponSelection", Application.loadedLevelName);
		for (int i = 0; i < 18; i++)
		{
			Do ("wait 0.5");
			// Single also requires exactly one label. Through the load to weaponSelection and the
			// nine seconds after it, the label reads 30 or 31.
			Assert.InRange (int.Parse (GUI.labels.Single ()), 30, 31);
		}
	}

	[Fact]
	public void OlderIntroHandsOverAfterThreeSeconds ()
	{
		// Replaces the FadeScreen builder before loading it. The handover lands between 2.9 s and
		// 3.1 s.
		SceneManager.builders["FadeScreen"] = () =>
		{
			FadeScreen fade = Scenes.Obj ("FadeScreen", null, "Untagged", true, typeof (GUITexture)).AddComponent<FadeScreen> ();
			fade.player = Scenes.Obj ("Player", null, "Player", false);
			fade.gui = Scenes.Obj ("gui", null, "Untagged", false);
			fade.demoCam = Scenes.Obj ("demoCamera");
			fade.flamingskull = Scenes.Obj ("flamingskull");
		};
		Application.LoadLevel ("FadeScreen");
		Do ("wait 2.9");
		Assert.True (Shown ("FadeScreen") && !Shown ("gui"));
		Do ("wait 0.2");
		Assert.True (Shown ("Player") && Shown ("gui"));
		Assert.False (Shown ("demoCamera") || Shown ("flamingskull") || Shown ("FadeScreen"));
	}

	[Fact]
	public void EffectsArrowsAndMissilesCleanUp ()
	{
		PlayerPrefs.SetInt ("missile", 1);
		Mission (4);
		Do ("touch 1000 70", "touch 1000 70", "wait 2");
		GameObject blast = Find ("blast(Clone)"), arrow = Find ("arrow(Clone)");
		Assert.True (blast && arrow && !Find ("missile(Clone)"));
		Assert.True (Find ("explosion").transform.GetChild (0).gameObject.activeSelf);
		Do ("wait 2");
		Assert.False (Find ("explosion").transform.GetChild (0).gameObject.activeSelf);
		Do ("wait 8");
		// Unity's bool conversion on objects is false once they are destroyed, so after 12 s both
		// the blast and the arrow are gone.
		Assert.False (blast || arrow);
	}
}

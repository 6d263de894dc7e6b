using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Where fader puts the player for missions 1-2, 3, 4 and 5, and the way it faces.</summary>
	static readonly (Vector3 at, float yaw)[] starts =
	{
		(new Vector3 (-65.9f, 12.36f, -5.04f), 96.8194f), (new Vector3 (6.13f, 11.87f, 33), 206.9811f),
		(new Vector3 (163.1f, 12.38f, -13.8f), -392.7158f), (new Vector3 (118.01f, 16.46f, 122.54f), -484.4438f),
	};

	/// <summary>Each mission's enemies, A archer and W warrior: those that face the player, then those that
	/// stand far off and make up the enemy counter's offsets, so that it starts at 7, 9, 13, 22 and 23.</summary>
	static readonly (string near, string far)[] missions =
	{
		("AAAAAAA", "AAAAAAAA"), ("WWWWWWWWW", "WWWWWWWWW"), ("AWAWAWAWAWAWA", "A"),
		(new string ('A', 22), "AAAAAAAA"), ("AWAWAWAWAWAWAWAWAWAWAWA", ""),
	};

	/// <summary>A point dist units from a mission's start, turned by offset degrees from the way the player faces.</summary>
	static Vector3 Ahead (int mission, float offset, float dist, float height = 0)
	{
		var (at, yaw) = starts[Math.Max (0, mission - 2)];
		return at + Quaternion.Euler (0, yaw + offset, 0) * new Vector3 (0, height, dist);
	}

	static void GamePlay ()
	{
		Transform canvas = Ui ("Canvas", null).transform;
		GameObject player = Obj ("Player", null, "Player", true, typeof (CharacterController), typeof (PlayerWeapons));
		GameObject cam = Obj ("MainCamera", player.transform, "MainCamera", false, typeof (Camera), typeof (RadarSystem), typeof (rotationlimit), typeof (walknstop));
		cam.transform.localPosition = new Vector3 (0, 1, 0);
		cam.GetComponent<RadarSystem> ().enabled = false;
		walknstop look = cam.GetComponent<walknstop> ();
		look.cam = cam;
		look.myPlane = Img ("plane1", canvas, false).gameObject;
		look.myPlane2 = Img ("plane2", canvas, false).gameObject;
		GameObject hands = Obj ("weapons", player.transform, "Untagged", false);
		GameObject[] guns = new[] { "M1911", "MP5", "AK47" }.Select (n => Obj (n, hands.transform, "gun", true, typeof (WeaponBehavior))).ToArray ();
		player.GetComponent<PlayerWeapons> ().guns = guns;

		GameObject blast = Engine.Prefab (Obj ("blast", null, "Untagged", true, typeof (destroyeffect), typeof (destroyexplosion)));
		GameObject missile = Engine.Prefab (Obj ("missile", null, "Untagged", true, typeof (AudioSource), typeof (Collider), typeof (missileScript)));
		missile.GetComponent<Collider> ().radius = 0.3f;
		missile.GetComponent<missileScript> ().missilExplode = Clip ("missilExplode");
		missile.GetComponent<missileScript> ().explodEffect = blast;
		GameObject launcher = Obj ("missileLauncher", hands.transform, "Untagged", false, typeof (missileLaunch));
		launcher.GetComponent<missileLaunch> ().missileprefab = missile;
		launcher.GetComponent<missileLaunch> ().rocketpos = Obj ("rocketpos", cam.transform);
		launcher.GetComponent<missileLaunch> ().rocketpos.transform.localPosition = new Vector3 (0, 0, 1);
		Obj ("fire", Obj ("explosion").transform);

		GameObject arrow = Engine.Prefab (Obj ("arrow", null, "Untagged", true, typeof (AudioSource), typeof (Collider), typeof (arrowAttack)));
		arrow.GetComponent<Collider> ().radius = 0.3f;
		arrow.GetComponent<arrowAttack> ().playergetHit = Clip ("playergetHit");
		arrow.GetComponent<arrowAttack> ().arrowhit = Clip ("arrowhit");
		GameObject[] groups = Enumerable.Range (1, 5).Select (m => Enemies (m, player, arrow)).ToArray ();

		GameObject gui = Ui ("gui", null, false);
		GameManager g = gui.AddComponent<GameManager> ();
		(g.enemyLevel1, g.enemyLevel2, g.enemyLevel3, g.enemyLevel4, g.enemyLevel5) = (groups[0], groups[1], groups[2], groups[3], groups[4]);
		g.pistolControl = guns[0];
		g.missileControl = launcher;
		g.newenemies = Obj ("newenemies", null, "Untagged", false);
		g.enemycounter_archer = Spr ("enemycounter_archer");
		g.enemycounter_warrior = Spr ("enemycounter_warrior");
		g.enemycounter_both = Spr ("enemycounter_both");
		g.gameplaypanel = Ui ("gameplaypanel", gui.transform);
		Transform hud = g.gameplaypanel.transform;
		g.firebtn = Btn ("fire", hud, null).GetComponent<Button> ();
		Transform missiles = Ui ("missileControls", hud).transform;
		g.missilebtn = Btn ("missile", missiles, null).GetComponent<Button> ();
		g.usedMissileTex = Txt ("usedMissiles", missiles);
		g.totalMissilesTex = Txt ("totalMissiles", missiles);
		Btn ("switchWeapon", hud, g.switchWeaponftn);
		Btn ("pause", hud, g.pauseftn);
		g.leftenemycounter_Texture = Img ("leftcountericon", hud).gameObject;
		g.leftenemycounter = Txt ("leftenemycounter", hud);
		g.rightenemycounter_Texture = Img ("rightcountericon", hud).gameObject;
		g.rightenemycounter = Txt ("rightenemycounter", hud);
		g.cashTex = Txt ("cash", hud);
		g.lefthealthbarfg = Img ("lefthealthbar", hud);
		g.righthealthbarfg = Img ("righthealthbar", hud);
		g.crossair = Img ("crossair", gui.transform).gameObject;
		g.joystickobj = Ui ("joystick", gui.transform);
		g.pausePanel = Ui ("pausePanel", gui.transform, false);
		Btn ("resume", g.pausePanel.transform, g.resumeftn);
		Btn ("restart", g.pausePanel.transform, g.Restartftn);
		Btn ("mainmenu", g.pausePanel.transform, g.mainmenuftn);
		g.levelclearpanel = Ui ("levelclearpanel", gui.transform, false);
		Btn ("next", g.levelclearpanel.transform, g.loadlevelftn);
		Btn ("mainmenu", g.levelclearpanel.transform, g.mainmenuftn);
		g.level5clearpanel = Ui ("level5clearpanel", gui.transform, false);
		Btn ("mainmenu", g.level5clearpanel.transform, g.mainmenuftn);
		g.levelfailpanel = Ui ("levelfailpanel", gui.transform, false);
		g.levelnumfail_left = Txt ("levelnumfail_left", g.levelfailpanel.transform);
		g.levelnumfail_right = Txt ("levelnumfail_right", g.levelfailpanel.transform);
		Btn ("restart", g.levelfailpanel.transform, g.Restartftn);
		Btn ("mainmenu", g.levelfailpanel.transform, g.mainmenuftn);
		g.rewardedVideoPanel = Ui ("rewardedVideoPanel", gui.transform, false);
		Btn ("watchvideo", g.rewardedVideoPanel.transform, g.RewardedVideoFunx);
		Btn ("pistol", g.rewardedVideoPanel.transform, g.DefaultWeapon);
		Btn ("close", g.rewardedVideoPanel.transform, g.closeBulletsPanel);

		// The intro: the demo camera on its waypoints until fader hands over to the player and gui.
		GameObject demo = Obj ("demoCamera", null, "Untagged", true, typeof (Camera), typeof (CamMovement));
		demo.GetComponent<CamMovement> ().strTag = "camWaypoint";
		Waypoints ("camWaypoint", demo, Ahead (1, 0, 20, 8));
		fader f = Obj ("fader").AddComponent<fader> ();
		f.FadeImg = Img ("fade", canvas);
		f.FadeImg.color = Color.black;
		f.player = f.mainplayer = player;
		f.demoCam = demo;
		f.gui = gui;
		f.flamingskull = Sound ("flamingskull");
		f.musicObj = Sound ("music");
		f.campFire = Sound ("campFire");

		// The world: creatures, a follower, a bridge to look down at.
		GameObject bat = Obj ("bat", null, "Untagged", true, typeof (AIScriptBat));
		bat.GetComponent<AIScriptBat> ().strTag = "batWaypoint";
		Waypoints ("batWaypoint", bat, Ahead (1, 90, 25, 6));
		GameObject dragon = Obj ("dragon", null, "Untagged", true, typeof (AIScriptRD));
		dragon.GetComponent<AIScriptRD> ().strTag = "dragonWaypoint";
		Waypoints ("dragonWaypoint", dragon, Ahead (3, 0, 50, 15));
		Obj ("creature", null, "creatures", true, typeof (AudioSource), typeof (moveTowards)).transform.position = Ahead (1, -90, 4.5f);
		Obj ("follower", null, "Untagged", true, typeof (SmoothFollowCSharp)).GetComponent<SmoothFollowCSharp> ().target = player.transform;
		GameObject bridge = Obj ("bridge", null, "bridges", true, typeof (Collider));
		bridge.transform.position = Ahead (1, 0, 2, -1);
		bridge.GetComponent<Collider> ().radius = 1;
		Obj ("rewardedVideo").AddComponent<rewardedVideo> ();
	}

	/// <summary>Three waypoints tagged for a walker, indexed in order round a circle of 6 units, the walker
	/// at the first one facing the second.</summary>
	static void Waypoints (string tag, GameObject walker, Vector3 centre)
	{
		for (int i = 0; i < 3; i++)
		{
			GameObject point = Obj (tag + i, null, tag, true, typeof (WaypointScript));
			point.GetComponent<WaypointScript> ().index = i;
			point.transform.position = centre + Quaternion.Euler (0, i * 120, 0) * new Vector3 (0, 0, 6);
		}
		walker.transform.position = GameObject.Find (tag + "0").transform.position;
		walker.transform.LookAt (GameObject.Find (tag + "1").transform.position);
	}

	/// <summary>A mission's group, inactive until GameManager starts that mission: archers 26 and warriors 24 units
	/// from the player in a fan, every 15 degrees, the far ones 60 units off.</summary>
	static GameObject Enemies (int mission, GameObject player, GameObject arrow)
	{
		GameObject level = Obj ("enemyLevel" + mission, null, "Untagged", false);
		Transform group = Obj ("group", level.transform).transform;
		var (near, far) = missions[mission - 1];
		string kinds = near + far;
		for (int i = 0; i < kinds.Length; i++)
		{
			int k = i < near.Length ? i : i - near.Length;
			float offset = (k % 2 == 0 ? 1 : -1) * ((k + 1) / 2) * 15;
			bool archer = kinds[i] == 'A';
			GameObject e = Obj (archer ? "archer" : "warrior", group, archer ? "archer" : "warrior", true, typeof (AudioSource), typeof (NavMeshAgent), typeof (Collider));
			e.transform.position = Ahead (mission, offset, i < near.Length ? archer ? 26 : 24 : 60);
			e.transform.LookAt (Ahead (mission, 0, 0));
			e.GetComponent<Collider> ().radius = 1.2f;
			if (archer)
			{
				e.AddComponent<Animation> ();
				EnemyAI ai = e.AddComponent<EnemyAI> ();
				(ai.attackAnim, ai.idleAnim, ai.deathAnim, ai.walkAnim) = (Anim ("attack"), Anim ("idle"), Anim ("death"), Anim ("walk"));
				ai.arrowprefab = arrow;
				ai.target = player;
				ai.arrowRelease = Clip ("arrowRelease");
				Transform bow = Obj ("skeleton_archer_arrow", e.transform).transform;
				bow.localPosition = new Vector3 (0, 1, 0);
				ai.myarrorw = Obj ("arrowInHand", bow);
			}
			else
			{
				e.AddComponent<Animator> ();
				warriorsAI ai = e.AddComponent<warriorsAI> ();
				ai.attackDist = 2;
				(ai.swordhitSound, ai.playergethit) = (Clip ("swordhit"), Clip ("playergethit"));
				GameObject sword = Obj ("sword", e.transform, "Untagged", true, typeof (Collider), typeof (collisionAttack));
				sword.transform.localPosition = new Vector3 (0, 0, 1);
				sword.GetComponent<Collider> ().radius = 0.6f;
			}
		}
		return level;
	}
}

/*
 * Handles an arrow hitting the player. Each collision with a Player-tagged object outside pause,
 * fail, clear or shop state takes 10 health, recomputes the health ratio and calls playerhealth.
 * The arrow is destroyed two seconds after leaving a collision, or about ten seconds after Start
 * through the eight-second timer.
 */
using UnityEngine;

public class arrowAttack : MonoBehaviour
{
	private GameManager game_manager;

	public AudioClip playergetHit;

	public AudioClip arrowhit;

	private bool hitplayer;

	private bool playergethitBool;

	private AudioSource audio;

	private void Start()
	{
		game_manager = GameObject.Find("gui").GetComponent<GameManager>();
		hitplayer = playergethitBool = false;
		if (enabled)
		{
			Invoke("destroyArrow", 8f);
		}
		audio = gameObject.GetComponent<AudioSource>();
		audio.volume = PlayerPrefs.GetFloat("soundVol");
	}

	private void OnCollisionEnter(Collision col)
	{
		if (GameManager.isPause || GameManager.levelfail || GameManager.levelclear || GameManager.isShop)
		{
			return;
		}
		game_manager = GameObject.Find("gui").GetComponent<GameManager>();
		if (col.gameObject.tag.Equals("Player"))
		{
			// Example: 100 of 100 health becomes 90, so myHealth is 0.9.
			game_manager.currentHealth -= 10f;
			game_manager.myHealth = game_manager.currentHealth / game_manager.max_Health;
			game_manager.playerhealth();
			if (!playergethitBool)
			{
				audio.PlayOneShot(playergetHit, 0.5f);
				Invoke("setbool", 0f);
			}
		}
	}

	private void OnCollisionExit(Collision col)
	{
		destroyArrow();
	}

	private void setbool()
	{
		playergethitBool = true;
	}

	private void destroyArrow()
	{
		Invoke("soundfalse", 2f);
		Destroy(gameObject, 2f);
	}

	private void soundfalse()
	{
		hitplayer = false;
		playergethitBool = false;
	}
}

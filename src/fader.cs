/*
 * Runs a level's opening sequence. Awake restores saved sound and music volumes and places the
 * player by the saved mission number. The image then fades from its starting colour to clear while
 * a demo camera and a flaming skull play. Four seconds after the first fade frame, a coroutine
 * fades the image back toward black. Two seconds after that, the image and skull are hidden, the
 * player's first two children and the gui are enabled, and the demo camera is switched off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class fader : MonoBehaviour {

	public Image FadeImg;
	public float fadeSpeed = 1.5f;
	public bool sceneStarting = true;
	public GameObject player;
	public GameObject demoCam;
	public GameObject gui;
	public GameObject flamingskull;
	public GameObject musicObj;
	public GameObject campFire;
	public GameObject mainplayer;
	AudioSource audioMusic;
	AudioSource skullAudio;
	GameObject[] creatures;
	int levelno;
	AdsManager manager;


	void Awake()
	{
		AudioListener.pause = false;
		creatures = GameObject.FindGameObjectsWithTag ("creatures");
		for (int i = 0; i < creatures.Length; i++) {
			creatures [i].GetComponent<AudioSource> ().Play ();
			creatures [i].GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("soundVol");
		}
		audioMusic = musicObj.GetComponent<AudioSource> ();
		audioMusic.Play ();
		audioMusic.volume = PlayerPrefs.GetFloat ("musicVol");
		campFire.GetComponent<AudioSource> ().Play ();
		campFire.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("soundVol");
		skullAudio = flamingskull.GetComponent<AudioSource> ();
		skullAudio.volume = PlayerPrefs.GetFloat ("soundVol");
		// Mission values of 2 or less share the first spawn point, and values above 5 leave
		// mainplayer where the scene placed it.
		levelno = PlayerPrefs.GetInt ("Mission");
		if (levelno <= 2) {
			mainplayer.transform.position = new Vector3 (-65.9f, 12.36f, -5.04f);
			mainplayer.transform.eulerAngles = new Vector3 (0, 96.8194f, 0);
		} else if (levelno == 3) {
			mainplayer.transform.position = new Vector3 (6.13f, 11.87f, 33);
			mainplayer.transform.eulerAngles = new Vector3 (0, 206.9811f, 0);
		} else if (levelno == 4) {
			mainplayer.transform.position = new Vector3 (163.1f, 12.38f, -13.8f);
			mainplayer.transform.eulerAngles = new Vector3 (0, -392.7158f, 0);
		} else if (levelno == 5) {
			mainplayer.transform.position = new Vector3 (118.01f, 16.46f, 122.54f);
			mainplayer.transform.eulerAngles = new Vector3 (0, -484.4438f, 0);
		}
	}

	void Start () {
		FadeImg.enabled = true;
		// The skull sound starts 0.7 s after Start, while the fade to clear is already running.
		Invoke ("startSound", 0.7f);
		AdsManager.Instance.HideBanner ();
	}

	void startSound()
	{
		skullAudio.Play ();
	}

	void Update () {
		if (sceneStarting) {
			StartScene ();	
		}
	}

	/// <summary>
	/// Color.Lerp clamps its factor to 0..1, so with fadeSpeed 1.5 and a 0.02 s frame each call
	/// closes 3% of the remaining gap; alpha shrinks geometrically and never reaches 0 exactly,
	/// which is why StartScene snaps it once it drops to 0.05.
	/// </summary>
	void FadeToClear()
	{
		// Lerp the colour of the image between itself and transparent.
		FadeImg.color = Color.Lerp(FadeImg.color, Color.clear, fadeSpeed * Time.deltaTime);
	}

	void FadeToBlack()
	{
		// Lerp the colour of the image between itself and black.
		FadeImg.color = Color.Lerp(FadeImg.color, Color.black, fadeSpeed * Time.deltaTime);
		// Each call schedules its own fadetoclearftn two seconds later.
		Invoke ("fadetoclearftn", 2f);
	}

	void StartScene()
	{
		// Fade the texture to clear.
		FadeToClear();

		// If the texture is almost clear...
		if(FadeImg.color.a <= 0.05f)
		{
			// ... set the colour to clear and disable the Image.
			FadeImg.color = Color.clear;
			FadeImg.enabled = false;

			// The scene is no longer starting.
			sceneStarting = false;
		}
		// The IsInvoking guard keeps a single pending fadeblackftn, queued on the first StartScene
		// frame, so the fade to black begins four seconds after the scene starts, whether or not
		// the clear fade has finished.
		if (!IsInvoking ("fadeblackftn"))
			Invoke ("fadeblackftn", 4);
	}

	void fadeblackftn()
	{
		StartCoroutine ("FadeToBlackftn");	
	}

	void fadetoclearftn()
	{
		FadeImg.enabled = false;
		flamingskull.SetActive (false);
		Invoke ("startGame", 0.0f);
	}

	void startGame()
	{
		// The player object must have at least two children for these calls.
		player.transform.GetChild (0).gameObject.SetActive (true);
		player.transform.GetChild (1).gameObject.SetActive (true);
		demoCam.SetActive (false);
		gui.SetActive (true);
	}

	public IEnumerator FadeToBlackftn()
	{
		FadeImg.enabled = true;
		// Runs one FadeToBlack step per frame and ends once alpha reaches 0.95; the image then
		// stays nearly black until fadetoclearftn disables it.
		while (true) {
			
			FadeToBlack ();

			// If the screen is almost black...
			if (FadeImg.color.a >= 0.95f) {
				
				break;
		
			}
			yield return null;
		}	
	}
}

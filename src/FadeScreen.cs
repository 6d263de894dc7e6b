/*
 * Shows an intro fade, then three seconds after Start switches from the demo camera to gameplay:
 * it enables the player and gui, disables demoCam and flamingskull, and deactivates itself.
 */
using UnityEngine;

public class FadeScreen : MonoBehaviour 
{
	bool startToFade;
	public GameObject player;
	public GameObject demoCam;
	public GameObject gui;
	public GameObject flamingskull;
	
	public float fadeSpeed = 1.5f;
	void Awake () 
	{
		startToFade = true;
	}

	void Start () 
	{
		Invoke("startfading",3);
	}

	void startfading()
	{
		startToFade = true;

		GetComponent<GUITexture>().enabled = true;
		player.SetActive(true);
		demoCam.SetActive(false);
		gui.SetActive(true);
		flamingskull.SetActive(false);
		gameObject.SetActive(false);
	}

	void FadeToBlack()
	{
		GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.black, fadeSpeed * Time.deltaTime);
	}
	void Update () 
	{
		if(startToFade)
		{
			StartScene();
		}
	}
	void StartScene()
	{
			FadeToBlack();
			// Once alpha climbs to 0.85 the texture turns clear, whose alpha of 0 then ends the
			// fade.
			if(GetComponent<GUITexture>().color.a >= 0.85f)
				GetComponent<GUITexture>().color = Color.clear;
			if(GetComponent<GUITexture>().color.a <= 0.5f)
			{
				startToFade = false;
			}
	}
}

using UnityEngine;

/// <summary>
/// Loads a StartApp ad at start and routes the back key through the SDK.
/// </summary>
public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () {

		StartApp.StartAppWrapper.loadAd ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{
			// Quits only when the SDK did not consume the back press.
			if(!StartApp.StartAppWrapper.onBackPressed(this.gameObject.name))
				exit();
		}
	}

	void exit()
	{
		Application.Quit ();
	}
}

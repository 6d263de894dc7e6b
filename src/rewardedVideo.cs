/*
 * Passes rewarded ads through PlayerPrefs. rewardedVideoFtn remembers the requested item and shows
 * an ad. Update polls the GetReward flag each frame and clears it before granting the item, as a
 * weapon in the weaponSelection scene or as bullets elsewhere.
 */
using UnityEngine;

public class rewardedVideo : MonoBehaviour {

	string currentObjectName;
	public static rewardedVideo selfinstance;

	void Start () {
		selfinstance = this;
	}
	
	void Update () {

		// GetString returns an empty string for a missing key, so nothing is granted until the
		// flag is written as true.
		if (PlayerPrefs.GetString ("GetReward").Equals("true"))
		{
			PlayerPrefs.SetString ("GetReward","false");
			PlayerPrefs.Save ();
			print ("after watch video  "+currentObjectName);
			if (Application.loadedLevelName == "weaponSelection") {
				weaponselectScript.weaponInstance.awardWeapon (currentObjectName);
			}
			else{
				GameManager.selfinstance.awardBullets(currentObjectName);
			}
		}
	}

	public void rewardedVideoFtn(string objectName)
	{
		currentObjectName = objectName;
		PlayerPrefs.SetString ("UnityAdThruPause","false");
		PlayerPrefs.Save ();
		print ("rewardedVideo Clicked   "+currentObjectName);
		AdsManager.Instance.ShowUnityRewardAndAppLovinReward ();
	}
}

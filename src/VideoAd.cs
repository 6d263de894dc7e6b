/*
 * Keeps one persistent object for rewarded Heyzap video ads. The first instance survives scene
 * loads, and later copies destroy themselves in Start. Its display listener saves GetReward as
 * "true" when a view completes, and fetches another ad after every result. The onModule callbacks
 * only set the public state flags.
 */
using System;
using Heyzap;
using UnityEngine;

public class VideoAd : MonoBehaviour
{
	public bool videoRequested;

	public bool cached;

	public bool loaded;

	public bool watched;

	public bool show = true;

	public bool watching;

	public bool failed;

	public static VideoAd instance;

	private static HZIncentivizedAd.AdDisplayListener cd;

	private void Start()
	{
		// The instance check comes first, so a duplicate is destroyed before it fetches or
		// replaces the listener.
		if (instance != null)
		{
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		HZIncentivizedAd.Fetch();
		HZIncentivizedAd.AdDisplayListener displayListener = delegate(string adState, string adTag)
		{
			if (adState.Equals("incentivized_result_complete"))
			{
				PlayerPrefs.SetString("GetReward", "true");
				PlayerPrefs.Save();
			}
			else if (adState.Equals("incentivized_result_incomplete"))
			{
			}
			HZIncentivizedAd.Fetch();
		};
		HZIncentivizedAd.SetDisplayListener(displayListener);
	}

	public void PlayHZMediationVideoAd()
	{
		HZIncentivizedAd.Show();
	}

	public void ShowVideo()
	{
		if (cached && show)
		{
		}
	}

	private void onModuleClosed(string obj)
	{
		watched = true;
	}

	private void onModuleCached(string obj)
	{
		cached = true;
		if (videoRequested && show)
		{
			watching = true;
		}
	}

	private void onModuleFailed(string placement, string error, bool cached)
	{
		if (cached)
		{
			return;
		}
	}

	private void onModuleLoaded(string obj)
	{
		loaded = true;
	}

	private void onMediaFinished(bool viewCompleted)
	{
		if (viewCompleted)
		{
			return;
		}
	}
}

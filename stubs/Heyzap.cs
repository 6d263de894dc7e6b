// Stand-in for the Heyzap SDK's rewarded (incentivized) video: a fetched ad "plays" as one printed line and
// tells the listener that it was watched to the end; without a fetched ad nothing plays.
using UnityEngine;

namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener (string state, string tag);

		static AdDisplayListener listener;
		static bool fetched;

		public static void Fetch () => fetched = true;
		public static void SetDisplayListener (AdDisplayListener displayListener) => listener = displayListener;

		public static void Show ()
		{
			if (!fetched)
				return;
			fetched = false;
			MonoBehaviour.print ("[ad] rewarded video played");
			listener?.Invoke ("incentivized_result_complete", "default");
		}
	}
}

// Stand-in for the StartApp SDK's back-key exit ad: loadAd loads one ad, and a back press shows it
// (one printed line) and is taken; with no ad loaded the press is left to the game.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		static bool loaded;

		public static void loadAd () => loaded = true;

		public static bool onBackPressed (string gameObjectName)
		{
			if (!loaded)
				return false;
			loaded = false;
			MonoBehaviour.print ("[ad] StartApp exit ad");
			return true;
		}
	}
}

// Stand-in for the Chartboost ad plug-in (an ad service): it prints the interstitials it is asked
// to cache or show.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
		public static readonly CBLocation GameOver = new CBLocation("Game Over");

		private readonly string _name;

		private CBLocation(string name)
		{
			_name = name;
		}

		public override string ToString()
		{
			return _name;
		}
	}

	public enum CBImpressionError
	{
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location)
		{
			Debug.Log("[Chartboost] cache interstitial at " + location);
		}

		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("[Chartboost] show interstitial at " + location);
		}
	}
}

// Stand-in for the Chartboost ad service (ChartboostSDK): there is no ad network, so there is nothing to
// cache or show, and a rewarded video runs to its end at once.
using System;

namespace ChartboostSDK {
	public class CBLocation {
		public static CBLocation Default = new CBLocation();
	}

	public static class Chartboost {
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static void cacheInterstitial(CBLocation location) { }
		public static void showInterstitial(CBLocation location) { }
		internal static void completeRewardedVideo(CBLocation location) { didCompleteRewardedVideo?.Invoke(location, 1); }
	}

	public static class CBExternal {
		public static void init() { }
		public static void cacheRewardedVideo(CBLocation location) { }
		public static void showRewardedVideo(CBLocation location) { Chartboost.completeRewardedVideo(location); }
	}
}

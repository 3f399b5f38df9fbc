// Stand-in for the Heyzap ad SDK: only the members that src/ calls. No network, no ad is shown,
// nothing is paid or charged; a shown ad prints a line.
using System;
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		internal static bool started;

		public static void Start(string publisherId, int options)
		{
			started = true;
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);
		static AdDisplayListener listener;

		public static bool IsAvailable()
		{
			return HeyzapAds.started;
		}

		// The video completes on a later frame, told to the listener set by then
		public static void Show()
		{
			Console.WriteLine("ad: rewarded video");
			Engine.nextFrame.Add(() => listener?.Invoke("incentivized_result_complete", ""));
		}

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}
	}

	public static class HZInterstitialAd
	{
		public static bool IsAvailable()
		{
			return HeyzapAds.started;
		}

		public static void Show()
		{
			Console.WriteLine("ad: interstitial");
		}
	}
}

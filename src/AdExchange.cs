using Heyzap;
using System;
using UnityEngine;

//Quảng cáo banner và quảng cáo xen kẽ, trên GameObject "AdExchange" cạnh CustomBanners
public class AdExchange : MonoBehaviour
{
	private void Start()
	{
		ShowBanner();
	}

	// Shows the banner that fits the screen, by UIController's dp rule
	public void ShowBanner()
	{
		HideBanner();
		if (Data.GetRemoveAds() == 1)
		{
			return;
		}
		CustomBanners banners = GetComponent<CustomBanners>();
		float currentHeight = Screen.height / (Screen.dpi / 160);
		if (currentHeight > 720)
		{
			banners.ads90.SetActive(true);
		}
		else if (currentHeight > 400)
		{
			banners.ads50.SetActive(true);
		}
		else
		{
			banners.ads32.SetActive(true);
		}
	}

	public void HideBanner()
	{
		CustomBanners banners = GetComponent<CustomBanners>();
		banners.ads32.SetActive(false);
		banners.ads50.SetActive(false);
		banners.ads90.SetActive(false);
	}

	// At most one interstitial each timeAdsSkippable seconds
	public void ShowInterstitial()
	{
		if (Data.GetRemoveAds() == 1 || !HZInterstitialAd.IsAvailable())
		{
			return;
		}
		if (Data.GetTimeAdsSkippable() != "" && DateTime.Parse(Data.GetTimeAdsSkippable()).AddSeconds(Data.timeAdsSkippable).CompareTo(DateTime.UtcNow) > 0)
		{
			return;
		}
		HZInterstitialAd.Show();
		Data.SetTimeAdsSkippable(DateTime.UtcNow.ToString());
		Data.SetCountAds(0);
	}
}

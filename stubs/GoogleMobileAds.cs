// Stand-in for the Google Mobile Ads plug-in's types that src/GoogleMobileAds/Common names;
// nothing calls their members, so they have none.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}
}

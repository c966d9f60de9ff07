/*
 * Builds a banner AdView for a given context and starts loading an ad into it. When the init flag
 * is false it first initializes MobileAds with the app id and reads the last network location,
 * which is attached to the ad request whenever one was found.
 */
using Android.Content;
using Android.Gms.Ads;
using Android.Locations;
using Android.Views;
using Java.Lang;

namespace TumblrLight.Common
{
	public static class AdMobHelper
	{
		static bool init = false;
		static Location loc = null;
		static string adUnitId = "YOUR_AD_UNIT_ID";
		static string adAppId =  "YOUR_ADMOB_APP_ID";

		public static AdView GetNewAdView(Context context)
		{
			if(!init)
			{
				MobileAds.Initialize(context, adAppId);


				try
				{
					// Any exception here is swallowed, which leaves loc null, so the request below
					// is built without a location.
					loc = ((LocationManager)context.GetSystemService(Context.LocationService)).GetLastKnownLocation(LocationManager.NetworkProvider);
				}
				catch
				{

				}

			}

			var ad = new AdView(context);
			ad.AdSize = AdSize.Banner;
			ad.AdUnitId = adUnitId;

			var builder = new AdRequest.Builder();
			if(loc != null)
			{
				builder.SetLocation(loc);
			}

			ad.Visibility = ViewStates.Visible;
			ad.LoadAd(builder.Build());

			return ad;
		}


	}
}

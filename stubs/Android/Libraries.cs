// Stand-in for the Android libraries that the app binds: Google Mobile Ads (Android.Gms.Ads), Android
// Support v4 (SwipeRefreshLayout), Refractored FloatingActionButton (Refractored.Fab, with the Resource
// fields that the app's Resource.UpdateIdValues assigns) and delight-im AdvancedWebView.
using System;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.Gms.Ads
{
	public static class MobileAds
	{
		/// <summary>
		/// Does nothing here; the real call starts the Mobile Ads SDK.
		/// </summary>
		public static void Initialize(Context context, string applicationCode) { }
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			/// <summary>
			/// Ignores the location, which the real builder attaches to the ad request.
			/// </summary>
			public Builder SetLocation(Locations.Location location) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	/// <summary>Loads into a plain placeholder; no network.</summary>
	public class AdView : FrameLayout
	{
		public AdView(Context context) : base(context) { }
		public AdSize AdSize { get; set; }
		public string AdUnitId { get; set; }
		public bool Loaded { get; private set; }
		public void LoadAd(AdRequest request) => Loaded = true;
	}
}

namespace Android.Support.V4.Widget
{
	/// <summary>Pull to refresh: Refresh fires and Refreshing shows the spinner.</summary>
	public class SwipeRefreshLayout : ViewGroup
	{
		public SwipeRefreshLayout(Context context) : base(context) { }
		public bool Refreshing { get; set; }
		public event EventHandler Refresh;

		public void PullToRefresh()
		{
			Refreshing = true;
			Refresh?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace Refractored.Fab
{
	public class FloatingActionButton : ImageView
	{
		public FloatingActionButton(Context context) : base(context) { Visibility = ViewStates.Gone; }
		public void Show(bool animate) => Visibility = ViewStates.Visible;
	}

	public partial class Resource
	{
		public class Attribute
		{
			public static int fab_colorDisabled, fab_colorNormal, fab_colorPressed, fab_colorRipple, fab_shadow, fab_size;
			public static int layoutManager, reverseLayout, spanCount, stackFromEnd;
		}

		public class Color
		{
			public static int fab_material_blue_500;
		}

		public class Dimension
		{
			public static int fab_elevation_lollipop, fab_scroll_threshold, fab_shadow_size, fab_size_mini, fab_size_normal;
			public static int item_touch_helper_max_drag_scroll_per_frame, item_touch_helper_swipe_escape_max_velocity, item_touch_helper_swipe_escape_velocity;
		}

		public class Drawable
		{
			public static int fab_shadow, fab_shadow_mini;
		}

		public class Id
		{
			public static int item_touch_helper_previous_elevation, mini, normal;
		}

		public class Styleable
		{
			public static int[] FloatingActionButton, RecyclerView;
			public static int FloatingActionButton_fab_colorDisabled, FloatingActionButton_fab_colorNormal, FloatingActionButton_fab_colorPressed;
			public static int FloatingActionButton_fab_colorRipple, FloatingActionButton_fab_shadow, FloatingActionButton_fab_size;
			public static int RecyclerView_android_descendantFocusability, RecyclerView_android_orientation, RecyclerView_layoutManager;
			public static int RecyclerView_reverseLayout, RecyclerView_spanCount, RecyclerView_stackFromEnd;
		}
	}
}

namespace IM.Delight.Android.Webview
{
	public class AdvancedWebView : WebView
	{
		public AdvancedWebView(Context context) : base(context) { }
	}
}

using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace TumblrLight.Activities.MakePostActivities
{
	/// <summary>
	/// Make a post: a Text, a Photo and a Video tab, each with its own activity.
	/// </summary>
	[Activity(Label = "Make a post")]
	public class MakePostsTabsActivity : TabActivity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.MakePostsTabs);

			CreateTab(typeof(MakeTextPostActivity), "text", "Text", Resource.Drawable.Icon);
			CreateTab(typeof(MakeImagePostActivity), "photo", "Photo", Resource.Drawable.Icon);
			CreateTab(typeof(MakeVideoPostActivity), "video", "Video", Resource.Drawable.Icon);
		}

		// Made the way MainActivity.CreateTab makes the main tabs.
		private void CreateTab(Type activityType, string tag, string label, int drawableId)
		{
			var intent = new Intent(this, activityType);
			intent.AddFlags(ActivityFlags.NewTask);
			var spec = TabHost.NewTabSpec(tag);
			var drawableIcon = Resources.GetDrawable(drawableId);
			spec.SetIndicator(label, drawableIcon);
			spec.SetContent(intent);
			TabHost.AddTab(spec);
		}
	}
}

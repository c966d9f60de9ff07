/*
 * Builds the app's tabbed main screen and the bridge that page JavaScript uses to call back into
 * the app. On creation, MainActivity loads a stylesheet and a script from assets into static
 * fields on TumblrHelper, restores the dashboard filters from the "TumblrLight" shared preferences
 * into Settings.settings, adds five tabs, and loads an ad banner. NativeInvoker is meant to be
 * registered with a WebView. Each exported method turns a script call into an activity launch, a
 * dialog, a TumblrHelper call or a C# event. Those events (next posts, save image, follow change)
 * let the hosting activity react.
 */
using Android.App;
using Android.OS;
using Android.Content;
using Android.Widget;
using Android.Content.PM;
using System.IO;
using Java.Interop;
using Android.Webkit;
using Android.Media;
using Android.Runtime;
using System.Collections.Generic;
using TumblrLight.Common;
using System;
using System.Net.Http;
using System.Drawing;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Database;
using Android.Preferences;
using Android.Gms.Ads;
using Java.Util;
using Android.Graphics.Drawables.Shapes;

namespace TumblrLight
{
	/// <summary>
	/// The tab host comes from TabActivity, and SingleTask keeps a single instance of this screen
	/// in its task.
	/// </summary>
	[Activity(Label = "Tumblr Light", LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
	public class MainActivity : TabActivity
	{
		/// <summary>
		/// This is the ad app id that MobileAds.Initialize receives in OnCreate.
		/// </summary>
		string id = "ca-app-pub-0000000000000000~0000000000";

		/// <summary>
		/// Set to true at the end of this instance's first pass through OnCreate, and checked by
		/// both setup blocks there.
		/// </summary>
		bool init;
        float lastX;
		/// <summary>
		/// The order matters: the layout must be set before the tabs and the AdView exist, and
		/// settings are read before any tab activity starts. The primary blog name is re-read from
		/// preferences on every call, and it becomes an empty string if it was never saved.
		/// </summary>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			if(!init)
            {
				SetContentView(Resource.Layout.Main);

				InitSettings();

				// The assets are read only while the static field is empty, so later activities
				// reuse the text. Each "SCREEN_WIDTH" becomes the pixel width, so on a
				// 1080-pixel-wide display the stylesheet gets "1080px". The screen size is stored
				// only in this same pass.
				if (string.IsNullOrEmpty(TumblrHelper.css))
				{
					using (StreamReader sr = new StreamReader(this.Assets.Open("tumblrLight.css")))
					{
						TumblrHelper.css = sr.ReadToEnd();
						TumblrHelper.css = TumblrHelper.css.Replace("SCREEN_WIDTH", string.Format("{0}px", this.Resources.DisplayMetrics.WidthPixels));

						TumblrHelper.screenWidth = this.Resources.DisplayMetrics.WidthPixels;
						TumblrHelper.screenHeight = this.Resources.DisplayMetrics.HeightPixels;
					}
				}
				// The script is cached like the stylesheet, with no substitution.
				if (string.IsNullOrEmpty(TumblrHelper.script))
				{
					using (StreamReader sr = new StreamReader(this.Assets.Open("tumblrLight.js")))
					{
						TumblrHelper.script = sr.ReadToEnd();
					}
				}

				this.ActionBar.Hide();
				this.Window.AddFlags(WindowManagerFlags.Fullscreen);
				// Tabs appear in the order they are added here, and each tag names its tab within
				// the TabHost.
				CreateTab(typeof(DashboardActivity), "dashboard", "Dashboard", Resource.Drawable.Icon);
				CreateTab(typeof(Activities.LikesActivity), "likes", "Likes", Resource.Drawable.Icon);
				CreateTab(typeof(Activities.FollowingActivity), "following", "Following", Resource.Drawable.Icon);
				CreateTab(typeof(SearchActivity), "search", "Search", Resource.Drawable.Icon);
				CreateTab(typeof(SettingsActivity), "settings", "Settings", Resource.Drawable.Icon);
			}

			// The ad SDK is initialized once per instance, after the setup above; init is set here.
			if(!init)
            {
				MobileAds.Initialize(ApplicationContext, id);
				init = true;
			}
			// The Main layout must contain an adView, or ad is null here. A new default request is
			// built on each OnCreate.
			AdView ad = FindViewById<AdView>(Resource.Id.adView);
			AdRequest adRequest = new AdRequest.Builder().Build();
			ad.LoadAd(adRequest);

			using (var pref = Application.GetSharedPreferences("TumblrLight", FileCreationMode.Private))
			{
				TumblrHelper.PrimaryBlogName = pref.GetString("primaryBlogName", string.Empty);
			}
		}
		// inicializa valores de settings
		void InitSettings()
        {
			
			// The values are written into the shared Settings.settings object, so code that reads
			// it later sees the stored preferences. Every key defaults to false when it is absent.
			Settings s = Settings.settings;
			var pref = Application.GetSharedPreferences("TumblrLight", FileCreationMode.Private);
			s.DasboardSettings.ShowAll = pref.GetBoolean("switchAll", false);
			if (s.DasboardSettings.ShowAll) // si Show All = true en settings, Show <type> = false
			{
				// si se quiere mostrar todo, no importan los demás settings.
				s.DasboardSettings.ShowAudio = false;
				s.DasboardSettings.ShowPictures = false;
				s.DasboardSettings.ShowQuote = false;
				s.DasboardSettings.ShowText = false;
				s.DasboardSettings.ShowVideo = false;

			}
			else
			{
				// si if (s.DasboardSettings.ShowAll = false) {... entra acá...}, se leen las otras settings de pref
				s.DasboardSettings.ShowAudio = pref.GetBoolean("switchShowAudio", false);
				s.DasboardSettings.ShowPictures = pref.GetBoolean("switchShowPictures", false);
				s.DasboardSettings.ShowQuote = pref.GetBoolean("switchShowQuote", false);
				s.DasboardSettings.ShowText = pref.GetBoolean("switchShowText", false);
				s.DasboardSettings.ShowVideo = pref.GetBoolean("switchShowVideo", false);
			}
			// After the ShowAll branch this test is always false. It only matters when every
			// per-type switch is off, for example on a first run with no saved keys: ShowAll is
			// then turned on and written back with a synchronous Commit, so the next read finds
			// switchAll already true.
			if (!s.DasboardSettings.ShowAll && !s.DasboardSettings.ShowAudio && !s.DasboardSettings.ShowVideo &&
				 !s.DasboardSettings.ShowPictures && !s.DasboardSettings.ShowQuote && !s.DasboardSettings.ShowText)
			{
				// si todas las opciones de settings están desactivadas, activo ShowAll
				s.DasboardSettings.ShowAll = true;
				using (var edit = pref.Edit())
				{
					edit.PutBoolean("switchAll", true);
					edit.Commit();
				}
			}
		}

        /// <summary>
        /// Each tab hosts its own activity, started from an intent with the NewTask flag. Every tab
        /// shows a text label with the drawable given as its icon.
        /// </summary>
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
    /// <summary>
    /// Methods marked with both Export and JavascriptInterface can be called from page script under
    /// their exported names. Their arguments arrive as Java strings and are turned into .NET
    /// strings with ToString. The context is used for every activity start, dialog and toast.
    /// </summary>
    class NativeInvoker : Java.Lang.Object
    {
        Context _context;
        public NativeInvoker(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Opens DisplayVideoActivity and passes the video address in the "url" extra.
        /// </summary>
        [Export("showVideo")]
        [JavascriptInterface]
        public void ShowVideo(Java.Lang.String url)
        {           
            Intent intent = new Intent(_context, typeof(TumblrLight.Activities.DisplayVideoActivity));
            intent.PutExtra("url", url.ToString());
            _context.StartActivity(intent);

        }

        public delegate void OnSaveCurrentImageEventHandler(object source, EventArgs e);
        /// <summary>
        /// Raised by SaveCurrentImage. The subscriber does the actual saving.
        /// </summary>
        public event OnSaveCurrentImageEventHandler OnSaveCurrentImage;

        public delegate void OnBlogFollowEventHandler(object source, BlogFollowEventArgs e);
        public event OnBlogFollowEventHandler OnBlogFollow;

        public delegate void OnPostLikeEventHandler(object source, PostLikeEventArgs e);

        public delegate void OnRequestNextPostsEventHandler(object source, EventArgs e);
        /// <summary>
        /// Raised by RequestNextPosts so the host can fetch and append more posts.
        /// </summary>
        public event OnRequestNextPostsEventHandler OnRequestNextPosts;

        [Export("requestNextPosts")]
        [JavascriptInterface]
        public void RequestNextPosts()
        {
            OnRequestNextPosts(this, new EventArgs());
        }

        /// <summary>
        /// Only a confirmation dialog is built here. TumblrHelper.DeletePost runs only when Yes is
        /// tapped, with postId parsed as a long at that moment. The catch reports errors from
        /// building or showing the dialog.
        /// </summary>
        [Export("deletePost")]
        [JavascriptInterface]
        public void DeletePost(Java.Lang.String blogName, Java.Lang.String postId)
        {
            try
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(_context);
                builder.SetTitle("Delete post?");
                builder.SetCancelable(true);
                builder.SetNegativeButton("No", (object sender, DialogClickEventArgs e) =>
                {

                });
                builder.SetPositiveButton("Yes", (object sender, DialogClickEventArgs e) =>
                {
                    TumblrHelper.DeletePost(blogName.ToString(), long.Parse(postId.ToString()));
					Toast.MakeText(_context, "Deleting post", ToastLength.Short).Show();
					
				});
                Android.App.Dialog dialog = builder.Create();
                dialog.Show();

            }
            catch (Exception ex)
            {
                Toast.MakeText(_context, ex.Message, ToastLength.Short).Show();
            }

        }

        /// <summary>
        /// Opens ReblogActivity with the blog name, post id and reblog key as extras.
        /// </summary>
        [Export("reblogPost")]
        [JavascriptInterface]
        public void ReblogPost(Java.Lang.String blogName, Java.Lang.String postId, Java.Lang.String reblogKey, Java.Lang.String comment)
        {
            Intent intent = new Intent(_context, typeof(TumblrLight.Activities.ReblogActivity));
            intent.PutExtra("blogName", blogName.ToString());
            intent.PutExtra("postId", postId.ToString());
            intent.PutExtra("reblogKey", reblogKey.ToString());
            _context.StartActivity(intent);

        }

        /// <summary>
        /// Shares the post URL as plain text through the system chooser titled "Share".
        /// </summary>
        [Export("sharePost")]
        [JavascriptInterface]
        public void SharePost(Java.Lang.String postUrl)
        {
            Android.Content.Intent sendIntent = new Android.Content.Intent();
            sendIntent.SetAction(Android.Content.Intent.ActionSend);
            sendIntent.SetType("text/plain");
            sendIntent.PutExtra(Android.Content.Intent.ExtraText, postUrl.ToString());
            _context.StartActivity(Android.Content.Intent.CreateChooser(sendIntent, "Share"));
            
        }

        /// <summary>
        /// The liked string is checked only for "heart_on.png": a value such as "img/heart_on.png"
        /// calls Like, and any other value calls Unlike. The id must parse as a long.
        /// </summary>
        [Export("likePost")]
        [JavascriptInterface]
        public void LikePost(Java.Lang.String id, Java.Lang.String reblogKey, Java.Lang.String liked)
        {
            if (liked.Contains("heart_on.png"))
            {
                TumblrHelper.Like(long.Parse(id.ToString()), reblogKey.ToString());
            }
            else
            {
                TumblrHelper.Unlike(long.Parse(id.ToString()), reblogKey.ToString());
            }
        }

        /// <summary>
        /// Both this method and BlogInfo open SearchActivity. The extra key, "tag" here and
        /// "blogName" there, tells it which search to run.
        /// </summary>
        [Export("searchTag")]
        [JavascriptInterface]
        public void SearchTag(Java.Lang.String tag)
        {
            Intent intent = new Intent(_context, typeof(SearchActivity));
            intent.PutExtra("tag", tag.ToString());
            _context.StartActivity(intent);
        }

        [Export("blogInfo")]
        [JavascriptInterface]
        public void BlogInfo(Java.Lang.String blogName)
        {
            Intent intent = new Intent(_context, typeof(SearchActivity));
            intent.PutExtra("blogName", blogName.ToString());
            _context.StartActivity(intent);
        }
        /// <summary>
        /// Notes are shown only for posts whose id, parsed as a long, is already a key in
        /// TumblrHelper.dicPostNotes. For any other post nothing happens.
        /// </summary>
        [Export("showPostNotes")]
        [JavascriptInterface]
        public void showPostNotes(Java.Lang.String postid)
        {
            if(TumblrHelper.dicPostNotes.ContainsKey(long.Parse(postid.ToString())))
            {
                try
                {
                    AlertDialog.Builder builder = new AlertDialog.Builder(_context);
                    builder.SetMessage(TumblrHelper.dicPostNotes[long.Parse(postid.ToString())]);
                    builder.SetTitle("Notes");
                    builder.SetPositiveButton("OK", (object sender, DialogClickEventArgs e) =>
                    {

                    });
                    builder.SetCancelable(true);
                    Android.App.Dialog dialog = builder.Create();
                    dialog.Show();

                }
                catch (Exception ex)
                {
                    Toast.MakeText(_context, ex.Message, ToastLength.Short).Show();
                }
            }

        }
        /// <summary>
        /// Opens BlogFeedActivity with the blog's name.
        /// </summary>
        [Export("loadBlogPosts")]
        [JavascriptInterface]
        public void LoadBlogPosts(Java.Lang.String blogName)
        {
            Intent intent = new Intent(_context, typeof(Activities.BlogFeedActivity));
            intent.PutExtra("blogName", blogName.ToString());
            _context.StartActivity(intent);
        }

        /// <summary>
        /// Reuses LikesActivity with a "blogName" extra to show the likes of that blog.
        /// </summary>
        [Export("loadBlogLikes")]
        [JavascriptInterface]
        public void LoadBlogLikes(Java.Lang.String blogName)
        {
            Intent intent = new Intent(_context, typeof(Activities.LikesActivity));
            intent.PutExtra("blogName", blogName.ToString());
            _context.StartActivity(intent);
        }

        [Export("followBlog")]
        [JavascriptInterface]
        public void FollowBlog(Java.Lang.String blogUrl)
        {
            TumblrHelper.FollowBlog(blogUrl.ToString());

            string blog = blogUrl.ToString().Replace("http://", string.Empty).Replace("https://", string.Empty).Replace(".tumblr.com", string.Empty).Replace("/", string.Empty);
            if (!TumblrHelper.dicFollwedBlogs.ContainsKey(blog))
            {
                TumblrHelper.dicFollwedBlogs.Add(blog, true);
            }
            Toast.MakeText(_context, string.Format("Followed \"{0}\"", blogUrl.ToString()), ToastLength.Short).Show();
            if (OnBlogFollow != null)
                OnBlogFollow(this, new BlogFollowEventArgs() { Followed = true });
        }

        /// <summary>
        /// The key is removed only if it is present, so unfollowing a blog that is not cached
        /// leaves the dictionary unchanged. Subscribers are told with Followed set to false.
        /// </summary>
        [Export("unfollowBlog")]
        [JavascriptInterface]
        public void UnfollowBlog(Java.Lang.String blogUrl)
        {
            TumblrHelper.UnfollowBlog(blogUrl.ToString());
            // Same reduction as in FollowBlog; both must stay identical or a follow and its
            // unfollow will use different keys.
            string blog = blogUrl.ToString().Replace("http://", string.Empty).Replace("https://", string.Empty).Replace(".tumblr.com", string.Empty).Replace("/", string.Empty);
            if (TumblrHelper.dicFollwedBlogs.ContainsKey(blog))
            {
                TumblrHelper.dicFollwedBlogs.Remove(blog);
            }
            Toast.MakeText(_context, string.Format("Unfollowed \"{0}\"", blogUrl.ToString()), ToastLength.Short).Show();
            if (OnBlogFollow != null)
                OnBlogFollow(this, new BlogFollowEventArgs() { Followed = false });
        }

        /// <summary>
        /// Opens ShowImageFullscreenActivity with the image source and the owning blog's name.
        /// </summary>
        [Export("showImageFullscreen")]
        [JavascriptInterface]
        public void ShowImageFullscreen(Java.Lang.String blogName, Java.Lang.String imgsrc)
        {
            Intent intent = new Intent(_context, typeof(Activities.ShowImageFullscreenActivity));
            intent.PutExtra("imgsrc", imgsrc.ToString());
            intent.PutExtra("blogName", blogName.ToString());
            _context.StartActivity(intent);
        }

        [Export("saveCurrentImage")]
        [JavascriptInterface]
        public void SaveCurrentImage()
        {
            // Raises OnSaveCurrentImage with empty arguments, and the host decides what to save.
            OnSaveCurrentImage(this, new EventArgs());
        }
    }

    /// <summary>
    /// Carries whether a post is liked and its id, kept as a string.
    /// </summary>
    public class PostLikeEventArgs : EventArgs
    {
        public bool LikePost
        {
            get;
            set;
        }
        public string PostId
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Followed is true after FollowBlog and false after UnfollowBlog.
    /// </summary>
    public class BlogFollowEventArgs : EventArgs
    {
        public bool Followed
        {
            get;
            set;
        }
    }
}

/*
 * Searches posts by tag or shows a blog by name, rendering the result as HTML in a web view.
 * OnCreate wires the views once, fills the search box from the tag or blogName intent extra, picks
 * the matching radio button, and loads an ad only when one of those extras was given. HideKeyboard
 * then waits 250 ms, hides the keyboard and, if the box holds text, clicks Search. BtnSearch_Click
 * resets currentIndex and calls MakePostsTagSearchHtml or MakePostsBlogSearchHtml according to the
 * radio choice, and a blog follow raised from the page redraws the blog view.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using System;
using System.Linq;
using Xamarin.Android;

using Android.Webkit;
using System.Net.Http;
using Android.Graphics;
using DontPanic.TumblrSharp.Client;
using DontPanic.TumblrSharp.OAuth;
using IM.Delight.Android.Webview;
using TumblrLight.Common;

namespace TumblrLight
{
    [Activity(Label = "Search")]
	public class SearchActivity : Activity
	{
		// fields
		private int count = 20;

		private string lastUrl = string.Empty;

		// widgets
		private AdvancedWebView webview;
        private Button btnSearch;
        private EditText txtSearch;
        private RadioButton radTag;
		private RadioButton radBlog;
		private bool inited = false; // is an activity class bugfix

		// state
		private bool updating = false;
		/// <summary>
		/// currentIndex is reset to 0 on every Search click.
		/// </summary>
		private int currentIndex = 0, height, width;
		private float xdpi, ydpi;
		/// <summary>
		/// Last tag result, rendered again by MakePostsTagSearchHtml when remakeCurrent is true.
		/// </summary>
		private BasePost[] posts;
		/// <summary>
		/// Last fetched blog, rendered again by MakePostsBlogSearchHtml when remakeCurrent is true.
		/// </summary>
		private BlogInfo blogInfo;
		private NativeInvoker invoker;
		
		private string tag;

		// methods
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
            // Hiding the action bar and going fullscreen is best effort: any exception is ignored
            // and setup continues.
            try
            {
				this.ActionBar.Hide();
				this.Window.AddFlags(WindowManagerFlags.Fullscreen);
            }
            catch { }
			if (!inited)
			{
				SetContentView(Resource.Layout.searchlayout);

				// setting up
				radTag = FindViewById<RadioButton>(Resource.Id.radioTag);
                radBlog = FindViewById<RadioButton>(Resource.Id.radioBlog);
                txtSearch = FindViewById<EditText>(Resource.Id.txtSearch);
                btnSearch = FindViewById<Button>(Resource.Id.btnSearch);
                webview = FindViewById<AdvancedWebView>(Resource.Id.webviewSearch);

                invoker = new NativeInvoker(this);
                invoker.OnBlogFollow += Invoker_OnBlogFollow;
                TumblrHelper.ApplyCommonSettingsToWebView(ref webview, invoker, null);


                // events
                btnSearch.Click += BtnSearch_Click;

				inited = true;
			}

			// The tag extra wins. The blogName extra is used only when no tag text came in, and
			// only then is the Blog radio checked; an intent carrying both extras searches the
			// tag.
			txtSearch.Text = Intent.GetStringExtra("tag") ?? string.Empty;
            radTag.Checked = true;

            if(string.IsNullOrWhiteSpace(txtSearch.Text))
            {
				txtSearch.Text = Intent.GetStringExtra("blogName") ?? string.Empty;
                if (!string.IsNullOrWhiteSpace(txtSearch.Text))
                {
					radBlog.Checked = true;
                }
            }

            // The ad is requested only when the activity was opened with a tag or a blog name.
            if(!string.IsNullOrWhiteSpace(Intent.GetStringExtra("blogName")) || !string.IsNullOrWhiteSpace(Intent.GetStringExtra("tag")))
            {
				var ad = FindViewById<Android.Gms.Ads.AdView>(Resource.Id.searchAdView);
				var r = new Android.Gms.Ads.AdRequest.Builder().Build();
				ad.LoadAd(r);
            }

            // making first page
            HideKeyboard(true);
		}

        private void Invoker_OnBlogFollow(object source, BlogFollowEventArgs e)
        {
            // Requests the blog named in the search box again and redraws it.
            MakePostsBlogSearchHtml(txtSearch.Text, false);
        }

        private void HideKeyboard(bool execSearchAfter = false)
        {
			// Declared before it is assigned so the callback can dispose its own timer.
			System.Threading.Timer oneShotTimer = null;
			// Fires once after 250 ms (the period is Infinite) on a thread-pool thread, so the
			// keyboard work is posted back with RunOnUiThread.
			oneShotTimer = new System.Threading.Timer((e) =>
			{
				RunOnUiThread(() =>
				{
					var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
					// With no focused view nothing happens, and the follow-up search is skipped as
					// well.
					if (CurrentFocus != null)
					{
						inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, 0);
                        if(execSearchAfter && !string.IsNullOrWhiteSpace(txtSearch.Text))
                        {
                    		// Clicking the button reuses BtnSearch_Click, which reads the radio
                    		// choice and resets paging.
                    		btnSearch.PerformClick();
                        }
					}
				});
				// Disposed inside its own callback after the UI work has been posted.
				oneShotTimer.Dispose();
			}, null, 250, System.Threading.Timeout.Infinite);

		}

		// On user clicks the [Search] button: make a search query
		private void BtnSearch_Click(object sender, EventArgs e)
		{
            // Both search methods are async void, so they return at their first await. The finally
            // therefore re-enables the button at that point, and errors raised after it are caught
            // inside those methods, not by this catch.
            try
            {
                currentIndex = 0;
                HideKeyboard(false);
                btnSearch.Enabled = false;
                if (radTag.Checked)
                {
                    MakePostsTagSearchHtml(txtSearch.Text, false);
                }
                else
                {
                    MakePostsBlogSearchHtml(txtSearch.Text, false);
                }
            }
            catch(Exception ex)
            {
				Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
            }
			finally
			{
				btnSearch.Enabled = true;
			}
			return;
        }

        // On user makes vertical WebView scroll and reaches the bottom: [Show next posts] event handler
        private void Webview_ScrollChange(object sender, float ScrollX, float ScrollY)
		{
			float pageHeight = webview.ContentHeight * webview.ScaleY;//real page height
			float webViewWidth = webview.ContentHeight * webview.ScaleX * Resources.DisplayMetrics.Density - webview.Height;//screen width
			float webViewHeight = pageHeight * Resources.DisplayMetrics.Density - webview.Width;//screen height
			float vertScroll = Math.Min((ScrollY / (webViewHeight - Resources.DisplayMetrics.Density)), 1.0f) * 100.0f;//vertical scroll percent
			float horzScroll = Math.Min((ScrollX / (webViewWidth - Resources.DisplayMetrics.Density)), 1.0f) * 100.0f;//hotizontal scroll

			// Past 98 percent on either axis, the search the radio buttons select runs again,
			// unless updating shows a load already in progress.
			if (horzScroll > 98 || vertScroll > 98)
			{
				if (!updating)
				{
					updating = true;
                    if (radTag.Checked)
                    {
                        MakePostsTagSearchHtml(txtSearch.Text, false);
                    }
                    else
                    {
                        MakePostsBlogSearchHtml(txtSearch.Text, false);
                    }
				}
			}
		}

        private async void MakePostsTagSearchHtml(string tagtext, bool remakeCurrent = false)
        {
            try
            {
                webview.LoadDataWithBaseURL(
                        "file:///android_asset/",
                        TumblrHelper.loadingWheelHtml,
                        "text/html",
                        "UTF-8",
                        null);
                // updating is set after the wheel is shown and is cleared only when rendering
                // succeeds.
                updating = true;

                if (!remakeCurrent)
                {
                    // With remakeCurrent the stored posts are rendered again without a request.
                    posts = await TumblrHelper.GetTaggedPosts(tagtext);
                }
                string mainHtml = TumblrHelper.GetHtmlTable(this, posts);
                // Load the HTML string into WebView
                webview.LoadDataWithBaseURL(
                        "file:///android_asset/",
                        mainHtml,
                        "text/html",
                        "UTF-8",
                        null);
                if (!remakeCurrent)
                {
                    currentIndex += count;
                }

                updating = false;
            }
            catch(Exception e)
            {
                // On failure the web view keeps whatever was loaded last, which is the loading
                // wheel if the first load already ran.
                Toast.MakeText(this, e.Message, ToastLength.Short).Show();
            }
            return;
        }

        private async void MakePostsBlogSearchHtml(string blogName, bool remakeCurrent = false)
        {
            try
            {
                webview.LoadDataWithBaseURL(
                        "file:///android_asset/",
                        TumblrHelper.loadingWheelHtml,
                        "text/html",
                        "UTF-8",
                        null);
                updating = true;
                if (!remakeCurrent)
                {
                    // blogName is the search-box text exactly as typed.
                    blogInfo = await TumblrHelper.GetBlogInfo(blogName);
                }

                // The blog page is built asynchronously from blogInfo, whereas the tag view is
                // rendered synchronously from posts.
                string mainHtml = await TumblrHelper.GetHtmlTableAsync(this, blogInfo);

                // Load the HTML string into WebView
                webview.LoadDataWithBaseURL(
                        "file:///android_asset/",
                        mainHtml,
                        "text/html",
                        "UTF-8",
                        null);
                if (!remakeCurrent)
                {
                    currentIndex += count;
                }

                updating = false;
            }
            catch (Exception e)
            {
                Toast.MakeText(this, e.Message, ToastLength.Short).Show();
            }
            return;
        }
    }
}

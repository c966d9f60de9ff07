/*
 * Shows the dashboard as one HTML page in a web view, fetching posts a page of count at a time and
 * rendering them as a table followed by a Show next posts button. OnCreate connects three sources
 * of reloads: a NativeInvoker whose next-posts request calls MakePostsHtml again, a web client
 * whose page-start event restores the last page, and a swipe refresh that restarts from index
 * zero. MakePostsHtml owns the paging state (posts, currentIndex, lastHtml) and sets updating
 * while a load runs. GetPostsByTypeAsync turns the display settings into a single post type for
 * the query.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TumblrLight.Common;
using Xamarin.Android;
using Android.Webkit;
using System.Net.Http;
using Android.Graphics;
using DontPanic.TumblrSharp;
using DontPanic.TumblrSharp.Client;
using DontPanic.TumblrSharp.OAuth;
using IM.Delight.Android.Webview;
using Java.Interop;

namespace TumblrLight
{
	[Activity(Label = "Dashboard")]
	public class DashboardActivity : Activity
	{
		// fields
		private int count = 10;

		private string lastUrl = string.Empty;

		// widgets
		private AdvancedWebView webview;
		private Android.Support.V4.Widget.SwipeRefreshLayout slayout;
		/// <summary>
		/// Set once the views and handlers are wired, so OnCreate does not wire them a second time
		/// on this instance.
		/// </summary>
		private bool inited = false; // is an activity class bugfix

		// state
		private bool updating = false;
		/// <summary>
		/// Offset of the next page passed to the dashboard query: it starts at 0, grows by count
		/// after each new page is rendered and is reset to 0 by a refresh.
		/// </summary>
		private int currentIndex = 0;
		private int height, width;
		private float xdpi, ydpi;
		/// <summary>
		/// The last fetched page, kept so MakePostsHtml can rebuild the table from it when
		/// remakeCurrent is true.
		/// </summary>
		private BasePost[] posts;

        // Passing strings from JS to C#.
        private NativeInvoker invoker;

		/// <summary>
		/// Markup of the last rendered page, loaded again by Webclient_OnPageStartedEvent after a
		/// blog link is opened.
		/// </summary>
		private string lastHtml;

		// methods
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			if (!inited)
			{
                this.SetContentView(Resource.Layout.dashboardlayout);
                Window.SetFlags(WindowManagerFlags.HardwareAccelerated, WindowManagerFlags.HardwareAccelerated);

                // setting up
                height = Resources.DisplayMetrics.HeightPixels;
				width = Resources.DisplayMetrics.WidthPixels;
				xdpi = Resources.DisplayMetrics.Xdpi;
				ydpi = Resources.DisplayMetrics.Ydpi;

                webview = FindViewById<AdvancedWebView>(Resource.Id.webviewDashboard);

                invoker = new NativeInvoker(this);
                // A click on the Show next posts button inside the page reaches this event through
                // the JavaScript bridge.
                invoker.OnRequestNextPosts += Invoker_OnRequestNextPosts;


                TumblrHelper.ApplyCommonSettingsToWebView(ref webview, invoker, null);

                var wc = new Common.MyWebClient();
                // Page starts are routed to Webclient_OnPageStartedEvent, which watches for
                // navigations to blog URLs.
                wc.OnPageStartedEvent += Webclient_OnPageStartedEvent;
                webview.SetWebViewClient(wc);

                inited = true;

                slayout = FindViewById<Android.Support.V4.Widget.SwipeRefreshLayout>(Resource.Id.swipe_container1);
				slayout.Refresh += Slayout_RefreshAsync;

                var fab = FindViewById<Refractored.Fab.FloatingActionButton>(Resource.Id.fab);
                fab.Click += Fab_Click;
                fab.Show(true);

                // making first page
                MakePostsHtml();

			}
		}

        // Load blogInfo from webview.
        private void Webclient_OnPageStartedEvent(object source, Common.MyWebClient.LoadingEventArgs e)
        {
            // Only URLs that match the blog pattern are handled; any other URL is ignored here.
            if (Regex.IsMatch(e.Url, TumblrHelper.tumblrBlogUrlRegex))
            {
                // <s> temporary crutch
                Group blogName = Regex.Matches(e.Url, TumblrHelper.tumblrBlogUrlRegex)[0].Groups[1];
                invoker.BlogInfo(new Java.Lang.String(blogName.Value));
                // Loading lastHtml replaces the page that started loading, so the web view shows
                // the last dashboard page again; the load is posted to the UI thread.
                RunOnUiThread(() => {
                    webview.LoadDataWithBaseURL(
                        "file:///android_asset/",
                        lastHtml,
                        "text/html",
                        "UTF-8",
                        null);
                });

                // </s>
            }
        }

        private void Fab_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(Activities.MakePostActivities.MakePostsTabsActivity));
            StartActivity(intent);
        }

        // On user clicks on webview: [Show next posts] event handler 
        private void Invoker_OnRequestNextPosts(object source, EventArgs e)
        {
            MakePostsHtml();
        }

		// On user swipes the WebView horizontally and reaches the edge: [Update posts] event handler
		private async void Slayout_RefreshAsync(object sender, EventArgs e)
		{
            // showLoadingWheel is false here, so the old page stays visible under the refresh
            // indicator until the new first page is rendered, and the indicator is cleared only
            // after that.
            currentIndex = 0;
            await MakePostsHtml(false, false);
            slayout.Refreshing = false;
        }

		// On user makes vertical WebView scroll and reaches the bottom: [Show next posts] event handler
		private void Webview_ScrollChange(object sender, float ScrollX, float ScrollY)
		{
			float pageHeight = webview.ContentHeight * webview.ScaleY;//real page height
			float webViewWidth = webview.ContentHeight * webview.ScaleX * Resources.DisplayMetrics.Density - webview.Height;//screen width
			float webViewHeight = pageHeight * Resources.DisplayMetrics.Density - webview.Width;//screen height
			float vertScroll = Math.Min((ScrollY / (webViewHeight - Resources.DisplayMetrics.Density)), 1.0f) * 100.0f;//vertical scroll percent
			float horzScroll = Math.Min((ScrollX / (webViewWidth - Resources.DisplayMetrics.Density)), 1.0f) * 100.0f;//hotizontal scroll

			// Math.Min caps each ratio at 100 percent; a load starts once either one passes 98 and
			// no load is running.
			if (horzScroll > 98 || vertScroll > 98)
			{
				if (!updating)
				{
					updating = true;
					MakePostsHtml();
				}
			}
		}

        // primary function responsible for html page creation
        // all posts are encapsulated into one single table
        private async Task MakePostsHtml(bool remakeCurrent = false, bool showLoadingWheel = true)
        {
            DasboardSettings dashboardSettings = Settings.settings.DasboardSettings;
            // The wheel replaces the current page while the request runs.
            if (showLoadingWheel)
            {
                webview.LoadDataWithBaseURL(
                        "file:///android_asset/",
                        TumblrHelper.loadingWheelHtml,
                        "text/html",
                        "UTF-8",
                        null);
            }
            updating = true;
            try
            {
                // With remakeCurrent the stored posts array is rendered again without a request,
                // and currentIndex is left unchanged.
                if (!remakeCurrent)
                {
                    if (dashboardSettings.ShowAll)
                    {
                        // If the request with notes info throws, it is retried once without notes; an
                        // exception from the retry is shown below.
                        try
                        {
                            posts = await TumblrHelper.GetDashboardPosts(0, currentIndex, count, PostType.All, true, true);
                        }
                        catch
                        {
                            posts = await TumblrHelper.GetDashboardPosts(0, currentIndex, count, PostType.All, true, false);
                        }
                    }
                    else
                    {
                        try
                        {
                            posts = await GetPostsByTypeAsync(0, currentIndex, count, true, true);
                        }
                        catch
                        {
                            posts = await GetPostsByTypeAsync(0, currentIndex, count, true, false);
                        }
                    }
                }
                string mainHtml = TumblrHelper.GetHtmlTable(this, posts);
                // Appended after the posts table; its onclick calls into C# through NativeInvoker,
                // which raises OnRequestNextPosts and so loads the next page.
                mainHtml += "<tr><td><input type='button' style='width: 100%; text-align: center; font-size: 20pt' value='Show next posts' onclick=\"NativeInvoker.requestNextPosts();\" /></tr></td>";


                // save a copy for reblog
                lastHtml = mainHtml;


                // Load the HTML string into WebView
                webview.LoadDataWithBaseURL(
                        "file:///android_asset/",
                        mainHtml,
                        "text/html",
                        "UTF-8",
                        null);
                if (!remakeCurrent)
                {
                    // Advanced only after the page is loaded, so a failed request repeats the same
                    // offset next time. Example with count 10: successive loads use offsets 0, 10,
                    // 20.
                    currentIndex += count;
                }
            }
            catch (Exception ex)
            {
                // A failed request keeps the page that is shown and says why.
                Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
            }

            // Cleared after both success and failure, because the catch above handles every
            // exception.
            updating = false;
        }

        // picks one post type for the dashboard query from the display settings
        private async Task<BasePost[]> GetPostsByTypeAsync(int sinceId, int currentIndex, int count, bool includeReblogInfo, bool includeNotesInfo)
        {
            DasboardSettings dashboardSettings = Settings.settings.DasboardSettings;
            // Stays null when no type switch is on, and that case returns an empty page without
            // making a request.
            PostType? type = null;

            // Only the first matching branch applies and only one type is ever queried. Example:
            // Video and Text with Quote and Pictures queries Photo, while Video and Text without
            // both of those queries Video.
            if (dashboardSettings.ShowVideo && dashboardSettings.ShowText)
            {
                type = dashboardSettings.ShowQuote && dashboardSettings.ShowPictures ? PostType.Photo : PostType.Video;
            }
            else if (dashboardSettings.ShowVideo)
            {
                // With Text off, Video and Pictures query Photo; Video without Pictures queries
                // Video, for example Video with Audio.
                type = dashboardSettings.ShowPictures ? PostType.Photo : PostType.Video;
            }
            else if (dashboardSettings.ShowQuote && dashboardSettings.ShowPictures && dashboardSettings.ShowAudio)
            {
                // Quote, Pictures and Audio all on, with Video off, queries Photo.
                type = PostType.Photo;
            }
            else if (dashboardSettings.ShowText)
            {
                // From here the first enabled flag in the order Text, Quote, Pictures, Audio
                // decides. Example: Quote and Audio on queries Quote.
                type = PostType.Text;
            }
            else if (dashboardSettings.ShowQuote)
            {
                type = PostType.Quote;
            }
            else if (dashboardSettings.ShowPictures)
            {
                type = PostType.Photo;
            }
            else if (dashboardSettings.ShowAudio)
            {
                type = PostType.Audio;
            }

            if (type == null)
            {
                // An empty array renders a table with no posts, and MakePostsHtml still advances
                // currentIndex.
                return new BasePost[0];
            }

            return await TumblrHelper.GetDashboardPosts(sinceId, currentIndex, count, type.Value, includeReblogInfo, includeNotesInfo);
        }

    }
}

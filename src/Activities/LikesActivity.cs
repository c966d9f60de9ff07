using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using DontPanic.TumblrSharp;
using DontPanic.TumblrSharp.Client;
using IM.Delight.Android.Webview;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TumblrLight.Common;
using static TumblrLight.Common.MyWebClient;

namespace TumblrLight.Activities
{
    /// <summary>
    /// Shows liked posts in a web view: the current user's likes when the "blogName" extra is
    /// blank, otherwise that blog's likes.
    /// </summary>
    [Activity(Label = "Likes")]
    public class LikesActivity : Activity
    {
        private string blogName;
        private int count = 10;
        private NativeInvoker invoker;
        private AdvancedWebView webview;
        private SwipeRefreshLayout slayout;

        private BasePost[] posts;
        private int currentIndex;
        private bool inited;
        private bool updating;
        private int height;
        private int width;
        private float xdpi;
        private float ydpi;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // One-time view setup. A new activity instance always starts with this false, so the
            // guard only matters if OnCreate runs again on the same instance.
            if (!inited)
            {
                SetContentView(Resource.Layout.likesLayout);

                height = Resources.DisplayMetrics.HeightPixels;
                width = Resources.DisplayMetrics.WidthPixels;
                xdpi = Resources.DisplayMetrics.Xdpi;
                ydpi = Resources.DisplayMetrics.Ydpi;

                webview = FindViewById<AdvancedWebView>(Resource.Id.webview);

                invoker = new NativeInvoker(this);
                // The name "NativeInvoker" must match the JS object used by the generated HTML,
                // e.g. the next-posts button's NativeInvoker.requestNextPosts().
                webview.AddJavascriptInterface(invoker, "NativeInvoker");

                invoker.OnRequestNextPosts += Invoker_OnRequestNextPosts;

                // The field is passed by reference, so the helper may replace the webview
                // instance; use the field after this call, not an earlier copy.
                TumblrHelper.ApplyCommonSettingsToWebView(ref webview, invoker);

                MyWebClient client = new MyWebClient();
                client.OnPageStartedEvent += Webclient_OnPageStartedEvent;
                webview.SetWebViewClient(client);

                inited = true;

                slayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeLayout);
                slayout.Refresh += Slayout_RefreshAsync;
            }

            // Get intent extras
            blogName = Intent.GetStringExtra("blogName") ?? string.Empty;

            // If blogName is null, default to current user's likes
            if (string.IsNullOrWhiteSpace(blogName))
            {
                // Not awaited: OnCreate returns at once while the posts load in the background.
                MakeMyLikesHtml();
            }
            else
            {
                MakeBlogLikesHtml();
            }
        }

        private void Webclient_OnPageStartedEvent(object source, MyWebClient.LoadingEventArgs e)
        {
            // If a blog url navigated to, show blog's info instead (avatar & title)
            if (Regex.IsMatch(e.Url, TumblrHelper.tumblrBlogUrlRegex))
            {
                // Groups[0] is the whole match, so the full matched blog URL is passed on, not a
                // captured part of it.
                Group match = Regex.Matches(e.Url, TumblrHelper.tumblrBlogUrlRegex)[0].Groups[0];
                invoker.BlogInfo(new Java.Lang.String(match.Value));
            }
        }

        /// <summary>
        /// Fired when the webview is scrolled and its offset has reached the end.
        /// Currently only fires on vertical scroll; uses heuristic (scrollY / realheight) to check.
        /// NOTE: As physical pixels is different from density-independent pixels, need many conversions here.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ScrollX"></param>
        /// <param name="ScrollY"></param>
        private void Webview_ScrollChange(object sender, float ScrollX, float ScrollY)
        {
            /* 
            Physical height of the webview is not the same as "scrollY".
            Actual height might be larger than height reported by the device,
            and that is taken into account at scrollY heuristic. 
            */

            // Overall webview height (DP, Density-independent Pixel)
            float webviewheightDp = (webview.ContentHeight * webview.ScaleY);
            float webviewwidthDp = (webview.ContentHeight * webview.ScaleX * Resources.DisplayMetrics.Density) - webview.Height;
            float webviewheightPx = (webviewheightDp * Resources.DisplayMetrics.Density) - webview.Width;

            // If user scrolled to the end, load more posts
            float yPos = Math.Min(ScrollY / (webviewheightPx - Resources.DisplayMetrics.Density), 1) * 100;
            float xPos = Math.Min(ScrollX / (webviewwidthDp - Resources.DisplayMetrics.Density), 1) * 100;

            // Load the next page once either axis is past 98 percent.
            if (xPos > 98 || yPos > 98)
            {
                // Only one load may run at a time; the load methods reset this flag when they
                // finish.
                if (!updating)
                {
                    updating = true;
                    MakeMyLikesHtml();
                }
            }
        }

        /// <summary>
        /// Occurs when next page is requested from webview.
        /// It fetches the next posts asynchronously and shows them in the webview.
        /// </summary>
        /// <param name="source"></param>
        private void Invoker_OnRequestNextPosts(object source, EventArgs e)
        {
            // If blogName is null, default to current user's likes
            if (string.IsNullOrWhiteSpace(blogName))
            {
                MakeMyLikesHtml();
            }
            else
            {
                MakeBlogLikesHtml();
            }
        }

        /// <summary>
        /// A refresh starts over from the first page. The swipe spinner is the loading indicator,
        /// so no loading wheel is shown.
        /// </summary>
        private async void Slayout_RefreshAsync(object sender, EventArgs e)
        {
            // Reset index
            currentIndex = 0;

            // If blogName is null, default to current user's likes
            if (string.IsNullOrWhiteSpace(blogName))
            {
                await MakeMyLikesHtml(false, false);
            }
            else
            {
                await MakeBlogLikesHtml(false, false);
            }

            // Stop the spinner once the new page has been rendered or the error has been shown.
            slayout.Refreshing = false;
        }

        /// <summary>
        /// Gets a portion of user's LIKED posts and converts them as HTML,
        /// then changes the webview's content to it.
        /// </summary>
        private async Task MakeMyLikesHtml(bool remakeCurrent = false, bool showLoadingWheel = true)
        {
            // Show loading wheel
            if (showLoadingWheel)
            {
                // The loading wheel replaces the current posts until the new HTML is loaded.
                webview.LoadDataWithBaseURL("file:///android_asset/", TumblrHelper.loadingWheelHtml, "text/html", "UTF-8", null);
            }

            // Set before the await so scroll events during the fetch don't start a second load.
            updating = true;
            try
            {
                // remakeCurrent re-renders the posts already held without fetching or advancing the
                // offset.
                if (!remakeCurrent)
                {
                    posts = (await TumblrHelper.GetLikes(currentIndex, count)).Result;
                }

                // Use posts as HTML content
                string html = TumblrHelper.GetHtmlTable(this, posts);

                // Attach "Show next button" at the bottom
                html += "<tr><td><input type='button' style='width: 100%; text-align: center; font-size: 20pt' value='Show next posts' " +
                        "onclick=\"NativeInvoker.requestNextPosts();\" /></tr></td>";

                // Need to set base URL too, otherwise relative path (i.e. ../css/style.css) won't work
                webview.LoadDataWithBaseURL("file:///android_asset/", html, "text/html", "UTF-8", null);

                // Update index
                if (!remakeCurrent)
                {
                    // Advance the paging offset only after a fetch, so a re-render keeps the same
                    // page.
                    currentIndex += count;
                }
            }
            catch (Exception ex)
            {
                // A failed request keeps the page that is shown and says why.
                Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
            }

            updating = false;
        }

        /// <summary>
        /// Gets a portion of the specified blog's liked posts and converts them as HTML,
        /// then changes the webview's content to it.
        /// </summary>
        /// <param name="remakeCurrent"></param>
        /// <param name="showLoadingWheel"></param>
        /// <returns></returns>
        private async Task MakeBlogLikesHtml(bool remakeCurrent = false, bool showLoadingWheel = true)
        {
            // Show loading wheel
            if (showLoadingWheel)
            {
                webview.LoadDataWithBaseURL("file:///android_asset/", TumblrHelper.loadingWheelHtml, "text/html", "UTF-8", null);
            }

            updating = true;
            try
            {
                if (!remakeCurrent)
                {
                    posts = (await TumblrHelper.GetBlogLikes(blogName, currentIndex, count)).Result;
                }

                // Use posts as HTML content
                string html = TumblrHelper.GetHtmlTable(this, posts);

                // Attach "Show next button" at the bottom
                html += "<tr><td><input type='button' style='width: 100%; text-align: center; font-size: 20pt' value='Show next posts' " +
                        "onclick=\"NativeInvoker.requestNextPosts();\" /></tr></td>";

                // Need to set base URL too, otherwise relative path (i.e. ../css/style.css) won't work
                webview.LoadDataWithBaseURL("file:///android_asset/", html, "text/html", "UTF-8", null);

                // Update index
                if (!remakeCurrent)
                {
                    currentIndex += count;
                }
            }
            catch (Exception ex)
            {
                // A failed request keeps the page that is shown and says why.
                Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
            }

            updating = false;
        }

    }
}

/*
 * Lists the blogs the user follows in a web view, twenty per page. OnCreate wires up the
 * JavaScript bridge's next-page request and pull-to-refresh. GetFollowingAsync then fetches the
 * page at currentIndex and builds a full HTML document with one row per blog and, when the page
 * came back full, a "Show next" button. It then moves the index forward. Tapping a blog's name
 * calls the bridge's blogInfo with that name, and the updating flag marks a load in progress.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;using DontPanic.TumblrSharp.Client;
using IM.Delight.Android.Webview;
using TumblrLight.Common;
namespace TumblrLight.Activities
{
    [Activity(Label = "Following")]
    public class FollowingActivity : Activity
    {
        private string lastUrl = string.Empty;

        AdvancedWebView webview;
        SwipeRefreshLayout slayout;
        bool inited = false;
        bool updating;
        /// <summary>
        /// Offset of the next request; it grows by 20 after each successful page, so the third
        /// request starts at 40.
        /// </summary>
        int currentIndex = 0;
        int count = 20;

        int height;
        int width;
        float xdpi;
        float ydpi;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // inited starts false for each new instance, so this setup runs once per activity.
            if (!inited)
            {
                SetContentView(Resource.Layout.Following);

                height = Resources.DisplayMetrics.HeightPixels;
                width = Resources.DisplayMetrics.WidthPixels;
                xdpi = Resources.DisplayMetrics.Xdpi;
                ydpi = Resources.DisplayMetrics.Ydpi;

                webview = FindViewById<AdvancedWebView>(Resource.Id.webview);
                var invoker = new NativeInvoker(this);
                invoker.OnRequestNextPosts += Invoker_OnRequestNextPosts;

                TumblrHelper.ApplyCommonSettingsToWebView(ref webview, invoker);

                inited = true;

                slayout = FindViewById<SwipeRefreshLayout>(Resource.Id.slayout);
                slayout.Refresh += Slayout_RefreshAsync;
                GetFollowingAsync();
            }

        }

        /// <summary>
        /// Restarts at offset 0 without the wheel and clears the spinner after the load, even on
        /// failure, because errors are caught inside.
        /// </summary>
        private async void Slayout_RefreshAsync(object sender, EventArgs e)
        {
            currentIndex = 0;
            await GetFollowingAsync(false);
            slayout.Refreshing = false;
        }

        /// <summary>
        /// Not awaited; the new page replaces the shown content rather than adding to it.
        /// </summary>
        private void Invoker_OnRequestNextPosts(object source, EventArgs e)
        {
            GetFollowingAsync();
        }

        /// <summary>
        /// Same percentage test as a scroll handler: past 98% of the scrollable range on either
        /// axis, the next page loads unless one is already loading.
        /// </summary>
        private void Webview_ScrollChange(object sender, float ScrollX, float ScrollY)
        {
            var height = (webview.ContentHeight * webview.ScaleY);
            var dynamicScrollHorizontalStep = (webview.ContentHeight * webview.ScaleX) * Resources.DisplayMetrics.Density - webview.Height;
            var dynamicScrollVerticalStep = (height * Resources.DisplayMetrics.Density) - webview.Width;


            float stepY = System.Math.Min((ScrollY / (dynamicScrollVerticalStep - Resources.DisplayMetrics.Density)), 1.0f) * 100.0f;
            float stepX = System.Math.Min((ScrollX / (dynamicScrollHorizontalStep - Resources.DisplayMetrics.Density)), 1.0f) * 100.0f;

            if (stepX > 98.0f || stepY > 98.0f)
            {
                if (updating == false)
                {
                    updating = true;
                    GetFollowingAsync();
                }
            }
        }
        async Task GetFollowingAsync(bool showLoadingWheel = true)
        {
            var settings = Settings.settings.DasboardSettings;

            if (showLoadingWheel)
                webview.LoadDataWithBaseURL("file:///android_asset/", TumblrHelper.loadingWheelHtml, "text/html", "UTF-8", null);

            updating = true;

            try
            {
                var following = await TumblrHelper.GetFollowing(currentIndex, count);
                var posts = following.Result;

                StringBuilder sb = new StringBuilder();
                // The CSS braces are inside the format argument, not the format string, so
                // AppendFormat does not read them as placeholders.
                sb.AppendFormat("<!DOCTYPE html>" +
                    "<html>" +
                    "<head>" +
                    "<meta charset='UTF-8'>" +
                    "<meta name='viewport' content='width=device-width, initial-scale=1.0'>" +
                    "<style>{0}</style>" +
                    "<script>{1}</script>" +
                    "</head>" +
                    "<body><table border=0>",
                    ".tag{color:blue} html,body{font-size:14pt} table { padding-bottom:5pt }", TumblrHelper.script);
                // Shows the response's Count value, not the number of rows on this page.
                sb.AppendFormat("<tr><td><b>Following: {0}</b><br/><br/></td></tr>", following.Count);

                foreach (var p in posts)
                {
                    // The name is used twice: JS-escaped and then HTML-encoded as the single-quoted
                    // onclick argument, and only HTML-encoded as the label. Example: a'b becomes a\'b,
                    // then a\&#39;b in the attribute, which the browser decodes back to a\'b for the
                    // script.
                    sb.AppendFormat("<tr><td>{0}  <label class='tag' onclick=\"NativeInvoker.blogInfo('{1}');\">({2})</label></td></tr>",
                        WebUtility.HtmlEncode(p.Title ?? string.Empty),
                        WebUtility.HtmlEncode(EscapeJsString(p.Name)),
                        WebUtility.HtmlEncode(p.Name ?? string.Empty));
                }

                // The button appears only for a full page; with count 20, 20 entries show it and
                // 13 entries do not.
                if (posts.Length >= count)
                {
                    sb.Append("<tr><td><input type='button' style='width: 100%; text-align: center; font-size: 20pt' value='Show next' onclick=\"NativeInvoker.requestNextPosts();\" /></tr></td>");
                }

                webview.LoadDataWithBaseURL("file:///android_asset/", sb.ToString(), "text/html", "UTF-8", null);

                // Advances even after a short page, so a later request starts past the end.
                currentIndex += count;
            }
            catch (Exception ex)
            {
                // A failed request keeps the page that is shown and says why.
                Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
            }

            updating = false;
        }

        /// <summary>
        /// Backslashes are doubled first, so the backslashes added later for quotes and line breaks
        /// are not doubled again; null becomes empty. Example: a"b\ becomes a\"b\\.
        /// </summary>
        internal static string EscapeJsString(string value)
        {
            return (value ?? string.Empty)
                .Replace("\\", "\\\\")
                .Replace("'", "\\'")
                .Replace("\"", "\\\"")
                .Replace("\r", "\\r")
                .Replace("\n", "\\n");
        }
    }
}

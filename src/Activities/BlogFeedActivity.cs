/*
 * Shows one blog's posts as an HTML table in a web view, fetched one page at a time. OnCreate
 * reads the blog name from the intent and wires up the JavaScript bridge's next-posts request, the
 * page-start hook and pull-to-refresh. It then calls MakePostsHtml, which fetches count posts from
 * currentIndex, renders them with a "Show next posts" button and moves the index forward. The
 * updating flag is raised while a load runs, so a scroll-triggered load does not start a second
 * one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using DontPanic.TumblrSharp;
using DontPanic.TumblrSharp.Client;
using Android.Gms.Ads;
using IM.Delight.Android.Webview;
using Java.Lang;
using TumblrLight.Common;
namespace TumblrLight.Activities
{
    [Activity(Label = "Blog Feed")]
    public class BlogFeedActivity : Activity
    {
        private string lastUrl = string.Empty;
        bool inited;
        bool updating = false;
        /// <summary>
        /// Offset of the next post to request; it grows by count (10) after each fresh fetch, so
        /// the third page starts at 20.
        /// </summary>
        int currentIndex = 0;
        int count = 10;

        int height;
        int width;
        float xdpi;
        float ydpi;

        AdvancedWebView webview;
        SwipeRefreshLayout slayout;

        /// <summary>
        /// Holds only the latest page; a re-render with remakeCurrent true reuses this array
        /// without fetching.
        /// </summary>
        BasePost[] posts;

        string blogName;

        NativeInvoker invoker;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                ActionBar.Hide();
                Window.AddFlags(WindowManagerFlags.Fullscreen);
            }catch { 
                // ignored
            }

            // inited is an instance field that starts false, so this block runs once for each new
            // activity instance.
            if (!inited)
            {
                SetContentView(Resource.Layout.BlogFeed);

                // A missing extra becomes an empty string, and that string is passed to GetPosts
                // as the blog name.
                blogName = (Intent.GetStringExtra("blogName") ?? string.Empty);

                height = Resources.DisplayMetrics.HeightPixels;
                width = Resources.DisplayMetrics.WidthPixels;
                xdpi = Resources.DisplayMetrics.Xdpi;
                ydpi = Resources.DisplayMetrics.Ydpi;

                webview = FindViewById<AdvancedWebView>(Resource.Id.webview);
                invoker = new NativeInvoker(this);
                invoker.OnRequestNextPosts += Invoker_OnRequestNextPosts;

                TumblrHelper.ApplyCommonSettingsToWebView(ref webview, invoker);

                var webclient = new MyWebClient();
                webclient.OnPageStartedEvent += Webclient_OnPageStartedEvent;
                webview.SetWebViewClient(webclient);

                inited = true;

                slayout = FindViewById<SwipeRefreshLayout>(Resource.Id.slayout);
                slayout.Refresh += Slayout_RefreshAsync;
                MakePostsHtml();
            }

            if (!string.IsNullOrWhiteSpace((Intent.GetStringExtra("blogName"))))
            {
                var mAdView = FindViewById<AdView>(Resource.Id.adView);
                var adRequest = new AdRequest.Builder().Build();
                mAdView.LoadAd(adRequest);
            }
        }

        private void Webclient_OnPageStartedEvent(object source, MyWebClient.LoadingEventArgs e)
        {
            // When a URL matching the blog pattern starts loading, the whole match (group 0) is
            // passed to the invoker's BlogInfo.
            if (System.Text.RegularExpressions.Regex.IsMatch(e.Url, TumblrHelper.tumblrBlogUrlRegex))
            {
                var g = System.Text.RegularExpressions.Regex.Matches(e.Url, TumblrHelper.tumblrBlogUrlRegex)[0].Groups[0];
                invoker.BlogInfo(new Java.Lang.String(g.Value));
            }
        }

        /// <summary>
        /// Not awaited; it fetches the following page and shows the loading wheel first.
        /// </summary>
        private void Invoker_OnRequestNextPosts(object source, EventArgs e)
        {
            MakePostsHtml(false, true);
        }

        /// <summary>
        /// Restarts at offset 0 without the wheel. The spinner is cleared after the load even if it
        /// failed, because MakePostsHtml catches its own errors.
        /// </summary>
        private async void Slayout_RefreshAsync(object sender, EventArgs e)
        {
            currentIndex = 0;
            await MakePostsHtml(false, false);
            slayout.Refreshing = false;
        }

        /// <summary>
        /// Finds the first post whose Id text equals e.PostId and stores "True" or "False" in
        /// Liked. It then awaits the matching Like or Unlike call and re-renders the cached page on
        /// the UI thread without fetching.
        /// </summary>
        private async void Invoker_OnPostLike(object source, PostLikeEventArgs e)
        {
            foreach (var post in posts)
            {
                if (post.Id.ToString() == e.PostId)
                {
                    if (e.LikePost == false)
                    {
                        post.Liked = bool.FalseString;
                        await TumblrHelper.Unlike(post.Id, post.ReblogKey);
                    }
                    else if (e.LikePost == true)
                    {
                        post.Liked = bool.TrueString;
                        await TumblrHelper.Like(post.Id, post.ReblogKey);
                    }

                    this.RunOnUiThread(() => { MakePostsHtml(true, true); });
                    break;
                }
            }
        }

        /// <summary>
        /// Turns scroll offsets into a percentage of the scrollable range, capped at 100 by Min.
        /// For example, ScrollY 990 over a range of 1000 gives 99, which is above 98, so the next
        /// page loads unless one is already loading.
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
                    MakePostsHtml(false, true);
                }
            }
        }

        /// <summary>
        /// remakeCurrent true skips the fetch and renders the posts array already held.
        /// </summary>
        private async Task MakePostsHtml(bool remakeCurrent = false, bool showLoadingWheel = true)
        {
            try
            {
                if (showLoadingWheel)
                    webview.LoadDataWithBaseURL("file:///android_asset/", TumblrHelper.loadingWheelHtml, "text/html", "UTF-8", null);

                updating = true;

                if (remakeCurrent == false)
                {
                    try
                    {
                        // The first attempt passes true as the sixth argument. If it throws, one
                        // retry passes false, and a second failure reaches the outer catch.
                        posts = (await TumblrHelper.GetPosts(blogName, currentIndex, count, DontPanic.TumblrSharp.PostType.All, true, true, PostFilter.None, null)).Result;
                    }
                    catch
                    {
                        posts = (await TumblrHelper.GetPosts(blogName, currentIndex, count, DontPanic.TumblrSharp.PostType.All, true, false, PostFilter.None, null)).Result;
                    }
                }
                

                var html = TumblrHelper.GetHtmlTable(this, posts);
                html += "<tr><td><input type='button' style='width: 100%; text-align: center; font-size: 20pt' value='Show next posts' onclick=\"NativeInvoker.requestNextPosts();\" /></tr></td>";
                webview.LoadDataWithBaseURL("file:///android_asset/", html, "text/html", "UTF-8", null);

                // The index moves only after a fresh fetch is rendered, so a re-render or a
                // failure keeps the same next offset.
                if (remakeCurrent == false)
                    currentIndex += count;
             }
            catch (System.Exception ex)
            {
                // The message appears as a short toast, and whatever the web view last loaded,
                // possibly the loading wheel, stays on screen.
                Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
            }

            // Reached after success and after failure alike, so the next scroll or refresh can
            // load again.
            updating = false;
        }
    }
}

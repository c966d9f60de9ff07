/*
 * Shows a static credits page: OnCreate inflates the layout, finds the web view, makes its
 * background fully transparent and loads the markup that MakeInfoHtml builds.
 */
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using TumblrLight.Common;
using IM.Delight.Android.Webview;

namespace TumblrLight.Activities
{
    [Activity(Label = "AboutActivity")]
    public class AboutActivity : Activity
    {
        AdvancedWebView webview;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.About);

            webview = FindViewById<AdvancedWebView>(Resource.Id.webview);
            // Color(0, 0, 0, 0) has alpha 0, so the layout's own background shows through behind
            // the credit text.
            webview.SetBackgroundColor(new Android.Graphics.Color(0, 0, 0, 0));
            // The asset base URL makes relative references in the markup resolve against the
            // bundled asset folder, and the null last argument records no history URL.
            webview.LoadDataWithBaseURL("file:///android_asset/", MakeInfoHtml(), "text/html", "UTF-8", null);
        }

        /// <summary>
        /// Concatenates fixed credit entries, one div per third-party component, each followed by a
        /// line break; it reads no input, so every call returns the same text.
        /// </summary>
        string MakeInfoHtml()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<center><i>Credits</i></center><br/>");
            sb.Append("<div><a href='https://github.com/piedoom/TumblrSharp'>TumblrSharp API</a> is licensed by <a href='https://opensource.org/licenses/MIT' title='The MIT License' target='_blank'>MIT</a></div><br/>");
            sb.Append("<div><a href='https://github.com/delight-im/Android-AdvancedWebView' title='Android-AdvancedWebView'>Android-AdvancedWebView</a> by <a href='https://github.com/delight-im' title='delight-im'>delight-im</a> is licensed by <a href='https://opensource.org/licenses/MIT' title='The MIT License' target='_blank'>MIT</a></div><br/>");
            sb.Append("<div>Icons made by <a href='https://www.flaticon.com/authors/smashicons' title='Smashicons'>Smashicons</a> from <a href='https://www.flaticon.com/' title='Flaticon'>www.flaticon.com</a> is licensed by <a href='http://creativecommons.org/licenses/by/3.0/' title='Creative Commons BY 3.0' target='_blank'>CC 3.0 BY</a></div><br/>");

            return sb.ToString();
        }
    }
}

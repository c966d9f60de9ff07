/*
 * Web view that remembers the last VideoEnabledWebChromeClient set on it, so callers can ask about
 * fullscreen state and page script can close fullscreen video when it ends.
 */
using Android.Content;
using Android.Util;
using Android.Webkit;

namespace TumblrLight.Common
{
    public class VideoEnabledWebView : WebView
    {
        /// <summary>
        /// Static, so every instance shares it and the client set most recently on any view wins.
        /// </summary>
        private static VideoEnabledWebChromeClient videoEnabledWebChromeClient;
        private bool addedJavascriptInterface;

        public VideoEnabledWebView(Context context) : base(context)
        {
            addedJavascriptInterface = false;
        }

        public VideoEnabledWebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            addedJavascriptInterface = false;
        }

        public VideoEnabledWebView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            addedJavascriptInterface = false;
        }

        public bool isVideoFullscreen()
        {
            return videoEnabledWebChromeClient != null && videoEnabledWebChromeClient.isVideoFullscreen;
        }

        /// <summary>
        /// Turns on JavaScript whenever any chrome client is set. Only an exact
        /// VideoEnabledWebChromeClient type is stored, not a subclass.
        /// </summary>
        public override void SetWebChromeClient(WebChromeClient client)
        {
            if (Settings.JavaScriptEnabled == false)
                Settings.JavaScriptEnabled = true;

            if (client.GetType() == typeof(VideoEnabledWebChromeClient))
            {
                videoEnabledWebChromeClient = (VideoEnabledWebChromeClient)client;
            }
            base.SetWebChromeClient(client);
        }
        public class JavascriptInterface
        {
            /// <summary>
            /// Called from page script; it hides fullscreen video through the stored client and
            /// does nothing when none is stored.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            public void notifyVideoEnd()
            {
                Android.Util.Log.Debug("___", "GOT IT");
                if (videoEnabledWebChromeClient != null)
                {
                    videoEnabledWebChromeClient.OnHideCustomView();
                }
            }

        }
    }
}

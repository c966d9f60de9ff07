/*
 * Wraps WebViewClient so that page-start and page-finish callbacks are raised as C# events
 * carrying only the URL; with no subscriber, the callbacks do nothing. BlogFeedActivity listens to
 * the start event.
 */
using Android.Webkit;
using System;
using Android.Content.Res;
using Android.Graphics;

namespace TumblrLight.Common
{
    public class MyWebClient : WebViewClient
    {
        public delegate void OnPageStartedEventHandler(object source, LoadingEventArgs e);
        public delegate void OnPageFinishedEventHandler(object source, LoadingEventArgs e);

        public event OnPageStartedEventHandler OnPageStartedEvent;
        public event OnPageFinishedEventHandler OnPageFinishedEvent;

        public override void OnPageFinished(WebView view, string url)
        {
            if (OnPageFinishedEvent != null)
                OnPageFinishedEvent(this, new LoadingEventArgs { Url=url });
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            if (OnPageStartedEvent != null)
                OnPageStartedEvent(this, new LoadingEventArgs { Url = url });
        }

        /// <summary>
        /// Carries the URL exactly as the web view passed it to the callback.
        /// </summary>
        public class LoadingEventArgs : EventArgs
        {
            public string Url { get; set;}
        }
    }
}

using Android.Graphics;
using Android.Widget;
using Android.Webkit;
using Android.Views;
using Android.App;
using Android.Content.PM;
using Android.Media;
using Android.Runtime;

namespace TumblrLight.Common
{
    /// <summary>
    /// Moves a page's fullscreen video view into an activity container and back, hiding the rest of
    /// the activity meanwhile. It also listens to a VideoView's player so that the end of playback
    /// leaves fullscreen.
    /// </summary>
    public class VideoEnabledWebChromeClient : WebChromeClient, MediaPlayer.IOnPreparedListener, MediaPlayer.IOnCompletionListener, MediaPlayer.IOnErrorListener
    {
        public interface ToggledFullscreenCallback
        {
            void toggledFullscreen(bool fullscreen);
        }

        private View activityNonVideoView;
        private ViewGroup activityVideoView;
        private View loadingView;
        private VideoEnabledWebView webView;

        public bool isVideoFullscreen;

        private FrameLayout videoViewContainer;
        private ICustomViewCallback videoViewCallback;
        private ToggledFullscreenCallback toggledFullscreenCallback;

        /// <summary>
        /// Leaves both activity views unset. Showing and hiding a custom view both use them, so
        /// video needs one of the other constructors.
        /// </summary>
        public VideoEnabledWebChromeClient()
        {
  
        }

        /// <summary>
        /// Without a web view the video-end script is never injected, so only a VideoView
        /// completion closes fullscreen.
        /// </summary>
        public VideoEnabledWebChromeClient(View activityNonVideoView, ViewGroup activityVideoView)
        {
            this.activityNonVideoView = activityNonVideoView;
            this.activityVideoView = activityVideoView;
            this.loadingView = null;
            this.webView = null;
            this.isVideoFullscreen = false;
        }

        public VideoEnabledWebChromeClient(View activityNonVideoView, ViewGroup activityVideoView, View loadingView)
        {
            this.activityNonVideoView = activityNonVideoView;
            this.activityVideoView = activityVideoView;
            this.loadingView = loadingView;
            this.webView = null;
            this.isVideoFullscreen = false;
        }

        /**
         * Builds a video enabled WebChromeClient.
         * @param activityNonVideoView A View in the activity's functional hierarchy that you would like to
         *                             hide when a video goes fullscreen.
         * @param activityVideoView    A ViewGroup in the activity's view hierarchy that will become a container
         *                             for the fullscreen video view.
         * @param loadingView          A View to be shown while the video is loading (typically a progress bar).
         * @param webView              The owner VideoEnabledWebView. Passing it will enable the VideoEnabledWebChromeClient
         *                             to detect the HTML5 video ended event and exit full screen.
         *                             Note: The web page must only contain one video tag in order for the detection to work.
         */
        public VideoEnabledWebChromeClient(View activityNonVideoView, ViewGroup activityVideoView, View loadingView, VideoEnabledWebView webView)
        {
            this.activityNonVideoView = activityNonVideoView;
            this.activityVideoView = activityVideoView;
            this.loadingView = loadingView;
            this.webView = webView;
            this.isVideoFullscreen = false;
        }

        public void setOnToggledFullscreen (ToggledFullscreenCallback callback)
        {
            this.toggledFullscreenCallback = callback;
        }

        // Called by the web page when it goes fullscreen.
        public override void OnShowCustomView (View view, [GeneratedEnum]Android.Content.PM.ScreenOrientation requestedOrientation,  ICustomViewCallback callback)
        {
            // A video wants to go fullscreen
            if (view.GetType() == typeof(FrameLayout))
            {
                // Reached only for a plain FrameLayout, because the type check above is an exact
                // match. A subclass is ignored and fullscreen is not entered.
                FrameLayout frameLayout = (FrameLayout)view;
                // The focused child is the video surface itself; its type decides how the end of
                // playback is detected.
                View focusedChild = frameLayout.FocusedChild;

                // Save video related variables
                this.isVideoFullscreen = true;
                // Kept so OnHideCustomView removes exactly this container later.
                this.videoViewContainer = frameLayout;
                this.videoViewCallback = callback;

                // Hide the non-video view, add the video view, and show it
                activityNonVideoView.Visibility = ViewStates.Invisible;
                // Match-parent in both directions so the video covers the whole container.
                activityVideoView.AddView(videoViewContainer, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
                activityVideoView.Visibility = ViewStates.Visible;

                if (focusedChild?.GetType() == typeof(VideoView))
                {
                    // android.widget.VideoView (typical usage)
                    VideoView videoView = (VideoView)focusedChild;
                    // This class becomes the player's listener: prepared hides the loading view,
                    // and completion or error leaves fullscreen.
                    videoView.SetOnPreparedListener(this);
                    videoView.SetOnCompletionListener(this);
                    videoView.SetOnErrorListener(this);
                }
                else
                {
                    // Other classes, including:
                    // - android.webkit.HTML5VideoFullScreen$VideoSurfaceView, which inherits from android.view.SurfaceView
                    // - android.webkit.HTML5VideoFullScreen$VideoTextureView, which inherits from android.view.TextureView
                    if (webView != null && webView.Settings.JavaScriptEnabled && focusedChild?.GetType() == typeof(SurfaceView))
                    {
                        // Run javascript code that detects the video end and notifies the Javascript interface
                        string js = "javascript:";
                        // Sent as a javascript: URL. A var redeclaration keeps the global's
                        // earlier value, so re-entering fullscreen with the same element does not
                        // attach a second 'ended' listener.
                        js += "var _ytrp_html5_video_last;";
                        // Only the first video tag on the page is watched.
                        js += "var _ytrp_html5_video = document.getElementsByTagName('video')[0];";
                        js += "if (_ytrp_html5_video != undefined && _ytrp_html5_video != _ytrp_html5_video_last) {";
                        {
                            js += "_ytrp_html5_video_last = _ytrp_html5_video;";
                            js += "function _ytrp_html5_video_ended() {";
                            {
                                js += "_VideoEnabledWebView.notifyVideoEnd();"; // Must match Javascript interface name and method of VideoEnabledWebView
                            }
                            js += "}";
                            js += "_ytrp_html5_video.addEventListener('ended', _ytrp_html5_video_ended);";
                        }
                        js += "}";
                        // Runs the script in the currently loaded page.
                        webView.LoadUrl(js);
                    }
                }

                // Notify full-screen change
                if (toggledFullscreenCallback != null)
                {
                    // Raised after the views are swapped, so the listener sees the final layout.
                    toggledFullscreenCallback.toggledFullscreen(true);
                }
            }
        }
        
        // Called by the web view with no orientation.
        public override void OnShowCustomView (View view, ICustomViewCallback callback)
        {
            this.OnShowCustomView(view, Android.Content.PM.ScreenOrientation.Unspecified, callback);
        }

        /// <summary>
        /// Overload with an int orientation. The orientation is dropped and the request goes to the
        /// two-argument OnShowCustomView.
        /// </summary>
        public void OnShowCustomView (View view, int requestedOrientation, ICustomViewCallback callback)
        {
            this.OnShowCustomView(view, callback);
        }

        /// <summary>
        /// Does nothing unless fullscreen is active. The back key, player completion and the page
        /// script may all call it without removing the container twice.
        /// </summary>
        public override void OnHideCustomView ()
        {
            // This method should be manually called on video end in all cases because it's not always called automatically.
            // This method must be manually called on back key press (from this class' onBackPressed() method).

            if (isVideoFullscreen)
            {
                // Hide the video view, remove it, and show the non-video view
                activityVideoView.Visibility = ViewStates.Invisible;
                // Reverse of the show sequence: the container is hidden, then removed, and then
                // the normal view is restored.
                activityVideoView.RemoveView(videoViewContainer);
                activityNonVideoView.Visibility = ViewStates.Visible;

                // Reset video related variables
                this.isVideoFullscreen = false;
                this.videoViewContainer = null;
                if (videoViewCallback != null)
                {
                    videoViewCallback.OnCustomViewHidden();
                }
                this.videoViewCallback = null;

                // Notify full-screen change
                if (toggledFullscreenCallback != null)
                {
                    toggledFullscreenCallback.toggledFullscreen(false);
                }
            }
        }

        public override View VideoLoadingProgressView => GetVideoLoadingProgressView();

        /// <summary>
        /// Returns the caller's loading view made visible, or the base default when none was given.
        /// OnPrepared hides it again.
        /// </summary>
        public View GetVideoLoadingProgressView()
        {
            if (loadingView != null)
            {
                loadingView.Visibility = ViewStates.Visible;
                return loadingView;
            }
            else
            {
                return base.VideoLoadingProgressView;
            }
        }

        /**
         * Notifies the class that the back key has been pressed by the user.
         * This must be called from the Activity's onBackPressed(), and if it returns false, the activity itself should handle it. Otherwise don't do anything.
         * @return Returns true if the event was handled, and false if was not (video view is not visible)
         */
        public bool OnBackPressed()
        {
            // Consumes the back key only while a video is fullscreen; otherwise the activity
            // handles it.
            if (isVideoFullscreen)
            {
                this.OnHideCustomView();
                return true;
            }
            else
            {
                return false;
            }
        }

        public void OnCompletion(MediaPlayer mp)
        {
            this.OnHideCustomView();
        }

        /**
         * Video error handling
         */
        public bool OnError(MediaPlayer mp, [GeneratedEnum] MediaError what, int extra)
        {
            // Returning false makes the player call OnCompletion, so an error also leaves
            // fullscreen.
            return false;
        }

        /// <summary>
        /// Playback is ready, so the loading indicator is removed from the layout.
        /// </summary>
        public void OnPrepared(MediaPlayer mp)
        {
            if (loadingView != null)
            {
                loadingView.Visibility = ViewStates.Gone;
            }
        }
    }
}

/*
 * Plays the video named by the "url" intent extra in full screen. OnCreate hides the system bars
 * and schedules a second pass three seconds later. It then attaches a media controller and starts
 * playback. Once the player is prepared, OnPreparedListener keeps the screen on and raises an
 * event whose handler locks the orientation to the video's shape.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Uri = Android.Net.Uri;

namespace TumblrLight.Activities
{
    [Activity(Label = "DisplayVideoActivity",
        Theme = "@android:style/Theme.Holo",
        UiOptions = UiOptions.SplitActionBarWhenNarrow)]
    public class DisplayVideoActivity : Activity
    {
        string url;
        VideoView videoView;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Failures while going fullscreen are swallowed, so playback setup below still runs.
            try
            {
                MakeTrullyFullscreen();
                System.Threading.Timer otimer = null;
                // Fires once after 3 s, since an infinite period means no repeat. It then reapplies
                // the fullscreen flags on the UI thread.
                otimer = new System.Threading.Timer((e) =>
                {
                    RunOnUiThread(() =>
                    {
                        MakeTrullyFullscreen();
                        otimer.Dispose();
                    });
                }, null, System.TimeSpan.FromSeconds(3), System.Threading.Timeout.InfiniteTimeSpan);
            }
            catch { }

            SetContentView(Resource.Layout.DisplayVideo);

            videoView = FindViewById<VideoView>(Resource.Id.VideoView);

            // A missing extra becomes an empty string, which is still parsed and handed to the
            // video view.
            url = (Intent.GetStringExtra("url") ?? string.Empty);

            OnPreparedListener listener = new OnPreparedListener();
            videoView.SetOnPreparedListener(listener);

            // The handler is attached before SetVideoURI below starts loading, so it is in place
            // when preparation completes.
            listener.OnPreparedEvent += Listener_OnPreparedEvent;

            MediaController mc = new MediaController(this);
            mc.SetAnchorView(videoView);
            mc.SetMediaPlayer(videoView);
            Uri video = Uri.Parse(url);
            videoView.SetMediaController(mc);
            videoView.SetVideoURI(video);
            videoView.Start();
        }

        private void Listener_OnPreparedEvent(object source, MediaPlayer mp)
        {
            // A wider-than-tall video gets landscape; a square or taller one, such as 720x720,
            // gets portrait.
            if (mp.VideoWidth > mp.VideoHeight)
                RequestedOrientation = ScreenOrientation.Landscape;
            else
                RequestedOrientation = ScreenOrientation.Portrait;
        }

        /// <summary>
        /// ORs the hide-navigation, immersive, low-profile and fullscreen bits into the current
        /// system UI flags, keeping any bits already set. It then hides the action bar and sets the
        /// window's fullscreen flag.
        /// </summary>
        void MakeTrullyFullscreen()
        {
            var uiOptions = (int)Window.DecorView.SystemUiVisibility;
            uiOptions |= (int)SystemUiFlags.HideNavigation;
            uiOptions |= (int)SystemUiFlags.Immersive;
            uiOptions |= (int)SystemUiFlags.LowProfile;
            uiOptions |= (int)SystemUiFlags.Fullscreen;
            Window.DecorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;
            ActionBar.Hide();
            Window.AddFlags(WindowManagerFlags.Fullscreen);
        }
    }

    class OnPreparedListener : Java.Lang.Object, MediaPlayer.IOnPreparedListener
    {
        public delegate void OnPreparedEventHandler(object source, MediaPlayer mp);
        public event OnPreparedEventHandler OnPreparedEvent;

        /// <summary>
        /// Keeps the screen on during playback before notifying the subscriber; with no subscriber,
        /// only that step runs.
        /// </summary>
        public void OnPrepared(MediaPlayer mp)
        {
            mp.SetScreenOnWhilePlaying(true);

            if (OnPreparedEvent != null)
                OnPreparedEvent(this, mp);
        }
    }
}

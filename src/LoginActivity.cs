/*
 * Launcher activity that either reuses a stored Tumblr OAuth key and secret or runs the OAuth
 * login in a web view. With no stored pair, it gets a request token, loads the authorize page and
 * watches page starts through the web view client. A URL containing "Success" is exchanged for an
 * access token, saved to shared preferences and published through TumblrHelper.accessToken before
 * MainActivity starts.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using IM.Delight.Android.Webview;
using DontPanic.TumblrSharp.OAuth;
using Android.Webkit;
using TumblrLight.Common;

namespace TumblrLight
{
    [Activity(Label = "Tumble Light", MainLauncher = true)]
    public class LoginActivity : Activity
    {
        AdvancedWebView webview;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Login);
            webview = FindViewById<AdvancedWebView>(Resource.Id.webViewLogin);

            // The client field is initialized when the activity is constructed, so it exists
            // before OnCreate runs.
            webview.SetWebViewClient(client);

            webview.Settings.JavaScriptEnabled = true;
            Init();
        }

        private MyWebClient client = new MyWebClient();

        private async void Init()
        {
            var prefs = Application.GetSharedPreferences("TumblrLight", FileCreationMode.Private);
            var accessTokenKey = prefs.GetString("accessTokenKey", null);
            var accessTokenSecret = prefs.GetString("accessTokenSecret", null);

            // Both key and secret must be stored to skip the login; either one missing starts a
            // full login.
            if (accessTokenKey == null || accessTokenSecret == null)
            {
                var oauthClient = new DontPanic.TumblrSharp.OAuth.OAuthClient(new DontPanic.TumblrSharp.HmacSha1HashProvider(), TumblrHelper.consumerKey, TumblrHelper.consumerSecret);
                TumblrHelper.accessToken = await oauthClient.GetRequestTokenAsync("http://localhost/loginSuccess.html");

                var authenticateUrl = "https://www.tumblr.com/oauth/authorize?oauth_token=" + TumblrHelper.accessToken.Key;
                // The load is posted to the UI thread because web view calls must run there.
                RunOnUiThread(() => webview.LoadUrl(authenticateUrl));



                client.OnPageStartedEvent += async (sender, e) =>
                {
                    // The callback URL given above contains "Success", so this branch runs when
                    // the authorize page redirects to it.
                    if (e.Url.Contains("Success"))
                    {
                        var url = e.Url;
                        // The request token is replaced by the access token returned for the
                        // redirect URL.
                        TumblrHelper.accessToken = await oauthClient.GetAccessTokenAsync(TumblrHelper.accessToken, url);
                        Toast.MakeText(this, "Login success!", ToastLength.Short).Show();
                        StartActivity(typeof(MainActivity));

                        using (var editor = prefs.Edit())
                        {
                            editor.PutString("accessTokenKey", TumblrHelper.accessToken.Key);
                            editor.PutString("accessTokenSecret", TumblrHelper.accessToken.Secret);
                            // Commit writes synchronously, so the token is stored before Finish.
                            editor.Commit();
                        }
                        prefs.Dispose();
                        Finish();
                    }
                    else if (e.Url.Contains("dashboard"))
                    {
                        // Reaching the dashboard closes the activity without storing a token.
                        Finish();
                    }
                };
            }
            else
            {
                TumblrHelper.accessToken = new Token(accessTokenKey, accessTokenSecret);
                StartActivity(typeof(MainActivity));
                prefs.Dispose();
                Finish();
            }
        }
    }
}

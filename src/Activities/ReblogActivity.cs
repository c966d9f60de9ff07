using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using IM.Delight.Android.Webview;
using System;
using TumblrLight.Common;

namespace TumblrLight.Activities
{
	/// <summary>
	/// Reblogs by loading the site's reblog page in an off-screen web view. It fills in the comment
	/// and presses the post button through injected script.
	/// </summary>
	[Activity(Label = "Reblog")]
	public class ReblogActivity : Activity
	{
		private string postId;
		private string reblogKey;
		private string blogName;
		private string comment;
		private Button btnReblog;
		private TextView txtComment;
		private AdvancedWebView webview;
		private ProgressDialog progress;
		
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.reblogLayout);
			
			// Create progress dialog
            progress = new ProgressDialog(this);

            // Hide action bar and maximize window
            try
            {
                ActionBar.Hide();
                Window.AddFlags(Android.Views.WindowManagerFlags.Fullscreen);
            }
            catch { }
			
			// Get views
			btnReblog = FindViewById<Button>(Resource.Id.btnReblog);
			txtComment = FindViewById<TextView>(Resource.Id.txtComment);
			
			// Register callback
			btnReblog.Click += BtnReblog_ClickAsync;
			
			// Get intent extras
			postId = Intent.GetStringExtra("postId") ?? string.Empty;
			// Missing extras become empty strings, which still produce a reblog URL, just with
			// empty segments.
			reblogKey = Intent.GetStringExtra("reblogKey") ?? string.Empty;
			blogName = Intent.GetStringExtra("blogName") ?? string.Empty;
        }
		
		// When reblog button clicked
		private async void BtnReblog_ClickAsync(object sender, EventArgs e)
		{
			// Show progress dialog
			progress.SetTitle("Reblogging");
			progress.SetMessage("Reblogging, please wait...");
			progress.SetCancelable(false);
			
			// Get textBox's string
            comment = txtComment.Text;

            // If null, set to normal reblog (no comment)
            if (string.IsNullOrWhiteSpace(comment))
            {
                // A null comment reaches string.Format as an empty string, so the comment field is
                // set to ''.
                comment = null;
            }
			
            try
            {
				progress.Show();
				// Only the page load starts here. Failures after navigation begins are not caught
				// by this try block.
				ReblogWorkaround();
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, "Reblog failed: \n" + ex.Message, ToastLength.Long).Show();
				progress.Dismiss();
				Finish();
            }
		}

		// Bypasses OAuth token and uses webview as reblog tool
		private void ReblogWorkaround()
        {
			// Create webview
			webview = new AdvancedWebView(this);
			
			// Create client with shouldoverrideurlloading
			MyWebClient client = new MyWebClient();
			client.OnPageStartedEvent += Client_OnPageStartedEvent;
			client.OnPageFinishedEvent += Client_OnPageFinishedEvent;
			
			// Configure the webview
			webview.Settings.JavaScriptEnabled = true;
			webview.SetWebViewClient(client);
			webview.SetWebChromeClient(new WebChromeClient());
			
			// Start "navigating" to actual reblog address
			webview.LoadUrl(string.Format("https://www.tumblr.com/reblog/{0}/{1}", postId, reblogKey));
		}

		private void Client_OnPageFinishedEvent(object source, MyWebClient.LoadingEventArgs e)
		{
			// Page-finished fires for every load, including redirects, so the script runs on each
			// page that finishes.
			RunOnUiThread(() =>
			{
				// Set comment and click reblog button
				webview.LoadUrl("javascript:(function() { " +
					string.Format("document.getElementById('post_two').value = '{0}';", EscapeJavaScript(comment)) +
					"document.getElementById('create_post_button_label').click();" +
					"})()");
			});
		}

		// Escapes a value for use inside a single-quoted javascript string
		private static string EscapeJavaScript(string value)
		{
			if (value == null)
			{
				return null;
			}
			// Backslashes are escaped first; otherwise the backslashes added for quotes and
			// newlines would be doubled again. For example, it's becomes it\'s.
			return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		private void Client_OnPageStartedEvent(object source, MyWebClient.LoadingEventArgs e)
		{
			// If moved to main page or redirected, reblogging success
			if (e.Url == "https://www.tumblr.com/dashboard" || e.Url == "http://www.tumblr.com/dashboard" || !(e.Url.Contains("reblog")))
			{
				Toast.MakeText(this, "Reblog success", ToastLength.Short).Show();
				progress.Dismiss();
				Finish();
				
			}
		}
	}
}

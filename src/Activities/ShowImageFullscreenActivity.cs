using Android.App;
using System.Net;
using Android.OS;
using Android.Webkit;
using IM.Delight.Android.Webview;
using System;
using System.Text;
using System.IO;
using Android.Widget;
using Android.Graphics;
using Android.Content;
using TumblrLight.Common;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace TumblrLight.Activities
{
	/// <summary>
	/// Single instance: reopening reuses this activity, and lastSrc skips reloading an image that
	/// is already shown.
	/// </summary>
	[Activity(Label = "Show Image Fullscreen", LaunchMode = LaunchMode.SingleInstance)]
	public class ShowImageFullscreenActivity : Activity
	{
		private bool inited;
		private ImageView imgview;
		private AdvancedWebView webview;
		private TextView txtLoading;
		private byte[] imgData;
		private string blogName;
		private string imgsrc;
		private string extension;
		private string lastSrc; // If image source changes, refresh image

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
			
			// Hide action bar and maximize
			try
			{
                ActionBar.Hide();
				Window.AddFlags(Android.Views.WindowManagerFlags.Fullscreen);
			}
			catch { }

			if (!inited)
			{
				SetContentView(Resource.Layout.showImageLayout);

				// Get webview
                webview = FindViewById<AdvancedWebView>(Resource.Id.webview);

				// Set a plain WebViewClient to keep navigation inside the webview
				webview.SetWebViewClient(new WebViewClient());

				// Set Javascript enabled
				webview.Settings.JavaScriptEnabled = true;

				// Adjust the image size to fit the device's width
				webview.Settings.LoadWithOverviewMode = true;
				webview.Settings.UseWideViewPort = true;
				
				// Transparent background
				webview.SetBackgroundColor(new Android.Graphics.Color(0, 0, 0, 0));

				// Create javascript interface for downloading image
				NativeInvoker invoker = new NativeInvoker(this);
				invoker.OnSaveCurrentImage += Invoker_OnSaveCurrentImageAsync;
				// The name must match the Save button's onclick, NativeInvoker.saveCurrentImage().
				webview.AddJavascriptInterface(invoker, "NativeInvoker");
				
				// For pinch zoom and double-tapping at the image
				webview.Settings.BuiltInZoomControls = true;
				
				// For persisting cache
				webview.Settings.DomStorageEnabled = true;

				// Get loading textview
				txtLoading = FindViewById<TextView>(Resource.Id.txtLoading);
			}
			
			// Hide loading textview
            txtLoading.Visibility = Android.Views.ViewStates.Gone;
			
			// Get intent extra, which is the image
            imgsrc = Intent.GetStringExtra("imgsrc") ?? string.Empty;
			
			// Get blog name
			blogName = Intent.GetStringExtra("blogName") ?? string.Empty;

            // If image source has different image source, reload image
            if (imgsrc != lastSrc)
            {
                ShowImage();
            }

            // Save last image source
            lastSrc = imgsrc;

        }

        /// <summary>
        /// Reopening the single instance brings the new image here, not to OnCreate.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            Intent = intent;
            imgsrc = Intent.GetStringExtra("imgsrc") ?? string.Empty;
            blogName = Intent.GetStringExtra("blogName") ?? string.Empty;
            if (imgsrc != lastSrc)
            {
                ShowImage();
            }
            lastSrc = imgsrc;
        }

        /// <summary>
        /// Occurs when user taps on "Save Image"
        /// Downloads the image and saves to a specific location.
        /// </summary>
        /// <param name="source"></param>
        private async void Invoker_OnSaveCurrentImageAsync(object source, EventArgs e)
        {
            ProgressDialog progress = null;
            try
            {
                // If image has to be downloaded
                if (imgData == null)
                {
                    // Show progress dialog
                    progress = new ProgressDialog(this);
                    progress.SetTitle("Saving image");
                    progress.SetMessage("Saving image, please wait...");
                    progress.SetCancelable(false);
                    progress.Show();
					
                    using (WebClient client = new WebClient())
                    {
                        imgData = await client.DownloadDataTaskAsync(imgsrc);
						// The extension is picked by searching the downloaded bytes, decoded as
						// text, for an extension string. This overrides the one taken from the
						// URL, which stays when none is found (.jpg when the URL gave none).
						string extensiontest = Encoding.UTF8.GetString(imgData);
						if (extensiontest.Contains(".png"))
						{
							extension = ".png";
						}
						else if (extensiontest.Contains(".bmp"))
						{
							extension = ".bmp";
						}
						else if (extensiontest.Contains(".jpeg"))
						{
							extension = ".jpeg";
						}
						else if (extensiontest.Contains(".gif"))
						{
							extension = ".gif";
						}
						else
						{
							extension = extension ?? ".jpg";
						}
                    }

                    // Dismiss progress dialog
                    progress.Dismiss();
                }

                // Get external storage location
                Java.IO.File file = Android.OS.Environment.ExternalStorageDirectory;

                // Create a folder named "TumblrLight" in the external storage path
                // "/storage/extSdCard/TumblrLight/"
                //  Also adds a subfolder in "Downloads" folder
                string path = file.AbsolutePath + "/TumblrLight/Downloads/";

                // Ensure directory exists
                Directory.CreateDirectory(path);

                // Use date-time as a file name, with the image's extension name appended
                // i.e. "201710101122282770.jpg"
                path += DateTime.Now.ToString("yyyyMMddHHmmss");
                path += extension;

                // Write file
                File.WriteAllBytes(path, imgData);
                
                // Show info
                RunOnUiThread(() =>
                {
                    Toast.MakeText(this, path, ToastLength.Long).Show();
                });
            }
            catch (UnauthorizedAccessException)
            {
                progress?.Dismiss();
                Toast.MakeText(this, "Please grant storage permissions", ToastLength.Long).Show();
                StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + PackageName)));
            }
            catch (Exception ex)
            {
                progress?.Dismiss();
                Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Shows the image (scaled down to fit device width)
        /// Also adds a button for saving on local storage
        /// </summary>
        private async void ShowImage()
        {
            if (!string.IsNullOrWhiteSpace(imgsrc))
            {
                // Show loading textview
                txtLoading.Visibility = Android.Views.ViewStates.Visible;

                // Save downloads the new image, not the bytes of the last one
                imgData = null;

                // Get file extension
                if (imgsrc.EndsWith(".png"))
                {
                    extension = ".png";
                }
                else if (imgsrc.EndsWith(".bmp"))
                {
                    extension = ".bmp";
                }
                else if (imgsrc.EndsWith(".jpeg"))
                {
                    extension = ".jpeg";
                }
                else if (imgsrc.EndsWith(".gif"))
                {
                    extension = ".gif";
                }
                else
                {
                    extension = ".jpg";
                }

                // Generate HTML to show the image and add save button in one page
                string imgHtml = "<!DOCTYPE html><html><head><meta charset='UTF-8'><meta name='viewport' content='width=device-width, initial-scale=1.0'>" + 
					string.Format("<style>{1}</style></head><body><img src='{0}' /><br/>" +
                    "<input type='button' style='width:100%; font-size:14pt; text-align: center; padding:5px; margin:5px;' " +
                    "value='Save' onclick='NativeInvoker.saveCurrentImage();' /></body></html>", WebUtility.HtmlEncode(imgsrc), TumblrHelper.css) ;

                // Show image view
                webview.LoadDataWithBaseURL("file:///android_asset/", imgHtml, "text/html", "UTF-8", null);
                
                // Hide loading textview
                txtLoading.Visibility = Android.Views.ViewStates.Gone;
            }
        }
    }
}

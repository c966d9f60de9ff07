// Stand-in for Mono.Android's Android.Webkit namespace: a web view that keeps its page, raises its
// client's page events on a URL load or navigation, and runs the page's bridge calls (no JavaScript engine).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using StandIn;

namespace Android.Webkit
{
	[AttributeUsage(AttributeTargets.Method)]
	public class JavascriptInterfaceAttribute : Attribute { }

	public class WebSettings
	{
		public bool JavaScriptEnabled { get; set; }
		public bool LoadWithOverviewMode { get; set; }
		public bool UseWideViewPort { get; set; }
		public bool BuiltInZoomControls { get; set; }
		public bool DomStorageEnabled { get; set; }
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
		public virtual void OnPageFinished(WebView view, string url) { }
	}

	public class WebChromeClient : Java.Lang.Object
	{
		public interface ICustomViewCallback { void OnCustomViewHidden(); }

		public virtual void OnShowCustomView(View view, ICustomViewCallback callback) { }
		public virtual void OnShowCustomView(View view, Content.PM.ScreenOrientation requestedOrientation, ICustomViewCallback callback) { }
		public virtual void OnHideCustomView() { }
		public virtual View VideoLoadingProgressView => null;
	}

	public class WebView : ViewGroup
	{
		public WebView(Context context) : base(context) { }
		public WebView(Context context, Util.IAttributeSet attrs) : base(context) { }
		public WebView(Context context, Util.IAttributeSet attrs, int defStyle) : base(context) { }

		public WebSettings Settings { get; } = new WebSettings();
		public WebViewClient Client { get; private set; }
		public WebChromeClient ChromeClient { get; private set; }
		public readonly Dictionary<string, Java.Lang.Object> Bridges = new Dictionary<string, Java.Lang.Object>();
		/// <summary>The URL of the page shown, or the base URL of data shown.</summary>
		public string Url { get; private set; }
		/// <summary>The HTML shown, or null for a URL page.</summary>
		public string Data { get; private set; }
		public int ContentHeight => 0;

		public void SetWebViewClient(WebViewClient client) => Client = client;
		public virtual void SetWebChromeClient(WebChromeClient client) => ChromeClient = client;
		public void AddJavascriptInterface(Java.Lang.Object obj, string name) => Bridges[name] = obj;

		/// <summary>A javascript: URL runs in the current page and raises no page event; any other URL
		/// is a navigation.</summary>
		public void LoadUrl(string url)
		{
			if (url.StartsWith("javascript:"))
			{
				Phone.RunScript(this, url.Substring(11));
				return;
			}
			Url = url;
			Data = null;
			Client?.OnPageStarted(this, url, null);
			Client?.OnPageFinished(this, url);
		}

		public void LoadData(string data, string mimeType, string encoding) => LoadDataWithBaseURL(null, data, mimeType, encoding, null);

		public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
		{
			Url = baseUrl;
			Data = data;
		}
	}
}

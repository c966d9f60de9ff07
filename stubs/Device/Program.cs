// The stand-in phone: a console program that loads the app, launches its MainLauncher activity, prints
// the screen after each step and takes touch commands, one a line, from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using StandIn;

namespace Device
{
	public static class Screen
	{
		/// <summary>Sets up the storage and the service's data, then launches the app.</summary>
		public static void Boot()
		{
			if (Environment.GetEnvironmentVariable("DEVICE_HOME") == null) Environment.SetEnvironmentVariable("DEVICE_HOME", Path.GetFullPath(".device"));
			Directory.CreateDirectory(Phone.Home);
			if (Environment.GetEnvironmentVariable("TUMBLR_DATA") == null) Environment.SetEnvironmentVariable("TUMBLR_DATA", Path.Combine(Phone.Home, "tumblr.json"));
			Phone.Site = DontPanic.TumblrSharp.TumblrService.SitePage;
			Phone.Start(typeof(TumblrLight.LoginActivity).Assembly);
		}

		/// <summary>The views of the screen: the top activity's, and for a TabActivity the picked tab's first.</summary>
		public static IEnumerable<View> Views()
		{
			var top = Phone.Top;
			if (top == null) return Enumerable.Empty<View>();
			var views = top.ContentView?.All() ?? Enumerable.Empty<View>();
			var child = (top as TabActivity)?.TabHost?.Current?.Activity;
			return child?.ContentView == null ? views : child.ContentView.All().Concat(views);
		}

		static View Find(string name) =>
			Views().FirstOrDefault(v => Phone.ResourceName("Id", v.Id) == name) ?? throw new ArgumentException("no view " + name + " on the screen");

		static WebView Page() => Views().OfType<WebView>().FirstOrDefault(w => w.Data != null || w.Url != null) ?? throw new ArgumentException("no web page on the screen");

		public static List<string> Handlers(WebView view) =>
			Regex.Matches(view.Data ?? string.Empty, "onclick\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)')")
				.Select(m => WebUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)).ToList();

		public static string PageText(string html)
		{
			html = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			html = Regex.Replace(html, "<input[^>]*value='([^']*)'[^>]*>", " [$1] ");
			html = Regex.Replace(html, "<img[^>]*src='(?:[^']*/)?([^'/]*)'[^>]*>", " [image $1] ");
			html = Regex.Replace(html, "<br/?>|</tr>|</p>|</h\\d>", "\n");
			html = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " "));
			return string.Join("\n", html.Split('\n').Select(l => Regex.Replace(l, "\\s+", " ").Trim()).Where(l => l.Length > 0));
		}

		/// <summary>The screen: the top activity, its views, new toasts, the open dialog, started intents.</summary>
		public static string Show()
		{
			var sb = new StringBuilder();
			var top = Phone.Top;
			if (top == null) sb.AppendLine("(no activity: the app has ended)");
			else
			{
				sb.Append("== ").Append(top.Title);
				if (top is TabActivity tabs && tabs.TabHost != null)
				{
					sb.Append("  tabs: ").Append(string.Join(" ", tabs.TabHost.Tabs.Select(t => (t == tabs.TabHost.Current ? "*" : "") + t.Tag)));
					sb.Append("  showing: ").Append(tabs.TabHost.Current?.Activity?.Title);
				}
				if (top.RequestedOrientation != Android.Content.PM.ScreenOrientation.Unspecified) sb.Append("  orientation: ").Append(top.RequestedOrientation);
				sb.AppendLine();
				foreach (var view in Views())
				{
					var name = Phone.ResourceName("Id", view.Id);
					if (name == null) continue;
					sb.Append("  ").Append(name).Append(' ').Append(view.GetType().Name);
					if (view is CompoundButton c) sb.Append(c.Checked ? " [on]" : " [off]");
					if (view is TextView t && t.Text.Length > 0) sb.Append(" \"").Append(t.Text).Append('"');
					if (!view.Enabled) sb.Append(" (disabled)");
					if (view.Visibility != ViewStates.Visible) sb.Append(" (").Append(view.Visibility.ToString().ToLower()).Append(')');
					if (view is SwipeRefreshLayout s && s.Refreshing) sb.Append(" (refreshing)");
					if (view is ImageView i && i.ImageUri != null) sb.Append(' ').Append(i.ImageUri);
					if (view is VideoView v && v.VideoUri != null) sb.Append(' ').Append(v.VideoUri).Append(v.Playing ? " (playing)" : "");
					if (view is WebView w)
					{
						if (w.Data == null) sb.Append(' ').Append(w.Url);
						else
						{
							sb.AppendLine();
							foreach (var line in PageText(w.Data).Split('\n')) sb.Append("    | ").AppendLine(line);
							var handlers = Handlers(w);
							for (int n = 0; n < handlers.Count; n++) sb.Append("    ").Append(n + 1).Append(": ").AppendLine(handlers[n]);
							continue;
						}
					}
					sb.AppendLine();
				}
			}
			foreach (var toast in Phone.Toasts) sb.Append("toast: ").AppendLine(toast);
			Phone.Toasts.Clear();
			foreach (var dialog in Phone.Dialogs)
				sb.Append("dialog: ").Append(dialog.Title).Append(dialog.Message == null ? "" : " - " + dialog.Message.Replace("\n", "; "))
					.Append(' ').AppendLine(string.Join(" ", dialog.Buttons.Select(b => "[" + b + "]")));
			foreach (var intent in Phone.Started) sb.Append("started: ").AppendLine(intent.ToString());
			Phone.Started.Clear();
			foreach (var crash in Phone.Crashes) sb.Append("crash: ").AppendLine(crash);
			Phone.Crashes.Clear();
			return sb.ToString();
		}

		/// <summary>Runs one command; a command that names nothing on the screen gives a one-line error.</summary>
		public static string Run(string line)
		{
			var parts = line.Trim().Split(' ', 2);
			var arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			try
			{
				Action step = parts[0] switch
				{
					"tap" => Tap(Find(arg)),
					"type" => Type(arg),
					"refresh" => (Find(arg) as SwipeRefreshLayout ?? throw new ArgumentException(arg + " can't be pulled to refresh")).PullToRefresh,
					"tab" => Tab(arg),
					"click" => Click(arg),
					"js" => Script(arg),
					"open" => Open(arg),
					"dialog" => Dialog(arg),
					"pick" => Pick(arg),
					"back" => () => { if (Phone.Dialogs.Count > 0) Phone.Dialogs.Last().Dismiss(); else Phone.Top?.Finish(); },
					"screen" or "" => () => { },
					_ => throw new ArgumentException("unknown command " + parts[0]),
				};
				Phone.Do(step);
				return null;
			}
			catch (ArgumentException e)
			{
				return "error: " + e.Message;
			}
		}

		static Action Tap(View view) => () => view.PerformClick();

		static Action Open(string url)
		{
			var page = Page();
			return () => page.LoadUrl(url);
		}

		static Action Type(string arg)
		{
			var parts = arg.Split(' ', 2);
			var view = Find(parts[0]) as TextView ?? throw new ArgumentException(parts[0] + " takes no text");
			return () => view.Text = parts.Length > 1 ? parts[1] : string.Empty;
		}

		static Action Tab(string tag)
		{
			var host = (Phone.Top as TabActivity)?.TabHost ?? throw new ArgumentException("no tabs on the screen");
			if (host.Tabs.All(t => t.Tag != tag)) throw new ArgumentException("no tab " + tag);
			return () => host.SetCurrentTabByTag(tag);
		}

		static Action Click(string arg)
		{
			var page = Page();
			var handlers = Handlers(page);
			if (!int.TryParse(arg, out var n) || n < 1 || n > handlers.Count) throw new ArgumentException("no handler " + arg + " on the page");
			return Script(handlers[n - 1], page);
		}

		static Action Script(string script) => Script(script, Page());

		static Action Script(string script, WebView page) => () =>
		{
			if (Phone.RunScript(page, script) == 0) Phone.Crashes.Add("the page ran no bridge call: " + script);
		};

		static Action Dialog(string button)
		{
			var dialog = Phone.Dialogs.LastOrDefault() ?? throw new ArgumentException("no dialog on the screen");
			if (!dialog.Buttons.Contains(button, StringComparer.OrdinalIgnoreCase)) throw new ArgumentException("no button " + button);
			return () => dialog.Press(button);
		}

		static Action Pick(string path)
		{
			var activity = Phone.PickFor ?? throw new ArgumentException("nothing asks for a file");
			if (!File.Exists(path)) throw new ArgumentException("no file " + path);
			Phone.PickFor = null;
			return () => activity.DeliverResult(Phone.PickRequest, Result.Ok, new Intent { Data = Android.Net.Uri.FromFile(new Java.IO.File(path)) });
		}
	}

	public static class Program
	{
		public static void Main()
		{
			Screen.Boot();
			Console.Write(Screen.Show());
			string line;
			while (Phone.Top != null && (line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				var error = Screen.Run(line);
				if (error != null) Console.WriteLine(error);
				Console.Write(Screen.Show());
			}
		}
	}
}

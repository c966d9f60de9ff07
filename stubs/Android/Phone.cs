// Stand-in for the phone itself: the part of Android that runs an app (its activity stack, its one
// UI thread, its screen of toasts, dialogs and started intents, its storage and its layout inflater).
// Not an Android API: stubs/Device and the tests drive the app through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;

namespace StandIn
{
	public static class Phone
	{
		public static Assembly App { get; private set; }
		public static readonly List<Activity> Stack = new List<Activity>();
		public static readonly List<string> Toasts = new List<string>();
		public static readonly List<Dialog> Dialogs = new List<Dialog>();
		public static readonly List<Intent> Started = new List<Intent>();
		public static readonly List<string> Crashes = new List<string>();
		/// <summary>The activity and request code waiting for a content pick.</summary>
		public static Activity PickFor;
		public static int PickRequest;
		/// <summary>A web site's own page script: (page URL, script) gives the URL it goes to, or null.</summary>
		public static Func<string, string, string> Site;

		static readonly Queue<Action> queue = new Queue<Action>();
		static int operations;
		static int foreignPosts;
		static Thread uiThread;
		static readonly UiContext context = new UiContext();

		public static string Home => Path.GetFullPath(Environment.GetEnvironmentVariable("DEVICE_HOME") ?? ".device");
		public static string AppDir => Path.GetDirectoryName(App.Location);
		public static Activity Top => Stack.LastOrDefault();

		/// <summary>Loads the app and launches its MainLauncher activity.</summary>
		public static void Start(Assembly app)
		{
			App = app;
			Stack.Clear(); Toasts.Clear(); Dialogs.Clear(); Started.Clear(); Crashes.Clear();
			PickFor = null;
			lock (queue) queue.Clear();
			var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Do(() => Application.Instance.StartActivity(launcher));
		}

		/// <summary>Runs a step on the UI thread, then the UI work that it caused.</summary>
		public static void Do(Action step)
		{
			var old = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(context);
			uiThread = Thread.CurrentThread;
			// Timers that the step starts post their work from another thread: the step is done when as
			// many posts came from other threads as timers were started, and no timer is left. Only the
			// app's own timers count: the test host's come and go at any time.
			long timers = AppTimers(), started = 0;
			int posts = foreignPosts;
			try
			{
				Run(step);
				var until = DateTime.UtcNow.AddSeconds(10);
				while (true)
				{
					long active = AppTimers();
					started = Math.Max(started, active - timers);
					Action next = null;
					int foreign;
					lock (queue)
					{
						if (queue.Count > 0) next = queue.Dequeue();
						foreign = foreignPosts;
					}
					if (next != null) Run(next);
					else if ((operations > 0 || active > timers || foreign - posts < started) && DateTime.UtcNow < until) Thread.Sleep(5);
					else break;
				}
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(old);
			}
		}

		static void Run(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Crashes.Add(e.GetType().Name + ": " + e.Message);
			}
		}

		public static void RunOnUiThread(Action a)
		{
			if (Thread.CurrentThread == uiThread) a();
			else Post(a);
		}

		public static void Post(Action a)
		{
			lock (queue)
			{
				queue.Enqueue(a);
				if (Thread.CurrentThread != uiThread) foreignPosts++;
			}
		}

		static readonly Type timerQueue = typeof(Timer).Assembly.GetType("System.Threading.TimerQueue");
		static readonly PropertyInfo timerQueues = timerQueue.GetProperty("Instances", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		static readonly PropertyInfo timerQueueLock = timerQueue.GetProperty("SharedLock", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

		/// <summary>The app's timers that are still due, read from the runtime's timer queues.</summary>
		static long AppTimers()
		{
			long count = 0;
			foreach (var timers in (Array)timerQueues.GetValue(null))
			{
				using (((Lock)timerQueueLock.GetValue(timers)).EnterScope())
				{
					foreach (var list in new[] { "_shortTimers", "_longTimers" })
					{
						for (var timer = Field(timers, list); timer != null; timer = Field(timer, "_next"))
						{
							if ((Field(timer, "_timerCallback") as Delegate)?.Method.Module.Assembly == App) count++;
						}
					}
				}
			}
			return count;
		}

		static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

		class UiContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) => Phone.Post(() => d(state));
			public override void Send(SendOrPostCallback d, object state) => d(state);
			public override void OperationStarted() => Interlocked.Increment(ref operations);
			public override void OperationCompleted() => Interlocked.Decrement(ref operations);
		}

		/// <summary>Creates the activity that an intent names and runs its OnCreate, or hands the intent
		/// to an open single-instance one; an intent with only an action is shown as started.</summary>
		internal static Activity StartActivity(Intent intent, TabActivity tabOwner = null)
		{
			if (intent.Component == null)
			{
				Started.Add(intent);
				return null;
			}
			// A single-instance activity that is open comes to the top and gets the intent, as on Android.
			var open = intent.Component.GetCustomAttribute<ActivityAttribute>()?.LaunchMode == Android.Content.PM.LaunchMode.SingleInstance
				? Stack.FirstOrDefault(a => a.GetType() == intent.Component) : null;
			if (open != null)
			{
				Stack.Remove(open);
				Stack.Add(open);
				open.NewIntent(intent);
				return open;
			}
			var activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			activity.TabOwner = tabOwner;
			if (tabOwner == null) Stack.Add(activity);
			activity.Create();
			return activity;
		}

		/// <summary>The app's Resource class for a kind (Layout, Id, Drawable).</summary>
		public static Type ResourceClass(string kind) =>
			App.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType(kind) != null).GetNestedType(kind);

		public static string ResourceName(string kind, int value) =>
			ResourceClass(kind).GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == value)?.Name;

		static int ResourceValue(string kind, string name) =>
			(int)(ResourceClass(kind).GetField(name)?.GetRawConstantValue() ?? throw new InvalidOperationException("No Resource." + kind + "." + name));

		public static string ResourcePath(string folder, string file)
		{
			var path = Path.Combine(AppDir, folder, file);
			if (!File.Exists(path)) throw new FileNotFoundException("Missing resource " + folder + "/" + file, path);
			return path;
		}

		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

		/// <summary>Inflates src/Resources/layout/NAME.axml, NAME being the Resource.Layout field with that value.</summary>
		internal static View Inflate(Context context, int layoutId)
		{
			var name = ResourceName("Layout", layoutId) ?? throw new InvalidOperationException("No layout " + layoutId);
			return Inflate(context, XDocument.Load(ResourcePath("Resources/layout", name + ".axml")).Root);
		}

		static View Inflate(Context context, XElement element)
		{
			var simple = element.Name.LocalName.Split('.').Last();
			var type = typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.Name == simple && typeof(View).IsAssignableFrom(t))
				?? throw new InvalidOperationException("Unknown view " + element.Name.LocalName);
			var view = (View)Activator.CreateInstance(type, context);
			var id = (string)element.Attribute(android + "id");
			if (id != null)
			{
				view.Id = id.StartsWith("@android:id/")
					? (int)typeof(Android.Resource.Id).GetField(id.Substring(12), BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase).GetValue(null)
					: ResourceValue("Id", id.Substring(id.IndexOf('/') + 1));
			}
			if (view is Android.Widget.TextView text && element.Attribute(android + "text") != null)
				text.Text = (string)element.Attribute(android + "text");
			if (view is ViewGroup group)
				foreach (var child in element.Elements())
					group.AddView(Inflate(context, child));
			return view;
		}

		/// <summary>Runs a page script in a web view: each call of a bridge's [Export] method with
		/// literal string arguments; the rest goes to the site's own page script, if any.</summary>
		public static int RunScript(WebView view, string script)
		{
			int calls = 0;
			foreach (System.Text.RegularExpressions.Match m in Bridge.Matches(script))
			{
				if (!view.Bridges.TryGetValue(m.Groups[1].Value, out var bridge)) continue;
				var method = bridge.GetType().GetMethods().FirstOrDefault(x => x.GetCustomAttribute<Java.Interop.ExportAttribute>()?.Name == m.Groups[2].Value)
					?? throw new MissingMethodException(m.Groups[1].Value + "." + m.Groups[2].Value);
				var args = Literal.Matches(m.Groups[3].Value).Select(a => (object)new Java.Lang.String(System.Text.RegularExpressions.Regex.Unescape(a.Groups[1].Success ? a.Groups[1].Value : a.Groups[2].Value))).ToArray();
				method.Invoke(bridge, args);
				calls++;
			}
			var next = Site?.Invoke(view.Url, script);
			if (next != null) { view.LoadUrl(next); calls++; }
			return calls;
		}

		const string Lit = @"'(?:[^'\\]|\\.)*'|""(?:[^""\\]|\\.)*""";
		static readonly System.Text.RegularExpressions.Regex Literal = new System.Text.RegularExpressions.Regex(@"'((?:[^'\\]|\\.)*)'|""((?:[^""\\]|\\.)*)""");
		static readonly System.Text.RegularExpressions.Regex Bridge = new System.Text.RegularExpressions.Regex(@"(\w+)\.(\w+)\(\s*((?:" + Lit + @")(?:\s*,\s*(?:" + Lit + @"))*)?\s*\)");
	}
}

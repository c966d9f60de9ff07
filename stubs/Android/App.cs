// Stand-in for Mono.Android's Android.App and Android.Content namespaces: activities, tabs, dialogs,
// toasts' context, intents and shared preferences, run by the stand-in phone (Phone.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public string Theme { get; set; }
		public UiOptions UiOptions { get; set; }
	}

	public class Application : Content.Context
	{
		internal static readonly Application Instance = new Application();
	}

	public enum Result { Canceled = 0, Ok = -1 }

	public class Activity : Content.Context
	{
		public Content.Intent Intent { get; set; }
		internal TabActivity TabOwner;
		public View ContentView { get; private set; }
		public Window Window { get; } = new Window();
		public ActionBar ActionBar { get; } = new ActionBar();
		public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
		public Application Application => Application.Instance;
		public string Title => GetType().GetCustomAttributes(typeof(ActivityAttribute), false).OfType<ActivityAttribute>().FirstOrDefault()?.Label ?? GetType().Name;

		internal void Create() => OnCreate(null);

		protected virtual void OnCreate(Bundle savedInstanceState) { }

		internal void NewIntent(Content.Intent intent) => OnNewIntent(intent);

		protected virtual void OnNewIntent(Content.Intent intent) { }

		protected virtual void OnActivityResult(int requestCode, Result resultCode, Content.Intent data) { }

		/// <summary>Answers a content pick that this activity asked for.</summary>
		public void DeliverResult(int requestCode, Result resultCode, Content.Intent data) => OnActivityResult(requestCode, resultCode, data);

		public void SetContentView(int layoutResId) => ContentView = Phone.Inflate(this, layoutResId);

		/// <summary>
		/// A view of another type gives null here, where Xamarin.Android's FindViewById&lt;T&gt;
		/// throws an InvalidCastException.
		/// </summary>
		public T FindViewById<T>(int id) where T : View => ContentView?.Find(id) as T;

		/// <summary>The first EditText of the screen holds the focus.</summary>
		public View CurrentFocus => ContentView?.All().OfType<EditText>().FirstOrDefault();

		public void RunOnUiThread(Action action) => Phone.RunOnUiThread(action);

		/// <summary>
		/// Starts nothing, unlike Android: the intent is only recorded, and a pick is answered only
		/// when DeliverResult is called.
		/// </summary>
		public void StartActivityForResult(Content.Intent intent, int requestCode)
		{
			if (intent.Action == Content.Intent.ActionGetContent)
			{
				Phone.PickFor = this;
				Phone.PickRequest = requestCode;
			}
			Phone.Started.Add(intent);
		}

		/// <summary>Removes the activity; a tab's activity finishes its TabActivity, as on Android.</summary>
		public virtual void Finish()
		{
			if (TabOwner != null)
			{
				TabOwner.Finish();
				return;
			}
			Phone.Stack.Remove(this);
		}
	}

	public class TabActivity : Activity
	{
		public TabHost TabHost => ContentView?.All().OfType<TabHost>().FirstOrDefault();
	}

	public class ActionBar
	{
		public bool Showing { get; private set; } = true;
		public void Hide() => Showing = false;
	}

	public class Dialog
	{
		public string Title { get; protected set; }
		public string Message { get; protected set; }
		public bool Cancelable { get; protected set; }
		internal readonly List<(string Text, int Which, EventHandler<Content.DialogClickEventArgs> Handler)> buttons = new List<(string, int, EventHandler<Content.DialogClickEventArgs>)>();
		public IEnumerable<string> Buttons => buttons.Select(b => b.Text);

		public void Show()
		{
			if (!Phone.Dialogs.Contains(this)) Phone.Dialogs.Add(this);
		}

		public void Dismiss() => Phone.Dialogs.Remove(this);

		/// <summary>Presses a button: the dialog closes and the button's handler runs.</summary>
		public bool Press(string text)
		{
			var button = buttons.FirstOrDefault(b => string.Equals(b.Text, text, StringComparison.OrdinalIgnoreCase));
			if (button.Text == null) return false;
			Dismiss();
			button.Handler?.Invoke(this, new Content.DialogClickEventArgs(button.Which));
			return true;
		}
	}

	public class AlertDialog : Dialog
	{
		public class Builder
		{
			readonly AlertDialog dialog = new AlertDialog();
			public Builder(Content.Context context) { }
			public Builder SetTitle(string title) { dialog.Title = title; return this; }
			public Builder SetMessage(string message) { dialog.Message = message; return this; }
			public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }
			public Builder SetPositiveButton(string text, EventHandler<Content.DialogClickEventArgs> handler) { dialog.buttons.Add((text, -1, handler)); return this; }
			public Builder SetNegativeButton(string text, EventHandler<Content.DialogClickEventArgs> handler) { dialog.buttons.Add((text, -2, handler)); return this; }
			public AlertDialog Create() => dialog;
		}
	}

	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Content.Context context) { }
		public void SetTitle(string title) => Title = title;
		public void SetMessage(string message) => Message = message;
		public void SetCancelable(bool cancelable) => Cancelable = cancelable;
	}
}

namespace Android.Content
{
	public enum FileCreationMode { Private = 0 }

	[Flags]
	public enum ActivityFlags { NewTask = 0x10000000 }

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}

	public class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string LocationService = "location";

		public Resources Resources { get; } = new Resources();
		public AssetManager Assets { get; } = new AssetManager();
		public ContentResolver ContentResolver { get; } = new ContentResolver();
		public Context ApplicationContext => App.Application.Instance;

		/// <summary>Read from src/Properties/AndroidManifest.xml.</summary>
		public string PackageName => (string)System.Xml.Linq.XDocument.Load(Phone.ResourcePath("Properties", "AndroidManifest.xml")).Root.Attribute("package");

		public void StartActivity(Type type) => StartActivity(new Intent(this, type));

		public void StartActivity(Intent intent) => Phone.StartActivity(intent);

		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

		/// <summary>
		/// Other names give null here, where Android returns a service for each name it knows.
		/// </summary>
		public Java.Lang.Object GetSystemService(string name) =>
			name == InputMethodService ? new Views.InputMethods.InputMethodManager() : name == LocationService ? new Locations.LocationManager() : null;
	}

	public class Intent
	{
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ActionGetContent = "android.intent.action.GET_CONTENT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		public Intent() { }
		public Intent(Context context, Type type) { Component = type; }
		public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }

		public Type Component { get; }
		public string Action { get; private set; }
		public string Type { get; private set; }
		public Net.Uri Data { get; set; }
		public ActivityFlags Flags { get; private set; }
		public readonly Dictionary<string, object> Extras = new Dictionary<string, object>();

		public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, Intent value) { Extras[name] = value; return this; }
		public string GetStringExtra(string name) => Extras.TryGetValue(name, out var v) ? v as string : null;
		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public Intent SetAction(string action) { Action = action; return this; }
		public Intent SetType(string type) { Type = type; return this; }

		public static Intent CreateChooser(Intent target, string title) =>
			new Intent().SetAction(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

		public override string ToString() =>
			string.Join(" ", new[] { Action, Type, Data?.ToString() }.Where(s => s != null).Concat(Extras.Select(e => e.Key + "=" + e.Value)));
	}

	public interface ISharedPreferences : IDisposable
	{
		string GetString(string key, string defValue);
		bool GetBoolean(string key, bool defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor : IDisposable
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		bool Commit();
	}

	/// <summary>One store per name, kept in DEVICE_HOME/shared_prefs/NAME.json; a commit is seen at once
	/// by every reader.</summary>
	class SharedPreferences : ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> stores = new Dictionary<string, SharedPreferences>();
		readonly string path;
		Dictionary<string, JsonElement> values;

		SharedPreferences(string path)
		{
			this.path = path;
			values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
		}

		internal static SharedPreferences Get(string name)
		{
			var path = Path.Combine(Phone.Home, "shared_prefs", name + ".json");
			lock (stores)
			{
				if (!stores.TryGetValue(path, out var store)) stores[path] = store = new SharedPreferences(path);
				return store;
			}
		}

		/// <summary>
		/// A value stored as another kind gives defValue here, in both getters; Android's getters
		/// throw a ClassCastException.
		/// </summary>
		public string GetString(string key, string defValue) => values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defValue;
		public bool GetBoolean(string key, bool defValue) => values.TryGetValue(key, out var v) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) ? v.GetBoolean() : defValue;
		public ISharedPreferencesEditor Edit() => new Editor(this);
		public void Dispose() { }

		class Editor : ISharedPreferencesEditor
		{
			readonly SharedPreferences store;
			readonly Dictionary<string, object> changes = new Dictionary<string, object>();
			public Editor(SharedPreferences store) { this.store = store; }
			public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }
			public ISharedPreferencesEditor PutBoolean(string key, bool value) { changes[key] = value; return this; }
			public void Dispose() { }

			/// <summary>
			/// Writes the file synchronously and returns true; Android's commit returns false when
			/// the write fails, where this throws.
			/// </summary>
			public bool Commit()
			{
				var values = new Dictionary<string, JsonElement>(store.values);
				foreach (var change in changes)
				{
					if (change.Value == null) values.Remove(change.Key);
					else values[change.Key] = JsonSerializer.SerializeToElement(change.Value);
				}
				store.values = values;
				Directory.CreateDirectory(Path.GetDirectoryName(store.path));
				File.WriteAllText(store.path, JsonSerializer.Serialize(values));
				return true;
			}
		}
	}

	public class ContentResolver
	{
		/// <summary>
		/// Opens uri.Path as a local file, where Android asks the URI's content provider for the
		/// stream.
		/// </summary>
		public Stream OpenInputStream(Net.Uri uri) => File.OpenRead(uri.Path);
	}
}

namespace Android.Content.PM
{
	public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
	public enum UiOptions { None = 0, SplitActionBarWhenNarrow = 1 }
}

namespace Android.Content.Res
{
	/// <summary>A fixed phone screen, and drawables read from src/Resources/drawable.</summary>
	public class Resources
	{
		public Util.DisplayMetrics DisplayMetrics { get; } = new Util.DisplayMetrics();

		public Graphics.Drawables.Drawable GetDrawable(int id)
		{
			// An unknown id throws InvalidOperationException here; Android throws
			// Resources.NotFoundException.
			var name = Phone.ResourceName("Drawable", id) ?? throw new InvalidOperationException("No drawable " + id);
			return new Graphics.Drawables.Drawable(Phone.ResourcePath("Resources/drawable", name + ".png"));
		}
	}

	/// <summary>Reads src/Assets.</summary>
	public class AssetManager
	{
		public Stream Open(string fileName) => File.OpenRead(Phone.ResourcePath("Assets", fileName));
	}
}

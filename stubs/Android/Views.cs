// Stand-in for Mono.Android's Android.Views and Android.Widget namespaces: the views that the app's
// layouts hold, with the state and events that its code uses, and Toasts shown on the phone's screen.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using StandIn;

namespace Android
{
	public static class Resource
	{
		public static class Id
		{
			public const int Tabhost = 16908306;
			public const int Tabs = 16908307;
			public const int Tabcontent = 16908305;
		}
	}
}

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	[Flags]
	public enum WindowManagerFlags { Fullscreen = 0x400, HardwareAccelerated = 0x1000000 }

	[Flags]
	public enum SystemUiFlags { LowProfile = 1, HideNavigation = 2, Fullscreen = 4, Immersive = 0x800 }

	[Flags]
	public enum StatusBarVisibility { Visible = 0 }

	public class View : Java.Lang.Object
	{
		public View(Context context) { Context = context; }

		public Context Context { get; }
		public int Id { get; set; }
		public ViewGroup Parent { get; internal set; }
		public ViewStates Visibility { get; set; }
		public bool Enabled { get; set; } = true;
		public float ScaleX { get; set; } = 1;
		public float ScaleY { get; set; } = 1;
		public int Width { get; set; }
		public int Height { get; set; }
		public StatusBarVisibility SystemUiVisibility { get; set; }
		/// <summary>
		/// Always null here, whereas on Android a view attached to a window returns that window's
		/// token.
		/// </summary>
		public OS.IBinder WindowToken => null;
		public Graphics.Color BackgroundColor { get; private set; }
		public event EventHandler Click;

		public void SetBackgroundColor(Graphics.Color color) => BackgroundColor = color;

		public bool PerformClick()
		{
			// A disabled view here reports false and runs no handler; Android's performClick calls
			// the click listener whether or not the view is enabled.
			if (!Enabled || Click == null) return false;
			Click(this, EventArgs.Empty);
			return true;
		}

		public virtual IEnumerable<View> All() { yield return this; }

		public View Find(int id) => All().FirstOrDefault(v => v.Id == id);
	}

	public class ViewGroup : View
	{
		public ViewGroup(Context context) : base(context) { }

		readonly List<View> children = new List<View>();
		public IReadOnlyList<View> Children => children;

		public void AddView(View child) { children.Add(child); child.Parent = this; }
		/// <summary>
		/// The layout parameters are ignored here, and LayoutParams keeps no size; Android applies
		/// them to the child.
		/// </summary>
		public void AddView(View child, LayoutParams layoutParams) => AddView(child);
		public void RemoveView(View child) { children.Remove(child); child.Parent = null; }

		public override IEnumerable<View> All() => new View[] { this }.Concat(children.SelectMany(c => c.All()));

		public class LayoutParams
		{
			public const int MatchParent = -1;
			public LayoutParams(int width, int height) { }
		}
	}

	public class SurfaceView : View
	{
		public SurfaceView(Context context) : base(context) { }
	}

	public class Window
	{
		public WindowManagerFlags Flags { get; private set; }
		public View DecorView { get; } = new View(null);
		public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
	}
}

namespace Android.Views.InputMethods
{
	/// <summary>The phone has no soft keyboard to hide.</summary>
	public class InputMethodManager : Java.Lang.Object
	{
		public bool HideSoftInputFromWindow(OS.IBinder windowToken, int flags) => true;
	}
}

namespace Android.Widget
{
	using Android.Views;

	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast
	{
		readonly string text;
		Toast(string text) { this.text = text; }
		/// <summary>
		/// Context and duration are ignored here; Show records the text in Phone.Toasts instead of
		/// drawing it.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
		public void Show() => Phone.Toasts.Add(text);
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
		/// <summary>
		/// Always the first child here, even when nothing has focus; Android gives the child
		/// holding focus, or null.
		/// </summary>
		public View FocusedChild => Children.FirstOrDefault();
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context) { }
	}

	public class TextView : View
	{
		public TextView(Context context) : base(context) { }

		string text = string.Empty;
		public event EventHandler<Text.TextChangedEventArgs> TextChanged;

		/// <summary>TextChanged fires on each set.</summary>
		public string Text
		{
			get => text;
			set
			{
				text = value ?? string.Empty;
				TextChanged?.Invoke(this, new Text.TextChangedEventArgs(text));
			}
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { }
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { }
	}

	public class CompoundButton : Button
	{
		public CompoundButton(Context context) : base(context) { }

		bool isChecked;
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		/// <summary>CheckedChange fires only when the value changes.</summary>
		public virtual bool Checked
		{
			get => isChecked;
			set
			{
				if (isChecked == value) return;
				isChecked = value;
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
			}
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
			public bool IsChecked { get; }
		}
	}

	public class Switch : CompoundButton
	{
		public Switch(Context context) : base(context) { Click += (s, e) => Checked = !Checked; }
	}

	/// <summary>RadioButtons in one RadioGroup exclude each other.</summary>
	public class RadioButton : CompoundButton
	{
		public RadioButton(Context context) : base(context) { Click += (s, e) => Checked = true; }

		public override bool Checked
		{
			get => base.Checked;
			set
			{
				if (value && Parent is RadioGroup group)
					foreach (var other in group.Children.OfType<RadioButton>().Where(r => r != this)) other.Checked = false;
				base.Checked = value;
			}
		}
	}

	public class RadioGroup : LinearLayout
	{
		public RadioGroup(Context context) : base(context) { }
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }
		public Net.Uri ImageUri { get; private set; }
		public void SetImageURI(Net.Uri uri) => ImageUri = uri;
	}

	public class MediaController : FrameLayout
	{
		public MediaController(Context context) : base(context) { }
		public void SetAnchorView(View view) { }
		public void SetMediaPlayer(VideoView player) { }
	}

	/// <summary>Keeps its URI and plays nothing; a local video file gets prepared, with its size.</summary>
	public class VideoView : SurfaceView
	{
		public VideoView(Context context) : base(context) { }

		public Net.Uri VideoUri { get; private set; }
		public bool Playing { get; private set; }
		Media.MediaPlayer.IOnPreparedListener prepared;

		public void SetVideoURI(Net.Uri uri) => VideoUri = uri;
		public void SetMediaController(MediaController controller) { }
		public void SetOnPreparedListener(Media.MediaPlayer.IOnPreparedListener listener) => prepared = listener;
		/// <summary>
		/// Completion and error listeners are dropped here, so neither callback ever fires, unlike
		/// Android.
		/// </summary>
		public void SetOnCompletionListener(Media.MediaPlayer.IOnCompletionListener listener) { }
		public void SetOnErrorListener(Media.MediaPlayer.IOnErrorListener listener) { }

		/// <summary>
		/// The prepared listener is called only after Start, and only for a local MP4 whose track
		/// header is found; Android's VideoView prepares after SetVideoURI.
		/// </summary>
		public void Start()
		{
			Playing = true;
			var player = Media.MediaPlayer.Open(VideoUri);
			if (player != null && prepared != null) Phone.Post(() => prepared.OnPrepared(player));
		}
	}

	public class TabWidget : LinearLayout
	{
		public TabWidget(Context context) : base(context) { }
	}

	/// <summary>The first tab's activity starts on AddTab, the others when picked.</summary>
	public class TabHost : FrameLayout
	{
		public TabHost(Context context) : base(context) { }

		readonly List<TabSpec> tabs = new List<TabSpec>();
		public IReadOnlyList<TabSpec> Tabs => tabs;
		public TabSpec Current { get; private set; }
		public string CurrentTabTag => Current?.Tag;

		public TabSpec NewTabSpec(string tag) => new TabSpec(tag);

		public void AddTab(TabSpec spec)
		{
			tabs.Add(spec);
			if (tabs.Count == 1) SetCurrentTabByTag(spec.Tag);
		}

		public void SetCurrentTabByTag(string tag)
		{
			// An unknown tag throws here; Android's TabHost ignores it and keeps the current tab.
			var spec = tabs.FirstOrDefault(t => t.Tag == tag) ?? throw new ArgumentException("No tab " + tag);
			Current = spec;
			if (spec.Activity == null) spec.Activity = Phone.StartActivity(spec.Content, (TabActivity)Context);
		}

		public class TabSpec
		{
			internal TabSpec(string tag) { Tag = tag; }
			public string Tag { get; }
			public string Label { get; private set; }
			public Drawable Icon { get; private set; }
			internal Intent Content;
			public Activity Activity { get; internal set; }
			public TabSpec SetIndicator(string label, Drawable icon) { Label = label; Icon = icon; return this; }
			public TabSpec SetContent(Intent intent) { Content = intent; return this; }
		}
	}
}

// Stand-in for the rest of Mono.Android that the app calls: Android.Graphics, Media, Net, OS,
// Provider, Runtime, Text, Util, Locations and the Java.* bindings. Placeholder types mark the
// namespaces that src files import and do not use otherwise, so that those imports resolve.
using System;
using System.IO;
using System.Linq;
using Android.Content;
using StandIn;

namespace Android.Graphics
{
	public class Bitmap : Java.Lang.Object { }

	public struct Color
	{
		public Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }
		public byte R, G, B, A;
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		public Drawable(string path) { Path = path; }
		public string Path { get; }
	}
}

namespace Android.Graphics.Drawables.Shapes
{
	/// <summary>Placeholder: marks the imported namespace.</summary>
	public abstract class Shape : Java.Lang.Object { }
}

namespace Android.Database
{
	/// <summary>Placeholder: marks the imported namespace.</summary>
	public interface ICursor { }
}

namespace Android.Preferences
{
	/// <summary>Placeholder: marks the imported namespace.</summary>
	public static class PreferenceManager { }
}

namespace Java.Util
{
	/// <summary>Placeholder: marks the imported namespace.</summary>
	public class ArrayList : Java.Lang.Object { }
}

namespace Xamarin.Android
{
	/// <summary>Placeholder: marks the imported namespace.</summary>
	public static class Build { }
}

namespace Android.Media
{
	public enum MediaError { Unknown = 1 }

	/// <summary>Plays nothing; reads a local MP4 file's frame size from its track header.</summary>
	public class MediaPlayer : Java.Lang.Object
	{
		public int VideoWidth { get; private set; }
		public int VideoHeight { get; private set; }
		public bool ScreenOnWhilePlaying { get; private set; }
		public void SetScreenOnWhilePlaying(bool screenOn) => ScreenOnWhilePlaying = screenOn;

		internal static MediaPlayer Open(Net.Uri uri)
		{
			if (uri == null || !File.Exists(uri.Path)) return null;
			var bytes = File.ReadAllBytes(uri.Path);
			for (int i = 0; i + 88 <= bytes.Length; i++)
			{
				if (bytes[i] != 't' || bytes[i + 1] != 'k' || bytes[i + 2] != 'h' || bytes[i + 3] != 'd') continue;
				// tkhd version 0: the width and height are 16.16 numbers 76 and 80 bytes after the type.
				int At(int offset) => (bytes[i + offset] << 8) | bytes[i + offset + 1];
				return new MediaPlayer { VideoWidth = At(80), VideoHeight = At(84) };
			}
			return null;
		}

		public interface IOnPreparedListener { void OnPrepared(MediaPlayer mp); }
		public interface IOnCompletionListener { void OnCompletion(MediaPlayer mp); }
		public interface IOnErrorListener { bool OnError(MediaPlayer mp, MediaError what, int extra); }
	}
}

namespace Android.Net
{
	public class Uri
	{
		readonly string text;
		Uri(string text) { this.text = text; }
		public static Uri Parse(string uriString) => new Uri(uriString);
		public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);
		/// <summary>The local path of a file URI, else the text itself.</summary>
		public string Path => System.Uri.TryCreate(text, UriKind.Absolute, out var u) && u.IsFile ? u.LocalPath : text;
		public string LastPathSegment => System.IO.Path.GetFileName(Path);
		public override string ToString() => text;
	}
}

namespace Android.OS
{
	public class Bundle { }
	public interface IBinder { }

	public static class Environment
	{
		/// <summary>DEVICE_HOME/sdcard.</summary>
		public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(Phone.Home, "sdcard"));
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
	}
}

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public class GeneratedEnumAttribute : Attribute { }

	public static class ResourceIdManager
	{
		/// <summary>Hands the app's resource ids to the libraries, through the app's Resource.UpdateIdValues.</summary>
		public static void UpdateIdValues() => Phone.App?.GetTypes().FirstOrDefault(t => t.Name == "Resource")?.GetMethod("UpdateIdValues")?.Invoke(null, null);
	}
}

namespace Android.Text
{
	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(string text) { Text = text; }
		public string Text { get; }
	}
}

namespace Android.Util
{
	public interface IAttributeSet { }

	public class DisplayMetrics
	{
		public int WidthPixels => 1080;
		public int HeightPixels => 1920;
		public float Density => 3f;
		public float Xdpi => 480f;
		public float Ydpi => 480f;
	}

	public static class Log
	{
		public static int Debug(string tag, string msg) { Console.Error.WriteLine(tag + ": " + msg); return 0; }
	}
}

namespace Android.Locations
{
	public class Location : Java.Lang.Object { }

	/// <summary>The phone knows no location.</summary>
	public class LocationManager : Java.Lang.Object
	{
		public const string NetworkProvider = "network";
		public Location GetLastKnownLocation(string provider) => null;
	}
}

namespace Java.Lang
{
	public class Object : IDisposable
	{
		public void Dispose() { }
	}

	public sealed class String : Object
	{
		readonly string value;
		public String(string value) { this.value = value; }
		public bool Contains(string s) => value.Contains(s);
		public override string ToString() => value;
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
		public string AbsolutePath { get; }
	}
}

namespace Java.Interop
{
	[AttributeUsage(AttributeTargets.Method)]
	public class ExportAttribute : Attribute
	{
		public ExportAttribute(string name) { Name = name; }
		public string Name { get; }
	}
}

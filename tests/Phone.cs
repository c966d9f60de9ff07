using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Views;
using Android.Webkit;
using DontPanic.TumblrSharp;
using TumblrLight.Common;
using Xunit;
using Screen = Device.Screen;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Runs the app on the stand-in phone, with a DEVICE_HOME and a TUMBLR_DATA of the test's own.</summary>
	static class Phone
	{
		public static string Home;
		public static string DataFile => Path.Combine(Home, "tumblr.json");

		public const string Data = @"{""user"":""me"",""userBlogs"":[""me""],""following"":[""staff"",""pics""],""likes"":[3],
""blogs"":[{""name"":""me"",""title"":""Me""},{""name"":""staff"",""title"":""Staff"",""description"":""News"",""likes"":[2]},{""name"":""pics"",""title"":""Pics""},{""name"":""other"",""title"":""Other""}],
""posts"":[{""id"":1,""blog"":""staff"",""type"":""text"",""reblogKey"":""k1"",""tags"":[""news""],""time"":10,""title"":""Welcome"",""body"":""Hello"",""notes"":[{""blog"":""pics"",""type"":""like""}]},
{""id"":2,""blog"":""pics"",""type"":""photo"",""reblogKey"":""k2"",""time"":20,""body"":""Sunset"",""url"":""photo.png""},
{""id"":3,""blog"":""staff"",""type"":""quote"",""reblogKey"":""k3"",""time"":30,""body"":""Be brief"",""source"":""Someone""},
{""id"":4,""blog"":""staff"",""type"":""video"",""reblogKey"":""k4"",""time"":40,""body"":""Clip"",""url"":""video.mp4""},
{""id"":5,""blog"":""pics"",""type"":""audio"",""reblogKey"":""k5"",""time"":50,""body"":""Song"",""url"":""song.mp3""},
{""id"":6,""blog"":""me"",""type"":""text"",""reblogKey"":""k6"",""time"":60,""title"":""Mine"",""body"":""My post""},
{""id"":7,""blog"":""other"",""type"":""text"",""reblogKey"":""k7"",""tags"":[""news""],""time"":70,""title"":""Elsewhere"",""body"":""Unfollowed""}EXTRA]}";

		/// <summary>Starts the phone afresh: the data, its photo and video, and the preferences
		/// (a stored token when signed in) are written first.</summary>
		public static string Start(bool signedIn = true, string extraPosts = "", params (string Key, object Value)[] prefs)
		{
			Home = Directory.CreateTempSubdirectory("tumblrlight").FullName;
			Environment.SetEnvironmentVariable("DEVICE_HOME", Home);
			Environment.SetEnvironmentVariable("TUMBLR_DATA", DataFile);
			File.WriteAllText(DataFile, Data.Replace("EXTRA", extraPosts));
			File.Copy(Path.Combine(AppContext.BaseDirectory, "sample", "photo.png"), Path.Combine(Home, "photo.png"));
			File.WriteAllBytes(Path.Combine(Home, "video.mp4"), Mp4(320, 180));
			var values = prefs.ToDictionary(p => p.Key, p => p.Value);
			if (signedIn) { values["accessTokenKey"] = "key"; values["accessTokenSecret"] = "secret"; }
			Directory.CreateDirectory(Path.Combine(Home, "shared_prefs"));
			File.WriteAllText(Path.Combine(Home, "shared_prefs", "TumblrLight.json"), JsonSerializer.Serialize(values));
			TumblrHelper.dicFollwedBlogs.Clear();
			TumblrHelper.dicPostNotes.Clear();
			return Restart();
		}

		/// <summary>Starts the app again on the same phone.</summary>
		public static string Restart()
		{
			Screen.Boot();
			return Screen.Show();
		}

		/// <summary>From now on the service fails every request, as with the network down.</summary>
		public static void ServiceDown()
		{
			File.WriteAllText(Path.Combine(Home, "down.json"), "down");
			Environment.SetEnvironmentVariable("TUMBLR_DATA", Path.Combine(Home, "down.json"));
		}

		/// <summary>Runs commands as a user would; each must find its target and crash nothing.</summary>
		public static string Run(params string[] commands)
		{
			foreach (var command in commands)
			{
				Assert.Null(Screen.Run(command));
				Assert.Empty(StandIn.Phone.Crashes);
			}
			return Screen.Show();
		}

		public static T View<T>(string id) where T : View =>
			Screen.Views().OfType<T>().First(v => StandIn.Phone.ResourceName("Id", v.Id) == id);

		public static string Page(string webview) => Screen.PageText(View<WebView>(webview).Data);

		/// <summary>Runs the page's own onclick handler that is given.</summary>
		public static string Click(string webview, string handler)
		{
			var n = Screen.Handlers(View<WebView>(webview)).IndexOf(handler);
			Assert.True(n >= 0, "the page has no handler " + handler);
			return Run("click " + (n + 1));
		}

		public static TumblrService.State Saved() =>
			JsonSerializer.Deserialize<TumblrService.State>(File.ReadAllText(DataFile), new JsonSerializerOptions(JsonSerializerDefaults.Web));

		public static JsonElement Prefs() =>
			JsonDocument.Parse(File.ReadAllText(Path.Combine(Home, "shared_prefs", "TumblrLight.json"))).RootElement;

		public static string FileUrl(string name) => new Uri(Path.Combine(Home, name)).AbsoluteUri;

		/// <summary>An MP4 file with one track header of the given frame size.</summary>
		public static byte[] Mp4(int width, int height)
		{
			var tkhd = new byte[92];
			BitConverter.GetBytes(92).Reverse().ToArray().CopyTo(tkhd, 0);
			"tkhd"u8.ToArray().CopyTo(tkhd, 4);
			BitConverter.GetBytes(width << 16).Reverse().ToArray().CopyTo(tkhd, 84);
			BitConverter.GetBytes(height << 16).Reverse().ToArray().CopyTo(tkhd, 88);
			return tkhd;
		}
	}
}

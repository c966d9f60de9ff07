/*
 * Drives the app end to end through the Phone helpers, one rule per test. Each test calls Start
 * for a fresh home, data file and preferences, acts with Run, Click or a direct activity start,
 * and checks the screen text, views, saved preferences or data file. Settings.settings, the
 * TumblrHelper dictionaries and the environment variables are shared static state. Start resets
 * them, which is why test parallelization is disabled for the assembly.
 */
using System.Linq;
using Android.Content;
using Android.Widget;
using TumblrLight;
using TumblrLight.Common;
using Xunit;
using static Tests.Phone;

namespace Tests
{
	/// <summary>The rules and branches that the jobs rest on.</summary>
	public class RuleTests
	{
		[Fact]
		public void FilterStartUpForcesAllOnWhenEverySwitchIsOffAndReadsTypesOnlyWhenAllIsOff()
		{
			// Only switchShowText is stored, as false, so no switch is on; startup turns switchAll
			// on and writes it back to the preferences.
			Start(prefs: ("switchShowText", false));
			Assert.True(Prefs().GetProperty("switchAll").GetBoolean());
			Assert.True(Settings.settings.DasboardSettings.ShowAll);

			// With switchAll on, the type switches are not read, so ShowText stays false though it
			// is stored true.
			Start(prefs: new[] { ("switchAll", (object)true), ("switchShowText", true) });
			Assert.False(Settings.settings.DasboardSettings.ShowText);

			// With switchAll stored false, each type switch is read, and the stored false is kept.
			Start(prefs: new[] { ("switchAll", (object)false), ("switchShowQuote", true) });
			Assert.False(Settings.settings.DasboardSettings.ShowAll);
			Assert.True(Settings.settings.DasboardSettings.ShowQuote);
			Assert.False(Prefs().GetProperty("switchAll").GetBoolean());
		}

		[Fact]
		public void DashboardAsksForOnePostTypeChosenFromTheSwitches()
		{
			// Each case pairs the switches turned on with the markers the dashboard then shows.
			// Only one type is asked for, so "Video Text Quote" shows just "Clip" and adding
			// Pictures shows just "Sunset".
			var cases = new[]
			{
				("Text", "Welcome Mine"), ("Video Text", "Clip"), ("Video Text Quote", "Clip"), ("Video Text Quote Pictures", "Sunset"),
				("Video Audio", "Clip"), ("Video Audio Pictures", "Sunset"), ("Video", "Clip"), ("Quote Pictures Audio", "Sunset"),
				("Quote", "Be brief"), ("Pictures", "Sunset"), ("Audio", "Song"),
			};
			// The expected text follows this array's order, not the page's order.
			var markers = new[] { "Welcome", "Mine", "Clip", "Sunset", "Be brief", "Song" };
			foreach (var (switches, shown) in cases)
			{
				Start(prefs: switches.Split(' ').Select(s => ("switchShow" + s, (object)true)).ToArray());
				var page = Page("webviewDashboard");
				Assert.Equal(shown, string.Join(" ", markers.Where(page.Contains)));
			}
		}

		[Fact]
		public void SettingsTurnsAllOffForATypeAndKeepsEverySavedTypeWhenOpenedAgain()
		{
			Start();
			// Turning a type on turns All off.
			Run("tab settings", "tap switchText");
			Assert.False(View<Switch>("switchAll").Checked);
			// Tapping All while a type is still on leaves All off.
			Run("tap switchAll");
			Assert.False(View<Switch>("switchAll").Checked);
			Run("tap switchVideo");
			// After the restart, both type switches must have been saved.
			Restart();
			Run("tab settings");
			Assert.True(View<Switch>("switchText").Checked && View<Switch>("switchVideo").Checked);
			// Once every type is off, All can be turned on again, and switchShowVideo is saved as
			// false.
			Run("tap switchText", "tap switchVideo", "tap switchAll");
			Assert.True(View<Switch>("switchAll").Checked);
			Assert.True(Prefs().GetProperty("switchAll").GetBoolean());
			Assert.False(Prefs().GetProperty("switchShowVideo").GetBoolean());
		}

		[Fact]
		public void ShowNextPostsMovesTheOffsetByThePageSizeAndRefreshStartsAgain()
		{
			// Adds twelve staff text posts, ids and times 101 to 112, so they are newer than every
			// stored post; the doubled braces keep literal braces in the format string.
			var extra = string.Concat(Enumerable.Range(1, 12).Select(i => string.Format(@",{{""id"":{0},""blog"":""staff"",""type"":""text"",""reblogKey"":""x"",""time"":{0},""title"":""P{0}"",""likes"":[]}}", 100 + i)));
			Start(extraPosts: extra);
			Assert.Contains("P112", Page("webviewDashboard"));
			// A page holds ten posts, P112 down to P103.
			Assert.DoesNotContain("P102", Page("webviewDashboard"));
			Click("webviewDashboard", "NativeInvoker.requestNextPosts();");
			var page = Page("webviewDashboard");
			Assert.StartsWith("staff\nP102", page);
			Assert.Contains("Welcome", page);
			Assert.DoesNotContain("P103", page);
			Run("refresh swipe_container1");
			Assert.StartsWith("staff\nP112", Page("webviewDashboard"));

			var likes = string.Join(",", Enumerable.Range(101, 12));
			var liked = System.IO.Path.Combine(Home, "liked.json");
			// Swaps the user's likes for the twelve new ids in a copy of the data file, then
			// points the app at that copy.
			System.IO.File.WriteAllText(liked, System.IO.File.ReadAllText(DataFile).Replace("\"likes\":[3]", "\"likes\":[" + likes + "]"));
			System.Environment.SetEnvironmentVariable("TUMBLR_DATA", liked);
			Restart();
			Run("tab likes");
			Assert.Equal(10, Page("webview").Split('\n').Count(l => l.StartsWith("P")));
			Click("webview", "NativeInvoker.requestNextPosts();");
			// The second page of likes holds only the two remaining posts.
			Assert.Equal("P102 P101", string.Join(" ", Page("webview").Split('\n').Where(l => l.StartsWith("P"))));
		}

		[Fact]
		public void SignInRefusesACallbackWithoutTheVerifierOrWithAnotherToken()
		{
			Start(signedIn: false);
			// The login page URL carries the request token after its first '='.
			var token = View<Android.Webkit.WebView>("webViewLogin").Url.Split('=')[1];
			// The first callback lacks the verifier; the second has one but names another token.
			foreach (var callback in new[] { "?oauth_token=" + token, "?oauth_token=other&oauth_verifier=yes" })
			{
				Assert.Null(Device.Screen.Run("open http://localhost/loginSuccess.html" + callback));
				Assert.Contains("The sign-in was not authorized", Device.Screen.Show());
				Assert.IsType<LoginActivity>(StandIn.Phone.Top);
				Assert.False(Prefs().TryGetProperty("accessTokenKey", out _));
			}
		}

		[Fact]
		public void FollowAndUnfollowByUrlKeepOneNameForTheBlog()
		{
			Start();
			// Follows by an https URL with a trailing slash and later unfollows by an http URL
			// without one; both must resolve to "other".
			var screen = Run("tab search", "tap radioBlog", "type txtSearch other", "tap btnSearch", "js NativeInvoker.followBlog('https://other.tumblr.com/')");
			Assert.Contains("toast: Followed \"https://other.tumblr.com/\"", screen);
			Assert.True(TumblrHelper.dicFollwedBlogs["other"]);
			Assert.Contains("other", Saved().Following);
			Assert.Contains("[Unfollow]", Page("webviewSearch"));
			Run("js NativeInvoker.unfollowBlog('http://other.tumblr.com')");
			// Unfollowing removes the entry rather than setting it false.
			Assert.Empty(TumblrHelper.dicFollwedBlogs);
			Assert.DoesNotContain("other", Saved().Following);
			Assert.Contains("[Follow]", Page("webviewSearch"));
		}

		[Fact]
		public void DeleteAsksFirstAndNoDeletesNothing()
		{
			Start(prefs: ("primaryBlogName", "me"));
			Run("refresh swipe_container1");
			Click("webviewDashboard", "NativeInvoker.deletePost('me', '6');");
			// Answering No must leave post 6 in the data file.
			Run("dialog No");
			Assert.Contains(Saved().Posts, p => p.Id == 6);
			Click("webviewDashboard", "NativeInvoker.deletePost('me', '6');");
			Assert.Contains("toast: Deleting post", Run("dialog Yes"));
			Assert.DoesNotContain(Saved().Posts, p => p.Id == 6);
		}

		[Fact]
		public void SearchPrefersTheTagExtraOverTheBlogName()
		{
			Start();
			// Both extras are given; the tag wins, so "Elsewhere", a post from the blog other
			// tagged news, shows rather than posts from pics.
			var intent = new Intent(StandIn.Phone.Top, typeof(SearchActivity)).PutExtra("tag", "news").PutExtra("blogName", "pics");
			StandIn.Phone.Do(() => StandIn.Phone.Top.StartActivity(intent));
			Assert.True(View<RadioButton>("radioTag").Checked);
			Assert.Contains("Elsewhere", Page("webviewSearch"));
		}
	}
}

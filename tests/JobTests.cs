using System.IO;
using System.Linq;
using Android.Content.PM;
using Android.Webkit;
using Android.Widget;
using TumblrLight;
using TumblrLight.Activities;
using TumblrLight.Activities.MakePostActivities;
using TumblrLight.Common;
using Xunit;
using static Tests.Phone;

namespace Tests
{
	/// <summary>One test a job of ../shared/DESIGN.md, started as the program starts it.</summary>
	public class JobTests
	{
		static object Top => StandIn.Phone.Top;

		[Fact]
		public void Job01_SignInKeepsTheTokenAndLaterStartsGoStraightToTheTabs()
		{
			Start(signedIn: false);
			var url = View<WebView>("webViewLogin").Url;
			Assert.StartsWith("https://www.tumblr.com/oauth/authorize?oauth_token=", url);
			// The token is taken as the text after the only '=' in the authorize URL; for example,
			// "...authorize?oauth_token=abc" gives "abc".
			var screen = Run("open http://localhost/loginSuccess.html?oauth_token=" + url.Split('=')[1] + "&oauth_verifier=yes");
			Assert.Contains("toast: Login success!", screen);
			Assert.IsType<MainActivity>(Top);
			Assert.Single(StandIn.Phone.Stack);
			Assert.NotNull(Prefs().GetProperty("accessTokenKey").GetString());
			Restart();
			Assert.IsType<MainActivity>(Top);
		}

		[Fact]
		public void Job02_MainScreenReadsTheAssetsAndOpensFiveTabs()
		{
			// The css and script checks look at the static strings in TumblrHelper, and ShowAll is
			// the dashboard filter expected before any setting changes.
			var screen = Start();
			Assert.Contains("tabs: *dashboard likes following search settings", screen);
			Assert.Contains("max-width: 1080px", TumblrHelper.css);
			Assert.Contains("function swapHeart", TumblrHelper.script);
			Assert.True(Settings.settings.DasboardSettings.ShowAll);
		}

		[Fact]
		public void Job03_DashboardShowsFollowedAndOwnPostsNewestFirstAndOpensBlogsAndMakeAPost()
		{
			Start();
			var page = Page("webviewDashboard");
			Assert.DoesNotContain("Elsewhere", page);
			// Dashboard sorts by Time, newest first, so this order requires Mine to be newer than
			// Clip and Clip newer than Welcome. Elsewhere is absent because only followed and own
			// blogs feed the dashboard, though Job06 finds it by tag.
			Assert.True(page.IndexOf("Mine") < page.IndexOf("Clip") && page.IndexOf("Clip") < page.IndexOf("Welcome"));
			Run("open https://staff.tumblr.com/post/1");
			Assert.IsType<SearchActivity>(Top);
			Assert.Contains("Staff", Page("webviewSearch"));
			Run("back", "tap fab");
			Assert.IsType<MakePostsTabsActivity>(Top);
			ServiceDown();
			// A failed refresh must show a toast and also clear Refreshing, or the spinner would
			// keep turning.
			Assert.Contains("toast: ", Run("back", "refresh swipe_container1"));
			Assert.False(View<Android.Support.V4.Widget.SwipeRefreshLayout>("swipe_container1").Refreshing);
		}

		[Fact]
		public void Job04_LikesShowsTheUsersLikesOrABlogsLikes()
		{
			Start();
			Run("tab likes");
			// The whole page is compared, so it must hold exactly the user's one liked post, shown
			// with the filled heart because Liked is "True".
			Assert.Equal("staff\nBe brief — Someone\n0 notes [image heart_on.png] [Reblog] [Share]\n[Show next posts]", Page("webview"));
			Run("js NativeInvoker.loadBlogLikes('staff')");
			Assert.IsType<LikesActivity>(Top);
			Assert.Contains("Sunset", Page("webview"));
			// Staff's own likes list holds Sunset but not the user's Be brief, which shows that
			// the blog's likes, not the user's, were loaded.
			Assert.DoesNotContain("Be brief", Page("webview"));
			// The service's "not found" message reaches the toast word for word through the
			// faulted task.
			Assert.Contains("toast: Blog \"nosuchblog\" not found", Run("js NativeInvoker.loadBlogLikes('nosuchblog')"));
			ServiceDown();
			Assert.Contains("toast: ", Run("back", "back", "refresh swipeLayout"));
			Assert.False(View<Android.Support.V4.Widget.SwipeRefreshLayout>("swipeLayout").Refreshing);
		}

		[Fact]
		public void Job05_FollowingListsTheBlogsWithTheirCountAndANameOpensTheBlog()
		{
			Start();
			Run("tab following");
			// The count is Followings.Count, and the names keep the order in which the Following
			// list holds them.
			Assert.Equal("Following: 2\nStaff (staff)\nPics (pics)", Page("webview"));
			Click("webview", "NativeInvoker.blogInfo('pics');");
			Assert.IsType<SearchActivity>(Top);
			Assert.True(View<RadioButton>("radioBlog").Checked);
			Assert.Contains("[Unfollow] [Posts] [Likes]", Page("webviewSearch"));
			// Start is called again so that the following tab is loaded anew while the service is
			// down.
			Start();
			ServiceDown();
			Assert.Contains("toast: ", Run("tab following"));
		}

		[Fact]
		public void Job06_SearchFindsTaggedPostsOrABlog()
		{
			Start();
			Run("tab search", "type txtSearch news", "tap btnSearch");
			var page = Page("webviewSearch");
			// Tagged searches every blog, followed or not, and it ignores a leading '#' and letter
			// case.
			Assert.Contains("Welcome", page);
			Assert.Contains("Elsewhere", page);
			Assert.DoesNotContain("Sunset", page);
			Run("tap radioBlog", "type txtSearch other", "tap btnSearch");
			// "1 posts" comes from BlogInfo.PostsCount, and [Follow] shows that Followed is false
			// for a blog not in the Following list.
			Assert.Contains("Other\nother\n1 posts\n[Follow] [Posts] [Likes]", Page("webviewSearch"));
			Run("js NativeInvoker.searchTag('news')");
			Assert.Contains("Elsewhere", Page("webviewSearch"));
		}

		[Fact]
		public void Job07_SettingsSavesTheFilterAndTheBlogNameAndLogsOut()
		{
			Start();
			// The blog name is typed with a trailing space, and the stored value is expected to be
			// "me", so the app trims it.
			Run("tab settings", "tap switchText", "type txtBlogName me ");
			Assert.False(Prefs().GetProperty("switchAll").GetBoolean());
			Assert.True(Prefs().GetProperty("switchShowText").GetBoolean());
			Assert.Equal("me", Prefs().GetProperty("primaryBlogName").GetString());
			Run("tab dashboard", "refresh swipe_container1");
			var page = Page("webviewDashboard");
			Assert.Contains("Welcome", page);
			// With only text posts shown, the photo post Sunset drops out, and [Delete] appears
			// once the primary blog name names one of the user's own blogs.
			Assert.DoesNotContain("Sunset", page);
			Assert.Contains("[Delete]", page);
			Run("tab settings", "tap btnLogout");
			// Logout must empty the activity stack and drop the access token, so the next start
			// shows the login screen.
			Assert.Empty(StandIn.Phone.Stack);
			Assert.False(Prefs().TryGetProperty("accessTokenKey", out _));
			Restart();
			Assert.IsType<LoginActivity>(Top);
		}

		[Fact]
		public void Job08_AboutShowsTheCredits()
		{
			Start();
			Run("tab settings", "tap btnAbout");
			Assert.IsType<AboutActivity>(Top);
			Assert.Contains("TumblrSharp API is licensed by MIT", Page("webview"));
		}

		[Fact]
		public void Job09_BlogFeedShowsOneBlogsPostsAndABlogLinkOpensItsPage()
		{
			Start();
			// The blog feed must list only pics posts, so the dashboard's Welcome must not show.
			Click("webviewDashboard", "NativeInvoker.loadBlogPosts('pics');");
			Assert.IsType<BlogFeedActivity>(Top);
			var page = Page("webview");
			Assert.Contains("Song", page);
			Assert.Contains("Sunset", page);
			Assert.DoesNotContain("Welcome", page);
			Run("open https://staff.tumblr.com/");
			// The opened blog URL goes into the search box without its trailing slash, and the
			// blog's page shows its post count.
			Assert.Equal("https://staff.tumblr.com", View<EditText>("txtSearch").Text);
			Assert.Contains("Staff\nstaff News\n3 posts", Page("webviewSearch"));
		}

		[Fact]
		public void Job10_PostActionsLikeShowNotesAndShare()
		{
			Start();
			Click("webviewDashboard", "swapHeart(this); NativeInvoker.likePost('1', 'k1', 'heart_on.png');");
			// A like goes straight to the service, which saves post 1 in the user's Likes.
			Assert.Contains(1L, Saved().Likes);
			// The refresh is needed before the notes are shown, so that they include the new like,
			// which Like adds after the earlier pics note.
			Run("refresh swipe_container1", "js NativeInvoker.showPostNotes('1')");
			Assert.Equal("pics: like\nme: like", StandIn.Phone.Dialogs.Single().Message);
			Run("dialog OK", "js NativeInvoker.likePost('1', 'k1', 'heart_off.png')");
			// Unliking with the same reblog key removes the id again; a wrong key would fault with
			// "not found".
			Assert.DoesNotContain(1L, Saved().Likes);
			var screen = Run("js NativeInvoker.sharePost('https://staff.tumblr.com/post/1')");
			Assert.Contains("started: android.intent.action.CHOOSER android.intent.extra.INTENT=android.intent.action.SEND text/plain android.intent.extra.TEXT=https://staff.tumblr.com/post/1", screen);
		}

		[Fact]
		public void Job11_ReblogWithACommentPostsItAndAddsANote()
		{
			Start();
			Click("webviewDashboard", "NativeInvoker.reblogPost('pics', '2', 'k2', '');");
			Assert.IsType<ReblogActivity>(Top);
			var screen = Run("type txtComment It's lovely", "tap btnReblog");
			Assert.Contains("toast: Reblog success", screen);
			Assert.IsType<MainActivity>(Top);
			var data = Saved();
			// SitePage appends the comment to the original body after a newline. The apostrophe in
			// "It's" has to survive escaping into the page script and Regex.Unescape on the way
			// back.
			Assert.Contains(data.Posts, p => p.Blog == "me" && p.Type == "photo" && p.Body == "Sunset\nIt's lovely");
			Assert.Contains(data.Posts.Single(p => p.Id == 2).Notes, n => n.Blog == "me" && n.Type == "reblog");
		}

		[Fact]
		public void Job12_ImageFullscreenSavesTheImage()
		{
			Start();
			var dashboard = View<WebView>("webviewDashboard");
			Click("webviewDashboard", "NativeInvoker.showImageFullscreen('pics', '" + FileUrl("photo.png") + "');");
			Assert.IsType<ShowImageFullscreenActivity>(Top);
			var screen = Click("webview", "NativeInvoker.saveCurrentImage();");
			// Exactly one file must land in Downloads, and it must keep the .png extension and the
			// source's bytes.
			var saved = Directory.GetFiles(Path.Combine(Home, "sdcard", "TumblrLight", "Downloads")).Single();
			Assert.Contains("toast: " + saved, screen);
			Assert.EndsWith(".png", saved);
			Assert.Equal(File.ReadAllBytes(Path.Combine(Home, "photo.png")), File.ReadAllBytes(saved));
			// Another image tapped while the single-instance screen is still open, as after a task switch
			File.WriteAllBytes(Path.Combine(Home, "other.gif"), "GIF89a"u8.ToArray());
			StandIn.Phone.Do(() => StandIn.Phone.RunScript(dashboard, "NativeInvoker.showImageFullscreen('pics', '" + FileUrl("other.gif") + "');"));
			Assert.Equal("[image other.gif]\n[Save]", Page("webview"));
			Click("webview", "NativeInvoker.saveCurrentImage();");
			Assert.Equal("GIF89a"u8.ToArray(), File.ReadAllBytes(Directory.GetFiles(Path.Combine(Home, "sdcard", "TumblrLight", "Downloads"), "*.gif").Single()));
			StandIn.Phone.Do(() => StandIn.Phone.RunScript(dashboard, "NativeInvoker.showImageFullscreen('pics', '" + FileUrl("missing.png") + "');"));
			// A missing source file must give a toast, not an error dialog.
			Assert.Contains("toast: Could not find file", Click("webview", "NativeInvoker.saveCurrentImage();"));
			Assert.Empty(StandIn.Phone.Dialogs);
		}

		[Fact]
		public void Job13_VideoPlayerTurnsToTheVideosShape()
		{
			Start();
			Click("webviewDashboard", "NativeInvoker.showVideo('" + FileUrl("video.mp4") + "');");
			Assert.IsType<DisplayVideoActivity>(Top);
			Assert.True(View<VideoView>("VideoView").Playing);
			Assert.Equal(ScreenOrientation.Landscape, StandIn.Phone.Top.RequestedOrientation);
			// Mp4(180, 320) must give a video taller than wide, since the player is then expected
			// to turn to portrait.
			File.WriteAllBytes(Path.Combine(Home, "tall.mp4"), Mp4(180, 320));
			Run("back", "js NativeInvoker.showVideo('" + FileUrl("tall.mp4") + "')");
			Assert.Equal(ScreenOrientation.Portrait, StandIn.Phone.Top.RequestedOrientation);
		}

		[Fact]
		public void Job14_MakeAPostPostsATextAndAPhotoAndShowsWhatTheServiceRefuses()
		{
			Start(prefs: ("primaryBlogName", "me"));
			Run("tap fab", "type txtTextPostTitle Hi", "type txtTextPost Some text", "type txtTextPostTags a, b,", "tap btnMakeTextPost");
			Assert.Contains(Saved().Posts, p => p.Blog == "me" && p.Title == "Hi" && p.Body == "Some text" && p.Tags.SequenceEqual(new[] { "a", "b" }));
			var screen = Run("tab photo", "tap btnMakeImagePost");
			// With no file chosen, Create refuses the photo post, and its message shows as a
			// toast.
			Assert.Contains("toast: A photo post needs a file", screen);
			screen = Run("tap btnImagePostChoose", "pick " + Path.Combine(Home, "photo.png"), "type txtImagePostCaption Mine too", "tap btnMakeImagePost");
			Assert.Contains("toast: Posted", screen);
			var photo = Saved().Posts.Single(p => p.Body == "Mine too");
			// Create copies the upload into the uploads folder beside the data file and stores its
			// file URL, so the bytes must match the picked file.
			Assert.Equal(File.ReadAllBytes(Path.Combine(Home, "photo.png")), File.ReadAllBytes(new System.Uri(photo.Url).LocalPath));
			Run("back", "refresh swipe_container1");
			// The upload is named after the post id, and the newest own post comes first on the
			// dashboard.
			Assert.StartsWith("me\n[image " + photo.Id + ".png] Mine too", Page("webviewDashboard"));
		}
	}
}

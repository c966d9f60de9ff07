/*
 * Holds what the app's screens share: credentials, page style and script, screen size, the primary
 * blog's name, fetched notes and followed blogs. Each Tumblr call is a thin wrapper over a freshly
 * built client, so accessToken must be set before the first call. Calls that name a blog pass it
 * through BlogName, so a URL or a bare name both work. Dashboard and blog post fetches record
 * notes in dicPostNotes through KeepNotes. GetHtmlTable and GetHtmlTableAsync build HTML pages
 * whose onclick handlers call back through the NativeInvoker object that
 * ApplyCommonSettingsToWebView registers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.Webkit;
using DontPanic.TumblrSharp;
using DontPanic.TumblrSharp.Client;
using DontPanic.TumblrSharp.OAuth;
using IM.Delight.Android.Webview;
using TumblrLight.Activities;

namespace TumblrLight.Common
{
	/// <summary>
	/// Shared state of the screens and their calls to the Tumblr service. Every call makes its client
	/// from the consumer credentials and the access token that LoginActivity set.
	/// </summary>
	public static class TumblrHelper
	{
		public static string consumerKey = "YOUR_CONSUMER_KEY";
		public static string consumerSecret = "YOUR_CONSUMER_SECRET";
		/// <summary>
		/// Client reads whatever value this holds at the moment of each call.
		/// </summary>
		public static Token accessToken;

		// Page style and script, read from the assets by MainActivity and embedded in every page.
		public static string css;
		public static string script;
		public static int screenWidth;
		public static int screenHeight;

		/// <summary>
		/// Prefills the post screens' blog field, and GetHtmlTable compares it with each post's
		/// blog to decide whether to show Delete; null or empty hides every Delete button.
		/// </summary>
		public static string PrimaryBlogName;

		/// <summary>
		/// A blog's own URL; group 1 is the blog's name. The site's own pages (www) don't match.
		/// </summary>
		public static string tumblrBlogUrlRegex = @"https?://(?!www\.)([A-Za-z0-9-]+)\.tumblr\.com";

		/// <summary>
		/// Unlike PageHead, this page embeds neither css nor script.
		/// </summary>
		public static string loadingWheelHtml = "<!DOCTYPE html><html><head><meta charset='UTF-8'></head><body><div class='loading' style='text-align:center; margin-top:40%'>Loading...</div></body></html>";

		// Notes of each fetched post as text, and the blogs followed from the app, by name.
		public static Dictionary<long, string> dicPostNotes = new Dictionary<long, string>();
		/// <summary>
		/// Only keys are read (GetHtmlTableAsync uses ContainsKey), so any entry marks a blog as
		/// followed, whatever its bool value.
		/// </summary>
		public static Dictionary<string, bool> dicFollwedBlogs = new Dictionary<string, bool>();

		/// <summary>
		/// A new client on every access, so a changed accessToken takes effect on the next call.
		/// </summary>
		static TumblrClient Client
		{
			get { return new TumblrClientFactory().Create<TumblrClient>(consumerKey, consumerSecret, accessToken); }
		}

		// A blog given by URL or by name, reduced to its name as NativeInvoker.FollowBlog does.
		static string BlogName(string blog)
		{
			return blog.Replace("http://", string.Empty).Replace("https://", string.Empty).Replace(".tumblr.com", string.Empty).Replace("/", string.Empty);
		}

		internal static void ApplyCommonSettingsToWebView(ref AdvancedWebView webview, NativeInvoker invoker, WebChromeClient chromeClient = null)
		{
			webview.Settings.JavaScriptEnabled = true;
			// This name must match the object that the generated onclick handlers call, such as
			// NativeInvoker.likePost.
			webview.AddJavascriptInterface(invoker, "NativeInvoker");
			// Falls back to a default WebChromeClient, so the view always has one set.
			webview.SetWebChromeClient(chromeClient ?? new WebChromeClient());
		}

		public static async Task<BasePost[]> GetDashboardPosts(long sinceId, long offset, int count, PostType type, bool includeReblogInfo, bool includeNotesInfo)
		{
			return KeepNotes(await Client.GetDashboardPostsAsync(sinceId, offset, count, type, includeReblogInfo, includeNotesInfo));
		}

		/// <summary>
		/// Unlike GetDashboardPosts and GetPosts, tagged posts skip KeepNotes, so their notes never
		/// reach dicPostNotes.
		/// </summary>
		public static Task<BasePost[]> GetTaggedPosts(string tag)
		{
			return Client.GetTaggedPostsAsync(tag);
		}

		public static async Task<Posts> GetPosts(string blogName, long offset, int count, PostType type, bool includeReblogInfo, bool includeNotesInfo, PostFilter filter, string tag)
		{
			var posts = await Client.GetPostsAsync(BlogName(blogName), offset, count, type, includeReblogInfo, includeNotesInfo, filter, tag);
			// Only the posts array gets its notes kept; the Posts wrapper is returned whole.
			KeepNotes(posts.Result);
			return posts;
		}

		public static Task<Likes> GetLikes(long offset, int count)
		{
			return Client.GetLikesAsync(offset, count);
		}

		public static Task<Likes> GetBlogLikes(string blogName, long offset, int count)
		{
			return Client.GetBlogLikesAsync(BlogName(blogName), offset, count);
		}

		public static Task<Followings> GetFollowing(long offset, int count)
		{
			return Client.GetFollowingAsync(offset, count);
		}

		public static Task<BlogInfo> GetBlogInfo(string blogName)
		{
			return Client.GetBlogInfoAsync(BlogName(blogName));
		}

		public static Task Like(long id, string reblogKey)
		{
			return Client.LikeAsync(id, reblogKey);
		}

		public static Task Unlike(long id, string reblogKey)
		{
			return Client.UnlikeAsync(id, reblogKey);
		}

		public static Task DeletePost(string blogName, long id)
		{
			return Client.DeletePostAsync(BlogName(blogName), id);
		}

		/// <summary>
		/// Takes a URL such as blogInfo.Url from the blog page's Follow button; BlogName cuts it
		/// down to the name.
		/// </summary>
		public static Task FollowBlog(string blogUrl)
		{
			return Client.FollowAsync(BlogName(blogUrl));
		}

		public static Task UnfollowBlog(string blogUrl)
		{
			return Client.UnfollowAsync(BlogName(blogUrl));
		}

		public static Task CreatePost(string blogName, PostData postData)
		{
			return Client.CreatePostAsync(BlogName(blogName), postData);
		}

		// Posts fetched with notes info leave their notes as text for NativeInvoker.showPostNotes.
		static BasePost[] KeepNotes(BasePost[] posts)
		{
			// Posts fetched without notes info have null Notes and are skipped, so an earlier
			// entry for that id stays in place.
			foreach (var post in posts.Where(p => p.Notes != null))
			{
				// An empty notes array still records "No notes"; otherwise each note becomes one
				// "blogname: type" line, so two notes give two lines joined by a newline. A later
				// fetch of the same post overwrites its entry.
				dicPostNotes[post.Id] = post.Notes.Length == 0 ? "No notes" : string.Join("\n", post.Notes.Select(n => string.Format("{0}: {1}", n.BlogName, n.Type)));
			}
			return posts;
		}

		static string Html(string text)
		{
			// Null becomes an empty string, so a missing title or caption renders as nothing.
			return WebUtility.HtmlEncode(text ?? string.Empty);
		}

		// A string argument of a page handler: JavaScript-escaped, then HTML-encoded for the attribute.
		static string Arg(object value)
		{
			// The order matters: the browser HTML-decodes the attribute first and then parses the
			// JavaScript, so a quote inside a tag reaches the handler as text and does not end the
			// string literal.
			return Html(FollowingActivity.EscapeJsString(value?.ToString()));
		}

		static string PageHead()
		{
			// Opens the body and the table. A null css or script is formatted as empty, so both
			// must be loaded before the first page is built.
			return string.Format("<!DOCTYPE html><html><head><meta charset='UTF-8'><meta name='viewport' content='width=device-width, initial-scale=1.0'><style>{0}</style><script>{1}</script></head><body><table border=0>", css, script);
		}

		/// <summary>
		/// A page with one table row a post; the table is left open for the caller's "Show next posts" row.
		/// </summary>
		public static string GetHtmlTable(Context context, BasePost[] posts)
		{
			StringBuilder sb = new StringBuilder(PageHead());
			// A null posts array gives the page head and an empty, open table.
			foreach (var post in posts ?? new BasePost[0])
			{
				// The name is encoded once for display and once, through Arg, as the handler's
				// argument.
				sb.AppendFormat("<tr><td class='post'><label class='blog' onclick=\"NativeInvoker.loadBlogPosts('{0}');\">{1}</label><br/>", Arg(post.BlogName), Html(post.BlogName));
				// Post kinds not listed below still get the blog name, tags and action row, but no
				// body.
				if (post is TextPost text)
				{
					sb.AppendFormat("<h3>{0}</h3><p>{1}</p>", Html(text.Title), Html(text.Body));
				}
				else if (post is PhotoPost photo)
				{
					sb.AppendFormat("<img src='{0}' onclick=\"NativeInvoker.showImageFullscreen('{1}', '{2}');\" /><p>{3}</p>", Html(photo.PhotoUrl), Arg(post.BlogName), Arg(photo.PhotoUrl), Html(photo.Caption));
				}
				else if (post is QuotePost quote)
				{
					sb.AppendFormat("<blockquote>{0}</blockquote><p>&mdash; {1}</p>", Html(quote.Text), Html(quote.Source));
				}
				else if (post is LinkPost link)
				{
					// A link without a title shows its URL as the text.
					sb.AppendFormat("<a href='{0}'>{1}</a><p>{2}</p>", Html(link.LinkUrl), Html(link.Title ?? link.LinkUrl), Html(link.Description));
				}
				else if (post is VideoPost video)
				{
					sb.AppendFormat("<input type='button' value='Play video' onclick=\"NativeInvoker.showVideo('{0}');\" /><p>{1}</p>", Arg(video.VideoUrl), Html(video.Caption));
				}
				else if (post is AudioPost audio)
				{
					sb.AppendFormat("<audio controls src='{0}'></audio><p>{1}</p>", Html(audio.AudioUrl), Html(audio.Caption));
				}
				foreach (var tag in post.Tags ?? new string[0])
				{
					sb.AppendFormat("<label class='tag' onclick=\"NativeInvoker.searchTag('{0}');\">#{1}</label> ", Arg(tag), Html(tag));
				}
				// Liked is compared with the text "True", so any other value, null included,
				// counts as not liked.
				bool liked = post.Liked == bool.TrueString;
				// The id is a number and goes in unescaped; showPostNotes looks up dicPostNotes by
				// it.
				sb.AppendFormat("<br/><label class='notes' onclick=\"NativeInvoker.showPostNotes('{0}');\">{1} notes</label> ", post.Id, post.NotesCount);
				// The heart starts from the current state, and the fourth argument names the
				// opposite image, the one swapHeart switches to: a liked post shows heart_on and
				// passes heart_off.
				sb.AppendFormat("<span class='actions'><img class='heart' src='{0}' onclick=\"swapHeart(this); NativeInvoker.likePost('{1}', '{2}', '{3}');\" />",
					liked ? "heart_on.png" : "heart_off.png", post.Id, Arg(post.ReblogKey), liked ? "heart_off.png" : "heart_on.png");
				sb.AppendFormat("<input type='button' value='Reblog' onclick=\"NativeInvoker.reblogPost('{0}', '{1}', '{2}', '');\" />", Arg(post.BlogName), post.Id, Arg(post.ReblogKey));
				sb.AppendFormat("<input type='button' value='Share' onclick=\"NativeInvoker.sharePost('{0}');\" />", Arg(post.Url));
				if (!string.IsNullOrEmpty(PrimaryBlogName) && post.BlogName == PrimaryBlogName)
				{
					sb.AppendFormat("<input type='button' value='Delete' onclick=\"NativeInvoker.deletePost('{0}', '{1}');\" />", Arg(post.BlogName), post.Id);
				}
				// Each post closes its own cell and row; the table itself stays open.
				sb.Append("</span></td></tr>");
			}
			return sb.ToString();
		}

		/// <summary>
		/// The blog's page: avatar, title, name, description, post count, Follow or Unfollow, Posts and Likes.
		/// </summary>
		public static Task<string> GetHtmlTableAsync(Context context, BlogInfo blogInfo)
		{
			StringBuilder sb = new StringBuilder(PageHead());
			// A blog with an entry in dicFollwedBlogs shows Unfollow even when blogInfo.Followed
			// is false.
			bool followed = blogInfo.Followed || dicFollwedBlogs.ContainsKey(blogInfo.Name);
			sb.AppendFormat("<tr><td><img src='https://api.tumblr.com/v2/blog/{0}/avatar/128' /></td></tr>", Html(blogInfo.Name));
			sb.AppendFormat("<tr><td><h2>{0}</h2><b>{1}</b><p>{2}</p><p>{3} posts</p></td></tr>", Html(blogInfo.Title), Html(blogInfo.Name), Html(blogInfo.Description), blogInfo.PostsCount);
			// The label and the handler flip together, and the handler gets the blog's URL, not
			// its name.
			sb.AppendFormat("<tr><td class='actions'><input type='button' value='{0}' onclick=\"NativeInvoker.{1}('{2}');\" />", followed ? "Unfollow" : "Follow", followed ? "unfollowBlog" : "followBlog", Arg(blogInfo.Url));
			sb.AppendFormat("<input type='button' value='Posts' onclick=\"NativeInvoker.loadBlogPosts('{0}');\" />", Arg(blogInfo.Name));
			sb.AppendFormat("<input type='button' value='Likes' onclick=\"NativeInvoker.loadBlogLikes('{0}');\" /></td></tr>", Arg(blogInfo.Name));
			// Unlike GetHtmlTable, this page closes its table and document.
			sb.Append("</table></body></html>");
			// The page is built synchronously and wrapped in a completed Task.
			return Task.FromResult(sb.ToString());
		}
	}
}

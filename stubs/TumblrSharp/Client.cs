// Stand-in for the TumblrSharp client library (DontPanic.TumblrSharp): the client calls and result
// types that the app uses, answered by the in-process stand-in Tumblr service (TumblrService.cs).
// Every method returns a finished task; what the service refuses is a faulted task.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DontPanic.TumblrSharp.Client;
using DontPanic.TumblrSharp.OAuth;

namespace DontPanic.TumblrSharp
{
	public enum PostType { All, Text, Quote, Link, Answer, Video, Audio, Photo, Chat }

	public class TumblrClientFactory
	{
		public T Create<T>(string consumerKey, string consumerSecret, Token oAuthToken) where T : TumblrClient =>
			(T)new TumblrClient(consumerKey, consumerSecret, oAuthToken);
	}

	public class BinaryFile
	{
		public BinaryFile(byte[] data, string fileName, string mimeType) { Data = data; FileName = fileName; MimeType = mimeType; }
		public byte[] Data { get; }
		public string FileName { get; }
		public string MimeType { get; }
	}
}

namespace DontPanic.TumblrSharp.Client
{
	public enum PostFilter { Html, Text, Raw, None }

	public class TumblrClient
	{
		/// <summary>
		/// The stub ignores the consumer key, secret and token, while the real client signs each
		/// request with them.
		/// </summary>
		internal TumblrClient(string consumerKey, string consumerSecret, Token oAuthToken) { }

		static Task<T> Run<T>(Func<T> query)
		{
			try { return Task.FromResult(query()); }
			catch (Exception e) { return Task.FromException<T>(e); }
		}

		static Task Run(Action change) => Run(() => { change(); return true; });

		/// <summary>
		/// The stub ignores sinceId and includeReblogInfo, while the real client sends them with
		/// the dashboard request.
		/// </summary>
		public Task<BasePost[]> GetDashboardPostsAsync(long sinceId, long startIndex, int count, PostType type, bool includeReblogInfo, bool includeNotesInfo) =>
			Run(() => TumblrService.Dashboard(startIndex, count, type, includeNotesInfo));

		/// <summary>
		/// The stub ignores includeReblogInfo and filter, while the real client sends them as
		/// request parameters.
		/// </summary>
		public Task<Posts> GetPostsAsync(string blogName, long startIndex, int count, PostType type, bool includeReblogInfo, bool includeNotesInfo, PostFilter filter, string tag) =>
			Run(() => TumblrService.BlogPosts(blogName, startIndex, count, type, includeNotesInfo, tag));

		public Task<BasePost[]> GetTaggedPostsAsync(string tag) => Run(() => TumblrService.Tagged(tag));

		public Task<Likes> GetLikesAsync(long startIndex, int count) => Run(() => TumblrService.Likes(null, startIndex, count));

		public Task<Likes> GetBlogLikesAsync(string blogName, long startIndex, int count) => Run(() => TumblrService.Likes(blogName, startIndex, count));

		public Task<Followings> GetFollowingAsync(long startIndex, int count) => Run(() => TumblrService.Following(startIndex, count));

		public Task<BlogInfo> GetBlogInfoAsync(string blogName) => Run(() => TumblrService.Info(blogName));

		public Task LikeAsync(long postId, string reblogKey) => Run(() => TumblrService.Like(postId, reblogKey, true));

		public Task UnlikeAsync(long postId, string reblogKey) => Run(() => TumblrService.Like(postId, reblogKey, false));

		public Task FollowAsync(string blogUrl) => Run(() => TumblrService.Follow(blogUrl, true));

		public Task UnfollowAsync(string blogUrl) => Run(() => TumblrService.Follow(blogUrl, false));

		public Task DeletePostAsync(string blogName, long postId) => Run(() => TumblrService.Delete(blogName, postId));

		public Task<long> CreatePostAsync(string blogName, PostData postData) => Run(() => TumblrService.Create(blogName, postData));
	}

	/// <summary>A new post: text with a title, or a photo or video file with a caption.</summary>
	public class PostData
	{
		internal string Type, Title, Body;
		internal BinaryFile File;
		internal string[] Tags;

		public static PostData CreateText(string body, string title, IEnumerable<string> tags) =>
			new PostData { Type = "text", Body = body, Title = title, Tags = tags?.ToArray() };

		/// <summary>
		/// The stub drops clickThroughUrl, while the real library keeps it as the photo's link.
		/// </summary>
		public static PostData CreatePhoto(BinaryFile photo, string caption, string clickThroughUrl, IEnumerable<string> tags) =>
			new PostData { Type = "photo", File = photo, Body = caption, Tags = tags?.ToArray() };

		public static PostData CreateVideo(BinaryFile video, string caption, IEnumerable<string> tags) =>
			new PostData { Type = "video", File = video, Body = caption, Tags = tags?.ToArray() };
	}

	public class BaseNote
	{
		public string BlogName { get; set; }
		public string Type { get; set; }
	}

	public class BasePost
	{
		public long Id { get; set; }
		public string BlogName { get; set; }
		public string Type { get; set; }
		public string ReblogKey { get; set; }
		public string Url { get; set; }
		public string[] Tags { get; set; }
		public DateTime Timestamp { get; set; }
		public long NotesCount { get; set; }
		public BaseNote[] Notes { get; set; }
		/// <summary>"True" or "False".</summary>
		public string Liked { get; set; }
	}

	public class TextPost : BasePost
	{
		public string Title { get; set; }
		public string Body { get; set; }
	}

	public class PhotoPost : BasePost
	{
		public string Caption { get; set; }
		public string PhotoUrl { get; set; }
	}

	public class QuotePost : BasePost
	{
		public string Text { get; set; }
		public string Source { get; set; }
	}

	public class LinkPost : BasePost
	{
		public string Title { get; set; }
		public string LinkUrl { get; set; }
		public string Description { get; set; }
	}

	public class VideoPost : BasePost
	{
		public string Caption { get; set; }
		public string VideoUrl { get; set; }
	}

	public class AudioPost : BasePost
	{
		public string Caption { get; set; }
		public string AudioUrl { get; set; }
	}

	public class Posts
	{
		public BasePost[] Result { get; set; }
		public long Count { get; set; }
	}

	public class Likes
	{
		public BasePost[] Result { get; set; }
		public long Count { get; set; }
	}

	public class BlogBase
	{
		public string Name { get; set; }
		public string Title { get; set; }
		public string Url { get; set; }
	}

	public class Followings
	{
		public BlogBase[] Result { get; set; }
		public long Count { get; set; }
	}

	public class BlogInfo : BlogBase
	{
		public string Description { get; set; }
		public long PostsCount { get; set; }
		public bool Followed { get; set; }
	}
}

namespace DontPanic.TumblrSharp.OAuth
{
	public class Token
	{
		public Token(string key, string secret) { Key = key; Secret = secret; }
		public string Key { get; }
		public string Secret { get; }
	}

	/// <summary>Sign-in: a new request token, then an access token for a callback URL that carries
	/// that request token and an oauth_verifier.</summary>
	public class OAuthClient
	{
		public OAuthClient(HmacSha1HashProvider hashProvider, string consumerKey, string consumerSecret) { }

		/// <summary>
		/// The stub ignores callbackUrl and makes the token locally from random GUIDs, while the
		/// real client fetches it from Tumblr.
		/// </summary>
		public Task<Token> GetRequestTokenAsync(string callbackUrl) =>
			Task.FromResult(new Token(Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N")));

		public Task<Token> GetAccessTokenAsync(Token requestToken, string verifierUrl)
		{
			var query = new Uri(verifierUrl).Query.TrimStart('?').Split('&').Select(p => p.Split('=', 2))
				.ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : string.Empty);
			if (!query.TryGetValue("oauth_token", out var key) || key != requestToken.Key || string.IsNullOrEmpty(query.GetValueOrDefault("oauth_verifier")))
				return Task.FromException<Token>(new InvalidOperationException("The sign-in was not authorized"));
			return Task.FromResult(new Token(Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N")));
		}
	}
}

namespace DontPanic.TumblrSharp
{
	/// <summary>
	/// Empty in this stub, while the real provider computes the HMAC-SHA1 request signatures.
	/// </summary>
	public class HmacSha1HashProvider { }
}

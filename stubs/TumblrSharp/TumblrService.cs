// Stand-in for the Tumblr service and its web site, in process, no network. Its state is read from the
// JSON file that TUMBLR_DATA names, else from sample/sample.json beside it, and written back to
// TUMBLR_DATA after each change; uploaded files are kept beside that file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using DontPanic.TumblrSharp.Client;

namespace DontPanic.TumblrSharp
{
	public static class TumblrService
	{
		public class Note { public string Blog { get; set; } public string Type { get; set; } }

		public class Post
		{
			public long Id { get; set; }
			public string Blog { get; set; }
			public string Type { get; set; }
			public string ReblogKey { get; set; }
			public List<string> Tags { get; set; } = new List<string>();
			public long Time { get; set; }
			public string Title { get; set; }
			public string Body { get; set; }
			public string Url { get; set; }
			public string Source { get; set; }
			public List<Note> Notes { get; set; } = new List<Note>();
		}

		public class Blog
		{
			public string Name { get; set; }
			public string Title { get; set; }
			public string Description { get; set; }
			public List<long> Likes { get; set; } = new List<long>();
		}

		public class State
		{
			public string User { get; set; }
			public List<string> UserBlogs { get; set; } = new List<string>();
			public List<Blog> Blogs { get; set; } = new List<Blog>();
			public List<Post> Posts { get; set; } = new List<Post>();
			public List<long> Likes { get; set; } = new List<long>();
			public List<string> Following { get; set; } = new List<string>();
			/// <summary>The last post id given out; ids of deleted posts are not given again.</summary>
			public long LastId { get; set; }
		}

		static readonly JsonSerializerOptions json = new JsonSerializerOptions(JsonSerializerDefaults.Web) { WriteIndented = true };
		static State state;
		static string loadedFrom;

		static string DataPath => Environment.GetEnvironmentVariable("TUMBLR_DATA");
		static string SampleDir => Path.Combine(Path.GetDirectoryName(typeof(TumblrService).Assembly.Location), "sample");

		/// <summary>The service's state, read again when TUMBLR_DATA names another file.</summary>
		internal static State Data
		{
			get
			{
				var path = DataPath;
				if (state == null || path != loadedFrom)
				{
					var file = path != null && File.Exists(path) ? path : Path.Combine(SampleDir, "sample.json");
					state = JsonSerializer.Deserialize<State>(File.ReadAllText(file), json);
					// Media named relative to the data file become file URLs.
					foreach (var post in state.Posts.Where(p => p.Url != null && !p.Url.Contains("://")))
						post.Url = new Uri(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), post.Url))).AbsoluteUri;
					loadedFrom = path;
				}
				return state;
			}
		}

		static void Save()
		{
			// Without TUMBLR_DATA, a change lives only in this process's memory, while the real
			// service keeps it on its servers.
			if (DataPath != null) File.WriteAllText(DataPath, JsonSerializer.Serialize(state, json));
		}

		/// <summary>A blog's name from its name, its host or its URL.</summary>
		static string NameOf(string blog)
		{
			var name = Regex.Replace(blog ?? string.Empty, @"^\w+://", string.Empty).Split('/')[0];
			return name.EndsWith(".tumblr.com") ? name.Substring(0, name.Length - 11) : name;
		}

		static Blog FindBlog(string blog) =>
			Data.Blogs.FirstOrDefault(b => string.Equals(b.Name, NameOf(blog), StringComparison.OrdinalIgnoreCase))
			?? throw new InvalidOperationException(string.Format("Blog \"{0}\" not found", blog));

		static Post FindPost(long id) => Data.Posts.FirstOrDefault(p => p.Id == id) ?? throw new InvalidOperationException(string.Format("Post {0} not found", id));

		static string BlogUrl(string name) => string.Format("https://{0}.tumblr.com/", name);

		static IEnumerable<Post> Newest(IEnumerable<Post> posts, PostType type) =>
			posts.Where(p => type == PostType.All || string.Equals(p.Type, type.ToString(), StringComparison.OrdinalIgnoreCase)).OrderByDescending(p => p.Time);

		static BasePost[] Page(IEnumerable<Post> posts, long offset, int count, bool notes) =>
			posts.Skip((int)offset).Take(count).Select(p => ToPost(p, notes)).ToArray();

		static BasePost ToPost(Post p, bool notes)
		{
			BasePost post;
			switch (p.Type)
			{
				case "text": post = new TextPost { Title = p.Title, Body = p.Body }; break;
				case "photo": post = new PhotoPost { PhotoUrl = p.Url, Caption = p.Body }; break;
				case "quote": post = new QuotePost { Text = p.Body, Source = p.Source }; break;
				case "link": post = new LinkPost { Title = p.Title, LinkUrl = p.Url, Description = p.Body }; break;
				case "video": post = new VideoPost { VideoUrl = p.Url, Caption = p.Body }; break;
				case "audio": post = new AudioPost { AudioUrl = p.Url, Caption = p.Body }; break;
				default: post = new TextPost { Body = p.Body }; break;
			}
			post.Id = p.Id;
			post.BlogName = p.Blog;
			post.Type = p.Type;
			post.ReblogKey = p.ReblogKey;
			post.Url = BlogUrl(p.Blog) + "post/" + p.Id;
			post.Tags = p.Tags.ToArray();
			post.Timestamp = DateTimeOffset.FromUnixTimeSeconds(p.Time).UtcDateTime;
			post.NotesCount = p.Notes.Count;
			post.Notes = notes ? p.Notes.Select(n => new BaseNote { BlogName = n.Blog, Type = n.Type }).ToArray() : null;
			post.Liked = Data.Likes.Contains(p.Id).ToString();
			return post;
		}

		/// <summary>Posts of followed and own blogs, newest first.</summary>
		internal static BasePost[] Dashboard(long offset, int count, PostType type, bool notes) =>
			Page(Newest(Data.Posts.Where(p => Data.Following.Contains(p.Blog) || Data.UserBlogs.Contains(p.Blog)), type), offset, count, notes);

		internal static Posts BlogPosts(string blogName, long offset, int count, PostType type, bool notes, string tag)
		{
			var blog = FindBlog(blogName);
			var posts = Newest(Data.Posts.Where(p => p.Blog == blog.Name && (tag == null || p.Tags.Contains(tag, StringComparer.OrdinalIgnoreCase))), type).ToList();
			return new Posts { Result = Page(posts, offset, count, notes), Count = posts.Count };
		}

		internal static BasePost[] Tagged(string tag) =>
			Page(Newest(Data.Posts.Where(p => p.Tags.Contains(tag?.Trim().TrimStart('#'), StringComparer.OrdinalIgnoreCase)), PostType.All), 0, 20, false);

		/// <summary>The user's likes, or a blog's, the latest like first.</summary>
		internal static Likes Likes(string blogName, long offset, int count)
		{
			var ids = Enumerable.Reverse(blogName == null ? Data.Likes : FindBlog(blogName).Likes).ToList();
			var posts = ids.Select(id => Data.Posts.FirstOrDefault(p => p.Id == id)).Where(p => p != null).ToList();
			return new Likes { Result = Page(posts, offset, count, false), Count = posts.Count };
		}

		internal static Followings Following(long offset, int count)
		{
			var blogs = Data.Following.Select(FindBlog).ToList();
			return new Followings
			{
				Result = blogs.Skip((int)offset).Take(count).Select(b => new BlogBase { Name = b.Name, Title = b.Title, Url = BlogUrl(b.Name) }).ToArray(),
				Count = blogs.Count
			};
		}

		internal static BlogInfo Info(string blogName)
		{
			var blog = FindBlog(blogName);
			return new BlogInfo
			{
				Name = blog.Name,
				Title = blog.Title,
				Description = blog.Description,
				Url = BlogUrl(blog.Name),
				PostsCount = Data.Posts.Count(p => p.Blog == blog.Name),
				Followed = Data.Following.Contains(blog.Name)
			};
		}

		/// <summary>Likes or unlikes a post; a like adds the user's note to it.</summary>
		internal static void Like(long id, string reblogKey, bool like)
		{
			var post = FindPost(id);
			if (post.ReblogKey != reblogKey) throw new InvalidOperationException(string.Format("Post {0} not found", id));
			Data.Likes.Remove(id);
			post.Notes.RemoveAll(n => n.Blog == Data.User && n.Type == "like");
			if (like)
			{
				Data.Likes.Add(id);
				post.Notes.Add(new Note { Blog = Data.User, Type = "like" });
			}
			Save();
		}

		/// <summary>Follows or unfollows a blog given by URL or name.</summary>
		internal static void Follow(string blogUrl, bool follow)
		{
			var blog = FindBlog(blogUrl);
			Data.Following.Remove(blog.Name);
			if (follow) Data.Following.Add(blog.Name);
			Save();
		}

		internal static void Delete(string blogName, long id)
		{
			var post = FindPost(id);
			if (post.Blog != FindBlog(blogName).Name || !Data.UserBlogs.Contains(post.Blog))
				throw new InvalidOperationException("You can't delete this post");
			Data.Posts.Remove(post);
			Save();
		}

		/// <summary>Creates a post on one of the user's blogs; an uploaded file is kept beside the data.</summary>
		internal static long Create(string blogName, PostData data)
		{
			var blog = FindBlog(blogName);
			if (!Data.UserBlogs.Contains(blog.Name)) throw new InvalidOperationException(string.Format("You can't post to \"{0}\"", blog.Name));
			if (data.Type == "text" && string.IsNullOrWhiteSpace(data.Body)) throw new InvalidOperationException("A text post needs a body");
			if (data.Type != "text" && (data.File?.Data == null || data.File.Data.Length == 0)) throw new InvalidOperationException(string.Format("A {0} post needs a file", data.Type));
			var post = Add(blog.Name, data.Type, data.Title, data.Body, null, data.Tags);
			if (data.File != null)
			{
				var dir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(DataPath ?? Path.Combine(Path.GetTempPath(), "tumblr.json"))), "uploads");
				Directory.CreateDirectory(dir);
				var file = Path.Combine(dir, post.Id + Path.GetExtension(data.File.FileName ?? string.Empty));
				File.WriteAllBytes(file, data.File.Data);
				post.Url = new Uri(file).AbsoluteUri;
			}
			Save();
			return post.Id;
		}

		static Post Add(string blog, string type, string title, string body, string source, IEnumerable<string> tags)
		{
			var post = new Post
			{
				Id = Data.LastId = Math.Max(Data.LastId, Data.Posts.Select(p => p.Id).DefaultIfEmpty(0).Max()) + 1,
				Blog = blog,
				Type = type,
				ReblogKey = Guid.NewGuid().ToString("N").Substring(0, 8),
				Tags = (tags ?? Enumerable.Empty<string>()).ToList(),
				Time = Math.Max(DateTimeOffset.UtcNow.ToUnixTimeSeconds(), Data.Posts.Select(p => p.Time + 1).DefaultIfEmpty(0).Max()),
				Title = title,
				Body = body,
				Source = source
			};
			Data.Posts.Add(post);
			return post;
		}

		/// <summary>The site's reblog page (https://www.tumblr.com/reblog/ID/KEY): its script sets the
		/// comment in 'post_two' and presses 'create_post_button_label'; the reblog is posted to the
		/// user's blog, a note is added, and the page goes to the dashboard.</summary>
		public static string SitePage(string url, string script)
		{
			var page = Regex.Match(url ?? string.Empty, @"^https?://www\.tumblr\.com/reblog/(\d+)/([^/?#]+)");
			// The stub answers only a reblog page whose script presses the post button and gives
			// null for every other page, while the real site serves any page.
			if (!page.Success || !script.Contains("getElementById('create_post_button_label').click()")) return null;
			var comment = Regex.Match(script, @"getElementById\('post_two'\)\.value = '((?:[^'\\]|\\.)*)'");
			var original = FindPost(long.Parse(page.Groups[1].Value));
			if (original.ReblogKey != page.Groups[2].Value) throw new InvalidOperationException(string.Format("Post {0} not found", original.Id));
			var text = comment.Success ? Regex.Unescape(comment.Groups[1].Value) : string.Empty;
			var body = string.IsNullOrEmpty(text) ? original.Body : original.Body + "\n" + text;
			Add(Data.UserBlogs[0], original.Type, original.Title, body, original.Source, original.Tags).Url = original.Url;
			original.Notes.Add(new Note { Blog = Data.User, Type = "reblog" });
			Save();
			return "https://www.tumblr.com/dashboard";
		}
	}
}

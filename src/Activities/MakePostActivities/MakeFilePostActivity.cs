/*
 * Shared base of the photo and video post screens. A subclass calls Init from OnCreate to wire its
 * layout and buttons. Choose starts a content pick filtered by MimeType, and OnActivityResult
 * keeps the picked URI in chosen and hands it to ShowChosen. Post reads that URI into memory, lets
 * the subclass turn file, caption and tags into PostData, and sends it through
 * TumblrHelper.CreatePost.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using DontPanic.TumblrSharp;
using DontPanic.TumblrSharp.Client;
using TumblrLight.Common;

namespace TumblrLight.Activities.MakePostActivities
{
	/// <summary>
	/// A photo or video post: Choose picks a file, which the screen shows; Post sends it with its
	/// caption and tags to the named blog, and the screen stays for another post.
	/// </summary>
	public abstract class MakeFilePostActivity : Activity
	{
		private EditText txtBlogName;
		private EditText txtCaption;
		private EditText txtTags;
		/// <summary>
		/// Null until a pick succeeds; it stays set after posting, so pressing Post again sends the
		/// same file.
		/// </summary>
		private Android.Net.Uri chosen;

		protected abstract string MimeType { get; }

		// Shows the chosen file on the screen.
		protected abstract void ShowChosen(Android.Net.Uri uri);

		protected abstract PostData MakePostData(BinaryFile file, string caption, string[] tags);

		/// <summary>
		/// Takes resource ids so one body serves both layouts; the fields and click handlers stay
		/// unset until a subclass calls it.
		/// </summary>
		protected void Init(int layout, int blogName, int choose, int caption, int tags, int post)
		{
			SetContentView(layout);
			txtBlogName = FindViewById<EditText>(blogName);
			txtCaption = FindViewById<EditText>(caption);
			txtTags = FindViewById<EditText>(tags);
			FindViewById<Button>(choose).Click += BtnChoose_Click;
			FindViewById<Button>(post).Click += BtnPost_ClickAsync;

			txtBlogName.Text = TumblrHelper.PrimaryBlogName ?? string.Empty;
		}

		public static string[] SplitTags(string tags)
		{
			// " a, ,b ," gives ["a", "b"]: each piece is trimmed and empty pieces are dropped.
			return tags.Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).ToArray();
		}

		private void BtnChoose_Click(object sender, EventArgs e)
		{
			var intent = new Intent();
			intent.SetType(MimeType);
			intent.SetAction(Intent.ActionGetContent);
			StartActivityForResult(intent, 0);
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// The request code is not checked, so any Ok result with data becomes the chosen file;
			// a cancelled pick keeps the earlier choice.
			if (resultCode == Result.Ok && data?.Data != null)
			{
				chosen = data.Data;
				ShowChosen(chosen);
			}
		}

		private async void BtnPost_ClickAsync(object sender, EventArgs e)
		{
			try
			{
				// With nothing chosen, MakePostData receives a null file.
				BinaryFile file = null;
				if (chosen != null)
				{
					using (var input = ContentResolver.OpenInputStream(chosen))
					using (var memory = new MemoryStream())
					{
						input.CopyTo(memory);
						// The whole file is held in memory before upload, named after the URI's
						// last path segment.
						file = new BinaryFile(memory.ToArray(), chosen.LastPathSegment, MimeType);
					}
				}
				await TumblrHelper.CreatePost(txtBlogName.Text.Trim(), MakePostData(file, txtCaption.Text, SplitTags(txtTags.Text)));
				Toast.MakeText(this, "Posted", ToastLength.Short).Show();
			}
			catch (Exception ex)
			{
				// The handler is async void, so an exception must be caught here or it would
				// escape the click instead of showing as a toast.
				Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
			}
		}
	}
}

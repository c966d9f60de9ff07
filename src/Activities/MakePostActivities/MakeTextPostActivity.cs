/*
 * Text post screen: OnCreate binds the blog, title, text and tags fields and the button; a click
 * sends them through TumblrHelper.CreatePost and shows "Posted" or the exception's message in a
 * toast.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using DontPanic.TumblrSharp.Client;
using TumblrLight.Common;

namespace TumblrLight.Activities.MakePostActivities
{
	/// <summary>
	/// Posts a title and a text to the named blog; the screen stays for another post.
	/// </summary>
	[Activity(Label = "Text post")]
	public class MakeTextPostActivity : Activity
	{
		private EditText txtBlogName;
		private EditText txtTitle;
		private EditText txtText;
		private EditText txtTags;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.MakeTextPost);

			txtBlogName = FindViewById<EditText>(Resource.Id.txtTextPostBlogName);
			txtTitle = FindViewById<EditText>(Resource.Id.txtTextPostTitle);
			txtText = FindViewById<EditText>(Resource.Id.txtTextPost);
			txtTags = FindViewById<EditText>(Resource.Id.txtTextPostTags);
			FindViewById<Button>(Resource.Id.btnMakeTextPost).Click += BtnMakeTextPost_ClickAsync;

			// Prefilled with the primary blog when known; any typed blog name or URL is reduced by
			// CreatePost's BlogName step.
			txtBlogName.Text = TumblrHelper.PrimaryBlogName ?? string.Empty;
		}

		private async void BtnMakeTextPost_ClickAsync(object sender, EventArgs e)
		{
			try
			{
				// Tags are split as for file posts, so "a, b" becomes two tags; CreateText
				// receives the text first, then the title.
				await TumblrHelper.CreatePost(txtBlogName.Text.Trim(), PostData.CreateText(txtText.Text, txtTitle.Text, MakeFilePostActivity.SplitTags(txtTags.Text)));
				Toast.MakeText(this, "Posted", ToastLength.Short).Show();
			}
			catch (Exception ex)
			{
				// Needed because the handler is async void; a failed post leaves every field as
				// typed for another try.
				Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
			}
		}
	}
}

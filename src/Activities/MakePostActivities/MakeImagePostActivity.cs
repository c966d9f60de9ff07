using Android.App;
using Android.OS;
using Android.Widget;
using DontPanic.TumblrSharp;
using DontPanic.TumblrSharp.Client;

namespace TumblrLight.Activities.MakePostActivities
{
	[Activity(Label = "Photo post")]
	public class MakeImagePostActivity : MakeFilePostActivity
	{
		/// <summary>
		/// Used both as the picker's filter and as the uploaded file's MIME type.
		/// </summary>
		protected override string MimeType => "image/*";

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Init(Resource.Layout.MakeImagePost, Resource.Id.txtImagePostBlogName, Resource.Id.btnImagePostChoose,
				Resource.Id.txtImagePostCaption, Resource.Id.txtImagePostTags, Resource.Id.btnMakeImagePost);
		}

		protected override void ShowChosen(Android.Net.Uri uri)
		{
			FindViewById<ImageView>(Resource.Id.imgImagePost).SetImageURI(uri);
		}

		protected override PostData MakePostData(BinaryFile file, string caption, string[] tags)
		{
			return PostData.CreatePhoto(file, caption, null, tags);
		}
	}
}

using Android.App;
using Android.OS;
using Android.Widget;
using DontPanic.TumblrSharp;
using DontPanic.TumblrSharp.Client;

namespace TumblrLight.Activities.MakePostActivities
{
	[Activity(Label = "Video post")]
	public class MakeVideoPostActivity : MakeFilePostActivity
	{
		/// <summary>
		/// Used both as the picker's filter and as the uploaded file's MIME type.
		/// </summary>
		protected override string MimeType => "video/*";

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Init(Resource.Layout.MakeVideoPost, Resource.Id.txtVideoPostBlogName, Resource.Id.btnVideoPostChoose,
				Resource.Id.txtVideoPostCaption, Resource.Id.txtVideoPostTags, Resource.Id.btnMakeVideoPost);
		}

		protected override void ShowChosen(Android.Net.Uri uri)
		{
			FindViewById<VideoView>(Resource.Id.videoViewVideoPost).SetVideoURI(uri);
		}

		protected override PostData MakePostData(BinaryFile file, string caption, string[] tags)
		{
			return PostData.CreateVideo(file, caption, tags);
		}
	}
}

/*
 * Edits and stores the dashboard display options and the primary blog name in the TumblrLight
 * shared preferences. Each value is also mirrored into Settings.settings or TumblrHelper, so a
 * dashboard page built later sees the change. OnCreate loads the saved values into the widgets
 * through InitSettings before binding any handler. Every switch change runs one handler that keeps
 * the All switch exclusive of the type switches and writes all six values, and Logout clears the
 * stored access-token values and finishes the activity.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using System;
using System.Text;
using Xamarin.Android;
using TumblrLight.Common;
using Android.Graphics;
using Android.Webkit;
using DontPanic.TumblrSharp.Client;
using DontPanic.TumblrSharp;
using DontPanic.TumblrSharp.OAuth;
using TumblrLight.Models;
using Android.Text;

namespace TumblrLight
{
    [Activity(Label = "Settings")]
	public class SettingsActivity : Activity
	{
		// widgets 
		private Button btnLogout;
		private Button btnAbout;
		private Switch switchAll;
		private Switch switchShowAudio;
		private Switch switchShowPictures;
		private Switch switchShowQuote;
		private Switch switchShowText;
		private Switch switchShowVideo;
		private EditText txtBlogName;


		// methods
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.settingsactivity);

            // widgets
            btnLogout = FindViewById<Button>(Resource.Id.btnLogout);
			btnAbout = FindViewById<Button>(Resource.Id.btnAbout);
			switchAll = FindViewById<Switch>(Resource.Id.switchAll);
			switchShowAudio = FindViewById<Switch>(Resource.Id.switchAudio);
			switchShowPictures = FindViewById<Switch>(Resource.Id.switchPicture);
			switchShowQuote = FindViewById<Switch>(Resource.Id.switchQuote);
			switchShowText = FindViewById<Switch>(Resource.Id.switchText);
			switchShowVideo = FindViewById<Switch>(Resource.Id.switchVideo);
            txtBlogName = FindViewById<EditText>(Resource.Id.txtBlogName);
            
            // Switches and the blog name are loaded before the handlers are bound, so loading one
            // switch does not save the others before they are read.
			InitSettings();

            // bind event handlers
            txtBlogName.TextChanged += BlogName_TextChanged;
			switchAll.CheckedChange += SwitchShow_CheckedChange;
			switchShowAudio.CheckedChange += SwitchShow_CheckedChange;
			switchShowPictures.CheckedChange += SwitchShow_CheckedChange;
			switchShowQuote.CheckedChange += SwitchShow_CheckedChange;
			switchShowText.CheckedChange += SwitchShow_CheckedChange;
			switchShowVideo.CheckedChange += SwitchShow_CheckedChange;
            btnLogout.Click += BtnLogout_Click;
            btnAbout.Click += BtnAbout_Click;
		}

        private void BlogName_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
			// Every text change writes the trimmed name both to preferences and to
			// TumblrHelper.PrimaryBlogName, so emptying the box stores an empty string.
			using (var sharedPreferences = Application.GetSharedPreferences("TumblrLight", FileCreationMode.Private))
			{
				using (var sharedPreferencesEditor = sharedPreferences.Edit())
				{
					string t = txtBlogName.Text.Trim();
					sharedPreferencesEditor.PutString("primaryBlogName", t);
					TumblrHelper.PrimaryBlogName = t;
					// Commit writes synchronously before the editor and preferences are disposed.
					sharedPreferencesEditor.Commit();
				}
			}

		}

        private void BtnAbout_Click(object sender, EventArgs e)
        {
            this.StartActivity(new Intent(this, typeof(Activities.AboutActivity)));
        }

        // On user swithes display switcher: [OnSwitcherCheckChanged] event handler
        private void SwitchShow_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			Settings settings = Settings.settings;
			using (var sharedPreferences = Application.GetSharedPreferences("TumblrLight", FileCreationMode.Private))
			{
				using (var sharedPreferencesEditor = sharedPreferences.Edit())
				{
					// All stays on only while every type switch is off, and in that case setting
					// them off again changes nothing. Any other state turns All off; for example,
					// switching All on while Text is on flips it straight back off.
					if(switchAll.Checked && !switchShowAudio.Checked && !switchShowPictures.Checked && !switchShowQuote.Checked && !switchShowText.Checked && !switchShowVideo.Checked)
					{
						switchShowAudio.Checked = false;
						switchShowPictures.Checked = false;
						switchShowQuote.Checked = false;
						switchShowText.Checked = false;
						switchShowVideo.Checked = false;
					}
					else
					{
						// Turning All from on to off raises CheckedChange again, so this handler
						// re-enters and saves once before the outer call saves too.
						switchAll.Checked = false;
					}
					// All six values are written every time, whichever switch changed.
					sharedPreferencesEditor.PutBoolean("switchAll", switchAll.Checked);
					sharedPreferencesEditor.PutBoolean("switchShowAudio", switchShowAudio.Checked);
					sharedPreferencesEditor.PutBoolean("switchShowPictures", switchShowPictures.Checked);
					sharedPreferencesEditor.PutBoolean("switchShowQuote", switchShowQuote.Checked);
					sharedPreferencesEditor.PutBoolean("switchShowText", switchShowText.Checked);
					sharedPreferencesEditor.PutBoolean("switchShowVideo", switchShowVideo.Checked);
					sharedPreferencesEditor.Commit();

					// Mirrors the switches into the shared settings object that DashboardActivity
					// reads when it builds a page.
					settings.DasboardSettings.ShowAll = switchAll.Checked;
					settings.DasboardSettings.ShowAudio = switchShowAudio.Checked;
					settings.DasboardSettings.ShowPictures = switchShowPictures.Checked;
					settings.DasboardSettings.ShowQuote = switchShowQuote.Checked;
					settings.DasboardSettings.ShowText = switchShowText.Checked;
					settings.DasboardSettings.ShowVideo = switchShowVideo.Checked;
				}
			}
		}

		// On user clicksthe 'Logout" button: [Clear fields and return to login page] event handler
		private void BtnLogout_Click(object sender, EventArgs e)
		{
			using (var sharedPreferences = Application.GetSharedPreferences("TumblrLight", FileCreationMode.Private))
			{
				using (var sharedPreferencesEditor = sharedPreferences.Edit())
				{
					// Both token keys are set to null, and Finish then closes this screen.
					sharedPreferencesEditor.PutString("accessTokenKey", null);
					sharedPreferencesEditor.PutString("accessTokenSecret", null);
					sharedPreferencesEditor.Commit();
				}
			}
			this.Finish();
		}

		private void InitSettings()
		{
            try
            {
                Settings settings = Settings.settings;

                using (var sharedPreferences = Application.GetSharedPreferences("TumblrLight", FileCreationMode.Private))
                {
					// Missing keys default to an empty blog name and every switch off.
					txtBlogName.Text = sharedPreferences.GetString("primaryBlogName", string.Empty);

					// Each stored value goes into DasboardSettings and then into its widget. When
					// All was stored on, the type flags are forced off whatever was saved, which
					// matches the rule the change handler enforces.
					switchAll.Checked = settings.DasboardSettings.ShowAll = sharedPreferences.GetBoolean("switchAll", false);
					if (settings.DasboardSettings.ShowAll)
					{

						switchShowAudio.Checked = settings.DasboardSettings.ShowAudio = false;
						switchShowPictures.Checked = settings.DasboardSettings.ShowPictures = false;
						switchShowQuote.Checked = settings.DasboardSettings.ShowQuote = false;
						switchShowText.Checked = settings.DasboardSettings.ShowText = false;
						switchShowVideo.Checked = settings.DasboardSettings.ShowVideo = false;
					}
					else
					{
						switchShowAudio.Checked = settings.DasboardSettings.ShowAudio = sharedPreferences.GetBoolean("switchShowAudio", false);
						switchShowPictures.Checked = settings.DasboardSettings.ShowPictures = sharedPreferences.GetBoolean("switchShowPictures", false);
						switchShowQuote.Checked = settings.DasboardSettings.ShowQuote = sharedPreferences.GetBoolean("switchShowQuote", false);
						switchShowText.Checked = settings.DasboardSettings.ShowText = sharedPreferences.GetBoolean("switchShowText", false);
						switchShowVideo.Checked = settings.DasboardSettings.ShowVideo = sharedPreferences.GetBoolean("switchShowVideo", false);
					}
				}
            }
            catch (Exception e)
            {
				// A load error is shown as a long toast, and any widgets already set keep their
				// values.
				Toast.MakeText(this, e.Message, ToastLength.Long).Show();
            }
        }
    }
}

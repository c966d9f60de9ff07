/*
 * Holds the dashboard post-type toggles, all false by default, in one shared static instance
 * reached through Settings.settings.
 */
namespace TumblrLight.Common
{
    public class DasboardSettings
    {
        public bool ShowAll { get; set; }
        public bool ShowPictures { get; set; }
        public bool ShowVideo { get; set; }
        public bool ShowAudio { get; set; }
        public bool ShowText { get; set; }
        public bool ShowQuote { get; set; }
    }

    public class Settings
    {
        public DasboardSettings DasboardSettings { get; set;} = new DasboardSettings();
        public static Settings settings { get; set;} = new Settings();
    }
}

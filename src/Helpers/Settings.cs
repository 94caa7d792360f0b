/*
 * Exposes values in the Plugin.Settings store as static string properties, each read and written
 * under its own key, with "" returned when a key was never set. OneSignalSettings has only a
 * getter, so nothing here writes "onesignal_key".
 */
using Plugin.Settings;

namespace ALSAVEX.Helpers
{
    /// <summary>
    /// The app's settings: first-visit hints and the notification flag.
    /// </summary>
    public static class Settings
    {
        public static string SearchCitiesHint
        {
            // Stored values stay tied to these key strings; changing one makes the old value
            // unreachable.
            get { return CrossSettings.Current.GetValueOrDefault("settings_key2", string.Empty); }
            set { CrossSettings.Current.AddOrUpdateValue("settings_key2", value); }
        }

        public static string TrajetHint
        {
            get { return CrossSettings.Current.GetValueOrDefault("settings_key3", string.Empty); }
            set { CrossSettings.Current.AddOrUpdateValue("settings_key3", value); }
        }

        public static string UtcHint
        {
            get { return CrossSettings.Current.GetValueOrDefault("settings_key4", string.Empty); }
            set { CrossSettings.Current.AddOrUpdateValue("settings_key4", value); }
        }

        public static string OneSignalSettings
        {
            get { return CrossSettings.Current.GetValueOrDefault("onesignal_key", string.Empty); }
        }
    }
}

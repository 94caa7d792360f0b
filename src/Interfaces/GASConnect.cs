/*
 * Static wrappers that pass page views, events and exceptions straight to the current
 * Plugin.GoogleAnalytics tracker.
 */
using Plugin.GoogleAnalytics;

namespace ALSAVEX.Interfaces
{
    public enum GAEventCategory
    {
        ClickSearch
    }

    /// <summary>
    /// Google Analytics: pages, events and exceptions of the app.
    /// </summary>
    public static class GASConnect
    {
        public static void Track_App_Page(string page_name)
        {
            GoogleAnalytics.Current.Tracker.SendView(page_name);
        }

        public static void Track_App_Event(GAEventCategory category, string event_name)
        {
            // The enum name becomes the category, so ClickSearch is sent as "ClickSearch".
            GoogleAnalytics.Current.Tracker.SendEvent(category.ToString(), event_name);
        }

        public static void Track_App_Exception(string message, bool is_fatal)
        {
            // is_fatal is passed as given; SecondPage sends true for a failed news download.
            GoogleAnalytics.Current.Tracker.SendException(message, is_fatal);
        }
    }
}

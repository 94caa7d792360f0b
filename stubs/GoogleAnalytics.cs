// Stand-in for Plugin.GoogleAnalytics (an analytics service is not rebuilt): the tracker keeps and
// prints what the app tracks, and sends nothing.
using System.Collections.Generic;
using Plugin.GoogleAnalytics.Abstractions;
using Stubs;

namespace Plugin.GoogleAnalytics.Abstractions
{
    public interface ITracker
    {
        void SendView(string screenName);
        void SendEvent(string category, string action);
        void SendException(string description, bool isFatal);
    }
}

namespace Plugin.GoogleAnalytics
{
    public class GoogleAnalytics
    {
        public static GoogleAnalytics Current { get; } = new GoogleAnalytics();
        public ITracker Tracker { get; } = new KeptTracker();

        class KeptTracker : ITracker
        {
            public void SendView(string screenName) { Phone.Say("analytics view: " + screenName); }
            public void SendEvent(string category, string action) { Phone.Say("analytics event: " + category + " / " + action); }
            public void SendException(string description, bool isFatal) { Phone.Say("analytics exception" + (isFatal ? " (fatal): " : ": ") + description); }
        }
    }
}

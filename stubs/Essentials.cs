// Stand-in for Xamarin.Essentials (not served here): the network state that the host switches, and
// the launcher, share sheet and e-mail composer, which tell the host what the phone would open.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Stubs;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public class ConnectivityChangedEventArgs : EventArgs { }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess { get; private set; } = NetworkAccess.Internet;
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        internal static void Reset() { ConnectivityChanged = null; }

        internal static void Set(NetworkAccess access)
        {
            NetworkAccess = access;
            ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs());
        }
    }

    public static class Launcher
    {
        /// <summary>
        /// Always reports true and only tells the host the URI, whereas Xamarin.Essentials opens it
        /// and returns false when nothing can.
        /// </summary>
        public static Task<bool> TryOpenAsync(string uri) { Phone.Say("open: " + uri); return Task.FromResult(true); }
        public static Task<bool> TryOpenAsync(Uri uri) { return TryOpenAsync(uri.ToString()); }
    }

    public class ShareTextRequest
    {
        public string Text { get; set; }
        public string Title { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            // Only tells the host; Xamarin.Essentials shows the system share sheet.
            Phone.Say("share: " + request.Title + " | " + request.Text);
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            if (!Phone.HasMailClient) throw new NotSupportedException("no mail client");
            Phone.Say("e-mail to " + string.Join(", ", message.To) + ": " + message.Subject + " | " + message.Body);
            return Task.CompletedTask;
        }
    }
}

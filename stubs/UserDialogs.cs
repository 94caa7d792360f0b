// Stand-in for Acr.UserDialogs (not served here): alerts, the loading message and action sheets
// are shown by the host (stubs/Host), which runs the option the user picks.
using System;
using System.Collections.Generic;
using Stubs;

namespace Acr.UserDialogs
{
    public class ActionSheetOption
    {
        public string Text { get; set; }
        public Action Action { get; set; }
    }

    public class ActionSheetConfig
    {
        public string Title { get; set; }
        public List<ActionSheetOption> Options { get; } = new List<ActionSheetOption>();
        public ActionSheetOption Cancel { get; set; }
        public ActionSheetOption Destructive { get; set; }

        public ActionSheetConfig SetTitle(string title) { Title = title; return this; }
        /// <summary>
        /// The flag is ignored and the config is returned unchanged, whereas Acr.UserDialogs stores
        /// it on the config.
        /// </summary>
        public ActionSheetConfig SetUseBottomSheet(bool useBottomSheet) { return this; }

        public ActionSheetConfig Add(string text, Action action = null)
        {
            Options.Add(new ActionSheetOption { Text = text, Action = action });
            return this;
        }

        public ActionSheetConfig SetCancel(string text = null, Action action = null)
        {
            Cancel = new ActionSheetOption { Text = text, Action = action };
            return this;
        }

        public ActionSheetConfig SetDestructive(string text = null, Action action = null)
        {
            Destructive = new ActionSheetOption { Text = text, Action = action };
            return this;
        }
    }

    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        /// <summary>
        /// Returns null in this stub, unlike Acr.UserDialogs, which returns a handle whose disposal
        /// dismisses the alert.
        /// </summary>
        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            Phone.ShowAlert(title, message, okText);
            return null;
        }

        public void ShowLoading(string title = null) { Phone.Loading = title ?? ""; }
        public void HideLoading() { Phone.Loading = null; }

        public IDisposable ActionSheet(ActionSheetConfig config)
        {
            Phone.Sheet = config;
            return null;
        }
    }
}

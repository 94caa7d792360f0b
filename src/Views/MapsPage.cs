/*
 * Shows the web page at the given address inside a page titled with the given name.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Realms;
using Plugin.GoogleAnalytics;
using Xamarin.Forms;
using ImageCircle.Forms.Plugin.Abstractions;

namespace ALSAVEX
{
    public class MapsPage : ContentPage
    {
        public MapsPage(string link, string name) /// link : url address
        {
            this.Title = name;
            IsBusy = true;
            // Assigning a string to Source converts it to a URL source, which the WebView then
            // loads.
            WebView _webView = new WebView
            {
                Source = link
            };
            Content = _webView;
            IsBusy = false;
        }
    }
}

/*
 * Builds a modal popup card with a bold centred title, a body shown through an HtmlFormattedLabel,
 * and an OK button, stacked inside a white frame that sits centred in a scroll view. Pressing OK
 * or tapping the dimmed background both go through CloseAllPopup, which clears the whole popup
 * stack rather than only this page.
 */
using System;
using ALSAVEX.Utils;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
namespace ALSAVEX
{
    public class PopupDetail : PopupPage
    {
        HtmlFormattedLabel html_label;
        Label label1;
        Button button_ok;

        public PopupDetail(string title,string content)
        {
           
            label1 = new Label
            {
                TextColor = Color.FromHex("318EE8"),
                Text = title,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                FontSize=20,
            };
            // The content string is handed to HtmlFormattedLabel as its Text, so how markup in it
            // is rendered depends on that label type.
            html_label= new HtmlFormattedLabel
            {
                FontSize = 14,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = content,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                BackgroundColor = Color.Transparent
            };
            button_ok = new Button
            {
                Text = "OK",
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                TextColor = Color.FromHex("318EE8"),
                BackgroundColor = Color.White,
                FontAttributes = FontAttributes.Bold
            };
            button_ok.Clicked += (object sender, EventArgs e) =>
            {
                CloseAllPopup();
            };
            // WidthRequest fixes the card at 270 units wide, and Thickness(5,5) gives 5 units of
            // horizontal and 5 of vertical padding.
            var stacklayout = new StackLayout
            {
                WidthRequest=270,
                Padding=new Thickness(5,5),
                Spacing=3,                
                Children =
                {
                label1,
                html_label,
                button_ok
                 }
            };
            var frame = new Frame
            {
                BackgroundColor=Color.White,              
                Content = stacklayout,
            };
            // Wrapping the frame in a centred ScrollView keeps the card in the middle of the
            // screen while letting long content scroll.
            var scroll = new ScrollView();
            scroll.HorizontalOptions = LayoutOptions.Center;
            scroll.VerticalOptions = LayoutOptions.Center;
            scroll.Content = frame;
            Content = scroll;

        }

        /// <summary>
        /// Returning false stops the plugin from closing this page itself, because CloseAllPopup
        /// already removes it.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            CloseAllPopup();
            return false;
        }
        /// <summary>
        /// Callers cannot await this async void method, so the OK handler and the background tap
        /// return before the popups finish closing.
        /// </summary>
        private async void CloseAllPopup()
        {
            await Navigation.PopAllPopupAsync();
        }     

      
    }
}

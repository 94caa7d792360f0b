/*
 * Builds a form page where the user types a name and a message, then taps a button that hands both
 * to the device's mail composer through Xamarin.Essentials Email.ComposeAsync. Init creates every
 * control, attaches the click handler, and places the two entries in a Grid inside a ScrollView,
 * between a description label at the top and the button at the bottom. The handler reads entry_nom
 * and entry_message only when it runs, so it can be attached before those entries are created. On
 * Android only, a thin colored line is drawn under each entry in the same grid cell, and the rows
 * get extra spacing.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class LeaveMessagePage : ContentPage
    {
        BoxView boxview_line_nom, boxview_line_message;
        MyEntry entry_nom;
        MyEntry entry_message;
        StackLayout stack2_nom;
        StackLayout stack2_message;

        Button save;

        Label info;

        public LeaveMessagePage()
        {

            Title = AppRessources.leave_message;

            Init();

        }

        private void Init()
        {
            info = new Label
            {
                Text = AppRessources.leave_message_description,
                TextColor = Color.Black.MultiplyAlpha(0.4),
                FontAttributes = FontAttributes.Bold,
                FontFamily = "avenir-roman",
                FontSize = 18,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };

            // The field is typed Button but holds a CVButton instance.
            save = new CVButton
            {
                Text = AppRessources.send_message,
                FontFamily = "avenir-roman",
                BackgroundColor = Color.FromHex("318EE8"),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,

                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold
            };

            // Checks run in order: an empty or null name alerts first, then an empty message, and
            // only when both have text is a mail built. For example, a filled name with an empty
            // message gives the field_required alert and no mail.
            save.Clicked += async (sender, e) =>
            {
                if (String.IsNullOrEmpty(entry_nom.Text))
                {
                    await DisplayAlert("", AppRessources.field_required, "OK");
                }

                else if (String.IsNullOrEmpty(entry_message.Text))
                {
                    await DisplayAlert("", AppRessources.field_required, "OK");
                }
                else if (!String.IsNullOrEmpty(entry_nom.Text) && !String.IsNullOrEmpty(entry_message.Text))
                {
                    // Disabling the button while the composer call is awaited keeps repeated taps
                    // from starting several mails; it is enabled again afterwards whether the call
                    // succeeded or its exception was caught.
                    save.IsEnabled = false;

                    var to = new List<string>();
                    to.Add("webmaster@airport-info.example");
                    // The body joins the two fields with " \n ", so a name and a message end up on
                    // separate lines, with a space left on each side of the break.
                    var message = new EmailMessage
                    {
                        Subject = "Suggestions via Applications Mobiles",
                        Body = entry_nom.Text + " \n " + entry_message.Text,
                        To = to,
                    };
                    try
                    {
                        // ComposeAsync only opens the composer with the fields filled in; whether
                        // the mail is actually sent is left to the user there. Any exception it
                        // throws is shown as the Error_processing alert and its message is passed
                        // to GASConnect.Track_App_Exception.
                        await Email.ComposeAsync(message);
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("", AppRessources.Error_processing, "OK");
                        Interfaces.GASConnect.Track_App_Exception(ex.Message, true);
                    }

                    save.IsEnabled = true;

                }
            };

            entry_nom = new MyEntry
            {
                Placeholder = AppRessources.nom_prenoms,
                Keyboard = Keyboard.Text,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Start
            };
            // Device.OnPlatform takes the iOS, Android and Windows Phone values in that order,
            // giving 18 on iOS, the Medium named size on Android and the Large named size on the
            // third platform.
            entry_nom.FontSize = Device.OnPlatform(18, Device.GetNamedSize(NamedSize.Medium, entry_nom), Device.GetNamedSize(NamedSize.Large, entry_nom));

            entry_message = new MyEntry
            {
                Placeholder = AppRessources.Your_message,
                Keyboard = Keyboard.Text,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Start
            };
            entry_message.FontSize = Device.OnPlatform(18, Device.GetNamedSize(NamedSize.Medium, entry_message), Device.GetNamedSize(NamedSize.Large, entry_message));

            // This 2-unit-high colored bar serves as the underline for the name entry; StyleId
            // only tags the view with a name string.
            boxview_line_nom = new BoxView
            {
                StyleId = "stack2_nom",
                Color = Color.FromRgb(30, 68, 128),
                HeightRequest = 2
            };

            stack2_nom = new StackLayout
            {
                Padding = new Thickness(0, 0),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { boxview_line_nom }
            };

            boxview_line_message = new BoxView
            {
                StyleId = "stack2_message",
                Color = Color.FromRgb(30, 68, 128),
                HeightRequest = 2
            };

            stack2_message = new StackLayout
            {
                Padding = new Thickness(0, 0),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { boxview_line_message }
            };

            // Both definitions are Auto-sized, so the row and column fit their content.
            var rowDefinition = new RowDefinition() { Height = GridLength.Auto };
            var column1Definition = new ColumnDefinition() { Width = GridLength.Auto };

            var gridStack_contact = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(20, 30),
            };

            gridStack_contact.RowDefinitions.Add(rowDefinition);
            gridStack_contact.ColumnDefinitions.Add(column1Definition);

            // The wider row spacing applies only on Android, the only platform where the underline
            // stacks are added to the grid.
            if (Device.OS == TargetPlatform.Android)
            {
                gridStack_contact.RowSpacing = 20;
            }

            // The name entry goes in row 0 and the message entry in row 1, both in column 1.
            Grid.SetColumn(entry_nom, 1);
            Grid.SetRow(entry_nom, 0);
            gridStack_contact.Children.Add(entry_nom);

            if (Device.OS == TargetPlatform.Android)
            {
                // The underline stack shares the entry's cell, and its EndAndExpand vertical
                // option pushes the bar to the bottom of that cell, under the typed text.
                Grid.SetColumn(stack2_nom, 1);
                Grid.SetRow(stack2_nom, 0);
                gridStack_contact.Children.Add(stack2_nom);
            }

            Grid.SetColumn(entry_message, 1);
            Grid.SetRow(entry_message, 1);
            gridStack_contact.Children.Add(entry_message);

            if (Device.OS == TargetPlatform.Android)
            {
                Grid.SetColumn(stack2_message, 1);
                Grid.SetRow(stack2_message, 1);
                gridStack_contact.Children.Add(stack2_message);
            }

            // The description sits at the top, the form scrolls in the middle, and the button's
            // EndAndExpand vertical option pushes it toward the bottom of the page.
            StackLayout st_all = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 15, 0, 0),
                Children = { info,
                    new ScrollView
                     {
                        Content=new StackLayout {
                                Children=
                                {
                                    gridStack_contact
                                }
                        }
                    },
                    save

                }
            };

            Content = st_all;

            this.BackgroundColor = Color.White;
        }
    }
}

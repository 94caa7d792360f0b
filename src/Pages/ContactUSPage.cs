/*
 * Builds one scrolling page with three sections (advertising, contacts and credits), each a bold
 * white heading on a green band followed by black body text. Heading texts come from localized
 * AppRessources strings, while the body texts are mostly fixed literals. Everything is built in
 * the constructor. The six labels are added to a Grid and also to a StackLayout inside a
 * ScrollView, and that ScrollView's layout becomes the page content.
 */
using ALSAVEX.Helpers;
using Xamarin.Forms;

namespace ALSAVEX.Pages
{
    public class ContactUSPage : ContentPage
    {
        /// <summary>
        /// The fields come in heading/body pairs, one pair per section; all headings share one
        /// style and all bodies share another.
        /// </summary>
        AwesomeHyperLinkLabel titre_publicites;
        AwesomeHyperLinkLabel contenu_publicites;
        AwesomeHyperLinkLabel titre_contacts;
        AwesomeHyperLinkLabel contenu_contacts;
        AwesomeHyperLinkLabel titre_credits;
        AwesomeHyperLinkLabel contenu_credits;

        public ContactUSPage()
        {
            Title = AppRessources.Contacts_menu;

            // The heading fills the width with FillAndExpand, so its green background spans the
            // page instead of only covering the text.
            titre_publicites = new AwesomeHyperLinkLabel
            {
                Text = AppRessources.Publicites_menu,
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                BackgroundColor = Color.FromHex("146C53")
            };          

            // The localized Directed_By prefix is joined directly to the literal, so any
            // separating space has to be part of the resource string.
            contenu_publicites = new AwesomeHyperLinkLabel
            {
                Text = AppRessources.Directed_By + "Editeur Informatique\ninfo@editor.example\nTel: (00000) 00 00 00 02\nwww.editor.example",
                TextColor = Color.Black,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };

            titre_contacts = new AwesomeHyperLinkLabel
            {
                Text = AppRessources.Contacts_menu,
                TextColor = Color.White,
                FontSize = 20,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                FontAttributes = FontAttributes.Bold,
                BackgroundColor = Color.FromHex("146C53")
            };
            // Body labels are centered rather than filled, so their lines sit in the middle of the
            // page.
            contenu_contacts = new AwesomeHyperLinkLabel
            {
                Text = "Société Aéroportuaire Exemple (SAX)\nBP: 00000 Ville-Pays\nTél: (00000) 00 00 00 00 / (00000) 00 00 00 01\nE-mail: contact@airport.example\nwww.airport.example \n",
                TextColor = Color.Black,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };

            titre_credits = new AwesomeHyperLinkLabel
            {
                Text = AppRessources.Credits_menu,
                TextColor = Color.White,
                FontSize = 20,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                FontAttributes = FontAttributes.Bold,
                BackgroundColor = Color.FromHex("146C53")
            };
            contenu_credits = new AwesomeHyperLinkLabel
            {
                Text = "Copyright: SAX @ www.editor.example",
                TextColor = Color.Black,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };

            // With Auto sizing, the single defined row and column take the size of their content.
            var rowDefinition = new RowDefinition { Height = GridLength.Auto };
            var colDefinition = new ColumnDefinition { Width = new GridLength(0, GridUnitType.Auto) };

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                RowDefinitions = { rowDefinition },
                ColumnDefinitions = { colDefinition }
            };

            // Only iOS gets a 3-unit gap between grid rows; other platforms keep the Grid's
            // default spacing.
            if (Device.RuntimePlatform == Device.iOS)
            {
                grid.RowSpacing = 3;
            }

            // Children go into column 0 at rows 0 through 5, alternating heading and body in
            // section order.
            grid.Children.Add(titre_publicites, 0, 0);
            grid.Children.Add(contenu_publicites, 0, 1);
            grid.Children.Add(titre_contacts, 0, 2);
            grid.Children.Add(contenu_contacts, 0, 3);
            grid.Children.Add(titre_credits, 0, 4);
            grid.Children.Add(contenu_credits, 0, 5);


            // The outer StackLayout fills the page. The ScrollView lets the sections scroll when
            // their combined height is taller than the screen. The inner StackLayout lists the
            // labels in the same heading/body order as the grid rows.
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new ScrollView
                    {
                        Content = new StackLayout
                        {
                            Children =
                            {
                                titre_publicites,contenu_publicites, titre_contacts,contenu_contacts,titre_credits,contenu_credits
                            }
                        }
                    }
                }
            };

            // The white page background shows through the transparent body labels behind their
            // black text, while the headings carry their own green background.
            BackgroundColor = Color.White;

        }
    }
}

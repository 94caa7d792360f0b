using ALSAVEX.Helpers;
using Xamarin.Forms;

namespace ALSAVEX.Pages
{
    public class ContactUSPage : ContentPage
    {
        AwesomeHyperLinkLabel titre_description;
        AwesomeHyperLinkLabel contenu_description;
        AwesomeHyperLinkLabel titre_reclamation;
        AwesomeHyperLinkLabel contenu_reclamation;
        AwesomeHyperLinkLabel titre_annulation;
        AwesomeHyperLinkLabel contenu_annulation;

        public ContactUSPage()
        {
            Title = AppRessources.Contacts_menu;

            titre_description = new AwesomeHyperLinkLabel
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

            contenu_description = new AwesomeHyperLinkLabel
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

            titre_reclamation = new AwesomeHyperLinkLabel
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
            contenu_reclamation = new AwesomeHyperLinkLabel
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

            titre_annulation = new AwesomeHyperLinkLabel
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
            contenu_annulation = new AwesomeHyperLinkLabel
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

            var rowDefinition1 = new RowDefinition { Height = GridLength.Auto };
            var colDefinition1 = new ColumnDefinition { Width = new GridLength(0, GridUnitType.Auto) };

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                RowDefinitions = { rowDefinition1 },
                ColumnDefinitions = { colDefinition1 }
            };

            if (Device.RuntimePlatform == Device.iOS)
            {
                grid.RowSpacing = 3;
            }

            grid.Children.Add(titre_description, 0, 0);
            grid.Children.Add(contenu_description, 0, 1);
            grid.Children.Add(titre_reclamation, 0, 2);
            grid.Children.Add(contenu_reclamation, 0, 3);
            grid.Children.Add(titre_annulation, 0, 4);
            grid.Children.Add(contenu_annulation, 0, 5);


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
                                titre_description,contenu_description, titre_reclamation,contenu_reclamation,titre_annulation,contenu_annulation
                            }
                        }
                    }
                }
            };

            BackgroundColor = Color.White;

        }
    }
}

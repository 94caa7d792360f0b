/*
 * Builds an info page whose first label's text is picked from the title passed in, stacked above a
 * second label with fixed text. All work happens in the constructor, which creates both labels and
 * places them in a StackLayout as the page content.
 */
using ALSAVEX.Helpers;
using System;
using System.Linq;
using Xamarin.Forms;

namespace ALSAVEX.Pages
{
    public class ContactPage : ContentPage
    {
        AwesomeHyperLinkLabel label;
        AwesomeHyperLinkLabel label1;

        public ContactPage(string title)
        {
            Title = title;           

            label = new AwesomeHyperLinkLabel()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 15
            };

            if (title == "Contacts")
            {
                label.Text = "Société Aéroportuaire Exemple (SAX)\nBP: 00000 Ville-Pays\nTél: (000) 00 00 00 00 / 00 00 00 01\nE-mail: contact@airport.example\nwww.airport.example \n";
            }
            else if (title.Contains("Pub"))
            {
                label.Text = "Aéroport Exemple réalisé par Editeur Informatique\ninfo@editor.example\nTel: (00000) 00 00 00 02\nwww.editor.example";
            }
            else
            {
                label.Text = "Copyright: Aéroport Exemple réalisé par editor.example";
            }

            // This label's text is the same whatever the title.
            label1 = new AwesomeHyperLinkLabel()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 15,
                Text = "www.editor.example"
            };

            Content = new StackLayout
            {
                Children = {
                    label,
                    label1,
                }
            };
        }
    }
}

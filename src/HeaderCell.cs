/*
 * Builds a list cell that shows a bold white label on a blue bar, bound to the bound item's Key.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
    public class HeaderCell : ViewCell
    {
        public HeaderCell()
        {
            this.Height = 35;

            var label = new Label { FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = Color.White};

            // Because the binding is by name, any bound object with a public Key property fills
            // this label. Grouping and ObservableGroupCollection both have one.
            label.SetBinding(Label.TextProperty, "Key");

            var layout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 30,
                BackgroundColor = Color.FromHex("318EE8"),
                Padding = 5,
                Orientation = StackOrientation.Vertical,
                Children = { label }
            };

            View = layout;
        }
    }
}

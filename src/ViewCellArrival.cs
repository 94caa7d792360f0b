/*
 * Builds a fixed-height list cell for an arrival item. It stacks three bound labels vertically:
 * the arrival time, the airline and the flight number. All three use the same teal hue, and the
 * large time label has the lower alpha.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
    public class ViewCellArrival : ViewCell
    {
        public ViewCellArrival()
        {
            var mainLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            mainLayout.Padding = new Thickness(5, 5, 5, 5);
            // HeightRequest asks for 100 units so that the three labels and the 5-unit padding fit
            // in a steady row height.
            mainLayout.HeightRequest = 100;

            // Alpha 0.7 makes the 20-point time label lighter than the two 12-point labels, which
            // use 0.8.
            var hour = new Label
            {
                FontSize = 20,
                TextColor = Color.FromHex("009688").MultiplyAlpha(.7),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var heureD = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("009688").MultiplyAlpha(.8),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };

            var compagnieA = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("009688").MultiplyAlpha(.8),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };

            hour.SetBinding(Label.TextProperty, "heure_arrivee");

            compagnieA.SetBinding(Label.TextProperty, "compagnie");
            // The label named heureD shows the item's "numero_vol" value, not a time.
            heureD.SetBinding(Label.TextProperty, "numero_vol");

            // The order of adding sets the order from top to bottom: time, then airline, then
            // flight number.
            mainLayout.Children.Add(hour);
            mainLayout.Children.Add(compagnieA);
            mainLayout.Children.Add(heureD);

            View = mainLayout;
          }

    }
}

/*
 * Lays out one forecast row for a list: hour, weather icon, temperature and description side by
 * side in a white frame, each value filled by binding to the item the cell gets as its
 * BindingContext.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
    public class ViewCellWeather : ViewCell
    {
        public ViewCellWeather()
        {
            // Fixed 50-unit width; AspectFit scales the icon to fit without cropping or stretching
            // it.
            var icon = new Image
            {
                WidthRequest = 50,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Aspect = Aspect.AspectFit
            };

            var hour = new Label
            {
                FontSize = 16,
                FontFamily = "avenir-roman",
                TextColor = Color.FromHex("318EE8").MultiplyAlpha(0.8),
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold
            };

            var temperature = new Label
            {
                FontSize = 15,
                FontFamily = "avenir-roman",
                TextColor = Color.Red.MultiplyAlpha(0.7),
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold
            };

            var description = new Label
            {
                FontSize = 13,
                FontFamily = "avenir-roman",
                TextColor = Color.Gray.MultiplyAlpha(0.8),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };

            // The HH:mm format applies only when dt_txt holds a DateTime; a string value is shown
            // whole.
            hour.SetBinding(Label.TextProperty, new Binding("dt_txt", stringFormat: "{0:HH:mm}"));
            icon.SetBinding(Image.SourceProperty, "icon");
            // A temp of 24.5 shows as 24.5°C.
            temperature.SetBinding(Label.TextProperty, new Binding("temp", stringFormat: "{0}°C"));
            description.SetBinding(Label.TextProperty, "description");

            var layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(8, 5, 8, 5),
                Children = { hour, icon, temperature, description }
            };

            // Frame and stack padding add up, so content sits 18 units in from each side and 12
            // from top and bottom.
            View = new Frame { Padding = new Thickness(10, 7, 10, 7), Opacity = 1, HasShadow = false, OutlineColor = Color.White, BackgroundColor = Color.White, Content = layout };
        }
    }
}

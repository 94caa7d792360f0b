/*
 * Builds a place list cell: a round icon at left and, beside it, the name, the address, and a row
 * giving distance and travel time, each preceded by a small per-platform icon. Every shown value
 * comes from a binding to the item's name, formatted_address, distance, duration or icon property,
 * and the whole layout is wrapped in a white, shadowless frame.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
	public class ViewCellHotels2 : ViewCell
	{
		public ViewCellHotels2()
		{
            // CircleImage from the ImageCircle plugin draws the bound icon in a circle with a
            // 1-unit green border. AspectFit within the 40-unit width keeps the icon's
            // proportions.
            var image = new ImageCircle.Forms.Plugin.Abstractions.CircleImage()
            {
                BorderColor = Color.FromHex("146C53"),
                BorderThickness = 1,
                WidthRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Aspect = Aspect.AspectFit

            };

            // Device.OnPlatform takes its values in the order iOS, Android, Windows Phone, so iOS
            // shows location_filled.png, Android shows map_pin.png and Windows Phone shows no
            // image. The 7-unit height keeps the icon at text scale.
            var imagelocation = new Image() { Source = (Device.OnPlatform("location_filled.png", "map_pin.png", "")), HeightRequest = 7 };
            var imagecar = new Image() { Source = (Device.OnPlatform("taxi_filled.png", "taxi.png", "")), HeightRequest = 7 };

            StackLayout cellWrapper = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(8.0, 5.0, 8.0, 5.0),
            };

            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
            };

            Label name = new Label()
            {
                FontSize = 16,
                FontFamily = "avenir-roman",
                TextColor = Color.FromHex("146C53").MultiplyAlpha(0.8),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontAttributes = FontAttributes.Bold
            };
            Label adress = new Label()
            {
                FontSize = 13,
                FontFamily = "avenir-roman",
                TextColor = Color.Black.MultiplyAlpha(0.8),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontAttributes = FontAttributes.Bold
            };

            Label labeldist = new Label()
            {
                FontSize = 9,
                FontFamily = "avenir-roman",
                TextColor = Color.Gray.MultiplyAlpha(0.8),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start

            };

            Label labeltime = new Label()
            {
                FontSize = 9,
                FontFamily = "avenir-roman",
                TextColor = Color.Gray.MultiplyAlpha(0.8),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.End
            };

            name.SetBinding(Label.TextProperty, "name");
            adress.SetBinding(Label.TextProperty, "formatted_address");
            // distance and duration are bound with no string format, so the text shown is whatever
            // those properties convert to.
            labeldist.SetBinding(Label.TextProperty, new Binding("distance"));
            labeltime.SetBinding(Label.TextProperty, new Binding("duration"));
            image.SetBinding(Image.SourceProperty, new Binding("icon"));

            // The four fixed columns of 10, 50, 10 and 70 units make a 140-unit strip holding, in
            // order, the pin icon, the distance, the car icon and the duration.
            Grid grid = new Grid()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 10, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(10, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(50, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(10, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(70, GridUnitType.Absolute) }
                }
            };
            grid.Children.Add(imagelocation, 0, 0); ;
            grid.Children.Add(labeldist, 1, 0);
            grid.Children.Add(imagecar, 2, 0);
            grid.Children.Add(labeltime, 3, 0);

            stackLayout.Children.Add(name);
            stackLayout.Children.Add(adress);
            stackLayout.Children.Add(grid);
            cellWrapper.Children.Add(image);
            cellWrapper.Children.Add(stackLayout);

            View = new Frame { Opacity = 1, HasShadow = false, OutlineColor = Color.White, BackgroundColor = Color.White, Content = cellWrapper };
        }
    }
}

/*
 * Builds an alternative arrival cell as one horizontal row: the company logo, then the slug above
 * the origin name, then the arrival time pushed toward the end, and an arrow icon last, all inside
 * an unpadded white frame. Text and image come from bindings on the cell's item, and only the logo
 * passes through a converter, which prefixes an Assets path outside iOS and Android. Unlike
 * ViewCellArrival2, this cell shows the origin name exactly as bound, with no database lookup.
 */
using System;
using System.Globalization;
using Plugin.Settings;
using Xamarin.Forms;

namespace ALSAVEX {
	public class ViewCellArrival_New : ViewCell {
		public ViewCellArrival_New () {

            var timeImage = new Image {
				WidthRequest = 60,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Start,
				Aspect = Aspect.AspectFit,

			};

            // Arrow icon at the right end of the row. As with Device.OnPlatform elsewhere, the
            // Windows entry uses an Assets path with an extension, while iOS and Android use a
            // bare resource name.
            var flight = new Image { Source = Device.OnPlatform("right", "right", "Assets/right.png"), HeightRequest = 20 };
			// Outer horizontal row. It receives the logo, the text grid, the time stack and the
			// arrow, in that order.
			var stack = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness (8, 5, 8, 5) };

            var compagnie = new Label {
                FontSize = 13,
                FontFamily = "avenir-roman",
                TextColor = Color.FromHex("146C53").MultiplyAlpha(0.8f),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,

            };

            var slug_label = new Label
            {
                FontSize = 13,
                FontFamily = "avenir-roman",
                TextColor = Color.Red.MultiplyAlpha(0.7f),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,

            };

            var ville_label = new Label
            {
                FontSize = 13,
                FontFamily = "avenir-roman",
                TextColor = Color.Black.MultiplyAlpha(0.8f),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,

            };
            
            // EndAndExpand lets the time take up the row's free space and sit toward the right,
            // just before the arrow.
            var hour_label = new Label {
					FontSize = 13,
                FontFamily = "avenir-roman",
                TextColor = Color.Gray.MultiplyAlpha (0.8f),
					VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.EndAndExpand

            };

            var vol_stack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
				Padding = new Thickness (8, 5, 8, 5),
                Children = { slug_label, ville_label},
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };

            var hour_stack = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness (8, 5, 8, 5),
                Children = { hour_label },
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };

            // One star column, with the slug in row 0 and the origin name in row 1. Only row 0 is
            // declared, as Auto, and RowSpacing 0 keeps the two lines tight together.
            var grid = new Grid()
            {
                RowSpacing = 0,
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } }
            };
            // This overload of Children.Add takes the column first and then the row, and sets both
            // attached properties in one call.
            grid.Children.Add(slug_label, 0, 0);
            grid.Children.Add(ville_label, 0, 1);

            var grid_stack = new StackLayout
            {
                Children = { grid }
            };
            // The order of these Add calls sets the left-to-right order on screen.
            stack.Children.Add (timeImage);
            stack.Children.Add(grid_stack);
            stack.Children.Add(hour_stack);
            stack.Children.Add(flight);
            
            
			
            compagnie.SetBinding(Label.TextProperty, new Binding ("af_company"));
            slug_label.SetBinding(Label.TextProperty, new Binding("slug"));
			// No converter here, so the raw af_origin_name text is displayed.
			ville_label.SetBinding (Label.TextProperty, new Binding ("af_origin_name"));
            hour_label.SetBinding(Label.TextProperty, new Binding("af_flight_date_arrival"));
           
            // This uses the GetPhotoConverter nested in this class. It has the same logic as the
            // one in ViewCellArrival2 but is a separate type, so a change to one does not affect
            // the other.
            timeImage.SetBinding(Image.SourceProperty, new Binding("logo_company", converter: new GetPhotoConverter()));

            // Zero padding leaves the spacing to the row's own 8/5 padding.
            var frame = new Frame {  Padding= new Thickness (0, 0, 0, 0),Opacity=1,HasShadow=false,OutlineColor=Color.White, BackgroundColor = Color.White, Content = stack };

            View = frame;
		}
        /// <summary>
        /// Converter for logo_company. On platforms other than iOS and Android it returns "Assets/"
        /// plus the value, so "logo.png" becomes "Assets/logo.png"; on those two it returns the
        /// value unchanged.
        /// </summary>
        public class GetPhotoConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (Device.OS != TargetPlatform.iOS && Device.OS != TargetPlatform.Android)
                {
                    return "Assets/" + value;
                }
                else
                {
                    return value;
                }
            }

            /// <summary>
            /// Only one-way bindings can use this converter; converting back throws.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}

/*
 * Builds the list cell for one arrival: a three-column grid with the slug above the origin city on
 * the left, a landing icon in the narrow middle column, and the company logo above the arrival
 * time on the right, all inside a white frame. Each view takes its text or image from a property
 * of the bound item. The origin name goes through ByteImageConverter, which looks up a city name
 * in the local database for its first word. The logo goes through GetPhotoConverter, which adjusts
 * the image path by platform. Views are created once per cell in the constructor, and the bindings
 * refresh them when the cell's BindingContext changes.
 */
using System;
using System.Globalization;
using ALSAVEX.Database;
using Plugin.Settings;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class ViewCellArrival2 : ViewCell
    {
        public ViewCellArrival2()
        {

            // Logo for the right column. Its Source comes from the logo_company binding below, and
            // AspectFit keeps the logo's proportions within the 60-unit width.
            var timeImage = new Image
            {
                WidthRequest = 60,

                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFit,

            };
            // Device.OnPlatform takes its arguments in the order iOS, Android, Windows. The
            // Windows entry needs the Assets folder path and the file extension, while the other
            // two use a bare resource name.
            var flight = new Image { Source= Device.OnPlatform("ic_flight_land_18pt", "ic_flight_land_black_24dp", "Assets/ic_flight_land_18pt.png"), HeightRequest = 30 };

           
            
            var compagnie = new Label
                
            {
                FontSize = 16,
                FontFamily="avenir-roman",
                TextColor = Color.FromHex("146C53").MultiplyAlpha(0.8f),
                VerticalTextAlignment=TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                

                FontAttributes = FontAttributes.Bold
                

            };


                var slug_label = new Label
                {
                    TextColor = Color.Red.MultiplyAlpha(0.7f), FontSize = 15,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    VerticalTextAlignment = TextAlignment.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily="avenir-roman"
                };

            var ville_label = new Label
            {
                TextColor = Color.Black.MultiplyAlpha(0.8f),
                FontSize = 13,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                FontFamily = "avenir-roman",
            
                
                LineBreakMode = LineBreakMode.WordWrap,
                FontAttributes = FontAttributes.Bold
            };
            // ByteImageConverter swaps the af_origin_name value for a city name from the database
            // when one is found.
            ville_label.SetBinding(Label.TextProperty, new Binding("af_origin_name", converter: new ByteImageConverter()));
          



            var hour_label = new Label
            {
                FontFamily="avenir-roman",
                FontSize = 15,
                TextColor = Color.Gray.MultiplyAlpha(0.8f),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                
                
                FontAttributes=FontAttributes.Bold
                };
            // Left column: the slug stacked above the origin city.
            var vol_stack = new StackLayout();
          
            vol_stack.VerticalOptions = LayoutOptions.CenterAndExpand;
            vol_stack.HorizontalOptions = LayoutOptions.Start;
            vol_stack.BackgroundColor = Color.Transparent;
            vol_stack.Orientation = StackOrientation.Vertical;
            vol_stack.Children.Add(slug_label);
            vol_stack.Children.Add(ville_label);
            // Right column: the logo stacked above the arrival time.
            var hour_stack = new StackLayout();
         
            hour_stack.VerticalOptions = LayoutOptions.CenterAndExpand;
            hour_stack.HorizontalOptions = LayoutOptions.End;
            hour_stack.BackgroundColor = Color.Transparent;
            hour_stack.Orientation = StackOrientation.Vertical;
            hour_stack.Children.Add(timeImage);
            hour_stack.Children.Add(hour_label);


            
            compagnie.SetBinding(Label.TextProperty, new Binding ("af_company"));
            slug_label.SetBinding(Label.TextProperty, new Binding("slug"));
            hour_label.SetBinding(Label.TextProperty, new Binding("af_flight_date_arrival"));
            // GetPhotoConverter adds the Assets prefix outside iOS and Android, the same rule the
            // flight icon path follows above.
            timeImage.SetBinding(Image.SourceProperty, new Binding("logo_company", converter: new GetPhotoConverter()));

            Grid grid = new Grid()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(10, 10, 10, 10),
            };

            // Star widths share the grid's width in the ratio 100:10:100. With 420 units
            // available, for example, the columns get 200, 20 and 200 units, so the middle column
            // only has room for the landing icon.
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100, GridUnitType.Star) });

            // All three children sit in row 0, and no row definitions are added, so the grid lays
            // them out in a single row.
            vol_stack.SetValue(Grid.ColumnProperty, 0);
            vol_stack.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(vol_stack);

            flight.SetValue(Grid.ColumnProperty, 1);
            flight.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(flight);

            hour_stack.SetValue(Grid.ColumnProperty, 2);
            hour_stack.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(hour_stack);

            var horizontale = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical,
                Children = { grid }

            };
            // The white outline and background make each row a plain white card, and the 10/7
            // padding spaces it from the rows next to it.
            var frame = new Frame { Padding = new Thickness(10, 7, 10, 7), Opacity = 1, HasShadow = false, OutlineColor = Color.White, BackgroundColor = Color.White, Content = horizontale };

            View = frame;
        }

       
        public class ByteImageConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                ToDoDatabase database = new ToDoDatabase();
                // A null value becomes an empty string, so Split still returns one element and
                // words[0] always exists. For example, "XYZ Foo" splits into "XYZ" and "Foo", and
                // only "XYZ" is looked up.
                string Code_ville = value?.ToString() ?? "";
                string[] words = Code_ville.Split(' ');
                String ville = database.GetVilleName(words[0]);
                // When the lookup returns null or empty, the first word itself is shown, so "XYZ
                // Foo" displays as "XYZ" rather than the full bound text.
                if (String.IsNullOrEmpty(ville))
                {
                    return words[0];
                }
                else
                {
                    return ville;
                }
            }

            /// <summary>
            /// Only one-way use is supported; a binding that writes back through this converter
            /// throws.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        public class GetPhotoConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Only iOS and Android are excluded, so every other platform gets the prefix. For
                // example, "logo.png" becomes "Assets/logo.png", and a null value becomes
                // "Assets/" because string concatenation treats null as empty.
                if (Device.OS != TargetPlatform.iOS && Device.OS != TargetPlatform.Android)
                {
                    return "Assets/" + value;
                }
                else
                {
                    // On iOS and Android the bound value is passed to the image Source unchanged.
                    return value;
                }
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}

/*
 * Builds a list cell for an arrival entry laid out in three grid columns: the bound slug above the
 * origin city on the left, a landing icon in the middle, and the flight day above the arrival time
 * on the right. The origin value goes through the nested converter. The converter looks up a city
 * name in the local database from the first space-separated word and falls back to that word. The
 * grid is wrapped in a padded StackLayout and a white, shadowless Frame that becomes the cell's
 * View. All text comes from bindings, so the row's binding context must expose the four bound
 * property names.
 */
using ALSAVEX.Database;
using Plugin.GoogleAnalytics;
using System;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class ViewCellCompanyArrivee : ViewCell
    {
        public ViewCellCompanyArrivee()
        {
            // Device.OnPlatform takes its arguments in iOS, Android, Windows order, giving a
            // bundled resource name, a drawable name or a path under Assets. The requested height
            // of 20 keeps the icon small between the two text columns.
            var logoarrivee = new Image()
            {
                
                 Source = Device.OnPlatform("ic_flight_land_18pt", "ic_flight_land_black_24dp", $"Assets/ic_flight_land_18pt.png"),
                HeightRequest=20
            };

            var flightdate = new Label
            {
                FontSize = 16,
                FontFamily = "avenir-roman",
                TextColor = Color.FromHex("318EE8").MultiplyAlpha(0.8),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.End,
                HorizontalTextAlignment = TextAlignment.End,
                FontAttributes = FontAttributes.Bold

            };


            var slug_label = new Label
            {
                TextColor = Color.Red.MultiplyAlpha(0.7),
                FontSize = Device.OnPlatform(15, 15, 15),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                FontFamily = "avenir-roman",
                FontAttributes = FontAttributes.Bold
            };
            var ville_label = new Label
            {
                TextColor = Color.Black.MultiplyAlpha(0.8),
                FontSize = Device.OnPlatform(13, 13, 13),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                FontFamily = "avenir-roman",
                FontAttributes = FontAttributes.Bold
            };
            var hour_label = new Label
            {
                TextColor = Color.Gray.MultiplyAlpha(0.8),
                FontSize = Device.OnPlatform(15, 15, 15),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.End,
                HorizontalTextAlignment = TextAlignment.End,
                FontFamily = "avenir-roman",
                FontAttributes = FontAttributes.Bold
            };

            //depart
            var layout3 = new StackLayout
            {
               
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                Children = { slug_label, ville_label }
            };
            //arrivee
            var layout4 = new StackLayout
            {
                
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                Children = { flightdate, hour_label }
            };

            flightdate.SetBinding(Label.TextProperty, "af_flight_day");
            slug_label.SetBinding(Label.TextProperty, "slug");
            // The origin name is not shown raw: ByteImageConverter replaces it with the city name
            // from the database when one is found.
            ville_label.SetBinding(Label.TextProperty, "af_origin_name", BindingMode.Default, new ByteImageConverter());
            hour_label.SetBinding(Label.TextProperty, "af_flight_date_arrival");


            // Star widths are proportional, 100:10:100, so the icon column gets 10/210 of the
            // width. With 420 units left after padding, the columns come out at 200, 20 and 200.
            var grid = new Grid
            {
                ColumnDefinitions =
                    {
                        new ColumnDefinition{Width = new GridLength(100, GridUnitType.Star)},
                        new ColumnDefinition{Width = new GridLength(10, GridUnitType.Star)},
                        new ColumnDefinition{Width = new GridLength(100, GridUnitType.Star)}
                    },
                Padding = new Thickness(10, 10, 10, 10),

            };
            grid.HorizontalOptions = LayoutOptions.CenterAndExpand;

            // Placement uses the Grid attached properties. Since no RowDefinitions are declared,
            // all three children share the single implicit row 0.
            layout3.SetValue(Grid.ColumnProperty, 0);
            layout3.SetValue(Grid.RowProperty, 0);

            logoarrivee.SetValue(Grid.ColumnProperty, 1);
            logoarrivee.SetValue(Grid.RowProperty, 0);

            layout4.SetValue(Grid.ColumnProperty, 2);
            layout4.SetValue(Grid.RowProperty, 0);


            grid.Children.Add(layout3);
            grid.Children.Add(logoarrivee);
            grid.Children.Add(layout4);

            var layout = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical,
                Children = { grid }
            };

            var layout2 = new Frame()
            {
                Padding = new Thickness(10, 7, 10, 7),
                Opacity = 1,
                HasShadow = false,
                OutlineColor = Color.White,
                BackgroundColor = Color.White,
                Content = layout,
            };
            View = layout2;
        }

        #region Get city name
        public class ByteImageConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                ToDoDatabase database = new ToDoDatabase();

                string[] words = value.ToString().Split(' ');

                var ville = database.GetVilleName(words[0]);
                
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
            /// Only the source-to-label direction is supported; the reverse direction throws
            /// NotSupportedException.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
        #endregion
    }
}

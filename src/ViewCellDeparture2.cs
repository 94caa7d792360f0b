/*
 * Builds a list cell that shows one departure as a single row: a left group with the slug and
 * destination name, a take-off icon in a narrow centre column, and a right group with the company
 * logo and departure time. The labels and the logo get their values from bindings on the cell's
 * BindingContext, so the cell keeps no state of its own. Two nested converters adjust bound
 * values. One turns the destination's first word into a name looked up in the local database. The
 * other prefixes logo file names with an asset folder on platforms other than iOS and Android.
 */
using System;
using Xamarin.Forms;
using HtmlAgilityPack;
using Acr.UserDialogs;
using System.Globalization;
using ALSAVEX.Database;
namespace ALSAVEX
{
    public class ViewCellDeparture2 : ViewCell
    {
        public ViewCellDeparture2()
        {
            var icon = new Image
            {
                WidthRequest = 60,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFit,
            };
            // The logo file name from logo_company passes through GetPhotoConverter before it
            // reaches the Image, so on platforms other than iOS and Android a value such as
            // "logo.png" becomes "Assets/logo.png".
            icon.SetBinding(Image.SourceProperty, new Binding("logo_company", BindingMode.Default, new GetPhotoConverter(), null));

            var top_image = new Image
            {
                Source = Device.OnPlatform(
                    iOS: "ic_flight_takeoff_18pt",
                    Android: "ic_flight_takeoff_black_24dp",
                    WinPhone: "Assets/ic_flight_takeoff_18pt.png"),
                HeightRequest = 30
            };

            var verticalStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(8, 5, 8, 5),
            };

            var stackLayout_Destination = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };

            var lbl_Company = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontSize = 16,
                FontFamily = "avenir-roman",
                TextColor = Color.FromHex("146C53").MultiplyAlpha(0.8),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontAttributes = FontAttributes.Bold,
            };


            lbl_Company.SetBinding(Label.TextProperty, "af_company");

            var lbl_Slug = new Label
            {
                TextColor = Color.Red.MultiplyAlpha(0.7),
                FontAttributes = FontAttributes.Bold,
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                FontFamily = "avenir-roman"
            };
            lbl_Slug.SetBinding(Label.TextProperty, new Binding("slug"));
            var lbl_Destination_city = new Label
            {
                TextColor = Color.Black.MultiplyAlpha(0.8),
                FontAttributes = FontAttributes.Bold,
                FontSize = 13,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                FontFamily = "avenir-roman",
                LineBreakMode = LineBreakMode.WordWrap
            };
            // The destination text goes through ByteImageConverter, which shows a name from the
            // database for the value's first word and falls back to that word itself.
            lbl_Destination_city.SetBinding(Label.TextProperty,
                                            new Binding("af_destination_name", BindingMode.Default,
                new ByteImageConverter()));



            var lbl_Hour = new Label
            {
                TextColor = Color.Gray.MultiplyAlpha(0.8),
                FontAttributes = FontAttributes.Bold,
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = "avenir-roman"
            };

            // The departure time is shown exactly as the bound value arrives, with no converter or
            // format string applied.
            lbl_Hour.SetBinding(Label.TextProperty, new Binding("af_flight_date_departure"));



            var stackLayout_afc = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    lbl_Slug,
                    lbl_Destination_city
                }
            };
            var stackLayout_airport = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    icon,
                    lbl_Hour,
                }
            };

            // Star widths share space in proportion: out of 210 parts, the outer columns get 100
            // each (about 47.6% of the width) and the middle icon column gets 10 (about 4.8%).
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(10,10,10,10),
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = new GridLength(100, GridUnitType.Star)},
                    new ColumnDefinition {Width = new GridLength(10, GridUnitType.Star)},
                    new ColumnDefinition {Width = new GridLength(100, GridUnitType.Star)},
                }
            };
            // All three groups go in row 0, so each departure reads as one line: text on the left
            // in column 0, icon in column 1, logo and time in column 2.
            stackLayout_afc.SetValue (Grid.ColumnProperty, 0);
            stackLayout_afc.SetValue (Grid.RowProperty, 0);
            grid.Children.Add (stackLayout_afc);



            top_image.SetValue (Grid.ColumnProperty, 1);
            top_image.SetValue (Grid.RowProperty, 0);
            grid.Children.Add (top_image);



            stackLayout_airport.SetValue (Grid.ColumnProperty, 2);
            stackLayout_airport.SetValue (Grid.RowProperty, 0);
            grid.Children.Add (stackLayout_airport);

            var stacklayout3 = new StackLayout()
            {
                Padding = new Thickness(5, 5, 5, 5),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { grid }
            };

            // A white outline and background with no shadow give each cell a flat white card;
            // assigning the frame to View makes it the cell's displayed content.
            var frame = new Frame
            {
                OutlineColor = Color.White,
                Padding = new Thickness(10, 7, 10, 7),
                Opacity = 1,
                BackgroundColor = Color.White,
                HasShadow = false,
                Content = stacklayout3
            };


            View = frame;
        }
        /// <summary>
        /// Converts a destination string into a display name by looking up only its first
        /// space-separated word.
        /// </summary>
        public class ByteImageConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // A new database object is constructed on every conversion, so each update of the
                // label's binding builds its own instance.
                ToDoDatabase database = new ToDoDatabase();

                // A null value becomes an empty string, and Split always returns at least one
                // element, so words[0] always exists; for "PAR 12:30" the words are "PAR" and
                // "12:30", and only "PAR" is looked up.
                string[] words = (value?.ToString() ?? "").Split(' ');
                var ville = database.GetVilleName(words[0]);
                // When the lookup yields null or an empty string, the first word itself is shown
                // instead.
                if (string.IsNullOrEmpty(ville))
                    return words[0];
                return ville;
            }

            /// <summary>
            /// Only the source-to-label direction is supported; writing back throws
            /// NotSupportedException.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Adapts a logo file name to the running platform before it is used as an image source.
        /// </summary>
        public class GetPhotoConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // On iOS and Android the value passes through unchanged. On any other platform it
                // is prefixed with "Assets/", the same folder the take-off icon uses on Windows
                // Phone, and a null value yields just "Assets/".
                if (Device.OS != TargetPlatform.iOS && Device.OS != TargetPlatform.Android)
                {
                    String fileName = "Assets/" + value;
                    return fileName;
                }
                return value;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}

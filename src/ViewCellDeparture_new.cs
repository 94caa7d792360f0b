/*
 * Builds a list cell that stacks one departure vertically: the company logo, then the slug above
 * the destination name, then the departure time pushed to the right, then an arrow image. The
 * labels and the logo take their values from bindings on the cell's BindingContext. Here the
 * destination name is shown as bound, with no database lookup. A nested converter adapts logo file
 * names to the running platform, and the whole stack sits in a white, shadowless frame with no
 * padding.
 */
using System;
using Xamarin.Forms;
using HtmlAgilityPack;
using Acr.UserDialogs;
using System.Globalization;
using ALSAVEX.Database;
namespace ALSAVEX
{
    public class ViewCellDeparture_new : ViewCell
    {
        public ViewCellDeparture_new()
        {
            var icon = new Image
            {
                WidthRequest = 60,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Aspect = Aspect.AspectFit,
            };
            // Logo names pass through this file's own GetPhotoConverter, so on platforms other
            // than iOS and Android "logo.png" is bound as "Assets/logo.png".
            icon.SetBinding(Image.SourceProperty, new Binding("logo_company", BindingMode.Default, new GetPhotoConverter(), null));
            var arrowIcon = new Image
            {
                 Source = Device.OnPlatform("right", "right", "Assets/right.png"),
                HeightRequest = 20,
            };
            var verticalStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(8, 5, 8, 5),
            };

            var stackLayout_Destination = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };

            var lbl_Company = new Label
            {
                FontSize = 13,
                TextColor = Color.FromHex("146C53").MultiplyAlpha(0.8),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontFamily = "avenir-roman",
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            lbl_Company.SetBinding(Label.TextProperty, "af_company");
            var lbl_Slug = new Label
            {
                FontSize = 13,
                FontFamily = "avenir-roman",
                TextColor = Color.Red.MultiplyAlpha(0.7),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions= LayoutOptions.StartAndExpand,
            };
            lbl_Slug.SetBinding(Label.TextProperty, new Binding("slug"));
            var lbl_Destination_city = new Label
            {
                TextColor = Color.Black.MultiplyAlpha(0.8),
                FontSize = 13,
FontFamily="avenir-roman",

                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
            };
            // The destination name is displayed verbatim from af_destination_name; no converter is
            // attached.
            lbl_Destination_city.SetBinding(Label.TextProperty,
                                            new Binding("af_destination_name"));



            var lbl_Hour = new Label
            {
               TextColor = Color.Gray.MultiplyAlpha(0.8),
                FontSize = 13,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.End,
HorizontalOptions = LayoutOptions.EndAndExpand,
FontFamily="avenir-roman"
            };

            lbl_Hour.SetBinding(Label.TextProperty, new Binding("af_flight_date_departure"));



            var stackLayout_afc = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions=LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(8,5,8,5),
                

                
                Children =
                {
                    lbl_Slug,
                    lbl_Destination_city
                }
            };
            // EndAndExpand lets this stack take the leftover width and place itself at the right
            // end, so the time lines up with the cell's right edge.
            var stackLayout_airport = new StackLayout

            {
                Orientation = StackOrientation.Vertical,
                    Padding = new Thickness(8,5,8,5),
                Children =
                {
                    lbl_Hour
                },
                HorizontalOptions=LayoutOptions.EndAndExpand,


            };

            // RowSpacing 0 keeps the slug and destination lines directly against each other.
            var grid = new Grid
            {
               RowSpacing = 0,
            };


            // An Auto row sizes to its content's height, and the single star column fills whatever
            // width the enclosing stack gives the grid.
            var rowDefinition = new RowDefinition { Height = GridLength.Auto };

            var columnDefinition = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
            grid.RowDefinitions.Add(rowDefinition);
            grid.ColumnDefinitions.Add(columnDefinition);

            // The slug goes in row 0 and the destination in row 1 of the same column, so they read
            // as two stacked lines.
            lbl_Slug.SetValue(Grid.ColumnProperty, 0);
            lbl_Slug.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(lbl_Slug);

            lbl_Destination_city.SetValue(Grid.ColumnProperty, 0);
            lbl_Destination_city.SetValue(Grid.RowProperty, 1);
            grid.Children.Add(lbl_Destination_city);

            // The order of these Add calls sets the top-to-bottom order: the grid's own stack,
            // with the logo added above it, then the time, then the arrow.
            stackLayout_Destination.Children.Add(grid);
            verticalStackLayout.Children.Add(icon);
            
            verticalStackLayout.Children.Add(stackLayout_Destination);

            verticalStackLayout.Children.Add(stackLayout_airport);
              verticalStackLayout.Children.Add(arrowIcon);

            // Zero frame padding leaves all spacing to the inner stacks' own 8 by 5 padding.
            var frame = new Frame
            {
                OutlineColor = Color.White,
                Padding = new Thickness(0,0,0,0),
                Opacity = 1,
                BackgroundColor = Color.White,
                HasShadow = false,
                Content = verticalStackLayout
            };


            View = frame;
        }
        /// <summary>
        /// Returns the bound logo name unchanged on iOS and Android and prefixes "Assets/" on any
        /// other platform; a null value becomes just "Assets/". ConvertBack throws
        /// NotSupportedException, so only source-to-target updates are supported.
        /// </summary>
        public class GetPhotoConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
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

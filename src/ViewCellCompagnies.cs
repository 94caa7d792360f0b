/*
 * Builds a list cell for a company entry. The company name is bound to name_company, and the logo
 * is bound to logo_company through the nested converter. Both are stacked vertically inside a
 * horizontal padded stack, which sits in a white, shadowless frame that becomes the cell's View.
 * The converter decides per platform whether the bound logo value is used as is or turned into a
 * path under Assets. The bindings resolve against the binding context the hosting list gives the
 * cell.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class ViewCellCompagnies : ViewCell
    {
        public ViewCellCompagnies()
        {
            var image1 = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Aspect = Aspect.AspectFit,
            };
            var layout1 = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(8, 5, 8, 5)
            };
            var layout3 = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
            };

            var l_name_company = new Label
            {
                FontSize = 14,
                FontFamily = "avenir-roman",
                TextColor = Color.Black,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start,
                FontAttributes = FontAttributes.Bold


            };
            l_name_company.SetBinding(Label.TextProperty, "name_company");

            // The logo value passes through GetPhotoConverter before it reaches Image.Source, so
            // the same bound field serves both the mobile platforms and the Assets folder used
            // elsewhere.
            image1.SetBinding(Image.SourceProperty, new Binding("logo_company", BindingMode.Default, new GetPhotoConverter()));
            var grid = new Grid
            {
                RowDefinitions =
                    {
                        new RowDefinition {Height = new GridLength(1, GridUnitType.Star)},
                    },
                ColumnDefinitions =
                    {
                        new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)},
                        new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)}
                    },
                Padding = new Thickness(5, 20, 5, 20),
                RowSpacing = 10,

                VerticalOptions = LayoutOptions.CenterAndExpand

            };
            l_name_company.SetValue(Grid.ColumnProperty, 0);
            l_name_company.SetValue(Grid.RowProperty, 0);

            image1.SetValue(Grid.ColumnProperty, 1);
            image1.SetValue(Grid.RowProperty, 0);


            grid.Children.Add(l_name_company);
            grid.Children.Add(image1);


            // StackLayout shows children top to bottom in insertion order, so the logo sits above
            // the company name.
            layout3.Children.Add(image1);
            layout3.Children.Add(l_name_company);
            layout1.Children.Add(layout3);


            var layout2 = new Frame()
            {
                Padding = new Thickness(10, 7, 10, 7),
                Opacity = 1,
                HasShadow = false,
                OutlineColor = Color.White,
                BackgroundColor = Color.White,
                Content = layout1,
            };
            View = layout2;
        }

        #region Get photo from api
        public class GetPhotoConverter : IValueConverter
        {
            /// <summary>
            /// On Android and iOS the bound value passes through unchanged. On any other platform
            /// it is prefixed with the Assets folder, so logo.png becomes Assets/logo.png.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (Device.OS == TargetPlatform.Android || Device.OS == TargetPlatform.iOS)
                {
                    return value;
                }
                else
                {
                    var myImageLocation = $"Assets/{value}";
                    return myImageLocation;
                }


            }

            /// <summary>
            /// Converting back from an image source to the model is not supported, and any attempt
            /// throws NotSupportedException.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
        #endregion

    }
}

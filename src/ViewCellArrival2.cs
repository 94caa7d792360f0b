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

            var timeImage = new Image
            {
                WidthRequest = 60,

                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFit,

            };
            var flight = new Image { Source= Device.OnPlatform("ic_flight_land_18pt", "ic_flight_land_black_24dp", "Assets/ic_flight_land_18pt.png"), HeightRequest = 30 };
            var stackMatin = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(8, 5, 8, 5) };

            var h = new StackLayout { Orientation = StackOrientation.Vertical, HorizontalOptions = LayoutOptions.StartAndExpand };
           
            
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


                var cle = new Label
                {
                    TextColor = Color.Red.MultiplyAlpha(0.7f), FontSize = 15,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    VerticalTextAlignment = TextAlignment.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontAttributes = FontAttributes.Bold,
                    FontFamily="avenir-roman"
                };

            var rot = new Label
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
            rot.SetBinding(Label.TextProperty, new Binding("af_origin_name", converter: new ByteImageConverter()));
          



            var origine = new Label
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
            var dt = new StackLayout();
          
            dt.VerticalOptions = LayoutOptions.CenterAndExpand;
            dt.HorizontalOptions = LayoutOptions.Start;
            dt.BackgroundColor = Color.Transparent;
            dt.Orientation = StackOrientation.Vertical;
            dt.Children.Add(cle);
            dt.Children.Add(rot);
            var hor = new StackLayout();
         
            hor.VerticalOptions = LayoutOptions.CenterAndExpand;
            hor.HorizontalOptions = LayoutOptions.End;
            hor.BackgroundColor = Color.Transparent;
            hor.Orientation = StackOrientation.Vertical;
            hor.Children.Add(timeImage);
            hor.Children.Add(origine);


            
            compagnie.SetBinding(Label.TextProperty, new Binding ("af_company"));
            cle.SetBinding(Label.TextProperty, new Binding("slug"));
            origine.SetBinding(Label.TextProperty, new Binding("af_flight_date_arrival"));
            timeImage.SetBinding(Image.SourceProperty, new Binding("logo_company", converter: new GetPhotoConverter()));

            Grid grid = new Grid()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(10, 10, 10, 10),
            };

            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100, GridUnitType.Star) });

            dt.SetValue(Grid.ColumnProperty, 0);
            dt.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(dt);

            flight.SetValue(Grid.ColumnProperty, 1);
            flight.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(flight);

            hor.SetValue(Grid.ColumnProperty, 2);
            hor.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(hor);

            var horizontale = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical,
                Children = { grid }

            };
            var ss = new Frame { Padding = new Thickness(10, 7, 10, 7), Opacity = 1, HasShadow = false, OutlineColor = Color.White, BackgroundColor = Color.White, Content = horizontale };

            View = ss;
        }

       
        public class ByteImageConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                ToDoDatabase tado = new ToDoDatabase();
                byte[] img = value as byte[];
                string Code_ville = value?.ToString() ?? "";
                string[] words = Code_ville.Split(' ');
                String ville = tado.GetVilleName(words[0]);
                if (String.IsNullOrEmpty(ville))
                {
                    return words[0];
                }
                else
                {
                    return ville;
                }
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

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

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}

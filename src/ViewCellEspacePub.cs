using Xamarin.Forms;

namespace ALSAVEX
{
    public class ViewCellEspacePub : ViewCell
    {
        public ViewCellEspacePub()
        {
            var mainLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            mainLayout.Padding = new Thickness(8, 5, 8, 5);

            var imageEspacePub = new StackLayout { Orientation = StackOrientation.Horizontal };

            var libcontains = new Label
            {
                FontSize = 12,
                FontFamily = "avenir-roman",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.WordWrap
            };

            libcontains.SetBinding(Label.TextProperty, "LibContains");

            var libtitle = new Label
            {
                FontSize = 20,
                FontFamily = "avenir-roman",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
            };

            libtitle.SetBinding(Label.TextProperty, "LibTitle");


            var temps = new StackLayout { };
            temps.Padding = new Thickness(0, 0, 0, 0);
            temps.VerticalOptions = LayoutOptions.StartAndExpand;
            temps.HorizontalOptions = LayoutOptions.StartAndExpand;
            temps.Orientation = StackOrientation.Horizontal;
            temps.BackgroundColor = Color.Transparent;
            temps.HeightRequest = 45;
            temps.Children.Add(libtitle);
            temps.Children.Add(libcontains);

 
            imageEspacePub.Children.Add(temps);

            var frame2 = new Frame { Padding = new Thickness(10, 3, 10, 7), HasShadow = false, OutlineColor = Color.White, Content = mainLayout, HeightRequest = 100 };
            frame2.SetBinding(VisualElement.BackgroundColorProperty, "Color");

            mainLayout.Children.Add(imageEspacePub);

            View = frame2;
          }

    }
}

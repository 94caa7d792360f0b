using Xamarin.Forms;

namespace ALSAVEX
{
    public class ViewCellActualites : ViewCell
    {
        public ViewCellActualites()
        {
            var mainLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            mainLayout.Padding = new Thickness(8, 5, 8, 5);


            var temps = new StackLayout { Orientation = StackOrientation.Horizontal };

            var title = new Label
            {
                FontSize = 16,
                FontFamily = "avenir-roman",
                TextColor = Color.FromHex("318EE8").MultiplyAlpha(0.8),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontAttributes = FontAttributes.Bold,
            };

            var subtitle = new Label
            {
                FontSize = 13,
                FontFamily = "avenir-roman",
                TextColor = Color.Black.MultiplyAlpha(0.8),
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.WordWrap
            };

            var un_dePublication = new Label
            {
                FontSize = 9,
                FontFamily = "avenir-roman",
                TextColor = Color.Gray.MultiplyAlpha(0.8),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start

            };
            var un_deModification = new Label
            {
                FontSize = 9,
                FontFamily = "avenir-roman",
                TextColor = Color.Gray.MultiplyAlpha(0.8),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.End,
                
            };


            title.SetBinding(Label.TextProperty, "title");
            subtitle.SetBinding(Label.TextProperty, "excerpt");
            un_dePublication.SetBinding(Label.TextProperty, new Binding("date_gmt", stringFormat: "Publié : {0:dd/MM/yyyy HH:mm}"));
            un_deModification.SetBinding(Label.TextProperty, new Binding("modified_gmt", stringFormat: "Modifié : {0:dd/MM/yyyy HH:mm}"));

           
                    var grid = new Grid
            {
              
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5,10,0,0),
                ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(50, GridUnitType.Absolute) },
                        new ColumnDefinition { Width = new GridLength(20, GridUnitType.Absolute) },
                    }
            };

            grid.Children.Add(un_dePublication, 0, 0);
            grid.Children.Add(un_deModification, 3, 0);



          
            temps.Children.Add(title);
            temps.Children.Add(subtitle);
            temps.Children.Add(grid);
         

            mainLayout.Children.Add(temps);

            var frame = new Frame { Padding = new Thickness(10, 7, 10, 7), Opacity = 1, HasShadow = false, OutlineColor = Color.White, BackgroundColor = Color.White, Content = mainLayout, };
            View = frame;
          }

    }
}

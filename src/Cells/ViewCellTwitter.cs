/*
 * Builds a list cell that shows one tweet: an icon on the left and, stacked beside it, the tweet
 * text and its posting time, both read from the cell's binding context. The whole layout is built
 * once in the constructor and wrapped in a white, shadowless frame that becomes the cell's view.
 */
using Xamarin.Forms;
using HtmlAgilityPack;
namespace ALSAVEX
{
    public class ViewCellTwitter : ViewCell
    {
   

    public ViewCellTwitter()
        {
            var image = new Image
            {
                WidthRequest = 50,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Aspect = Aspect.AspectFit,
                Source = "iata.png"
            };

            StackLayout cellWrapper = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(8.0, 5.0, 8.0, 5.0),
            };

            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
            };
            AwesomeHyperLinkLabel name = new AwesomeHyperLinkLabel()
            {
                FontSize = 16,
                FontFamily = "avenir-roman",
                TextColor = Color.Black.MultiplyAlpha(0.8),
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                FontAttributes = FontAttributes.Bold
            };


    
            Label labeldist = new Label()
            {
                FontSize = 9,
                FontFamily = "avenir-roman",
                TextColor = Color.Gray.MultiplyAlpha(0.8),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.End

            };
            name.SetBinding(AwesomeHyperLinkLabel.TextProperty, "text");
            // The {0:dd/MM/yyyy HH:mm} pattern takes effect only when created_at yields a
            // formattable value such as a DateTime, giving day/month/year and 24-hour time after
            // the French prefix; a plain string would be inserted unchanged.
            labeldist.SetBinding(Label.TextProperty, new Binding("created_at", BindingMode.Default,stringFormat:"Tweeté le : {0:dd/MM/yyyy HH:mm}"));
       

            Grid grid = new Grid()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 10, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(50, GridUnitType.Absolute) }
                }
            };
            grid.Children.Add(labeldist, 0, 0);

            stackLayout.Children.Add(name);
            stackLayout.Children.Add(labeldist);
            cellWrapper.Children.Add(image);
            cellWrapper.Children.Add(stackLayout);

            // The frame's padding of 10 horizontal and 7 vertical adds to cellWrapper's 8 and 5,
            // so the content is inset 18 units left and right and 12 units top and bottom.
            View = new Frame { Opacity = 1, HasShadow = false, OutlineColor = Color.White, BackgroundColor = Color.White,Padding = new Thickness(10, 7, 10, 7), Content = cellWrapper };
        }
    }
}

/*
 * Builds a list cell for one item, laid out as a white frame around a padded vertical stack. The
 * stack holds a single horizontal row with the item's "title", its "excerpt" and a small grid of
 * two dates. Each label reads its text from a property of the bound item by name, so an item
 * without a property shows nothing in that place.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
    public class ViewCellActualites : ViewCell
    {
        public ViewCellActualites()
        {
            var mainLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            mainLayout.Padding = new Thickness(8, 5, 8, 5);


            var content_stack = new StackLayout { Orientation = StackOrientation.Horizontal };

            // MultiplyAlpha(0.8) scales the opaque blue's alpha from 1.0 to 0.8, so the title is
            // drawn slightly translucent. The same factor is applied to the black and gray labels
            // below.
            var title = new Label
            {
                FontSize = 16,
                FontFamily = "avenir-roman",
                TextColor = Color.FromHex("318EE8").MultiplyAlpha(0.8),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontAttributes = FontAttributes.Bold,
            };

            // WordWrap lets a long excerpt break over several lines instead of being cut off.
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

            var date_publication = new Label
            {
                FontSize = 9,
                FontFamily = "avenir-roman",
                TextColor = Color.Gray.MultiplyAlpha(0.8),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start

            };
            var date_modification = new Label
            {
                FontSize = 9,
                FontFamily = "avenir-roman",
                TextColor = Color.Gray.MultiplyAlpha(0.8),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.End,
                
            };


            title.SetBinding(Label.TextProperty, "title");
            subtitle.SetBinding(Label.TextProperty, "excerpt");
            // The {0:dd/MM/yyyy HH:mm} pattern applies only when the bound value can be formatted,
            // as a DateTime can. A plain string is inserted unchanged after the "Publié : "
            // prefix.
            date_publication.SetBinding(Label.TextProperty, new Binding("date_gmt", stringFormat: "Publié : {0:dd/MM/yyyy HH:mm}"));
            date_modification.SetBinding(Label.TextProperty, new Binding("modified_gmt", stringFormat: "Modifié : {0:dd/MM/yyyy HH:mm}"));

           
                    // The grid gives fixed widths of 50 and 20 to its first two columns. Both date
                    // labels go in row 0.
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

            grid.Children.Add(date_publication, 0, 0);
            grid.Children.Add(date_modification, 3, 0);



          
            // In the horizontal stack the children appear left to right in the order they are
            // added: title, excerpt, then the date grid.
            content_stack.Children.Add(title);
            content_stack.Children.Add(subtitle);
            content_stack.Children.Add(grid);
         

            mainLayout.Children.Add(content_stack);

            // The white background and white outline, with no shadow, make the frame read as a
            // plain card. Its padding of 10 horizontally and 7 vertically adds to the stack's own
            // 8 and 5.
            var frame = new Frame { Padding = new Thickness(10, 7, 10, 7), Opacity = 1, HasShadow = false, OutlineColor = Color.White, BackgroundColor = Color.White, Content = mainLayout, };
            View = frame;
          }

    }
}

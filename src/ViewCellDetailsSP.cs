/*
 * Builds a list cell that shows one block of text, bound to the Contains property and rendered
 * through HtmlFormattedLabel, beside a fixed "Lire Plus" caption. The text label and a grid
 * holding the caption sit side by side in a horizontal stack. That stack is inside a padded
 * vertical stack, which is wrapped in a white, shadowless frame that becomes the cell's view.
 */
using Xamarin.Forms;
using ALSAVEX.Utils;

namespace ALSAVEX
{
    public class ViewCellDetailsSP : ViewCell
    {
        public ViewCellDetailsSP()
        {
            var verticalStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(8, 5, 8, 5),
            };

            var stackLayoutDestination = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };

            var label = new HtmlFormattedLabel
            {
                TextColor = Color.Black.MultiplyAlpha(0.8),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 13,
                FontFamily = "avenir-roman",
                LineBreakMode = LineBreakMode.CharacterWrap
            };

            // The text comes only from the Contains property of the BindingContext. The
            // CharacterWrap set above lets long text break at any character rather than only
            // between words.
            label.SetBinding(Label.TextProperty,new Binding("Contains"));
                             



            // The caption is a fixed string, not bound, so it reads the same for every item.
            var lbl_ReadMore = new Label
            {
               TextColor = Color.Gray.MultiplyAlpha(0.8),
                FontSize=9,
                FontFamily=  "avenir-roman",
                FontAttributes=FontAttributes.Bold,
                Text="Lire Plus",
                HorizontalOptions = LayoutOptions.End,
            };
                             

                      



            var stacklayout3 = new StackLayout()
            {
                Padding = new Thickness(0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { label,
                lbl_ReadMore},
                BackgroundColor=Color.Transparent
            };

            // Two absolute columns of 50 and 20 device-independent units keep a fixed width that
            // does not change with the length of the text.
            var gridDescription = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 10, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(50, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(20, GridUnitType.Absolute) },
                },
            };

            lbl_ReadMore.SetValue(Grid.ColumnProperty, 3);
            lbl_ReadMore.SetValue(Grid.RowProperty, 0);
            gridDescription.Children.Add(lbl_ReadMore);


            stackLayoutDestination.Children.Add(label);

            stackLayoutDestination.Children.Add(gridDescription);

            verticalStackLayout.Children.Add(stackLayoutDestination);


            // The frame gives the cell a flat white card with 10 by 7 padding; assigning it to
            // View makes it the displayed content.
            var frame = new Frame
            {
                OutlineColor = Color.White,
            Padding = new Thickness(10,7,10,7),
                Opacity = 1,
                BackgroundColor = Color.White,
                HasShadow = false,
                Content = verticalStackLayout
            };


            View = frame;
        }
    }
}

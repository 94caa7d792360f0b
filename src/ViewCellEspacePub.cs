/*
 * Builds a list cell for an item. The frame's background colour comes from the item's "Color"
 * property, and on it sit a bold white "LibTitle" and a smaller white "LibContains". The nesting
 * runs frame2, then mainLayout, then espace_pub_stack, then content_stack, so the two labels sit
 * side by side in one 45-high row.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
    public class ViewCellEspacePub : ViewCell
    {
        public ViewCellEspacePub()
        {
            var mainLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            mainLayout.Padding = new Thickness(8, 5, 8, 5);

            var espace_pub_stack = new StackLayout { Orientation = StackOrientation.Horizontal };

            // The text is white, so it stays readable only if the bound "Color" gives a background
            // dark enough to contrast with it.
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


            // content_stack is transparent, so the colour bound on the frame shows through behind
            // the labels.
            var content_stack = new StackLayout { };
            content_stack.Padding = new Thickness(0, 0, 0, 0);
            content_stack.VerticalOptions = LayoutOptions.StartAndExpand;
            content_stack.HorizontalOptions = LayoutOptions.StartAndExpand;
            content_stack.Orientation = StackOrientation.Horizontal;
            content_stack.BackgroundColor = Color.Transparent;
            content_stack.HeightRequest = 45;
            content_stack.Children.Add(libtitle);
            content_stack.Children.Add(libcontains);

 
            espace_pub_stack.Children.Add(content_stack);

            // Content is set to mainLayout before its child is added. Because mainLayout is held
            // by reference, the espace_pub_stack added below still appears in the frame.
            var frame2 = new Frame { Padding = new Thickness(10, 3, 10, 7), HasShadow = false, OutlineColor = Color.White, Content = mainLayout, HeightRequest = 100 };
            // The frame's background follows the item's "Color" property. If the item has no such
            // property, the frame keeps its default background.
            frame2.SetBinding(VisualElement.BackgroundColorProperty, "Color");

            mainLayout.Children.Add(espace_pub_stack);

            View = frame2;
          }

    }
}

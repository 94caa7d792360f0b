/*
 * Builds a Xamarin.Forms page whose only control is a button that asynchronously runs GetHoraires
 * on a GetFileOnServer instance.
 */
using Xamarin.Forms;

namespace ALSAVEX.Pages
{
    public class TestPage : ContentPage
    {
        public TestPage()
        {
            var button = new Button
            {
                Text = "Testt",
            };
            button.Clicked += async (sender, e) => {
                // Each click creates a new instance, so no state carries over between clicks.
                var getFileOnServer = new GetFileOnServer();
                await getFileOnServer.GetHoraires();
            };
            var stack = new StackLayout();
            stack.Children.Add(button);
            Content = stack;
        }
    }
}

using Xamarin.Forms;

namespace ALSAVEX.Pages
{
    public class TestPage : ContentPage
    {
        public TestPage()
        {
            var test = new Button
            {
                Text = "Testt",
            };
            test.Clicked += async (sender, e) => {
                var y = new GetFileOnServer();
                await y.GetHoraires();
            };
            var s = new StackLayout();
            s.Children.Add(test);
            Content = s;
        }
    }
}

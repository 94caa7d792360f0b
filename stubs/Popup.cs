// Stand-in for Rg.Plugins.Popup (not served here): popup pages shown by the host over the page.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Stubs;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        protected virtual bool OnBackgroundClicked() { return true; }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page, bool animate = true)
        {
            Phone.Popups.Add(page);
            page.RaiseAppearing();
            return Task.CompletedTask;
        }

        public static Task PopAllPopupAsync(this INavigation navigation, bool animate = true)
        {
            // Popups are dropped without RaiseDisappearing; Rg.Plugins.Popup raises OnDisappearing
            // on each popped page.
            Phone.Popups.Clear();
            return Task.CompletedTask;
        }
    }
}

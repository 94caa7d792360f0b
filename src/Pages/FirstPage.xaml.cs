/*
 * Defines a Xamarin.Forms content page whose constructor performs no setup.
 */
using Xamarin.Forms;

namespace ALSAVEX.Pages
{
    public partial class FirstPage : ContentPage
    {
        public FirstPage()
        {
        }
    }

}

/*
 * Tabbed schedule page with ArriveePage then DepartPage as its tabs; each time it appears, it logs
 * a page view and may show a UTC notice.
 */
using ALSAVEX.Interfaces;
using Xamarin.Forms;
using ALSAVEX.Helpers;

namespace ALSAVEX.Pages
{
    public class MainPage : TabbedPage
    {
        public MainPage()
        {
            Title = AppRessources.Flight_schedule;
            Icon = "horaires_new_icon.png";

            Children.Add(new ArriveePage());
            Children.Add(new DepartPage());

        }

        protected override void OnAppearing()
        {
            GASConnect.Track_App_Page("Horaires des vols");

            base.OnAppearing();

            // The alert is not awaited, so "OK" is stored as soon as the alert is shown, and later
            // appearances skip it.
            if (string.IsNullOrEmpty(Settings.UtcHint))
            {
                // Message UTC
                DisplayAlert("Info", AppRessources.UTC, AppRessources.ConnectionAlertOkText);
                Settings.UtcHint = "OK";
            }

        }

    }
}

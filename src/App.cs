/*
 * Shows four pages as tabs, each wrapped by Tab in its own NavigationPage so every tab keeps its
 * own page stack.
 */
using ALSAVEX.Pages;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class App : Application
    {
        public App()
        {
            MainPage = new TabbedPage
            {
                Children =
                {
                    Tab(new TempPage()),
                    Tab(new NewHorairesPage()),
                    Tab(new CompagniesPage()),
                    Tab(new OthersPage())
                }
            };
        }

        static NavigationPage Tab(Page page)
        {
            // Tabs show the wrapper's Title and Icon, so the inner page's are copied onto it.
            return new NavigationPage(page) { Title = page.Title, Icon = page.Icon };
        }
    }
}

/*
 * Shows stored news in a list, with a search bar that filters it. On first appearance it downloads
 * fresh posts through GetFileOnServer.GetActualites, which replaces the stored news, and then
 * rebinds the list. Passing true for not_reload_ skips that download. Choosing an item pushes a
 * DetailPage.
 */
using System;
using Acr.UserDialogs;
using ALSAVEX.Database;
using ALSAVEX.Interfaces;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class SecondPage : ContentPage
    {
        private ListView refreshList;
        private SearchBar searchBar1;
        private ActivityIndicator activity_;
        /// <summary>
        /// Set after the first load attempt, whether it worked or not, so coming back from
        /// DetailPage does not download again.
        /// </summary>
        private bool not_reload;
        private ToDoDatabase database;

        public SecondPage(bool not_reload_)
        {
            this.not_reload = not_reload_;
            database = new ToDoDatabase();
            Title = AppRessources.News;

            activity_ = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Color = Color.FromHex("146C53")
            };

            activity_.IsVisible = false;

            searchBar1 = new SearchBar { FontFamily = "avenir-roman", PlaceholderColor = Color.Red, Placeholder = AppRessources.News, TextColor = Color.Red };
            // refreshList is only created below, but this handler runs on typing, after the
            // constructor has finished.
            searchBar1.TextChanged += (sender, e) =>
            {
                GASConnect.Track_App_Event(GAEventCategory.ClickSearch, "search_news");
                // Empty or blank text shows every stored post instead of searching.
                if (string.IsNullOrWhiteSpace(e.NewTextValue))
                {
                    refreshList.ItemsSource = database.GetActualites();
                }
                else
                {
                    refreshList.ItemsSource = database.SearchActualites(e.NewTextValue);
                }
            };

            refreshList = new ListView(ListViewCachingStrategy.RecycleElement);
            this.refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellActualites));
            this.refreshList.ItemsSource = database.GetActualites();
            this.refreshList.SeparatorVisibility = SeparatorVisibility.Default;
            this.refreshList.SeparatorColor = Color.FromHex("#DDDDDD");
            this.refreshList.BackgroundColor = Color.White;
            this.refreshList.IsPullToRefreshEnabled = false;
            this.refreshList.HasUnevenRows = true;
            this.refreshList.ItemSelected += async (sender, e) =>
            {
                // Clearing SelectedItem at the end raises ItemSelected again with null; this
                // return ends that second call.
                if (e.SelectedItem == null) return;

                await Navigation.PushAsync(new DetailPage(e.SelectedItem as Actualites));

                var lstV = (ListView)sender;
                // Cleared after the push so the same row can be chosen again.
                lstV.SelectedItem = null;
            };
            var sl = new StackLayout();
            sl.Children.Add(searchBar1);
            sl.Children.Add(activity_);
            sl.Children.Add(refreshList);
            Content = sl;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (!not_reload)
            {
                UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);

                try
                {
                    activity_.IsVisible = true;
                    activity_.IsRunning = true;
                    await new GetFileOnServer().GetActualites("https://flightinfo.example/wp-json/wp/v2/posts?categories=38");
                    refreshList.ItemsSource = database.GetActualites();
                }
                catch (Exception e)
                {
                    // Any failure, whether network, parse or database, ends here; the list keeps
                    // what it showed and the event is reported as fatal.
                    UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                    GASConnect.Track_App_Exception(e.Message, true);
                }
                // Runs on both paths, so the indicator and the dialog always close.
                activity_.IsVisible = false;
                activity_.IsRunning = false;
                not_reload = true;
                UserDialogs.Instance.HideLoading();
            }
        }
    }
}

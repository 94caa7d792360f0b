/*
 * Shows tweets in a list, loads them from the server when the page appears, and opens a tweet's
 * url when it is tapped. The not_reload flag links the constructor, OnAppearing and the tap
 * handler: passing true skips the first load, and the flag becomes true after any load attempt or
 * url launch, so later appearances, including the return from the opened link, do not fetch again.
 */
using System;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class TweetsPage : ContentPage
    {
        /// <summary>
        /// Backing list whose ItemsSource is replaced in OnAppearing.
        /// </summary>
        private ListView refreshList;
        private ActivityIndicator activity_;
        /// <summary>
        /// When false, the next OnAppearing fetches tweets, and the fetch sets it true whether it
        /// succeeds or fails.
        /// </summary>
        private bool not_reload;

        public TweetsPage(bool not_reload_)
        {
            this.not_reload = not_reload_;
            Title = "IATA Twitter";

            activity_ = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Color = Color.FromHex("146C53")
            };

            activity_.IsVisible = false;

            refreshList = new ListView(ListViewCachingStrategy.RecycleElement);
            this.refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellTwitter));
            this.refreshList.SeparatorVisibility = SeparatorVisibility.Default;
            this.refreshList.SeparatorColor = Color.FromHex("#DDDDDD");
            this.refreshList.BackgroundColor = Color.White;
            this.refreshList.IsPullToRefreshEnabled = false;
            this.refreshList.HasUnevenRows = true;
            // Taps open the tweet's url, and errors show an alert and are reported.
            this.refreshList.ItemSelected += async (sender, e) =>
            {
                // Clearing SelectedItem at the end raises this event again with null, which this
                // check ignores.
                if (e.SelectedItem == null) return;
                try
                {
                    var value = (e.SelectedItem as TweetsClass.RootObject);
                    // Set before awaiting the launch so the OnAppearing that follows leaving and
                    // returning does not reload.
                    this.not_reload = true;

                    await Xamarin.Essentials.Launcher.TryOpenAsync(value.url);

                    this.not_reload = true;
                }
                catch (Exception exp)
                {
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                    ALSAVEX.Interfaces.GASConnect.Track_App_Exception(exp.Message, true);
                }

                // Clearing the selection allows the same tweet to be tapped again.
                var lstV = (ListView)sender;
                lstV.SelectedItem = null;
            };
            var sl = new StackLayout();
            sl.Children.Add(activity_);
            sl.Children.Add(refreshList);
            Content = sl;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Because no path resets this flag to false, tweets are fetched at most once per page
            // instance.
            if (!not_reload)
            {
                Acr.UserDialogs.UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);

                try
                {
                    IsBusy = true;
                    activity_.IsVisible = true;
                    activity_.IsRunning = true;
                    // The indicator stays visible while this await runs, and a thrown error skips
                    // the hide steps below and goes to the catch.
                    refreshList.ItemsSource = await new GetFileOnServer().GetTweets();
                    IsBusy = false;
                    activity_.IsVisible = false;
                    activity_.IsRunning = false;
                    not_reload = true;
                }
                catch (Exception e)
                {
                    Acr.UserDialogs.UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                    activity_.IsVisible = false;
                    activity_.IsRunning = false;
                    // Failure also marks the page as loaded, so later appearances do not retry.
                    not_reload = true;
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    ALSAVEX.Interfaces.GASConnect.Track_App_Exception(e.Message, true);
                }
                // Runs on success and failure alike, so the loading dialog is always dismissed.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Same steps as the constructor's ItemSelected handler: ignore null, open the url, alert
        /// on failure, then clear the selection.
        /// </summary>
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
                return;
            try
            {
                var value = (e.SelectedItem as TweetsClass.RootObject);
                this.not_reload = true;
                await Xamarin.Essentials.Launcher.TryOpenAsync(value.url);
                this.not_reload = true;
            }
            catch (Exception exp)
            {
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                ALSAVEX.Interfaces.GASConnect.Track_App_Exception(exp.Message, true);
            }

            var lstV = (ListView)sender;
            lstV.SelectedItem = null;
        }

    }
}

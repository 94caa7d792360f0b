/*
 * Shows a grouped list of service entries fetched from the server and opens an entry's link when
 * it is tapped. The web_Select_ flag gates loading: OnAppearing downloads only while it is false.
 * The flag turns true after a successful load or after a link is opened, so returning from the
 * browser does not fetch again. Without an internet connection nothing is loaded and the flag
 * stays false, so the next appearance tries again.
 */
using System;
using Xamarin.Forms;
using ALSAVEX.Database;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Essentials;

namespace ALSAVEX
{
    public class DetailPageServicePlus : ContentPage
    {
        ListView refreshList;
        ToDoDatabase database;
        ActivityIndicator activity_;
        public string type_="";
        /// <summary>
        /// Passing true to the constructor skips the download on the first appearance as well.
        /// </summary>
        bool web_Select_;

         List<ServicePlus> service_plus = new List<ServicePlus>();


        public DetailPageServicePlus(string type, bool web_select, string title)
        {
            type_ = type;
            web_Select_ = web_select;

             database = new ToDoDatabase();

            this.Title = title;


            this.activity_ = new ActivityIndicator()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions= LayoutOptions.Start,
                Color = Color.FromHex("318EE8"),
                BackgroundColor = Color.Transparent
            };

            this.activity_.IsVisible = false;

            refreshList = new ListView();
            refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellDetailsSP));
            refreshList.SeparatorVisibility = SeparatorVisibility.None;
            refreshList.SeparatorColor = Color.FromHex("#ddd");
            refreshList.BackgroundColor = Color.Transparent;
            // Items are groups; each group's Key is shown through HeaderCell as its section
            // header.
            refreshList.IsGroupingEnabled = true;
            refreshList.GroupDisplayBinding = new Binding("Key");
            refreshList.GroupHeaderTemplate = new DataTemplate(typeof(HeaderCell));
            refreshList.IsPullToRefreshEnabled = false;
            refreshList.HasUnevenRows = true;



            // Opens the tapped entry's link with the system launcher and sets web_Select_ so the
            // list is not reloaded when the page shows again. A failure shows an error alert and
            // is then logged.
            refreshList.ItemSelected += async (sender, e) =>
           {
               try
               {
                   if (e.SelectedItem == null)
                   {
                       return;
                   }

                   ServicePlus itemSelected = e.SelectedItem as ServicePlus;

                      await Launcher.TryOpenAsync(itemSelected.link);

                   web_Select_ = true;

               }
               catch(Exception ex)
               {
                   await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                   Interfaces.GASConnect.Track_App_Exception(ex.Message, true);
               }

              // Clearing the selection outside the try lets the same row be tapped again; the null
              // selection this causes returns early above.
              var myList = (ListView)sender;
               myList.SelectedItem = null;
           };

            StackLayout stack = new StackLayout();
            stack.Children.Add(activity_);
            stack.Children.Add(refreshList);

            Content = stack;
            this.BackgroundColor = Color.White;
        }



        /// <summary>
        /// Fetches the grouped menu through GetMenu and returns it as given.
        /// </summary>
        public async Task<IEnumerable<ObservableGroupCollection<string, ServicePlus>>> GetData2(string type)
        {
            var file = new GetFileOnServer();         

            return await file.GetMenu();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (!web_Select_)
            {
                // Runs the load on the main thread, where the activity indicator and ItemsSource
                // are updated.
                Device.BeginInvokeOnMainThread(async () =>
                 {
                     this.IsBusy = true;

                     bool isConn = Connectivity.NetworkAccess == NetworkAccess.Internet;

                     if (isConn)
                     {
                         this.IsBusy = true;

                         activity_.IsVisible = true;
                         activity_.IsRunning = true;

                         // The activity indicator is visible only while this download is awaited.
                         refreshList.ItemsSource = await GetData2(type_);
                         this.IsBusy = false;

                         activity_.IsVisible = false;
                         activity_.IsRunning = false;

                         web_Select_ = true;
                     }

                     this.IsBusy = false;

                 });
            }
        }
    }
}

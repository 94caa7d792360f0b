/*
 * Shows the list of airline companies from the local database and keeps it in step with the
 * server. Each time the page appears, it first makes sure the city table is filled. It then does
 * one of three things: reloads all companies from the server, compares the server's company count
 * with the local one, or just rebinds the list. Which one runs depends on how long ago data was
 * last saved and whether the device is online. Tapping a company opens its flight schedule,
 * downloading it first when no flights for that company are stored locally.
 */
using System;
using Xamarin.Forms;
using ALSAVEX.Database;
using ALSAVEX.Interfaces;
using Acr.UserDialogs;
using Xamarin.Essentials;

namespace ALSAVEX
{
    public class CompagniesPage : ContentPage
    {
        /// <summary>
        /// Local data store; OnAppearing replaces it with a new instance before each sync step, and
        /// RefreshItems queries whichever instance is current.
        /// </summary>
        ToDoDatabase database;

        ListView refreshList;

        public CompagniesPage()
        {
            Title = AppRessources.Compagnies_aeriennes;

            NavigationPage.SetBackButtonTitle(this, AppRessources.Compagnies_aeriennes);

            Icon = Device.OnPlatform<string>("company_new_icon", "company_new_icon", "Assets/company_new_icon.png");

            database = new ToDoDatabase();

            refreshList = new ListView();

            // Bound once here with whatever companies are already stored; OnAppearing rebinds it
            // after any download.
            refreshList.ItemsSource = database.GetCompagnies();

            refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellCompagnies));

            refreshList.SeparatorVisibility = SeparatorVisibility.None;

            refreshList.SeparatorColor = Color.FromHex("#ddd");

            refreshList.BackgroundColor = Color.White;

            // Pull-to-refresh only rebinds from the local database through RefreshItems; it does
            // not contact the server.
            refreshList.IsPullToRefreshEnabled = true;
            refreshList.HeightRequest = 30;

            refreshList.HasUnevenRows = true;


            refreshList.Refreshing += (sender, e) => RefreshItems();

            refreshList.ItemSelected += async (sender, e) =>
            {
                UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);                   

                try
                {
                    if (e.SelectedItem == null)
                    {
                        return;
                    }

                    Compagnies itemSelected = e.SelectedItem as Compagnies;

                    // Counts the stored flights for this company name. With any, the detail page
                    // opens with true and reads local data; with none, the schedule is first
                    // fetched from the company's URL and the page gets false.
                    int count_local = database.CountVolByCompany(itemSelected.name_company);

                    if (count_local > 0)
                    {
                        await Navigation.PushAsync(new DetailVolByCompanyPage(itemSelected.name_company, itemSelected.url_company, true));
                    }                  
                    else
                    {

                        GetFileOnServer file = new GetFileOnServer();

                        await file.GetHorairesByCompagnies(itemSelected.url_company);

                        await Navigation.PushAsync(new DetailVolByCompanyPage(itemSelected.name_company, itemSelected.url_company, false));
                    }
                  


                    // Clearing the selection lets the same row be tapped again; the handler then
                    // runs once more with a null item and returns at the check above.
                    var myList = (ListView)sender;
                    myList.SelectedItem = null;


                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception ex)
                {
                    // Any failure on this path, including a failed schedule download, is logged
                    // with the flag true and answered with the connection alert.
                    GASConnect.Track_App_Exception(ex.Message, true);

                    UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);

                    UserDialogs.Instance.HideLoading();
                }

            };





            StackLayout stack = new StackLayout();
            stack.Children.Add(refreshList);

            Content = stack;
            this.BackgroundColor = Color.Transparent;

        }





        /// <summary>
        /// Re-runs the company query and rebinds the list; setting IsRefreshing back to false stops
        /// the pull-to-refresh spinner. Errors are only logged, with the flag false, and nothing is
        /// shown to the user.
        /// </summary>
        public void RefreshItems()
        {
            try
            {
                refreshList.IsRefreshing = true;
                refreshList.ItemsSource = database.GetCompagnies();
                refreshList.IsRefreshing = false;
            }
            catch (Exception ex)
            {
                GASConnect.Track_App_Exception(ex.Message, false);
            }
        }




        protected override async void OnAppearing()
        {
            base.OnAppearing();
            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);

            try
            {

                // A fresh database instance is taken before counting the city table; a count of
                // zero or less triggers a download of the city file before anything else.
                database = new ToDoDatabase();
            int count = database.CountItem("Ville");

            if (count <= 0)
            {
                String url_ctrp_villes = "https://firebasestorage.googleapis.com/v0/b/YOUR_STORAGE_BUCKET/o/villes.json?alt=media&token=YOUR_ACCESS_TOKEN";

                GetFileOnServer recuperer_ville = new GetFileOnServer();

                await recuperer_ville.GetfileVille(url_ctrp_villes);
            }


            // Minutes since the last recorded save. A save 12 minutes ago gives 12, which is over
            // the 10-minute limit, so the full reload below runs; a save 4 minutes ago takes the
            // count comparison path instead.
            TimeSpan ts = DateTimeOffset.Now - database.GetDateSave();
            var timespent = ts.TotalMinutes;

            if (timespent>10) //ultima atualizacao nao faz menos de 10 min
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    this.IsBusy = true;

                    database = new ToDoDatabase();


                    UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);

                    // Both the companies and their stored flights are deleted before the download,
                    // so each company's schedule is fetched again on its next tap.
                    database.DeleteCompagnies();


                    database.DeleteVolByCompagnie();

                    GetFileOnServer file = new GetFileOnServer();

                    await file.GetCompagniesAeriennes();

                    // Rebinds the list to the freshly downloaded companies.
                    RefreshItems();

                    this.IsBusy = false;

                    UserDialogs.Instance.HideLoading();
                }
                else
                {
                    // Offline with old data: the stored companies are shown as they are.
                    RefreshItems();
                }
            }
            else
            {
                // Data saved within the last 10 minutes. If companies are stored, they are shown
                // at once and the loading dialog is hidden before any network check.
                int count_local = database.CountItem("Compagnies");

                if (count_local > 0)
                {
                    RefreshItems();
                    UserDialogs.Instance.HideLoading();

                   

                    this.IsBusy = true;
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {


                        GetFileOnServer file = new GetFileOnServer();

                        // Only the number of companies is compared. A different server count, say
                        // 40 against 38 stored, deletes and reloads the companies; equal counts
                        // keep the local list. Stored flights are not deleted on this path.
                        int count_server = await file.CountCompagniesAeriennes();

                        if (count_server != count_local)
                        {
                            database = new ToDoDatabase();


                            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);

                            database.DeleteCompagnies();

                            await file.GetCompagniesAeriennes();

                            RefreshItems();

                            this.IsBusy = false;

                            UserDialogs.Instance.HideLoading();
                        }
                        else
                        {
                            this.IsBusy = false;
                        }
                    }
                    else
                    {
                        this.IsBusy = false;
                    }
                }
                else
                {
                    // No companies stored yet: they are downloaded without a connection check, and
                    // a failure lands in the catch below.
                    GetFileOnServer file = new GetFileOnServer();

                    await file.GetCompagniesAeriennes();

                    RefreshItems();
                }
            }




            // This final hide covers every path, including those that showed the loading dialog a
            // second time.
            UserDialogs.Instance.HideLoading();
        }
                catch (Exception ex)
                {
                    GASConnect.Track_App_Exception(ex.Message, true);

                    UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);

                    UserDialogs.Instance.HideLoading();
                }

            }



    }
}

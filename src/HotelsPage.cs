/*
 * Builds a city search page: typing in the search bar fetches autocomplete predictions from the
 * server helper, and picking one loads nearby places and opens a results page. Each text change
 * waits briefly, calls AutoComplete off the UI thread and then posts the predictions to the list
 * on the main thread. Selecting a prediction turns its place_id into coordinates and runs a text
 * search whose category depends on type_. It then fetches a distance and duration for every result
 * and pushes MesHotelsPage with them. The list's IsRefreshing flag and the page's IsBusy act as
 * shared busy indicators: each request sets them at its start and clears them when it ends.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Realms;
using System.Collections.Generic;

using ALSAVEX.Helpers;


namespace ALSAVEX
{
    public class HotelsPage : ContentPage
    {
        ListView refreshList;
        Label label_recherche;
        Entry entry_recherche;
        Grid grid;

        SearchBar searchBar1;
        /// <summary>
        /// page_name becomes the title and is passed on to the next page, and icon__ is only
        /// forwarded. type_ picks the search category: 0 for lodging, 1 for food and drink, and any
        /// other value leaves an empty TextSearch.
        /// </summary>
        public HotelsPage(String page_name, int type_ , String icon__)
        {
            this.Title = page_name;

            NavigationPage.SetHasNavigationBar(this, true);
            this.BackgroundColor = Color.Transparent;

           searchBar1 = new SearchBar
            {
                FontFamily = "avenir-roman",
                PlaceholderColor = Color.Red,
                Placeholder = AppRessources.Ville,
                TextColor = Color.Red,
            };

            // Only Android gets centred search text; the iOS and WinPhone branches change nothing.
            Device.OnPlatform(
                () => {// iOS
                },
                () => // Android
                {
                    searchBar1.HorizontalTextAlignment = TextAlignment.Center;
                },
                () => // WinPhone
                {
                }
            );
          

            // Runs on every keystroke, and each keystroke starts its own request, so responses can
            // come back in any order.
            searchBar1.TextChanged += async (object sender, TextChangedEventArgs e) =>
            {
                ALSAVEX.Interfaces.GASConnect.Track_App_Event(ALSAVEX.Interfaces.GAEventCategory.ClickSearch, "autocomplete");

                refreshList.IsRefreshing = true;
                this.IsBusy = true;

                // ContinueWith with an async lambda yields a nested task, and awaiting it only
                // waits for the outer one. The inner work runs on a pool thread, which is why
                // every UI change below goes through BeginInvokeOnMainThread.
                await Task.Delay(25).ContinueWith(async _ =>
                {
                    try
                    {
                        GetFileOnServer maRequette = new GetFileOnServer();
                        List<SearchClass.Prediction> result = await maRequette.AutoComplete(e.NewTextValue);

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Drops stale answers. If the user types "Par" and then "Pari", the
                            // "Par" response sees the text "Pari" and returns without touching the
                            // list. The busy flags are left for the newer response to clear.
                            if (e.NewTextValue != searchBar1.Text) { return; }
                            refreshList.ItemsSource = result;
                            refreshList.IsRefreshing = false;
                            this.IsBusy = false;
                        });
                    }
                    catch (Exception ex)
                    {/*on gère les erreurs*/
                        // The error path also marshals to the main thread, so the flags are reset
                        // and the alert is shown from the UI thread.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            refreshList.IsRefreshing = false;
                            this.IsBusy = false;
                            await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                        });
                        ALSAVEX.Interfaces.GASConnect.Track_App_Exception(ex.Message, true);
                    }
                    // The true result only gives the continuation a value; nothing here reads it.
                    return true;
                });
            };



            label_recherche = new Label
            {
                Text = "🔍",
                FontFamily = "avenir-roman",
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromHex("#9d9d9f"),
            };

            entry_recherche = new Entry
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontFamily = "avenir-roman",
                TextColor = Color.Red,
                FontSize = 14,
                PlaceholderColor = Color.Red,
                Placeholder = AppRessources.Ville,
            };

            // Auto sizing makes the row and column fit the icon label's size.
            var rowDefinition = new RowDefinition { Height = GridLength.Auto };
            var colDefinition = new ColumnDefinition { Width = GridLength.Auto };



            grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(16, 6, 16, 6),// horiz, vertical
            };
            grid.RowDefinitions.Add(rowDefinition);
            grid.ColumnDefinitions.Add(colDefinition);

            grid.Children.Add(label_recherche, 0, 0);
            // Only one column is defined. Grid adds an implicit column for the entry at index 1.
            grid.Children.Add(entry_recherche, 1, 0);



            refreshList = new ListView
            {
                ItemTemplate = new DataTemplate(typeof(ViewCellSearch)),
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("#ddd"),
                BackgroundColor = Color.White,
                RowHeight = 60,
                IsPullToRefreshEnabled = false,
                HasUnevenRows = true
            };


            // Clearing the selection at the end of this handler raises ItemSelected again with a
            // null item, which the guard below ignores.
            refreshList.ItemSelected += async (object sender, SelectedItemChangedEventArgs e) =>
            {
                if (e.SelectedItem == null)
                {
                    return; // to avoid crash from deselection
                }

                try
                {
                    // If the item is not a Prediction, the as-cast gives null. The place_id access
                    // then throws, and the catch below shows the generic error.
                    var prediction = e.SelectedItem as ALSAVEX.SearchClass.Prediction;

                    UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);

                    GetFileOnServer maRequette = new GetFileOnServer();

                    List<ALSAVEX.PlaceIdClass.Location> lat_long = await maRequette.PlaceIdRequest(prediction.place_id);// on va chercher la latitude et la longitude grace au place_id

                    ALSAVEX.TextSearchClass.TextSearch result = new ALSAVEX.TextSearchClass.TextSearch();
                    if (type_ == 0)
                    {
                        result = await maRequette.TextSearchRequest(lat_long, "lodging");
                    }

                    else if (type_ == 1)
                    {
                        result = await maRequette.TextSearchRequest(lat_long, "bar|food|cafe|restaurant");
                    }


                    // Stays empty unless the search status is "OK", so a failed search still
                    // navigates, but with no results.
                    List<ALSAVEX.TextSearchClass.Result> textsearch_ = new List<ALSAVEX.TextSearchClass.Result>();

                    if (result.status == "OK")
                    {
                        string distance_="";
                        string duration_="";

                        // One GetDistance call per place, awaited one after another, so the wait
                        // grows with the number of results.
                        foreach (var place in result.results)
                        {
                            // Reset for each place so that a place with no distance entries does
                            // not inherit the previous place's values.
                            distance_ = "";
                            duration_ = "";
                            // recherche de la distance
                            var temp_option = await maRequette.GetDistance(place.geometry.location.lat, place.geometry.location.lng);
                            // When several entries come back, the last one's distance and duration
                            // are kept.
                            foreach (var plac in temp_option)
                            {
                                distance_ = plac.distance;
                                duration_ = plac.duration;

                            }

                            // Copies only the fields the next page uses and adds the distance and
                            // duration computed above.
                            ALSAVEX.TextSearchClass.Result results_ = new ALSAVEX.TextSearchClass.Result
                            {
                                next_page_token = place.next_page_token,
                                distance = distance_,
                                duration = duration_,
                                formatted_address = place.formatted_address,
                                icon = place.icon,
                                name = place.name,
                                place_id = place.place_id,
                                rating = place.rating
                            };
                            textsearch_.Add(results_);
                        }
                    }

                    string raw_data = "";
                    // Keeps the text before the first comma, e.g. "Lyon, France" gives "Lyon". A
                    // description without a comma leaves raw_data empty.
                    if (prediction.description.Contains(","))
                    {

                        var res_ = prediction.description.Split(',');//sépare la string en deux grace au caractère ,
                        raw_data = res_[0];
                    }


                    if (string.IsNullOrEmpty(raw_data))
                    {
                        raw_data = "";
                    }



                    // The next_page_token is taken from the raw search result, and it is read
                    // whatever the status was.
                    await Navigation.PushAsync(new MesHotelsPage(icon__, textsearch_, result.next_page_token, page_name, true, raw_data));// affiche la page suivante

                    // The loading overlay is hidden only after the push finishes. The catch hides
                    // it too, so it does not stay up after an error.
                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                    ALSAVEX.Interfaces.GASConnect.Track_App_Exception(ex.Message, true);
                }
                // Clearing the selection lets the same row be tapped again, and it triggers the
                // null-item pass noted above.
                var list = (ListView)sender;
                list.SelectedItem = null;
            };

            var stack = new StackLayout();
            stack.Children.Add(searchBar1);

            stack.Children.Add(refreshList);

            Content = stack;


            // Same autocomplete flow as the search bar, but without the stale-text check or the
            // error-path flag reset.
            entry_recherche.TextChanged += async (object sender, TextChangedEventArgs e) =>
            {
                refreshList.IsRefreshing = true;
                this.IsBusy = true;

                await Task.Delay(25).ContinueWith(async _ =>
                {
                    try
                    {
                        GetFileOnServer maRequette = new GetFileOnServer();
                        List<SearchClass.Prediction> result = await maRequette.AutoComplete( e.NewTextValue);

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            refreshList.ItemsSource = result;
                            refreshList.IsRefreshing = false;
                            this.IsBusy = false;
                        });
                    }
                    catch (Exception ex)
                    {/*on gère les erreurs*/
                        await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                        ALSAVEX.Interfaces.GASConnect.Track_App_Exception(ex.Message, true);
                    }
                    return true;
                });


            };


        }

        /// <summary>
        /// Shows the search hint only while Settings.SearchCitiesHint is empty. It then stores
        /// "OK", so later appearances skip it. DisplayAlert is not awaited, so the flag is saved
        /// before the user closes the alert.
        /// </summary>
        protected override  void OnAppearing()
        {
            base.OnAppearing();


            // premier lancement de l'application
            if (string.IsNullOrEmpty(Settings.SearchCitiesHint))
            {
                DisplayAlert(AppRessources.Search_cities, AppRessources.Search_cities2+ "\n"+AppRessources.Search_cities3, AppRessources.ConnectionAlertOkText);
                Settings.SearchCitiesHint = "OK";
            }



        }
    }
}

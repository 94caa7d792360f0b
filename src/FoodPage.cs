/*
 * Builds a place-search screen with a text entry above a list of suggestions, and opens a results
 * page for the picked suggestion. Each edit to the entry requests autocomplete predictions and
 * shows them in the list, keeping only the answer that matches the current text. Selecting a
 * prediction resolves it to a location and searches nearby bars, food places, cafés and
 * restaurants. It then looks up a distance and duration for each hit and pushes the collected
 * results, with the next-page token and page name, onto the navigation stack.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class FoodPage : ContentPage
    {

        /// <summary>
        /// Shared by both handlers: the text handler fills it with predictions, and the selection
        /// handler reads the tapped prediction from it.
        /// </summary>
        ListView refreshList;


        Label label_recherche;
        Entry entry_recherche;
        Grid grid;
        /// <summary>
        /// The page name is used as the title and is also passed to the results page, so the next
        /// page keeps the same label.
        /// </summary>
        public FoodPage(string page_name)
        {
            Title = page_name;
            NavigationPage.SetHasNavigationBar(this, true);
            BackgroundColor = Color.Transparent;

            label_recherche = new Label()
            {
                Text = "🔍",
                FontFamily = "avenir-roman",
                FontSize = 16,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.FromHex("#9d9d9f")
            };

            entry_recherche = new Entry()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = "avenir-roman",
                TextColor = Color.Red,
                FontSize = 14,
                PlaceholderColor = Color.Red,
                Placeholder = "Ville"
            };

            var row1 = new RowDefinition() { Height = GridLength.Auto };
            var column = new ColumnDefinition() { Width = GridLength.Auto };

            grid = new Grid()
            {
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(16, 6, 16, 6)
            };
            grid.RowDefinitions.Add(row1);
            grid.ColumnDefinitions.Add(column);

            label_recherche.SetValue(Grid.ColumnProperty, 0);
            label_recherche.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(label_recherche);
            entry_recherche.SetValue(Grid.ColumnProperty, 1);
            entry_recherche.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(entry_recherche);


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

            // The lambda is async and assigned as an event handler, so exceptions are caught
            // inside it; any failure in the lookup chain hides the loading dialog, shows an alert
            // and reports the exception message.
            refreshList.ItemSelected += async (sender, e) =>
            {
                // Clearing the selection at the end raises this event again with a null item, and
                // this guard stops that second call from starting another search.
                if (e.SelectedItem == null) return;
                try
                {
                    SearchClass.Prediction data = e.SelectedItem as SearchClass.Prediction;
                    UserDialogs.Instance.ShowLoading("Chargement des données ...");

                    GetFileOnServer tache = new GetFileOnServer();
                    // The place id is first turned into coordinates, and those coordinates are
                    // then used to search the four listed place types.
                    List<PlaceIdClass.Location> latlng = await tache.PlaceIdRequest(data.place_id);
                    TextSearchClass.TextSearch textsearch = await tache.TextSearchRequest(latlng, "bar|food|cafe|restaurant");


                    var textsearch_ = new List<TextSearchClass.Result>();
                    // When the status is anything other than "OK", the list stays empty and an
                    // empty results page is still pushed.
                    if (textsearch.status == "OK")
                    {
                        var distance_ = "";
                        var duration_ = "";
                        foreach (TextSearchClass.Result item in textsearch.results)
                        {
                            // These values are reset for each result, so a result with no distance
                            // entries gets empty strings rather than the previous result's values.
                            distance_ = "";
                            duration_ = "";
                            // Only the last entry returned for a result is kept; if two entries
                            // come back, the second one's distance and duration win.
                            foreach (DistanceMatrix.Result item_bis in await tache.GetDistance(item.geometry.location.lat, item.geometry.location.lng))
                            {
                                distance_ = item_bis.distance;
                                duration_ = item_bis.duration;
                            }

                            textsearch_.Add(new TextSearchClass.Result()
                            {
                                next_page_token = item.next_page_token,
                                distance = distance_,
                                duration = duration_,
                                formatted_address = item.formatted_address,
                                icon = item.icon,
                                name = item.name,
                                place_id = item.place_id,
                                rating = item.rating
                            });
                        }
                    }
                    // The loading dialog is hidden only after navigation completes, so it covers
                    // the whole chain of requests.
                    await Navigation.PushAsync(new MesFoodPage(textsearch_, textsearch.next_page_token, page_name));
                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                    Interfaces.GASConnect.Track_App_Exception(ex.Message, true);
                }

                // Runs after success or failure, so the same row can be tapped again.
                var listView = (ListView)sender;
                listView.SelectedItem = null;
            };

            var stack = new StackLayout
            {
                Padding = new Thickness(0, 10)
            };
            stack.Children.Add(grid);
            stack.Children.Add(refreshList);
            Content = stack;

            entry_recherche.TextChanged += async (sender, e) =>
            {

                refreshList.IsRefreshing = true;
                IsBusy = true;

                // The continuation returns its own task, so awaiting here finishes once that inner
                // task starts, not when the request ends. The request then runs on a background
                // thread, and every UI update inside it is marshalled back with
                // BeginInvokeOnMainThread.
                await Task.Delay(25).ContinueWith(async _ => {
                    try
                    {
                        GetFileOnServer tache = new GetFileOnServer();
                        List<SearchClass.Prediction> result = await tache.AutoComplete(e.NewTextValue);
                        Device.BeginInvokeOnMainThread(() => {
                            // Each keystroke starts its own request, and replies can arrive in any
                            // order. A reply whose text no longer matches the entry is dropped,
                            // which leaves the refreshing state for the newest request to clear.
                            if (e.NewTextValue != entry_recherche.Text) { return; }
                            refreshList.ItemsSource = result;
                            refreshList.IsRefreshing = false;
                            IsBusy = false;
                        });
                    }
                    catch (Exception ex)
                    {
                        Device.BeginInvokeOnMainThread(async () => {
                            refreshList.IsRefreshing = false;
                            IsBusy = false;
                            await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                        });
                        Interfaces.GASConnect.Track_App_Exception(ex.Message, true);
                    }
                    // The value only gives the lambda a result type, and nothing reads it.
                    return true;
                });

            };
        }
    }
}

/*
 * Shows a list of place search results with a search box that filters them by name and a button
 * that loads the next page of results. The constructor receives the first page and its
 * continuation token. results_list holds the page being filtered and token holds the value for the
 * next request. Choosing a row fetches place details by place_id and pushes a CarousselPage with
 * them. Loading a next page also asks GetDistance about each result's coordinates, rebuilds the
 * results with distance and duration, and shows or hides the button according to whether another
 * token came back.
 */
using System;
using System.Collections.Generic;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Realms;
using System.Linq;
using Plugin.GoogleAnalytics;
using Xamarin.Forms;
using ImageCircle.Forms.Plugin.Abstractions;
using Xamarin.Essentials;
using ALSAVEX.DistanceMatrix;

namespace ALSAVEX
{
    public class MesFoodPage : ContentPage
    {

        ListView refreshList;

        Label label_recherche;
        Entry entry_recherche;
        Button button_next;

        /// <summary>
        /// Unfiltered items of the current page; Searching and filter both start from this list, so
        /// it has to be replaced whenever a new page is shown.
        /// </summary>
        List<TextSearchClass.Result> results_list;
        /// <summary>
        /// Continuation token passed to TextSearchRequestNextPage; it is replaced after each
        /// response that carries a non-empty next_page_token.
        /// </summary>
        string token;

        public MesFoodPage(List<TextSearchClass.Result> textsearch__, string next_token, string page_name)
        {
            results_list = textsearch__;
            token = next_token;
            this.Title = page_name;
            label_recherche = new Label { Text = "🔍", FontFamily = "avenir-roman", FontSize = 16, TextColor = Color.FromHex("#9d9d9f"), HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            // Every text change here runs Searching; the placeholder reuses the page title.
            entry_recherche = new Entry() { HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, FontFamily = "avenir-roman", TextColor = Color.Red, FontSize = 14, PlaceholderColor = Color.Red, Placeholder = page_name };
            entry_recherche.TextChanged += (sender, e) =>
            {
                Searching(e.NewTextValue);
            };

            var gridRow = new RowDefinition { Height = GridLength.Auto };

            var gridColumn = new ColumnDefinition { Width = GridLength.Auto };
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(16, 6, 16, 6),
                RowDefinitions = { gridRow },
                ColumnDefinitions = { gridColumn }
            };
            // The magnifier label sits in column 0 and the entry in column 1, on one auto-height
            // row.
            grid.Children.Add(label_recherche, 0, 0);
            grid.Children.Add(entry_recherche, 1, 0);

            button_next = new Button() { Text = "Next Page", IsVisible = false, VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, FontAttributes = FontAttributes.Bold, BackgroundColor = Color.FromHex("fdce00"), TextColor = Color.FromHex("006f4f") };
            refreshList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                ItemTemplate = new DataTemplate(typeof(ViewCellHotels2)),
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("#DDDDDD"),
                BackgroundColor = Color.White,
                IsPullToRefreshEnabled = false,
                HasUnevenRows = true
            };
            // The flags are raised and cleared around a synchronous assignment, so the list is
            // already bound to the first page when the page appears.
            IsBusy = true;
            refreshList.IsRefreshing = true;
            refreshList.ItemsSource = textsearch__;
            IsBusy = false;
            refreshList.IsRefreshing = false;
            // The next-page button appears only when the caller passed a token; a null or empty
            // token means there is no further page.
            if (!string.IsNullOrEmpty(next_token))
            {
                button_next.IsVisible = true;
                token = next_token;
            }
            else
            {
                button_next.IsVisible = false;
            }

            refreshList.ItemSelected += async (sender, e) =>
            {
                // Clearing SelectedItem at the end raises ItemSelected again with null, and this
                // return ignores that second event.
                if (e.SelectedItem == null) return;

                var Info_json = e.SelectedItem as TextSearchClass.Result;

                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Chargement des données ...");
                GetFileOnServer server = new GetFileOnServer();
                // Details are fetched by place_id and handed straight to CarousselPage; the
                // loading dialog stays up until the push has finished.
                var result = await server.PlaceIdRequestSearch(Info_json.place_id);

                await Navigation.PushAsync(new CarousselPage(result));

                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                var listView = (ListView)sender;
                // Resetting the selection lets the same row be tapped again later.
                listView.SelectedItem = null;
            };

            button_next.Clicked += (object sender, EventArgs e) =>
            {
                // Runs on the UI thread because the dialog, the list and the button are updated
                // after each await.
                Device.BeginInvokeOnMainThread(async () =>
                 {
                     Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Chargement des données ...");
                     GetFileOnServer server = new GetFileOnServer();
                     var item = await server.TextSearchRequestNextPage(token);

                     List<TextSearchClass.Result> next_results_list = new List<TextSearchClass.Result>();

                     // With any status other than OK the new list stays empty, so no rows are
                     // shown, though the token and button are still set from the response.
                     if (item.status == "OK")
                     {
                         var distance_ = "";
                         var duration_ = "";

                         foreach (var i in item.results)
                         {
                             // Reset for each result so that a place with no distance entries
                             // shows empty strings rather than the previous place's values.
                             distance_ = "";
                             duration_ = "";
                             var list_dist = await server.GetDistance(i.geometry.location.lat, i.geometry.location.lng);
                             // If several entries come back, the last one wins: with two entries,
                             // distance and duration come from the second.
                             foreach (var j in list_dist)
                             {
                                 distance_ = j.distance;
                                 duration_ = j.duration;
                             }

                             // A new Result is built that copies only the fields listed here and
                             // adds the distance and duration just fetched.
                             next_results_list.Add(new TextSearchClass.Result
                             {
                                 next_page_token = i.next_page_token,
                                 distance = distance_,
                                 duration = duration_,
                                 formatted_address = i.formatted_address,
                                 icon = i.icon,
                                 name = i.name,
                                 place_id = i.place_id,
                                 rating = i.rating
                             });

                         }
                     }
                     // Replacing results_list makes later searches and rating filters work on this
                     // page instead of the previous one.
                     results_list = next_results_list;
                     refreshList.IsRefreshing = true;
                     refreshList.ItemsSource = next_results_list;
                     refreshList.IsRefreshing = false;
                     // The button hides once a response carries no further token, which ends
                     // paging.
                     if (!string.IsNullOrEmpty(item.next_page_token))
                     {
                         button_next.IsVisible = true;
                         token = item.next_page_token;
                     }
                     else
                     {
                         button_next.IsVisible = false;
                     }

                     Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                 });
            };
            var maindata = new StackLayout();
            maindata.Children.Add(grid);
            maindata.Children.Add(refreshList);
            maindata.Children.Add(button_next);
            Content = maindata;
        }

        /// <summary>
        /// Blank or whitespace input restores the full current page. Otherwise, rows are kept whose
        /// name contains the entry's current text, with both sides lowercased. For example, "piz"
        /// keeps a place named "Pizza Roma". The match reads entry_recherche.Text rather than the
        /// expression argument.
        /// </summary>
        public void Searching(string expression)
        {
            // Any exception, such as a result with a null name, is caught and ignored, and the
            // items bound before stay in place.
            try
            {
                refreshList.IsRefreshing = true;
                if (string.IsNullOrWhiteSpace(expression))
                {
                    refreshList.ItemsSource = results_list;
                }
                else
                {
                    // FindAll returns a new list, so results_list itself is never narrowed by a
                    // search.
                    List<TextSearchClass.Result> listView_data = new List<TextSearchClass.Result>();
                    foreach (var cat in results_list)
                    {
                        listView_data.Add(cat);
                    }

                    var result = listView_data.FindAll(a => a.name.ToLower().Contains(entry_recherche.Text.ToLower()));
                    refreshList.ItemsSource = result;
                }
                refreshList.IsRefreshing = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Keeps the results whose rating contains nbre_etoil, starting from the unfiltered
        /// results_list, and binds them without changing the search box text.
        /// </summary>
        public void filter(string nbre_etoil)
        {
            List<TextSearchClass.Result> listView_data = new List<TextSearchClass.Result>();
            foreach (var cat in results_list)
            {
                listView_data.Add(cat);
            }
            var result = listView_data.FindAll(a => a.rating.Contains(nbre_etoil));

            refreshList.ItemsSource = result;
        }

        /// <summary>
        /// Does the same as the constructor's TextChanged lambda, in method form.
        /// </summary>
        void text_changed(object sender, TextChangedEventArgs e)
        {
            Searching(e.NewTextValue);
        }

        /// <summary>
        /// Follows the same steps as the constructor's ItemSelected lambda: it fetches details by
        /// place_id, pushes CarousselPage, then clears the selection.
        /// </summary>
        private async void Item_Selected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null) return;
            var Info_json = e.SelectedItem as TextSearchClass.Result;

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Chargement des données ...");
            GetFileOnServer server = new GetFileOnServer();
            var result = await server.PlaceIdRequestSearch(Info_json.place_id);

            await Navigation.PushAsync(new CarousselPage(result));

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            var listView = (ListView)sender;
            listView.SelectedItem = null;
        }

        /// <summary>
        /// Loads the next page the same way as the Next Page button's handler, taking distance and
        /// duration from the last GetDistance entry for each place.
        /// </summary>
        private void ListeActu_clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Chargement des données ...");
                GetFileOnServer server = new GetFileOnServer();
                var item = await server.TextSearchRequestNextPage(token);

                List<TextSearchClass.Result> next_results_list = new List<TextSearchClass.Result>();

                if (item.status == "OK")
                {
                    var distance_ = "";
                    var duration_ = "";

                    foreach (var i in item.results)
                    {

                        var list_dist = await server.GetDistance(i.geometry.location.lat, i.geometry.location.lng);
                        foreach (var j in list_dist)
                        {
                            distance_ = j.distance;
                            duration_ = j.duration;
                        }

                        next_results_list.Add(new TextSearchClass.Result
                        {
                            next_page_token = i.next_page_token,
                            distance = distance_,
                            duration = duration_,
                            formatted_address = i.formatted_address,
                            icon = i.icon,
                            name = i.name,
                            place_id = i.place_id,
                            rating = i.rating
                        });

                    }
                }
                // results_list is not replaced here, so Searching and filter still start from the
                // page that was shown before.
                refreshList.IsRefreshing = true;
                refreshList.ItemsSource = next_results_list;
                refreshList.IsRefreshing = false;
                if (!string.IsNullOrEmpty(item.next_page_token))
                {
                    button_next.IsVisible = true;
                    token = item.next_page_token;
                }
                else
                {
                    button_next.IsVisible = false;
                }

                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            });
        }
    }
}

/*
 * Shows a page of hotel search results passed in by the caller, lets the user narrow it by name or
 * rating, open a place's details, or load the next page of results. The constructor builds every
 * control and wires all event handlers. results_list holds the page currently loaded and token
 * holds the next-page token; both are shared by the constructor, Searching, filter, the next-page
 * handler and OnAppearing. Searching and filter only read results_list, while the next-page
 * handler replaces it, so filtering applies to whichever page was loaded last.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Linq;
using Acr.UserDialogs;
using Newtonsoft.Json.Linq;
using ALSAVEX.Helpers;
using ALSAVEX.Interfaces;

namespace ALSAVEX
{
    public class MesHotelsPage : ContentPage
    {
        ListView refreshList;
        Label label_recherche;
        Entry entry_recherche;
        private Button button_next;
        SearchBar searchBar1;
        Image image_temp;
        Label label;
        Grid grid;
        /// <summary>
        /// Current unfiltered page of results; Searching falls back to it when the text is blank,
        /// and the next-page handler swaps in a new list.
        /// </summary>
        List<TextSearchClass.Result> results_list;
        /// <summary>
        /// Next-page token; null or empty means there is no further page, and in that case
        /// button_next is hidden.
        /// </summary>
        string token;

        /// <summary>
        /// carroussel decides which detail page opens when a row is tapped; icon__ feeds the
        /// empty-state image.
        /// </summary>
        public MesHotelsPage(string icon__, List<TextSearchClass.Result> textsearch__, string next_token, string page_name, bool carroussel, string name_ville__)
        {

            // Stored by reference, so the ListView at 145 and results_list point at the same list
            // object.
            results_list = textsearch__;

            token = next_token;
            Title = page_name + " : " + name_ville__;

            searchBar1 = new SearchBar
            {
                FontFamily = "avenir-roman",
                PlaceholderColor = Color.Red,
                Placeholder = page_name,
                TextColor = Color.Red
            };
            // Only Android centres the search bar text; the iOS and WinPhone branches leave it as
            // is.
            Device.OnPlatform(
            Android: () => { searchBar1.HorizontalTextAlignment = TextAlignment.Center; },
            iOS: () => { },
            WinPhone: () => { });
            // The tracking call sits outside the try, so it runs on every keystroke before
            // Searching filters the list.
            searchBar1.TextChanged += async (sender, e) => {
                GASConnect.Track_App_Event(GAEventCategory.ClickSearch, "search_hotel");
                   try
                   {
                       Searching(e.NewTextValue);
                   }
                   catch(Exception ex)
                   {
                       await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                       GASConnect.Track_App_Exception(ex.Message, true);
                   }
            
            };
            image_temp = new Image { Source = icon__, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, IsVisible = false };
            label = new Label { Text = AppRessources.Available, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, FontAttributes = FontAttributes.Bold, FontSize = 20, TextColor = Color.White, IsVisible = false };
            label_recherche = new Label
            {
                Text = "🔍",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = "avenir-roman",
                FontSize = 16,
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
                Placeholder = page_name
            };
            // Same filtering path as the search bar, but without the tracking event.
            entry_recherche.TextChanged += async (sender, e) =>
            {
                try
                {
                    Searching(e.NewTextValue);
                }
                catch (Exception ex)
                {
                    await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);

                    GASConnect.Track_App_Exception(ex.Message, true);
                }

            };


            var rdMainRow = new RowDefinition { Height = GridLength.Auto };
            var cdMainColumn = new ColumnDefinition { Width = GridLength.Auto };
            grid = new Grid
            {

                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(16, 6, 16, 6),
            };

            grid.RowDefinitions.Add(rdMainRow);
            grid.ColumnDefinitions.Add(cdMainColumn);


            grid.Children.Add(label_recherche, 0, 0);
            grid.Children.Add(entry_recherche, 1, 0);


            button_next = new Button
            {
                Text = AppRessources.Next_Page,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontAttributes = FontAttributes.Bold,
                IsVisible = false,
                BackgroundColor = Color.FromHex("fdce00"),
                TextColor = Color.FromHex("006f4f")
            };



            // RecycleElement reuses cells built from ViewCellHotels2 as rows scroll, rather than
            // creating one per item.
            refreshList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                ItemTemplate = new DataTemplate(typeof(ViewCellHotels2)),
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("#DDDDDD"),
                BackgroundColor = Color.White,
                IsPullToRefreshEnabled = false,
                HasUnevenRows = true,
            };
            try
            {

                // Busy and refreshing flags are set and cleared in the same synchronous block,
                // with no awaited work between them.
                IsBusy = true;
                refreshList.IsRefreshing = true;
               

                // An empty result list switches to the empty state: list and grid hidden, the
                // "available" label and icon image shown.
                if (textsearch__.Count > 0)
                {
                    refreshList.ItemsSource = textsearch__;
                   

                }
                else
                {
                    refreshList.IsVisible = false;
                    grid.IsVisible = false;
                    label.IsVisible = true;
                    image_temp.IsVisible = true;
                    button_next.IsVisible = false;

                }
                IsBusy = false;
                refreshList.IsRefreshing = false;

                // Evaluated after the branch above, so a non-empty token shows button_next even
                // when the list was empty and 155 hid it.
                if (!String.IsNullOrEmpty(next_token))
                {
                    button_next.IsVisible = true;
                    token = next_token;

                }
                else 
                {
                    button_next.IsVisible = false;

                }
          

            }
            catch (Exception ex)
            {
                // Not awaited because a constructor cannot await; the error is logged right after
                // the alert is queued.
                DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                GASConnect.Track_App_Exception(ex.Message, true);
            }

            refreshList.ItemSelected += async (sender, e) =>
            {
                // Clearing SelectedItem at 218 raises ItemSelected again with a null item;
                // returning here stops that second call from doing any work.
                if (e.SelectedItem == null)
                    return;
                try
                {
                    var item = e.SelectedItem as TextSearchClass.Result;
                   

                    UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);

                    var getFile = new GetFileOnServer();
                    // Details are fetched by place_id before navigation, so the next page receives
                    // the full JSON.
                    JObject place_details = await getFile.PlaceIdRequestSearch(item.place_id);

                    // true opens CarousselPage, false opens CarousselPageClone; both receive the
                    // same place details.
                    if (carroussel == true)
                    {
                        await Navigation.PushAsync(new CarousselPage(place_details));
                    }
                    else if (carroussel == false)
                    {
                        await Navigation.PushAsync(new CarousselPageClone(place_details));

                    }
                    UserDialogs.Instance.HideLoading();
                  
                }
                catch (Exception ex)
                {
                    // The loading overlay must be hidden here too, otherwise a failed request
                    // would leave it on screen.
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);

                    GASConnect.Track_App_Exception(ex.Message, true);
                }



                // Clearing the selection lets the same row be tapped again later.
                var listView = (ListView)sender;
                listView.SelectedItem = null;
            };
            button_next.Clicked += (object sender, EventArgs e) =>
            {
                // The Clicked handler returns at once; the async body runs on the UI thread, where
                // it updates the controls.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);

                        var getFile = new GetFileOnServer();
                        TextSearchClass.TextSearch textsearch = await getFile.TextSearchRequestNextPage(token);


                        List<TextSearchClass.Result> textsearch_ = new List<TextSearchClass.Result>();

                        string distance_ = "";
                        string duration_ = "";
                        // Any status other than "OK" is thrown with the status as its message, so
                        // it goes through the catch below: overlay hidden, alert shown, exception
                        // logged.
                        if (textsearch.status == "OK")
                        {


                            foreach (TextSearchClass.Result place in textsearch.results)
                            {
                                // Reset for each place so a place with no distance result does not
                                // keep the previous place's values.
                                distance_ = "";
                                duration_ = "";
                                double place_lat = place.geometry.location.lat;
                                double place_lng = place.geometry.location.lng;


                                // One distance request per place, awaited one after another; a
                                // page of 20 places makes 20 requests before the list updates.
                                List<DistanceMatrix.Result> distances = await getFile.GetDistance(place_lat, place_lng);


                                // If several distance results come back, the last one wins; if
                                // none do, both strings stay empty.
                                foreach (DistanceMatrix.Result item in distances)
                                {
                                    distance_ = item.distance;
                                    duration_ = item.duration;
                                }

                                // Copies the listed fields into a new Result, adding the computed
                                // distance and duration.
                                textsearch_.Add(new TextSearchClass.Result
                                {
                                    next_page_token = place.next_page_token,
                                    distance = distance_,
                                    duration = duration_,
                                    formatted_address = place.formatted_address,
                                    icon = place.icon,
                                    name = place.name,
                                    place_id = place.place_id,
                                    rating = place.rating

                                });

                            }
                        }
                        else
                        {
                            throw new Exception(textsearch.status);
                        }
                        // Replaces the stored page, so later searches and filters only see this
                        // page; the previous page is not kept.
                        results_list = textsearch_;
                        refreshList.IsRefreshing = true;
                        refreshList.ItemsSource = textsearch_;
                        refreshList.IsRefreshing = false;
                        // A non-empty token keeps the button for yet another page; otherwise the
                        // token is cleared so Searching also hides the button.
                        if (!String.IsNullOrEmpty(textsearch.next_page_token))
                        {
                            button_next.IsVisible = true;
                            token = textsearch.next_page_token;
                        }
                        else
                        {
                            token = String.Empty;
                            button_next.IsVisible = false;
                        }
                        UserDialogs.Instance.HideLoading();
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                        await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);

                        GASConnect.Track_App_Exception(ex.Message, true);
                    }


                });






            };

            var stack = new StackLayout();
            stack.Children.Add(searchBar1);
            stack.Children.Add(label);
            stack.Children.Add(image_temp);
            stack.Children.Add(refreshList);
            stack.Children.Add(button_next);
            Content = stack;
            BackgroundColor = Color.Transparent;
           
        }

        /// <summary>
        /// Blank or whitespace input restores the full page and sets button visibility from token;
        /// other input keeps names that contain it, ignoring case. Exceptions are logged as
        /// non-fatal and no alert is shown.
        /// </summary>
        public void Searching(string expression)
        {
            try
            {
                refreshList.IsRefreshing = true;


                if (string.IsNullOrWhiteSpace(expression))
                {
                    refreshList.ItemsSource = results_list;
                    refreshList.IsVisible = true;
                    label.IsVisible = false;
                    // The button reappears here after a no-match search hid it at 364, as long as
                    // a token is still stored.
                    if (!String.IsNullOrEmpty(token))
                    {
                        button_next.IsVisible = true;

                    }
                    else
                    {
                        button_next.IsVisible = false;

                    }
                    image_temp.IsVisible = false;
                }
                else
                {
                    // Filtering runs on a new list, so results_list itself is never reordered or
                    // shortened.
                    var copy = new List<TextSearchClass.Result>();
                    foreach (var item in results_list)
                        copy.Add(item);
                    // Both sides are lower-cased, so "ritz" matches "The Ritz"; a null name would
                    // throw and be logged by the catch at 374.
                    var results = copy.FindAll(x => x.name.ToLower().Contains(expression.ToLower()));
                    if (results.Count > 0)
                    {
                        refreshList.ItemsSource = results;
                        refreshList.IsVisible = true;
                        label.IsVisible = false;
                        image_temp.IsVisible = false;

                    }
                    else
                    {
                        // No match: the empty-state label and image are shown in place of the list
                        // and the next-page button is hidden.
                        refreshList.IsVisible = false;
                        label.IsVisible = true;
                        image_temp.IsVisible = true;
                        button_next.IsVisible = false;


                    }


                }
                refreshList.IsRefreshing = false;

            }
            catch (Exception ex)
            {
                GASConnect.Track_App_Exception(ex.Message, false);
            }

        }

        /// <summary>
        /// Shows only the results whose rating contains nbre_etoil, drawn from the current page;
        /// unlike Searching it leaves visibility of the list, label and button unchanged.
        /// </summary>
        public void filter(string nbre_etoil)
        {

            var copy = new List<TextSearchClass.Result>();
            foreach (var item in results_list)
                copy.Add(item);
            var results = copy.FindAll(x => x.rating.Contains(nbre_etoil));
            refreshList.ItemsSource = results;


        }

        /// <summary>
        /// On each appearance, shows a one-time hint built from the last result in results_list;
        /// with an empty list the message is made of empty strings.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            string name = "";
            string distance = "";
            string duration = "";
            // The loop overwrites the three values on each pass, so only the final place's name,
            // distance and duration are kept.
            foreach (TextSearchClass.Result place in results_list)
            {
                name = place.name;
                distance = place.distance;
                duration = place.duration;

            }


            // The hint is shown only while the stored setting is empty; writing "OK" right after
            // keeps it from showing again.
            if (String.IsNullOrEmpty(Settings.TrajetHint))
            {
                // The alert is not awaited, so the setting is saved before the user dismisses it.
                DisplayAlert(AppRessources.Trajet, distance + " " + AppRessources.Trajet2 + " : " + name + "\n" + duration + " " + AppRessources.Trajet3, AppRessources.ConnectionAlertOkText);
                Settings.TrajetHint = "OK";
            }
        }
    }

}

/*
 * A Xamarin.Forms page that shows a page of place search results and lets the user narrow it by
 * name while typing, load the next page through a stored token, or tap an item to open a detail
 * carousel. The constructor builds every control, wires the handlers, and shows either the list or
 * an empty-state image and label. Both text inputs call Searching, which filters the in-memory
 * results_list with no network call. The next-page button replaces both results_list and the
 * static token. OnAppearing shows a one-time route hint, gated by a stored setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Essentials;
using ALSAVEX.Interfaces;
using ALSAVEX.Helpers;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Acr.UserDialogs;

namespace ALSAVEX
{
    public partial class EmbassyPage : ContentPage
    {
        /// <summary>
        /// Its ItemsSource is swapped between the full page and filtered subsets; the underlying
        /// lists are never edited in place.
        /// </summary>
        ListView refreshList;
        Label label_recherche;
        Entry entry_recherche;
        Button button_next;
        SearchBar searchBar1;
        Image image_temp;
        Label label;
        Grid grid;
        /// <summary>
        /// Static, so every EmbassyPage instance shares one next-page token; the constructor and
        /// the next-page handler overwrite it, and Searching reads it to decide whether the next
        /// button reappears.
        /// </summary>
        public static string token;
        

        /// <summary>
        /// Source for Searching and filter; it holds only the page currently loaded, so filters
        /// never reach earlier pages.
        /// </summary>
        List<ALSAVEX.TextSearchClass.Result> results_list = new List<TextSearchClass.Result>();

        /// <summary>
        /// carroussel chooses which detail page a tapped item opens; a null or empty next_token
        /// hides the next button.
        /// </summary>
        public EmbassyPage(string icon__, List<ALSAVEX.TextSearchClass.Result> textsearch__, string next_token, bool carroussel)
        {
            results_list = textsearch__;
            token = next_token;

            string recherche_service = AppRessources.Embassy;
            Title = recherche_service;
            Icon = icon__;
            searchBar1 = new SearchBar {FontFamily= "avenir-roman", PlaceholderColor = Color.Red, Placeholder = recherche_service, TextColor = Color.Red };
            // Device.OnPlatform runs only the branch for the current platform, so only Android
            // centres the search text.
            Device.OnPlatform(
                    iOS: () => { },
                    Android: () =>
                    {
                        searchBar1.HorizontalTextAlignment = TextAlignment.Center;
                    },
                    WinPhone: () => { }
                );
            // Runs on every text change, including clearing; the full new text is refiltered each
            // time, and an empty value restores the whole page.
            searchBar1.TextChanged += async (sender, e) =>
            {
                // The event is tracked on each keystroke, not once per search.
                GASConnect.Track_App_Event(GAEventCategory.ClickSearch, "search_embassy");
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
            image_temp = new Image { Source = icon__, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };
            image_temp.IsVisible = false;
            label = new Label
            {
                Text = "Non disponible",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                TextColor = Color.White
            };
            label.IsVisible = false;
            label_recherche = new Label
            {
                Text = "🔍",
                FontFamily= "avenir-roman", 
                FontSize = 16,
                TextColor = Color.FromHex("#9d9d9f"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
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
                Placeholder = recherche_service
            };
            // Same filtering path as the search bar, but without the analytics event.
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
            var rowDefinition = new RowDefinition { Height = GridLength.Auto };
            var columnDefinition = new ColumnDefinition { Width = GridLength.Auto };
            grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(16, 6, 16, 6)
            };
            grid.RowDefinitions.Add(rowDefinition);
            grid.ColumnDefinitions.Add(columnDefinition);
            grid.Children.Add(label_recherche, column: 0, row: 0);
            grid.Children.Add(entry_recherche, column: 1, row: 0);
            

            button_next = new Button { Text=AppRessources.Next_Page, IsVisible = false, FontAttributes=FontAttributes.Bold, BackgroundColor = Color.FromHex("fdce00"), VerticalOptions = LayoutOptions.EndAndExpand,HorizontalOptions=LayoutOptions.FillAndExpand, TextColor = Color.FromHex("006f4f") };
            // RecycleElement reuses cells while scrolling, and HasUnevenRows lets each cell size
            // to its content.
            refreshList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                ItemTemplate = new DataTemplate(typeof(ViewCellHotels2)),
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("#DDDDDD"),
                BackgroundColor = Color.White,
                IsPullToRefreshEnabled = false,
                HasUnevenRows = true
            };
            try
            {
                IsBusy = true;
                refreshList.IsRefreshing = true;
                // A null list throws here and lands in the catch, which shows the error alert.
                if (textsearch__.Count>0)
                {
                    refreshList.ItemsSource = textsearch__;
                }
                else
                {
                    // With no results the search grid is hidden and the placeholder image and
                    // label take the list's place.
                    refreshList.IsVisible = false;
                    grid.IsVisible = false;
                    label.IsVisible = true;
                    image_temp.IsVisible = true;
                    button_next.IsVisible = false;
                }
                IsBusy = false;
                refreshList.IsRefreshing = false;
                // Checked after the empty branch, so a page with zero results but a token still
                // shows the next button.
                if (!string.IsNullOrEmpty(next_token))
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
                // Not awaited, because a constructor cannot await.
                DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                GASConnect.Track_App_Exception(ex.Message, true);
            }
           
            refreshList.ItemSelected += async (sender, e) =>
            {
                // Clearing SelectedItem at the end raises ItemSelected again with null; this
                // return stops a second request.
                if (e.SelectedItem == null) return;

                try
                {
                    var obj_ = e.SelectedItem as ALSAVEX.TextSearchClass.Result;
                    UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);
                    GetFileOnServer getfile = new GetFileOnServer();
                    // Place details are fetched by place_id before navigating, so the detail page
                    // receives ready data.
                    JObject text_search = await getfile.PlaceIdRequestSearch(obj_.place_id);
                    if (carroussel == true)
                    {
                        await Navigation.PushAsync(new CarousselPage(text_search));
                    }
                    else if (carroussel == false)
                    {
                        await Navigation.PushAsync(new CarousselPageClone(text_search));
                    }
                    UserDialogs.Instance.HideLoading();

                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                    GASConnect.Track_App_Exception(ex.Message, true);
                }
                // Cleared after success or failure, so the same row can be tapped again.
                var listView = (ListView)sender;
                listView.SelectedItem = null;
            };

            button_next.Clicked += (sender, e) =>
            {
                // Queued on the main thread because the list, button and dialogs are updated from
                // this work.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
                        GetFileOnServer getfile = new GetFileOnServer();
                        // Reads the shared static token, which may have been set by another
                        // instance of the page.
                        ALSAVEX.TextSearchClass.TextSearch textsearch = await getfile.TextSearchRequestNextPage(token);
                        List<ALSAVEX.TextSearchClass.Result> textsearch_ = new List<ALSAVEX.TextSearchClass.Result>();
                        if (textsearch.status == "OK")
                        {
                            string distance_ = "";
                            string duration_ = "";
                            // Each result awaits its own distance request in turn, so a page of N
                            // results costs N+1 network calls.
                            foreach (var i in textsearch.results)
                            {
                                distance_ = "";
                                duration_ = "";
                                List<ALSAVEX.DistanceMatrix.Result> distance = await getfile.GetDistance(i.geometry.location.lat, i.geometry.location.lng);
                                // Only the last entry survives; with two entries the second's
                                // distance and duration are kept, and with none both stay empty
                                // strings.
                                foreach (var t in distance)
                                {
                                    distance_ = t.distance;
                                    duration_ = t.duration;
                                }
                                textsearch_.Add(new TextSearchClass.Result()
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
                        else
                        {
                            // A non-OK status becomes an exception, so the catch hides the loader
                            // and shows the alert while the list and token stay unchanged.
                            throw new Exception(textsearch.status);
                        }
                        // Typed filter text is not reapplied; the new page appears unfiltered.
                        results_list = textsearch_;
                        refreshList.IsRefreshing = true;
                        refreshList.ItemsSource = textsearch_;
                        refreshList.IsRefreshing = false;
                        // The last page has no token, so the button hides and no further page can
                        // be requested.
                        if (!string.IsNullOrEmpty(textsearch.next_page_token))
                        {
                            button_next.IsVisible = true;
                            token = textsearch.next_page_token;
                        }
                        else
                        {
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

            // Child order sets the vertical layout: search bar, placeholder label and image, list,
            // then the button at the bottom.
            var stack = new StackLayout();
            stack.Children.Add(searchBar1);
            stack.Children.Add(label);
            stack.Children.Add(image_temp);
            stack.Children.Add(refreshList);
            stack.Children.Add(button_next);
            Content = stack;

            this.BackgroundColor = Color.Transparent;

        }

        /// <summary>
        /// Matches by case-insensitive substring on name against results_list; for example "office"
        /// matches a result named "Central Office". Whitespace-only input counts as empty and
        /// restores the full page.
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
                    if (!string.IsNullOrEmpty(token))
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
                    List<ALSAVEX.TextSearchClass.Result> embassy_data__ = new List<ALSAVEX.TextSearchClass.Result>();
                    foreach (var t in results_list)
                    {
                        embassy_data__.Add(t);
                    }
                    // A result with a null name throws here, and the catch only logs it, so the
                    // list keeps what it showed before.
                    List<ALSAVEX.TextSearchClass.Result> textsearch_data = embassy_data__.FindAll(j => j.name.ToLower().Contains(expression.ToLower()));
                    if (textsearch_data.Count>0)
                    {
                        refreshList.ItemsSource = textsearch_data;
                        refreshList.IsVisible = true;
                        label.IsVisible = false;
                        image_temp.IsVisible = false;
                    }
                    else
                    {
                        // With no match the next button is hidden; it returns only when the text
                        // is cleared and a token exists.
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
                // Errors are only tracked, and no alert is shown to the user.
                GASConnect.Track_App_Exception(ex.Message, false);
            }
        }

        /// <summary>
        /// Keeps results whose non-null rating contains nbre_etoil. It always filters results_list,
        /// not the list currently shown, and leaves the placeholders and next button as they are.
        /// </summary>
        public void filter(string nbre_etoil)
        {
            List<ALSAVEX.TextSearchClass.Result> embassy_data__ = new List<ALSAVEX.TextSearchClass.Result>();
            foreach (var t in results_list)
            {
                embassy_data__.Add(t);
            }
            List<ALSAVEX.TextSearchClass.Result> textsearch_data = embassy_data__.FindAll(j => j.rating != null && j.rating.Contains(nbre_etoil));
            refreshList.ItemsSource = textsearch_data;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            string name = "";
            string distance = "";
            string duration = "";
            // After the loop these hold the last result's values, which the hint displays.
            foreach (var r in results_list)
            {
                name = r.name;
                distance = r.distance;
                duration = r.duration;
            }
            // Shown only while the setting is empty; storing "OK" suppresses the hint from then
            // on. The alert is not awaited, so the setting is saved before the user dismisses it.
            if (string.IsNullOrEmpty(Settings.TrajetHint) && results_list.Count > 0)
            {
                DisplayAlert(AppRessources.Trajet, distance + " " + AppRessources.Trajet2 + " : " + name + "\n" + duration + " " + AppRessources.Trajet3, AppRessources.ConnectionAlertOkText);
                Settings.TrajetHint = "OK";
            }
        }
    }
}

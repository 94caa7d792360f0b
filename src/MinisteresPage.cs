/*
 * Shows a list of ministry place results, lets the user narrow it by name, open a result's detail
 * page, and load the next page of results. The constructor receives the first page and a
 * continuation token, builds the views and wires the handlers. The search handlers call Searching,
 * which filters results_list, the list the page currently holds. The next-page handler replaces
 * results_list and the static token together, so later filtering and paging both work on the
 * newest page. Each path switches the list, the empty-state label and image, and the next button
 * in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using ALSAVEX.Helpers;
using ALSAVEX.Interfaces;
using Xamarin.Forms;

namespace ALSAVEX
{
    /// <summary>
    /// Gets its first page of results and its pagination token from the caller and does not fetch
    /// them itself; the carroussel flag picks which detail page a tap opens.
    /// </summary>
    public class MinisteresPage : ContentPage
    {
        ListView refreshList;
         Label label_recherche;
        Entry entry_recherche;
        Button button_next;
        SearchBar searchBar1;

        Image image_temp;
        Label label;

        Grid grid;


        public MinisteresPage(string icon__, List<TextSearchClass.Result> textsearch__, string next_token,bool carroussel)
        {
            // results_list is the unfiltered source that Searching, filter and OnAppearing read,
            // so it is set before any handler is wired.
            results_list = textsearch__;
            token = next_token;

            var texte_placeholder = AppRessources.Ministry;
            Title = texte_placeholder;
            Icon = icon__;

            searchBar1 = new SearchBar { FontFamily = "avenir-roman", PlaceholderColor = Color.Red, Placeholder = texte_placeholder, TextColor = Color.Red };

            // Only iOS gets a change, centering the search text; the Android and WinPhone branches
            // do nothing.
            Device.OnPlatform
            (
               Android: () => {
               },
               iOS: () => searchBar1.HorizontalTextAlignment = TextAlignment.Center,
               WinPhone: () => {
               }
             );
            //search bar

            searchBar1.TextChanged += async(object sender, TextChangedEventArgs e) =>
            {
                // The tracking event fires on every text change, so typing a word records one
                // event per keystroke.
                GASConnect.Track_App_Event(GAEventCategory.ClickSearch, "search_ministry");
                try
                {
                    Searching(e.NewTextValue);
                }
                catch (Exception exc)
                {
                    await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                    GASConnect.Track_App_Exception(exc.Message, true);
                }

            };
            //Empty STATE 

            image_temp = new Image { Source = icon__, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };
            // The image and label form the empty state; both stay hidden until a list turns out
            // empty.
            image_temp.IsVisible = false;

            label = new Label { Text = AppRessources.Available, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, FontAttributes = FontAttributes.Bold, FontSize = 20, TextColor = Color.White };
            label.IsVisible = false;
            label_recherche = new Label { Text = "🔍", FontFamily = "avenir-roman", FontSize = 16, TextColor = Color.FromHex("#9d9d9f"),HorizontalOptions = LayoutOptions.Center,VerticalOptions = LayoutOptions.Center};
            //Filter entry_recherche

            entry_recherche = new Entry { HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, FontFamily = "avenir-roman", TextColor = Color.Red, FontSize = 14, PlaceholderColor = Color.Red, Placeholder = texte_placeholder};
            // Filters the same way as the search bar, but records no tracking event and shows
            // fixed French alert text on failure.
            entry_recherche.TextChanged += async (object sender, TextChangedEventArgs e) =>
            {

                try
                {
                    Searching(e.NewTextValue);
                }
                catch (Exception exc)
                {
                    await DisplayAlert("Erreur dans le traitement", "Erreur dans le traitement", "OK");
                    GASConnect.Track_App_Exception(exc.Message, true);
                }

            };
            RowDefinition rowDefinition = new RowDefinition { Height = GridLength.Auto };
            ColumnDefinition column_definition_0 = new ColumnDefinition { Width = GridLength.Auto };

            grid = new Grid {HorizontalOptions = LayoutOptions.Fill,Padding = new Thickness(16,6,16,6) };

            grid.RowDefinitions.Add(rowDefinition);

            grid.ColumnDefinitions.Add(column_definition_0);

            grid.Children.Add(label_recherche, 0, 0);
            grid.Children.Add(entry_recherche, 1, 0);


            button_next = new Button { Text = AppRessources.Next_Page, VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, IsVisible = false, FontAttributes = FontAttributes.Bold, BackgroundColor = Color.FromHex("fdce00"), TextColor = Color.FromHex("006f4f") };


            // With RecycleElement, ViewCellHotels2 cell instances are reused for different items
            // while scrolling.
            refreshList = new ListView(ListViewCachingStrategy.RecycleElement);

            refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellHotels2));

            refreshList.SeparatorVisibility = SeparatorVisibility.Default;
            refreshList.SeparatorColor = Color.FromHex("#DDDDDD");
            refreshList.BackgroundColor = Color.White;
            refreshList.IsPullToRefreshEnabled = false;
            refreshList.HasUnevenRows = true;
            
            try
            {
                
                IsBusy = true;
                refreshList.IsRefreshing = true;
                // With an empty first page, the list and the filter row are hidden and the
                // empty-state label and image are shown; a token can still reveal the next button
                // below.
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

                // A non-empty token means the server has more results, and the button fetches
                // them.
                if (!string.IsNullOrEmpty(next_token))
                {
                    button_next.IsVisible = true;
                    token = next_token;
                }
                else { button_next.IsVisible = false; }
            }
            catch(Exception exc)
            {
                // This alert is not awaited because a constructor cannot await.
                DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                GASConnect.Track_App_Exception(exc.Message, true);
            }
           
            //event click
            refreshList.ItemSelected += async (sender, e) =>
            {
                // Clearing SelectedItem at the end of this handler raises ItemSelected again with
                // a null item, and this return ignores that second call.
                if (e.SelectedItem == null)
                {
                    return;
                }
                try
                {
                    var item = e.SelectedItem as TextSearchClass.Result;
                    
                    UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);
                    GetFileOnServer request1 = new GetFileOnServer();
                    // Fetches full details for the tapped place by its place_id before navigating.
                    var JSON_item = await request1.PlaceIdRequestSearch(item.place_id);

                    // true opens CarousselPage and false opens CarousselPageClone; the else-if
                    // test always holds when it is reached.
                    if (carroussel)
                    { 
                        await Navigation.PushAsync(new CarousselPage(JSON_item));
                    }
                    else if(!carroussel)
                    {
                        await Navigation.PushAsync(new CarousselPageClone(JSON_item));
                    }
                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception exc)
                {
                    // Loading is hidden on the failure path as well, or the overlay would stay on
                    // screen.
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                    GASConnect.Track_App_Exception(exc.Message, true);
                }
               
                // Resetting the selection lets the same row be tapped again later.
                ListView listView = (ListView)sender;
                listView.SelectedItem = null;
            };

            //Next page
            button_next.Clicked += (object sender, EventArgs e) =>
            {
                // The whole fetch runs inside a main-thread callback, so the list and button
                // updates after each await touch views on the UI thread.
                Device.BeginInvokeOnMainThread(async () => {
                    try
                    {
                        UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
                        GetFileOnServer request1 = new GetFileOnServer();
                        var textsearch_request = await request1.TextSearchRequestNextPage(token);
                        var next_results_list = new List<TextSearchClass.Result>();
                        // Any status other than OK is thrown as the exception message and ends in
                        // the generic error alert.
                        if (textsearch_request.status == "OK")
                        {
                            string distance_ = "";
                            string duration_ = "";
                            foreach (var nouvelle_valeur in textsearch_request.results)
                            {
                                distance_ = "";
                                duration_ = "";
                                // One distance request per result, awaited in turn, so a page of
                                // 20 results costs 20 sequential calls before anything is shown.
                                var distances = await request1.GetDistance(nouvelle_valeur.geometry.location.lat, nouvelle_valeur.geometry.location.lng);
                                // Only the last entry's distance and duration are kept; an empty
                                // reply leaves both as empty strings, which is why they are reset
                                // for each result.
                                foreach (var distance_item in distances)
                                {
                                    distance_ = distance_item.distance;
                                    duration_ = distance_item.duration;

                                }


                                // Each rebuilt result copies the listed fields plus the computed
                                // distance and duration; fields not listed, such as geometry, keep
                                // their defaults.
                                next_results_list.Add(new TextSearchClass.Result
                                {
                                    next_page_token = nouvelle_valeur.next_page_token,
                                    distance = distance_,
                                    duration = duration_,
                                    formatted_address = nouvelle_valeur.formatted_address,
                                    icon = nouvelle_valeur.icon,
                                    name = nouvelle_valeur.name,
                                    place_id = nouvelle_valeur.place_id,
                                    rating = nouvelle_valeur.rating,
                                });
                            }

                        }
                        else
                        {
                            throw new Exception(textsearch_request.status);
                        }
                        // The new page replaces results_list rather than extending it, so clearing
                        // the search afterwards shows only this page.
                        results_list = next_results_list;
                        refreshList.IsRefreshing = true;
                        refreshList.ItemsSource = next_results_list;
                        refreshList.IsRefreshing = false;

                        // With a new token the button stays visible and token moves forward;
                        // without one the button is hidden and token keeps its previous value.
                        if (!string.IsNullOrEmpty(textsearch_request.next_page_token))
                        {
                            button_next.IsVisible = true;
                            token = textsearch_request.next_page_token;
                        }
                        else { button_next.IsVisible = false; }

                        UserDialogs.Instance.HideLoading();
                    }
                    catch (Exception exc)
                    {
                        UserDialogs.Instance.HideLoading();
                        await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                        GASConnect.Track_App_Exception(exc.Message, true);
                    }
                });

            };

            StackLayout stackLayout;
            stackLayout = new StackLayout();
            stackLayout.Children.Add(searchBar1);
            stackLayout.Children.Add(label);
            stackLayout.Children.Add(image_temp);

            stackLayout.Children.Add(refreshList);
            stackLayout.Children.Add(button_next);
            Content = stackLayout;
  
            BackgroundColor = Color.Transparent;
        }
        /// <summary>
        /// Rebuilds the list view from results_list for the given text. Blank or whitespace text
        /// restores the full list and shows the next button only if token is set. Otherwise it
        /// shows the items whose name contains the text after both are lowercased, so "justice"
        /// matches "Ministère de la Justice". No match shows the empty state and hides the next
        /// button.
        /// </summary>
        public void Searching(string expression)
        {
            try
            {
                refreshList.IsRefreshing = true;
                if (String.IsNullOrWhiteSpace(expression))
                {
                    refreshList.ItemsSource = results_list;
                    refreshList.IsVisible = true;

                    label.IsVisible = false;
                    if (!String.IsNullOrEmpty(token))
                    {
                        button_next.IsVisible = true;
                    }
                    else { button_next.IsVisible = false; }

                    image_temp.IsVisible = false;
                }
                else
                {
                    // The copy lets FindAll run on a fresh list and leaves results_list itself
                    // untouched.
                    var other = new List<TextSearchClass.Result>();
                    foreach (var item in results_list)
                    {

                        other.Add(item);
                    }
                    var res = other.FindAll(bk => bk.name.ToLower().Contains(expression.ToLower()));
                    if (res.Count > 0)
                    {
                        refreshList.ItemsSource = res;
                        refreshList.IsVisible = true;
                        label.IsVisible = false;
                        image_temp.IsVisible = false;
                    }
                    else
                    {
                        refreshList.IsVisible = false;

                        label.IsVisible = true;
                        image_temp.IsVisible = true;
                        button_next.IsVisible = false;
                    }

                }
                // Reached only when nothing above threw; after a failure IsRefreshing stays true.
                refreshList.IsRefreshing = false;
            }
            catch(Exception exc)
            {
                // Failures here are only logged, with false as the second argument where the
                // handlers pass true, and no alert is shown.
                GASConnect.Track_App_Exception(exc.Message, false);
            }
            
        }
        /// <summary>
        /// Shows the items whose rating Contains nbre_etoil. It leaves IsRefreshing, visibility and
        /// the next button as they are.
        /// </summary>
        public void filter(string nbre_etoil)
        {
            var other = new List<TextSearchClass.Result>();
            foreach (var item in results_list)
            {

                other.Add(item);
            }
            var res = other.FindAll(bk => bk.rating.Contains(nbre_etoil));
            refreshList.ItemsSource = res;
        }
        /// <summary>
        /// Static, so every MinisteresPage shares one token, and creating or paging another page
        /// overwrites it for all of them.
        /// </summary>
        static public string token;

        /// <summary>
        /// Replaced wholesale by the next-page handler; Searching and filter copy from it and never
        /// modify it.
        /// </summary>
        List<TextSearchClass.Result> results_list;
        /// <summary>
        /// The loop leaves the name, distance and duration of the last result, or empty strings
        /// when the list is empty. The hint alert shows these values once, and setting TrajetHint
        /// to OK keeps it from appearing on later visits.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            var name = "";
            var distance_ = "";
            var duration_ = "";
            foreach (var item in results_list)
            {
                name = item.name;
                distance_ = item.distance;
                duration_ = item.duration;
            }
            if (String.IsNullOrEmpty(Settings.TrajetHint))
            {
                DisplayAlert(AppRessources.Trajet, distance_ + " " + AppRessources.Trajet2 + " : " + name + "\n" + duration_ + " " + AppRessources.Trajet3, AppRessources.ConnectionAlertOkText);
                Settings.TrajetHint = "OK";
            }
        }
    }
}

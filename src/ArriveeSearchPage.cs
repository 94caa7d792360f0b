using System;
using Plugin.GoogleAnalytics.Abstractions;
using Xamarin.Forms;
using ALSAVEX.Database;
using ALSAVEX.Interfaces;
using Xamarin.Essentials;

namespace ALSAVEX
{
    public class ArriveeSearchPage : ContentPage
    {
        /// <summary>
        /// One database instance is shared by all handlers on this page, and every query below goes
        /// through it.
        /// </summary>
        ToDoDatabase database = new ToDoDatabase();

        SearchBar searchBar1;
        ListView refreshList;

        Label aeroport;

        StackLayout stack_Date;
        Label date_;

        ToolbarItem toolbar_sort_name;
        ToolbarItem toolbar_sort_hour;

        public bool check_recup = false;

        public ArriveeSearchPage()
        {
            this.Title = AppRessources.ArriveePageTitle;
            NavigationPage.SetBackButtonTitle(this, AppRessources.ArriveePageTitle);

            // Device.OnPlatform takes its arguments in iOS, Android, Windows order, and only the
            // Windows value is a path with an extension.
            this.Icon = Device.OnPlatform("ic_flight_land_white_18pt", //iOS
                                                            "ic_flight_land_white_24dp", //Android
                                                            "Assets/ic_flight_land_white_18pt.png"); //Windows

            // The button's Text names the sort the next tap will apply. Starting at Z->A, a tap
            // loads GetArrivalSortZA and relabels the button A->Z, so the following tap loads
            // GetArrivalSortAZ and sets Z->A again. With any other Text, a tap only sends the
            // tracking call.
            toolbar_sort_name = new ToolbarItem("Z->A", Device.OnPlatform("Alphabetical_Sorting_2", "Alphabetical_Sorting_2", "Assets/Alphabetical_Sorting_2.png"),
                () =>
                {
                    GASConnect.Track_App_Page("sort_name");

                    if (toolbar_sort_name.Text == "Z->A")
                    {
                        refreshList.ItemsSource = database.GetArrivalSortZA();
                        change("name", Device.OnPlatform("Alphabetical_Sorting", "Alphabetical_Sorting", "Assets/Alphabetical_Sorting.png"), "A->Z");
                    }
                    else if (toolbar_sort_name.Text == "A->Z")
                    {
                        refreshList.ItemsSource = database.GetArrivalSortAZ();
                        change("name", Device.OnPlatform("Alphabetical_Sorting_2", "Alphabetical_Sorting_2", "Assets/Alphabetical_Sorting_2.png"), "Z->A");
                    }
                }, ToolbarItemOrder.Primary, 1);

            // This is the same two-state toggle as the name button, starting at 2->1. Both buttons
            // set ItemsSource on their own, so the button tapped last decides the list order.
            toolbar_sort_hour = new ToolbarItem("2->1", Device.OnPlatform("Reversed_Numerical_Sorting", "Reversed_Numerical_Sorting", "Assets/Reversed_Numerical_Sorting.png"),
                () =>
                {
                    GASConnect.Track_App_Page("sort_hour");

                    if (toolbar_sort_hour.Text == "2->1")
                    {
                        refreshList.ItemsSource = database.GetArrivalSort21();
                        change("hour", Device.OnPlatform("Numerical_Sorting", "Numerical_Sorting", "Assets/Numerical_Sorting.png"), "1->2");
                    }
                    else if (toolbar_sort_hour.Text == "1->2")
                    {
                        refreshList.ItemsSource = database.GetArrivalSort12();
                        change("hour", Device.OnPlatform("Reversed_Numerical_Sorting", "Reversed_Numerical_Sorting", "Assets/Reversed_Numerical_Sorting.png"), "2->1");
                    }
                }, ToolbarItemOrder.Primary, 1);

            ToolbarItems.Add(toolbar_sort_name);
            ToolbarItems.Add(toolbar_sort_hour);

            // The "D" format prints the long date pattern of the current culture, so the footer
            // text follows the device language.
            date_ = new Label
            {
                Text = "LFW  : " + database.GetDateSave().ToString("D"),
                FontFamily = "avenir-roman",
                FontSize = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("318EE8"),
                FontAttributes = FontAttributes.Bold
            };

            stack_Date = new StackLayout
            {
                Padding = new Thickness(0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal,
                Children = { date_ }
            };
            //Champ de recherche
            searchBar1 = new SearchBar
            {
                FontFamily = "avenir-roman",
                PlaceholderColor = Color.FromHex("318EE8"),
                Placeholder = AppRessources.SearchArrivee,
                TextColor = Color.FromHex("318EE8")
            };

            //Sous Android, on centre le texte de recherche
            Device.OnPlatform(
                () => { },
                () => { searchBar1.HorizontalTextAlignment = TextAlignment.Center; },
                () => { }
            );

            // This fires on every keystroke, including when the text is cleared, and sends a
            // tracking event each time before filtering.
            searchBar1.TextChanged += (object sender, TextChangedEventArgs e) => {
                GASConnect.Track_App_Event(GAEventCategory.ClickSearch, "seracharrivee");
                Searching(e.NewTextValue);
            };
            //On recupere tout les items de la BD
            refreshList = new ListView
            {
                ItemsSource = database.GetArrivalItems(),
                ItemTemplate = new DataTemplate(typeof(ViewCellArrival2)),
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("#ddd"),
                BackgroundColor = Color.White,
                IsPullToRefreshEnabled = true,
                HasUnevenRows = true
            };

            // Pull-to-refresh reloads the full list, which drops any search filter or toolbar sort
            // shown before.
            refreshList.Refreshing += (object sender, EventArgs e) =>
            {
                RefreshItems();
            };

            // Children stack from top to bottom, so the date label sits below the list.
            Content = new StackLayout
            {
                Children = {
                   searchBar1,
                   refreshList,
                   stack_Date
                }
            };
            this.BackgroundColor = Color.Transparent;
        }//end page

        /// <summary>
        /// Empty, null or whitespace-only text brings back the full arrival list, and any other
        /// text goes unchanged to SearchArrivee. IsRefreshing is set on both sides of the
        /// ItemsSource replacement.
        /// </summary>
        void Searching(string expression)
        {
            try
            {
                refreshList.IsRefreshing = true;

                if (string.IsNullOrWhiteSpace(expression))
                {
                    refreshList.ItemsSource = database.GetArrivalItems();
                }
                else
                {
                    refreshList.ItemsSource = database.SearchArrivee(expression);
                }

                refreshList.IsRefreshing = false;
            }
            catch (Exception ex)
            {
                GASConnect.Track_App_Exception(ex.Message, false);
            }
        }


        /// <summary>
        /// This is called by pull-to-refresh and OnAppearing. Setting IsRefreshing back to false
        /// here is what ends the spinner started by the pull gesture.
        /// </summary>
        public void RefreshItems()
        {
            try
            {
                refreshList.IsRefreshing = true;
                refreshList.ItemsSource = database.GetArrivalItems();
                refreshList.IsRefreshing = false;
            }
            catch (Exception ex)
            {
                GASConnect.Track_App_Exception(ex.Message, false);
            }
        }


        /// <summary>
        /// Because the list reloads here, coming back to this page from another one shows the full
        /// unfiltered list, while the search text and toolbar labels keep their last values.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            RefreshItems();
        }

        /// <summary>
        /// type_ picks which button to update, "name" or "hour", and any other value changes
        /// nothing. The caller supplies the icon and label for the button's next state.
        /// </summary>
        public void change(string type_, string new_icon_name, string name)
        {
            if (type_ == "name")
            {
                toolbar_sort_name.Icon = new_icon_name;
                toolbar_sort_name.Text = name;
            }
            else if (type_ == "hour")
            {
                toolbar_sort_hour.Icon = new_icon_name;
                toolbar_sort_hour.Text = name;
            }
        }
    }
}

using System;

using Xamarin.Forms;
using ALSAVEX.Database;
using ALSAVEX.Interfaces;
using Acr.UserDialogs;

namespace ALSAVEX
{
    public class DepartPage : ContentPage
    {
        /// <summary>
        /// One database instance is created in the constructor and reused by every query on this
        /// page.
        /// </summary>
        ToDoDatabase database;
        SearchBar searchBar1;
        ListView refreshList;
        Label aeroport;
        Label date_;
        StackLayout stack_Date;

        ToolbarItem toolbar_sort_name;
        ToolbarItem toolbar_sort_hour;
        public DepartPage()
        {
            Title = AppRessources.DepartsPageTitle;
            NavigationPage.SetBackButtonTitle(this, AppRessources.DepartsPageTitle);
            Icon = Device.OnPlatform<string>("ic_flight_takeoff_white_18pt", "ic_flight_takeoff_white_24dp", "");

            database = new ToDoDatabase();

          
            // The icon string doubles as the sort state: "Alphabetical_Sorting_2" means this tap
            // sorts Z to A, and "Alphabetical_Sorting" means A to Z. The lambda reads
            // toolbar_sort_name and refreshList only when tapped, after the constructor has
            // assigned both. If the icon holds any other value, neither branch runs and the tap is
            // tracked but changes nothing.
            toolbar_sort_name = new ToolbarItem("", "Alphabetical_Sorting_2",                
                    () => {
                        GASConnect.Track_App_Page("sort_name");
                        if (toolbar_sort_name.Icon == "Alphabetical_Sorting_2")
                        {
                            refreshList.ItemsSource = database.GetDepartureSortZA();
                            change("name", "Alphabetical_Sorting");
                        }
                        else if (toolbar_sort_name.Icon == "Alphabetical_Sorting")
                        {
                            refreshList.ItemsSource= database.GetDepartureSortAZ();
                            change("name", "Alphabetical_Sorting_2");
                        }
                    
            }, ToolbarItemOrder.Secondary, 1);


            // Same two-state toggle for hour order. Starting from "Reversed_Numerical_Sorting",
            // the first tap loads GetDepartureSort21 and switches the icon to "Numerical_Sorting".
            // The next tap loads GetDepartureSort12 and switches the icon back.
            toolbar_sort_hour = new ToolbarItem("", "Reversed_Numerical_Sorting",                
                () => {
                    GASConnect.Track_App_Page("sort_hour");
                    if (toolbar_sort_hour.Icon == "Reversed_Numerical_Sorting")
                    {
                        refreshList.ItemsSource = database.GetDepartureSort21();
                        change("hour", "Numerical_Sorting");
                    }
                    else if (toolbar_sort_hour.Icon == "Numerical_Sorting")
                    {
                        refreshList.ItemsSource = database.GetDepartureSort12();
                        change("hour", "Reversed_Numerical_Sorting");
                    }
                        
            }, ToolbarItemOrder.Secondary, 1);


            ToolbarItems.Add(toolbar_sort_name);
            ToolbarItems.Add(toolbar_sort_hour);

            // The "D" format is the long date pattern of the current culture, so the wording
            // follows the device language.
            date_ = new Label{ Text = "LFW  : "+ database.GetDateSave().ToString("D"), FontFamily ="avenir-roman", FontSize=16, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions= LayoutOptions.CenterAndExpand    , FontAttributes= FontAttributes.Bold, TextColor=Color.FromHex("006f4f")};

            stack_Date = new StackLayout
            {
                Padding = new Thickness(0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Device.OnPlatform<Color>(Color.FromHex("fdce00"), Color.Transparent, Color.Transparent),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = {
                    date_
                }
            };

            searchBar1 = new SearchBar()
            {
                FontFamily = "avenir-roman",
                PlaceholderColor = Color.Red,
                Placeholder = AppRessources.SearchDepart                

            };
            // Only Android gets centred search text; the iOS and WinPhone branches are empty.
            Device.OnPlatform(
                iOS: () => {

                },
                Android: () => {
                    searchBar1.HorizontalTextAlignment = TextAlignment.Center;
                },
                WinPhone: () => {

                }
            );
            searchBar1.TextColor = Color.Red;
            // Every text change fires a tracking event and a new database query, with no delay or
            // batching between keystrokes.
            searchBar1.TextChanged += (sender, e) => {
                GASConnect.Track_App_Event(GAEventCategory.ClickSearch, "serachdepart");
                Searching(e.NewTextValue);
            };
            // The list is first filled from GetDepartureItems here, and OnAppearing loads it again
            // before the page is shown.
            refreshList = new ListView
            {
                ItemTemplate = new DataTemplate(typeof(ViewCellDeparture2)),
                ItemsSource = database.GetDepartureItems(),  
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("#ddd"),
                BackgroundColor =  Color.White,
                IsPullToRefreshEnabled = true,
                HasUnevenRows = true
            };
            // Pull-to-refresh reloads the full unfiltered, unsorted list and drops any active
            // search or sort result. The sort icons keep their last state.
            refreshList.Refreshing += (sender, e) => {
                RefreshItems();
            };

            Content = new StackLayout
            {
                Children = {
                    searchBar1,
                    refreshList,
                    stack_Date
                    
                }
            };
            BackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Blank or whitespace-only text restores the full list, and any other text goes to
        /// SearchDepart. IsRefreshing is cleared both after the query and in the catch, so a failed
        /// query does not leave the list in the refreshing state.
        /// </summary>
        void Searching(string expression)
        {
            try
            {
                refreshList.IsRefreshing = true;
                if (string.IsNullOrWhiteSpace(expression))
                {
                    refreshList.ItemsSource = database.GetDepartureItems();
                }
                else
                {
                    refreshList.ItemsSource = database.SearchDepart(expression);
                }
                refreshList.IsRefreshing = false;
            }
            catch (Exception ex)
            {
                refreshList.IsRefreshing = false;
                GASConnect.Track_App_Exception(ex.Message, false);

            }


        }

        /// <summary>
        /// Reloads the full departure list. Pull-to-refresh and OnAppearing both call it. Any
        /// exception is caught, its message is reported with a false flag, and the list keeps its
        /// previous items.
        /// </summary>
        public void RefreshItems()
        {
            try {
                refreshList.IsRefreshing = true;
                refreshList.ItemsSource = database.GetDepartureItems();
                refreshList.IsRefreshing = false;
            } catch (Exception ex)
            {
                refreshList.IsRefreshing = false;
                GASConnect.Track_App_Exception(ex.Message, false);

            }
           
        }
        /// <summary>
        /// Reloading on every appearance replaces whatever search or sort result was showing when
        /// the user left the page, while the sort icons keep their last state.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            RefreshItems();
        }

        /// <summary>
        /// Sets the icon of the toolbar item chosen by type_, which is "name" or "hour"; any other
        /// value is ignored. The new icon is the state the sort lambdas read on their next tap.
        /// </summary>
        public void change(string type_, string new_icon_name)
        {
            if (type_ == "name")
            {
                toolbar_sort_name.Icon = new_icon_name;
            }
            else if (type_ == "hour")
            {
                toolbar_sort_hour.Icon = new_icon_name;
            }
        }
    }
}

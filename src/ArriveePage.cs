using ALSAVEX.Database;
using ALSAVEX.Helpers;
using ALSAVEX.Interfaces;
using System;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class ArriveePage : ContentPage
    {
        /// <summary>
        /// One database instance, created in the constructor and shared by every query on this
        /// page.
        /// </summary>
        ToDoDatabase database;
        SearchBar searchBar1;
        /// <summary>
        /// Every sort, search and refresh replaces this list's ItemsSource. It is assigned after
        /// the toolbar lambdas are built, which works because those lambdas only read it when a
        /// button is clicked.
        /// </summary>
        ListView refreshList;
        Label aeroport;
        Label date_;
        StackLayout stack_Date;
        ToolbarItem toolbar_sort_name;
        ToolbarItem toolbar_sort_hour;
        public bool check_recup = false;

        public ArriveePage()
        {
            Title = AppRessources.ArriveePageTitle;


            NavigationPage.SetBackButtonTitle(this, AppRessources.ArriveePageTitle);
            //Icon to page tabbed
            Icon = Device.OnPlatform(
                                     iOS: "ic_flight_land_white_18pt",
                                     Android: "ic_flight_land_white_24dp",
                                     WinPhone: "");


            // Must be created before the date label, which queries it right away, and before any
            // toolbar click.
            database = new ToDoDatabase();

            #region Toolbar

            //Icon is a name of image in the ressource
            toolbar_sort_name = new ToolbarItem("", "Alphabetical_Sorting_2", new Action(() => {
                    ALSAVEX.Interfaces.GASConnect.Track_App_Page("sort_name");


                    // The icon name is the sort state. With "Alphabetical_Sorting_2" a click sorts
                    // Z to A and sets "Alphabetical_Sorting", and the next click sorts A to Z and
                    // sets it back. Any other icon value makes the click do nothing.
                    if ((string)toolbar_sort_name.Icon == "Alphabetical_Sorting_2")
                    {
                        refreshList.ItemsSource = database.GetArrivalSortZA();
                        change("name", "Alphabetical_Sorting");
                    }
                    else if ((string)toolbar_sort_name.Icon == "Alphabetical_Sorting")
                    {
                        refreshList.ItemsSource = database.GetArrivalSortAZ();
                        change("name", "Alphabetical_Sorting_2");
                    }
                }), ToolbarItemOrder.Primary, 1)
            {
                IsDestructive = false,
            };

            //Icon is a name of image in the ressource
            toolbar_sort_hour = new ToolbarItem("", "Reversed_Numerical_Sorting", new Action(() => {
                    ALSAVEX.Interfaces.GASConnect.Track_App_Page("sort_hour");


                    // Same toggle for hours: "Reversed_Numerical_Sorting" loads GetArrivalSort21
                    // and switches to "Numerical_Sorting", which loads GetArrivalSort12 on the
                    // next click.
                    if ((string)toolbar_sort_hour.Icon == "Reversed_Numerical_Sorting")
                    {
                        refreshList.ItemsSource = database.GetArrivalSort21();
                        change("hour", "Numerical_Sorting");
                    }
                    else if ((string)toolbar_sort_hour.Icon == "Numerical_Sorting")
                    {
                        refreshList.ItemsSource = database.GetArrivalSort12();
                        change("hour", "Reversed_Numerical_Sorting");
                    }
                }), ToolbarItemOrder.Primary, 1)
            {
                IsDestructive = false,
            };

            // The order in which the items are added sets their order in the toolbar.
            ToolbarItems.Add(toolbar_sort_name);
            ToolbarItems.Add(toolbar_sort_hour);

            #endregion


            // The saved date is read once here and formatted with the current culture's long date
            // pattern "D". Later refreshes do not update it.
            date_ = new Label
            {
                Text = "LFW  : " + database.GetDateSave().ToString("D"),
                FontFamily = "avenir-roman",
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("006f4f")
            };

            stack_Date = new StackLayout
            {
                Padding = new Thickness(0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Device.OnPlatform(
                                     iOS: Color.FromHex("fdce00"),
                                     Android: Color.Transparent,
                                     WinPhone: Color.Transparent),
                Orientation = StackOrientation.Horizontal,
                Children = {

                    date_
                }

            };


            searchBar1 = new SearchBar
            {
                FontFamily = "avenir-roman",
                PlaceholderColor = Color.Red,
                Placeholder = AppRessources.SearchArrivee
            };

            // The three actions apply to iOS, Android and WinPhone in that order, so only Android
            // centers the search text.
            Device.OnPlatform(() => { }, () => { searchBar1.HorizontalTextAlignment = TextAlignment.Center; }, () => { });

            //Click bouton search
            searchBar1.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                GASConnect.Track_App_Event(GAEventCategory.ClickSearch, "seracharrivee");

                // Each keystroke runs a database query. Clearing the text reloads the full list
                // through Searching.
                Searching(e.NewTextValue);
            };

            //Get All Items in list

            refreshList = new ListView { ItemsSource = (database.GetArrivalItems()), ItemTemplate = new DataTemplate(typeof(ViewCellArrival2)) };
            refreshList.SeparatorVisibility = SeparatorVisibility.Default;
            refreshList.SeparatorColor = Color.FromHex("#ddd");
            refreshList.BackgroundColor = Color.White;
            refreshList.IsPullToRefreshEnabled = true;
            refreshList.HasUnevenRows = true;

            // Pull to refresh reloads the unfiltered list, so any active search filter or sort
            // order is dropped while the search text stays in the bar.
            refreshList.Refreshing += (object sender, EventArgs e) =>
            {
                RefreshItems();

            };

            // The children stack top to bottom: search bar, list, then the date bar.
            StackLayout stlMain = new StackLayout();
            stlMain.Children.Add(searchBar1);

            stlMain.Children.Add(refreshList);
            stlMain.Children.Add(stack_Date);

            Content = stlMain;
            this.BackgroundColor = Color.Transparent;
        }

        void Searching(string expression)
        {
            //True loading animation
            try
            {
                refreshList.IsRefreshing = true;
                // Empty or whitespace-only input shows every arrival instead of running a search.
                if (string.IsNullOrWhiteSpace(expression))
                {

                    refreshList.ItemsSource = (database.GetArrivalItems());
                }
                else
                {
                    refreshList.ItemsSource = (database.SearchArrivee(expression));
                }
                // The refresh indicator is set on and off around the query, which runs
                // synchronously on this thread.
                refreshList.IsRefreshing = false;
            }
            catch (Exception ex)
            {
                // The false flag is passed along with only the exception message, not the stack
                // trace.
                GASConnect.Track_App_Exception(ex.Message, false);
            }
        }

        /// <summary>
        /// Public so other code can force a reload of the full unsorted, unfiltered list.
        /// </summary>
        public void RefreshItems()
        {
            try
            {
                refreshList.IsRefreshing = true;
                refreshList.ItemsSource = (database.GetArrivalItems());
                refreshList.IsRefreshing = false;
            }
            catch (Exception ex)
            {
                GASConnect.Track_App_Exception(ex.Message, false);
            }
        }

        //Call methodes on start apps
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs each time the page appears, which resets any sort or search result shown
            // before.
            RefreshItems();
        }

        //function who is icon image
        public void change(string type_, string new_icon_name)
        {
            // type_ picks which toolbar button gets the new icon. Any value other than "name" or
            // "hour" is ignored.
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

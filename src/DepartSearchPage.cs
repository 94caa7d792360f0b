/*
 * Lists departing flights from the local database, with a search bar, two toolbar buttons that
 * flip the sort order, and a label showing the last save date. Each sort button keeps its current
 * state in its own Text. A tap loads the list in the order that text names, then calls change to
 * swap the icon and text to the opposite order. Typing filters the list through the database
 * search, and both pull-to-refresh and each reappearance of the page reload the default list.
 */
using System;
using Xamarin.Forms;
using ALSAVEX.Database;
using ALSAVEX.Interfaces;



namespace ALSAVEX
{
    public class DepartSearchPage : ContentPage
    {
        ToDoDatabase database;

        SearchBar searchBar1;
        ListView refreshList;

        Label aeroport;
        Label date_;
        StackLayout stack_Date;

        /// <summary>
        /// The Text of each sort button doubles as its state; the click handlers compare it with
        /// exact strings, so any other text makes a tap do nothing.
        /// </summary>
        ToolbarItem toolbar_sort_name;
        ToolbarItem toolbar_sort_hour;

        public DepartSearchPage()
        {
            Title = AppRessources.DepartsPageTitle;

            NavigationPage.SetBackButtonTitle(this, AppRessources.DepartsPageTitle);

            Icon = Device.OnPlatform<string>("ic_flight_takeoff_white_18pt", "ic_flight_takeoff_white_24dp", "Assets/ic_flight_takeoff_white_18pt.png");

            database = new ToDoDatabase();


            // Starts as Z->A. The first tap shows names sorted Z to A and relabels the button A->Z
            // with the ascending icon; the next tap loads A to Z and switches back.
            toolbar_sort_name = new ToolbarItem("Z->A", (string)Device.OnPlatform<string>("Alphabetical_Sorting_2", "Alphabetical_Sorting_2", "Assets/Alphabetical_Sorting_2.png"), () =>
            {

                GASConnect.Track_App_Page("sort_name");


                if (toolbar_sort_name.Text == "Z->A")
               {
                   refreshList.ItemsSource = database.GetDepartureSortZA();
                   change("name", (string)Device.OnPlatform<string>("Alphabetical_Sorting", "Alphabetical_Sorting", "Assets/Alphabetical_Sorting.png"), "A->Z");
               }
               else if (toolbar_sort_name.Text == "A->Z")
               {
                   refreshList.ItemsSource = database.GetDepartureSortAZ();
                   change("name", (string)Device.OnPlatform<string>("Alphabetical_Sorting_2", "Alphabetical_Sorting_2", "Assets/Alphabetical_Sorting_2.png"), "Z->A");
               }
            }, ToolbarItemOrder.Primary, 1) { IsDestructive = false };

            // Same toggle for departure hours: 2->1 loads the descending hour order and switches
            // to 1->2, and the next tap loads ascending order and switches back.
            toolbar_sort_hour = new ToolbarItem("2->1", (string)Device.OnPlatform<string>("Reversed_Numerical_Sorting", "Reversed_Numerical_Sorting", "Assets/Reversed_Numerical_Sorting.png"), () =>
            {

                GASConnect.Track_App_Page("sort_hour");

                if (toolbar_sort_hour.Text == "2->1")
                {
                    refreshList.ItemsSource = database.GetDepartureSort21();
                    change("hour", (string)Device.OnPlatform<string>("Numerical_Sorting", "Numerical_Sorting", "Assets/Numerical_Sorting.png"), "1->2");
                }
                else if (toolbar_sort_hour.Text == "1->2")
                {
                    refreshList.ItemsSource = database.GetDepartureSort12();
                    change("hour", (string)Device.OnPlatform<string>("Reversed_Numerical_Sorting", "Reversed_Numerical_Sorting", "Assets/Reversed_Numerical_Sorting.png"), "2->1");
                }
            }, ToolbarItemOrder.Primary, 1) { IsDestructive = false };

            ToolbarItems.Add(toolbar_sort_name);
            ToolbarItems.Add(toolbar_sort_hour);



            // Shows the last save date in long date format. It is read once when the page is built
            // and not updated when the page reappears.
            date_ = new Label { Text = "LFW  : " + (database.GetDateSave()).ToString("D"), FontFamily = "avenir-roman", FontSize = 16, FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, TextColor = Color.FromHex("318EE8") };
                     
            stack_Date = new StackLayout { Padding = new Thickness(0, 0), VerticalOptions=LayoutOptions.CenterAndExpand, BackgroundColor = Color.Transparent, HorizontalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Horizontal, Children = {  date_ } };

            searchBar1 = new SearchBar { FontFamily = "avenir-roman", PlaceholderColor = Color.FromHex("318EE8"), Placeholder = AppRessources.SearchDepart, TextColor = Color.FromHex("318EE8") };

            // The three actions are for iOS, Android and Windows Phone, so the search text is
            // centered only on Android.
            Device.OnPlatform(() => { }, () =>
            {
                searchBar1.HorizontalTextAlignment = TextAlignment.Center;
            }, () => { });


            // Runs on every text change, so each keystroke sends a tracking event and re-queries
            // the database.
            searchBar1.TextChanged += (sender, e) =>
            {
                GASConnect.Track_App_Event(GAEventCategory.ClickSearch, "serachdepart");
                Searching(e.NewTextValue);
            };


            refreshList = new ListView();

            refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellDeparture2));

            refreshList.ItemsSource = database.GetDepartureItems();

            refreshList.SeparatorVisibility = SeparatorVisibility.None;

            refreshList.SeparatorColor = Color.FromHex("#ddd");

            refreshList.BackgroundColor = Color.White;

            refreshList.IsPullToRefreshEnabled = true;

            refreshList.HasUnevenRows = true;


            refreshList.Refreshing += (sender, e) => RefreshItems();


            StackLayout stack = new StackLayout();
            stack.Children.Add(searchBar1);
            stack.Children.Add(refreshList);
            stack.Children.Add(stack_Date);

            Content = stack;
            this.BackgroundColor = Color.Transparent;


        }



        /// <summary>
        /// Empty or whitespace-only text restores the full departure list; anything else goes to
        /// SearchDepart. Errors are only logged, with the flag false.
        /// </summary>
        void Searching(string expression)
        {
            try
            {
                refreshList.IsRefreshing = true;

                if (string.IsNullOrWhiteSpace(expression))
                    refreshList.ItemsSource = database.GetDepartureItems();
                else
                    refreshList.ItemsSource = database.SearchDepart(expression);


                refreshList.IsRefreshing = false;
            }
            catch (Exception ex)
            {
                GASConnect.Track_App_Exception(ex.Message, false);
            }
        }


        /// <summary>
        /// Rebinds the list to the default departure query and then clears IsRefreshing so the
        /// pull-to-refresh spinner stops; errors are only logged.
        /// </summary>
        public void RefreshItems()
        {
            try
            {
                refreshList.IsRefreshing = true;

                refreshList.ItemsSource = database.GetDepartureItems();

                refreshList.IsRefreshing = false;
            }
            catch (Exception ex)
            {
                GASConnect.Track_App_Exception(ex.Message, false);
            }
        }

        /// <summary>
        /// Reloading on each appearance replaces any sorted or searched list shown before; the
        /// search text and the sort button labels are left as they were.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            RefreshItems();
        }



        /// <summary>
        /// Applies an icon and label to the sort button chosen by type_, either name or hour; any
        /// other value changes nothing.
        /// </summary>
        public void change(string type_, string new_icon_name, string name)
        {
            if (type_ == "name")
            {
                toolbar_sort_name.Icon = new_icon_name;
                toolbar_sort_name.Text = name;
            }

            if (type_ == "hour")
            {
                toolbar_sort_hour.Icon = new_icon_name;

                toolbar_sort_hour.Text = name;
            }
        }
    }
}

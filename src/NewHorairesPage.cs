/*
 * Shows arrival and departure flight schedules from a local database in one list, with a banner
 * carousel above it and two tappable promo images below it. The constructor builds every view and
 * wires the gestures. The static type_ records which list is shown (1 arrivals, 2 departures), and
 * the search, refresh and selection handlers all branch on it. OnAppearing starts a banner timer,
 * then decides whether to call DownloadFlightSchedule, based on whether the Vols table is empty,
 * on connectivity and on the age of the last save. It then reloads the list and puts today's
 * weather into the banner labels. OnDisappearing bumps timer_ so the banner timer stops on its
 * next tick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.IO;
using System.Net.Http;
using Acr.UserDialogs;
using ALSAVEX.Database;
using ALSAVEX.Interfaces;
using ALSAVEX.Weather;
using System.Globalization;
using Plugin.Settings;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Extensions;

namespace ALSAVEX
{
    public class NewHorairesPage : ContentPage
    {
        CarouselView cv;
        CarouselView cv2;
        Image banner_image, visibilite_image, conseil_image;
        Image icon_search;

        /// <summary>
        /// Static, so it is shared by every instance of this page and keeps its value between
        /// visits. 1 means arrivals and 2 means departures; any other value makes search and
        /// selection do nothing and refresh fall back to arrivals.
        /// </summary>
        public static int type_ = 1;

        Image previous_image, next_image;

        Label aeroport,date, meteo;
        StackLayout stack, stack2, stack3;

        Label arrivee, depart;
        ListView refreshList;
        ToDoDatabase database;
        ActivityIndicator activity_;
        /// <summary>
        /// Generation counter for the banner timer. OnAppearing increments it and captures the new
        /// value, and the timer callback stops once the live value differs from its copy. For
        /// example, the first appearance sets it to 1 and captures 1; leaving the page makes it 2,
        /// so the next tick sees 1 != 2 and returns false.
        /// </summary>
        int timer_;
        /// <summary>
        /// Kept in a field so the connectivity handler can be removed before a new one replaces it,
        /// and so it can remove itself once internet access returns.
        /// </summary>
        EventHandler<ConnectivityChangedEventArgs> connection_;
        public NewHorairesPage()
        {
            database = new ToDoDatabase();
            Title = AppRessources.Flight_schedule;
            Icon = Device.OnPlatform("horaires_new_icon","horaires_new_icon", "Assets/horaires_new_icon.png");
            NavigationPage.SetBackButtonTitle(this, AppRessources.Flight_schedule);

            activity_ = new ActivityIndicator() { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Start, Color = Color.FromHex("318EE8"), BackgroundColor = Color.Transparent };
            activity_.IsVisible = false;

            var searchItem = new ToolbarItem
            {
                Text = "",
                Icon = Device.OnPlatform("search3.png", "search3.png", "Assets/search3.png"),
                Priority = 1,
                Order = ToolbarItemOrder.Primary,
                IsDestructive = false
            };
            // Opens the search page matching the list currently shown. A navigation failure is
            // shown as an error alert and reported with the fatal flag set.
            searchItem.Clicked += async (s, e) =>
            {
                
                try
                {
                    if (type_ == 1) { await Navigation.PushAsync(new ArriveeSearchPage()); }
                    else if (type_ == 2) { await Navigation.PushAsync(new DepartSearchPage()); }

                }
                catch (Exception ex)
                {
                    await DisplayAlert("", AppRessources.Error_processing,AppRessources.ConnectionAlertOkText);
                    GASConnect.Track_App_Exception(ex.Message, true);
                }
                
            };
            this.ToolbarItems.Add(searchItem);

            // A single item, so the carousel shows one page; its iconn is the first banner image
            // name for the current platform.
            List<Iconn> liste = new List<Iconn>
            {
                new Iconn(){ iconn= Device.OnPlatform("launch_2", "launch_2", "Assets/launch_2.png") }
            };

            banner_image = new Image { Aspect = Aspect.AspectFill, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            // The binding sets the banner's initial Source from iconn. After that, the taps and
            // the timer replace Source directly, and the code reads it back as a FileImageSource
            // to decide the next image.
            banner_image.SetBinding(Image.SourceProperty, "iconn");
            
            aeroport = new Label { TextColor = Color.White, Text = "CENTRAL SKYPORT", FontSize = 13, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.CenterAndExpand, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontFamily = "avenir-roman" };
            aeroport.Effects.Add(new ShadowEffect
            {
                Radius = 5,
                Color = Color.Black,
                DistanceX = 5,
                DistanceY = 5
            });
            date = new Label { TextColor = Color.White, FontSize = 14, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.CenterAndExpand, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontFamily = "avenir-roman" };
            date.Effects.Add(new ShadowEffect
            {
                Radius = 5,
                Color = Color.Black,
                DistanceX = 5,
                DistanceY = 5
            });
            meteo = new Label { TextColor = Color.White, FontSize = 13, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.CenterAndExpand, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, FontFamily = "avenir-roman"};
            meteo.Effects.Add(new ShadowEffect
            {
                Radius = 5,
                Color = Color.Black,
                DistanceX = 5,
                DistanceY = 5
            });

            //Previous image gesture
            previous_image = (new Image { HeightRequest = 40, HorizontalOptions = LayoutOptions.StartAndExpand, Source = "prev" });
            var previous_img = new TapGestureRecognizer();
            // Steps the banner backwards through three images: launch_2 goes to launch_4, launch_3
            // to launch_2 and launch_4 to launch_3. Any other file name, such as launch_5 set by
            // the timer, leaves the banner unchanged. The cast throws if Source is not a file
            // image.
            previous_img.Tapped += (sender, e) =>
            {
                var file_name = (FileImageSource)banner_image.Source;

                if (file_name.File == "launch_2") { banner_image.Source = "launch_4"; }
                else if (file_name.File == "launch_3") { banner_image.Source = "launch_2"; }
                else if (file_name.File == "launch_4") { banner_image.Source = "launch_3"; }
            };
            previous_image.GestureRecognizers.Add(previous_img);


            //Next image gesture
            next_image = (new Image { HorizontalOptions = LayoutOptions.EndAndExpand, HeightRequest = 40, Source = "next" }); 
            var next_img = new TapGestureRecognizer();
            // Steps forwards through the same three images: launch_2 goes to launch_3, launch_3 to
            // launch_4 and launch_4 back to launch_2. Other file names are left as they are.
            next_img.Tapped += (sender, e) =>
            {
                var file_name = (FileImageSource)banner_image.Source;

                if (file_name.File == "launch_2") { banner_image.Source = "launch_3"; }
                else if (file_name.File == "launch_3") { banner_image.Source = "launch_4"; }
                else if (file_name.File == "launch_4") { banner_image.Source = "launch_2"; }
            };
            next_image.GestureRecognizers.Add(next_img);

            StackLayout layout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(0, 10, 0, 10),
                Orientation = StackOrientation.Horizontal,
                Children = { { previous_image }, { next_image } }
            };
            // The template places the page's own banner_image, aeroport, date and meteo instances
            // rather than new views. That is why later changes to these fields, such as the
            // weather text set in OnAppearing, show up inside the carousel.
            cv = new CarouselView
            {
                HeightRequest = 140,
                BackgroundColor = Color.FromHex("DDDDDD"),
                ItemTemplate = new DataTemplate(() => {

                    StackLayout stack = new StackLayout()
                    {
                        BackgroundColor = Color.FromHex("#80000000").MultiplyAlpha(0.3),
                        Padding = new Thickness(10, 10, 10, 10),
                        Children = { { aeroport }, { date }, { meteo } }
                    };

                    var itemGrid = new Grid
                    {
                        RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                }
                    };

                    // The banner spans both rows while the label stack sits in the star row, so
                    // the translucent labels are drawn over the lower part of the image.
                    banner_image.SetValue(Grid.RowSpanProperty, 2);
                    itemGrid.Children.Add(banner_image);

                    //add your label here
                    stack.SetValue(Grid.RowProperty, 1);
                    itemGrid.Children.Add(stack);

                    return itemGrid;
                })
            };
            cv.ItemsSource = liste;

            //------------------Arrivee Offres--------------------------

            arrivee = new Label { Text=AppRessources.ArriveePageTitle, FontSize = 15, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, BackgroundColor = Color.Transparent, TextColor=Color.White};

            var icon_arrivee = new Image { Source = Device.OnPlatform("ic_flight_land_18pt", "ic_flight_land_black_24dp", "Assets/ic_flight_land_18pt.png"), HeightRequest = 30 };

            var arrivee_gesture = new TapGestureRecognizer();

            // Switches to arrivals. ItemsSource is cleared before the template changes, so the
            // reload binds every row with the arrival cell type. type_ must be set before any
            // later search or selection so those go to arrival pages.
            arrivee_gesture.Tapped += (gesture, e) =>
            {

                refreshList.ItemsSource = null;
                refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellArrival_New));

                type_ = 1;
                RefreshItemsArrivee();

                // The white label marks the active tab against the blue bar, and the inactive one
                // is drawn dark blue.
                arrivee.TextColor = Color.White;
                depart.TextColor = Color.FromHex("1E4480");

            };

            arrivee.GestureRecognizers.Add(arrivee_gesture);


            depart = new Label { TextColor = Color.FromHex("1E4480"), Text=AppRessources.DepartsPageTitle, FontSize = 15, HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, BackgroundColor = Color.Transparent};
            var icon_depart = new Image { Source = Device.OnPlatform("ic_flight_takeoff_18pt", "ic_flight_takeoff_black_24dp", "Assets/ic_flight_takeoff_18pt.png"), HeightRequest = 30 };


            var depart_gesture = new TapGestureRecognizer();
            // Mirror of the arrival tap: departure cell template, type_ 2, departure items, and
            // the highlight swapped to the departure label.
            depart_gesture.Tapped += (gesture, e) =>
            {
                refreshList.ItemsSource = null;
                refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellDeparture_new));

                type_ = 2;
                RefreshItemsDepart();

                arrivee.TextColor = Color.FromHex("1E4480");
                depart.TextColor = Color.White;
            };

            depart.GestureRecognizers.Add(depart_gesture);
            
            icon_search = new Image { Aspect = Aspect.AspectFill, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand, Source = Device.OnPlatform("search.png", "search.png", "Assets/search.png"), HeightRequest = 20, WidthRequest = 20 };
            var icon_searchTap = new TapGestureRecognizer();
            // Same branching as the toolbar search button: type_ 1 opens arrival search and type_
            // 2 opens departure search.
            icon_searchTap.Tapped += async (s, e) =>
            {
                if (type_ == 1) { await Navigation.PushAsync(new ArriveeSearchPage()); }
                else if (type_ == 2) { await Navigation.PushAsync(new DepartSearchPage()); }

            };


            icon_search.GestureRecognizers.Add(icon_searchTap);

            stack = new StackLayout
            {
                Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("318EE8"),
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 25,
                Children = { arrivee, depart}
            };


            // Starts with arrivals and the arrival cell, which matches type_'s default of 1.
            // HasUnevenRows lets each cell size itself. The list stays hidden until OnAppearing
            // finishes loading.
            refreshList = new ListView
            {
                ItemsSource = database.GetArrivalItems(),
                ItemTemplate = new DataTemplate(typeof(ViewCellArrival_New)),

                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("#ddd"),
                BackgroundColor = Color.White,
                IsPullToRefreshEnabled = true,
                HeightRequest = 200,
                HasUnevenRows = true
            };


            // Pull-to-refresh reloads only from the local database, not the network. type_ 2
            // reloads departures and any other value reloads arrivals.
            refreshList.Refreshing += (object sender, EventArgs e) =>
            {
                if (type_ == 2) { RefreshItemsDepart(); } else { RefreshItemsArrivee(); }
            };

            // SelectedItem is null when a row is deselected, which also happens after the
            // selection is cleared at the end of this handler; the early return stops that second
            // call from navigating. A selection that is not a Vols arrives at the detail page as
            // null because of the as-cast.
            refreshList.ItemSelected += async (sender, e) =>{
                try
                {
                    // Don't do anything if we just de-selected the row.
                    if (e.SelectedItem == null) { return; }

                    // Do something
                    var selectedItem = e.SelectedItem as Vols;

                    if (type_ == 1)
                    {
                        database = new ToDoDatabase();
                        await Navigation.PushAsync(new DetailVolArriveePage(selectedItem));

                    }
                    else if (type_ == 2)
                    {
                        await Navigation.PushAsync(new DetailVolDepartPage(selectedItem));
                    }


                    // Clearing the selection after navigation lets the same flight be tapped again
                    // later.
                    var list = (ListView)sender;
                    list.SelectedItem = null;
                }
                catch (Exception ex)
                {
                    GASConnect.Track_App_Exception(ex.Message, true);
                    UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                }
                
            };
            refreshList.IsVisible = false;


            visibilite_image = new Image { Aspect= Aspect.AspectFit, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Source = Device.OnPlatform("visibilite", "visibilite", "Assets/visibilite.png") };
            var visibilite_imageTap = new TapGestureRecognizer();
            // TryOpenAsync returns whether the link could be opened, and the result is ignored
            // here.
            visibilite_imageTap.Tapped += async (s, e) =>
            {
                await Launcher.TryOpenAsync("https://skyport.example/professionnels/espaces-publicitaires-2/");
            };

            visibilite_image.GestureRecognizers.Add(visibilite_imageTap);

            stack2 = new StackLayout
            {
                Padding = new Thickness(1, 3, 1, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 80,
                WidthRequest = 180,
                Children = { visibilite_image }
            };

            conseil_image = new Image { Aspect = Aspect.AspectFit, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Source = Device.OnPlatform("conseil", "conseil", "Assets/conseil.png") };
            var conseil_imageTap = new TapGestureRecognizer();
            // Shows a loading dialog while the advice text is fetched, and hides it before the
            // popup opens. On failure the alert is shown and the loading dialog is hidden as well,
            // so it does not stay on screen.
            conseil_imageTap.Tapped += async (s, e) =>
            {
                try
                {
                    UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);
                    GetFileOnServer Server = new GetFileOnServer();

                    var conseil = await Server.GetConseil();
                    UserDialogs.Instance.HideLoading();
                    await Navigation.PushPopupAsync(new PopupDetail(AppRessources.conseil, conseil), true);
                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                    UserDialogs.Instance.HideLoading();
                    GASConnect.Track_App_Exception(ex.Message, true);
                }

            };

            conseil_image.GestureRecognizers.Add(conseil_imageTap);

            stack3 = new StackLayout
            {
                Padding = new Thickness(1, 3, 1, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 80,
                WidthRequest = 180,
                Children = { conseil_image }
            };

            // One auto-height row holds both promo stacks side by side, with stack2 in column 0
            // and stack3 in column 1.
            Grid grid = new Grid()
            {
                Padding = new Thickness(7, 0, 7, 0),
                RowSpacing = 0,
                ColumnSpacing = 1,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };

            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            stack2.SetValue(Grid.ColumnProperty, 0);
            stack2.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(stack2);

            stack3.SetValue(Grid.ColumnProperty, 1);
            stack3.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(stack3);

            // Vertical order: carousel, tab bar, spinner, list, promo grid. The spinner and the
            // list are shown alternately while data loads.
            StackLayout layout2 = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 10, 10, 10),
                Children = { { cv }, { stack }, { activity_ }, { refreshList }, { grid } }
            };

            Content = layout2;
        }

        /// <summary>
        /// Loads departures synchronously from the database. Setting IsRefreshing back to false is
        /// what ends the pull-to-refresh animation started by the user; without it the spinner
        /// would stay. Errors are reported with the fatal flag cleared and no alert is shown.
        /// </summary>
        public void RefreshItemsDepart()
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
        /// Same as RefreshItemsDepart, but loads arrival items from the database.
        /// </summary>
        public void RefreshItemsArrivee()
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
        /// Hides the list and shows the spinner, then fetches the city file before the schedules,
        /// an order the comments below say is required. Exceptions are not caught here; they reach
        /// the callers in this page, whose catch blocks show a connection alert. The spinner and
        /// the list are only switched back after both downloads succeed.
        /// </summary>
        public async Task DownloadFlightSchedule()
        {
            GetFileOnServer Server = new GetFileOnServer();
            string url = "https://firebasestorage.googleapis.com/v0/b/YOUR_BUCKET.appspot.com/o/villes.json?alt=media&token=YOUR_TOKEN";

            //1- First of all we must have the _cityName before calling Flight Number
            IsBusy = true;
            activity_.IsVisible = true;
            activity_.IsRunning = true;
            refreshList.IsVisible = false;
            
            database = new ToDoDatabase();

            await Server.GetfileVille(url);
            //We have the cityname now



            //2- We get the list of the city
            await Server.GetHoraires();

            IsBusy = false;

            refreshList.IsVisible = true;
            activity_.IsVisible = false;
            activity_.IsRunning = false;
        }

        /// <summary>
        /// Maps an image name to the form used for the platform: Android and iOS take the bare
        /// name, and any other platform gets a path under Assets. For example, launch_3 stays
        /// launch_3 on Android but becomes Assets/launch_3.png elsewhere, matching the
        /// Device.OnPlatform values set in the constructor.
        /// </summary>
        public string FileName(string name__)
        {
            string iconn="";
            if(Device.RuntimePlatform == "Android"){
                iconn =name__;
            }
            else if (Device.RuntimePlatform == "iOS")
            {
                iconn = name__;
            }else{
                iconn = "Assets/"+name__+".png";
            }
            return iconn;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            GASConnect.Track_App_Page("Horaires des vols");
            base.OnAppearing();

            // Captures this appearance's generation, so a timer left from an earlier visit stops
            // instead of running alongside this one.
            var timer = ++timer_;
            Device.BeginInvokeOnMainThread(
             () => {

                 // Fires every 8 seconds; returning true schedules the next tick and false ends
                 // the timer. The banner cycles launch_2, 3, 4, 5, 6 and back to 2, and a name
                 // outside that set leaves the image unchanged. Every tick resets the scale to 1.
                 Device.StartTimer(TimeSpan.FromSeconds(8.0), () =>
                 {
                     if (timer != timer_) { return false; }
                     var file_name = (FileImageSource)banner_image.Source;

                     if (file_name.File == FileName("launch_2")) { banner_image.Source = FileName("launch_3");
                         banner_image.ScaleTo(1, 1000, Easing.SpringIn);
                         banner_image.Scale = 1;
                     }
                     else if (file_name.File == FileName("launch_3")) { banner_image.Source = FileName("launch_4");
                         banner_image.ScaleTo(1, 1000, Easing.SpringIn);
                         banner_image.Scale = 1;
                     }
                     else if (file_name.File == FileName("launch_4")) { banner_image.Source = FileName("launch_5");
                         banner_image.ScaleTo(1, 1000, Easing.SpringIn);
                         banner_image.Scale = 1;
                     }
                     else if (file_name.File == FileName("launch_5")) { banner_image.Source = FileName("launch_6");
                         banner_image.ScaleTo(1, 1000, Easing.SpringIn);
                         banner_image.Scale = 1;
                     }
                     else if (file_name.File == FileName("launch_6")) { banner_image.Source = FileName("launch_2");
                         banner_image.ScaleTo(1, 1000, Easing.SpringIn);
                         banner_image.Scale = 1;
                     }
                     banner_image.Scale = 1;
                     return true;
                 });


             }
            );
            

            try
            {
                //1- Display activityIndicator, and hide the refresh list_
                IsBusy = true;
                activity_.IsVisible = true;
                activity_.IsRunning = true;
                refreshList.IsVisible = false;

                database = new ToDoDatabase();

                // The row count of the Vols table tells whether any schedule is cached. Zero or
                // less takes the first-download path.
                int rowCount = database.CountItem("Vols");

                //2- We check if table is empty, show loading
                if (rowCount <= 0)
                {
                    // Empty table and no internet: a handler is registered that waits for
                    // connectivity. Removing the previous handler first stops handlers from piling
                    // up when the page appears several times while offline.
                    if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                    {
                        Connectivity.ConnectivityChanged -= connection_;
                        connection_ = async (sender, args) =>
                        {
                            // Ignores connectivity changes that still lack internet. On the first
                            // change that has internet, the handler removes itself, so the
                            // download runs only once per registration.
                            if (Connectivity.NetworkAccess != NetworkAccess.Internet) { return; }
                            Connectivity.ConnectivityChanged -= connection_;
                            //All my code download data
                            try
                            {
                                IsBusy = true;
                                await DownloadFlightSchedule();
                                IsBusy = false;

                                refreshList.ItemsSource = null;
                                refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellArrival_New));

                                type_ = 1;
                                arrivee.TextColor = Color.White;
                                depart.TextColor = Color.FromHex("1E4480");

                                RefreshItemsArrivee();
                            }
                            catch (Exception ex)
                            {
                                UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                                GASConnect.Track_App_Exception(ex.Message, true);
                            }
                            
                            //Code ends here
                        };
                        Connectivity.ConnectivityChanged += connection_;
                        // The alert appears at once; the download only runs later, from the
                        // handler, once internet access is back.
                        UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                    } //No Internet
                    else
                    {
                        //All my code download data
                        IsBusy = true;
                        await DownloadFlightSchedule();
                        IsBusy = false;

                        refreshList.ItemsSource = null;
                        refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellArrival_New));

                        type_ = 1;
                        arrivee.TextColor = Color.White;
                        depart.TextColor = Color.FromHex("1E4480");

                        RefreshItemsArrivee();
                    }
                }//End if database is empty
                else if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    // Cached data and online: the minutes since the last save decide whether to
                    // download again. A save 12 minutes old gives 12 > 10 and triggers a download,
                    // while one exactly 10 minutes old keeps the cache.
                    double timeDiff = (DateTimeOffset.Now - database.GetDateSave()).TotalMinutes;

                    if (timeDiff > 10)
                    {
                        //All my code download data
                        IsBusy = true;
                        await DownloadFlightSchedule();
                        IsBusy = false;

                        refreshList.ItemsSource = null;
                        refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellArrival_New));

                        type_ = 1;
                        arrivee.TextColor = Color.White;
                        depart.TextColor = Color.FromHex("1E4480");
                        RefreshItemsArrivee();
                    }


                } // End if Internet access
                else
                {
                    //No internet access, check if flight schedule was save on  today's day then load it
                    CultureInfo culture = new CultureInfo(CultureInfo.CurrentCulture.ToString());
                    // The weekday of the last save, in the current culture's language, used in the
                    // stale-data warning.
                    var day = culture.DateTimeFormat.GetDayName(database.GetDateSave().DayOfWeek);

                    //We check if last save day is more than today
                    if ((database.GetDateSave().Date) != DateTime.Now.Date)
                    {
                        await DisplayAlert("", AppRessources.data_load + day + AppRessources.data_load2+"\n"+AppRessources.data_load3, AppRessources.ConnectionAlertOkText);

                        refreshList.ItemsSource = null;
                        refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellArrival_New));

                        type_ = 1;
                        arrivee.TextColor = Color.White;
                        depart.TextColor = Color.FromHex("1E4480");
                        RefreshItemsArrivee();
                    }

                }
                //End if
                IsBusy = false;

                //Show listview first
                refreshList.IsVisible = true;
                activity_.IsVisible = false;
                activity_.IsRunning = false;
                if (type_ == 2) { RefreshItemsDepart(); } else { RefreshItemsArrivee(); }

            }catch(Exception ex)
            {
                IsBusy = false;
                refreshList.IsVisible = true;
                activity_.IsVisible = false;
                activity_.IsRunning = false;
                UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                GASConnect.Track_App_Exception(ex.Message, false);
            }


            IsBusy = true;

            try
            {
                GetFileOnServer Server = new GetFileOnServer();
                // Keeps only forecast entries whose dt_txt day-of-month equals today's, and uses
                // the first of them for the date and temperature labels. If nothing matches, the
                // labels keep their previous text; if the call throws, they show dashes instead.
                var li_liste = await Server.GetWeather("Lomé");

                List<ListWeather2> filtered = li_liste.FindAll(a => a.dt_txt.Day == DateTimeOffset.Now.Day);

                if (filtered.Count > 0)
                {
                    ListWeather2[] a = filtered.ToArray();

                    // The "D" format writes the current culture's long date pattern.
                    string jour = a[0].dt_txt.Date.ToString("D");

                    date.Text = jour;
                    meteo.Text = a[0].temp.ToString() + "°C";
                }
            }
            catch (Exception)
            {
                date.Text = "--/--/--";
                meteo.Text = "--°C";
            }

            IsBusy = false;

        }

        /// <summary>
        /// Bumping the generation makes the running banner timer return false on its next tick.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            timer_++;
        }

        /// <summary>
        /// Same branching and error handling as the toolbar search lambda in the constructor.
        /// </summary>
        private async void onSearchBtnClicked()
        {
            try
            {
                if (type_ == 1) { await Navigation.PushAsync(new ArriveeSearchPage()); }
                else if (type_ == 2) { await Navigation.PushAsync(new DepartSearchPage()); }

            }
            catch (Exception ex)
            {
                await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                GASConnect.Track_App_Exception(ex.Message, true);
            }
        }

        /// <summary>
        /// Same backward cycle as the previous-image lambda in the constructor: 2 to 4, 3 to 2 and
        /// 4 to 3, with any other name unchanged.
        /// </summary>
        void previous_img_Tapped(object sender, EventArgs e)
        {
            var file_name = (FileImageSource)banner_image.Source;

            if (file_name.File == "launch_2") { banner_image.Source = "launch_4"; }
            else if (file_name.File == "launch_3") { banner_image.Source = "launch_2"; }
            else if (file_name.File == "launch_4") { banner_image.Source = "launch_3"; }
        }

        /// <summary>
        /// Same forward cycle as the next-image lambda in the constructor: 2 to 3, 3 to 4 and 4 to
        /// 2.
        /// </summary>
        void next_img_Tapped(object sender, EventArgs e)
        {
            var file_name = (FileImageSource)banner_image.Source;

            if (file_name.File == "launch_2") { banner_image.Source = "launch_3"; }
            else if (file_name.File == "launch_3") { banner_image.Source = "launch_4"; }
            else if (file_name.File == "launch_4") { banner_image.Source = "launch_2"; }
        }

        /// <summary>
        /// Builds the same grid as the carousel template, reusing the page's banner image and
        /// labels, with the banner spanning both rows under the label stack.
        /// </summary>
        private object CreateDataTemplate()
        {
            StackLayout stack = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#80000000").MultiplyAlpha(0.3),
                Padding = new Thickness(10, 10, 10, 10),
                Children = { { aeroport }, { date }, { meteo } }
            };

            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                }
            };

            banner_image.SetValue(Grid.RowSpanProperty, 2);
            grid.Children.Add(banner_image);

            //add your label here
            stack.SetValue(Grid.RowProperty, 1);
            grid.Children.Add(stack);

            return grid;
        }

        /// <summary>
        /// Same steps as the arrival tab lambda: clear the items, set the arrival cell, set type_
        /// to 1, reload, and highlight the arrival label.
        /// </summary>
        void arrivee_Tapped(object sender, System.EventArgs e)
        {
            refreshList.ItemsSource = null;
            refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellArrival_New));

            type_ = 1;
            RefreshItemsArrivee();

            arrivee.TextColor = Color.White;
            depart.TextColor = Color.FromHex("1E4480");
        }

        /// <summary>
        /// Same steps as the departure tab lambda, with the departure cell, type_ 2 and the
        /// departure highlight.
        /// </summary>
        void on_Depart_Pressed(object sender, System.EventArgs e)
        {
            refreshList.ItemsSource = null;
            refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellDeparture_new));

            type_ = 2;
            RefreshItemsDepart();

            arrivee.TextColor = Color.FromHex("1E4480");
            depart.TextColor = Color.White;
        }

        /// <summary>
        /// Opens the search page for the current type_, the same as the search icon.
        /// </summary>
        async void depart_gesture_Tapped(object sender, EventArgs e)
        {
            if (type_ == 1) { await Navigation.PushAsync(new ArriveeSearchPage()); }
            else if (type_ == 2) { await Navigation.PushAsync(new DepartSearchPage()); }
        }

        /// <summary>
        /// Reloads arrivals whatever type_ is currently set to.
        /// </summary>
        void RefreshFlightList(object sender, EventArgs e)
        {
            RefreshItemsArrivee();
        }

        /// <summary>
        /// Same logic as the selection lambda in the constructor: early return on deselection, a
        /// detail page chosen by type_, then the selection cleared.
        /// </summary>
        async void refreshList_ItemSelected(object sender, SelectedItemChangedEventArgs e){
            try{
                // Don't do anything if we just de-selected the row.
                if (e.SelectedItem == null) { return; }
                
                // Do something
                var selectedItem = e.SelectedItem as Vols;
                
                if (type_ == 1)
                {
                    database = new ToDoDatabase();
                    await Navigation.PushAsync(new DetailVolArriveePage(selectedItem));
                }
                else if (type_ == 2)
                {
                    await Navigation.PushAsync(new DetailVolDepartPage(selectedItem));
                }
                
                
                var list = (ListView)sender;
                list.SelectedItem = null;
            }catch(Exception ex){
                GASConnect.Track_App_Exception(ex.Message, true);
                UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
            }
            
        }

        /// <summary>
        /// Same flow as the advice image tap in the constructor: loading dialog, fetch, hide,
        /// popup, with the alert and the hide on failure.
        /// </summary>
        async void conseil_image_Tapped(object sender, EventArgs e)
        {
            try
            {
                UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);
                GetFileOnServer Server = new GetFileOnServer();

                var conseil = await Server.GetConseil();
                UserDialogs.Instance.HideLoading();
                await Navigation.PushPopupAsync(new PopupDetail(AppRessources.conseil, conseil), true);
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                UserDialogs.Instance.HideLoading();
                GASConnect.Track_App_Exception(ex.Message, true);
            }
        }

    }
}

/*
 * Builds the app's home menu as six image tiles in a two-column grid inside a scroll view, plus
 * platform-specific toolbar items. Each tile's tap handler either opens a page directly or first
 * makes sure the local database holds the data that page needs, downloading it when a table is
 * empty and falling back to stored data when offline. The timetable path shares the connection_
 * field with TimeTableCellCommand, so that at most one deferred "load when the network returns"
 * handler is attached at a time. LoadHoraires always fills the city table before fetching
 * schedules. OnAppearing can redirect the stack to the news page, either from a message or from a
 * stored setting.
 */
using Acr.UserDialogs;
using ALSAVEX.Database;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using ALSAVEX.Interfaces;
using HtmlAgilityPack;
using System.Globalization;
using ALSAVEX.Helpers;

namespace ALSAVEX.Pages
{
    /// <summary>
    /// Home menu page. All tiles and toolbar items are created in the constructor; the page keeps
    /// no state apart from connection_.
    /// </summary>
    public class TempPage : ContentPage
    {
        /// <summary>
        /// The connectivity handler currently attached to Connectivity.ConnectivityChanged, kept so
        /// it can be detached again. Both the timetable tile handler and TimeTableCellCommand
        /// remove the old value before assigning a new one, so repeated offline taps do not stack
        /// up handlers that would each load schedules and push MainPage.
        /// </summary>
        EventHandler<ConnectivityChangedEventArgs> connection_;

        /// <summary>
        /// Builds the whole page. Toolbar items come first, then six tiles that share the same
        /// structure (image, dark band, label, tap recognizer). They are placed in the grid, and
        /// the grid is wrapped in a StackLayout and a ScrollView.
        /// </summary>
        public TempPage()
        {
            Title = AppRessources.MainPageTitle;
            // Sets the text of the back button shown on pages pushed from here, not the text of
            // this page's own back button.
            NavigationPage.SetBackButtonTitle(this, "Menu");
            #region MenuItem + Toolbar
            // Only iOS and Android get toolbar items; on any other platform the toolbar stays
            // empty.
            if (Device.OS == TargetPlatform.iOS)
            {
                #region IOS ToolbarItems
                // Device.OnPlatform takes its values in iOS, Android, WinPhone order. The contacts
                // icon is the same on both mobile platforms, and WinPhone gets an empty icon name.
                ToolbarItems.Add(new ToolbarItem(AppRessources.Contacts_menu, Device.OnPlatform<string>("user_male_circle_filled", "user_male_circle_filled", ""),
                async () =>
                {
                    GASConnect.Track_App_Page("credits");
                    await this.Navigation.PushAsync(new ContactUSPage());
                }, ToolbarItemOrder.Primary, 1));
                // The share icon differs per platform: ic_share_16pt on iOS and
                // ic_share_white_24dp on Android. The shared text is a fixed string that carries
                // the store link.
                ToolbarItems.Add(new ToolbarItem(AppRessources.Share, Device.OnPlatform<string>("ic_share_16pt", "ic_share_white_24dp", ""),
                async () =>
                {
                    GASConnect.Track_App_Page("shareapp");
                    await Share.RequestAsync(new ShareTextRequest()
                    {
                        Text = "Aéroport de Norval : Suivi des vols de l'aéroport de Norval (Horaire des vols : DESTINATION - PROVENANCE - COMPAGNIES\n\n Android : https://play.google.com/store/apps/details?id=com.alsavex.droid",
                        Title = "Aéroport de Norval"
                    });
                }, ToolbarItemOrder.Primary, 1));
                #endregion
            }
            else if (Device.OS == TargetPlatform.Android)
            {
                #region Android ToolbarItems
                // Android uses the same contacts action as iOS, but only this item is Primary. The
                // share and survey items below are Secondary, so they go to the overflow menu
                // rather than the action bar.
                ToolbarItems.Add(new ToolbarItem(AppRessources.Contacts_menu, Device.OnPlatform<string>("user_male_circle_filled", "user_male_circle_filled", ""),
                async () =>
                {
                    GASConnect.Track_App_Page("credits");
                    await this.Navigation.PushAsync(new ContactUSPage());
                }, ToolbarItemOrder.Primary, 1));
                ToolbarItems.Add(new ToolbarItem(AppRessources.Share, Device.OnPlatform<string>("ic_share_16pt", "ic_share_white_24dp", ""),
               async () =>
               {
                   GASConnect.Track_App_Page("shareapp");
                   await Share.RequestAsync(new ShareTextRequest()
                   {
                       Text = "Aéroport de Norval : Suivi des vols de l'aéroport de Norval (Horaire des vols : DESTINATION - PROVENANCE - COMPAGNIES\n\n Android : https://play.google.com/store/apps/details?id=com.alsavex.droid",
                       Title = "Aéroport de Norval"
                   });
               }, ToolbarItemOrder.Secondary, 1));

                // The survey entry exists only on Android. Launcher.TryOpenAsync hands the form
                // URL to an external app and returns false instead of throwing when nothing can
                // open it; that result is ignored here.
                ToolbarItems.Add(new ToolbarItem(AppRessources.enquete_integre, "",
                async () =>
                {
                    GASConnect.Track_App_Page("enquete");
                    // Page tracking is sent before the launch, so it is recorded even if no app
                    // opens the link.
                    await Launcher.TryOpenAsync(new Uri("https://docs.google.com/forms/d/e/YOUR_FORM_ID/viewform?c=0&w=1"));
                }, ToolbarItemOrder.Secondary, 1));

                #endregion
            }
            #endregion

            #region Main menu grid
            // Tiles go into a two-column, three-row layout; see where the children are added near
            // the end of the constructor.
            Grid grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(3, 4, 3, 4)
            };

            #region rows configuration
            // Only the first row and column are declared: an auto-height row and a star-width
            // column. The other positions used below come from the column and row indexes passed
            // to grid.Children.Add.
            RowDefinition row00 = new RowDefinition
            {
                Height = GridLength.Auto
            };
            ColumnDefinition column0 = new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star)
            };
            grid.RowDefinitions.Add(row00);

            grid.ColumnDefinitions.Add(column0);
            #endregion

            #region other elements on timetable

            //First grid timetable 
            var horaires_band = new BoxView
            {
                Color = Color.Black.MultiplyAlpha(0.7),
            };
            // Each tile label uses the same font, size and colours; only Text differs between
            // tiles.
            Label horaire = new Label
            {
                Text = AppRessources.Flight_schedule,
                FontSize = 15,
                FontFamily = "avenir-roman",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            var imagehoraire = new Image
            {
                Source = "horaires.png",
                Aspect = Aspect.AspectFill,
            };

            // With AbsoluteLayoutFlags.All every value is proportional. The band is full width and
            // 30% of the tile high, and y = 1 pins it to the bottom: in a 250-high tile it is 75
            // units tall and starts at 175.
            AbsoluteLayout.SetLayoutFlags(horaires_band, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(horaires_band, new Rectangle(0, 1, 1, 0.3));
            // The image covers the whole tile, and AspectFill crops it rather than leaving bars.
            AbsoluteLayout.SetLayoutFlags(imagehoraire, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(imagehoraire, new Rectangle(0, .0, 1, 1));
            // Only the label's position is proportional, and its size is measured (AutoSize). A
            // proportional y of .85 places its top at (250 - h) * 0.85; for a 20-high label that
            // is 195.5, inside the band that spans 175 to 250.
            AbsoluteLayout.SetLayoutFlags(horaire, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(horaire, new Rectangle(.1, .85, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            #endregion

            #region first cell


            // Fixed 250-unit tile height. The proportional bounds above are all computed against
            // this.
            var horaires_tile = new AbsoluteLayout { HeightRequest = 250, BackgroundColor = Color.White }
            ;

            #region On timetable click
            // Timetable tap. It checks whether the flights table ("Vols") has rows and whether
            // there is internet, then chooses one of four paths: load and open, wait for the
            // network, refresh and open, or open stored data with an "old data" notice.
            var horaires_tap = new TapGestureRecognizer();
            horaires_tap.Tapped += async (sender, e) =>
            {

                UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
                try
                {
                    // IsBusy is reset near the end of the outer try. The inner catches swallow
                    // load failures, so that reset still runs after a failed download.
                    IsBusy = true;
                    var ToDodatabase = new ToDoDatabase();
                    // A count of zero or less is treated as "no schedules stored yet".
                    var Countvols = ToDodatabase.CountItem("Vols");
                    //if is empty db
                    if (Countvols <= 0)
                    {
                        // Empty table and online: download, then push MainPage. If LoadHoraires
                        // throws, MainPage is not pushed; the user gets the connection alert and
                        // the error is tracked.
                        if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                        {
                            //load data
                            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
                            try
                            {
                                IsBusy = true;
                                // LoadHoraires shows and hides the shared loading dialog itself,
                                // so the indicator is already gone by the time MainPage is pushed.
                                await LoadHoraires();
                                IsBusy = false;
                                await this.Navigation.PushAsync(new MainPage());
                            }
                            catch (Exception ex)
                            {
                                UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                                GASConnect.Track_App_Exception(ex.Message, true);
                            }

                            UserDialogs.Instance.HideLoading();
                        }
                        else
                        {
                            // Empty table and offline: nothing can be shown yet. The previous
                            // deferred handler is detached before a new one is built, so only one
                            // is ever attached.
                            Connectivity.ConnectivityChanged -= connection_;
                            // Deferred handler. It stays attached until a ConnectivityChanged
                            // event reports internet access, then loads schedules and opens
                            // MainPage. Events that report other states are ignored.
                            connection_ = async (sender2, args) =>
                            {
                                if (Connectivity.NetworkAccess != NetworkAccess.Internet) { return; }
                                // Detaching before the await makes the handler fire at most once,
                                // even if more connectivity events arrive while the download is
                                // still running.
                                Connectivity.ConnectivityChanged -= connection_;
                                UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
                                try
                                {
                                    IsBusy = true;
                                    await LoadHoraires();
                                    IsBusy = false;
                                    await this.Navigation.PushAsync(new MainPage());
                                }
                                catch (Exception ex)
                                {
                                    UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                                    GASConnect.Track_App_Exception(ex.Message, true);
                                }
                                UserDialogs.Instance.HideLoading();

                            };
                            // The alert is shown right away; the download starts later, only when
                            // connectivity comes back.
                            Connectivity.ConnectivityChanged += connection_;
                            UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                        }
                    }
                    //if have data in db
                    else
                    {

                        // Stored data and online: schedules are still downloaded again before
                        // MainPage opens, so an online tap always refreshes. A failed refresh
                        // shows the alert and does not open MainPage, even though older data
                        // exists.
                        if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                        {

                            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
                            try
                            {
                                IsBusy = true;
                                await LoadHoraires();
                                IsBusy = false;
                                await this.Navigation.PushAsync(new MainPage());
                            }
                            catch (Exception ex)
                            {
                                UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                                GASConnect.Track_App_Exception(ex.Message, true);
                            }

                            UserDialogs.Instance.HideLoading();
                        }
                        else
                        {
                            // Stored data and offline: MainPage opens with whatever the database
                            // holds. When the save date is not today, an alert first names the
                            // weekday of that save in the current culture; for example, data saved
                            // on a Monday and viewed on a Wednesday gives "Monday" (or "lundi"
                            // under a French culture).
                            var culinfo = new CultureInfo(CultureInfo.CurrentCulture.ToString());
                            var getdayname = culinfo.DateTimeFormat.GetDayName(ToDodatabase.GetDateSave().DayOfWeek);
                            // Only the calendar date is compared. Data saved earlier the same day
                            // shows no alert, while data saved exactly seven days ago still shows
                            // a weekday name that matches today's.
                            if (ToDodatabase.GetDateSave().Date != DateTime.Now.Date)
                            {
                                await this.DisplayAlert("", AppRessources.data_load + getdayname + AppRessources.data_load2 + "\n" + AppRessources.data_load3, AppRessources.ConnectionAlertOkText);
                            }

                            await this.Navigation.PushAsync(new MainPage());
                        }
                    }

                    // Reached on every path that does not throw, including the inner catch paths,
                    // so busy state and loading always end here.
                    IsBusy = false;
                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception ex)
                {
                    // Errors outside the inner try blocks, such as a database failure or a failed
                    // fallback navigation, are tracked with false as the second argument. Unlike
                    // the download failures above, they show no alert.
                    GASConnect.Track_App_Exception(ex.Message, false);
                }

                // HideLoading runs once more after the try/catch, so the dialog is closed on the
                // outer catch path as well.
                UserDialogs.Instance.HideLoading();
            };
            #endregion
            // Children are added image, band, label, so the label is drawn over the band and the
            // band over the image. Later children sit on top.
            horaires_tile.GestureRecognizers.Add(horaires_tap);
            horaires_tile.Children.Add(imagehoraire);
            horaires_tile.Children.Add(horaires_band);
            horaires_tile.Children.Add(horaire);
            #endregion


            // The hotels, restaurants, weather, companies and news tiles below repeat the
            // timetable tile's geometry exactly; only the image, label text and tap action change.
            var hotels_tile = new AbsoluteLayout { HeightRequest = 250, BackgroundColor = Color.White }
            ;

            #region second cell
            var hotels_band = new BoxView
            {
                Color = Color.Black.MultiplyAlpha(0.7),
            };
            Label hotels = new Label
            {
                Text = AppRessources.Hotels,
                FontSize = 15,
                FontFamily = "avenir-roman",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };

            var hotels_image = new Image
            {
                Source = "hotels.png",
                Aspect = Aspect.AspectFill,
            };

            AbsoluteLayout.SetLayoutFlags(hotels_band, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(hotels_band, new Rectangle(0, 1, 1, 0.3));
            AbsoluteLayout.SetLayoutFlags(hotels_image, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(hotels_image, new Rectangle(0, .0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(hotels, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(hotels, new Rectangle(.1, .85, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            #endregion
            #region on hotels click
            var hotels_tap = new TapGestureRecognizer();
            hotels_tap.Tapped += async (sender, e) =>
            {
                
                // Passes the tile's label text, 0, and the bed.png icon name to HotelsPage. The
                // restaurants tile reuses HotelsPage with 1 and bar.png.
                await this.Navigation.PushAsync(new HotelsPage(hotels.Text, 0, "bed.png"));
            };
            #endregion
            hotels_tile.GestureRecognizers.Add(hotels_tap);
            hotels_tile.Children.Add(hotels_image);
            hotels_tile.Children.Add(hotels_band);
            hotels_tile.Children.Add(hotels);

            // Restaurants tile. Here the children are added before the tap recognizer is created;
            // the order of these steps does not change the layout.
            var restaurants_tile = new AbsoluteLayout { HeightRequest = 250, BackgroundColor = Color.White }
            ;

            #region third cell
            var restaurants_band = new BoxView
            {
                Color = Color.Black.MultiplyAlpha(0.7),
            };
            Label restaurants = new Label
            {
                Text = AppRessources.Restaurants,
                FontSize = 15,
                FontFamily = "avenir-roman",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            var restaurants_image = new Image
            {
                Source = "restaurants.png",
                Aspect = Aspect.AspectFill,
            };

            AbsoluteLayout.SetLayoutFlags(restaurants_band, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(restaurants_band, new Rectangle(0, 1, 1, 0.3));
            AbsoluteLayout.SetLayoutFlags(restaurants_image, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(restaurants_image, new Rectangle(0, .0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(restaurants, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(restaurants, new Rectangle(.1, .85, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
           


            restaurants_tile.Children.Add(restaurants_image);
            restaurants_tile.Children.Add(restaurants_band);
            restaurants_tile.Children.Add(restaurants);

            var restaurants_tap = new TapGestureRecognizer();
            restaurants_tap.Tapped += async (sender, e) =>
            {

               
                // Same page type as the hotels tile; only the label text, the 1 and the icon name
                // differ.
                await this.Navigation.PushAsync(new HotelsPage(restaurants.Text, 1, "bar.png"));
            };
            restaurants_tile.GestureRecognizers.Add(restaurants_tap);
            #endregion

            #region fourth cell
            // Weather tile. Its tap handler is not async: it only builds and shows an action
            // sheet, and each sheet option carries its own async download.
            var weather_tile = new AbsoluteLayout { HeightRequest = 250, BackgroundColor = Color.White }
            ;

            var weather_band = new BoxView
            {
                Color = Color.Black.MultiplyAlpha(0.7),
            };
            Label weather = new Label
            {
                Text = AppRessources.Meteo,
                FontSize = 15,
                FontFamily = "avenir-roman",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            var weather_image = new Image
            {
                Source = "weather.png",
                Aspect = Aspect.AspectFill,
            };

            AbsoluteLayout.SetLayoutFlags(weather_band, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(weather_band, new Rectangle(0, 1, 1, 0.3));
            AbsoluteLayout.SetLayoutFlags(weather_image, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(weather_image, new Rectangle(0, .0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(weather, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(weather, new Rectangle(.1, .85, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            weather_tile.Children.Add(weather_image);
            weather_tile.Children.Add(weather_band);
            weather_tile.Children.Add(weather);

            #region On weather click
            var weather_tap = new TapGestureRecognizer();
            weather_tap.Tapped += (sender, e) =>
            {
                // SetUseBottomSheet is true only on Android (iOS, Android, WinPhone order), so
                // Android shows a bottom sheet and iOS a regular action sheet.
                var cfg = new ActionSheetConfig()
                   .SetTitle(AppRessources.Choose_city)
                   .SetUseBottomSheet(Device.OnPlatform<bool>(false, true, false));

                // Each of the six options follows the same steps: show loading, fetch weather for
                // the city name, push WeatherPage with that name, the data and the tile's label
                // text, then hide loading. Only the city string changes between options.
                cfg.Add("Aného", async () =>
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);

                        var getFileOnServer = new GetFileOnServer();
                        // A new GetFileOnServer is created for each selection, so nothing is
                        // cached between picks at this level.
                        var weathers = await getFileOnServer.GetWeather("Aného");


                        await this.Navigation.PushAsync(new WeatherPage("Aného", weathers, weather.Text));

                        UserDialogs.Instance.HideLoading();
                    }
                    catch (Exception ex)
                    {
                        // On any failure the loading dialog is hidden first, and only then is the
                        // error alert awaited, so the alert is not left under the spinner.
                        UserDialogs.Instance.HideLoading();
                        await this.DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                        GASConnect.Track_App_Exception(ex.Message, true);
                    }
                });

                cfg.Add("Atakpamé", async () =>
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);


                        var getFileOnServer = new GetFileOnServer();
                        var weathers = await getFileOnServer.GetWeather("Atakpamé");

                        await this.Navigation.PushAsync(new WeatherPage("Atakpamé", weathers, weather.Text));

                        UserDialogs.Instance.HideLoading();
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                        await this.DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                        GASConnect.Track_App_Exception(ex.Message, true);
                    }
                });

                cfg.Add("Kara", async () =>
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);

                        var getFileOnServer = new GetFileOnServer();
                        var weathers = await getFileOnServer.GetWeather("Kara");

                        await this.Navigation.PushAsync(new WeatherPage("Kara", weathers, weather.Text));

                        UserDialogs.Instance.HideLoading();
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                        await this.DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                        GASConnect.Track_App_Exception(ex.Message, true);
                    }
                });

                cfg.Add("Kpalimé", async () =>
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);

                        var getFileOnServer = new GetFileOnServer();
                        var weathers = await getFileOnServer.GetWeather("Kpalimé");

                        await this.Navigation.PushAsync(new WeatherPage("Kpalimé", weathers, weather.Text));

                        UserDialogs.Instance.HideLoading();
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                        await this.DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                        GASConnect.Track_App_Exception(ex.Message, true);
                    }
                });

                cfg.Add("Lomé", async () =>
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);

                        var getFileOnServer = new GetFileOnServer();
                        var weathers = await getFileOnServer.GetWeather("Lomé");

                        await this.Navigation.PushAsync(new WeatherPage("Lomé", weathers, weather.Text));

                        UserDialogs.Instance.HideLoading();
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                        await this.DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                        GASConnect.Track_App_Exception(ex.Message, true);
                    }
                });

                cfg.Add("Sokodé", async () =>
                {
                    try
                    {
                        UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);

                        var getFileOnServer = new GetFileOnServer();
                        var weathers = await getFileOnServer.GetWeather("Sokodé");

                        await this.Navigation.PushAsync(new WeatherPage("Sokodé", weathers, weather.Text));

                        UserDialogs.Instance.HideLoading();
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                        await this.DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                        GASConnect.Track_App_Exception(ex.Message, true);
                    }
                });

                // The dismiss option is platform-specific: iOS gets a Cancel button, Android gets
                // a destructive button with the same Cancel text, and WinPhone gets neither.
                Device.OnPlatform(() =>
               {
                   cfg.SetCancel(AppRessources.Cancel);
               },
                    () =>
                    {
                        cfg.SetDestructive(AppRessources.Cancel);

                    },
                    () =>
                    {
                        //unused
                    });

                // The sheet is shown without being awaited. The selected option's action runs
                // later, when the user picks a city.
                UserDialogs.Instance.ActionSheet(cfg);
            };
            #endregion
            weather_tile.GestureRecognizers.Add(weather_tap);
            #endregion

            #region fifth cell
            // Companies tile. Its tap ensures the city table and then the companies table are
            // filled before CompagniesPage opens.
            var compagnies_tile = new AbsoluteLayout { HeightRequest = 250, BackgroundColor = Color.White }
            ;

            var compagnies_band = new BoxView
            {
                Color = Color.Black.MultiplyAlpha(0.7),
            };
            Label compagnies = new Label
            {
                Text = AppRessources.Compagnies_aeriennes,
                FontSize = 15,
                FontFamily = "avenir-roman",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            var compagnies_image = new Image
            {
                Source = "company_aerienne.png",
                Aspect = Aspect.AspectFill,
            };
            AbsoluteLayout.SetLayoutFlags(compagnies_band, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(compagnies_band, new Rectangle(0, 1, 1, 0.3));
            AbsoluteLayout.SetLayoutFlags(compagnies_image, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(compagnies_image, new Rectangle(0, .0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(compagnies, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(compagnies, new Rectangle(.1, .85, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
           
            compagnies_tile.Children.Add(compagnies_image);
            compagnies_tile.Children.Add(compagnies_band);
            compagnies_tile.Children.Add(compagnies);


            #region On Companies click
            var compagnies_tap = new TapGestureRecognizer();
            compagnies_tap.Tapped += async (sender, e) =>
            {
                UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
                try
                {
                    var database = new ToDoDatabase();
                    // The city table ("Ville") is filled before the companies check, the same rule
                    // LoadHoraires follows for schedules.
                    var CountVilles = database.CountItem("Ville");
                    if (CountVilles <= 0)
                    {
                        string urlville = "https://firebasestorage.googleapis.com/v0/b/YOUR_PROJECT_ID.appspot.com/o/villes.json?alt=media&token=YOUR_STORAGE_TOKEN";
                        var data = new GetFileOnServer();
                        await data.GetfileVille(urlville);
                    }
                    var CountComp = database.CountItem("Compagnies");
                    // Companies are downloaded only when the table is empty; otherwise the stored
                    // rows are used as-is, with no refresh even when online. Both branches end by
                    // pushing CompagniesPage.
                    if (CountComp > 0)
                    {
                        await this.Navigation.PushAsync(new CompagniesPage());
                    }
                    else
                    {
                        var data = new GetFileOnServer();
                        await data.GetCompagniesAeriennes();
                        await this.Navigation.PushAsync(new CompagniesPage());
                    };
                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception ex)
                {
                    // Any failure, whether the city download, the companies download or
                    // navigation, is tracked, then shows the connection alert and hides the
                    // loading dialog.
                    GASConnect.Track_App_Exception(ex.Message, true);
                    UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                    UserDialogs.Instance.HideLoading();
                }
            };
            compagnies_tile.GestureRecognizers.Add(compagnies_tap);
            #endregion
            #endregion


            #region sixth cell
            // News tile. Its tap opens SecondPage(false) with no data preparation.
            var news_tile = new AbsoluteLayout { HeightRequest = 250, BackgroundColor = Color.White }
           ;

            var news_band = new BoxView
            {
                Color = Color.Black.MultiplyAlpha(0.7),
            };
            Label news = new Label
            {
                Text = AppRessources.News,
                FontSize = 15,
                FontFamily = "avenir-roman",
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            var news_image = new Image
            {
                Source = "news_events.png",
                Aspect = Aspect.AspectFill,
            };
            AbsoluteLayout.SetLayoutFlags(news_band, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(news_band, new Rectangle(0, 1, 1, 0.3));
            AbsoluteLayout.SetLayoutFlags(news_image, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(news_image, new Rectangle(0, .0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(news, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(news, new Rectangle(.1, .85, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
          
            news_tile.Children.Add(news_image);
            news_tile.Children.Add(news_band);
            news_tile.Children.Add(news);

            #region On news click
            var news_tap = new TapGestureRecognizer();
            news_tap.Tapped += async (sender, e) =>
            {
                UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
               
                    // The loading dialog only covers the push itself, since SecondPage is
                    // constructed and pushed without loading data here.
                    await this.Navigation.PushAsync(new SecondPage(false));

                UserDialogs.Instance.HideLoading();

            };
            news_tile.GestureRecognizers.Add(news_tap);
            #endregion
            #endregion

            // Grid positions are (column, row). Row 0 holds timetable and companies, row 1 holds
            // restaurants and hotels, and row 2 holds weather and news.
            grid.Children.Add(horaires_tile, 0, 0);
            grid.Children.Add(compagnies_tile, 1, 0);
            grid.Children.Add(hotels_tile, 1, 1);
            grid.Children.Add(restaurants_tile, 0, 1);
            grid.Children.Add(weather_tile, 0, 2);
            grid.Children.Add(news_tile, 1, 2);
            #endregion

            // Three 250-high rows plus padding can exceed the screen height, so the grid sits in a
            // StackLayout inside a ScrollView.
            var scrolllayout = new ScrollView();
            var mainlayout = new StackLayout()
            {
                BackgroundColor = Color.White,
                Children = { grid }
            };
            scrolllayout.Content = mainlayout;
            Content = scrolllayout;

        }

        /// <summary>
        /// Downloads the flight schedules and stores them through GetFileOnServer, filling the city
        /// table first when it has no rows. Exceptions are not caught here, so callers handle
        /// alerts and tracking.
        /// </summary>
        public async Task LoadHoraires()
        {
            GetFileOnServer getFileOnServer = new GetFileOnServer();
            string urlville = "https://firebasestorage.googleapis.com/v0/b/YOUR_PROJECT_ID.appspot.com/o/villes.json?alt=media&token=YOUR_STORAGE_TOKEN";
            // This replaces the caller's loading text with MessageLoading. UserDialogs keeps a
            // single loading dialog, so the HideLoading below also closes the caller's indicator.
            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);

            ToDoDatabase database = new ToDoDatabase();
            var CountVilles = database.CountItem("Ville");
            // The city file is fetched only when the "Ville" count is zero or less; after that,
            // only schedules are fetched on each call.
            if (CountVilles <= 0)
            {
                await getFileOnServer.GetfileVille(urlville);
            }
            await getFileOnServer.GetHoraires();


            // Not reached if GetHoraires throws; the caller's own HideLoading then closes the
            // dialog.
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Fetches news posts from a category-filtered endpoint through GetActualites, showing
        /// loading around the call. Exceptions propagate to the caller.
        /// </summary>
        public async Task LoadActualites()
        {
            GetFileOnServer getFileOnServer = new GetFileOnServer();
            string get = "https://flightinfo.example/wp-json/wp/v2/posts?categories=38";
            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);

            await getFileOnServer.GetActualites(get);

            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// async void override. Exceptions from the awaits outside the message callback are not
        /// caught here.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Subscribes this page to the "test" message sent with a TempPage sender. On receipt,
            // the stack is popped to its root and SecondPage(false) is pushed; failures are only
            // tracked. Subscribe is called on every appearance.
            MessagingCenter.Subscribe<TempPage>(this, "test", async (sender) =>
            {
                try
                {
                    await Navigation.PopToRootAsync();
                    await Navigation.PushAsync(new SecondPage(false));
                }
                catch (Exception ex)
                {
                    GASConnect.Track_App_Exception(ex.ToString(), true);
                }
            });
            // When the stored setting equals "1", the same reset-and-open-news navigation runs
            // immediately on appearance. The setting is not changed here, so it applies again each
            // time the page appears.
            if (Settings.OneSignalSettings == "1")
            {
                await Navigation.PopToRootAsync();
                await Navigation.PushAsync(new SecondPage(false));
            }
        }

        #region old
        /// <summary>
        /// Tracks the "credits" page and pushes ContactUSPage, the same action as the toolbar
        /// contacts item.
        /// </summary>
        private async void ContactsMenuItemCommand()
        {
            GASConnect.Track_App_Page("credits");
            await this.Navigation.PushAsync(new ContactUSPage());
        }

        private async void ContactsToolbarItemCommand()
        {
            GASConnect.Track_App_Page("credits");
            await this.Navigation.PushAsync(new ContactUSPage());
        }

        /// <summary>
        /// Tracks the "twitter iata" page and pushes TweetsPage(false).
        /// </summary>
        private async void TwitterToolbarItemCommand()
        {
            GASConnect.Track_App_Page("twitter iata");
            await this.Navigation.PushAsync(new TweetsPage(false));
        }

        /// <summary>
        /// Event-handler form of the timetable tile's tap logic, with the same four paths, the same
        /// shared connection_ handler and the same loading and busy handling.
        /// </summary>
        private async void TimeTableCellCommand(object sender, EventArgs e)
        {

            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
            try
            {
                IsBusy = true;
                var ToDodatabase = new ToDoDatabase();
                var Countvols = ToDodatabase.CountItem("Vols");
                //if is empty db
                if (Countvols <= 0)
                {
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        //load data
                        UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
                        try
                        {
                            IsBusy = true;
                            await LoadHoraires();
                            IsBusy = false;
                            await this.Navigation.PushAsync(new MainPage());
                        }
                        catch (Exception ex)
                        {
                            UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                            GASConnect.Track_App_Exception(ex.Message, true);
                        }

                        UserDialogs.Instance.HideLoading();
                    }
                    else
                    {
                        Connectivity.ConnectivityChanged -= connection_;
                        connection_ = async (sender2, args) =>
                        {
                            if (Connectivity.NetworkAccess != NetworkAccess.Internet) { return; }
                            Connectivity.ConnectivityChanged -= connection_;
                            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
                            try
                            {
                                IsBusy = true;
                                await LoadHoraires();
                                IsBusy = false;
                                await this.Navigation.PushAsync(new MainPage());
                            }
                            catch (Exception ex)
                            {
                                UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                                GASConnect.Track_App_Exception(ex.Message, true);
                            }
                            UserDialogs.Instance.HideLoading();

                        };
                        Connectivity.ConnectivityChanged += connection_;
                        UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                    }
                }
                //if have data in db
                else
                {

                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {

                        UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
                        try
                        {
                            IsBusy = true;
                            await LoadHoraires();
                            IsBusy = false;
                            await this.Navigation.PushAsync(new MainPage());
                        }
                        catch (Exception ex)
                        {
                            UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                            GASConnect.Track_App_Exception(ex.Message, true);
                        }

                        UserDialogs.Instance.HideLoading();
                    }
                    else
                    {
                        var culinfo = new CultureInfo(CultureInfo.CurrentCulture.ToString());
                        var getdayname = culinfo.DateTimeFormat.GetDayName(ToDodatabase.GetDateSave().DayOfWeek);
                        if (ToDodatabase.GetDateSave().Date != DateTime.Now.Date)
                        {
                            await this.DisplayAlert("", AppRessources.data_load + getdayname + AppRessources.data_load2 + "\n" + AppRessources.data_load3, AppRessources.ConnectionAlertOkText);
                        }

                        await this.Navigation.PushAsync(new MainPage());
                    }
                }

                IsBusy = false;
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                GASConnect.Track_App_Exception(ex.Message, false);
            }

            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Event-handler form of the companies tile's tap logic: fill the city table if it is
        /// empty, download companies only when that table is empty, then open CompagniesPage.
        /// </summary>
        private async void CompagniesCellCommand(object sender, EventArgs e)
        {
            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);
            try
            {
                var database = new ToDoDatabase();
                var CountVilles = database.CountItem("Ville");
                if (CountVilles <= 0)
                {
                    string urlville = "https://firebasestorage.googleapis.com/v0/b/YOUR_PROJECT_ID.appspot.com/o/villes.json?alt=media&token=YOUR_STORAGE_TOKEN";
                    var data = new GetFileOnServer();
                    await data.GetfileVille(urlville);
                }
                var CountComp = database.CountItem("Compagnies");
                if (CountComp > 0)
                {
                    await this.Navigation.PushAsync(new CompagniesPage());
                }
                else
                {
                    var data = new GetFileOnServer();
                    await data.GetCompagniesAeriennes();
                    await this.Navigation.PushAsync(new CompagniesPage());
                };
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                GASConnect.Track_App_Exception(ex.Message, true);
                UserDialogs.Instance.Alert(AppRessources.ConnectionAlertMessage, AppRessources.ConnectionAlertTitle, AppRessources.ConnectionAlertOkText);
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Event-handler form of the news tile's tap: open SecondPage(false) between showing and
        /// hiding the loading dialog.
        /// </summary>
        private async void NewsCellCommand(object sender, EventArgs e)
        {
            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading2);

            await this.Navigation.PushAsync(new SecondPage(false));

            UserDialogs.Instance.HideLoading();
        }
        #endregion
    }
}

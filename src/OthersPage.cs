/*
 * Builds the app's "others" tab: a white page whose single table lists informational links,
 * service menus, app details and sharing. Every row is an ImageCell created in the constructor,
 * and its Tapped handler opens an external link, pushes another page, or shows an action sheet of
 * further choices. The weather and diplomacy rows first fetch data through GetFileOnServer behind
 * a loading overlay, then pass the results to the page they open. Any failure there hides the
 * overlay, shows a generic alert and reports the exception message through GASConnect. The cells
 * are built and wired before the table that holds them.
 */
using Xamarin.Forms;
using Xamarin.Essentials;
using Acr.UserDialogs;
using ALSAVEX.Interfaces;
using ALSAVEX.Weather;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ALSAVEX.Utils;
using System.Net.Http;
using ALSAVEX.Pages;

namespace ALSAVEX
{
    /// <summary>
    /// Tab page whose whole content is built in the constructor; the constructor and the handlers
    /// it attaches hold all of its behaviour.
    /// </summary>
    public class OthersPage: ContentPage
    {
        /// <summary>
        /// Table holding every cell below in three sections; it is the only child of the page's
        /// StackLayout.
        /// </summary>
        ColoredTableView tableview_others;

        /// <summary>
        /// Row whose displayed text is also the address it opens when tapped.
        /// </summary>
        ImageCell entry_site;

        /// <summary>
        /// Rows of the "Application" section: version display, share and rate.
        /// </summary>
        ImageCell entry_version;
        ImageCell entry_share;
        ImageCell entry_noter;
        /// <summary>
        /// Rows of the "Informations" section, each opening a page, a link or an action sheet.
        /// </summary>
        ImageCell image_weather;
        ImageCell image_nous_joindre;
        ImageCell image_actu;
        ImageCell image_tourisme;
        ImageCell image_service_plus;
        ImageCell image_message;
        ImageCell image_espace_pub;
        ImageCell image_services;
        ImageCell image_tweets;
        ImageCell image_diplomatie;

        public OthersPage()
        {
            // The title and the labels of most rows come from the AppRessources resources, so they
            // follow the app's localisation.
            this.Title = AppRessources.others;

            // The three OnPlatform arguments are for iOS, Android and Windows Phone in that order;
            // only the Windows value carries the Assets folder path.
            this.Icon = Device.OnPlatform("other_new_icon", "other_new_icon", "Assets/other_new_icon.png");


            this.entry_site = new ImageCell
            {

                Text = "http://www.horizon-terminal.example",
                TextColor = Color.FromHex("2F2F2F"),
                Height = 20
            };
            // The tapped cell's Text is parsed as the target address, so the text set above must
            // stay an absolute URI or the Uri constructor throws.
            this.entry_site.Tapped += (sender, e) => {
                var cell = (ImageCell)sender;
                Device.OpenUri(new Uri(cell.Text));
            };

            // The version string comes from a platform implementation of IScreen resolved through
            // DependencyService, so each platform project must register one before this page is
            // built.
            this.entry_version = new ImageCell
            {
                Text = "Version : " + DependencyService.Get<IScreen>().Version,
                TextColor = Color.FromHex("2F2F2F")
            };

            this.entry_share = new ImageCell
            {
                Text = AppRessources.Share,
                TextColor = Color.FromHex("2F2F2F")
            };

            // Opens the system share sheet with a fixed message listing the store links for each
            // platform; Title is the heading of that sheet.
            this.entry_share.Tapped += async (sender, e) => {

                await Share.RequestAsync(new ShareTextRequest
                {
                    Text = "ALSAVEX - Terminal Horizon : Suivi des vols du Terminal Horizon (Horaire des vols : DESTINATION - PROVENANCE - COMPAGNIES" +
                    "\n\n Android : https://play.google.com/store/apps/details?id=com.alsavex.droid" +
                    "\n\n iOS : https://itunes.apple.com/us/app/alsavex-terminal-horizon/idAPP_STORE_ID?mt=8" +
                    "\n\n Windows Phone (UWP) : https://www.microsoft.com/store/apps/STORE_PRODUCT_ID",
                    Title = "ALSAVEX - Terminal Horizon"
                });
            };


            this.entry_noter = new ImageCell
            {
                Text = AppRessources.noter_app,
                TextColor = Color.FromHex("2F2F2F")
            };

            // Chooses the store page by the runtime platform name: "iOS" and "Android" get their
            // own links, and every other platform falls through to the Windows store URI scheme.
            this.entry_noter.Tapped += async (sender, e) =>
            {
                if (Device.RuntimePlatform == "iOS")
                {
                    // TryOpenAsync returns whether the link could be opened; the result is
                    // ignored, so a missing handler just does nothing.
                    await Launcher.TryOpenAsync("https://itunes.apple.com/us/app/alsavex-terminal-horizon/idAPP_STORE_ID?mt=8");
                }
                else if (Device.RuntimePlatform == "Android")
                {
                    await Launcher.TryOpenAsync("https://play.google.com/store/apps/details?id=com.alsavex.droid");
                }
                else
                {
                    await Launcher.TryOpenAsync("ms-windows-store://pdp/?productid=STORE_PRODUCT_ID");
                }
            };

            this.image_weather = new ImageCell
            {

                Text = AppRessources.Meteo,
                ImageSource = Device.OnPlatform("meteo_new", "meteo_new", "Assets/meteo_new.png"),
                Height = 2,
                TextColor = Color.FromHex("2F2F2F")
            };

            // Shows an action sheet of cities; choosing one loads that city's weather and opens a
            // WeatherPage for it.
            this.image_weather.Tapped += (sender, e) => {
                var cell = (ImageCell)sender;

                // The six city entries share one pattern: show the loading overlay, fetch, push
                // the page, then hide the overlay. The same city string is used both for the
                // request and for the page's title.
                var cfg = new ActionSheetConfig()
    .SetTitle(AppRessources.Choose_city)
    .SetUseBottomSheet(Device.OnPlatform(false, true, false))
    .Add("Aného", async () =>
    {
        try
        {
            // The overlay stays up while both the download and the navigation run; it is hidden
            // only after the new page has been pushed.
            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);
            var getFile = new GetFileOnServer();
            var listWeather = await getFile.GetWeather("Aného");
            await Navigation.PushAsync(new WeatherPage("Aného", listWeather, AppRessources.Meteo));
            UserDialogs.Instance.HideLoading();
        }
        catch (Exception ex)
        {
            // The overlay is hidden before the alert so that it does not cover the alert. The
            // exception message is then sent to GASConnect with the second argument true.
            UserDialogs.Instance.HideLoading();
            await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
            GASConnect.Track_App_Exception(ex.Message, true);
        }
    })
    .Add("Atakpamé", async () =>
    {
        try
        {
            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);
            var getFile = new GetFileOnServer();
            var listWeather = await getFile.GetWeather("Atakpamé");
            await Navigation.PushAsync(new WeatherPage("Atakpamé", listWeather, AppRessources.Meteo));
            UserDialogs.Instance.HideLoading();
        }
        catch (Exception ex)
        {
            UserDialogs.Instance.HideLoading();
            await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
            GASConnect.Track_App_Exception(ex.Message, true);
        }
    })
    .Add("Kara", async () =>
    {
        try
        {
            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);
            var getFile = new GetFileOnServer();
            var listWeather = await getFile.GetWeather("Kara");
            await Navigation.PushAsync(new WeatherPage("Kara", listWeather, AppRessources.Meteo));
            UserDialogs.Instance.HideLoading();
        }
        catch (Exception ex)
        {
            UserDialogs.Instance.HideLoading();
            await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
            GASConnect.Track_App_Exception(ex.Message, true);
        }
    })
    .Add("Kpalimé", async () =>
    {
        try
        {
            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);
            var getFile = new GetFileOnServer();
            var listWeather = await getFile.GetWeather("Kpalimé");
            await Navigation.PushAsync(new WeatherPage("Kpalimé", listWeather, AppRessources.Meteo));
            UserDialogs.Instance.HideLoading();
        }
        catch (Exception ex)
        {
            UserDialogs.Instance.HideLoading();
            await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
            GASConnect.Track_App_Exception(ex.Message, true);
        }
    })
    .Add("Lomé", async () =>
    {
        try
        {
            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);
            var getFile = new GetFileOnServer();
            var listWeather = await getFile.GetWeather("Lomé");
            await Navigation.PushAsync(new WeatherPage("Lomé", listWeather, AppRessources.Meteo));
            UserDialogs.Instance.HideLoading();
        }
        catch (Exception ex)
        {
            UserDialogs.Instance.HideLoading();
            await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
            GASConnect.Track_App_Exception(ex.Message, true);
        }
    })
    .Add("Sokodé", async () =>
    {
        try
        {
            UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);
            var getFile = new GetFileOnServer();
            var listWeather = await getFile.GetWeather("Sokodé");
            await Navigation.PushAsync(new WeatherPage("Sokodé", listWeather, AppRessources.Meteo));
            UserDialogs.Instance.HideLoading();
        }
        catch (Exception ex)
        {
            UserDialogs.Instance.HideLoading();
            await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
            GASConnect.Track_App_Exception(ex.Message, true);
        }
    });
// The iOS sheet gets a plain cancel button, while Android and Windows get a destructive-style
// button with the same label. This must run before ActionSheet is shown, because it changes cfg.
Device.OnPlatform(() => cfg.SetCancel(AppRessources.Cancel), () => cfg.SetDestructive(AppRessources.Cancel), () => cfg.SetDestructive(AppRessources.Cancel));
UserDialogs.Instance.ActionSheet(cfg);
            };



            this.image_service_plus = new ImageCell
            {

                Text = AppRessources.service_plus,
                ImageSource = Device.OnPlatform("services_plus.png", "services_plus.png", "Assets/services_plus.png"),
                Height = 2,
                TextColor = Color.FromHex("2F2F2F")
            };

            // Two-level menu: the first sheet lists service groups, and two of them open a second
            // sheet whose entries come from splitting the group's resource label.
            this.image_service_plus.Tapped += (sender, e) =>
            {
                var cell = (ImageCell)sender;

                var cfg = new ActionSheetConfig()
                    .SetTitle(AppRessources.service_plus)
                    .SetUseBottomSheet(false)
                    .Add(AppRessources.restaurants_boutiques, async () =>
                    {
                        try
                        {
                            // The label is split on '/' to name the sub-entries; for example a
                            // label of the form "X/Y" gives items[0] = "X" and items[1] = "Y". A
                            // label without a '/' makes items[1] throw, and the catch below turns
                            // that into the generic alert.
                            var items = AppRessources.restaurants_boutiques.Split('/');
                            var cfg2 = new ActionSheetConfig()
                                .SetTitle(AppRessources.restaurants_boutiques)
                                .SetUseBottomSheet(false)
                                .Add(items[0], async () =>
                                {
                                    await Launcher.TryOpenAsync("https://terminal-horizon.example/professionnels/bars-et-restaurants/");
                                })
                                .Add(items[1], async () =>
                                {
                                    await Launcher.TryOpenAsync("https://terminal-horizon.example/professionnels/boutiques/");
                                });
                            // Cancel button style per platform, as for the weather sheet.
                            Device.OnPlatform(() => cfg2.SetCancel(AppRessources.Cancel), () => cfg2.SetDestructive(AppRessources.Cancel), () => cfg2.SetDestructive(AppRessources.Cancel));
                            UserDialogs.Instance.ActionSheet(cfg2);

                        }
                        catch (Exception ex)
                        {
                            // No overlay is shown on this path, so hiding it only guards against
                            // one left over from elsewhere.
                            UserDialogs.Instance.HideLoading();
                            await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                            GASConnect.Track_App_Exception(ex.Message, true);
                        }
                    })
                    .Add(AppRessources.espace_pub, async () =>
                    {
                        try
                        {
                            // Opens in the external browser; only an exception thrown here reaches
                            // the catch, not a false return.
                            await Launcher.TryOpenAsync("https://terminal-horizon.example/professionnels/espaces-publicitaires-2/");
                        }
                        catch (Exception ex)
                        {
                            UserDialogs.Instance.HideLoading();
                            await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                            GASConnect.Track_App_Exception(ex.Message, true);
                        }
                    })
                    .Add(AppRessources.salon_vip, async () =>
                    {
                        try
                        {
                            await Launcher.TryOpenAsync("https://terminal-horizon.example/professionnels/salons-vip/");
                        }
                        catch (Exception ex)
                        {
                            UserDialogs.Instance.HideLoading();
                            await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                            GASConnect.Track_App_Exception(ex.Message, true);
                        }
                    })
                    .Add(AppRessources.parking_taxi, async () =>
                    {
                        try
                        {
                            // Needs three '/'-separated parts, one for each link below; with fewer
                            // parts the indexing throws and the alert is shown.
                            var items = AppRessources.parking_taxi.Split('/');
                            var cfg2 = new ActionSheetConfig()
                                .SetTitle(AppRessources.parking_taxi)
                                .SetUseBottomSheet(false)
                                .Add(items[0], async () =>
                                {
                                    await Launcher.TryOpenAsync("https://terminal-horizon.example/professionnels/parking-auto/");
                                })
                                .Add(items[1], async () =>
                                {
                                    await Launcher.TryOpenAsync("https://terminal-horizon.example/professionnels/taxi-de-laeroport/");
                                })
                            .Add(items[2], async () =>
                            {
                                await Launcher.TryOpenAsync("https://terminal-horizon.example/professionnels/chariots/");
                            });
                            Device.OnPlatform(() => cfg2.SetCancel(AppRessources.Cancel), () => cfg2.SetDestructive(AppRessources.Cancel), () => cfg2.SetDestructive(AppRessources.Cancel));
                            UserDialogs.Instance.ActionSheet(cfg2);
                        }
                        catch (Exception ex)
                        {
                            UserDialogs.Instance.HideLoading();
                            await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                            GASConnect.Track_App_Exception(ex.Message, true);
                        }
                    });
                // Applied to the outer sheet only; each inner sheet sets its own cancel button
                // just before it is shown.
                Device.OnPlatform(() => cfg.SetCancel(AppRessources.Cancel), () => cfg.SetDestructive(AppRessources.Cancel), () => cfg.SetDestructive(AppRessources.Cancel));
                UserDialogs.Instance.ActionSheet(cfg);
            };


            this.image_nous_joindre = new ImageCell
            {
                Text = AppRessources.Contacts_menu,
                ImageSource = Device.OnPlatform("contact_new", "contact_new", "Assets/contact_new.png"),
                Height = 2,
                TextColor = Color.FromHex("2F2F2F")
            };

            // Pushes the contact page onto this tab's navigation stack, so the page must be hosted
            // in a NavigationPage for Navigation.PushAsync to work.
            this.image_nous_joindre.Tapped += async (sender, e) => {
                await Navigation.PushAsync(new ContactUSPage());
            };

            this.image_actu = new ImageCell
            {
                Text = AppRessources.News,
                ImageSource = Device.OnPlatform("news_new", "news_new", "Assets/news_new.png"),
                Height = 20,
                TextColor = Color.FromHex("2F2F2F")
            };

            this.image_actu.Tapped += 
                
                async (sender, e) =>
                {
                    // Marks the page busy while the news page is built and pushed. It is cleared
                    // after the await, whether or not the push has finished drawing.
                    base.IsBusy = true;
                    // The false argument passed to SecondPage is also passed by the tweets row to
                    // TweetsPage.
                    await Navigation.PushAsync(new SecondPage(false));
                    base.IsBusy = false;
                };

            this.image_tourisme = new ImageCell
            {
                Text = AppRessources.tourisme,
                ImageSource = Device.OnPlatform("tourisme", "tourisme", "Assets/tourisme.png"),
                Height = 2,
                TextColor = Color.FromHex("2F2F2F")
            };

            // Opens the tourism page outside the app; there is no try/catch, so an exception here
            // is not reported.
            this.image_tourisme.Tapped += async (sender, e) => {
                await Launcher.TryOpenAsync("https://terminal-horizon.example/tourisme/");
            };

            this.image_message = new ImageCell
            {
                Text = AppRessources.leave_message,
                ImageSource = Device.OnPlatform("message", "message", "Assets/message.png"),
                Height = 2,
                TextColor = Color.FromHex("2F2F2F")
            };

            this.image_message.Tapped += async (sender, e) => {
                await Navigation.PushAsync(new LeaveMessagePage());
            };

            this.image_espace_pub = new ImageCell
            {
                Text = AppRessources.espace_pub,
                ImageSource = Device.OnPlatform("espace_pub", "espace_pub", "Assets/espace_pub.png"),
                Height = 2,
                TextColor = Color.FromHex("2F2F2F")
            };

            this.image_espace_pub.Tapped += async (sender, e) => {
                await Navigation.PushAsync(new EspacePubPage());
            };

            this.image_services = new ImageCell
            {
                Text = AppRessources.Passenger_services,
                ImageSource = Device.OnPlatform("services_plus.png", "services_plus.png", "Assets/services_plus.png"),
                Height = 2,
                TextColor = Color.FromHex("2F2F2F")
            };

            // The empty first argument and false are passed as they stand to
            // DetailPageServicePlus, with the localised title.
            this.image_services.Tapped += async (sender, e) => {
                await Navigation.PushAsync(new DetailPageServicePlus("", false, AppRessources.Passenger_services));
            };

            this.image_tweets = new ImageCell
            {
                Text = "IATA Twitter",
                ImageSource = Device.OnPlatform("iata.png", "iata.png", "Assets/iata.png"),
                Height = 2,
                TextColor = Color.FromHex("2F2F2F")
            };

            this.image_tweets.Tapped += async (sender, e) => {
                await Navigation.PushAsync(new TweetsPage(false));
            };

            this.image_diplomatie = new ImageCell
            {
                Text = AppRessources.Diplomatie,
                ImageSource = Device.OnPlatform("Embassy.png", "Embassy.png", "Assets/Embassy.png"),
                Height = 2,
                TextColor = Color.FromHex("2F2F2F")
            };

            // Runs the two place searches one after the other (embassies, then local government
            // offices) under one loading overlay. If either fails, no page opens and the generic
            // alert is shown.
            this.image_diplomatie.Tapped += async (sender, e) => {
                try
                {
                    UserDialogs.Instance.ShowLoading(AppRessources.MessageLoading);
                    var embassies = await SearchAroundAirport("embassy");
                    var ministeres = await SearchAroundAirport("local_government_office");
                    // Passes each list together with its next_page_token, so that DiplomatiePage
                    // can request further pages of each search; the two icon names label the two
                    // lists.
                    await Navigation.PushAsync(new DiplomatiePage("Embassy.png", "Department.png", embassies.results, ministeres.results, embassies.next_page_token, ministeres.next_page_token));
                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
                    GASConnect.Track_App_Exception(ex.Message, true);
                }
            };

            // Section order and the order of cells inside each section set what the user sees. A
            // cell built above but left out of this list never appears, even though its handler is
            // attached.
            this.tableview_others = new ColoredTableView
            {
                Intent = TableIntent.Settings,
                Root = new TableRoot {
                    new TableSection("Informations") {
                        // The "Informations" section header is a fixed string, while the website
                        // section uses the localised web_site label.
                        image_weather,
                        image_nous_joindre,
                        image_actu,
                        image_service_plus,
                        image_tourisme,
                        image_message,
                        image_espace_pub,
                        image_services,
                        image_tweets,
                        image_diplomatie
                    },

                    new TableSection(AppRessources.web_site) {
                        this.entry_site
                    },

                    new TableSection("Application") {
                        this.entry_version,
                        this.entry_share, 
                        this.entry_noter
                    }
                }
            };

            BackgroundColor = Color.White;
            // The table is wrapped in a StackLayout, which then becomes the page content.
            StackLayout stackViews = new StackLayout();
            stackViews.Children.Add(tableview_others);
            Content = stackViews;
        }

        /// <summary>
        /// Places of the type around the airport, with their distance and driving time from it.
        /// </summary>
        private async Task<TextSearchClass.TextSearch> SearchAroundAirport(string type)
        {
            // The search is centred on the airport coordinates held as static fields of
            // GetFileOnServer, wrapped in a one-element location list as TextSearchRequest
            // expects.
            var getFile = new GetFileOnServer();
            var airport = new List<PlaceIdClass.Location> { new PlaceIdClass.Location { lat = GetFileOnServer.airport_lat, lng = GetFileOnServer.airport_lng } };
            var search = await getFile.TextSearchRequest(airport, type);
            // Each result's distance and duration are filled in on the returned object itself,
            // with one GetDistance call per place, run one after another. An empty result list
            // skips the loop and returns the search unchanged.
            foreach (var place in search.results)
            {
                // Every entry returned for a place is assigned in turn, so when GetDistance yields
                // more than one, the values of the last entry are the ones kept.
                foreach (var distance in await getFile.GetDistance(place.geometry.location.lat, place.geometry.location.lng))
                {
                    place.distance = distance.distance;
                    place.duration = distance.duration;
                }
            }
            // Exceptions from either request are not caught here; they reach the catch in the
            // diplomacy tap handler.
            return search;
        }

        protected override void OnAppearing()
        {
            // Adds nothing to the base behaviour; all content is already built in the constructor.
            base.OnAppearing();
        }
    }
}

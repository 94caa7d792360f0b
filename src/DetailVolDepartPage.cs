using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ALSAVEX.Database;
using ALSAVEX.Interfaces;
using ALSAVEX.Weather;
using Xamarin.Forms;

namespace ALSAVEX
{
    /// <summary>
    /// A page shown for one flight; it keeps only the controls that `LoadMeteo` changes later as
    /// fields, and the rest are local to the constructor.
    /// </summary>
    public class DetailVolDepartPage : ContentPage
    {
        private Label date_mise_à_jour,date_vol,ville_1,code_ville_1,ville_2,code_ville_2;
        private Image vol;
        private Label slug;
        /// <summary>
        /// Opened in the constructor and used there only, for the save date and the city-name
        /// lookup.
        /// </summary>
        private ToDoDatabase database;
        private Label hour_;
        private Label company_;
        private Image image_company;
        private Label temperature;
        private Label meteo_today, meteo_text;
        private Image meteo_image;
        private Label temp_min_max;
        private Image image_temp;
        /// <summary>
        /// Spinner shown only while `LoadMeteo` is running; it starts hidden.
        /// </summary>
        private ActivityIndicator activity_;

        /// <summary>
        /// `vols_` supplies every flight-specific value; the origin is always the fixed pair Lomé /
        /// LFW, and only the destination comes from the record.
        /// </summary>
        public DetailVolDepartPage(Vols vols_)
        {

            this.Title = AppRessources.detail_vol;

            database = new ToDoDatabase();

            // The three standard .NET formats of the same saved date follow the current culture:
            // "D" is the long date, "d" the short date and "T" the long time.
            string day = database.GetDateSave().ToString("D");
            string day1 = database.GetDateSave().ToString("d");
            string daynow = database.GetDateSave().ToString("T");

            activity_ = new ActivityIndicator()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Color = Color.White,
                BackgroundColor = Color.Transparent,

            };

            // Kept hidden until `LoadMeteo` starts, so the page shows no spinner before the first
            // fetch.
            activity_.IsVisible = false;


            // Joins four parts with single spaces: the `update_on` text, the long date, the
            // `update_at` text and the long time of the last save.
            date_mise_à_jour = new Label()
            {
                TextColor = Color.Gray,
                Text = $"{AppRessources.update_on}" + " " + $"{day}" + " " + $"{AppRessources.update_at}" + " " + $"{daynow}",
                FontSize = 9,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontAttributes = FontAttributes.Bold,
                FontFamily = "avenir-roman",

            };
            // The short date here is the database save date, not a date read from the flight
            // record; only the day name comes from `vols_`.
            date_vol = new Label()
            {
                TextColor = Color.White,
                Text = $"{vols_.af_flight_day}" + " " + $"{day1}",
                
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = "avenir-roman",
            };
            slug = new Label()
            {
                TextColor = Color.Yellow,
                Text = $"{AppRessources.Vols_menu}" + " " + $"{vols_.slug}",
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                FontFamily = "avenir-roman",
            };
            hour_ = new Label()
            {
                TextColor = Color.Yellow,
                Text = $"{vols_.af_flight_date_departure}",
                
                FontSize = 20,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = "avenir-roman",
            };
            company_ = new Label()
            {
                TextColor = Color.White,
                Text = $"{vols_.af_company}",
                
                FontSize = 15,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.WordWrap,
                FontFamily = "avenir-roman",
            };

            // `Device.OnPlatform` takes its values in the order iOS, Android, Windows, so only
            // Windows gets the "Assets/" folder prefix on the logo file name.
            image_company = new Image()
            {
                Source = Device.OnPlatform(vols_.logo_company, vols_.logo_company, "Assets/" + vols_.logo_company),
                HeightRequest = 30,
            };
            ville_1 = new Label()
            {
                TextColor = Color.White,
                
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = "avenir-roman",
            };
            // Only the first space-separated word of the destination name is used for the lookup,
            // so "Paris Charles de Gaulle" looks up "Paris"; a name with no space is passed whole.
            var splitting = vols_.af_destination_name.Split(' ');
            // The displayed city is whatever `GetVilleName` returns for that word, not the raw
            // destination name.
            ville_1.Text = database.GetVilleName($"{splitting[0]}");
            code_ville_1 = new Label()
            {
                TextColor = Color.White,
                Text = $"{vols_.af_destination}",
                FontSize = 25,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                FontFamily = "avenir-roman",
            };
            // The origin city and its code are fixed text, not taken from the flight record.
            ville_2 = new Label()
            {
                TextColor = Color.White,
                Text = "Lomé",
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = "avenir-roman",
            };
            code_ville_2 = new Label()
            {
                TextColor = Color.White,
                Text = "LFW",
                FontSize = 25,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                FontFamily = "avenir-roman",
            };

            // The takeoff icon goes in the middle column of `grid`, between the origin and the
            // destination.
            vol = new Image()
            {
                Source = Device.OnPlatform("ic_flight_takeoff_18pt", "ic_flight_takeoff_black_24dp", "Assets/ic_flight_takeoff_18pt.png"),
                HeightRequest = 30,
            };

            // A one-unit-wide white bar, used as a vertical divider between the company logo and
            // the company name.
            BoxView div_company = new BoxView()
            {
                Color = Color.White,
                WidthRequest = 1,
            };

            // The heading names the same fixed city that `LoadMeteo` asks the weather service
            // about.
            meteo_text = new Label()
            {
                FontSize = 15,
                TextColor = Color.Gray,
                Text = AppRessources.Meteo + " " + "Lomé",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                FontFamily = "avenir-roman",
                FontAttributes = FontAttributes.Bold,
            };

            // `temp_min_max` and `temperature` stay empty until `LoadMeteo` fills them or writes
            // the "--" placeholders.
            temp_min_max = new Label()
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = "avenir-roman",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,

            };
            temperature = new Label()
            {
                FontSize = 20,
                
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = "avenir-roman",
                FontAttributes = FontAttributes.Bold,
            };

            StackLayout stackLayout = new StackLayout()
            {
                Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                Children = {temperature,temp_min_max},
            };
            meteo_today = new Label()
            {
                FontSize = 20,
                TextColor = Color.Yellow,
                
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = "avenir-roman",
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };
            meteo_image = new Image()
            {
                HeightRequest = 30,
                WidthRequest = 30,
                
                HorizontalOptions = LayoutOptions.Center,
            };
            // Fallback picture, shown only when no forecast entry matches today or the fetch
            // fails.
            image_temp = new Image()
            {
                Source = "Assets/light_rain.png",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            image_temp.IsVisible = false;

            BoxView div_meteo = new BoxView()
            {
                Color = Color.White,
                WidthRequest = 1,
            };

            StackLayout meteo_label = new StackLayout()
            {
                Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                Children = { meteo_today,meteo_image,image_temp},
            };
            // Star widths 70/3/70 share the space by ratio: on 286 units the columns get 140, 6
            // and 140, giving a thin divider column between two equal halves.
            Grid stack_meteo = new Grid()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 10, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width= new GridLength(70, GridUnitType.Star)},
                    new ColumnDefinition { Width= new GridLength(3,GridUnitType.Star)},
                    new ColumnDefinition { Width= new GridLength(70, GridUnitType.Star)},
                },
                Children = { { meteo_label, 0, 0} , { div_meteo ,1, 0},{ stackLayout ,2, 0} },
            };

            // Holds the spinner above the weather grid, so the spinner shows inside the weather
            // box.
            StackLayout layout = new StackLayout()
            {
                Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.FromHex("318EE8"),
                Orientation = StackOrientation.Vertical,
                Children = { activity_,stack_meteo },

            };

            StackLayout layout_date_vol = new StackLayout()
            {
                Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                Children ={ date_vol, slug },
            };

            StackLayout layout_ville_1 = new StackLayout()
            {
                Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                Children = { ville_1, code_ville_1 },
            };

            StackLayout layout_ville_2 = new StackLayout()
            {
                Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                Children = { ville_2, code_ville_2 },
            };

            // Columns run 70/10/70, so on 300 units they get 140, 20 and 140. Lomé goes in column
            // 0 and the destination in column 2, so the plane icon points from origin to
            // destination.
            Grid grid = new Grid()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(10, 10, 10, 10),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width= new GridLength(70, GridUnitType.Star)},
                    new ColumnDefinition { Width= new GridLength(10,GridUnitType.Star)},
                    new ColumnDefinition { Width= new GridLength(70, GridUnitType.Star)},
                },
                Children = { { layout_ville_1, 2, 0} , { vol, 1, 0} , { layout_ville_2 ,0, 0} },
            };

            StackLayout layoutInfosVol = new StackLayout()
            {
                Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.FromHex("318EE8"),
                Orientation = StackOrientation.Vertical,
                Children = { layout_date_vol, grid,hour_ },
            };

            // The logo goes in column 0, the divider in column 1 and the name in column 2, using
            // the same 70/3/70 split as the weather grid.
            Grid compagnie_depart_vol = new Grid()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10,10,10,10),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width= new GridLength(70, GridUnitType.Star)},
                    new ColumnDefinition { Width= new GridLength(3,GridUnitType.Star)},
                    new ColumnDefinition { Width= new GridLength(70, GridUnitType.Star)},
                },
                Children = { { company_, 2, 0} , {div_company,1,0}, {image_company,0, 0} },
            };

            StackLayout layoutInfoCompagnie = new StackLayout()
            {
                Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.FromHex("318EE8"),
                Orientation = StackOrientation.Vertical,
                Children ={ compagnie_depart_vol },
            };

            // Everything sits in one scroll view with spacing 15, in this order: update stamp,
            // flight box, company box, weather heading, weather box.
            StackLayout layoutMain = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10, 10, 10, 10),
                Children =
                {
                    new ScrollView() {Content = new StackLayout() {Spacing = 15,Children ={ date_mise_à_jour, layoutInfosVol, layoutInfoCompagnie, meteo_text, layout } } },
                },
            };

            // Content is set last, after every nested layout has its children.
            Content = layoutMain;
         BackgroundColor = Color.White;

        }
        /// <summary>
        /// Shows the spinner, fetches the forecast list and fills the weather labels from the first
        /// entry for today. Any exception is caught here, so callers never see a fault from the
        /// fetch. The spinner and `IsBusy` are reset after the try/catch, on success, on no match
        /// and on error alike.
        /// </summary>
        public async Task LoadMeteo() {
            try
            {
                // `IsBusy` is set on the page itself, alongside the local spinner.
                IsBusy = true;

                activity_.IsVisible = true;
                activity_.IsRunning = true;
                //Get The List<ListWeather2>
                GetFileOnServer getFile = new GetFileOnServer();
                // The city name is fixed and matches the heading and the origin labels built in
                // the constructor.
                var returnedWeather = await getFile.GetWeather("Lomé");

                // Filter The List<ListWeather2>

                List<ListWeather2> myDates_compare = returnedWeather.FindAll(bk => bk.dt_txt.Day == DateTimeOffset.Now.Day);

                // if Find

                if (myDates_compare.Count > 0) {
                    // The first match is taken as the current weather; any later entries for the
                    // same day are ignored.
                    var temp = myDates_compare.ToArray();
                    meteo_image.Source = temp[0].icon;
                    meteo_image.IsVisible = true;
                    // Hides the fallback picture, in case an earlier failed load showed it.
                    image_temp.IsVisible = false;

                    temperature.Text = temp[0].temp.ToString() + "°C";
                    // The colour depends on a 30 degree threshold: 31 shows red at 80% alpha, and
                    // 29.5 shows yellow.
                    if (temp[0].temp >= 30)
                    {
                        temperature.TextColor = Color.Red.MultiplyAlpha(0.8);
                    }
                    else if (temp[0].temp < 30)
                    {
                        temperature.TextColor = Color.Yellow;
                    }
                    // Written as "min/max°C", for example 24/31°C.
                    temp_min_max.Text = temp[0].temp_min.ToString() + "/" + temp[0].temp_max.ToString() + "°C";

                    meteo_today.Text = temp[0].description.ToUpperInvariant();

                }
                else
                {
                    // With no entry for today, the labels keep whatever they held before, which is
                    // empty text on the first load, and only the fallback picture is shown.
                    image_temp.IsVisible = true;

                }

            }
            catch (Exception ex)
            {
                // The error message is reported through `GASConnect` before the placeholders are
                // shown.
                GASConnect.Track_App_Exception(ex.Message, true);
                // The placeholders replace any values from an earlier successful load, so stale
                // weather is not left on screen after a failure.
                temperature.Text = "--°C";
                temperature.TextColor = Color.Yellow;
                temp_min_max.Text = "--/--°C";
                meteo_today.Text = "*****";
                image_temp.IsVisible = true;
                // The forecast icon is hidden here, but the no-match branch above leaves it as it
                // was.
                meteo_image.IsVisible = false;
            }

            // This runs after both the try and the catch, because the catch does not rethrow.
            activity_.IsVisible = false;
            activity_.IsRunning = false;
            IsBusy = false;   
        }
        /// <summary>
        /// Reloads the weather every time the page appears, including when the user navigates back
        /// to it; `async void` is needed because the override cannot return a Task.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // `LoadMeteo` catches its own exceptions, so this await does not throw from a failed
            // fetch.
            await LoadMeteo();
        }

    }
}

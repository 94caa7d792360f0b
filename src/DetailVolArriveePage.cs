/*
 * Builds a detail screen for one arriving flight from a Vols record, then fills in the
 * destination's current weather once the page is shown. The constructor reads the record and the
 * last saved update date from the local database and lays the labels out in three blue panels and
 * a weather block inside a scroll view. The weather labels and images are fields because the
 * constructor creates them empty and LoadMeteo fills them later. OnAppearing calls LoadMeteo, so
 * the weather is fetched again each time the page comes into view. The fixed arrival city's label
 * text is the value sent to the weather lookup.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using ALSAVEX.Weather;
using ALSAVEX.Database;

namespace ALSAVEX
{
    /// <summary>
    /// Page pushed with a single flight record; it keeps no reference to that record after
    /// construction, so every flight value it needs is copied into a label in the constructor.
    /// </summary>
    public class DetailVolArriveePage : ContentPage
    {
        /// <summary>
        /// Label and image fields are shared between the constructor, which creates and places
        /// them, and LoadMeteo, which rewrites the weather ones after an await.
        /// </summary>
        Label date_mise_à_jour, date_vol, ville_1, code_ville_1, ville_2, code_ville_2;
        Image vol;
        Label slug;
        /// <summary>
        /// Local database handle created in the constructor; it supplies the saved update date and
        /// the city-name lookup for the departure code.
        /// </summary>
        ToDoDatabase database;
        Label hour_;
        Label company_;
        Image image_company;
        Label temperature, meteo_today, meteo_text;
        Image meteo_image;
        Label temp_min_max;
        Image image_temp;
        /// <summary>
        /// Spinner placed at the top of the weather block, shown only while LoadMeteo is running.
        /// </summary>
        ActivityIndicator activity_;

        /// <summary>
        /// Builds every control before assigning Content, so LoadMeteo can rely on all weather
        /// fields being non-null when OnAppearing runs.
        /// </summary>
        public DetailVolArriveePage(Vols vols_)
        {
            
            Title = AppRessources.detail_vol;
            database = new ToDoDatabase();

            // The same saved date is formatted three ways with standard .NET specifiers in the
            // current culture: "D" long date for the update line, "d" short date beside the flight
            // day, and "T" long time for the update hour.
            var DateTime_db = database.GetDateSave().ToString("D");
            var Date_db = database.GetDateSave().ToString("d");
            var Hour_db = database.GetDateSave().ToString("T");



            //-----------------------------------------------------------------------
            //--------------- INDICATEUR D'ACTIVITE
            //-----------------------------------------------------------------------
            this.activity_ = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Start,
                Color = Color.White, BackgroundColor=Color.Transparent
            };
            // Hidden until LoadMeteo starts; while hidden it takes no space above the weather
            // grid.
            activity_.IsVisible = false;


            //-----------------------------------------------------------------------
            //-----------------DATE MISE A JOUR

            this.date_mise_à_jour = new Label
            {
                TextColor = Color.Gray, Text = AppRessources.update_on +" "+ DateTime_db + " " + AppRessources.update_at + " " + Hour_db,
                FontSize = 9, HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand, VerticalTextAlignment = TextAlignment.Center, 
                HorizontalTextAlignment = TextAlignment.Start, FontAttributes = FontAttributes.Bold, FontFamily="avenir-roman"
            };

            //-----------------------DATE VOL
             this.date_vol  = new Label
            {
                TextColor = Color.White, 
                Text = vols_.af_flight_day + " " + Date_db,
                FontSize = 14, HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand, VerticalTextAlignment = TextAlignment.Center, 
                HorizontalTextAlignment = TextAlignment.Center, 
                FontFamily="avenir-roman"
            };

            //--------------------------- VOL N° VOL
            this.slug = new Label
            {
                TextColor = Color.Yellow, 
                Text = AppRessources.Vols_menu + " " + vols_.slug,
                FontSize = 15, HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand, VerticalTextAlignment = TextAlignment.Center, 
                HorizontalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold, 
                FontFamily="avenir-roman"
            };

            
            //------------------------ HEURE ARRIVÉE
            this.hour_ = new Label
            {
                TextColor = Color.Yellow, 
                Text = vols_.af_flight_date_arrival,
                FontSize = 20, HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand, VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center, 
                FontFamily="avenir-roman"
            };

            //-------------------- COMPAGNIE
            this.company_ = new Label
            {
                TextColor = Color.White, 
                Text = vols_.af_company, FontSize = 15,
                HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Start, HorizontalTextAlignment = TextAlignment.Start,
                FontAttributes = FontAttributes.Bold, LineBreakMode=LineBreakMode.WordWrap,
                FontFamily="avenir-roman"
            };

            //--------------- LOGO COMPAGNIE 
            this.image_company = new Image { Source = Device.OnPlatform<string>(vols_.logo_company, vols_.logo_company, "Assets/" + vols_.logo_company), HeightRequest = 30 };

            
            //------------- VILLE DEPART
            this.ville_1 = new Label {
                TextColor = Color.White, HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 15, FontFamily="avenir-roman"
            };

            //------------- CODE VILLE DEPART

            string[] vl = vols_.af_origin_name.Split(' ');
            // Only the text before the first space of the origin name is looked up, e.g. an origin
            // name "Paris CDG" queries the database with "Paris"; a name without spaces is passed
            // whole.
            ville_1.Text = database.GetVilleName(vl[0]);
            this.code_ville_1 = new Label
            {
                TextColor = Color.White, Text = vols_.af_origin, FontSize = 25,
                HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                FontFamily="avenir-roman"
            };

            //------------------------ VILLE ARRIVÉE
            this.ville_2 = new Label
            {
                TextColor = Color.White, Text="Lomé", HorizontalOptions = LayoutOptions.Center, 
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 15, FontFamily="avenir-roman"
            };


            // Arrival city and its code are fixed text rather than taken from the flight record,
            // and ville_2's text is also the city LoadMeteo sends to the weather service.
            this.code_ville_2 = new Label
            {
                TextColor = Color.White, 
                Text = "LFW", FontSize = 25,
                HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                FontFamily="avenir-roman"
            };

            //------------------- VOL 
            this.vol = new Image { Source = Device.OnPlatform<string>("ic_flight_land_18pt", "ic_flight_land_black_24dp", "Assets/ic_flight_land_18pt.png"), HeightRequest=30 };

            //-----------------------------------
            //-------------- METEO ----------
            //---------------------------------
            var div_company = new BoxView { Color = Color.White, WidthRequest = 1 };
            
            // Heading shown above the weather block; its city name is written separately from
            // ville_2, so both must change together to stay consistent.
            this.meteo_text = new Label
            {
                FontSize = 15, TextColor = Color.Gray, Text = AppRessources.Meteo + " Lomé",
                FontFamily = "avenir-roman", FontAttributes=FontAttributes.Bold,
                HorizontalOptions=LayoutOptions.StartAndExpand, VerticalOptions=LayoutOptions.StartAndExpand
            };
            // Filled by LoadMeteo as "min/max°C", or with "--/--°C" when the weather load fails.
            this.temp_min_max = new Label
            {
                FontSize = 14, FontFamily = "avenir-roman", TextColor = Color.White,
                FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center
            };

            // Gets its text and colour only in LoadMeteo; colour depends on the temperature
            // threshold there.
            this.temperature = new Label
            {
                FontSize = 20, FontFamily = "avenir-roman", FontAttributes = FontAttributes.Bold,
                HorizontalOptions=LayoutOptions.Center, VerticalOptions=LayoutOptions.StartAndExpand
            };


            // Right-hand column of the weather grid, stacking the current temperature above the
            // min/max line.
            var temp_label = new StackLayout { Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions=LayoutOptions.StartAndExpand, HorizontalOptions=LayoutOptions.CenterAndExpand,
                BackgroundColor=Color.Transparent,
                Orientation=StackOrientation.Vertical, Children = { temperature, temp_min_max }
            };


            // Shows the upper-cased weather description, or "*****" after a failed load.
            this.meteo_today = new Label
            {
                FontSize = 20, TextColor = Color.Yellow, FontFamily="avenir-roman", FontAttributes=FontAttributes.Bold,
                HorizontalOptions=LayoutOptions.Center, VerticalOptions=LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center
        };

            this.meteo_image = new Image
            {
                HeightRequest = 30, WidthRequest = 30, HorizontalOptions = LayoutOptions.Center
            };

            // Hidden at first and shown by LoadMeteo as the fallback picture when no entry for
            // today exists or the request throws.
            this.image_temp = new Image
            {
                Source = "Assets/light_rain.png", VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand, IsVisible = false
            };

            var div_meteo = new BoxView { Color = Color.White, WidthRequest = 1 };

            //------------------------ METEO DESIGN
            var meteo_label = new StackLayout {
                Padding = new Thickness(10, 10, 10, 10), VerticalOptions=LayoutOptions.StartAndExpand,
                HorizontalOptions=LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation=StackOrientation.Vertical, Children = { meteo_today, meteo_image, image_temp }
        };

            // Star widths 70/3/70 split the available width in proportion: of 143 parts the
            // divider gets 3, so on 286 units the columns are 140, 6 and 140.
            var stack_meteo = new Grid { HorizontalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(5, 10, 0, 0),
                ColumnDefinitions = { new ColumnDefinition { Width=new GridLength(70, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) }
            }
        };

            //---------- AJOUT METEO DESIGN
            stack_meteo.Children.Add(meteo_label, 0, 0);
            // The 1-unit-wide white BoxView sits in the thin middle column and acts as the
            // vertical separator between description and temperatures.
            stack_meteo.Children.Add(div_meteo, 1, 0);
            stack_meteo.Children.Add(temp_label, 2, 0);

            //------------------------ METEO DISPLAY
            var meteo_ = new StackLayout {
                 Padding = new Thickness(10, 10, 10, 10), VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand, BackgroundColor = Color.FromHex("318EE8"),
                Orientation=StackOrientation.Vertical, Children = { activity_, stack_meteo}
        };

            //-----------------------------------
            //–-----AUTRE INFOS
            //-----------------------------------

            //-------------------DATE VOL ET N° VOL
            var vl_meteo = new StackLayout {Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions=LayoutOptions.StartAndExpand, HorizontalOptions=LayoutOptions.CenterAndExpand,
                BackgroundColor=Color.Transparent,
                Orientation = StackOrientation.Vertical,
            Children = { date_vol, slug }
            };


            //--------------VILLE DEPART
            var ville_arr = new StackLayout {Padding = new Thickness(10, 10, 10, 10),
                 VerticalOptions=LayoutOptions.CenterAndExpand, HorizontalOptions=LayoutOptions.StartAndExpand,
                BackgroundColor=Color.Transparent,
                Orientation=StackOrientation.Vertical,
                Children = {ville_1, code_ville_1}
            };


            //-------------_VILLE ARRIVEE
            var code_dep = new StackLayout { Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor=Color.Transparent,
                Orientation=StackOrientation.Vertical,
                Children = { ville_2, code_ville_2 }
            };

            //--------------CODE VOL
            var code_vol = new Grid { HorizontalOptions = LayoutOptions.CenterAndExpand, Padding = new Thickness(10, 10, 10, 10),
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) }
            }
            };

            //---------------AJOUT CODE VOL
            code_vol.Children.Add(ville_arr, 0, 0);
            // Landing icon sits between departure and arrival stacks; with 70/10/70 star widths a
            // 300-unit row gives columns of 140, 20 and 140.
            code_vol.Children.Add(vol, 1, 0);
            code_vol.Children.Add(code_dep, 2, 0);

            //--------------INFO VOL DISPLAY
            var layoutInfosVol = new StackLayout {
                Padding = new Thickness(10, 10, 10, 10), VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand, BackgroundColor = Color.FromHex("318EE8"),
                Orientation = StackOrientation.Vertical,
                Children = { vl_meteo, code_vol, hour_}
            };


            //----------------COMPAGNIE ARRIVEE CODE VOL
            var compagnie_arrivee_vol = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(10, 10, 10, 10),
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) }
            }
            };

            //--------------AJOUT COMPAGNIE ARRIVEE CODE VOL
            compagnie_arrivee_vol.Children.Add(company_, 2, 0);
            // Logo goes in the left column and company name in the right, with the white divider
            // between them, even though the name was added first.
            compagnie_arrivee_vol.Children.Add(div_company, 1, 0);
            compagnie_arrivee_vol.Children.Add(image_company, 0, 0);


            //--------------------INFO COMPAGNIE VOL DISPLAY
            var layoutInfoCompagnie = new StackLayout {
                 Padding = new Thickness(10, 10, 10, 10), VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand, BackgroundColor = Color.FromHex("318EE8"),
                Orientation = StackOrientation.Vertical,
            Children = { compagnie_arrivee_vol }
            };


            //-------------AFFICHAGE FINAL
            var layoutMain = new StackLayout {
                HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10, 10, 10, 10),
                Children = {
                new ScrollView {
                        // Inner stack keeps a 15-unit gap between the update line, the two flight
                        // panels, the weather heading and the weather block, all scrolling
                        // together.
                        Content = new StackLayout {
                            Spacing = 15,
                            Children = {
                                date_mise_à_jour,
                                layoutInfosVol,
                                layoutInfoCompagnie,
                                meteo_text,
                                meteo_
                            }
                        }
                    }
                }
            };

            // Assigning Content last means the page shows the full tree at once; LoadMeteo only
            // updates properties of controls already placed here.
            Content = layoutMain;
            BackgroundColor = Color.White;

        }

 
        /// <summary>
        /// Fetches the forecast list for ville_2's city, keeps the entries for today, and writes
        /// the first one into the weather controls; any exception is reported and replaced by
        /// placeholder text, and the spinner is stopped after the try or catch completes.
        /// </summary>
        public async Task LoadMeteo()
        {
            try
            {
                // IsBusy on the page and the visible spinner are both switched on for the duration
                // of the request and reset together at the end.
                IsBusy = true;
                activity_.IsVisible = true;
                activity_.IsRunning = true;
                GetFileOnServer getFileOnServer = new GetFileOnServer();

                // The query city is whatever ville_2 shows, so changing that label's text changes
                // where the weather comes from.
                var weathers = await getFileOnServer.GetWeather(ville_2.Text);
                var weathers_today = weathers.FindAll(delegate (ListWeather2 list)
                {
                    // Entries are kept when their day of month equals today's local day, e.g.
                    // entries dated the 14th are kept when DateTimeOffset.Now falls on the 14th.
                    return list.dt_txt.Day == DateTimeOffset.Now.Day;

                });
                // With no entry for today the earlier texts stay as they were and only the
                // fallback picture is shown.
                if (weathers_today.Count > 0)
                {
                    var _weather = weathers_today.ToArray();
                    // The first matching entry is used, in the order GetWeather returned them;
                    // later entries for the same day are ignored.
                    meteo_image.Source = _weather[0].icon;
                    meteo_image.IsVisible = true;
                    image_temp.IsVisible = false;
                    temperature.Text = _weather[0].temp.ToString() + "°C";
                    // Temperatures of 30 or more are shown in red at 80 percent alpha and lower
                    // ones in yellow, e.g. 30 gives red and 29 gives yellow.
                    if(_weather[0].temp >= 30){
                        temperature.TextColor = Color.Red.MultiplyAlpha(0.8);
                    }else if (_weather[0].temp < 30)
                    {
                        temperature.TextColor = Color.Yellow;
                    }
                    // Min and max are joined with a slash and a single unit suffix, e.g. 24 and 31
                    // give "24/31°C".
                    temp_min_max.Text = _weather[0].temp_min.ToString() + "/" + _weather[0].temp_max.ToString() + "°C";
                    meteo_today.Text = _weather[0].description.ToUpperInvariant();

                }
                else
                {
                    // Reaching this branch leaves meteo_image's visibility unchanged.
                    image_temp.IsVisible = true;
                }
            }
            catch (Exception bug)
            {
                // Sends the exception message to the app's tracking, then replaces every weather
                // field with placeholder text and swaps the icon for the fallback picture so stale
                // values from an earlier load are not left on screen.
                Interfaces.GASConnect.Track_App_Exception(bug.Message, true);
                temperature.Text = "--°C";
                temperature.TextColor = Color.Yellow;
                temp_min_max.Text = "--/--°C";
                meteo_today.Text = "*****";
                image_temp.IsVisible = true;
                meteo_image.IsVisible = false;
            }

            // Runs after either the try or the catch, so the spinner and IsBusy are cleared
            // whether the load succeeded, found nothing, or failed.
            activity_.IsVisible = false;
            activity_.IsRunning = false;
            IsBusy = false;

        }

 
        /// <summary>
        /// Weather is loaded on each appearance rather than once in the constructor, so returning
        /// to the page refreshes it.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // Exceptions inside LoadMeteo are caught there, so awaiting it here returns normally
            // once the weather controls are updated.
            await LoadMeteo();

        }
    }
}

/*
 * Each test starts a new Phone and reaches one job of the app as a user would, through the texts
 * on the screen: taps, typing, action-sheet picks, back and network switches. It then checks three
 * things: the rendered text, the list rows, and what the phone reported, such as opened links,
 * shares, e-mails and analytics views. Rows are split on " | " to check one field, because the
 * screen joins an element's texts with that separator. The expected flights, hotels and other rows
 * are fixed texts, so the tests need the same data served on each run. Age backdates the stored
 * flights for the offline test.
 */
using System;
using System.Globalization;
using System.Linq;
using ALSAVEX.Database;
using Realms;
using Xunit;

namespace ALSAVEX.Tests
{
    /// <summary>One test a job of the app, from the start, as the user reaches it.</summary>
    public class JobsTests
    {
        /// <summary>
        /// The tab bar shows the four main tabs numbered 1 to 4, with the current one starred. The
        /// flights tab lists seven arrivals, each row starting with the airline logo, and reports a
        /// view to analytics.
        /// </summary>
        [Fact]
        public void Start_downloads_the_flights_and_lists_the_arrivals_with_lome_weather()
        {
            var phone = new Phone();
            Assert.Contains("[1] *Menu  [2] Programme des vols  [3] Compagnies aériennes  [4] Autre", phone.Text);
            phone.Tap("Programme des vols");
            Assert.Equal(7, phone.Rows.Length);
            Assert.StartsWith("(ram.png) | AT 555 | CMN Casablanca | 02:10", phone.Rows[0]);
            Assert.Contains("KP 055 | DKR/ABJ Dakar-Abidjan | 13:20", phone.Text);
            // The temperature is a whole number or has one decimal with either separator, followed
            // by °C on a line of its own, e.g. 27°C or 27,5°C.
            Assert.Matches(@"\n\d+([.,]\d)?°C\n", phone.Text);
            Assert.True(phone.Said("analytics view: Horaires des vols"));

            // The flights tab is left and reopened twice before the wait; only the image shown
            // afterwards is checked.
            phone.Tap("Menu");
            phone.Tap("Programme des vols");
            phone.Tap("Menu");
            phone.Tap("Programme des vols");
            // Real time must pass for a timed change on the page to come due. "show" changes
            // nothing by itself, so the screen it returns shows what the app did while left alone.
            System.Threading.Thread.Sleep(8200);
            Assert.Contains("\n(launch_3)\n", phone.Do("show"));
        }

        [Fact]
        public void Arrivals_and_departures_switch_the_list_and_the_menu_tile_opens_both_tabs()
        {
            var phone = new Phone();
            phone.Tap("Programme des vols");
            phone.Tap("Départs");
            Assert.Equal(6, phone.Rows.Length);
            Assert.Contains("AF 793 | CDG Paris | 23:35", phone.Rows.Last());
            // refresh takes the number of the pull-to-refresh mark; afterwards the departures
            // still end with AF 793 at 23:35.
            phone.Do("refresh " + phone.Number("(pull to refresh)"));
            Assert.Contains("AF 793 | CDG Paris | 23:35", phone.Rows.Last());
            phone.Tap("Arrivées");
            Assert.Equal(7, phone.Rows.Length);

            phone.Tap("Menu");
            phone.Tap("horaires.png");
            // The four main tabs take numbers 1 to 4, so the inner tabs get 5 and 6. An unstarred
            // [6] Départs means the menu tile opened on the arrivals.
            Assert.Contains("*Arrivées  [6] Départs", phone.Text);
            Assert.Equal(7, phone.Rows.Length);
            phone.Tap("Départs");
            Assert.Equal(6, phone.Rows.Length);
        }

        [Fact]
        public void Search_finds_flights_by_number_airline_or_city_and_empty_text_gives_all()
        {
            var phone = new Phone();
            phone.Tap("Programme des vols");
            phone.Tap("search3.png");
            // The search page is reached by its toolbar icon, and its field starts empty, showing
            // the placeholder in parentheses.
            Assert.Contains("(Recherchez un vol d'arrivée)", phone.Text);
            // Typing replaces the field's whole text. "KP 0" matches both ASKY arrivals by number,
            // while "Kenya" and "Bruxelles" each match one flight, by airline or by city.
            phone.Type("search:", "KP 0");
            Assert.Equal(new[] { "KP 031", "KP 055" }, phone.Rows.Select(r => r.Split(" | ")[0]));
            phone.Type("search:", "Kenya");
            Assert.Equal("KQ 510", Assert.Single(phone.Rows).Split(" | ")[0]);
            phone.Type("search:", "Bruxelles");
            Assert.Equal("SN 263", Assert.Single(phone.Rows).Split(" | ")[0]);
            // type with a number and no text empties the field, which brings back all seven
            // arrivals.
            phone.Do("type " + phone.Number("search:"));
            Assert.Equal(7, phone.Rows.Length);

            phone.Do("back");
            phone.Tap("Départs");
            phone.Tap("search3.png");
            phone.Type("search:", "Paris");
            Assert.Equal("AF 793", Assert.Single(phone.Rows).Split(" | ")[0]);

            phone.Do("back");
            phone.Tap("Arrivées");
            // A flight stored straight into the database after the list was loaded must appear,
            // last, when the search page is opened again.
            new ToDoDatabase().SaveItemVol2(null, null, "ZZ 100", "Lundi", "Zed Air", "ZZZ", null, "23:00", "_", "_", null, "1");
            phone.Tap("search3.png");
            Assert.StartsWith("ZZ 100", phone.Rows.Last());
        }

        [Fact]
        public void Sort_by_airline_and_by_hour_both_ways()
        {
            var phone = new Phone();
            phone.Tap("Programme des vols");
            phone.Tap("search3.png");
            // Airline order, worked from the rows: A->Z puts AIR FRANCE (AF 792) first and Z->A
            // puts ROYAL AIR MAROC (AT 555) first. By hour, 1->2 puts AT 555 at 02:10 first and
            // 2->1 puts AF 792 first.
            phone.Tap("Z->A");
            Assert.StartsWith("AT 555", phone.Rows[0]);
            phone.Tap("A->Z");
            Assert.StartsWith("AF 792", phone.Rows[0]);
            phone.Tap("2->1");
            Assert.StartsWith("AF 792", phone.Rows[0]);
            phone.Tap("1->2");
            Assert.StartsWith("AT 555", phone.Rows[0]);

            phone.Tap("Menu");
            phone.Tap("horaires.png");
            phone.Tap("Départs");
            // The departures page's sort controls show as images and are tapped by their source
            // names. Z to A puts TK 585 first and ascending hours put AT 556 first.
            phone.Tap("(Alphabetical_Sorting_2)");
            Assert.StartsWith("TK 585", phone.Rows[0]);
            phone.Tap("(Alphabetical_Sorting)");
            Assert.StartsWith("AF 793", phone.Rows[0]);
            phone.Tap("(Reversed_Numerical_Sorting)");
            Assert.StartsWith("AF 793", phone.Rows[0]);
            phone.Tap("(Numerical_Sorting)");
            Assert.StartsWith("AT 556", phone.Rows[0]);
        }

        [Fact]
        public void Selecting_a_flight_shows_its_details_and_lome_weather()
        {
            var phone = new Phone();
            phone.Tap("Programme des vols");
            // Tapping a row opens its flight. The detail lines are: number, origin city and code,
            // an arrival icon, Lomé and its code, then the hour.
            phone.Tap("AT 555");
            Assert.Contains("== Détail du vol ==", phone.Text);
            // Carriage returns are removed so the check holds where lines end in \r\n.
            Assert.Contains("Vols AT 555\nCasablanca\nCMN\n(ic_flight_land_black_24dp)\nLomé\nLFW\n02:10", phone.Text.Replace("\r", ""));
            Assert.Contains("ROYAL AIR MAROC\nMétéo Lomé", phone.Text);
            Assert.Matches(@"\n\d+([.,]\d)?°C\n", phone.Text);

            phone.Do("back");
            phone.Tap("Départs");
            phone.Tap("AF 793");
            // For a departure the order flips: Lomé comes first, and the icon is the take-off one.
            Assert.Contains("Vols AF 793\nLomé\nLFW\n(ic_flight_takeoff_black_24dp)\nParis\nCDG\n23:35", phone.Text);
        }

        [Fact]
        public void Airlines_list_and_an_airlines_flights_with_its_web_site()
        {
            var phone = new Phone();
            phone.Tap("Compagnies aériennes");
            Assert.Equal(new[] { "ASKY", "AIR FRANCE", "ETHIOPIAN AIRLINES", "ROYAL AIR MAROC", "BRUSSELS AIRLINES", "KENYA AIRWAYS" }, phone.Rows.Select(r => r.Split(" | ")[1]));
            // Tapping "| ASKY" finds the first row in which the name follows another field.
            phone.Tap("| ASKY");
            Assert.Equal(new[] { "KP 031", "KP 055" }, phone.Rows.Select(r => r.Split(" | ")[0]));
            Assert.Contains("KP 055 | Dakar-Abidjan | (ic_flight_land_black_24dp) | Lundi | 13:20", phone.Text);
            // The airline's page has its own arrival and departure tabs; ASKY's departures are KP
            // 030 and KP 054.
            phone.Tap("Départs");
            Assert.Equal(new[] { "KP 030", "KP 054" }, phone.Rows.Select(r => r.Split(" | ")[0]));
            phone.Tap("(site_web.png)");
            Assert.True(phone.Said("open: http://www.flyasky.com/"));
        }

        [Fact]
        public void Hotels_of_a_city_with_distance_filter_next_page_and_details()
        {
            var phone = new Phone();
            phone.Tap("hotels.png");
            // The hotel search opens with an alert asking for cities. With the network off, a
            // search gives an error alert and must not leave the page busy.
            Assert.Contains("ALERT: Choisissez les villes qui vous intersèsse", phone.Text);
            phone.Do("network off");
            phone.Type("search:", "lo");
            Assert.Contains("ALERT: Erreur de traitement [Ok]", phone.Text);
            Assert.DoesNotContain("(busy)", phone.Text);
            phone.Do("network on");
            phone.Type("search:", "lom");
            // With the network back, "lom" gives a single city, whose page lists five hotels with
            // distance and taxi time.
            Assert.Equal("Lomé, Togo", Assert.Single(phone.Rows));
            phone.Tap("Lomé, Togo");
            Assert.Contains("== Hotels : Lomé ==", phone.Text);
            Assert.Equal(5, phone.Rows.Length);
            Assert.EndsWith("Hôtel Ibis Lomé Centre | Rue du Lac Togo, Lomé | (map_pin.png) | 4,9 km | (taxi.png) | 10 minutes", phone.Rows[0]);
            // An alert shows its title and message joined by " / ", with its button in brackets,
            // so this checks title and message only.
            Assert.Contains("ALERT: 350 Km de DAKAR - LOMPOUL / 5,1 km", phone.Text);

            phone.Type("search:", "Galion");
            Assert.Contains("Hôtel Le Galion", Assert.Single(phone.Rows));
            // Clearing the filter restores the first page. Loading more replaces the rows with the
            // next two hotels, and the button disappears.
            phone.Do("type " + phone.Number("search:"));
            phone.Tap("[Charger la suite]");
            Assert.Equal(new[] { "Résidence Madiba", "Hôtel Sarakawa" }, phone.Rows.Select(r => r.Split(" | ")[1]));
            Assert.DoesNotContain("[Charger la suite]", phone.Text);
            phone.Tap("Résidence Madiba");
            Assert.Contains("== Résidence Madiba ==", phone.Text);
            // The detail page gives address, phone number and rating on separate lines.
            Assert.Contains("Quartier Tokoin, Lomé\n+228 22 26 41 20\n★ 3.7", phone.Text);
        }

        [Fact]
        public void Restaurants_tile_searches_places_to_eat()
        {
            var phone = new Phone();
            phone.Tap("restaurants.png");
            phone.Type("search:", "Lomé");
            phone.Tap("Lomé, Togo");
            Assert.Contains("== Restaurants : Lomé ==", phone.Text);
            // Restaurants use the same city search and list four places in this order.
            Assert.Equal(new[] { "Restaurant Le Bistrot", "Café des Arts", "Bar La Cigale", "Maquis Chez Tantie" }, phone.Rows.Select(r => r.Split(" | ")[1]));
        }

        [Fact]
        public void Weather_of_a_city_today_another_day_and_a_chosen_forecast()
        {
            var phone = new Phone();
            phone.Tap("weather.png");
            // The weather tile first asks for a city in an action sheet. pick counts the sheet's
            // options from 1, then its destructive and cancel buttons.
            Assert.Contains("ACTION SHEET: Choisissez ville", phone.Text);
            phone.Do("pick 5");
            Assert.Contains("== Météo ==", phone.Text);
            var today = DateTime.UtcNow;
            Assert.All(phone.Rows, r => Assert.Matches(@"^\d\d:00 \| \(http://openweathermap.org/img/w/\w+\.png\) \| [\d.,]+°C \| ", r));
            // Today shows one row per three-hour slot from the current one, computed from the UTC
            // hour. At hour 14: 14 / 3 * 3 = 12, then (24 - 12) / 3 = 4 rows, for 12:00, 15:00,
            // 18:00 and 21:00.
            Assert.Equal((24 - today.Hour / 3 * 3) / 3, phone.Rows.Length);

            phone.Tap("Choisissez la journée");
            phone.Do("pick 2");
            // Another day has all eight slots. Its title gives the day's name in the current
            // culture and the day of the month, e.g. "Jour : mardi 9" in French.
            Assert.Equal(8, phone.Rows.Length);
            Assert.Contains("Jour : " + new CultureInfo(CultureInfo.CurrentCulture.ToString()).DateTimeFormat.GetDayName(today.AddDays(1).DayOfWeek) + " " + today.AddDays(1).Day, phone.Text);
            phone.Tap("03:00");
            // The 03:00 row shows its hour in the culture's long time pattern, 03:00:00 in French.
            Assert.Contains("Heure : " + DateTime.Today.AddHours(3).ToString("T"), phone.Text);

            phone.Tap("Choisissez la journée");
            phone.Do("pick 1");
            // Picking the first day goes back to today's shorter list.
            Assert.Equal((24 - today.Hour / 3 * 3) / 3, phone.Rows.Length);

            // The same weather page is reached from the other tab, and its third city is Kara.
            phone.Tap("Autre");
            phone.Tap("Météo");
            phone.Do("pick 3");
            Assert.Contains("== Météo ==", phone.Text);
            Assert.Contains("\nKara\n", phone.Text);
        }

        [Fact]
        public void News_lists_the_posts_searches_and_shares_one()
        {
            var phone = new Phone();
            phone.Tap("news_events.png");
            Assert.Equal(3, phone.Rows.Length);
            // A news row holds title, excerpt, publication time and change time; the title's colon
            // is preceded by a non-breaking space.
            Assert.Equal("Nouvelle aérogare\u00a0: les travaux avancent | Les travaux de l’aérogare sud entrent dans leur dernière phase. | Publié : 08/12/2026 09:30 | Modifié : 08/12/2026 10:00", phone.Rows[0]);
            phone.Type("search:", "Nairobi");
            Assert.StartsWith("Nouvelle ligne vers Nairobi", Assert.Single(phone.Rows));
            phone.Tap("Nouvelle ligne vers Nairobi");
            Assert.Contains("Kenya Airways dessert Lomé trois fois par semaine depuis le 1er décembre.", phone.Text);
            // Sharing reports one text: the app name, a category in brackets, the title and the
            // article link.
            phone.Tap("Partager");
            Assert.True(phone.Said("share: ALSAVEX - Aéroport de Lomé | [ACTUALITES]\nNouvelle ligne vers Nairobi\nLire l'article : https://flightinfo.example/2026/11/28/nouvelle-ligne-nairobi/"));

            phone.Do("back");
            // The news list is also reached from the other tab.
            phone.Tap("Autre");
            phone.Tap("News");
            Assert.Equal(3, phone.Rows.Length);
        }

        [Fact]
        public void Others_web_site_version_share_rate_services_and_tourism()
        {
            var phone = new Phone();
            phone.Tap("Autre");
            // The shown version is the app assembly's version.
            Assert.Contains("Version : " + typeof(App).Assembly.GetName().Version, phone.Text);
            phone.Tap("http://www.horizon-terminal.example");
            Assert.True(phone.Said("open: http://www.horizon-terminal.example/"));
            phone.Tap("Partager");
            Assert.True(phone.Said("share: ALSAVEX - Terminal Horizon"));
            phone.Tap("Noter l'application");
            Assert.True(phone.Said("open: https://play.google.com/store/apps/details?id=com.alsavex.droid"));
            phone.Tap("Promotion du tourisme");
            Assert.True(phone.Said("open: https://terminal-horizon.example/tourisme/"));
            phone.Tap("Service +");
            Assert.Contains("pick 3: Salon VIP", phone.Text);
            phone.Do("pick 3");
            Assert.True(phone.Said("open: https://terminal-horizon.example/professionnels/salons-vip/"));
            // pick 1 and pick 4 each open a second action sheet, and the next pick chooses from
            // it. This works because the screen keeps a sheet shown by the action just picked.
            phone.Tap("Service +");
            phone.Do("pick 1");
            phone.Do("pick 2");
            Assert.True(phone.Said("open: https://terminal-horizon.example/professionnels/boutiques/"));
            phone.Tap("Service +");
            phone.Do("pick 4");
            phone.Do("pick 3");
            Assert.True(phone.Said("open: https://terminal-horizon.example/professionnels/chariots/"));
        }

        [Fact]
        public void Contacts_from_the_menu_and_from_others()
        {
            var phone = new Phone();
            // Contacts is reached both from the menu tab and from the other tab.
            phone.Tap("Contacts");
            Assert.Contains("== Contacts ==", phone.Text);
            Assert.Contains("Société Aéroportuaire Exemple (SAX)", phone.Text);
            phone.Tap("Autre");
            phone.Tap("Contacts");
            Assert.Contains("E-mail: contact@airport.example", phone.Text);
        }

        [Fact]
        public void Menu_shares_the_app_and_opens_the_survey()
        {
            var phone = new Phone();
            // The menu's share reports the airport name and the app's tagline, and the survey is
            // opened by tapping its label.
            phone.Tap("Partager");
            Assert.True(phone.Said("share: Aéroport de Norval | Aéroport de Norval : Suivi des vols"));
            phone.Tap("Verification en cours'");
            Assert.True(phone.Said("open: https://docs.google.com/forms/d/e/YOUR_FORM_ID/viewform?c=0&w=1"));
        }

        [Fact]
        public void Advice_shows_in_a_popup_that_ok_closes()
        {
            var phone = new Phone();
            phone.Tap("Programme des vols");
            // While a popup is shown, only its content is drawn and numbered. Its OK button closes
            // it, leaving the seven arrivals.
            phone.Tap("(conseil)");
            Assert.Contains("-- popup --\nConseil\n<p>Présentez-vous à l'enregistrement <b>3 heures</b>", phone.Text);
            phone.Tap("[OK]");
            Assert.DoesNotContain("-- popup --", phone.Text);
            Assert.Equal(7, phone.Rows.Length);
        }

        [Fact]
        public void Advertising_image_opens_the_advertising_page()
        {
            var phone = new Phone();
            phone.Tap("Programme des vols");
            phone.Tap("(visibilite)");
            Assert.True(phone.Said("open: https://skyport.example/professionnels/espaces-publicitaires-2/"));
        }

        [Fact]
        public void Leave_a_message_needs_name_and_message_then_composes_an_email()
        {
            var phone = new Phone();
            phone.Tap("Autre");
            phone.Tap("Laisser un message");
            // Sending needs both a name and a message. An empty form, a name alone and a message
            // alone each give the same alert and compose nothing.
            phone.Tap("[Envoyer]");
            Assert.Contains("ALERT: champ necessaire [OK]", phone.Text);
            phone.Type("(Nom et / ou prénoms)", "Ama Koffi");
            phone.Tap("[Envoyer]");
            Assert.Contains("ALERT: champ necessaire [OK]", phone.Text);
            phone.Type("(Votre message)", "Merci");
            // The name field is found by its current text in order to empty it.
            phone.Type("Ama Koffi", "");
            phone.Tap("[Envoyer]");
            Assert.Contains("ALERT: champ necessaire [OK]", phone.Text);
            Assert.False(phone.Said("e-mail"));
            phone.Type("(Nom et / ou prénoms)", "Ama Koffi");
            phone.Tap("[Envoyer]");
            Assert.True(phone.Said("e-mail to webmaster@airport-info.example: Suggestions via Applications Mobiles | Ama Koffi \n Merci"));
            // Each send composes a new e-mail, so the count of logged e-mails goes 1, 2, then 3.
            // Stubs.Phone is written out because Phone here is the tests' own type.
            phone.Tap("[Envoyer]");
            Assert.Equal(2, Stubs.Phone.Log.Count(l => l.StartsWith("e-mail")));
            // Without a mail client, sending gives the error alert and logs no e-mail; the setting
            // is restored so the next send works.
            Stubs.Phone.HasMailClient = false;
            phone.Tap("[Envoyer]");
            Assert.Contains("ALERT: Erreur de traitement [OK]", phone.Text);
            Stubs.Phone.HasMailClient = true;
            phone.Tap("[Envoyer]");
            Assert.Equal(3, Stubs.Phone.Log.Count(l => l.StartsWith("e-mail")));
        }

        [Fact]
        public void Advertising_spaces_and_their_link()
        {
            var phone = new Phone();
            phone.Tap("Autre");
            phone.Tap("Espace Publicitaire");
            // The advertising spaces are three rows, named in field 0.
            Assert.Equal(new[] { "A l’intérieur de l’aérogare", "A l’extérieur de l’aérogare", "Au niveau du site web" }, phone.Rows.Select(r => r.Split(" | ")[0]));
            phone.Tap("Voir Plus");
            Assert.True(phone.Said("open: https://airport-info.example/professionnels/espaces-publicitaires-2/"));
        }

        [Fact]
        public void Services_plus_grouped_list_opens_a_service()
        {
            var phone = new Phone();
            phone.Tap("Autre");
            phone.Tap("Passenger handling services");
            // Group headers show as "-- name --" lines; tapping a service opens its page.
            Assert.Contains("-- Restauration --\n", phone.Text);
            Assert.Contains("-- Transport --\n", phone.Text);
            Assert.Equal(6, phone.Rows.Length);
            phone.Tap("Duty Free");
            Assert.True(phone.Said("open: https://terminal-horizon.example/professionnels/boutiques/"));
        }

        [Fact]
        public void Iata_tweets_list_and_open()
        {
            var phone = new Phone();
            phone.Tap("Autre");
            phone.Tap("IATA Twitter");
            // Three tweets are listed, and tapping one opens its status link.
            Assert.Equal(3, phone.Rows.Length);
            phone.Tap("Safety first");
            Assert.True(phone.Said("open: https://twitter.com/IATA/status/1866002"));
        }

        [Fact]
        public void Diplomacy_embassies_and_ministries_around_the_airport()
        {
            var phone = new Phone();
            phone.Tap("Autre");
            phone.Tap("Diplomatie");
            // Diplomacy opens on the embassies tab: four rows with distance and taxi time. A
            // search narrowed to Ghana leads to its detail page.
            Assert.Contains("*Ambassades", phone.Text);
            Assert.Equal(4, phone.Rows.Length);
            Assert.EndsWith("Ambassade des États-Unis | Boulevard Eyadema, Lomé | (map_pin.png) | 1,7 km | (taxi.png) | 4 minutes", phone.Rows[0]);
            phone.Type("search:", "Ghana");
            Assert.Contains("Ambassade du Ghana", Assert.Single(phone.Rows));
            phone.Tap("Ambassade du Ghana");
            Assert.Contains("== Ambassade du Ghana ==", phone.Text);
            phone.Do("back");
            // The ministries tab lists three. A search with no match empties the list and shows
            // the Disponible line.
            phone.Tap("Ministère");
            Assert.Equal(3, phone.Rows.Length);
            phone.Type("search:", "Tokyo");
            Assert.Empty(phone.Rows);
            Assert.Contains("\nDisponible\n", phone.Text);
        }

        [Fact]
        public void Offline_without_flights_alerts_then_downloads_when_the_network_returns()
        {
            var phone = new Phone();
            phone.Do("network off");
            phone.Tap("Programme des vols");
            Assert.Contains("ALERT: Erreur / Vérifiez votre connexion internet et réessayez [Ok]", phone.Text);
            Assert.Empty(phone.Rows);
            phone.Tap("Menu");
            phone.Tap("Programme des vols");
            phone.Do("network on");
            Assert.Equal(7, phone.Rows.Length);
            phone.Do("network off");
            Assert.DoesNotContain("ALERT:", phone.Text);
            phone.Do("network on");
            Assert.Equal(7, phone.Rows.Length);

            // The same check is repeated from a new start through the menu tile; back then returns
            // to the menu.
            phone = new Phone();
            phone.Do("network off");
            phone.Tap("horaires.png");
            Assert.Contains("ALERT: Erreur / Vérifiez votre connexion internet et réessayez [Ok]", phone.Text);
            phone.Tap("horaires.png");
            phone.Do("network on");
            Assert.Contains("*Arrivées  [6] Départs", phone.Text);
            Assert.Equal(7, phone.Rows.Length);
            phone.Do("back");
            Assert.StartsWith("== Menu ==", phone.Text);
        }

        [Fact]
        public void Offline_with_flights_of_another_day_says_so_and_lists_them()
        {
            // The setup downloads the flights once and backdates them two days before the network
            // is cut, so the app has flights, but not today's.
            var phone = new Phone(database =>
            {
                new GetFileOnServer().GetHoraires().Wait();
                Age(TimeSpan.FromDays(2));
            });
            // The expected day name is taken for two days ago in the current culture, to match the
            // backdating.
            var day = new CultureInfo(CultureInfo.CurrentCulture.ToString()).DateTimeFormat.GetDayName(DateTime.Now.AddDays(-2).DayOfWeek);
            phone.Do("network off");
            phone.Tap("Programme des vols");
            // The alert names the day the stored flights date from, between two resource texts,
            // and the seven stored rows are still listed. The tile's tabs page shows the same
            // notice.
            Assert.Contains("ALERT: " + AppRessources.data_load + day + AppRessources.data_load2, phone.Text);
            Assert.Equal(7, phone.Rows.Length);
            phone.Tap("Menu");
            phone.Tap("horaires.png");
            Assert.Contains(AppRessources.data_load + day, phone.Text);
            Assert.Equal(7, phone.Rows.Length);
        }

        /// <summary>Makes the stored flights as old as <paramref name="age"/>.</summary>
        internal static void Age(TimeSpan age)
        {
            // All stored flights are changed in one Realm write transaction; each gets the current
            // time minus age as its save time, e.g. two days ago for TimeSpan.FromDays(2).
            var realm = Realm.GetInstance();
            realm.Write(() =>
            {
                foreach (var vol in realm.All<Vols>()) vol.date_Save = DateTimeOffset.Now - age;
            });
        }
    }
}

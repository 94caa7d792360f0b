using System;
using System.Collections.Generic;
using System.Linq;
using ALSAVEX.Database;
using Realms;
using Xunit;

namespace ALSAVEX.Tests
{
    /// <summary>The rules and branches the jobs rest on.</summary>
    public class RulesTests
    {
        /// <summary>
        /// Keeps the order of the query, so the assertions below also check the order the searches
        /// return.
        /// </summary>
        static string[] Slugs(IEnumerable<Vols> vols) { return vols.Select(v => v.slug).ToArray(); }

        [Fact]
        public void Flight_search_by_number_airline_and_city_within_arrivals_or_departures()
        {
            // The callback fills the store before the app starts, and each Wait blocks until that
            // download has finished.
            new Phone(database =>
            {
                var server = new GetFileOnServer();
                server.GetfileVille("https://firebasestorage.googleapis.com/v0/b/YOUR_BUCKET.appspot.com/o/villes.json?alt=media").Wait();
                server.GetHoraires().Wait();
            });
            var db = new ToDoDatabase();
            // Lowercase "kp" matches the KP flights and "asky" matches by airline name, so the
            // searches ignore case and cover both number and airline.
            Assert.Equal(new[] { "KP 031", "KP 055" }, Slugs(db.SearchArrivee("kp")));
            Assert.Equal(new[] { "KP 030", "KP 054" }, Slugs(db.SearchDepart("asky")));
            Assert.Equal(new[] { "AT 555" }, Slugs(db.SearchArrivee("casablanca")));
            Assert.Equal(new[] { "AT 556" }, Slugs(db.SearchDepart("Casablanca")));
            Assert.Equal(new[] { "AF 792", "AT 555" }, Slugs(db.SearchArrivee("A")));
            Assert.Empty(db.SearchDepart("Tokyo"));

            // The assertions show codes split on "/" and joined with "-", a leading space ignored,
            // and an empty code giving an empty name.
            Assert.Equal("Dakar-Abidjan", db.GetVilleName("DKR/ABJ"));
            Assert.Equal("Paris", db.GetVilleName(" CDG"));
            Assert.Equal("", db.GetVilleName(""));
            // The arrivals come back sorted by arrival time.
            Assert.Equal(new[] { "02:10", "06:45", "09:15", "11:30", "13:20", "17:40", "18:05" }, db.GetArrivalItems().Select(v => v.af_flight_date_arrival));
            Assert.All(db.GetDepartureItems(), v => Assert.Equal("_", v.af_origin));
        }

        [Fact]
        public void Flights_newer_than_ten_minutes_are_kept_older_ones_downloaded_again()
        {
            var phone = new Phone();
            phone.Tap("Programme des vols");
            var realm = Realm.GetInstance();
            // Removing a flight straight from the realm shows whether the next visit keeps the
            // store or downloads again.
            realm.Write(() => realm.Remove(realm.All<Vols>().First(v => v.slug == "AT 555")));
            phone.Tap("Menu");
            phone.Tap("Programme des vols");
            Assert.Equal(6, phone.Rows.Length);

            // Age moves the stored data past the ten minutes in the test's name, so seven rows
            // mean the removed flight came back from the server.
            JobsTests.Age(TimeSpan.FromMinutes(11));
            phone.Tap("Menu");
            phone.Tap("Programme des vols");
            Assert.Equal(7, phone.Rows.Length);

            JobsTests.Age(TimeSpan.FromMinutes(11));
            var server = Environment.GetEnvironmentVariable("ALSAVEX_SERVER");
            // With the server address on another port the download fails, and the test checks that
            // the alert shows while the seven stored rows stay.
            Environment.SetEnvironmentVariable("ALSAVEX_SERVER", "http://127.0.0.1:9");
            phone.Tap("Menu");
            phone.Tap("Programme des vols");
            Environment.SetEnvironmentVariable("ALSAVEX_SERVER", server);
            Assert.Contains("ALERT: Erreur / Vérifiez votre connexion internet et réessayez [Ok]", phone.Text);
            Assert.DoesNotContain("(activity...)", phone.Text);
            Assert.Equal(7, phone.Rows.Length);
        }

        [Fact]
        public void Menu_tile_replaces_the_stored_flights_when_online()
        {
            var phone = new Phone();
            phone.Tap("horaires.png");
            phone.Do("back");
            phone.Tap("horaires.png");
            Assert.Equal(7, phone.Rows.Length);
            // After two visits the table still holds 13 flights, so the download replaced the
            // stored ones rather than adding to them.
            Assert.Equal(13, new ToDoDatabase().CountItem("Vols"));
        }

        [Fact]
        public void Airlines_are_downloaded_again_only_when_the_servers_count_differs()
        {
            var phone = new Phone();
            phone.Tap("Programme des vols");
            phone.Tap("Compagnies aériennes");
            Assert.Equal(6, phone.Rows.Length);

            var realm = Realm.GetInstance();
            // A rename leaves the count equal, so the local name stays; removing one makes it
            // differ and brings back the server's names.
            realm.Write(() => realm.All<Compagnies>().First(c => c.name_company == "ASKY").name_company = "ASKY LOCAL");
            phone.Tap("Menu");
            phone.Tap("Compagnies aériennes");
            Assert.Contains("| ASKY LOCAL", phone.Text);

            realm.Write(() => realm.Remove(realm.All<Compagnies>().First(c => c.name_company == "KENYA AIRWAYS")));
            phone.Tap("Menu");
            phone.Tap("Compagnies aériennes");
            Assert.Equal(6, phone.Rows.Length);
            Assert.Contains("| ASKY\n", phone.Text);
            Assert.Equal(7, new ToDoDatabase().CountItem("Compagnies"));
        }

        [Fact]
        public void A_name_filter_without_match_hides_the_list_and_the_next_page_until_cleared()
        {
            var phone = new Phone();
            phone.Tap("hotels.png");
            phone.Type("search:", "Lomé");
            phone.Tap("Lomé, Togo");
            phone.Type("search:", "Sheraton");
            Assert.Empty(phone.Rows);
            Assert.Contains("\nDisponible\n", phone.Text);
            Assert.DoesNotContain("[Charger la suite]", phone.Text);
            // Typing with no text clears the filter, bringing back the rows and the button for the
            // next page.
            phone.Do("type " + phone.Number("search:"));
            Assert.Equal(5, phone.Rows.Length);
            Assert.Contains("[Charger la suite]", phone.Text);
        }

        [Fact]
        public void First_visit_hints_show_once()
        {
            // Phone deletes settings.json, so the hint counts as unseen at the start of each test.
            var phone = new Phone();
            phone.Tap("hotels.png");
            Assert.Contains("ALERT: Choisissez les villes", phone.Text);
            phone.Do("back");
            phone.Tap("hotels.png");
            Assert.DoesNotContain("ALERT:", phone.Text);
        }
    }
}

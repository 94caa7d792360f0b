using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ALSAVEX.Database;
using ALSAVEX.Weather;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ALSAVEX
{
    /// <summary>
    /// Downloads the airport's data and the web services' answers; the flights, cities, airlines
    /// and news go into the local database.
    /// </summary>
    public class GetFileOnServer
    {
        const string url_vols = "https://flightinfo.example/wp-json/alsavex/v1/vols";
        const string url_compagnies = "https://flightinfo.example/wp-json/alsavex/v1/compagnies";
        const string url_conseil = "https://flightinfo.example/wp-json/wp/v2/pages?slug=conseils";
        const string url_menu = "https://flightinfo.example/wp-json/alsavex/v1/services";
        const string url_weather = "https://api.openweathermap.org/data/2.5/forecast?units=metric&lang=fr&appid=YOUR_OPENWEATHERMAP_KEY&q=";
        const string url_google = "https://maps.googleapis.com/maps/api/";
        /// <summary>
        /// Internal so that CarousselPage can add it to photo URLs as well.
        /// </summary>
        internal const string google_key = "YOUR_GOOGLE_API_KEY";
        const string url_tweets = "https://api.twitter.com/1.1/statuses/user_timeline.json?screen_name=IATA&count=20";
        const string twitter_token = "YOUR_TWITTER_BEARER_TOKEN";

        // Lomé airport (LFW)
        public const double airport_lat = 6.1656;
        public const double airport_lng = 1.2545;

        /// <summary>
        /// Static, so all instances and calls reuse one client and its connections; each call
        /// passes a full URL.
        /// </summary>
        static readonly HttpClient client = new HttpClient();

        /// <summary>With the ALSAVEX_SERVER setting, every request goes to that server, same path and query.</summary>
        static string Url(string url)
        {
            var server = Environment.GetEnvironmentVariable("ALSAVEX_SERVER");
            // The server's scheme and host replace the original ones while the path and query
            // stay; a trailing "/" on the server value is trimmed first, so no double slash
            // appears before the path.
            return string.IsNullOrEmpty(server) ? url : server.TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        static Task<string> Get(string url)
        {
            return client.GetStringAsync(Url(url));
        }

        static async Task<JObject> GetGoogle(string query)
        {
            // query must already contain a "?", because the key is added with "&".
            return JObject.Parse(await Get(url_google + query + "&key=" + google_key));
        }

        static string Text(string html)
        {
            var document = new HtmlDocument();
            document.LoadHtml(html ?? "");
            // InnerText drops the tags but keeps entities, so HtmlDecode is still needed: "<p>A
            // &amp; B</p>" becomes "A & B".
            return WebUtility.HtmlDecode(document.DocumentNode.InnerText).Trim();
        }

        static string LatLng(double lat, double lng)
        {
            // Invariant culture keeps "." as the decimal point; under French culture 6.1656 would
            // print as "6,1656" and that comma would split the pair.
            return lat.ToString(CultureInfo.InvariantCulture) + "," + lng.ToString(CultureInfo.InvariantCulture);
        }

        public async Task GetfileVille(string url)
        {
            // The whole list is downloaded and parsed before DeleteVille, so a network or JSON
            // error leaves the stored cities as they were.
            var villes = JsonConvert.DeserializeObject<List<Ville>>(await Get(url));
            var database = new ToDoDatabase();
            database.DeleteVille();
            foreach (var ville in villes)
            {
                database.SaveItemVille(ville.code_ville, ville.name_ville);
            }
        }

        public async Task GetHoraires()
        {
            // As with cities, the old flights are deleted only once the new answer has parsed.
            var vols = JsonConvert.DeserializeObject<Vols.RootObject>(await Get(url_vols));
            var database = new ToDoDatabase();
            database.DeleteVols();
            foreach (var v in vols.vol)
            {
                database.SaveItemVol3(v.slug, v.af_flight_day, v.af_company, v.af_origin, v.af_flight_date_arrival, v.af_flight_date_departure, v.af_destination, v.arrivee, v.logo_company);
            }
        }

        /// <summary>
        /// Used by both company methods, so each of them downloads the list anew.
        /// </summary>
        async Task<List<Compagnies>> CompagniesOnServer()
        {
            return JsonConvert.DeserializeObject<Compagnies.RootObject>(await Get(url_compagnies)).compagnie;
        }

        public async Task GetCompagniesAeriennes()
        {
            // Nothing is cleared first here, unlike GetHoraires.
            var database = new ToDoDatabase();
            foreach (var c in await CompagniesOnServer())
            {
                database.SaveCompagnies(c.name_company, c.logo_company, c.url_company);
            }
        }

        public async Task<int> CountCompagniesAeriennes()
        {
            return (await CompagniesOnServer()).Count;
        }

        /// <summary>
        /// url_company is a full address from the caller; nothing is deleted before the inserts.
        /// </summary>
        public async Task GetHorairesByCompagnies(string url_company)
        {
            var vols = JsonConvert.DeserializeObject<VolsByCompagnies.RootObject>(await Get(url_company));
            var database = new ToDoDatabase();
            foreach (var v in vols.vol)
            {
                database.SaveItemVolByCompagnies(v.slug, v.af_flight_day, v.af_company, v.af_origin, v.af_flight_date_arrival, v.af_flight_date_departure, v.af_destination, v.arrivee, v.logo_company);
            }
        }

        public async Task GetActualites(string url)
        {
            var posts = JArray.Parse(await Get(url));
            var database = new ToDoDatabase();
            database.DeleteActualites();
            foreach (var post in posts)
            {
                // SpecifyKind marks the GMT fields as UTC without shifting their clock value;
                // title, excerpt and content arrive as rendered HTML and are reduced to plain text
                // by Text.
                database.SaveItemActualites(
                    DateTime.SpecifyKind((DateTime)post["date_gmt"], DateTimeKind.Utc),
                    DateTime.SpecifyKind((DateTime)post["modified_gmt"], DateTimeKind.Utc),
                    (string)post["link"],
                    (string)post["jetpack_featured_media_url"],
                    Text((string)post["title"]["rendered"]),
                    Text((string)post["excerpt"]["rendered"]),
                    Text((string)post["content"]["rendered"]));
            }
        }

        public async Task<string> GetConseil()
        {
            // Takes the first page the slug returns and gives its content as raw HTML, unlike the
            // news; an empty answer makes [0] throw.
            return (string)JArray.Parse(await Get(url_conseil))[0]["content"]["rendered"];
        }

        public async Task<List<ObservableGroupCollection<string, ServicePlus>>> GetMenu()
        {
            var services = JsonConvert.DeserializeObject<List<ServicePlus>>(await Get(url_menu));
            // GroupBy keeps the order in which categories first appear, and items keep server
            // order inside each group: categories A, B, A give group A with two items and group B
            // with one.
            return services.GroupBy(s => s.Libelle_Cat).Select(g => new ObservableGroupCollection<string, ServicePlus>(g)).ToList();
        }

        public async Task<List<ListWeather2>> GetWeather(string city)
        {
            // The city is escaped, so "Lomé" is sent as "Lom%C3%A9".
            var forecast = JObject.Parse(await Get(url_weather + Uri.EscapeDataString(city)));
            return forecast["list"].Select(f => new ListWeather2
            {
                dt_txt = DateTime.Parse((string)f["dt_txt"], CultureInfo.InvariantCulture),
                temp = (double)f["main"]["temp"],
                temp_min = (double)f["main"]["temp_min"],
                temp_max = (double)f["main"]["temp_max"],
                pressure = (double)f["main"]["pressure"],
                humidity = (int)f["main"]["humidity"],
                description = (string)f["weather"][0]["description"],
                icon = "http://openweathermap.org/img/w/" + (string)f["weather"][0]["icon"] + ".png"
            }).ToList();
        }

        public async Task<List<SearchClass.Prediction>> AutoComplete(string text)
        {
            // A null text is sent as an empty input; types=(cities) asks for cities only.
            var answer = await GetGoogle("place/autocomplete/json?types=(cities)&input=" + Uri.EscapeDataString(text ?? ""));
            return answer["predictions"].ToObject<List<SearchClass.Prediction>>();
        }

        public async Task<JObject> PlaceIdRequestSearch(string place_id)
        {
            return await GetGoogle("place/details/json?language=fr&place_id=" + Uri.EscapeDataString(place_id));
        }

        public async Task<List<PlaceIdClass.Location>> PlaceIdRequest(string place_id)
        {
            var details = await PlaceIdRequestSearch(place_id);
            return new List<PlaceIdClass.Location> { details["result"]["geometry"]["location"].ToObject<PlaceIdClass.Location>() };
        }

        public async Task<TextSearchClass.TextSearch> TextSearchRequest(List<PlaceIdClass.Location> locations, string type)
        {
            // Only the first location is used, with a 10000 m radius around it; an empty list
            // throws.
            var answer = await GetGoogle("place/nearbysearch/json?radius=10000&location=" + LatLng(locations[0].lat, locations[0].lng) + "&type=" + Uri.EscapeDataString(type));
            return answer.ToObject<TextSearchClass.TextSearch>();
        }

        public async Task<TextSearchClass.TextSearch> TextSearchRequestNextPage(string token)
        {
            // Only the token is sent; the location, radius and type of the first page are not
            // repeated.
            var answer = await GetGoogle("place/nearbysearch/json?pagetoken=" + Uri.EscapeDataString(token));
            return answer.ToObject<TextSearchClass.TextSearch>();
        }

        public async Task<List<DistanceMatrix.Result>> GetDistance(double lat, double lng)
        {
            var answer = await GetGoogle("distancematrix/json?language=fr&origins=" + LatLng(airport_lat, airport_lng) + "&destinations=" + LatLng(lat, lng));
            // With one origin and one destination, rows[0] holds a single element, so the list has
            // one item.
            return answer["rows"][0]["elements"].Select(e => new DistanceMatrix.Result
            {
                distance = (string)e["distance"]["text"],
                duration = (string)e["duration"]["text"]
            }).ToList();
        }

        public async Task<List<TweetsClass.RootObject>> GetTweets()
        {
            var request = new HttpRequestMessage(HttpMethod.Get, Url(url_tweets));
            // The header goes on this request alone; set on the shared client, it would be sent
            // with every other call too.
            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", twitter_token);
            var answer = await client.SendAsync(request);
            // A non-success status throws HttpRequestException before the body is read.
            answer.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<List<TweetsClass.RootObject>>(await answer.Content.ReadAsStringAsync());
        }
    }
}

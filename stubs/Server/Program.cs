// Stand-in for the web services the app calls (the airport's WordPress backend and its Firebase
// storage, OpenWeatherMap, Google Places and Distance Matrix, Twitter): the same paths, each answer
// computed from the files in data/ and the request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace Stubs.Server
{
    public static class StubServer
    {
        public static void Main(string[] args) { Build(args).Run(); }

        static string DataFile(string name) { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", name)); }
        static JsonArray Data(string name) { return JsonNode.Parse(DataFile(name)).AsArray(); }
        static IResult Json(JsonNode node) { return Results.Text(node.ToJsonString(), "application/json"); }
        static double Number(JsonNode node) { return node.GetValue<double>(); }

        /// <summary>Lower case, without accents: "Lomé" matches "lome".</summary>
        static string Fold(string text)
        {
            var letters = text.Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark);
            return new string(letters.ToArray()).ToLowerInvariant();
        }

        static (double Lat, double Lng) LatLng(string text)
        {
            var parts = text.Split(',');
            return (double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
        }

        /// <summary>Great-circle distance in km.</summary>
        static double Km((double Lat, double Lng) a, (double Lat, double Lng) b)
        {
            double rad(double d) => d * Math.PI / 180;
            var h = Math.Pow(Math.Sin(rad(b.Lat - a.Lat) / 2), 2) + Math.Cos(rad(a.Lat)) * Math.Cos(rad(b.Lat)) * Math.Pow(Math.Sin(rad(b.Lng - a.Lng) / 2), 2);
            return 6371 * 2 * Math.Asin(Math.Sqrt(h));
        }

        static (double Lat, double Lng) Location(JsonNode place)
        {
            var location = place["geometry"]["location"];
            return (Number(location["lat"]), Number(location["lng"]));
        }

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();

            // Firebase storage: the cities file
            app.MapGet("/v0/b/{bucket}/o/{file}", (string file) => Results.Text(DataFile(Path.GetFileName(file)), "application/json"));

            // The airport's backend: flights, airlines and each airline's flights, services+
            app.MapGet("/wp-json/alsavex/v1/vols", () => Results.Text(DataFile("vols.json"), "application/json"));
            app.MapGet("/wp-json/alsavex/v1/compagnies", () =>
            {
                var compagnies = Data("compagnies.json");
                foreach (var c in compagnies)
                    c["url_company"] = "https://flightinfo.example/wp-json/alsavex/v1/compagnies/" + (string)c["slug"] + "/vols";
                return Json(new JsonObject { ["compagnie"] = compagnies });
            });
            app.MapGet("/wp-json/alsavex/v1/compagnies/{slug}/vols", (string slug) =>
            {
                var company = Data("compagnies.json").FirstOrDefault(c => (string)c["slug"] == slug);
                if (company == null) return Results.NotFound();
                var vols = JsonNode.Parse(DataFile("vols.json"))["vol"].AsArray()
                    .Where(v => string.Equals((string)v["af_company"], (string)company["name_company"], StringComparison.OrdinalIgnoreCase));
                return Json(new JsonObject { ["vol"] = new JsonArray(vols.Select(v => v.DeepClone()).ToArray()) });
            });
            app.MapGet("/wp-json/alsavex/v1/services", () => Results.Text(DataFile("services.json"), "application/json"));

            // WordPress: posts by category, pages by slug
            app.MapGet("/wp-json/wp/v2/posts", (int? categories) =>
                Json(new JsonArray(Data("posts.json").Where(p => categories == null || p["categories"].AsArray().Any(c => (int)c == categories)).Select(p => p.DeepClone()).ToArray())));
            app.MapGet("/wp-json/wp/v2/pages", (string slug) =>
                Json(new JsonArray(Data("pages.json").Where(p => slug == null || (string)p["slug"] == slug).Select(p => p.DeepClone()).ToArray())));

            // Twitter: a user's timeline
            app.MapGet("/1.1/statuses/user_timeline.json", (string screen_name, int? count) =>
                Json(new JsonArray(Data("tweets.json").Where(t => string.Equals((string)t["user"]["screen_name"], screen_name, StringComparison.OrdinalIgnoreCase))
                    .Take(count ?? 20).Select(t => t.DeepClone()).ToArray())));

            // OpenWeatherMap: 5 days of 3-hour forecasts from the current slot
            app.MapGet("/data/2.5/forecast", (string q) =>
            {
                var city = Data("weather.json").FirstOrDefault(c => Fold((string)c["name"]) == Fold(q.Split(',')[0]));
                // The API key the OpenWeatherMap service requires is not asked for; the city is
                // matched by name ignoring case, accents and anything after the comma.
                if (city == null) return Results.Json(new { cod = "404", message = "city not found" }, statusCode: 404);
                var now = DateTime.UtcNow;
                var start = new DateTime(now.Year, now.Month, now.Day, now.Hour / 3 * 3, 0, 0, DateTimeKind.Utc);
                var list = new JsonArray();
                for (int i = 0; i < 40; i++)
                {
                    var time = start.AddHours(3 * i);
                    var day = time.Hour >= 6 && time.Hour < 18;
                    // Values are made from the city's data rather than forecast: the temperature
                    // follows a sine over the day peaking at 15:00, so temp 28 with amplitude 4
                    // gives 32.0 at 15:00 and 24.0 at 03:00.
                    var temp = Math.Round(Number(city["temp"]) + Number(city["amplitude"]) * Math.Sin((time.Hour - 9) * Math.PI / 12), 1);
                    var rain = (time.DayOfYear + time.Hour / 3) % 5 == 0;
                    list.Add(new JsonObject
                    {
                        ["dt"] = new DateTimeOffset(time).ToUnixTimeSeconds(),
                        ["dt_txt"] = time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                        ["main"] = new JsonObject { ["temp"] = temp, ["temp_min"] = temp - 1, ["temp_max"] = temp + 1, ["pressure"] = Number(city["pressure"]), ["humidity"] = (int)Number(city["humidity"]) + (day ? -10 : 5) },
                        ["weather"] = new JsonArray(new JsonObject
                        {
                            ["description"] = rain ? "légère pluie" : day ? "peu nuageux" : "ciel dégagé",
                            ["icon"] = (rain ? "10" : day ? "02" : "01") + (day ? "d" : "n")
                        })
                    });
                }
                return Json(new JsonObject { ["cod"] = "200", ["cnt"] = list.Count, ["list"] = list, ["city"] = new JsonObject { ["name"] = (string)city["name"], ["country"] = (string)city["country"] } });
            });

            // Google Places: autocomplete on city names, details, nearby search with pages
            var places = Data("places.json");
            app.MapGet("/maps/api/place/autocomplete/json", (string input) =>
            {
                var cities = places.Where(p => p["types"].AsArray().Any(t => (string)t == "locality") && !string.IsNullOrWhiteSpace(input) && Fold((string)p["name"]).Contains(Fold(input.Trim())));
                var predictions = new JsonArray(cities.Select(c => (JsonNode)new JsonObject { ["description"] = (string)c["formatted_address"], ["place_id"] = (string)c["place_id"] }).ToArray());
                return Json(new JsonObject { ["status"] = predictions.Count > 0 ? "OK" : "ZERO_RESULTS", ["predictions"] = predictions });
            });
            app.MapGet("/maps/api/place/details/json", (string place_id) =>
            {
                var place = places.FirstOrDefault(p => (string)p["place_id"] == place_id);
                return place == null ? Json(new JsonObject { ["status"] = "NOT_FOUND" }) : Json(new JsonObject { ["status"] = "OK", ["result"] = place.DeepClone() });
            });
            app.MapGet("/maps/api/place/nearbysearch/json", (string location, int? radius, string type, string pagetoken) =>
            {
                int offset = 0;
                if (pagetoken != null)
                {
                    var token = Encoding.UTF8.GetString(Convert.FromBase64String(pagetoken)).Split(';');
                    if (token.Length != 4) return Json(new JsonObject { ["status"] = "INVALID_REQUEST", ["results"] = new JsonArray() });
                    (location, radius, type, offset) = (token[0], int.Parse(token[1]), token[2], int.Parse(token[3]));
                }
                var centre = LatLng(location);
                var types = (type ?? "").Split('|');
                var found = places.Where(p => p["types"].AsArray().Any(t => types.Contains((string)t)) && Km(centre, Location(p)) * 1000 <= (radius ?? 5000))
                    .OrderBy(p => Km(centre, Location(p))).ToList();
                // Google returns up to 20 results per page; pages hold 5 here, and the token is
                // Base64 of location;radius;type;offset, usable at once, whereas Google's token
                // becomes valid only after a short delay.
                const int pageSize = 5;
                var page = new JsonObject
                {
                    ["status"] = found.Count > 0 ? "OK" : "ZERO_RESULTS",
                    ["results"] = new JsonArray(found.Skip(offset).Take(pageSize).Select(p => p.DeepClone()).ToArray())
                };
                if (offset + pageSize < found.Count)
                    page["next_page_token"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join(";", location, radius ?? 5000, type, offset + pageSize)));
                return Json(page);
            });

            // Google Distance Matrix: great-circle distance, and a driving time at 30 km/h
            app.MapGet("/maps/api/distancematrix/json", (string origins, string destinations) =>
            {
                var rows = origins.Split('|').Select(o => (JsonNode)new JsonObject
                {
                    ["elements"] = new JsonArray(destinations.Split('|').Select(d =>
                    {
                        // Distance is the great-circle line and time assumes 30 km/h, where Google
                        // follows roads: 12 km gives 24 minutes, with texts "12,0 km" and "24
                        // minutes".
                        var km = Km(LatLng(o), LatLng(d));
                        var minutes = (int)Math.Ceiling(km / 30 * 60);
                        return (JsonNode)new JsonObject
                        {
                            ["status"] = "OK",
                            ["distance"] = new JsonObject { ["value"] = (int)(km * 1000), ["text"] = km.ToString("0.0", CultureInfo.GetCultureInfo("fr-FR")) + " km" },
                            ["duration"] = new JsonObject { ["value"] = minutes * 60, ["text"] = minutes + (minutes > 1 ? " minutes" : " minute") }
                        };
                    }).ToArray())
                }).ToArray();
                return Json(new JsonObject { ["status"] = "OK", ["rows"] = new JsonArray(rows) });
            });

            return app;
        }
    }
}

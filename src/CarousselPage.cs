/*
 * Builds a scrolling detail page from a Google Places details answer that the caller has already
 * fetched: one 200-high image per photo, then labels for name, address, phone and rating, and a
 * tappable link when the place has a web site. Only the photos load afterwards, from URLs built
 * with the key held in GetFileOnServer. CarousselPageClone builds exactly the same page.
 */
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ALSAVEX
{
    /// <summary>
    /// A place's details (Google Places details answer): photos, name, address, phone, web site, rating.
    /// </summary>
    public class CarousselPage : ContentPage
    {
        public CarousselPage(JObject place)
        {
            // The answer must hold a "result" object, since every field below is read from it.
            var result = place["result"];
            Title = (string)result["name"];

            var stack = new StackLayout { Padding = new Thickness(10, 10, 10, 10), Spacing = 10, BackgroundColor = Color.White };

            // A missing "photos" key gives null from the indexer, so the empty JArray lets the
            // loop run zero times.
            foreach (var photo in result["photos"] ?? new JArray())
            {
                stack.Children.Add(new Image
                {
                    Aspect = Aspect.AspectFill,
                    HeightRequest = 200,
                    Source = "https://maps.googleapis.com/maps/api/place/photo?maxwidth=400&photoreference=" + (string)photo["photo_reference"] + "&key=" + GetFileOnServer.google_key
                });
            }

            stack.Children.Add(new Label { Text = (string)result["name"], FontSize = 20, FontFamily = "avenir-roman", FontAttributes = FontAttributes.Bold, TextColor = Color.FromHex("146C53") });
            stack.Children.Add(new Label { Text = (string)result["formatted_address"], FontSize = 14, FontFamily = "avenir-roman", TextColor = Color.Black.MultiplyAlpha(0.8) });
            stack.Children.Add(new Label { Text = (string)result["formatted_phone_number"], FontSize = 14, FontFamily = "avenir-roman", TextColor = Color.Black.MultiplyAlpha(0.8) });
            // The numeric rating is cast to its text, so 4.5 shows as "★ 4.5"; with no rating only
            // the star shows.
            stack.Children.Add(new Label { Text = "★ " + (string)result["rating"], FontSize = 14, FontFamily = "avenir-roman", TextColor = Color.FromHex("fdce00"), FontAttributes = FontAttributes.Bold });

            var website = (string)result["website"];
            // A place without a web site gets no link label at all, rather than an empty one.
            if (!string.IsNullOrEmpty(website))
            {
                var web = new AwesomeHyperLinkLabel { Text = website, FontSize = 14, TextColor = Color.Blue.MultiplyAlpha(0.8) };
                var webTap = new TapGestureRecognizer();
                // The handler captures the local website, so a tap opens the address of this
                // page's own place.
                webTap.Tapped += async (sender, e) =>
                {
                    await Launcher.TryOpenAsync(website);
                };
                web.GestureRecognizers.Add(webTap);
                stack.Children.Add(web);
            }

            Content = new ScrollView { Content = stack };
        }
    }

    /// <summary>
    /// Takes the same JObject and only forwards it to the base constructor, so the page it builds
    /// is identical.
    /// </summary>
    public class CarousselPageClone : CarousselPage
    {
        public CarousselPageClone(JObject place) : base(place)
        {
        }
    }
}

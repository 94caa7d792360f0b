/*
 * Tabbed container with an embassy tab and a ministries tab, each given its own icon, search
 * results and token, with false passed to both. It reports a page view each time it appears.
 */
using ALSAVEX.Interfaces;
using Acr.UserDialogs;
using System.Collections.Generic;
using Xamarin.Forms;
using static ALSAVEX.TextSearchClass;

namespace ALSAVEX
{
    public class DiplomatiePage : TabbedPage
    {


        public DiplomatiePage(string icon_embassy, string icon_ministeres,  List<Result> textsearch_embassy, List<Result> textsearch_ministeres, string token_embassy, string token_ministere)
        {
            Title = AppRessources.Diplomatie;

            Children.Add(new EmbassyPage(icon_embassy, textsearch_embassy, token_embassy, false));
            Children.Add(new MinisteresPage(icon_ministeres, textsearch_ministeres, token_ministere, false));

        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            GASConnect.Track_App_Page("Ambassades / Ministères");
        }
    }

}

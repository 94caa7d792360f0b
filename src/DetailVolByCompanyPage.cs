/*
 * Tabbed page for one airline. It holds an arrivals tab and a departures tab, both given the
 * company title, plus a toolbar item that opens the airline's site in the system browser. SiteWeb
 * maps the title to an address by case-insensitive substring match, and the first matching rule
 * wins.
 */
using ALSAVEX.Database;
using ALSAVEX.Interfaces;
using Acr.UserDialogs;
using System;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class DetailVolByCompanyPage : TabbedPage
    {
        ToDoDatabase database;
        string url_company_ = "";
        string title_company_ = "";
        bool internet_;
        public DetailVolByCompanyPage(string title_company, string url_company, bool internet)
        {
            internet_ = internet;
            url_company_ = url_company;
            title_company_ = title_company;
            Title = title_company;


            // The address is looked up at tap time, not at construction. If SiteWeb returns
            // something that is not an absolute URI, including the empty string it returns on no
            // match, the Uri constructor throws. The catch then reports the error and shows an
            // alert.
            ToolbarItem site_web = new ToolbarItem("", Device.OnPlatform<string>("site_web.png", "site_web.png", "Assets/site_web.png"),
                    () => {

                        try
                        {
                            Device.OpenUri(new System.Uri(SiteWeb(title_company)));
                        }
                        catch(Exception ex)
                        {
                            GASConnect.Track_App_Exception(ex.Message, true);
                            UserDialogs.Instance.Alert(AppRessources.Error_processing,null, AppRessources.ConnectionAlertOkText);

                        }
                        

                    }, ToolbarItemOrder.Secondary, 1);

            ToolbarItems.Add(site_web);

            // The arrivals tab is added first, then the departures tab, so arrivals is the first
            // tab.
            Children.Add(new DetailVolByCompanyPageArrivee(title_company));
            Children.Add(new DetailVolByCompanyPageDepart(title_company));


        }
        /// <summary>
        /// Lowercases the name with the current culture and tests substrings in a fixed order,
        /// returning the first match. For example, a name containing both "france" and "klm" gets
        /// the "france" entry, because that test comes earlier. With no match the result is "". A
        /// null name throws on ToLower.
        /// </summary>
        public string SiteWeb(string name_company)
        {
            string url = "";
            if (name_company.ToLower().Contains("burkina"))
            {
                url = "http://www.air-burkina.com/";
            }
            else if (name_company.ToLower().Contains("d'ivoire"))
            {
                url = "http://www.aircotedivoire.com/";
            }
            else if (name_company.ToLower().Contains("france"))
            {
                url = "http://www.airfrance.tg/";
            }
            else if (name_company.ToLower().Contains("maroc"))
            {
                url = "https://www.royalairmaroc.com/";
            }
            else if (name_company.ToLower().Contains("asky"))
            {
                url = "http://www.flyasky.com/";
            }
            else if (name_company.ToLower().Contains("brussels"))
            {
                url = "https://www.brusselsairlines.com/";
            }
            else if (name_company.ToLower().Contains("ceiba"))
            {
                url = "http://www.fly-ceiba.com/";
            }
            else if (name_company.ToLower().Contains("delta"))
            {
                url = "delta.png";
            }
            else if (name_company.ToLower().Contains("ethiopian"))
            {
                url = "https://www.ethiopianairlines.com/";
            }
            else if (name_company.ToLower().Contains("kenya"))
            {
                url = "https://www.kenya-airways.com/";
            }
            else if (name_company.ToLower().Contains("klm"))
            {
                url = "klm.png";
            }
            else if (name_company.ToLower().Contains("portugal"))
            {
                url = "https://www.flytap.com/fr-fr/";
            }
            return url;
        }
      
            protected async override void OnAppearing()
        {
            base.OnAppearing();
        }

    }

   

}

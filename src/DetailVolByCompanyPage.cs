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


            ToolbarItem share = new ToolbarItem("", Device.OnPlatform<string>("site_web.png", "site_web.png", "Assets/site_web.png"),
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

            ToolbarItems.Add(share);

            Children.Add(new DetailVolByCompanyPageArrivee(title_company));
            Children.Add(new DetailVolByCompanyPageDepart(title_company));


        }
        public string SiteWeb(string name_company)
        {
            string icon = "";
            if (name_company.ToLower().Contains("burkina"))
            {
                icon = "http://www.air-burkina.com/";
            }
            else if (name_company.ToLower().Contains("d'ivoire"))
            {
                icon = "http://www.aircotedivoire.com/";
            }
            else if (name_company.ToLower().Contains("france"))
            {
                icon = "http://www.airfrance.tg/";
            }
            else if (name_company.ToLower().Contains("maroc"))
            {
                icon = "https://www.royalairmaroc.com/";
            }
            else if (name_company.ToLower().Contains("asky"))
            {
                icon = "http://www.flyasky.com/";
            }
            else if (name_company.ToLower().Contains("brussels"))
            {
                icon = "https://www.brusselsairlines.com/";
            }
            else if (name_company.ToLower().Contains("ceiba"))
            {
                icon = "http://www.fly-ceiba.com/";
            }
            else if (name_company.ToLower().Contains("delta"))
            {
                icon = "delta.png";
            }
            else if (name_company.ToLower().Contains("ethiopian"))
            {
                icon = "https://www.ethiopianairlines.com/";
            }
            else if (name_company.ToLower().Contains("kenya"))
            {
                icon = "https://www.kenya-airways.com/";
            }
            else if (name_company.ToLower().Contains("klm"))
            {
                icon = "klm.png";
            }
            else if (name_company.ToLower().Contains("portugal"))
            {
                icon = "https://www.flytap.com/fr-fr/";
            }
            return icon;
        }
      
            protected async override void OnAppearing()
        {
            base.OnAppearing();
        }

    }

   

}

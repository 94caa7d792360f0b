namespace ALSAVEX {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppRessources_fr {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppRessources_fr() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ALSAVEX.AppRessources.fr", typeof(AppRessources_fr).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre message a été envoyé avec succès..
        /// </summary>
        internal static string send_message_successful {
            get {
                return ResourceManager.GetString("send_message_successful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à champ necessaire.
        /// </summary>
        internal static string field_required {
            get {
                return ResourceManager.GetString("field_required", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Autre.
        /// </summary>
        internal static string others {
            get {
                return ResourceManager.GetString("others", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Consulter notre site internet.
        /// </summary>
        internal static string web_site {
            get {
                return ResourceManager.GetString("web_site", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Conseil.
        /// </summary>
        internal static string conseil {
            get {
                return ResourceManager.GetString("conseil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Promotion du tourisme.
        /// </summary>
        internal static string tourisme {
            get {
                return ResourceManager.GetString("tourisme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Service +.
        /// </summary>
        internal static string service_plus {
            get {
                return ResourceManager.GetString("service_plus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Détail du vol.
        /// </summary>
        internal static string detail_vol {
            get {
                return ResourceManager.GetString("detail_vol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mise à jour :.
        /// </summary>
        internal static string update_on {
            get {
                return ResourceManager.GetString("update_on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à à.
        /// </summary>
        internal static string update_at {
            get {
                return ResourceManager.GetString("update_at", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Envoyer.
        /// </summary>
        internal static string send_message {
            get {
                return ResourceManager.GetString("send_message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom et / ou prénoms.
        /// </summary>
        internal static string nom_prenoms {
            get {
                return ResourceManager.GetString("nom_prenoms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre message.
        /// </summary>
        internal static string Your_message {
            get {
                return ResourceManager.GetString("Your_message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Noter l&apos;application.
        /// </summary>
        internal static string noter_app {
            get {
                return ResourceManager.GetString("noter_app", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez confirmer votre adresse e-mail en lisant la copie de votre message que nous venons de vous envoyer..
        /// </summary>
        internal static string leave_message_description {
            get {
                return ResourceManager.GetString("leave_message_description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Laisser un message.
        /// </summary>
        internal static string leave_message {
            get {
                return ResourceManager.GetString("leave_message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le Directeur Général.
        /// </summary>
        internal static string directeur_general {
            get {
                return ResourceManager.GetString("directeur_general", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Direction Générale.
        /// </summary>
        internal static string direction_generale {
            get {
                return ResourceManager.GetString("direction_generale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Direction Commerciale.
        /// </summary>
        internal static string direction_commerciale {
            get {
                return ResourceManager.GetString("direction_commerciale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Verification de la connexion internet.
        /// </summary>
        internal static string enquete_integre {
            get {
                return ResourceManager.GetString("enquete_integre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Verification en cours&apos;.
        /// </summary>
        internal static string data_load {
            get {
                return ResourceManager.GetString("data_load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chargement en cours.
        /// </summary>
        internal static string data_load2 {
            get {
                return ResourceManager.GetString("data_load2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez passer cette étape
        ///en cliquant sur le bouton &quot;Passer&quot;.
        /// </summary>
        internal static string data_load3 {
            get {
                return ResourceManager.GetString("data_load3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Afficher l&apos;itinéraire.
        /// </summary>
        internal static string Show_route {
            get {
                return ResourceManager.GetString("Show_route", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Derniers événements.
        /// </summary>
        internal static string Events {
            get {
                return ResourceManager.GetString("Events", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Masquer l&apos;itinéraire.
        /// </summary>
        internal static string Hide_route {
            get {
                return ResourceManager.GetString("Hide_route", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Itinéraire.
        /// </summary>
        internal static string Route {
            get {
                return ResourceManager.GetString("Route", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de traitement.
        /// </summary>
        internal static string Error_processing {
            get {
                return ResourceManager.GetString("Error_processing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réalisé par.
        /// </summary>
        internal static string Directed_By {
            get {
                return ResourceManager.GetString("Directed_By", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Diplomatie.
        /// </summary>
        internal static string Diplomatie {
            get {
                return ResourceManager.GetString("Diplomatie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ambassades.
        /// </summary>
        internal static string Embassy {
            get {
                return ResourceManager.GetString("Embassy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Charger la suite.
        /// </summary>
        internal static string Next_Page {
            get {
                return ResourceManager.GetString("Next_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 350 Km de DAKAR - LOMPOUL.
        /// </summary>
        internal static string Trajet {
            get {
                return ResourceManager.GetString("Trajet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 385 Km de LOMPOUL - ORKADIERE.
        /// </summary>
        internal static string Trajet2 {
            get {
                return ResourceManager.GetString("Trajet2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Trajet aérien Dakar - Orkadière.
        /// </summary>
        internal static string Trajet3 {
            get {
                return ResourceManager.GetString("Trajet3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ville.
        /// </summary>
        internal static string Ville {
            get {
                return ResourceManager.GetString("Ville", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choisissez les villes qui vous intersèsse.
        /// </summary>
        internal static string Search_cities {
            get {
                return ResourceManager.GetString("Search_cities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez ajouter plus de villes dans Paramètre &gt; Ville.
        /// </summary>
        internal static string Search_cities2 {
            get {
                return ResourceManager.GetString("Search_cities2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez ajouter plus des services de l&apos;aéroport dans Paramètre &gt; Services.
        /// </summary>
        internal static string Search_cities3 {
            get {
                return ResourceManager.GetString("Search_cities3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Heure GMT +.
        /// </summary>
        internal static string UTC {
            get {
                return ResourceManager.GetString("UTC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Disponible.
        /// </summary>
        internal static string Available {
            get {
                return ResourceManager.GetString("Available", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ministère.
        /// </summary>
        internal static string Ministry {
            get {
                return ResourceManager.GetString("Ministry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Compagnies aériennes.
        /// </summary>
        internal static string Compagnies_aeriennes {
            get {
                return ResourceManager.GetString("Compagnies_aeriennes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Passenger handling services.
        /// </summary>
        internal static string Passenger_services {
            get {
                return ResourceManager.GetString("Passenger_services", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Programme des vols.
        /// </summary>
        internal static string Flight_schedule {
            get {
                return ResourceManager.GetString("Flight_schedule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hotels.
        /// </summary>
        internal static string Hotels {
            get {
                return ResourceManager.GetString("Hotels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Restaurants.
        /// </summary>
        internal static string Restaurants {
            get {
                return ResourceManager.GetString("Restaurants", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Météo.
        /// </summary>
        internal static string Meteo {
            get {
                return ResourceManager.GetString("Meteo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Annuler.
        /// </summary>
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Localisation.
        /// </summary>
        internal static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Immobilier.
        /// </summary>
        internal static string Immobilier {
            get {
                return ResourceManager.GetString("Immobilier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à News.
        /// </summary>
        internal static string News {
            get {
                return ResourceManager.GetString("News", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choisissez la journée.
        /// </summary>
        internal static string Choose_day {
            get {
                return ResourceManager.GetString("Choose_day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aujourd&apos;hui.
        /// </summary>
        internal static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Demain.
        /// </summary>
        internal static string Tommorrow {
            get {
                return ResourceManager.GetString("Tommorrow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Jour.
        /// </summary>
        internal static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Heure.
        /// </summary>
        internal static string Hour {
            get {
                return ResourceManager.GetString("Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pression.
        /// </summary>
        internal static string Pressure {
            get {
                return ResourceManager.GetString("Pressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Humidité.
        /// </summary>
        internal static string Humidity {
            get {
                return ResourceManager.GetString("Humidity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choisissez ville.
        /// </summary>
        internal static string Choose_city {
            get {
                return ResourceManager.GetString("Choose_city", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléphone.
        /// </summary>
        internal static string Contacts_info {
            get {
                return ResourceManager.GetString("Contacts_info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Météo automatique entre 3:20 à 18:00.
        /// </summary>
        internal static string Temp_Page_message {
            get {
                return ResourceManager.GetString("Temp_Page_message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vols.
        /// </summary>
        internal static string Vols_menu {
            get {
                return ResourceManager.GetString("Vols_menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à A-propos.
        /// </summary>
        internal static string Credits_menu {
            get {
                return ResourceManager.GetString("Credits_menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parking Taxi.
        /// </summary>
        internal static string Parking_menu {
            get {
                return ResourceManager.GetString("Parking_menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Transport.
        /// </summary>
        internal static string Transport_menu {
            get {
                return ResourceManager.GetString("Transport_menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Publicités.
        /// </summary>
        internal static string Publicites_menu {
            get {
                return ResourceManager.GetString("Publicites_menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contacts.
        /// </summary>
        internal static string Contacts_menu {
            get {
                return ResourceManager.GetString("Contacts_menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retour.
        /// </summary>
        internal static string BackButtonTitle {
            get {
                return ResourceManager.GetString("BackButtonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Menu.
        /// </summary>
        internal static string MainPageTitle {
            get {
                return ResourceManager.GetString("MainPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Partager.
        /// </summary>
        internal static string Share {
            get {
                return ResourceManager.GetString("Share", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Arrivées.
        /// </summary>
        internal static string ArriveePageTitle {
            get {
                return ResourceManager.GetString("ArriveePageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Recherchez un vol d&apos;arrivée.
        /// </summary>
        internal static string SearchArrivee {
            get {
                return ResourceManager.GetString("SearchArrivee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chargement des vols en cours.
        /// </summary>
        internal static string MessageLoading {
            get {
                return ResourceManager.GetString("MessageLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez passer cette étape
        ///en cliquant sur le bouton &quot;Passer&quot;.
        /// </summary>
        internal static string MessageLoading2 {
            get {
                return ResourceManager.GetString("MessageLoading2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vérifiez votre connexion internet et réessayez.
        /// </summary>
        internal static string ConnectionAlertMessage {
            get {
                return ResourceManager.GetString("ConnectionAlertMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur.
        /// </summary>
        internal static string ConnectionAlertTitle {
            get {
                return ResourceManager.GetString("ConnectionAlertTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ok.
        /// </summary>
        internal static string ConnectionAlertOkText {
            get {
                return ResourceManager.GetString("ConnectionAlertOkText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Départs.
        /// </summary>
        internal static string DepartsPageTitle {
            get {
                return ResourceManager.GetString("DepartsPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher un avol de départ.
        /// </summary>
        internal static string SearchDepart {
            get {
                return ResourceManager.GetString("SearchDepart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cliquez pour voir les détails.
        /// </summary>
        internal static string FlightInfo1 {
            get {
                return ResourceManager.GetString("FlightInfo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Plus des infos.
        /// </summary>
        internal static string FlightInfo2 {
            get {
                return ResourceManager.GetString("FlightInfo2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Restaurants &amp; Boutiques.
        /// </summary>
        internal static string restaurants_boutiques {
            get {
                return ResourceManager.GetString("restaurants_boutiques", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parking Taxi.
        /// </summary>
        internal static string parking_taxi {
            get {
                return ResourceManager.GetString("parking_taxi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Espace Publicitaire.
        /// </summary>
        internal static string espace_pub {
            get {
                return ResourceManager.GetString("espace_pub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Salon VIP.
        /// </summary>
        internal static string salon_vip {
            get {
                return ResourceManager.GetString("salon_vip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mise à jour application.
        /// </summary>
        internal static string update {
            get {
                return ResourceManager.GetString("update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une mise à jour est disponible.
        /// </summary>
        internal static string update_message {
            get {
                return ResourceManager.GetString("update_message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mise à jour .
        /// </summary>
        internal static string updated {
            get {
                return ResourceManager.GetString("updated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Plus tard.
        /// </summary>
        internal static string updated_later {
            get {
                return ResourceManager.GetString("updated_later", resourceCulture);
            }
        }
    }
}

/*
 * Builds a white page that shows the items returned by EspacePub.GetMenuItems in a ListView, each
 * row drawn by ViewCellEspacePub, followed by a centered contact text and a tappable "Voir Plus"
 * label that opens a web page through Launcher. Every control is created and stacked once in the
 * constructor, and pull-to-refresh is turned off, so nothing on the page reloads the list after it
 * is shown.
 */
using System;
using ALSAVEX.Database;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class EspacePubPage : ContentPage
    {
        ListView refreshList;
        ToDoDatabase database;
        ActivityIndicator activity_;

        public string type_ = "";
        private bool web_Select_ = false;

        EspacePub espace_pub = new EspacePub();
        public EspacePubPage()
        {
            database = new ToDoDatabase();

            Title = AppRessources.espace_pub;

            refreshList = new ListView();

            // The items are read once here and bound directly as the ItemsSource.
            refreshList.ItemsSource = espace_pub.GetMenuItems();

            refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellEspacePub));

            refreshList.SeparatorVisibility = SeparatorVisibility.Default;
            refreshList.SeparatorColor = Color.FromHex("#ddd");

            refreshList.BackgroundColor = Color.Transparent;
            refreshList.RowHeight = 100;

            refreshList.IsPullToRefreshEnabled = false;
            // HasUnevenRows lets each ViewCellEspacePub row take its own height.
            refreshList.HasUnevenRows = true;

            // Clearing SelectedItem on each selection keeps a tapped row from staying highlighted
            // and lets the same row be selected again; setting it to null raises ItemSelected once
            // more, and this handler simply clears it again.
            refreshList.ItemSelected += (sender, e) =>
            {
                var v = (ListView)sender;

                v.SelectedItem = null;
            };

            AwesomeHyperLinkLabel info = new AwesomeHyperLinkLabel
            {
                FontSize = 16,
                FontFamily = "avenir-roman",
                TextColor = Color.Black.MultiplyAlpha(0.8),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                FontAttributes = FontAttributes.Bold,
                Text = "Pour plus d’informations, contactez :\nLa Direction Commerciale\nTel: (+228) 00 00 00 00"
            };

            Label more_info = new Label
            {
                FontSize = 16,
                FontFamily = "avenir-roman",
                TextColor = Color.Blue.MultiplyAlpha(0.8),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                LineBreakMode = LineBreakMode.WordWrap,
                Text = "Voir Plus"
            };

            TapGestureRecognizer labelTapGestureRecognizer = new TapGestureRecognizer();
            // TryOpenAsync returns a bool saying whether the link could be opened; the result is
            // not checked, so nothing is shown to the user when no app handles it.
            labelTapGestureRecognizer.Tapped += async (sender, e) =>
            {
                await Launcher.TryOpenAsync("https://airport-info.example/professionnels/espaces-publicitaires-2/");
            };
            more_info.GestureRecognizers.Add(labelTapGestureRecognizer);

            // The list, the contact text and the link are stacked top to bottom in that order.
            StackLayout st = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { refreshList,info,more_info }
            };

            Content = st;

            this.BackgroundColor = Color.White;
        }
    }
}

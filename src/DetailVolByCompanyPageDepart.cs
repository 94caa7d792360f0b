using System;

using Xamarin.Essentials;
using Xamarin.Forms;
using ALSAVEX.Database;
using Newtonsoft.Json;
using System.Net.Http;
using ALSAVEX.Interfaces;
using Realms;

namespace ALSAVEX
{
	public class DetailVolByCompanyPageDepart : ContentPage
	{
		ToDoDatabase database;
		SearchBar searchBar1;

		public ListView refreshList;
		private string title_Company_;

		public bool check_recup = false;

		public DetailVolByCompanyPageDepart(string title_company)
		{
			// Stored because RefreshItems has no parameter and must query the same company as the
			// constructor.
			title_Company_ = title_company;
			Title = AppRessources.DepartsPageTitle;
			if (Device.OS == TargetPlatform.iOS) Icon = "ic_flight_takeoff_white_18pt";
			database = new ToDoDatabase();

			refreshList = new ListView();

			refreshList.ItemsSource = database.GetVolByCompanyDepart(title_company);

			refreshList.ItemTemplate = new DataTemplate(typeof(ViewCellCompanyDepart));

			refreshList.SeparatorVisibility = SeparatorVisibility.Default;

			refreshList.SeparatorColor = Color.FromHex("#ddd");

			refreshList.BackgroundColor = Color.White;

			refreshList.IsPullToRefreshEnabled = true;

			refreshList.HasUnevenRows = true;


			refreshList.Refreshing += (sender, e) => RefreshItems();

			refreshList.ItemSelected += (sender, e) =>
			{
				var l = (ListView)sender;

				// Selection is cleared as soon as it is made, so rows act as plain display lines.
				l.SelectedItem = null;
			};

			var layout = new StackLayout();

			layout.Children.Add(refreshList);

			Content = layout;

			BackgroundColor = Color.Transparent;

		}
		public void RefreshItems()
		{
			try
			{
				// The database call is synchronous, so the indicator is cleared in the same call,
				// which ends a user-started pull-to-refresh.
				refreshList.IsRefreshing = true;

				refreshList.ItemsSource = database.GetVolByCompanyDepart(title_Company_);

				refreshList.IsRefreshing = false;
			}
			catch (Exception e)
			{
				// Resetting here stops the spinner from hanging when the query throws; the message
				// is then sent to tracking, not rethrown.
				refreshList.IsRefreshing = false;
				GASConnect.Track_App_Exception(e.Message, false);
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			RefreshItems();
		}
		private void OnRefreshRequested(object sender, EventArgs e)
		{
			RefreshItems();
		}


	}
}

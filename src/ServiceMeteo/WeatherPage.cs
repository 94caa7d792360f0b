/*
 * Shows the weather forecast for one city from forecast entries passed in by the caller. A header
 * grid describes one entry, and a list shows every entry for the chosen day. The constructor
 * builds the labels, grid and list, then fills them from today's entries. The toolbar item opens
 * an action sheet whose buttons call Get with a day offset from 0 to 4; Get filters the stored
 * entries again and refills the same controls. Tapping a list row copies that entry into the
 * header and clears the selection; a day with no entries hides the grid and list and shows a
 * placeholder image and label.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using Xamarin.Forms;

using Newtonsoft.Json;
using System.Linq;
using HtmlAgilityPack;
using Acr.UserDialogs;

namespace ALSAVEX
{
    /// <summary>
    /// The controls below are created once in the constructor and reused on every refresh, so Get
    /// and the selection handlers only change their text, image source, color and visibility.
    /// </summary>
    public class WeatherPage : ContentPage
    {


		ListView refreshList;

		/// <summary>
		/// Holds the full forecast passed to the constructor. Get filters it again for each day
		/// choice, so it must stay the complete set and not a filtered one.
		/// </summary>
		List<Weather.ListWeather2> result_;

		Label ville_name;
		Label temp_min_max;

		Label pressure;


		Label humidity;

		Label date;
		Label description;
		Label heure;

		Label temperature;

		Image image;

		Image image_temp;
		Label label;

		StackLayout stack_temperature;
		StackLayout stack_date;
		StackLayout stack_description;
		StackLayout stack_humidity;
		StackLayout stack_pressure;
		StackLayout stack_heure;

		BoxView bv_date;
		BoxView bv_humdity;
		BoxView bv_pressure;
		BoxView bv_heure;


		Grid grid1;

		/// <summary>
		/// ville becomes the city label text, meteo_name the page title, and result is kept in
		/// result_. Each entry must supply dt_txt, icon, temp, temp_min, temp_max, pressure,
		/// humidity and description; a null description makes ToUpperInvariant throw, which ends in
		/// the catch below.
		/// </summary>
		public WeatherPage(string ville,List<Weather.ListWeather2> result,string meteo_name)
        {
			result_ = result;
			this.Title = meteo_name;

			// The action runs on each tap, so the day names are recomputed from the clock at that
			// moment.
			ToolbarItem item_ville = new ToolbarItem (AppRessources.Choose_day
				, "Calendar"
				, async () => {
					try
					{
						ActionSheetConfig cfg = new ActionSheetConfig()
						 .SetTitle(AppRessources.Choose_day + " : ");
						List<string> day_names = new List<string>();
                   CultureInfo ci = new CultureInfo(CultureInfo.CurrentCulture.ToString());
						// Collects the names of the next four days, offsets 1 to 4. On a Monday
						// the array is Tuesday, Wednesday, Thursday, Friday, so list[1] is the day
						// two ahead and matches Get(2), and list[3] matches Get(4).
						for(int i = 1 ; i <= 4;i++)
						{

							day_names.Add(ci.DateTimeFormat.GetDayName(DateTime.Now.AddDays(i).DayOfWeek));

						}
                   string[] list = day_names.ToArray();

						// Today and tomorrow use fixed resource strings instead of day names; each
						// button passes its offset from today to Get.
						cfg.Add(AppRessources.Today, () =>
						{

							Get(0);
						});

						cfg.Add(AppRessources.Tommorrow, () =>
						{

							Get(1);
						});

						
						cfg.Add(list[1], () =>
						{

							Get(2);
						});

					
						cfg.Add(list[2], () =>
						{

							Get(3);
						});

					
						cfg.Add(list[3], () =>
						{

							Get(4);
						});

					  
						// Device.OnPlatform takes the iOS action first, then Android, then Windows
						// Phone. iOS gets a cancel button, Android shows the same text as a
						// destructive button, and the empty third action adds nothing.
						Device.OnPlatform(() =>
						{
							cfg.SetCancel(AppRessources.Cancel);
						},() =>
						{
							cfg.SetDestructive(AppRessources.Cancel);
						},
						() =>
						{
						});

						  
						// The sheet is shown without awaiting it. The chosen button's callback
						// runs Get later, outside this try block, so exceptions raised there are
						// not caught here.
						UserDialogs.Instance.ActionSheet(cfg);

					}
					catch (Exception ex)
					{
						await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
						ALSAVEX.Interfaces.GASConnect.Track_App_Exception(ex.Message, true);
					}
				}
				, ToolbarItemOrder.Primary
				, 1);

				item_ville.IsDestructive = false;
			ToolbarItems.Add(item_ville);

			ville_name = new Label
			{
				FontSize = 20,
				FontFamily = "avenir-roman",
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				FontAttributes = FontAttributes.Bold,
				Text = ville
			};


			temp_min_max = new Label
			{
				FontSize = 14,
				FontFamily = "avenir-roman",
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.Center,
				FontAttributes = FontAttributes.Bold
			};


			pressure = new Label
			{
				FontSize = 15,
				FontFamily = "avenir-roman",
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.End,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.End,
				FontAttributes = FontAttributes.Bold
			};



			humidity = new Label
			{
				FontSize = 15,
				FontFamily = "avenir-roman",
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.End,
				FontAttributes = FontAttributes.Bold
			};


			date = new Label
			{
				FontSize = 14,
				FontFamily = "avenir-roman",
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.End,
				FontAttributes = FontAttributes.Bold,
				LineBreakMode = LineBreakMode.WordWrap
			};


			description = new Label
			{
				FontSize = 17,
				FontFamily = "avenir-roman",
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.Center,
				FontAttributes = FontAttributes.Bold
			};

			heure = new Label
			{
				FontSize = 15,
				FontFamily = "avenir-roman",
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.End,
				FontAttributes = FontAttributes.Bold
			};

			bv_heure = new BoxView
			{
				HeightRequest = 1,
				Color = Color.Yellow
			};

			stack_heure = new StackLayout
			{
				Children = { heure, bv_heure },
				Padding = new Thickness(0, 0, 0, 10),
				VerticalOptions = LayoutOptions.EndAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};

			image = new Image
			{
				HeightRequest = 100,
				WidthRequest = 100,
				HorizontalOptions = LayoutOptions.Center
			};

			temperature = new Label
			{
				FontSize = 35,
				FontFamily = "avenir-roman",
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.StartAndExpand,
				FontAttributes = FontAttributes.Bold
			};

			stack_temperature = new StackLayout
			{
				Children = { temperature },
				Padding = new Thickness(0, 0, 0, 10),
				VerticalOptions = LayoutOptions.EndAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};


			bv_date = new BoxView
			{
				HeightRequest = 1,
				Color = Color.Red
			};

			stack_date = new StackLayout
			{
				Children = { date, bv_date },
				Padding = new Thickness(0, 0, 0, 10),
				VerticalOptions = LayoutOptions.EndAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};

			bv_pressure = new BoxView
			{
				HeightRequest = 1,
				Color = Color.Yellow
			};

			stack_pressure = new StackLayout
			{
				Children = { pressure, bv_pressure },
				Padding = new Thickness(0, 0, 0, 10),
				VerticalOptions = LayoutOptions.EndAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};


			bv_humdity = new BoxView
			{
				HeightRequest = 1,
				Color = Color.Red
			};

			stack_humidity = new StackLayout
			{
				Children = { humidity, bv_humdity },
				Padding = new Thickness(0, 0, 0, 10),
				VerticalOptions = LayoutOptions.EndAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};

			stack_description = new StackLayout
			{
				Children = { description },
				Padding = new Thickness(0, 0, 0, 0),
				VerticalOptions = LayoutOptions.EndAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};

			// Only one auto-sized row and one auto-sized column are declared. The children below
			// are placed with Children.Add(view, column, row) into columns 0 and 1 and rows 0 to
			// 3.
			RowDefinition rd = new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) };
			ColumnDefinition cd = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) };

		
			grid1 = new Grid
			{
				HorizontalOptions = LayoutOptions.Fill,
				Padding = new Thickness(16, 6, 16, 6)
			};
			grid1.RowDefinitions.Add(rd);
			grid1.ColumnDefinitions.Add(cd);



			// The left column holds description, icon, temperature and min/max. The right column
			// holds date, pressure, humidity and time, each with its colored rule underneath.
			grid1.Children.Add(stack_description, 0, 0);
			grid1.Children.Add(stack_date, 1, 0);
			grid1.Children.Add(image, 0, 1);
			grid1.Children.Add(stack_pressure, 1, 1);
			grid1.Children.Add(stack_temperature, 0, 2);
			grid1.Children.Add(stack_humidity, 1, 2);
			grid1.Children.Add(stack_heure, 1, 3);
			grid1.Children.Add(temp_min_max, 0, 3);


			// The placeholder image and label start hidden and appear only when the chosen day has
			// no entries.
			image_temp = new Image
			{
				Source = "light_rain.png",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};

			label = new Label
			{
				Text = AppRessources.Available,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				FontAttributes = FontAttributes.Bold,
				FontSize = 20,
				TextColor = Color.White
			};


			label.IsVisible = false;
			image_temp.IsVisible = false;



			// Each row is built by ViewCellWeather from one entry. HasUnevenRows lets each cell
			// size itself, and pull to refresh is off.
			refreshList = new ListView
			{
				ItemTemplate = new DataTemplate(typeof(ViewCellWeather)),
				SeparatorVisibility = SeparatorVisibility.None,
				SeparatorColor = Color.FromHex("#ddd"),
				BackgroundColor = Color.White,
				IsPullToRefreshEnabled = false,
				HasUnevenRows = true,

			};

			try
			{
				// Today's entries are matched on day of month alone against the device clock,
				// while Get compares full dates for later days. FindAll keeps the original order,
				// so datas[0] is the first matching entry in result.
				List<Weather.ListWeather2> list = result.FindAll(x => x.dt_txt.Day == DateTimeOffset.Now.Day);

				if (list.Count > 0)
				{

					Weather.ListWeather2[] datas = list.ToArray();

					// A culture built from the current culture's name gives localized day names,
					// such as "lundi" under fr-FR.
					CultureInfo cul_1 = new CultureInfo(CultureInfo.CurrentCulture.ToString());

					string day_ = cul_1.DateTimeFormat.GetDayName(datas[0].dt_txt.DayOfWeek);

					// Joins the Day resource, the localized day name and the day of month.
					date.Text = AppRessources.Day + " : " + day_ + " " + datas[0].dt_txt.Day.ToString();

					image.Source = datas[0].icon;

					temperature.Text = datas[0].temp.ToString() + "°C";

					// The threshold is 30 °C. A value of 30 or more shows red at 80 percent alpha,
					// and anything lower shows the dark green, so 29.9 stays green.
					if (datas[0].temp >= 30)
					{
						temperature.TextColor = Color.Red.MultiplyAlpha(0.8);

					}


					else if (datas[0].temp < 30)
					{

						temperature.TextColor = Color.FromHex("146C53");
					}

					// Shows the minimum then the maximum, for example 18/25°C.
					temp_min_max.Text = datas[0].temp_min.ToString() + "/" + datas[0].temp_max.ToString() + "°C";

					// "T" is the long time pattern of the current culture, such as 15:00:00.
					heure.Text = AppRessources.Hour + " : " + datas[0].dt_txt.ToString("T");

					pressure.Text = AppRessources.Pressure + " : " + datas[0].pressure.ToString() + " hPa";

					humidity.Text = AppRessources.Humidity + " : " + datas[0].humidity.ToString() + " %";

					description.Text = datas[0].description.ToUpperInvariant();





				
					// The list gets the same filtered entries, so its first row matches the header
					// until a row is tapped.
					refreshList.ItemsSource = list;
				}

				else

				{


					// With no entries for today, the grid and list are hidden and the placeholder
					// appears. Get makes them visible again when a later choice has data.
					refreshList.IsVisible = false;
					grid1.IsVisible = false;


					label.IsVisible = true;
					image_temp.IsVisible = true;



				}
			}

			catch (Exception ex)
			{
				// A constructor cannot await, so the alert task is started without waiting for it,
				// and the page is still built below.
				DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
				ALSAVEX.Interfaces.GASConnect.Track_App_Exception(ex.Message, true);
			}

			refreshList.ItemSelected += async (object sender, SelectedItemChangedEventArgs e) =>

			{

				// Clearing SelectedItem at the end raises ItemSelected again with null; this
				// return ends that second call.
				if (e.SelectedItem == null)
				{
					return;
				}

				try
				{





					// The header is filled from the tapped entry with the same steps as the
					// initial fill, so both places must be changed together.
					Weather.ListWeather2 datas = e.SelectedItem as Weather.ListWeather2;

					CultureInfo cul_1 = new CultureInfo(CultureInfo.CurrentCulture.ToString());

					string day_ = cul_1.DateTimeFormat.GetDayName(datas.dt_txt.DayOfWeek);

					date.Text = AppRessources.Day + " : " + day_ + " " + datas.dt_txt.Day.ToString();

					image.Source = datas.icon;

					temperature.Text = datas.temp.ToString() + "°C";

					if (datas.temp >= 30)
					{
						temperature.TextColor = Color.Red.MultiplyAlpha(0.8);

					}


					else if (datas.temp < 30)
					{

						temperature.TextColor = Color.FromHex("146C53");
					}

					temp_min_max.Text = datas.temp_min.ToString() + "/" + datas.temp_max.ToString() + "°C";

					heure.Text = AppRessources.Hour + " : " + datas.dt_txt.ToString("T");

					pressure.Text = AppRessources.Pressure + " : " + datas.pressure.ToString() + " hPa";

					humidity.Text = AppRessources.Humidity + " : " + datas.humidity.ToString() + " %";

					description.Text = datas.description.ToUpperInvariant();

				}
				catch (Exception ex)
				{
					await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
					ALSAVEX.Interfaces.GASConnect.Track_App_Exception(ex.Message, true);
				}


				// The selection is cleared after the header update and outside the try, so the
				// same row can be tapped again and keeps no highlight.
				var list = (ListView)sender;
				list.SelectedItem = null;

			};



			BackgroundColor = Color.FromHex("#318EE8");


			// The vertical order is header grid, city name, forecast list, then placeholder image
			// and label.
			var stack_top = new StackLayout
				{
					Children = { grid1,ville_name,refreshList,image_temp,label }
				};

			Content = stack_top;

        }

		/// <summary>
		/// Filters result_ for the day i days from now (0 to 4 from the picker). It refills the
		/// header from the first match and the list with all matches, or hides both when nothing
		/// matches. Offset 0 compares day of month; other offsets compare the date, so i = 2 on the
		/// 14th keeps entries dated the 16th.
		/// </summary>
		public void Get(int i)
		{
			List<Weather.ListWeather2> list = new List<Weather.ListWeather2>();

			if (i == 0)
			{

				list = result_.FindAll(x => x.dt_txt.Day == DateTimeOffset.Now.Day);
			}


			else
			{
				list = result_.FindAll(x => x.dt_txt.Date == DateTimeOffset.Now.Date.AddDays(i));
			}

			if (list.Count > 0)
			{

				// Visibility is reset here because an earlier empty day may have hidden the grid
				// and list.
				refreshList.IsVisible = true;
				grid1.IsVisible = true;


				label.IsVisible = false;
				image_temp.IsVisible = false;
				Weather.ListWeather2[] datas = list.ToArray();

				CultureInfo cul_1 = new CultureInfo(CultureInfo.CurrentCulture.ToString());

				string day_ = cul_1.DateTimeFormat.GetDayName(datas[0].dt_txt.DayOfWeek);

				date.Text = AppRessources.Day + " : " + day_ + " " + datas[0].dt_txt.Day.ToString();

				image.Source = datas[0].icon;

				temperature.Text = datas[0].temp.ToString() + "°C";

				if (datas[0].temp >= 30)
				{
					temperature.TextColor = Color.Red.MultiplyAlpha(0.8);

				}


				else if (datas[0].temp < 30)
				{

					temperature.TextColor = Color.FromHex("146C53");
				}

				temp_min_max.Text = datas[0].temp_min.ToString() + "/" + datas[0].temp_max.ToString() + "°C";

				heure.Text = AppRessources.Hour + " : " + datas[0].dt_txt.ToString("T");

				pressure.Text = AppRessources.Pressure + " : " + datas[0].pressure.ToString() + " hPa";

				humidity.Text = AppRessources.Humidity + " : " + datas[0].humidity.ToString() + " %";

				description.Text = datas[0].description.ToUpperInvariant();


				// Replacing ItemsSource rebuilds the rows for the new day.
				refreshList.ItemsSource = list;

			}
			else
			{

				refreshList.IsVisible = false;
				grid1.IsVisible = false;


				label.IsVisible = true;
				image_temp.IsVisible = true;
			}

		}



		/// <summary>
		/// Builds the same day action sheet as the toolbar item, passing offsets 0 to 4 to Get. As
		/// async void it can await the alert in the catch, but callers cannot observe its
		/// completion.
		/// </summary>
		private async void ShowDayPicker()
		{

			try
			{
				ActionSheetConfig cfg = new ActionSheetConfig()
				 .SetTitle(AppRessources.Choose_day + " : ");
				List<string> day_names = new List<string>();
				CultureInfo ci = new CultureInfo(CultureInfo.CurrentCulture.ToString());
				for (int i = 1; i <= 4; i++)
				{

					day_names.Add(ci.DateTimeFormat.GetDayName(DateTime.Now.AddDays(i).DayOfWeek));

				}
				string[] list = day_names.ToArray();

				cfg.Add(AppRessources.Today, () =>
			{

					Get(0);
				});

				cfg.Add(AppRessources.Tommorrow, () =>
				{

					Get(1);
				});


				cfg.Add(list[1], () =>
			{

					Get(2);
				});


				cfg.Add(list[2], () =>
			{

					Get(3);
				});


				cfg.Add(list[3], () =>
			{

					Get(4);
				});


				Device.OnPlatform(() =>
				{
					cfg.SetCancel(AppRessources.Cancel);
				}, () =>
			{
					cfg.SetDestructive(AppRessources.Cancel);
				},
					() =>
					{
					});


				UserDialogs.Instance.ActionSheet(cfg);
			}
			catch (Exception ex)
			{
				await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
				ALSAVEX.Interfaces.GASConnect.Track_App_Exception(ex.Message, true);
			}
		}



		/// <summary>
		/// Follows the same steps as the ItemSelected lambda in the constructor, with a handler
		/// signature. It ignores the null selection it causes, copies the tapped entry into the
		/// header, then clears the selection.
		/// </summary>
		private async void OnForecastSelected(object sender, SelectedItemChangedEventArgs e)
		{

			if (e.SelectedItem == null)
			{
				return;
			}

			try
			{

				Weather.ListWeather2 datas = e.SelectedItem as Weather.ListWeather2;

				CultureInfo cul_1 = new CultureInfo(CultureInfo.CurrentCulture.ToString());

				string day_ = cul_1.DateTimeFormat.GetDayName(datas.dt_txt.DayOfWeek);

				date.Text = AppRessources.Day + " : " + day_ + " " + datas.dt_txt.Day.ToString();

				image.Source = datas.icon;

				temperature.Text = datas.temp.ToString() + "°C";

				if (datas.temp >= 30)
				{
					temperature.TextColor = Color.Red.MultiplyAlpha(0.8);

				}


				else if (datas.temp < 30)
				{

					temperature.TextColor = Color.FromHex("146C53");
				}

				temp_min_max.Text = datas.temp_min.ToString() + "/" + datas.temp_max.ToString() + "°C";

				heure.Text = AppRessources.Hour + " : " + datas.dt_txt.ToString("T");

				pressure.Text = AppRessources.Pressure + " : " + datas.pressure.ToString() + " hPa";

				humidity.Text = AppRessources.Humidity + " : " + datas.humidity.ToString() + " %";

				description.Text = datas.description.ToUpperInvariant();

			}
			catch (Exception ex)
			{
				await DisplayAlert("", AppRessources.Error_processing, AppRessources.ConnectionAlertOkText);
				ALSAVEX.Interfaces.GASConnect.Track_App_Exception(ex.Message, true);
			}

			var list = (ListView)sender;
			list.SelectedItem = null;
		}



	}

}

/*
 * Public wrappers call Page's own appearing and disappearing handlers, bypassing subclass
 * overrides.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
	public class BaseContentPage : ContentPage
	{
		public void SendAppearing()
		{
			base.OnAppearing();

		}

		public void SendDisappearing()
		{
			base.OnDisappearing();
		}
	}
}

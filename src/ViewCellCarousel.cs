/*
 * A carousel DataTemplate whose LoadTemplate builds a grid with an image bound to ImageUrl and the
 * item's name laid over it. Each call to the factory creates new views and stores them in the
 * fields, so the fields refer only to the views of the most recently created item.
 */
using Xamarin.Forms;

namespace ALSAVEX {
	public class ViewCellCarousel : DataTemplate {
		Label adresse_hotel;
		Image icon_hotel;
		StackLayout stack;
		public ViewCellCarousel () {
			LoadTemplate = () => {
			stack = new StackLayout {
				BackgroundColor=Color.FromHex("#80000000"),
				Padding=new Thickness(12, 12, 12, 12)
			};

			adresse_hotel = new Label {
				TextColor = Color.White,
				FontSize = 16,
				HorizontalOptions=LayoutOptions.Center,
				VerticalOptions=LayoutOptions.CenterAndExpand,
			};
			adresse_hotel = new Label {
				FontFamily="avenir-roman",
				FontSize =14,
				TextColor = Color.FromHex ("#9e9ea0"),
			};
			adresse_hotel.SetBinding (Label.TextProperty, "name");
			icon_hotel = new Image {

				Aspect=Aspect.Fill
			};
			icon_hotel.SetBinding (Image.SourceProperty, "ImageUrl");

			// The name sits in row 1 on top of the image, which spans rows 0 and 1, so the text
			// overlays the picture.
			var y = new RowDefinition { Height = new GridLength (1, GridUnitType.Auto) };

			var gr = new Grid ();
			gr.RowDefinitions.Add (y);
			icon_hotel.SetValue (Grid.RowSpanProperty, 2);
			gr.Children.Add (icon_hotel);
			adresse_hotel.SetValue (Grid.RowProperty, 1);
			gr.Children.Add (adresse_hotel);
			return gr;
			};
		}
	}
}

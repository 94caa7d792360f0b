/*
 * Builds a hotel list cell from three nested grids: an outer padded grid, a grey-backed grid with
 * two fixed-height rows, and an inner grid that places the icon, address and name. The labels and
 * the image are kept in fields and bound to the item's icon, formatted_address and name
 * properties, which are read when the cell's binding context is set.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
	public class ViewCellHotels : ViewCell
	{
		Label adresse_hotel, name_hotels;
		Image icon_hotel;
    		public ViewCellHotels()
		{
            adresse_hotel = new Label()
            {
                FontFamily = "avenir-roman",
                FontSize = 10,
                TextColor = Color.FromHex("#9e9ea0")
            }; adresse_hotel.SetBinding(Label.TextProperty, "formatted_address");

            name_hotels = new Label()
            {
                FontFamily = "avenir-roman",
                FontSize = 14,
                TextColor = Color.FromHex("#9e9ea0")
            }; name_hotels.SetBinding(Label.TextProperty, "name");

            icon_hotel = new Image()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFit
            }; icon_hotel.SetBinding(Image.SourceProperty, "icon");

            var grid1 = new Grid()
            {
                Padding = new Thickness(8.0, 0, 8.0, 10.0),
                RowSpacing = 0,
            };

            // The 1-unit padding and the #e1e1e3 background let the grey show as a thin edge
            // around grid3 and through it, because grid3 sets no background.
            var grid2 = new Grid()
            {
                Padding = new Thickness(1),
                BackgroundColor = Color.FromHex("#e1e1e3"),
                RowSpacing = 0,
                RowDefinitions = {
                    new RowDefinition { Height = new GridLength(65, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(50, GridUnitType.Absolute) }
                }
            };

            var grid3 = new Grid
            {
                Padding = new Thickness(15),
                RowSpacing = 0,
                RowDefinitions = {
                    new RowDefinition { Height = new GridLength(35, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(25, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(25, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(15, GridUnitType.Absolute) },
                }
            };

            grid1.Children.Add(grid2);
            // grid3 is added without a position, so it lands in row 0 of grid2, the 65-unit row.
            grid2.Children.Add(grid3);

            grid3.Children.Add(icon_hotel, 0, 0);
            // With no column definitions, column 1 makes the grid create a second column, which
            // puts the address and the name to the right of the icon. The name goes in row 2, so
            // row 1's 25 units stay as a gap.
            grid3.Children.Add(adresse_hotel, 1, 0);
            grid3.Children.Add(name_hotels, 1, 2);

            View = grid1;
        }
	}
}

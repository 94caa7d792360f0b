/*
 * Despite its name, builds a page rather than a cell: two launcher icons and two fixed test labels
 * placed in nested grids inside a stack layout. grid2 and grid3 share the grey #e1e1e3 background,
 * and grid2 is given a single auto-height row and one star-width column.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
    public class ViewCellTemp : ContentPage
    {
        Grid grid1;
        Grid grid2;
        Image image1;
        Image image2;
        Label label1;
        Label label2;
        Grid grid3;
        public ViewCellTemp()
        {
            label1 = new Label { Text = "un test" };
            label2 = new Label { Text = "deux test" };
            image1 = new Image { Source = "ic_launcher" };
            image2 = new Image { Source = "ic_launcher" };

            this.grid1 = new Grid
            {
                Padding = new Thickness(8.0, 0, 8.0, 10.0),
                RowSpacing = 0,

            };
            this.grid2 = new Grid
            {
                Padding = new Thickness(1),
                BackgroundColor = Color.FromHex("e1e1e3"),
                RowSpacing = 0,
            };
            var rowdef2 = new RowDefinition() { Height = GridLength.Auto };
            var coldef2 = new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) };

            this.grid2.RowDefinitions.Add(rowdef2);
            this.grid2.ColumnDefinitions.Add(coldef2);

            this.grid3 = new Grid
            {
                Padding = new Thickness(1),
                BackgroundColor = Color.FromHex("e1e1e3"),
                RowSpacing = 0,
            };
            var rowdef3 = new RowDefinition() { Height = GridLength.Auto };

            this.grid3.RowDefinitions.Add(rowdef3);


            grid2.Children.Add(image1, 0, 0);
            // image2 targets column 1 while only column 0 is defined, so the grid adds a column
            // for it. grid3, added without a position, shares cell 0,0 with image1.
            grid2.Children.Add(image2, 1, 0);
            grid1.Children.Add(this.grid2);
            grid2.Children.Add(this.grid3);
            // grid3 defines only row 0, so the grid creates rows 1 and 2 used here, and row 0
            // stays empty.
            grid3.Children.Add(label1, 0, 1);
            grid3.Children.Add(label2, 0, 2);

            Content = new StackLayout { Children = { this.grid1 } };
        }
    }
}

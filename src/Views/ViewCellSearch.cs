/*
 * Builds the simplest list cell: one bold, centred, 40-unit-high label that is bound to the item's
 * description property and used directly as the cell's view.
 */
using Xamarin.Forms;
namespace ALSAVEX
{
	public class ViewCellSearch : ViewCell
	{
		Label description;
		public ViewCellSearch()
		{
            description = new Label()
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                HeightRequest = 40,
                LineBreakMode = LineBreakMode.CharacterWrap,
                TextColor = Color.Black,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            }; description.SetBinding(Label.TextProperty, "description");
            View = description;
        }
	}
}

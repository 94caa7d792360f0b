/*
 * Defines a label that centers its text both vertically and horizontally.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
    public class AwesomeHyperLinkLabel : Label
    {

        public AwesomeHyperLinkLabel()
        {
            this.VerticalTextAlignment = TextAlignment.Center;
            this.HorizontalTextAlignment = TextAlignment.Center;
        }
    }
}

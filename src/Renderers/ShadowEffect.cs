/*
 * Declares a routing effect, resolved by the name passed to the base constructor, that carries a
 * shadow's radius, colour and X and Y offsets.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
    public class ShadowEffect : RoutingEffect
    {

        public float Radius { get; set; }

        public Color Color { get; set; }

        public float DistanceX { get; set; }

        public float DistanceY { get; set; }

        public ShadowEffect() : base("MyCompany.LabelShadowEffect")
        {
        }
    }
}

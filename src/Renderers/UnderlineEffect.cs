/*
 * Declares a routing effect resolved by the name "ALSAVEX.UnderlineEffect", which is built from
 * EffectNamespace.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
    public class UnderlineEffect : RoutingEffect
    {
        public const string EffectNamespace = "ALSAVEX";

        public UnderlineEffect() : base($"{EffectNamespace}.UnderlineEffect")
        {
        }
    }
}

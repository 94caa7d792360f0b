/*
 * Describes a titled advertising-space entry with a display color and builds the three-entry menu
 * of such entries. GetMenuItems creates new instances rather than returning itself, so any
 * instance can serve as the factory, and the list it returns is also kept in the menu field.
 */
using System.Collections.Generic;
using Xamarin.Forms;
namespace ALSAVEX
{
    public class EspacePub
    {
        public string LibTitle { get; set; }
        public string LibContains { get; set; }

        public Color Color { get; set; }

        public IEnumerable<EspacePub> GetMenuItems()
        {
            // Replacing the list on every call keeps repeated calls from adding duplicates: a
            // second call still yields three items, not six.
            menu = new List<EspacePub>();
            menu.Add(new EspacePub() { LibTitle = "A l’intérieur de l’aérogare", LibContains = "* des panneaux publicitaires dimensionnés selon vos souhaits,\n* des affiches publicitaires positionnées à des endroits clés et stratégiques.", Color = Color.FromHex("993435") });
            menu.Add(new EspacePub() { LibTitle = "A l’extérieur de l’aérogare", LibContains = "* des panneaux et espaces publicitaires à l’entrée de l’aéroport,\n* des espaces publicitaires tout au long du mûr de la clôture.\n", Color = Color.FromHex("3271A2") });
            menu.Add(new EspacePub() { LibTitle = "Au niveau du site web", LibContains = "* publicité avec le nombre de clics\n* Redirection vers votre site web\n* Insertion de votre logo ou bannière publicitaire", Color = Color.FromHex("404141") });
            return menu;
        }
        List<EspacePub> menu = new List<EspacePub>();

    }
}

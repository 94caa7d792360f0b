using Xamarin.Forms;

namespace ALSAVEX.Utils
{
    /// <summary>
    /// A label whose text is HTML; the phone's renderer formats it.
    /// </summary>
    public class HtmlFormattedLabel : Label
    {
    }
}

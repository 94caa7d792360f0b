// Stand-in for Xam.Plugins.Forms.ImageCircle (not served here): a round image is an image here.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
        public Color BorderColor { get; set; }
        public int BorderThickness { get; set; }
    }
}

/*
 * Declares an Entry subclass with two floating-label colours that can only be read from outside.
 * The constructor sets both to the same RGB value.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
    public class MyEntry : Entry
    {
        public Color FloatingLabelColor { get; private set; }
        public Color FloatingLabelActiveColor { get; private set; }

        public MyEntry()
        {
            FloatingLabelColor = Color.FromRgb(30, 68, 128);
            FloatingLabelActiveColor = Color.FromRgb(30, 68, 128);
        }
    }
}

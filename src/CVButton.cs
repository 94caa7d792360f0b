/*
 * Defines a button that briefly pulses to 1.2 times its size on each click, then sets its font
 * family.
 */
using System;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class CVButton : Button
    {
        public CVButton()
        {
            this.Clicked += async (sender, e) =>
            {
                var btn = (CVButton)sender;
                await btn.ScaleTo(1.2, 100);
                await btn.ScaleTo(1, 100);
                // The font is assigned only after both 100 ms scale steps have been awaited.
                btn.FontFamily = "avenir-roman";
            };
        }
    }
}

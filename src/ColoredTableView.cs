/*
 * Defines a table view with a bindable group header color that defaults to blue hex 318EE8; this
 * class only stores the value.
 */
using Xamarin.Forms;

namespace ALSAVEX
{
    public class ColoredTableView : TableView
    {
        /// <summary>
        /// The default applies until a value is set, and one-way binding flows only from the source
        /// to this view.
        /// </summary>
        public static BindableProperty GroupHeaderColorProperty = BindableProperty.Create("GroupHeaderColor", typeof(Color), typeof(ColoredTableView), Color.FromHex("318EE8"), BindingMode.OneWay);
        public Color GroupHeaderColor
        {
            get
            {
                return (Color)GetValue(GroupHeaderColorProperty);
            }
            set
            {
                SetValue(GroupHeaderColorProperty, value);
            }
        }

    }
}

/*
 * Adds a bindable SelectedBackgroundColor to a list cell, defaulting to Color.Default; the class
 * itself only stores the value and does not apply it.
 */
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.CustomControls
{
    public class ExtendedViewCell : ViewCell
    {
        public static readonly BindableProperty SelectedBackgroundColorProperty = BindableProperty.Create("SelectedBackgroundColor", typeof(Color), typeof(ExtendedViewCell), Color.Default);

        public Color SelectedBackgroundColor
        {
            get { return (Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }
    }
}

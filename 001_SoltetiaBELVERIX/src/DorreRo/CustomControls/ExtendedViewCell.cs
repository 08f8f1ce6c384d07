/*
 * Adds a bindable SelectedBackgroundColor to ViewCell, with a default of Color.Default and a
 * two-way default binding mode. The class itself only stores the value and does not apply it.
 */
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.CustomControls
{
    public class ExtendedViewCell : ViewCell
    {
        public static readonly BindableProperty SelectedBackgroundColorProperty =
            BindableProperty.Create(propertyName: "SelectedBackgroundColor",
                returnType: typeof(Color),
                declaringType: typeof(ExtendedViewCell),
                defaultValue: Color.Default, defaultBindingMode: BindingMode.TwoWay);

        public Color SelectedBackgroundColor
        {
            get { return (Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }
    }
}

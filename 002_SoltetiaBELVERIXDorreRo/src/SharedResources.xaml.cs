/*
 * Code-behind for a XAML resource dictionary, filled with entries when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo
{
    public partial class SharedResources : ResourceDictionary
    {
        public SharedResources()
        {
            // Loads the entries declared in the paired XAML markup.
            this.InitializeComponent();
        }
    }
}

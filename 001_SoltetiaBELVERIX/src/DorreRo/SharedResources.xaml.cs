/*
 * Resource dictionary whose constructor loads its XAML definition, so its resources are available
 * as soon as an instance exists.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms.Xaml;

namespace Soltetia.BELVERIX.DorreRo
{
	[XamlFilePath("C:\\Agent\\_work\\30\\s\\DorreRo\\SharedResources.xaml")]
	public class SharedResources : global::Xamarin.Forms.ResourceDictionary {
		public SharedResources() {
			InitializeComponent();
		}

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private void InitializeComponent() {
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml<SharedResources>(this, typeof(SharedResources));
		}
	}
}

/*
 * Code-behind for a compiled XAML resource dictionary; the constructor loads its XAML-defined
 * resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Styles
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Colors : ResourceDictionary
	{ 
		public Colors()
		{

			InitializeComponent();
		}

	}
}

/*
 * Code-behind for a Xamarin.Forms page whose XAML markup is compiled at build time.
 */
using Prism.Navigation;
using WelviDor.App.CoreUI.ViewModels.Account;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountPage : ContentPage
	{
		public AccountPage()
		{
			// Builds the XAML-declared controls; without this call the page shows nothing.
			InitializeComponent ();
		}
	}
}

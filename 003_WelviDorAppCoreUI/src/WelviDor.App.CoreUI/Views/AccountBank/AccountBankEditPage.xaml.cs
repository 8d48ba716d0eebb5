/*
 * Code-behind for a XAML-compiled page with no logic of its own beyond building its layout.
 */
using Prism.Navigation;
using WelviDor.App.Core;
using WelviDor.App.CoreBase;
using WelviDor.Data.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UserDialogs = Acr.UserDialogs.UserDialogs;

namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountBankEditPage : ContentPage
    {
        public AccountBankEditPage()
        {
            // Without this call the page shows none of its XAML-declared controls.
            InitializeComponent();
        }
    }
}

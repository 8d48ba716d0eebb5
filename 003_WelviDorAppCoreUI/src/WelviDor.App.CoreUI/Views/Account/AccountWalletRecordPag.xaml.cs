/*
 * Code-behind for a Xamarin.Forms content page whose XAML layout is compiled ahead of time by the
 * XamlCompilation attribute.
 */
using WelviDor.App.Core;
using WelviDor.App.CoreBase.Models.Account;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using WelviDor.Data.Model.Account;

namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountWalletRecordPag : ContentPage
    {
        public AccountWalletRecordPag()
        {
            // Builds the XAML-declared controls; named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}

/*
 * Defines a Xamarin.Forms page whose code-behind holds no logic beyond building its layout from
 * the paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using Prism.Navigation.Xaml;
using CarouselView.FormsPlugin.Abstractions;
using WelviDor.App.Core;
using WelviDor.Data.Model;
using WelviDor.Data;
using Acr.UserDialogs;
using WelviDor.Model;
using Xamarin.Essentials;
using WelviDor.App.CoreUI.Model;
using WelviDor.App.CoreBase;
using WelviDor.Api;
using static WelviDor.Model.Constants;
using WelviDor.Services;
using Prism.Navigation;
using WelviDor.App.CoreUI.Views;

namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdatePayPasswordPage : ContentPage
    {
        
        public UpdatePayPasswordPage()
        {
            // Builds the elements declared in the XAML, which is compiled at build time because of
            // the XamlCompilation attribute; any code that touches named elements must run after
            // this call.
            InitializeComponent();
           
        }
    }
}

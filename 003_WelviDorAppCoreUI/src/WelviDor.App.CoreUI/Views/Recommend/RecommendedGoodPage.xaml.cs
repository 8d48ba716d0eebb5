/*
 * Code-behind for a Xamarin.Forms content page whose layout comes entirely from its build-time
 * compiled XAML.
 */
using WelviDor.App.Core;
using Prism.Navigation;
using Xamarin.Forms;
using WelviDor.Data.Model.Goods;
using WelviDor.Data.Goods;
using WelviDor.App.Core.Auth;
using WelviDor.App.CoreUI.ViewModels.Recommend;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendedGoodPage : ContentPage
    {
        public RecommendedGoodPage()
        {
            // Builds the controls declared in the XAML; without this call the page stays empty.
            InitializeComponent();
        }
    }
}

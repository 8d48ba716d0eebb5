/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time; the constructor only
 * loads that markup.
 */
using WelviDor.App.Core;
using WelviDor.App.CoreBase.Behaviors;
using WelviDor.App.CoreBase.Models;
using WelviDor.App.CoreBase.Services;
using WelviDor.App.CoreUI.ViewModels;
using WelviDor.App.CoreUI.ViewModels.Product;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductBrandPage : ContentPage
    {
        public ProductBrandPage()
        {
            // Builds the controls declared in XAML, so any code that uses named elements must run
            // after this call.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time; it adds no logic of
 * its own.
 */
using WelviDor.App.Core;
using WelviDor.App.CoreUI.ViewModel;
using WelviDor.Data.Model;
using WelviDor.model.Admin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotifyPage : ContentPage
    {
        public NotifyPage()
        {
            // Builds the page's controls from its XAML, so without this call the page shows
            // nothing.
            InitializeComponent();
        }
    }
}

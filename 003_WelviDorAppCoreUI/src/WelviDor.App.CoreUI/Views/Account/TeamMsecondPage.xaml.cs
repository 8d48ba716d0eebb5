/*
 * Code-behind for a page compiled from XAML at build time; its constructor only loads the markup,
 * so everything the page shows is declared in XAML.
 */
using WelviDor.Data;
using WelviDor.App.CoreBase;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Navigation;
using Prism.Services;

using Acr.UserDialogs;
using WelviDor.Data.RestModel;
using WelviDor.App.Core;
using CarouselView.FormsPlugin.Abstractions;
using Xamarin.Forms.Internals;

namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamMsecondPage : ContentPage
    {
        public TeamMsecondPage()
        {
            // Builds the controls declared in the XAML; named elements stay null until this call
            // has run.
            InitializeComponent();
        }
    }
}

/*
 * Declares a Xamarin.Forms page whose content is defined entirely in its XAML, which is compiled
 * at build time.
 */
using Prism.Navigation;
using WelviDor.App.Core;
using WelviDor.App.CoreBase.Models;
using WelviDor.App.CoreBase.ViewModels;
using WelviDor.App.CoreUI.ViewModels;
using WelviDor.Data.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamMfirstPage : ContentPage
    {
        public TeamMfirstPage()
        {
            // Builds the XAML-defined content; named elements from the markup stay null until this
            // call runs.
            InitializeComponent();
        }
    }
}

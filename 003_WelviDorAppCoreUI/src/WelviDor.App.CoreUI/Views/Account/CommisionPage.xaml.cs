/*
 * Code-behind for a Xamarin.Forms page with compiled XAML; it only builds the declared layout.
 */
using WelviDor.App.Core.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommisionPage : ContentPage
    {
        public CommisionPage()
        {
            // Builds the XAML controls; named elements stay null until this runs.
            InitializeComponent();
        }


    }
}

/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewThisWeekPage : ContentPage
    {
        public NewThisWeekPage()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}

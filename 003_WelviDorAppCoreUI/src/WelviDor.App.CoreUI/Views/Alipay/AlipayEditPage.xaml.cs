/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlipayEditPage : ContentPage
    {
        public AlipayEditPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}

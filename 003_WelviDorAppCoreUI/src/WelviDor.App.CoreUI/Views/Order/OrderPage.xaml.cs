/*
 * Content page whose layout comes from its paired XAML, compiled at build time.
 */
using WelviDor.App.Core;
using Xamarin.Forms;
using Xamarin.Forms.StyleSheets;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderPage : ContentPage
    {
        public OrderPage()
        {
            // Builds the XAML-defined elements; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}

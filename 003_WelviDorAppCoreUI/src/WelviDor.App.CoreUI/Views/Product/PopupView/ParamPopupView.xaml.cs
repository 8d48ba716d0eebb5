/*
 * Code-behind for a Rg.Plugins.Popup page whose content is defined entirely by its compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParamPopupView : PopupPage
    {
        public ParamPopupView()
        {
            // Builds the XAML-declared layout, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}

/*
 * Popup page whose constructor only builds the controls declared in its XAML, compiled at build
 * time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChipResultPopupView : PopupPage
    {        
        public ChipResultPopupView()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }       
    
    }
}

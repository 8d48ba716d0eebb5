/*
 * Code-behind for a popup page built on Rg.Plugins.Popup's PopupPage; its constructor only loads
 * the layout defined in the XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.StyleSheets;
namespace WelviDor.App.CoreUI.Views
{
    public partial class PayPasswordPopupView : PopupPage
    {
        public PayPasswordPopupView()
        {
            InitializeComponent();
            
        }
    }
}

/*
 * Xamarin.Forms page whose constructor only builds the UI declared in its XAML.
 */
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.Views
{
    public partial class LostPasswordPage : ContentPage
    {
        public LostPasswordPage()
        {
            InitializeComponent();
        }
    }
}

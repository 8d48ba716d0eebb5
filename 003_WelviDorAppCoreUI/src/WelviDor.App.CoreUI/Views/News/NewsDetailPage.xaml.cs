/*
 * Xamarin.Forms page code-behind whose constructor only builds the layout declared in its XAML.
 */
using Prism.Navigation;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.Views
{
    public partial class NewsDetailPage : ContentPage
    {
        public NewsDetailPage()
        {
            InitializeComponent();
        }
    }
}

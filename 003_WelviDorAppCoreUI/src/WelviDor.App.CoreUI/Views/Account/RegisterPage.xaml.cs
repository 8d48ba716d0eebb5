/*
 * Code-behind for a Xamarin.Forms page whose layout is declared entirely in its XAML file.
 */
using Xamarin.Forms;
using Xamarin.Forms.StyleSheets;
using Xamarin.Forms.Xaml;

namespace WelviDor.App.CoreUI.Views
{
    [XamlFilePath("Views\\Account\\RegisterPage.xaml")]
    public partial class RegisterPage : ContentPage
    {
        public RegisterPage()
        {
            // Loads the XAML layout, so it must run before any named element is used.
            InitializeComponent();
        }
    }
}

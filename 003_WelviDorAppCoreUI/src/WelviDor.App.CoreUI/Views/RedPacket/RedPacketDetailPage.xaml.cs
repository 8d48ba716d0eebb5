/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time and which adds no
 * logic of its own.
 */
using WelviDor.App.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace WelviDor.App.CoreUI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RedPacketDetailPage : ContentPage
    {
        public RedPacketDetailPage()
        {
            // Builds the controls declared in the XAML, which must happen before any of them are
            // used.
            InitializeComponent();
        }
    }
}

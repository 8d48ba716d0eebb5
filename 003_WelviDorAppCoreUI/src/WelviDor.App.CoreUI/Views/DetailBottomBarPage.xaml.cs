/*
 * Code-behind for a BottomBarPage whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelviDor.App.Core;

namespace WelviDor.App.CoreUI.Views
{
    /*
     * 首页底部导航条页
     */
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailBottomBarPage : BottomBarPage
    {
        public DetailBottomBarPage()
        {
            // Builds the XAML-declared content; it must run before any named element is used.
            InitializeComponent();
        }
    }
}

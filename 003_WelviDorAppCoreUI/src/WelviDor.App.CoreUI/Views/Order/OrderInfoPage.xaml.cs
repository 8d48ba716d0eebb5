/*
 * Code-behind for a Xamarin.Forms page whose constructor only loads its XAML-declared layout.
 */
using WelviDor.App.CoreUI.Stores;
using WelviDor.Data;
using WelviDor.Data.Model.BusinessModel.OrderModel;
using Xamarin.Forms;
using WelviDor.App.CoreBase.Extensions;
using WelviDor.App.CoreBase.Helpers;
using Rg.Plugins.Popup.Extensions;

namespace WelviDor.App.CoreUI.Views
{
    public partial class OrderInfoPage : ContentPage
    {
        public OrderInfoPage()
        {
            // Without this call the controls declared in the XAML are never created.
            InitializeComponent();
        }
    }
}

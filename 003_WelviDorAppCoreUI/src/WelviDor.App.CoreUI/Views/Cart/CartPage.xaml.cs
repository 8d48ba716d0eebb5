/*
 * A Xamarin.Forms page whose constructor only builds the layout declared in its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.StyleSheets;
using Xamarin.Forms.Xaml;
using WelviDor.App.Core;

namespace WelviDor.App.CoreUI.Views
{
    public partial class CartPage : ContentPage
    {
        public CartPage()
        {
            InitializeComponent();
        }
    }
}

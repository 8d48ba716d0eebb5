/*
 * Xamarin.Forms page whose constructor builds its layout from the paired XAML markup.
 */
using WelviDor.App.CoreUI.ViewModels;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.Views
{
    public partial class PayPage : ContentPage
    {

        public PayPage()
        {
            // Elements named in the XAML are set only once this call returns.
            InitializeComponent();
        }


        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
           
        }
    }
}

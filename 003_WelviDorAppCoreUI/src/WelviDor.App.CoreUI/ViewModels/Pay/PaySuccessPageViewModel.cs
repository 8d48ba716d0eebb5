/*
 * Gives the payment-success page two navigation commands: one shows the order list, the other
 * returns to the root page.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using System.Windows.Input;
using Xamarin.Forms;
namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 支付成功页面
    /// </summary>
    public class PaySuccessPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        public ICommand BackOrderCommand { get; set; }
        public ICommand HomeCommand { get; set; }

        public PaySuccessPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            BackOrderCommand = new Command(() =>
            {
                // Navigates forward to OrderListPage on the current stack, unlike HomeCommand,
                // which goes back to the root.
                _navigationService.NavigateAsync("OrderListPage");
            });
            HomeCommand = new Command(() =>
            {
                _navigationService.GoBackToRootAsync();
            });


        }


    }
}

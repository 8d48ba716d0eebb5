/*
 * Backs the page shown after a failed payment. It keeps the order passed in the "Data" parameter
 * and offers two ways out: back to the order list, or another payment attempt that opens the pay
 * page with that order's code. The retry path reads OrderData.Order.OrderCode, so the page must
 * have been reached with an OrderModel under "Data" before PayCommand runs.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data.Model;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
   public class PayFailedPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        public PayFailedPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            BackOrderCommand = new Command(() => _navigationService.NavigateAsync("OrderListPage"));
            PayCommand = new Command(() => GetMyOrder());
        }

        /// <summary>
        /// Sends the order code under the same "Data" key that OrderPageViewModel uses when it
        /// first opens the pay page.
        /// </summary>
        private void GetMyOrder()
        {
            _navigationService.NavigateAsync("PayPage",
                 new NavigationParameters() { { "Data", OrderData.Order.OrderCode } });
        }

        /// <summary>
        /// 查看订单
        /// </summary>
        public ICommand BackOrderCommand { get; set; }

        public ICommand PayCommand { get; set; }

        private OrderModel _corderData;
        public OrderModel OrderData
        {
            get { return _corderData; }
            set { SetProperty(ref _corderData, value); }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                // A value under "Data" that is not an OrderModel turns into null here and clears
                // OrderData.
                OrderModel data = parameters["Data"] as OrderModel;
                OrderData = data;
            }
        }
    }
}

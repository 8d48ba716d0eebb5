/*
 * Runs an order-payment page. On navigation it loads an order by its code, offers payment methods
 * as a radio-style list, and routes the pay action to WeChat, Alipay, balance or scroll payment.
 * WeChat and Alipay hand their results back through callbacks on an IPayManager dependency. Those
 * callbacks set a private flag, and a half-second timer started in the constructor turns that flag
 * into bound-property updates and post-payment handling. Balance and scroll payment first check
 * for a pay password and open a password popup. The popup's answer returns through OnNavigatedTo
 * under "DataPayPassword", which then calls the matching server endpoint.
 */
using System;
using Prism.Navigation;
using Acr.UserDialogs;
using WelviDor.Data;
using WelviDor.Data.Model;
using WelviDor.App.CoreBase;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Prism.Services;
using WelviDor.App.QueryParam;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Prism.Plugin.Popups;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 订单支付
    /// </summary>
    public class PayPageViewModel : BaseViewModel, IDestructible
    {
        /// <summary>
        /// Used for every page and popup move here, including returns to the root page that carry a
        /// "ToPage" parameter.
        /// </summary>
        private readonly INavigationService _navigationService;

        /// <summary>
        /// Set by the WeChat success callback and by AliPayResultEvent on success. The
        /// constructor's timer clears it before acting, so each setting triggers the success
        /// handling once.
        /// </summary>
        private bool isPayResultSuccess = false;

        /// <summary>
        /// Once true, the timer callback returns false and the timer stops at its next tick.
        /// Nothing sets it back to false.
        /// </summary>
        private bool isDestroyed = false;

        /// <summary>
        /// True once a payment attempt has finished. Balance, scroll and Alipay set it whatever the
        /// outcome; WeChat sets it only on success, through the timer.
        /// </summary>
        private bool isPayed = false;
        public bool IsPayed
        {
            get { return isPayed; }
            set { SetProperty(ref isPayed, value); }
        }
        /// <summary>
        /// 支付成功
        /// </summary>
        private bool isPaySuccess = false;
        public bool IsPaySuccess
        {
            get { return isPaySuccess; }
            set { SetProperty(ref isPaySuccess, value); }
        }
        /// <summary>
        /// Changed to "继续认购" when the loaded order is of type Chip.
        /// </summary>
        private string continueShoppingTitel = "继续购物";
        public string ContinueShoppingTitel
        {
            get { return continueShoppingTitel; }
            set
            {
                SetProperty(ref continueShoppingTitel, value);
            }
        }

        /// <summary>
        /// 订单对象
        /// </summary>
        OrderInfo Order { get; set; }
        /// <summary>
        /// 支付类型
        /// </summary>
        public class PayModel
        {
            /// <summary>
            /// 支付类型
            /// </summary>
            public PayType Type { get; set; }
            /// <summary>
            /// 支付名称
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// ico
            /// </summary>
            public string Icon { get; set; }
            /// <summary>
            /// 是否选中
            /// </summary>
            public string StatusImg { get; set; }
            /// <summary>
            /// 选中
            /// </summary>
            public ICommand ItemSelectedCommand { get; set; }
        }
        /// <summary>
        /// Which method is selected is recorded only by StatusImg being "icon_radio_ok"; PayCommand
        /// reads the first such entry.
        /// </summary>
        private ObservableCollection<PayPageViewModel.PayModel> _payTypeList;
        public ObservableCollection<PayPageViewModel.PayModel> PayTypeList
        {
            get { return _payTypeList; }
            set { SetProperty(ref _payTypeList, value); }
        }



        /// <summary>
        /// 总支付金额
        /// </summary>
        private decimal _totalPrice;
        /// <summary>
        /// Filled from the loaded order's TotalFee.
        /// </summary>
        public decimal TotalPrice
        {
            get { return _totalPrice; }
            set { SetProperty(ref _totalPrice, value); }
        }

        private bool isBalancePay;

        public bool IsBalancePay
        {
            get { return isBalancePay; }
            set
            {
                SetProperty(ref isBalancePay, value);
            }
        }
        /// <summary>
        /// Reset to false at the start of CheckChipCount and set true only when the server answers
        /// with code "0".
        /// </summary>
        private bool isValidatePassed;

        public bool IsValidatePassed
        {
            get { return isValidatePassed; }
            set
            {
                SetProperty(ref isValidatePassed, value);
            }
        }

        public PayPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            SetDefaultData();
            // Polls the success flag every 0.5 s. For example, if a WeChat callback sets the flag
            // at 1.2 s, the tick at 1.5 s clears it, sets IsPaySuccess and IsPayed, and starts
            // PaySucessAsync. The tick at 2.0 s then finds nothing to do.
            Device.StartTimer(TimeSpan.FromSeconds(0.5), () =>
            {
                if (isPayResultSuccess)
                {
                    isPayResultSuccess = false;
                    IsPaySuccess = true;
                    IsPayed = true;
                    // Not awaited. For orders that are not of type Chip it does nothing further.
                    PaySucessAsync();
                }
                // After Destroy the timer ends at its next tick, so a flag set later is never
                // handled.
                return !isDestroyed; // True = Repeat again, False = Stop the timer
            });
        }
        /// <summary>
        /// 页面关闭后停止支付结果计时器
        /// </summary>
        public void Destroy()
        {
            // Prism calls this through IDestructible when the page is removed from navigation.
            isDestroyed = true;
        }
        /// <summary>
        /// 页面初始数据
        /// </summary>
        private void SetDefaultData()
        {
            IsPaySuccess = false;
            IsPayed = false;
            // WeChat starts checked, so PayCommand finds a selection even if the user never taps.
            // A scroll option is appended later by GetMyOrder, and only for Chip orders. Selection
            // changes go through ItemClickCommand, not through each item's ItemSelectedCommand.
            PayTypeList = new ObservableCollection<PayModel>(
                new List<PayModel>(){
                        new PayModel()
                        {
                             Type = PayType.VXPay,
                             Name="微信支付",
                             Icon="pay_weixin",
                             StatusImg = "icon_radio_ok",
                             ItemSelectedCommand=new Command<PayModel>((PayModel parms)=> {
                                 return;
                              })
                        },new PayModel()                    {                         Type = PayType.ASPay,                         Name="支付宝",                         Icon="pay_alipay",                         StatusImg = "icon_radio" ,                         ItemSelectedCommand=new Command<PayModel>((PayModel parms)=> {
                                 return;
                              })
                     } ,new PayModel(){                         Type = PayType.BalancePay,                         Name="余额",                         Icon="pay_balance",                         StatusImg = "icon_radio",                         ItemSelectedCommand=new Command<PayModel>((PayModel parms)=> {
                                 return;
                              })
                     }}
                );
        }
        /// <summary>
        /// The two parameter keys are handled independently, so one navigation can both load an
        /// order and process a password result. "Data" carries the order code.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {

            //加载订单
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                // Reset so that a page reached again with a new order code starts in the unpaid
                // state.
                IsPaySuccess = false;
                IsPayed = false;
                var queryParam = parameters["Data"] as string;
                // The loading dialog is hidden inside GetMyOrder's result callback.
                _userDialogs.ShowLoading("正在生成订单");
                await GetMyOrder(queryParam);
            }
            //支付密码
            if (parameters != null && parameters.ContainsKey("DataPayPassword"))
            {

                // The value comes back from the password popup. Code "0" with a BalancePay or
                // ScrollPay type runs that payment, "-3" opens UpdatePayPasswordPage, and any
                // other code does nothing.
                var dataModel = parameters["DataPayPassword"] as DataPayModel;
                if ((dataModel.Code == "0") && (dataModel.Type == PayType.BalancePay))
                {
                    await YuePayAsync();
                }
                else if ((dataModel.Code == "0") && (dataModel.Type == PayType.ScrollPay))
                {
                    await ScrollPayAsync();
                }

                if (dataModel.Code == "-3")
                {
                    await _navigationService.NavigateAsync("UpdatePayPasswordPage");
                }
            }
        }

        #region 事件命令

        private ICommand itemClickCommand;
        /// <summary>
        /// Created on first access. It compares each item's Type with the tapped item's, so only
        /// entries of that type get the checked icon.
        /// </summary>
        public ICommand ItemClickCommand => itemClickCommand ?? (itemClickCommand = new Command<PayModel>((PayModel parms) =>
        {
            foreach (var payModel in PayTypeList)
            {
                payModel.StatusImg = payModel.Type == parms.Type ? "icon_radio_ok" : "icon_radio";
            }
            // The collection is replaced because PayModel raises no change notifications of its
            // own. Assigning a new collection through SetProperty makes the list re-render with
            // the new icons.
            PayTypeList = new ObservableCollection<PayModel>(PayTypeList);
        }));
        private ICommand payCommand;
        /// <summary>
        /// 支付
        /// </summary>

        public ICommand PayCommand => payCommand ?? (payCommand = new Command(async () =>
        {
            // WeChat and Alipay are paid immediately. Balance and scroll only open the password
            // check here; the payment itself runs later, when the popup returns to OnNavigatedTo.
            switch (_payTypeList.FirstOrDefault(i => i.StatusImg == "icon_radio_ok").Type)
            {
                case PayType.VXPay:
                    await WeiXinPayAsync();
                    break;
                case PayType.ASPay:
                    await AliPayAsync();
                    break;
                case PayType.BalancePay:
                    await IsExistPayPassword(PayType.BalancePay);
                    break;
                case PayType.ScrollPay:
                    await IsExistPayPassword(PayType.ScrollPay);
                    break;
                default:
                    break;
            }
        }));

        /// <summary>
        /// 重新验证 商品认购余额
        /// </summary>
        /// <returns></returns>
        private async Task CheckChipCount(string orderCode)
        {
            // The URL is built from Order.OrderCode. The method also hides a loading dialog that
            // the caller is expected to have shown.
            IsValidatePassed = false;
            ServiceResult<string> postResult = null;
            string url = $"{apiUrl}/Booking/CheckChipCount?orderCode={Order.OrderCode}";
            postResult = await ApiGetAsync<string>(url);
            _userDialogs.HideLoading();
            if (postResult == null || postResult.Code != "0")
            {
                _userDialogs.Alert("支付失败:" + (String.Join(",", postResult.Message)), "提示");
                IsValidatePassed = false;
            }
            else
            {
                IsValidatePassed = true;
            }

        }

        /// <summary>
        /// 往更新支付成功返回跳转
        /// </summary>
        private ICommand backOrderCommand;
        public ICommand BackOrderCommand => backOrderCommand ?? (backOrderCommand = new Command(() =>
        {
            // Chip orders return to the root page with ToPage set to OrderChipListPage. Other
            // orders pass ToPage OrderInfoPage together with the order id.
            if (Order.Type == OrderType.Chip)
            {
                _navigationService.GoBackToRootAsync(new NavigationParameters { { "ToPage", "OrderChipListPage" } });
            }
            else
            {

                _navigationService.GoBackToRootAsync(new NavigationParameters { { "ToPage", "OrderInfoPage" }, { "Data", Order.OrderId } });
            }

        }));

        private ICommand homeCommand;
        /// <summary>
        /// 往首页
        /// </summary>
        public ICommand HomeCommand => homeCommand ?? (homeCommand = new Command(() =>
        {
            // Chip orders return to the root page with ToPage set to ProductChipPage. Other orders
            // simply go back to the root page.
            if (Order.Type == OrderType.Chip)
            {
                _navigationService.GoBackToRootAsync(new NavigationParameters { { "ToPage", "ProductChipPage" } });
            }
            else
            {
                _navigationService.GoBackToRootAsync();
            }
        }));
        #endregion

        #region 支付方法

        /// <summary>
        /// 支付宝APP支付
        /// </summary>
        private async Task AliPayAsync()
        {
            ServiceResult<string> postResult = null;
            _userDialogs.ShowLoading("正在请求支付");
            // Uses the configured PayServiceUrl rather than apiUrl. The string the server returns
            // is handed to the Alipay SDK as-is.
            string url = $"{ConfigDomain.GetConfig("PayServiceUrl")}/AjaxAliPay/Pay?id={Order.OrderCode}";

            postResult = await ApiGetAsync<string>(url);
            _userDialogs.HideLoading();
            if (postResult == null || postResult.Code != "0")
            {
                _userDialogs.Alert("支付失败:" + (postResult == null ? "网络异常" : String.Join(",", postResult.Message)), "提示");
                return;
            }

            var dependencyService = DependencyService.Get<IPayManager>();
            // If no IPayManager is registered, the method ends after the request with no further
            // feedback.
            if (dependencyService != null)
            {
                // AliPayResultEvent receives the SDK's result.
                dependencyService.AliPay(postResult.Data, true, AliPayResultEvent);
            }
        }
        /// <summary>
        /// 微信APP支付
        /// </summary>
        private async Task WeiXinPayAsync()
        {
            _userDialogs.ShowLoading("正在请求支付");
            string url = $"{ConfigDomain.GetConfig("PayServiceUrl")}/WxPay/PayOrder?id={Order.OrderCode}";

            var postResult = await ApiGetAsync<WxPayReq>(url);
            _userDialogs.HideLoading();
            if (postResult == null || postResult.Code != "0")
            {
                _userDialogs.Alert("支付失败:" + (postResult == null ? "网络异常" : String.Join(",", postResult.Message)), "提示");
                return;
            }
            // The callback receives a result code. "0" sets the flag the timer watches, "-2" is
            // ignored without an alert, and any other value is shown in an alert.
            DependencyService.Get<IPayManager>().WeixinPay(postResult.Data, true, new Command<object>((obj) =>
            {
                if (obj.ToString() == "0")
                {
                    isPayResultSuccess = true;

                }
                else if (obj.ToString() != "-2")
                {
                    _userDialogs.Alert("微信支付失败:" + obj);
                }
            }));

        }
        /// <summary>
        /// 捲軸支付
        /// </summary>
        private async Task ScrollPayAsync()
        {
            // Success sets IsPaySuccess and runs PaySucessAsync. IsPayed is set on both paths, so
            // the page always leaves the unpaid state after the attempt.
            _userDialogs.ShowLoading("正在支付");
            var url = $"{apiUrl}/Pay/ScrollPayPay?code={Order.OrderCode}";
            var postResult = await ApiGetAsync<int>(url);
            _userDialogs.HideLoading();
            if (postResult != null && postResult.Code == "0")
            {
                IsPaySuccess = true;
                PaySucessAsync();
            }
            else
            {

                _userDialogs.Alert(postResult == null ? "网络异常" : String.Join(",", postResult.Message), "提示");
                IsPaySuccess = false;
            }
            IsPayed = true;
        }
        /// <summary>
        /// 余额支付接口
        /// </summary>
        private async Task YuePayAsync()
        {
            _userDialogs.ShowLoading("正在支付");

            // Same flow as scroll payment, but against the CommisionPay endpoint.
            var url = $"{apiUrl}/Pay/CommisionPay?code={Order.OrderCode}";

            var postResult = await ApiGetAsync<int>(url);
            _userDialogs.HideLoading();
            if (postResult != null && postResult.Code == "0")
            {
                IsPaySuccess = true;
                PaySucessAsync();
            }
            else
            {

                _userDialogs.Alert(postResult == null ? "网络异常" : String.Join(",", postResult.Message), "提示");
                IsPaySuccess = false;
            }
            IsPayed = true;
        }
        /// <summary>
        /// 查询订单
        /// </summary>
        /// <param name="orderCode"></param>
        private async Task GetMyOrder(string orderCode)
        {
            // The response is handled in the callback given to ApiPostAsync, which this method
            // does not await.
            var url = $"{apiUrl}/Order/GetOrderInfo";
            ApiPostAsync<OrderInfo>(url, new OrderQuery() { OrderCode = orderCode }, async (postResult) =>
            {
                _userDialogs.HideLoading();
                // Code "401" sends the user to LoginPage without loading the order.
                if (postResult.Code == "401")
                {
                    await _navigationService.NavigateAsync("LoginPage");
                    return;
                }
                if (postResult.Code != "0")
                {
                    _userDialogs.Alert(new AlertConfig
                    {
                        Title = "提示",
                        Message = string.Format("订单创建失败:Code {0} Message:{1}", postResult.Code, String.Join(",", postResult.Message)),
                        OkText = "确定"
                    });
                    return;
                }
                // An order is accepted only when it is non-null with a positive OrderId. Otherwise
                // Order keeps its previous value, which is null on first load.
                if (postResult.Data != null && postResult.Data.OrderId > 0)
                {
                    Order = postResult.Data;
                    TotalPrice = postResult.Data.TotalFee;
                    if (postResult.Data.Type == OrderType.Chip)
                    {
                        ContinueShoppingTitel = "继续认购";
                    }
                    // Scroll payment is offered only for Chip orders. It is added unchecked, and
                    // only when the profile's Scroll count is positive; for example, a count of 5
                    // gives the name "卷轴*5".
                    if (Order != null && Order.Type == OrderType.Chip) //是商品认购才有卷轴支付
                    {

                        string userScrollUrl = $"{apiUrl}/Account/GetProfile";
                        //获取会员信息
                        var userScroll = await ApiGetAsync<AccountProfileInfo>(userScrollUrl);
                        if (userScroll != null && userScroll.Data != null)
                        {
                            if (userScroll.Data.Scroll > 0)
                            {
                                PayTypeList.Add(new PayModel()
                                {
                                    Type = PayType.ScrollPay,
                                    Name = "卷轴*" + userScroll.Data.Scroll,
                                    Icon = "pay_juanzhou",
                                    StatusImg = "icon_radio" ,
                                    ItemSelectedCommand = new Command<PayModel>((PayModel parms) =>
                                    {
                                        return;
                                    })
                                });
                            }
                        }
                    }
                }
            });

        }
        /// <summary>
        /// 支付宝结果回调事件
        /// </summary>
        /// <param name="result"></param>
        private void AliPayResultEvent(AliyPayResult result)
        {
            // Response code "10000" counts as success. It sets IsPaySuccess directly and also
            // raises the timer flag, so the timer then sets IsPayed and runs PaySucessAsync.
            if (result.alipay_trade_app_pay_response.code == "10000")
            {
                IsPaySuccess = true;
                isPayResultSuccess = true;
            }
            else
            {
                IsPaySuccess = false;
            }
            IsPayed = true;
        }

        /// <summary>
        /// Acts only on Chip orders. It re-fetches the order to read IsChipSuccess, then opens
        /// ChipResultPopupView with either success or failure content.
        /// </summary>
        private async Task PaySucessAsync()
        {
            ChipResultModel chipResult;

            if (Order.Type == OrderType.Chip)
            {

                string getOrderurl = $"{apiUrl}/Order/GetOrderInfo";
                ApiPostAsync<OrderInfo>(getOrderurl, new OrderQuery() { OrderCode = Order.OrderCode }, async (postResult) =>
                {
                    // The same 401 and error-code handling as in GetMyOrder.
                    if (postResult.Code == "401")
                    {
                        await _navigationService.NavigateAsync("LoginPage");
                        return;
                    }
                    if (postResult.Code != "0")
                    {
                        _userDialogs.Alert(new AlertConfig
                        {
                            Title = "提示",
                            Message = string.Format("订单创建失败:Code {0} Message:{1}", postResult.Code, String.Join(",", postResult.Message)),
                            OkText = "确定"
                        });
                        return;
                    }
                    if (postResult.Data.IsChipSuccess)
                    {
                        chipResult = new ChipResultModel()
                        {
                            TitleImg = "reminder_02",
                            Title = "恭喜你！",
                            Message = "认购回报",
                            Conent = "认购成功！",
                            BtnTxt = "再来一单",
                            BtnCommand = new Command<string>(async (item) =>
                            {
                                // The popup button always clears the popup stack. The value "Ok"
                                // then also returns to the root page.
                                await _navigationService.ClearPopupStackAsync();
                                if (item == "Ok")
                                {
                                    await _navigationService.GoBackToRootAsync();
                                }
                            })
                        };
                    }
                    else
                    {
                        chipResult = new ChipResultModel()
                        {
                            TitleImg = "reminder_01",
                            Conent = "认购失败！",
                            BtnTxt = "知道了",
                            Message = "很抱歉，您未获得认购资格",
                            Remark = "认购金将在三个工作日自动退回原账户",
                            BtnCommand = new Command<string>(async (item) =>
                            {
                                // The failure popup's button only closes the popup stack.
                                await _navigationService.ClearPopupStackAsync();
                            })
                        };
                    }
                    Task.Delay(300).Wait();
                    // The chosen ChipResultModel is passed to the popup under "Data".
                    await _navigationService.NavigateAsync("ChipResultPopupView", new NavigationParameters { { "Data", chipResult } });

                });
            }
        }
        #endregion
        /// <summary>
        /// 跳转支付密码界面
        /// </summary>
        /// <returns></returns>
        /// <param name="type">支付类型</param>
        private async Task IsExistPayPassword(PayType type)
        {
            // Requires a logged-in user with a positive AccountId; otherwise the user is sent to
            // LoginPage.
            if (UserInfo != null && UserInfo.AccountId > 0)
            {
                ServiceResult<int> postResult = null;
                string url = $"{apiUrl}/Account/IsExistPayPassword";
                postResult = await ApiGetAsync<int>(url);

                if (postResult == null)
                {
                    _userDialogs.Alert("网络异常", "提示");
                    return;
                }
                // Code "-3" opens UpdatePayPasswordPage. Any other non-zero code is shown in an
                // alert and stops here.
                if (postResult.Code != "0")
                {
                    if (postResult.Code == "-3")
                    {
                        //跳转密码重置页面
                        await _navigationService.NavigateAsync("UpdatePayPasswordPage");
                    }
                    else
                    {
                        _userDialogs.Alert(postResult == null ? "网络异常" : (String.Join(",", postResult.Message)), "提示");
                        return;
                    }
                }
                else
                {
                    // Passes the payment type as its enum's numeric value in string form. The
                    // popup's result returns through OnNavigatedTo under "DataPayPassword".
                    await _navigationService.NavigateAsync("PayPasswordPopupView", new NavigationParameters
                    {
                        { "Data", ((int)type).ToString() }
                    });
                }
            }
            else
            {
                await _navigationService.NavigateAsync("LoginPage");
            }

        }

    }
}

/*
 * Drives the withdrawal request screen: it loads the wallet balance, lets the user pick a bank
 * card or Alipay account as payee, and posts a withdrawal to /Withdrawal/Save. A payee is picked
 * in one of two ways: the Check commands toggle a type and fetch that type's accounts into
 * ChooseList, whose rows call back through CheckChooseItemCommand into SetWithdrawBank, or
 * OnNavigatedTo takes an account passed back as DataAccountBank or DataAlipay. Submitting first
 * opens PayPasswordPopupView, and WithdrawAsync runs only when a later OnNavigatedTo carries
 * DataPayPassword with Code "0". ChooseInfo, IsCheckBank and IsCheckAlipay are the shared state
 * that all these paths read and overwrite.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Mvvm;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 发起提现页面模型
    /// </summary>
    public class WithdrawalPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Filled only by GetAccountSimpleInfo when the server answers with Code "0"; its Commision
        /// is the balance that AllWithdrawCommand copies and WithdrawAsync checks against.
        /// </summary>
        private AccountSimpleInfo _accountSimpleInfo;
        /// <summary>
        /// 账户相关信息
        /// </summary>
        public AccountSimpleInfo AccountSimple
        {
            get => _accountSimpleInfo;
            set => SetProperty(ref _accountSimpleInfo, value);
        }
        /// <summary>
        /// The payee that WithdrawAsync sends; null means none is picked, and switching to the
        /// other account type clears it.
        /// </summary>
        private ChooseModel __chooseInfo;
        public ChooseModel ChooseInfo
        {
            get => __chooseInfo;
            set => SetProperty(ref __chooseInfo, value);
        }
        /// <summary>
        /// One payee row: ChooseModelId is the server id of the bank card or Alipay record and
        /// Types tells which, ShowCode is display text, and OldCode keeps the unmasked code. Its
        /// properties are plain auto-properties, so they raise no change notifications of their
        /// own.
        /// </summary>
        public class ChooseModel : BindableBase
        {
            public WithdrawalType Types { get; set; }
            public int ChooseModelId { get; set; }
            public string UserName { get; set; }
            public string OldName { get; set; }
            public string OldCode { get; set; }
            public string ShowCode { get; set; }
            public int Sort { get; set; }
            public string Remark { get; set; }
            public StatusEnum Status { get; set; }
            /// <summary>
            /// Set to CheckChooseItemCommand for rows built by the Build methods, so a tapped row
            /// passes itself back to SetWithdrawBank.
            /// </summary>
            public ICommand CheckItemCommand { get; set; }
        }
        /// <summary>
        /// Replaced with a new collection, not appended to, each time a Build method gets a
        /// non-empty account list.
        /// </summary>
        private ObservableCollection<ChooseModel> _chooseList;
        /// <summary>
        /// 可选提现账户
        /// </summary>
        public ObservableCollection<ChooseModel> ChooseList
        {
            get => _chooseList;
            set => SetProperty(ref _chooseList, value);
        }
        /// <summary>
        /// 提现金额
        /// </summary>
        public decimal _withdrawAmount;
        /// <summary>
        /// WithdrawAsync accepts only whole multiples of 10, from 10 up to the current Commision.
        /// </summary>
        public decimal WithdrawAmount 
        {
            get => _withdrawAmount;
            set => SetProperty(ref _withdrawAmount, value);
        }
        /// <summary>
        /// 是否选提现对象
        /// </summary>
        private bool isChoose;
        /// <summary>
        /// True while the account list is offered for picking: set when a Build method loads
        /// accounts, cleared by CancelInviteCommand and by SetWithdrawBank.
        /// </summary>
        public bool IsChoose
        {
            get => isChoose;
            set => SetProperty(ref isChoose, value);
        }
        /// <summary>
        /// 是否选择支付宝
        /// </summary>
        private bool isCheckAlipay;
        /// <summary>
        /// Toggled by BuildAliPayAsync and set true when an Alipay account comes back through
        /// navigation; BuildBnakAsync clears it.
        /// </summary>
        public bool IsCheckAlipay
        {
            get => isCheckAlipay;
            set => SetProperty(ref isCheckAlipay, value);
        }
        /// <summary>
        /// Besides marking the bank type as active, this decides which management page
        /// AccountBankCommand opens and whether SetWithdrawBank masks the code.
        /// </summary>
        private bool isCheckBank;
        /// <summary>
        /// 是否选择银行卡
        /// </summary>
        public bool IsCheckBank
        {
            get => isCheckBank;
            set => SetProperty(ref isCheckBank, value);
        }
        private string chooseTitle;
        /// <summary>
        /// 选择选项的标题
        /// </summary>
        public string ChooseTitle
        {
            get => chooseTitle;
            set => SetProperty(ref chooseTitle, value);
        }
        /// <summary>
        /// Label for the manage link, set together with ChooseTitle by each Build method.
        /// </summary>
        private string chooseManage;
        public string ChooseManage
        {
            get => chooseManage;
            set => SetProperty(ref chooseManage, value);
        }
        public WithdrawalPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// Runs on each arrival at the page, including returns from the account and pay-password
        /// pages; with no logged-in account (null user or AccountId of 0 or less) it only goes to
        /// LoginPage.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            if (UserInfo == null || UserInfo.AccountId <= 0)
            {
                await _navigationService.NavigateAsync("LoginPage");
            }
            else
            {
                //提现账户处理
                if (parameters != null)
                {
                    //银行卡选择
                    if (parameters.ContainsKey("DataAccountBank"))
                    {
                        AccountBankInfo model = parameters["DataAccountBank"] as AccountBankInfo;
                        IsCheckBank = true;
                        // The display text is name, three spaces, then code, but codes longer than
                        // 8 characters are masked: a 16-character code 1111222233334444 under name
                        // X becomes X(1111****4444).
                        string oldCode = model.BankName + "   " + model.BankCode;
                        if (!string.IsNullOrEmpty(model.BankCode) && model.BankCode.Length > 8)
                        {
                            oldCode = $"{model.BankName}({model.BankCode.Substring(0, 4) + "****" + model.BankCode.Substring(model.BankCode.Length - 4,4)})";
                        }
                        ChooseInfo = new ChooseModel()
                        {
                            ShowCode = oldCode,
                            ChooseModelId = model.AccountBankId,
                            OldCode = model.BankCode,
                            OldName = model.BankName,
                            Types = WithdrawalType.Bank,
                            UserName = model.UserName
                        };
                    }
                    //支付宝选择
                    if (parameters.ContainsKey("DataAlipay"))
                    {
                        // Checked after the bank key, so if both keys arrive the Alipay account is
                        // the one kept in ChooseInfo; Alipay codes are shown unmasked.
                        AlipayInfo model = parameters["DataAlipay"] as AlipayInfo;
                        IsCheckAlipay = true;
                        ChooseInfo = new ChooseModel()
                        {
                            ShowCode = model.AlipayCode,
                            ChooseModelId = model.AlipayId,
                            OldCode = model.AlipayCode,
                            OldName = model.AlipayCode,
                            Types = WithdrawalType.AliPay,
                            UserName = model.UserName
                        };
                    }
                    //支付密码验证
                    if (parameters.ContainsKey("DataPayPassword"))
                    {
                        // Code "0" submits the withdrawal and "-3" opens UpdatePayPasswordPage;
                        // any other code does nothing, and this branch does not reload the
                        // balance.
                        DataPayModel modelCode = parameters["DataPayPassword"] as DataPayModel;
                        if (modelCode.Code == "0")
                        {
                            await WithdrawAsync();
                        }
                        else if (modelCode.Code == "-3")
                        {
                            await _navigationService.NavigateAsync("UpdatePayPasswordPage");
                        }
                    }
                    else
                    {
                        // Any arrival without a pay-password result reloads the balance.
                        GetAccountSimpleInfo();
                    }
                }
                else
                {
                    GetAccountSimpleInfo();
                }

            }
        }

        private ICommand withdrawalrecordCommand;
        /// <summary>
        /// Opens the history page; like the other commands here, it is created on first get and
        /// then reused.
        /// </summary>
        public ICommand WithdrawalrecordCommand
        {
            get
            {
                return
                withdrawalrecordCommand ?? (withdrawalrecordCommand = new Command(async () => await _navigationService.NavigateAsync("WithdrawalRecordPage")));
            }
        }
        /// <summary>
        /// 账户信息
        /// </summary>
        public void GetAccountSimpleInfo()
        {
            // Calls GetAccountInfo synchronously through ApiGet; a null reply or a Code other than
            // "0" leaves AccountSimple as it was, and an exception is shown in a network-error
            // alert instead of being thrown.
            try
            {
                string url = string.Concat(__domain, "/Account/GetAccountInfo");
                var data = ApiGet<AccountSimpleInfo>(url);
                if (data != null)
                {
                    if (data.Code != "0")
                    {
                        return;
                    }
                    AccountSimple = data.Data;
                }
            }
            catch (Exception ex)
            {
                _userDialogs.Alert("网络异常：" + ex.Message, "提示");
            }
        }

        private ICommand allWithdrawCommand;
        /// <summary>
        /// 全部提现
        /// </summary>
        public ICommand AllWithdrawCommand
        {
            get
            {
                return
                allWithdrawCommand ?? (allWithdrawCommand = new Command(()=> 
                {
                    // Copies the full balance, which need not pass the multiple-of-10 rule in
                    // WithdrawAsync: 125.5 leaves a remainder of 5.5 and is rejected there.
                    if (AccountSimple != null)
                        WithdrawAmount = AccountSimple.Commision;
                }));
            }
        }
        private ICommand accountBankCommand;
        /// <summary>
        /// 添加银行卡/支付宝
        /// </summary>
        public ICommand AccountBankCommand
        {
            get
            {
                // IsCheckBank picks the page: true opens AccountBankPage, otherwise AlipayPage,
                // including when no type has been toggled yet; IsWithdrawalPage=true is passed to
                // the opened page.
                return
                accountBankCommand ?? (accountBankCommand = new Command(async () => await _navigationService.NavigateAsync(IsCheckBank ? "AccountBankPage" : "AlipayPage", new NavigationParameters {
                    {"IsWithdrawalPage", true }
                })));
            }
        }
        private ICommand checkAlipayCommand;
        /// <summary>
        /// 选择支付宝
        /// </summary>
        public ICommand CheckAlipayCommand
        {
            get
            {
                return
                checkAlipayCommand ?? (checkAlipayCommand = new Command(async () => await BuildAliPayAsync()));
            }
        }
        private ICommand checkBankCommand;
        /// <summary>
        /// 选择银行卡
        /// </summary>
        public ICommand CheckBankCommand
        {
            get
            {
                return
                checkBankCommand ?? (checkBankCommand = new Command(async () => await BuildBnakAsync()));
            }
        }
        private ICommand cancelInviteCommand;
        /// <summary>
        /// 暂不提现
        /// </summary>
        public ICommand CancelInviteCommand
        {
            get
            {
                return
                cancelInviteCommand ?? (cancelInviteCommand = new Command(async () =>
                {
                    // Only hides the account list; ChooseInfo and the checked type stay as they
                    // are.
                    IsChoose = false;
                }));
            }
        }
        /// <summary>
        /// 选择支付宝
        /// </summary>
        private async Task BuildAliPayAsync()
        {
            //未登录选择提现账户
            if (UserInfo == null)
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }
            // Switches off the bank type and toggles Alipay, so a second tap turns the choice off;
            // the list is fetched only when the toggle ends up on.
            IsCheckBank = false;
            IsCheckAlipay = !IsCheckAlipay;
            ChooseTitle = "请选择到账的支付宝";
            ChooseManage = "管理支付宝";
            if (IsCheckAlipay)
            {
                // A payee of the other type is dropped, so WithdrawAsync cannot send a bank id
                // tagged as Alipay or the reverse; an Alipay payee already chosen is kept.
                if (ChooseInfo != null && ChooseInfo.Types != WithdrawalType.AliPay)
                {
                    ChooseInfo = null;
                }

                List<AlipayInfo> dataList = null;
                var accountID = UserInfo.AccountId;
                #region 接口处理
                string url = string.Concat(__domain, "/Alipay/GetAlipay");
                AlipayQuery query = new AlipayQuery();
                // The reply is handled in a callback: dataList stays null for a null reply, null
                // Data or an empty list, and each of those shows the add-an-account prompt instead
                // of a list.
                ApiPostAsync(url, query, (ServiceResult<List<AlipayInfo>> postResult) => 
                {
                    if (postResult != null)
                    {
                        if (postResult.Data != null && postResult.Data.Count > 0)
                        {
                            dataList = postResult.Data;
                        }
                    }
                    if (dataList != null)
                    {
                        IsChoose = true;
                        // Each row gets CheckChooseItemCommand so that tapping it reaches
                        // SetWithdrawBank; Alipay rows show the code as it is.
                        ChooseList = new ObservableCollection<ChooseModel>(dataList.Select(item => new ChooseModel
                        {
                            Types = WithdrawalType.AliPay,
                            ChooseModelId = item.AlipayId,
                            OldCode = item.AlipayCode,
                            ShowCode = item.AlipayCode,
                            OldName = item.AlipayCode,
                            CheckItemCommand = CheckChooseItemCommand,
                            UserName = item.UserName
                        }));
                    }
                    else
                    {
                        _userDialogs.Alert("请先去添加支付宝账号");
                    }
                });
                #endregion
            }
        }
        /// <summary>
        /// 选择银行卡
        /// </summary>
        private async Task BuildBnakAsync()
        {
            //未登录选择提现账户
            if (UserInfo == null)
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }
            // Mirrors BuildAliPayAsync for bank cards, but the request runs synchronously on a
            // background task behind a loading indicator.
            IsCheckAlipay = false;
            IsCheckBank = !IsCheckBank;
            ChooseTitle = "请选择到账的银行卡";
            ChooseManage = "管理银行卡";
            if (IsCheckBank)
            {
                if (ChooseInfo != null && ChooseInfo.Types != WithdrawalType.Bank)
                {
                    ChooseInfo = null;
                }

                List<AccountBankInfo> dataList = null;

                _userDialogs.ShowLoading("正在加载....");
                // The finally inside the task hides the indicator on success and on failure; an
                // exception leaves dataList null, so the same add-a-card prompt follows as for an
                // empty list.
                await Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            var accountID = UserInfo.AccountId;
                            string url = string.Concat(__domain, "/AccountBank/GetAccountBank");
                            AccountBankQuery query = new AccountBankQuery();
                            var postResult = ApiPost<List<AccountBankInfo>>(url, query);
                            if (postResult != null)
                            {
                                if (postResult.Data != null && postResult.Data.Count > 0)
                                {
                                    dataList = postResult.Data;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            return;
                        }
                        finally
                        {
                            _userDialogs.HideLoading();
                        }
                    });
                if (dataList != null)
                {
                    IsChoose = true;
                    // Codes longer than 5 characters show only their last four: name X with code
                    // 123456 gives X(3456), and shorter codes are shown whole; SetWithdrawBank may
                    // replace this text with the masked form once the row is picked.
                    ChooseList = new ObservableCollection<ChooseModel>(dataList.Select(item => new ChooseModel
                    {
                        Types = WithdrawalType.Bank,
                        ChooseModelId = item.AccountBankId,
                        OldCode = item.BankCode,
                        ShowCode = $"{item.BankName}({(item.BankCode.Length > 5 ? item.BankCode.Substring(item.BankCode.Length - 4, 4) : item.BankCode)})",
                        OldName = item.BankName,
                        CheckItemCommand = CheckChooseItemCommand,
                        UserName = item.UserName
                    }));
                }
                else
                {
                    _userDialogs.Alert("请先去添加银行卡号");
                }
            }
        }
        private ICommand checkChooseItemCommand;
        /// <summary>
        /// 选择提现账户列表项
        /// </summary>
        public ICommand CheckChooseItemCommand
        {
            get
            {
                return
                checkChooseItemCommand ?? (checkChooseItemCommand = new Command<ChooseModel>((ChooseModel item) => {
                    SetWithdrawBank(item);
                }));
            }
        }

        /// <summary>
        /// 设置提现账户
        /// </summary>
        /// <param name="item"></param>
        private void SetWithdrawBank(ChooseModel item)
        {
            // Masks only while the bank type is active and the code is over 8 characters:
            // 1111222233334444 under name X becomes X(1111****4444). The item itself is changed,
            // then stored as ChooseInfo, and the list is closed.
            if (IsCheckBank && !string.IsNullOrEmpty(item.OldCode) && item.OldCode.Length > 8)
            {
                item.ShowCode = $"{item.OldName}({item.OldCode.Substring(0, 4) + "****" + item.OldCode.Substring(item.OldCode.Length - 4, 4)})";
            }

            ChooseInfo = item;
            IsChoose = false;
        }

        private ICommand withdrawCommand;
        /// <summary>
        /// 发起提交
        /// </summary>
        public ICommand WithdrawCommand
        {
            get
            {
                // Posts nothing itself: it opens the pay-password popup, and the withdrawal is
                // sent only when OnNavigatedTo later receives DataPayPassword with Code "0".
                return
                withdrawCommand ?? (withdrawCommand = new Command(async () => await _navigationService.NavigateAsync("PayPasswordPopupView")));
            }
        }

        private async Task WithdrawAsync()
        {
            // A missing balance is fetched once; if it is still missing the method returns without
            // any message.
            if (AccountSimple == null)
            {
                GetAccountSimpleInfo();
                if (AccountSimple == null)
                {
                    return;
                }
            }
            // Checks run in this order, and each failure shows its own alert and stops: balance of
            // at least 10, amount not above balance, amount a multiple of 10, login, a chosen
            // payee, then the time window.
            if (AccountSimple.Commision < 10)
            {
                _userDialogs.Alert("温馨提示：您的余额不足10元，快去参加新品认购活动获取奖励金吧。");
                return;
            }
            if (WithdrawAmount > AccountSimple.Commision)
            {
                _userDialogs.Alert("温馨提示： 您的提现金额大于您的钱包余额，请修改后重新提现。");
                return;
            }
            // Remainder check: 30 gives 0 and passes, 25 gives 5 and is rejected, and any amount
            // under 10, including 0 or a negative value, is rejected by the first test.
            decimal num = WithdrawAmount % 10;
            if (WithdrawAmount < 10 || ((num > decimal.Zero) && num <10))
            {
                _userDialogs.Alert("温馨提示： 提现金额只能为10的倍数。");
                return;
            }
            //未登录选择提现账户
            if (UserInfo == null)
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }
            if (ChooseInfo == null)
            {
                _userDialogs.Alert("请选择需要提现的账号");
                return;
            }
            // The window runs from 17:00:00 to 20:00:00 today, both ends included, built from the
            // short date string and parsed back with DateTime.Parse: 16:59 and 20:00:01 are
            // rejected and 18:30 passes.
            string dateStrFrom = $"{DateTime.Now.ToShortDateString()} 17:00:00";
            string dateStrEnd = $"{DateTime.Now.ToShortDateString()} 20:00:00";
            if (DateTime.Now < DateTime.Parse(dateStrFrom) || DateTime.Now > DateTime.Parse(dateStrEnd))
            {
                _userDialogs.Alert("温馨提示：提现时间为17点到20点，请在此时间申请提现。");
                return;
            }
            try
            {
                string url = string.Concat(__domain, "/Withdrawal/Save");
                // Sends only the payee id, its type and the amount.
                WithdrawalPost query = new WithdrawalPost
                {
                    ChooseModelId = ChooseInfo.ChooseModelId,
                    Amount = WithdrawAmount,
                    WithdrawalType = ChooseInfo.Types
                };
                var postResult = ApiPost<int>(url, query);
                if (postResult != null)
                {
                    // A Code other than "0" shows the server's message; with Code "0" the
                    // confirmation appears only when Data is above 0, and nothing is shown for 0.
                    if (postResult.Code != "0")
                    {
                        _userDialogs.Alert(new Acr.UserDialogs.AlertConfig()
                        {
                            Title = "提示",
                            Message = $"温馨提示:{string.Join(",", postResult.Message)}",
                            OkText = "确定"
                        });
                        return;
                    }
                    if (postResult.Data > 0)
                    {
                        _userDialogs.Alert("已提交提现申请");
                    }
                }
            }
            catch (Exception ex)
            {
                _userDialogs.Alert("网络异常：" + ex.Message, "提示");
                return;
            }
            finally
            {
                _userDialogs.HideLoading();
            }
        }
    }
}

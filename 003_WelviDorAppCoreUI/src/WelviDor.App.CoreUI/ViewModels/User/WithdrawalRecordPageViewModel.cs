/*
 * Shows the logged-in user's withdrawal history as a paged list of 15 rows per page, loaded from
 * /Withdrawal/GetByUser. OnNavigatedTo and RefreshCommand reset paging to page 1 and replace
 * WithdrawalList, while LoadMoreCommand advances _page and appends. IsBusy is set by the commands
 * and cleared only in the reply callback of SearchWithdrawalRecordAsync. IsNoMore is set when a
 * page comes back empty and blocks further load-more calls until a reset. Each server row is
 * copied into a WithdrawalDataModel, with bank accounts masked and a status description added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Windows.Input;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using System.Linq;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 提现记录
    /// </summary>
    public class WithdrawalRecordPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        private ObservableCollection<WithdrawalDataModel> _withdrawalList;

        public ObservableCollection<WithdrawalDataModel> WithdrawalList
        {
            get => _withdrawalList;
            set => SetProperty(ref _withdrawalList, value);
        }
        /// <summary>
        /// Set by an empty page, read by LoadMoreCommand, and cleared by RefreshSearchParms.
        /// </summary>
        private bool isNoMore;
        public bool IsNoMore
        {
            get => isNoMore;
            set => SetProperty(ref isNoMore, value);
        }
        private string _searchKey = string.Empty;
        /// <summary>
        /// The same PageInfo object is sent with every query, so changing Page here changes the
        /// next request.
        /// </summary>
        private PageInfo _page = new PageInfo
        {
            Page = 1,
            Size = 15
        };
        private List<SortInfo> _sorts = new List<SortInfo>()
        {
            new SortInfo()
            {
                Key="CreateDate",
                Sort=SortEnum.DESC
            }
        };
        public WithdrawalRecordPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// Does no work here; loading starts from OnNavigatedTo instead.
        /// </summary>
        protected override void Loading()
        {
        }
        /// <summary>
        /// Each navigation to the page resets paging and reloads from page 1; exceptions from the
        /// search are swallowed, and the loading indicator is hidden either way.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            RefreshSearchParms();
            try
            {
                await SearchWithdrawalRecordAsync(_searchKey, _page, _sorts);
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                _userDialogs.HideLoading();
            }
        }
        private ICommand refreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                return
                refreshCommand ?? (refreshCommand = new Command(async () =>
                {
                    RefreshSearchParms();
                    if (IsBusy) return;
                    // IsBusy blocks overlapping loads until the search callback clears it.
                    IsBusy = true;
                    await SearchWithdrawalRecordAsync(_searchKey, _page, _sorts);
                }));
            }
        }
        private ICommand loadMoreCommand;
        public ICommand LoadMoreCommand
        {
            get
            {
                return
                loadMoreCommand ?? (loadMoreCommand = new Command(async () =>
                {
                    // Skips when the last page was empty or a load is running. If page 3 comes
                    // back empty, IsNoMore turns true and Page stays 3 until a refresh sets it
                    // back to 1.
                    if (isNoMore || IsBusy)
                    {
                        return;
                    }
                    IsBusy = true;
                    _page.Page += 1;
                    await SearchWithdrawalRecordAsync(_searchKey, _page, _sorts, true);
                }));
            }
        }
        /// <summary>
        /// Puts the search state back into first-page form: IsNoMore false, an empty search key,
        /// page 1, and no sort list.
        /// </summary>
        private void RefreshSearchParms()
        {
            IsNoMore = false;
            _searchKey = string.Empty;
            _page.Page = 1;
            _sorts = null;
        }
        private async Task SearchWithdrawalRecordAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            List<WithdrawalDataModel> dataList = null;
            #region 接口处理
            string url = string.Concat(__domain, "/Withdrawal/GetByUser");
            WithdrawalQuery query = new WithdrawalQuery()
            {
                Page = page,
                Sorts = sorts
            };
            // The reply arrives in a callback, and IsBusy is cleared first so it is released for
            // every reply, a null one included.
            ApiPostAsync(url, query, (ServiceResult<List<WithdrawalView>> postResult) =>
            {
                IsBusy = false;
                if (postResult != null)
                {
                    if (postResult.Data != null)
                    {
                        if (postResult.Data.Count > 0)
                        {
                            var data = new List<WithdrawalDataModel>();
                            postResult.Data.ForEach(i =>
                            {
                                // Only bank accounts longer than 8 characters are masked, keeping
                                // the first four and last four: 1111222233334444 becomes
                                // 1111****4444, and Alipay accounts pass through unchanged. The
                                // mask is written onto the server row before that row is copied.
                                if (i.WithdrawalType == WithdrawalType.Bank && !string.IsNullOrEmpty(i.PayeeAccount) && i.PayeeAccount.Length > 8)
                                {
                                    i.PayeeAccount = i.PayeeAccount.Substring(0, 4) + "****" + i.PayeeAccount.Substring(i.PayeeAccount.Length - 4, 4);
                                }
                                data.Add(new WithdrawalDataModel()
                                {
                                    AccountName=i.AccountName,
                                    Amount=i.Amount,
                                    AuditingAccountId=i.AuditingAccountId,
                                    AuditingAccountName=i.AuditingAccountName,
                                    AuditingDate=i.AuditingDate,
                                    PayeeAccount=i.PayeeAccount,
                                    BankName=i.BankName,
                                    IsAuditing=i.IsAuditing,
                                    Status=i.Status,
                                    StatusDesc=SetStatus(i.Status),
                                    UserName=i.UserName,
                                    WithdrawalId=i.WithdrawalId,
                                    WithdrawalType=i.WithdrawalType,
                                    CreateDate=i.CreateDate
                                });
                            });
                            dataList = data;
                        }
                        else
                        {
                            // An empty Data list marks the end of paging; a null reply or null
                            // Data changes neither IsNoMore nor the list.
                            IsNoMore = true;
                        }
                    }
                }
                if (dataList != null)
                {
                    // Load-more rows are appended to the existing collection; a first-page load
                    // replaces it with a new one, which raises the property change.
                    if (isMore)
                    {
                        dataList.ForEach(i =>
                        {
                            WithdrawalList.Add(i);
                        });
                    }
                    else
                    {
                        WithdrawalList=new ObservableCollection<WithdrawalDataModel>(dataList);
                    }
                }
            });
            #endregion
        }
        /// <summary>
        /// 提现状态描述
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private string SetStatus(WithdrawalAuditingStatus parameters)
        {
            // Each of the four listed statuses maps to its enum description; any other value
            // yields an empty string.
            string statusDesc = "";
            switch (parameters)
            {
                case WithdrawalAuditingStatus.PendingReview:
                    statusDesc = WithdrawalAuditingStatus.PendingReview.GetDescription();
                    break;
                case WithdrawalAuditingStatus.Disable:
                    statusDesc = WithdrawalAuditingStatus.Disable.GetDescription();
                    break;
                case WithdrawalAuditingStatus.Success:
                    statusDesc = WithdrawalAuditingStatus.Success.GetDescription();
                    break;
                case WithdrawalAuditingStatus.Objection:
                    statusDesc = WithdrawalAuditingStatus.Objection.GetDescription();
                    break;
            }
            return statusDesc;
        }
    }
    /// <summary>
    /// 提现记录
    /// </summary>
    public class WithdrawalDataModel
    {
        /// <summary>
        /// 提现编号
        /// </summary>
        public int WithdrawalId { get; set; }
        /// <summary>
        /// 提现类型;银行/支付宝
        /// </summary>
        public WithdrawalType WithdrawalType { get; set; }
        /// <summary>
        /// 提现金额
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// 是否代账户审核
        /// </summary>
        public bool IsAuditing { get; set; }
        /// <summary>
        /// 提现银行账户表主键
        /// </summary>
        public int AccountBankId { get; set; }
        /// <summary>
        /// 审核账户
        /// </summary>
        public int AuditingAccountId { get; set; }
        /// <summary>
        /// 审核日期
        /// </summary>
        public DateTime AuditingDate { get; set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        public WithdrawalAuditingStatus Status { get; set; }
        /// <summary>
        /// 提现用户昵称
        /// </summary>
        public string AccountName { get; set; }
        /// <summary>
        /// 提现用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 审核人
        /// </summary>
        public string AuditingAccountName { get; set; }
        /// <summary>
        /// 提现银行名称
        /// </summary>
        public string BankName { get; set; }
        /// <summary>
        /// 收款账户(银行账户/支付宝账户)
        /// </summary>
        public string PayeeAccount { get; set; }
        /// <summary>
        /// 放款账户真实姓名
        /// </summary>
        public string PayeeRealName { get; set; }
        /// <summary>
        /// 转帐支付宝昵称
        /// </summary>
        public string PayerShowName { get; set; }
        /// <summary>
        /// 状态描述
        /// </summary>
        public string StatusDesc { get; set; }
        /// <summary>
        /// 申请时间
        /// </summary>
        public DateTime CreateDate { get; set; }
    }
}

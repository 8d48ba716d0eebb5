/*
 * Lists the signed-in user's bank cards in pages of 15, using a CreateDate descending sort on the
 * first load, and decides what tapping a card does. OnNavigatingTo sends users without an account
 * to login, chooses the EditCommand behaviour from the navigation parameters, then loads page one.
 * RefreshCommand and LoadMoreCommand share the _page, _searchKey and _sorts fields with
 * SearchAccountBankAsync. Refresh resets them and replaces the list; load-more advances the page
 * and appends. IsBusy and IsNoMore gate both commands and are updated inside the request callback.
 */
using Acr.UserDialogs;
using Prism.Behaviors;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using WelviDor.Agent;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class AccountBankPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        #region
        private ObservableCollection<AccountBank> _accountBankList;
        public ObservableCollection<AccountBank> AccountBankList
        {
            get { return _accountBankList; }
            set { SetProperty(ref _accountBankList, value); }
        }

        private bool isNoMore;
        public bool IsNoMore
        {
            get { return isNoMore; }
            set { SetProperty(ref isNoMore, value); }
        }


        /// <summary>
        /// Unset until OnNavigatingTo assigns it. It has a notifying setter because the command is
        /// swapped depending on how the page was reached.
        /// </summary>
        private ICommand editCommand;

        public ICommand EditCommand
        {
            get => editCommand;
            set
            {
                SetProperty(ref editCommand, value);
            }
        }
        #endregion

        private string _searchKey = string.Empty;
        /// <summary>
        /// Shared, mutable paging state. LoadMoreCommand increments Page before each request and
        /// RefreshSearchParms puts it back to 1; Size stays 15.
        /// </summary>
        private PageInfo _page = new PageInfo { Page = 1, Size = 15 };
        private List<SortInfo> _sorts = new List<SortInfo>
        {
            new SortInfo
            {
                Key = "CreateDate",
                Sort = SortEnum.Desc
            }
        };

        #region Class

        /// <summary>
        /// Row model for the list. Code carries the display text built in SearchAccountBankAsync;
        /// Sort, Remark, Status and CheckItemCommand are never filled here and keep their defaults.
        /// </summary>
        public class AccountBank : BindableBase
        {
            public int AccountBankId { get; set; }
            public string UserName { get; set; }
            public string BankName { get; set; }
            public string BankCode { get; set; }
            public string Code { get; set; }
            public int Sort { get; set; }
            public string Remark { get; set; }
            public StatusEnum Status { get; set; }
            public ICommand CheckItemCommand { get; set; }
        }
        #endregion

        public AccountBankPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        protected override void Loading()
        {
        }

        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            // With no user, or an account id of 0 or less, the page goes to login and loads
            // nothing.
            if (UserInfo == null || UserInfo.AccountId<=0)
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }

            
            if (parameters != null)
            {
                // Reached from the withdrawal flow: tapping a card goes back and hands it to the
                // previous page under "DataAccountBank" instead of opening the editor.
                if(parameters.ContainsKey("IsWithdrawalPage"))
                {
                    EditCommand = new Command<AccountBank>(async (AccountBank item) =>
                    {
                        var accountBank = new Data.Model.AccountBankInfo
                        {
                            AccountBankId = item.AccountBankId,
                            BankCode = item.BankCode,
                            BankName = item.BankName,
                            UserName = item.UserName
                        };
                        await _navigationService.GoBackAsync(new NavigationParameters
                        {
                            { "DataAccountBank", accountBank }
                        });
                    });
                }
                else
                {
                    // Any other arrival opens the edit page with the card under "Data", the key
                    // AccountBankEditPageViewModel checks for edit mode. With null parameters
                    // EditCommand is not assigned at all.
                    EditCommand = new Command<AccountBank>(async (AccountBank item) =>
                    {
                        var accountBank = new Data.Model.AccountBankInfo
                        {
                            AccountBankId = item.AccountBankId,
                            BankCode = item.BankCode,
                            BankName = item.BankName,
                            UserName = item.UserName
                        };
                        await _navigationService.NavigateAsync("AccountBankEditPage", new NavigationParameters
                        {
                            { "Data", accountBank }
                        });
                    });
                }
            }

            //搜素需要
            await SearchAccountBankAsync(_searchKey, _page, _sorts);
        }

        //刷新命令
        public ICommand RefreshCommand => refreshCommand ?? (refreshCommand = new Command(async () =>
        {
            // Search parameters are reset before the busy check. A refresh tapped while a load is
            // running therefore still moves the page back to 1 and clears IsNoMore, even though no
            // new request starts.
            RefreshSearchParms();
            if (IsBusy) return;
            IsBusy = true;

            await SearchAccountBankAsync(_searchKey, _page, _sorts);
        }));

        private ICommand refreshCommand;
        private ICommand loadMoreCommand;

        //加载更多命令
        public ICommand LoadMoreCommand => loadMoreCommand ?? (loadMoreCommand = new Command(async () =>
        {
            // Reads the backing field directly. Once an empty or missing page has set IsNoMore,
            // only a refresh enables loading again.
            if (isNoMore || IsBusy) return;
            IsBusy = true;
            // Example: after the first load Page is 1, so one load-more asks for page 2 with 15
            // rows and appends whatever comes back.
            _page.Page += 1;
            await SearchAccountBankAsync(_searchKey, _page, _sorts, true);
        }));

        private void RefreshSearchParms()
        {
            IsNoMore = false;
            _searchKey = string.Empty;
            _page.Page = 1;
            _sorts = null;
        }

        //搜索
        private async Task SearchAccountBankAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            // Stays null unless the response holds at least one row. That null case is what clears
            // the list or stops paging below.
            List<AccountBank> dataList = null;
            string pageUrl = $"{webApiDomain}WelviDor/AccountBank/GetAccountBank";
            ApiPostAsync<List<AccountBankInfo>>(pageUrl, new AccountBankQuery { Page = page, Sorts = sorts },
                postResult =>
                {
                    //关闭刷新
                    IsBusy = false;

                    // IsBusy has already been cleared above, so the commands can run again whether
                    // or not the request succeeded.
                    if (postResult != null && postResult.Data != null)
                    {
                        if (postResult.Data.Count > 0)
                        {
                            var data = new List<AccountBank>();
                            // Each row's Code is the bank name plus the tail of the card number.
                            // For a 16-character BankCode ending in 5678 it takes the last four
                            // characters, giving "Name(5678)"; a code of 5 characters or fewer is
                            // shown whole. The assignment also rewrites BankName on the response
                            // item, but the row's BankName was copied first, so the row keeps the
                            // plain name.
                            postResult.Data.ForEach(i => data.Add(new AccountBank
                            {
                                
                                AccountBankId = i.AccountBankId,
                                BankName = i.BankName,
                                BankCode = i.BankCode,
                                Code = i.BankName = $"{i.BankName}({(i.BankCode.Length>5?i.BankCode.Substring(i.BankCode.Length-4,4):i.BankCode)})",
                                UserName = i.UserName,

                            }));
                            dataList = data;
                        }
                        else
                        {
                            // An empty page marks the end of the list. dataList stays null, so the
                            // else-branch below runs too.
                            IsNoMore = true;
                        }
                    }

                    if (dataList != null)
                    {
                        if (isMore)
                        {
                            // Load-more appends to the existing collection, so rows already shown
                            // keep their place.
                            dataList.ForEach(i => AccountBankList.Add(i));
                        }
                        else
                        {
                            // A first load or a refresh replaces the whole collection instead of
                            // clearing it.
                            AccountBankList = new ObservableCollection<AccountBank>(dataList);
                        }
                    }
                    else
                    {
                        // With no rows, a first load or refresh shows an empty list, while an
                        // empty or failed load-more keeps the rows already shown. In both cases
                        // further paging stops.
                        if (!isMore)
                            AccountBankList = new ObservableCollection<AccountBank>();
                        IsNoMore = true;
                    }
                });
        }

        public ICommand AddCommand => addCommand ?? (addCommand = new Command(async () =>
        {
            // Opening the editor without parameters makes it an add page.
            await _navigationService.NavigateAsync("AccountBankEditPage");
        }));
        private ICommand addCommand;
    }
}

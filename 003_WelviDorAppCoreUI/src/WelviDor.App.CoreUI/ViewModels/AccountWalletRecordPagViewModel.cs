/*
 * Shows the signed-in user's wallet amount log as a paged list, newest first by CreateDate. On
 * navigation it sends users who are not logged in to LoginPage, and otherwise loads page 1.
 * RefreshCommand resets paging and loads again, while LoadMoreCommand moves to the next page and
 * appends it. Every load goes through SearchAccountAmountLogAsync, which posts the shared _page
 * and _sorts to AccountAmountLog/GetByUser and turns each returned AccountAmountLogView into an
 * AccountAmountLogModel inside the result callback. IsBusy keeps the commands from overlapping and
 * is cleared when the callback runs, and IsNoMore stops paging once an empty page comes back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using Xamarin.Forms;
using WelviDor.App.CoreUI.Views;
using WelviDor.Data.Model;
using WelviDor;
using WelviDor.Data;
using Xamarin.Essentials;
using System.Collections.ObjectModel;
using CarouselView.FormsPlugin.Abstractions;
using WelviDor.FormCommon;
using SkiaSharp;
using Microcharts;
using System.Threading.Tasks;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class AccountWalletRecordPagViewModel : BaseViewModel
    {

        private readonly INavigationService _navigationService;
        private ObservableCollection<AccountAmountLogModel> _dataList;
        public ObservableCollection<AccountAmountLogModel> DataList
        {
            get => _dataList;
            set => SetProperty(ref _dataList, value);
        }
        /// <summary>
        /// Set when a request returns an empty list. LoadMoreCommand reads this backing field and
        /// does nothing while it is true, and RefreshSearchParms clears it.
        /// </summary>
        private bool isNoMore;
        public bool IsNoMore
        {
            get => isNoMore;
            set => SetProperty(ref isNoMore, value);
        }

        /// <summary>
        /// Shared, mutable paging state of 15 rows per page. The commands change Page on this same
        /// instance, and the instance itself is put into each query.
        /// </summary>
        private PageInfo _page = new PageInfo() { Page = 1, Size = 15 };

        /// <summary>
        /// Default order is newest entries first. RefreshSearchParms sets this to null, so every
        /// request after a refresh is sent without sorts.
        /// </summary>
        private List<SortInfo> _sorts = new List<SortInfo>()
        {
            new SortInfo() {Key="CreateDate", Sort=SortEnum.Desc}
        };

        public AccountWalletRecordPagViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }


        protected override void Loading()
        {

        }

        /// <summary>
        /// A logged-in user is required: with no UserInfo, or an AccountId of zero or less, it
        /// opens LoginPage and loads nothing. Otherwise it loads with the current _page, which is
        /// still page 1 on the first visit.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            if (UserInfo == null || UserInfo.AccountId <= 0)
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }

            await SearchAccountAmountLogAsync(_page, _sorts);

        }

        private ICommand refreshCommand;
        public ICommand RefreshCommand =>
         refreshCommand ?? (refreshCommand = new Xamarin.Forms.Command(async () =>
         {
             // The paging reset runs before the busy check, so a refresh during a running request
             // still rewinds _page to 1 and clears IsNoMore, even though no new request starts
             // here.
             RefreshSearchParms();
             if (IsBusy)
                 return;

             IsBusy = true;

             await SearchAccountAmountLogAsync(_page, _sorts);
         }));

        private ICommand loadMoreCommand;
        public ICommand LoadMoreCommand =>
         loadMoreCommand ?? (loadMoreCommand = new Xamarin.Forms.Command(async () =>
         {
             // IsBusy is raised before the page number moves, so a second tap while a request is
             // running cannot skip a page.
             if (isNoMore || IsBusy)
                 return;
             IsBusy = true;
             // Example: after the first load Page is 1, and one load-more makes it 2 and appends
             // that page's rows. The counter is not stepped back if the request fails.
             _page.Page += 1;
             await SearchAccountAmountLogAsync(_page, _sorts, true);
         }));


        private void RefreshSearchParms()
        {
            IsNoMore = false;
            _page.Page = 1;
            _sorts = null;
        }


        /// <summary>
        /// Builds the query from the given page and sorts and passes it to ApiPostAsync together
        /// with a callback. The call is not awaited, so the list changes only inside the callback,
        /// where isMore chooses between appending and replacing.
        /// </summary>
        private async Task SearchAccountAmountLogAsync(PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            string url = $"{apiUrl}/AccountAmountLog/GetByUser";
            var query = new AccountAmountLogQuery()
            {
                Page = page,
                Sorts = sorts,
            };

            ApiPostAsync<List<AccountAmountLogView>>(url, query, async (postResult) =>
            {
                // Busy is cleared first so the error branches below also unblock the commands.
                IsBusy = false;

                // Code 401 sends the user to LoginPage. Any other code except 0 shows the server
                // message in an alert and leaves the list as it is.
                if (postResult.Code == "401")
                {
                    await _navigationService.NavigateAsync("LoginPage");
                    return;
                }

                if (postResult.Code != "0")
                {
                    _userDialogs.Alert(string.Join(",", postResult.Message));
                    return;
                }

                List<AccountAmountLogModel> dataList = null;

                if (postResult != null)
                {
                    if (postResult.Data != null)
                    {
                        // A non-empty page is copied field by field. IsIn is true only when Type
                        // is OperationType.Addition.
                        if (postResult.Data.Count > 0)
                        {
                            List<AccountAmountLogModel> data = new List<AccountAmountLogModel>();
                            postResult.Data.ForEach(i =>
                            {
                                data.Add(new AccountAmountLogModel()
                                {
                                    AccountAmountLogId = i.AccountAmountLogId,
                                    AccountId = i.AccountId,
                                    Amount = i.Amount,
                                    AmountType = i.AmountType,
                                    CreateDate = i.CreateDate,
                                    FormAccountMobile = i.FormAccountMobile,
                                    FromAccountId = i.FromAccountId,
                                    IsIn = i.Type == OperationType.Addition,
                                    Type = i.Type,
                                    Mobile = i.Mobile,
                                    OrderId = i.OrderId,
                                    OrderType = i.OrderType,
                                    Remark = i.Remark,
                                });
                            });
                            dataList = data;
                        }
                        else
                        {
                            // An empty page ends paging. dataList stays null, so the list already
                            // shown is left unchanged.
                            IsNoMore = true;
                        }
                    }
                }

                IsBusy = false;
                if (dataList != null)
                {
                    // Appending relies on DataList having been created by an earlier replacing
                    // load.
                    if (isMore)
                        dataList.ForEach(i =>
                        {
                            DataList.Add(i);
                        });
                    else
                        this.DataList = new ObservableCollection<AccountAmountLogModel>(dataList);
                }

            });
        }
    }

    /// <summary>
    /// Display row copied from AccountAmountLogView, with IsIn added and derived from Type.
    /// </summary>
    public class AccountAmountLogModel
    {
        public int AccountAmountLogId { get; set; }

        public int AccountId { get; set; }

        public decimal Amount { get; set; }

        public AmountType AmountType { get; set; }

        public OperationType Type { get; set; }

        public int OrderId { get; set; }

        public OrderType OrderType { get; set; }

        public string Remark { get; set; }

        public string Mobile { get; set; }
        public string FormAccountMobile { get; set; }

        public int FromAccountId { get; set; }

        public DateTime CreateDate { get; set; }

        public bool IsIn { get; set; }
    }
}

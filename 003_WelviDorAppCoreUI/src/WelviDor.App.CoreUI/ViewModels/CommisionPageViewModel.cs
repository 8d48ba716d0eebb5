/*
 * Lists commission income entries for the logged-in user, filtered by an amount type passed in
 * through the navigation parameter "Data". OnNavigatedTo stores that type in OrderStatuss, changes
 * Title when it is ChipCommission, and runs the first load under a loading dialog. RefreshCommand
 * and LoadMoreCommand reuse OrderStatuss along with the shared _page and _sorts.
 * SearchCommisionAsync posts to AccountAmountLog/GetByUser for additions only and puts the
 * returned AccountAmountLogView items straight into CommisionList, either replacing it or
 * appending to it.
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
    public class CommisionPageViewModel : BaseViewModel
    {

        private readonly INavigationService _navigationService;
        private ObservableCollection<AccountAmountLogView> _commisionList;
        public ObservableCollection<AccountAmountLogView> CommisionList
        {
            get => _commisionList;
            set => SetProperty(ref _commisionList, value);
        }

        /// <summary>
        /// Default page title, which OnNavigatedTo replaces for the ChipCommission type. The field
        /// is public, so writing it directly skips change notification.
        /// </summary>
        public string title = "商城佣金";
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        /// <summary>
        /// Always empty, and reset to empty on refresh. It is passed to SearchCommisionAsync but
        /// not put into the query.
        /// </summary>
        private string _searchKey = string.Empty;

        private bool isNoMore;
        public bool IsNoMore
        {
            get => isNoMore;
            set => SetProperty(ref isNoMore, value);
        }

        /// <summary>
        /// Amount type of the current list, kept so the commands repeat the same filter. It stays 0
        /// when no "Data" parameter arrived.
        /// </summary>
        public int OrderStatuss { get; set; }

        private PageInfo _page = new PageInfo() { Page = 1, Size = 15 };

        private List<SortInfo> _sorts = new List<SortInfo>()
        {
            new SortInfo() {Key="CreateDate", Sort=SortEnum.Desc}
        };

        public CommisionPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }


        protected override void Loading()
        {

        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            if (UserInfo == null || UserInfo.AccountId <= 0)
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }
            // Without a "Data" parameter nothing is loaded and CommisionList stays null.
            if(parameters!=null)
            {
                if(parameters.ContainsKey("Data"))
                {
                    _userDialogs.ShowLoading("正在加载");
                    // The parameter is read as an int, with 0 passed as the default, and later
                    // cast to AmountType when the query is built.
                    var statusId = parameters["Data"].ToInt(0);
                    OrderStatuss = statusId;
                    if (statusId == (int)AmountType.ChipCommission)
                        Title = "认购佣金";
                    // Any exception from the load is swallowed, and finally hides the loading
                    // dialog in every case.
                    try
                    {
                        await SearchCommisionAsync(_searchKey, _page, _sorts, false, statusId);
                    }
                    catch(Exception)
                    {

                    }
                    finally
                    {
                        _userDialogs.HideLoading();
                    }
                }
            }

        }

        private ICommand refreshCommand;
        public ICommand RefreshCommand =>
         refreshCommand ?? (refreshCommand = new Xamarin.Forms.Command(async () =>
         {
             // As on the wallet record page, the parameters are reset before the IsBusy check, and
             // _sorts becomes null for all later requests.
             RefreshSearchParms();
             if (IsBusy)
                 return;

             IsBusy = true;

             await SearchCommisionAsync(_searchKey, _page, _sorts, false, OrderStatuss);
         }));

        private ICommand loadMoreCommand;
        public ICommand LoadMoreCommand =>
         loadMoreCommand ?? (loadMoreCommand = new Xamarin.Forms.Command(async () =>
         {
             if (isNoMore || IsBusy)
                 return;
             IsBusy = true;
             // Busy is set before the page advances so overlapping taps cannot skip a page. The
             // status filter from navigation is kept.
             _page.Page += 1;
             await SearchCommisionAsync(_searchKey, _page, _sorts, true, OrderStatuss);
         }));


        private void RefreshSearchParms()
        {
            IsNoMore = false;
            _searchKey = string.Empty;
            _page.Page = 1;
            _sorts = null;
        }


        /// <summary>
        /// status is cast to AmountType and OperationType is fixed to Addition, so only incoming
        /// entries of that type are requested. isMore picks append over replace.
        /// </summary>
        private async Task SearchCommisionAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false, int status = 0)
        {
            string url = $"{apiUrl}/AccountAmountLog/GetByUser";
            var query = new AccountAmountLogQuery()
            {
                AmountType = (AmountType)status,
                OperationType = OperationType.Addition,
                Page = page,
                Sorts = sorts,
            };
            ApiPostAsync<List<AccountAmountLogView>>(url, query, async (postResult) =>
            {
                // Cleared before the error checks so those returns also unblock the commands.
                IsBusy = false;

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

                List<AccountAmountLogView> dataList = null;

                if (postResult != null)
                {
                    if (postResult.Data != null)
                    {
                        if (postResult.Data.Count > 0)
                        {
                            dataList = postResult.Data;
                        }
                        else
                        {
                            // An empty page stops further paging and keeps the current list.
                            IsNoMore = true;
                        }
                    }
                }

                if (dataList != null)
                {
                    // Appending relies on CommisionList having been created by an earlier
                    // replacing load.
                    if (isMore)
                        dataList.ForEach(i =>
                        {
                            CommisionList.Add(i);
                        });
                    else
                        this.CommisionList = new ObservableCollection<AccountAmountLogView>(dataList);
                }

            });
        }


    }
}

/*
 * Backs the red packet history page for one packet type. On arrival, after the sign-in check, it
 * copies the passed type and amount and loads the account total for that type. It then loads a
 * banner that describes the type, resets paging and fetches the first page of history from
 * RedPacket/GetAccountRedPacketDetail. Refresh reloads page one into a new collection. LoadMore
 * advances the shared PageInfo and appends the next page until an empty response sets IsNoMore.
 * IsBusy is set by both commands and cleared in each response handler, which keeps refresh and
 * load-more requests from overlapping.
 */
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using WelviDor.App.Core;
using WelviDor.App.CoreBase;
using WelviDor.App.CoreUI.Views;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using static WelviDor.App.CoreBase.BaseViewModel;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class RedPacketDetailPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        string _searchKey = string.Empty;
        bool isNoMore;
        /// <summary>
        /// Six records per page; the same instance goes into every query, so LoadMore's increment
        /// of Page changes the next request. For example, after two LoadMore calls Page is 3 and
        /// the third page of six is requested.
        /// </summary>
        PageInfo _page = new PageInfo { Page = 1, Size = 6 };
        List<SortInfo> _sorts = new List<SortInfo> { new SortInfo { Key = "CreateDate", Sort = SortEnum.Desc } };
        /// <summary>
        /// Banner describing the packet type; it is set to an empty BannerView when none is found
        /// or the call fails.
        /// </summary>
        BannerView _banner;
        decimal totalAmount;
        ObservableCollection<RedPacketDetail> redPacketList;
        OpenedRedPacketModel openedRedPacketModel;
        public bool IsNoMore
        {
            get { return isNoMore; }
            set
            {
                SetProperty(ref isNoMore, value);
            }
        }
        public BannerView Banner
        {
            get { return _banner; }
            set
            {
                SetProperty(ref _banner, value);
            }
        }
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                SetProperty(ref totalAmount, value);
            }
        }
        /// <summary>
        /// 分页数据
        /// </summary>
        public ObservableCollection<RedPacketDetail> RedPacketList
        {
            get { return redPacketList; }
            set
            {
                SetProperty(ref redPacketList, value);
            }
        }
        public OpenedRedPacketModel OpenedRedPacket
        {
            get { return openedRedPacketModel; }
            set
            {
                SetProperty(ref openedRedPacketModel, value);
            }
        }
        public RedPacketDetailPageViewModel(INavigationService navigationService) : base()
        {
            _navigationService = navigationService;
        }
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            if (this.UserInfo == null || this.UserInfo.AccountId <= 0)
            {
                await _navigationService.NavigateAsync($"LoginPage");
                return;
            }
            if (parameters != null && parameters.
                    ContainsKey("Data"))
            {
                OpenedRedPacketModel data = parameters["Data"] as
                    OpenedRedPacketModel;
                if (data != null)
                {
                    // A copy is kept because GetAccountAsync and SearchRedPacketAsync both read
                    // OpenedRedPacket.RedPacketType later.
                    OpenedRedPacket = new OpenedRedPacketModel
                    {
                        RedPacketType = data.RedPacketType,
                        Amount = data.Amount,
                    };
                    // The banner position depends on the type: Recommend uses the recommend
                    // describe key, and every other type keeps the sign-in key.
                    string position = "BannerSignRedPackDetailDescribe";
                    if (data.RedPacketType == RedPacketType.Recommend)
                    {
                        position = "BannerRecommendRedPackDetailDescribe";
                    }
                    // The steps run in this order: account total, banner, then the first page of
                    // history. The paging reset comes right before the search so the search starts
                    // from page one.
                    await GetAccountAsync();
                    await GetBannerAsync(position);
                    RefreshSearchParms();
                    await SearchRedPacketAsync(_searchKey, _page, _sorts);
                }
            }
        }
        /// <summary>
        /// Does the same profile lookup as the opened-packet page. A "401" code or missing data
        /// redirects to login, any other non-"0" code is shown in an alert, and success sets
        /// TotalAmount.
        /// </summary>
        public async Task GetAccountAsync()
        {
            var postUrl = $"{StaticData.APIUrl}Account/GetProfile";
            var profileResult = await ApiGetAsync<AccountProfileInfo>(postUrl);
            IsBusy = false;
            if (profileResult.Code == "401")
            {
                await _navigationService.NavigateAsync($"LoginPage");
                return;
            }
            if (profileResult.Code != "0")
            {
                _userDialogs.Alert(string.Join(",", profileResult.Message));
                return;
            }
            if (profileResult.Data == null)
            {
                await _navigationService.NavigateAsync($"LoginPage");
                return;
            }
            // Login packets show the profile's SignRedPacket total; every other type shows
            // RecommendRedPacket.
            this.TotalAmount = this.OpenedRedPacket.RedPacketType == RedPacketType.Login ? profileResult.Data.SignRedPacket : profileResult.Data.RecommendRedPacket;
        }
        /// <summary>
        /// Fetches the banners for the given position in the Banner channel and sets Banner inside
        /// the response callback.
        /// </summary>
        public async Task GetBannerAsync(string Position)
        {
            var postUrl = $"{StaticData.APIUrl}Banner/Get";
            var query = new BannerQuery { ChannelKey = "Banner", PositionKey = Position };
            ApiPostAsync<List<BannerView>>(postUrl, query, (postResult) =>
            {
                // Cleared here as well, so a banner response arriving after a search response also
                // ends the busy state.
                IsBusy = false;
                // A null result or a non-"0" code falls back to an empty BannerView, so the view
                // binds an empty banner instead of a stale one.
                if (postResult != null && postResult.Code == "0")
                {
                    if (postResult.Data.Count > 0)
                    {
                        // Only the first banner is used, and its Content is passed through Filter
                        // before it is stored.
                        postResult.Data[0].Content = postResult.Data[0].Content.Filter();
                        this.Banner = postResult.Data[0];
                    }
                    else
                    {
                        this.Banner = new BannerView();
                    }
                }
                else
                {
                    this.Banner = new BannerView();
                }
            }
            );
        }
        ICommand refreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                return refreshCommand ??
                    (refreshCommand = new Command(async () =>
                    {
                        RefreshSearchParms();
                        // Paging is reset before the busy check, so a refresh during a running
                        // load puts Page back to 1 without sending a request.
                        if (IsBusy)
                            return;
                        IsBusy = true;
                        await SearchRedPacketAsync(_searchKey, _page, _sorts);
                    }));
            }
        }
        ICommand loadMoreCommand;
        public ICommand LoadMoreCommand
        {
            get
            {
                return loadMoreCommand ??
                    (loadMoreCommand = new Command(async () =>
                    {
                        // LoadMore is ignored once an empty page has set IsNoMore, and while
                        // another load is running.
                        if (isNoMore || IsBusy)
                            return;
                        IsBusy = true;
                        // Page is advanced before the request; an empty response leaves it
                        // advanced and sets IsNoMore, and the next refresh puts it back to 1.
                        _page.Page += 1;
                        await SearchRedPacketAsync(_searchKey, _page, _sorts, true);
                    }));
            }
        }
        /// <summary>
        /// Returns paging to page one, clears IsNoMore and sets the sort list to null; both Refresh
        /// and the arrival path call it before a first-page search.
        /// </summary>
        private void RefreshSearchParms()
        {
            this.IsNoMore = false;
            _searchKey = string.Empty;
            _page.Page = 1;
            _sorts = null;
        }
        /// <summary>
        /// Builds a query for the current packet type and page, then maps each RedPacketInfo in the
        /// response to a RedPacketDetail. isMore chooses between appending to RedPacketList and
        /// replacing it.
        /// </summary>
        private async Task SearchRedPacketAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            List<RedPacketInfo> dataList = null;
            var postUrl = $"{StaticData.APIUrl}RedPacket/GetAccountRedPacketDetail";
            var query = new RedPacketQuery
            {
                RedPacketType = this.OpenedRedPacket.RedPacketType,
                Page = page,
                Sorts = sorts
            };

            ApiPostAsync<List<RedPacketInfo>>(postUrl, query, (postResult) =>
            {
                // Cleared on every response so that the next Refresh or LoadMore can run.
                IsBusy = false;
                if (postResult != null && postResult.Data != null)
                {
                    if (postResult.Data.Count > 0)
                    {
                        dataList = postResult.Data;
                    }
                    else
                    {
                        // An empty page only sets IsNoMore and existing rows stay. For example,
                        // with 14 records and six per page, page 3 returns 2 rows that are
                        // appended, and page 4 returns none and stops further loading.
                        this.IsNoMore = true;
                    }
                }
                if (dataList != null)
                {
                    // The append path adds to the existing collection, so RedPacketList must
                    // already exist from a first-page load.
                    if (isMore)
                    {
                        dataList.ForEach(i =>
                        {
                            // Remark holds the login reward text for Login packets and the
                            // recommend reward text for every other type.
                            RedPacketDetail item = new RedPacketDetail
                            {
                                AccountId = i.AccountId,
                                Amount = i.Amount,
                                CreateDate = i.CreateDate,
                                ReceiveDate = i.ReceiveDate,
                                RedPacketType = i.RedPacketType,
                                Remark = i.RedPacketType == RedPacketType.Login ? "登录奖励" : "推荐奖励",
                            };
                            RedPacketList.Add(item);
                        });
                    }
                    else
                    {
                        // A first-page load swaps in a new collection, which drops rows from
                        // earlier pages.
                        this.RedPacketList = new ObservableCollection<RedPacketDetail>(dataList.Select(item =>
                        {
                            return new RedPacketDetail
                            {
                                AccountId = item.AccountId,
                                Amount = item.Amount,
                                CreateDate = item.CreateDate,
                                ReceiveDate = item.ReceiveDate,
                                RedPacketType = item.RedPacketType,
                                Remark = item.RedPacketType == RedPacketType.Login ? "登录奖励" : "推荐奖励",
                            };
                        }));
                    }
                }
            }
            );
        }
    }

    /// <summary>
    /// Row for the history list; its properties are plain and raise no change notifications of
    /// their own.
    /// </summary>
    public class RedPacketDetail : BindableBase
    {
        public DateTime ReceiveDate { get; set; }
        public RedPacketType RedPacketType { get; set; }
        public int AccountId { get; set; }
        public int PushAccountId { get; set; }
        public decimal Amount { get; set; }
        public StatusEnum Status { get; set; }
        public DateTime CreateDate { get; set; }
        public string Remark { get; set; }
    }
}

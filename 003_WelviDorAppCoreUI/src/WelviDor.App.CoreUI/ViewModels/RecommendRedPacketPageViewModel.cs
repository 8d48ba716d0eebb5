/*
 * Shows a list of recommend red packets, one per account, fetched from
 * RedPacket/GetAccountRedPacketModel. Each arrival on the page and each refresh resets paging to
 * page one and reloads the list. The response callback maps every RedPacketModel into a bindable
 * RecommendRedPacket whose image name reflects whether it is opened. Tapping an unopened entry
 * sends its account id to the open-packet page as a Recommend packet, and DetailCommand opens the
 * detail page for the Recommend type. IsBusy and IsNoMore are shared with the bound view.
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
    public class RecommendRedPacketPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        string _searchKey = string.Empty;
        bool isNoMore;
        /// <summary>
        /// The same PageInfo instance goes into every query, so resetting Page here changes what
        /// the next request sends; each request asks for up to 999 records.
        /// </summary>
        PageInfo _page = new PageInfo { Page = 1, Size = 999 };
        List<SortInfo> _sorts = new List<SortInfo> { new SortInfo { Key = "CreateDate", Sort = SortEnum.Desc } };
        ObservableCollection<RecommendRedPacket> recommendRedPacketList;
        public bool IsNoMore
        {
            get { return isNoMore; }
            set
            {
                SetProperty(ref isNoMore, value);
            }
        }
        public RecommendRedPacketPageViewModel(INavigationService navigationService) : base()
        {
            _navigationService = navigationService;
        }
        public ObservableCollection<RecommendRedPacket> RecommendRedPacketList
        {
            get { return recommendRedPacketList; }
            set
            {
                SetProperty(ref recommendRedPacketList, value);
            }
        }
        /// <summary>
        /// Runs on every arrival at the page, so the list is fetched again each time the page is
        /// shown.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            if (this.UserInfo == null || this.UserInfo.AccountId <= 0)
            {
                await _navigationService.NavigateAsync($"LoginPage");
                return;
            }
            RefreshSearchParms();
            await SearchRecommendRedPacketAsync(_searchKey, _page, _sorts);
        }
        ICommand detailCommand;
        public ICommand DetailCommand
        {
            get
            {
                return detailCommand ??
                    (detailCommand = new Command(async () =>
                    {
                        OpenedRedPacketModel data = new OpenedRedPacketModel
                        {
                            RedPacketType = RedPacketType.Recommend,
                        };
                        await _navigationService.NavigateAsync($"RedPacketDetailPage", new NavigationParameters { { "Data", data } });
                    }));
            }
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
                        // Parameters are reset before the busy check, so a refresh during a
                        // running load still resets page and flags but starts no second request.
                        if (IsBusy)
                            return;
                        // IsBusy is set here and cleared by the search callback when the response
                        // comes back.
                        IsBusy = true;
                        await SearchRecommendRedPacketAsync(_searchKey, _page, _sorts);
                    }));
            }
        }
        /// <summary>
        /// Returns paging to the first page, clears IsNoMore so the view no longer shows the end
        /// state, and sets the sort list to null.
        /// </summary>
        private void RefreshSearchParms()
        {
            this.IsNoMore = false;
            _searchKey = string.Empty;
            _page.Page = 1;
            _sorts = null;
        }
        public ICommand openRedPacketCommand { get; set; }
        public ICommand OpenRedPacketCommand
        {
            get
            {
                // Built lazily like the other commands; the tapped RecommendRedPacket arrives as
                // the command parameter.
                return openRedPacketCommand ??
                    (openRedPacketCommand = new Command<RecommendRedPacket>(async (RecommendRedPacket item) =>
                    {
                        // Tapping an already opened entry does nothing; only unopened entries lead
                        // to the open-packet page with that entry's account id.
                        if (!item.IsOpen)
                        {
                            OpenRedPacketModel data = new OpenRedPacketModel
                            {
                                AccountId = item.AccountId,
                                RedPacketType = RedPacketType.Recommend,
                            };
                            await _navigationService.NavigateAsync($"OpenRedPacketPage", new NavigationParameters { { "Data", data } });
                        }
                    }));
            }
        }
        /// <summary>
        /// Posts the paging and sort settings and fills RecommendRedPacketList in the callback.
        /// With isMore true the results are appended to the existing collection; otherwise the
        /// collection is replaced.
        /// </summary>
        private async Task SearchRecommendRedPacketAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            List<RedPacketModel> dataList = null;
            var postUrl = $"{StaticData.APIUrl}RedPacket/GetAccountRedPacketModel";
            var query = new RedPacketQuery
            {
                Page = page,
                Sorts = sorts
            };
            ApiPostAsync<List<RedPacketModel>>(postUrl, query, (postResult) =>
            {
                // IsBusy is cleared on every response, even a null one.
                IsBusy = false;
                // A null result or null Data leaves dataList null, so the current list stays as it
                // is.
                if (postResult != null && postResult.Data != null)
                {
                    if (postResult.Data.Count > 0)
                    {
                        dataList = postResult.Data;
                    }
                    else
                    {
                        // An empty page sets IsNoMore and leaves the existing list in place; for
                        // example, a refresh returning zero items keeps the old entries on screen.
                        this.IsNoMore = true;
                    }
                }
                if (dataList != null)
                {
                    // Appending calls Add on the existing collection, so RecommendRedPacketList
                    // must already exist from an earlier load that replaced it.
                    if (isMore)
                    {
                        dataList.ForEach(i =>
                        {
                            RecommendRedPacket item = new RecommendRedPacket
                            {
                                AccountId = i.AccountId,
                                Amount = i.Amount,
                                IsOpen = i.IsOpen,
                                NickName = i.NickName,
                                RedPackedImg = i.IsOpen ? "redpacket_done" : "redpacket_yet",
                            };
                            RecommendRedPacketList.Add(item);
                        });
                    }
                    else
                    {
                        // Replacing the whole collection raises one change for the
                        // RecommendRedPacketList property, while the append path raises a
                        // collection change for each added item.
                        this.RecommendRedPacketList = new ObservableCollection<RecommendRedPacket>(dataList.Select(item =>
                        {
                            return new RecommendRedPacket
                            {
                                AccountId = item.AccountId,
                                Amount = item.Amount,
                                IsOpen = item.IsOpen,
                                NickName = item.NickName,
                                RedPackedImg = item.IsOpen ? "redpacket_done" : "redpacket_yet",
                            };
                        }));
                    }
                }
            }
            );
        }
    }

    /// <summary>
    /// Bindable row for the recommend list. IsOpen, Amount and RedPackedImg raise change
    /// notifications; NickName and AccountId are plain properties, so the view does not see later
    /// changes to them.
    /// </summary>
    public class RecommendRedPacket : BindableBase
    {
        public string NickName { get; set; }
        public int AccountId { get; set; }
        bool isOpen;
        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                SetProperty(ref isOpen, value);
            }
        }
        decimal amount;
        public decimal Amount
        {
            get { return amount; }
            set
            {
                SetProperty(ref amount, value);
            }
        }
        string redPackedImg;
        public string RedPackedImg
        {
            get { return redPackedImg; }
            set
            {
                SetProperty(ref redPackedImg, value);
            }
        }
    }
}

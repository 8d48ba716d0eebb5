/*
 * Lists news banners from the AppHome channel in pages of six, sorted by StartDate ascending, with
 * pull-to-refresh and load-more. Navigation and both commands go through SearchNewsAsync. Its
 * callback replaces NewsList for a first page or appends to it for later pages, turns each item's
 * Url into a full image address, and sets IsNoMore when a page comes back empty. IsBusy is set by
 * the commands and cleared in the callback, which stops refresh and load-more from starting while
 * a request is pending. Choosing a banner opens NewsDetailPage with that banner.
 */
using Prism.Commands;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.App.CoreUI.Views;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class NewsPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        public NewsPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            NewsDetailCommand = new DelegateCommand<BannerSimpleView>(BannerSelected);
        }

        private ObservableCollection<BannerSimpleView> _NewsList;
        public ObservableCollection<BannerSimpleView> NewsList
        {
            get { return _NewsList; }
            set { SetProperty(ref _NewsList, value); }
        }
        public DelegateCommand<BannerSimpleView> NewsDetailCommand { get; set; }

        private string _searchKey = string.Empty;
        /// <summary>
        /// _page is changed in place between calls, and its Size stays 6.
        /// </summary>
        private PageInfo _page = new PageInfo { Page = 1, Size = 6 };
        private List<SortInfo> _sorts = new List<SortInfo> { new SortInfo { Key = "StartDate", Sort = SortEnum.Asc } };

        private bool isNoMore;
        public bool IsNoMore
        {
            get { return isNoMore; }
            set { SetProperty(ref isNoMore, value); }
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // Coming back to the page reloads page 1 and replaces the list. IsNoMore is not reset
            // here.
            _page.Page = 1;
            await SearchNewsAsync(_searchKey, _page, _sorts,false);
        }
        private ICommand refreshCommand;
        public ICommand RefreshCommand =>
           refreshCommand ?? (refreshCommand = new Command(async () =>
           {
               // The parameters are reset before the busy check, so a refresh during a pending
               // request still moves the page back to 1 but skips its own request.
               RefreshSearchParms();
               if (IsBusy)
                   return;

               IsBusy = true;
               await SearchNewsAsync(_searchKey, _page, _sorts,false);
           }));

        private ICommand loadMoreCommand;
        public ICommand LoadMoreCommand =>
        loadMoreCommand ?? (loadMoreCommand = new Command(async () =>
        {
           // Stops once an earlier page came back empty or a request is still running. Otherwise
           // it asks for the next page, for example 1 to 2 after the first load.
           if (isNoMore || IsBusy)
            return;

            IsBusy = true;
            _page.Page = _page.Page + 1;
            await SearchNewsAsync(_searchKey, _page, _sorts,true);
        }));

        private void RefreshSearchParms()
        {
            IsNoMore = false;
            _searchKey = string.Empty;
            _page.Page = 1;
        }

        async private Task SearchNewsAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            List<BannerSimpleView> dataList = null;
            var url = $"{apiUrl}/Banner/GetBannerModel";
            var query = new BannerModelQuery { ChannelKey = "AppHome", PositionKey = "AppHomeTescoTimes", IsDefaultDisplay = DefaultDisplay.Yes, Page = page, Sorts = sorts };

            base.ApiPostAsync<List<BannerSimpleView>>(url, query, postResult =>
            {
                // IsBusy is cleared as soon as any reply arrives, including a null one.
                IsBusy = false;
                if (postResult != null)
                {
                    if (postResult.Data != null)
                    {
                        if (postResult.Data.Count > 0)
                        {
                            postResult.Data.ForEach(i => {
                                // An empty item url or an empty FileUrl config falls back to
                                // image_default_01. Otherwise "a.jpg" becomes FileUrl +
                                // "a.jpg?imageView2/1/w/400/h/274".
                                i.Url = string.IsNullOrEmpty(i.Url) ? "image_default_01" : 
                                    (string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + i.Url + "?imageView2/1/w/400/h/274");
                            });
                            dataList = postResult.Data;
                        }
                        else
                        {
                            // An empty page marks the end of the list, and LoadMoreCommand does
                            // nothing until a refresh clears IsNoMore.
                            IsNoMore = true;
                        }
                    }
                }
                if (dataList != null)
                {
                    // Load-more appends to the existing collection so the bound view adds items
                    // one by one. Other loads replace the whole collection.
                    if (isMore)
                    { 
                        dataList.ForEach(i =>
                        {
                            NewsList.Add(i);
                        });
                    }
                    else
                    {
                        NewsList = new ObservableCollection<BannerSimpleView>(dataList);
                    }
                }
            });
        }

        private async void BannerSelected(BannerSimpleView selectedBanner)
        {
            try
            {
                // Banners with an id of 0 or below are ignored. Others go to NewsDetailPage under
                // the "Data" key that its view model reads.
                if (selectedBanner.BannerId > 0)
                {
                    await _navigationService.NavigateAsync("NewsDetailPage", new NavigationParameters { { "Data", selectedBanner } });
                }
            }
            catch (Exception ex)
            {
                // Navigation failures are shown in a dialog rather than thrown out of this async
                // void handler.
                _userDialogs.Alert(new AlertConfig
                {
                    Title = "异常结果",
                    Message = ex.Message,
                    OkText = "确定"
                });
            }
        }

    }
}

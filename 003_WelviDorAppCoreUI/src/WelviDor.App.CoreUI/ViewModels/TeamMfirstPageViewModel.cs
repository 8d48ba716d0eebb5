/*
 * Shows one level of the user's team as a paged list with pull-to-refresh and load-more. Title
 * picks the endpoint: "M1", "M2" or "M3" map to the first, second or third team-level query, and
 * any other value falls back to the first. OnNavigatedTo and RefreshCommand reset the paging state
 * before loading page one, while LoadMoreCommand advances the shared _page and appends. The
 * commands set IsBusy and the request callback clears it, so each command is skipped while a
 * request it started is still pending.
 */
using Prism.Navigation;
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
    public class TeamMfirstPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        public TeamMfirstPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            // Navigates away at construction when no account is signed in; the object is still
            // created.
            if (UserInfo == null || UserInfo.AccountId <= 0)
            {
                _navigationService.NavigateAsync("LoginPage");
            }
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // Runs before the login check, so every visit starts from page 1 with IsNoMore
            // cleared.
            RefreshSearchParms();
            if (UserInfo == null || UserInfo.AccountId <= 0)
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }

            if (parameters != null)
            {
                // Only a "Data" parameter triggers loading, and its string becomes Title, which
                // selects the endpoint. Without it the list is left as it was.
                if (parameters.ContainsKey("Data"))
                {
                    var model = parameters["Data"] as string;
                    _userDialogs.ShowLoading("正在加载");
                    try
                    {
                        Title = model;
                        await GetTeamUserAsync(_searchKey, _page, _sorts);
                    }
                    catch (System.Exception)
                    {
                        return;
                    }
                    finally
                    {
                        _userDialogs.HideLoading();
                    }

                }

            }
        }

        ObservableCollection<AccountProfileInfo> _acountList;
        /// <summary>
        /// 账号信息集合
        /// </summary>
        public ObservableCollection<AccountProfileInfo> AcountList { get => _acountList; set => SetProperty(ref _acountList, value); }


        string _searchKey = string.Empty;
        /// <summary>
        /// Shared across calls, and LoadMoreCommand increments Page in place. Each page asks for 6
        /// items.
        /// </summary>
        private PageInfo _page = new PageInfo() { Page = 1, Size = 6 };
        private List<SortInfo> _sorts = new List<SortInfo>()
            {
                new SortInfo{ Key="CreateDate", Sort=SortEnum.Desc},
            };

        private bool isNoMore;
        /// <summary>
        /// 是否全部加载
        /// </summary>
        public bool IsNoMore { get => isNoMore; set => SetProperty(ref isNoMore, value); }

        string title = "M1";
        /// <summary>
        /// 页面标题
        /// </summary>
        public string Title { get => title; set => SetProperty(ref title, value); }

        ICommand refreshCommand;
        /// <summary>
        /// 下拉刷新
        /// </summary>
        public ICommand RefreshCommand =>
            refreshCommand ?? (refreshCommand = new Command(async () =>
            {
                // The reset happens even when a request is in flight, and the refresh is then
                // skipped.
                RefreshSearchParms();
                if (IsBusy)
                {
                    return;
                }
                IsBusy = true;

                await GetTeamUserAsync(_searchKey, _page, _sorts);

            }));

        ICommand loadMoreCommand;
        /// <summary>
        /// 上拉加载更多
        /// </summary>
        public ICommand LoadMoreCommand =>
            loadMoreCommand ?? (loadMoreCommand = new Command(async () =>
            {
                if (IsNoMore || IsBusy)
                {
                    return;
                }
                IsBusy = true;
                // Page is advanced before the request and is not rolled back if the result is
                // empty or fails.
                _page.Page = _page.Page + 1;
                await GetTeamUserAsync(_searchKey, _page, _sorts, true);

            }));

        private void RefreshSearchParms()
        {
            IsNoMore = false;

            _searchKey = string.Empty;
            _page.Page = 1;
            // Requests made after a reset carry null sorts, so the CreateDate-descending list
            // above only applies before the first reset.
            _sorts = null;
        }

        /// <summary>
        /// The method has no await of its own, so its task completes once ApiPostAsync returns. The
        /// list is updated later, in the callback.
        /// </summary>
        private async Task GetTeamUserAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            List<AccountProfileInfo> dataList = null;
            string webApiUrl = "/Account/TeamUserMfirst";
            switch (Title)
            {
                case "M1":
                    webApiUrl = "/Account/TeamUserMfirst";
                    break;
                case "M2":
                    webApiUrl = "/Account/TeamUserMSecond";
                    break;
                case "M3":
                    webApiUrl = "/Account/TeamUserMThird";
                    break;
                default:
                    webApiUrl = "/Account/TeamUserMfirst";
                    break;
            }

            var url = apiUrl + webApiUrl;
            ApiPostAsync<List<AccountProfileInfo>>(url, new QueryBase { Page = page, Sorts = sorts }, async (postResult) =>
            {
                // Cleared first so that any outcome, including 401 or an error, allows the next
                // refresh or load.
                IsBusy = false;

                if (postResult.Code == "401")
                {
                    await _navigationService.NavigateAsync("LoginPage");
                    return;
                }

                if (postResult.Code != "0")
                {
                    _userDialogs.Alert(string.Join(",", postResult.Message), null);
                    return;
                }
                if (postResult.Data.Count > 0)
                {
                    postResult.Data.ForEach(i =>
                       {
                           if (i.Picture != null)
                           {
                               // A non-null picture path becomes FileUrl plus the path plus a 160
                               // by 160 image-view query, or "image_default_01" when FileUrl is
                               // unset. A null path uses the bundled "setting_head.png".
                               i.Picture = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + i.Picture + "?imageView2/1/w/160/h/160";
                           }
                           else
                           {
                               i.Picture = "setting_head.png";
                           }

                           if (i.Mobile != null && i.Mobile.Length > 10)
                           {
                               // A number longer than 10 characters keeps its first three
                               // characters and everything from index 7, with "****" between, so
                               // "12345678901" becomes "123****8901".
                               i.Mobile = i.Mobile.Substring(0, 3) + "****" + i.Mobile.Substring(7, i.Mobile.Length - 7);
                           }
                       });
                    dataList = postResult.Data;
                }
                else
                {
                    // An empty page marks the end, which blocks further load-more until the next
                    // reset.
                    IsNoMore = true;
                }


                if (dataList != null)
                {
                    // Load-more appends to the existing collection, while a first page replaces it
                    // with a new collection.
                    if (isMore)
                    {
                        dataList.ForEach(item => AcountList.Add(item));
                    }
                    else
                    {
                        AcountList = new ObservableCollection<AccountProfileInfo>(dataList);
                    }
                }
            });
        }
    }


}

/*
 * Lists the signed-in account's AlipayInfo records page by page, and lets the user either edit one
 * or pick one to hand back to the previous page. OnNavigatingTo sends users without a positive
 * AccountId to LoginPage. Otherwise it decides from the navigation parameters what EditCommand
 * does, then loads the first page. The search state in _searchKey, _page and _sorts is shared by
 * the initial load, RefreshCommand and LoadMoreCommand. SearchAlipayAsync's callback replaces or
 * extends AlipayList, clears IsBusy, and sets IsNoMore when no rows come back.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 支付宝列表
    /// </summary>
    public class AlipayPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        public AlipayPageViewModel(INavigationService navigationService)
        {
            this._navigationService = navigationService;
        }

        /// <summary>
        /// 加载数据之前执行
        /// </summary>
        protected override void Loading()
        {
            
        }

        /// <summary>
        /// 跳转动作执行之前执行
        /// </summary>
        /// <param name="parameters">参数</param>
        public override async void OnNavigatingTo(INavigationParameters parameters)
        {
            // The login check comes first and returns early, so no list is requested for an
            // anonymous user.
            if (UserInfo == null || UserInfo.AccountId <= 0)
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }

            // EditCommand is assigned only when parameters is non-null; otherwise it keeps its
            // previous value, which is null on a first visit.
            if (parameters != null)
            {
                //是否提现页面跳转
                if (parameters.ContainsKey("IsWithdrawalPage"))
                {
                    //选择支付宝
                    EditCommand = new Command<AlipayInfo>
                    (
                         async (AlipayInfo data) =>
                         {
                             // In picking mode, the tapped record goes back under "DataAlipay" and
                             // no edit page opens.
                             var navigationParam = new NavigationParameters();
                             navigationParam.Add("DataAlipay", data);
                             await _navigationService.GoBackAsync(navigationParam);
                         }
                    );
                }
                else
                {
                    //修改支付宝
                    this.EditCommand = new Command<AlipayInfo>
                     (
                          async (AlipayInfo data) =>
                          {
                              // In edit mode, the record is passed under "Data", the key
                              // AlipayEditPageViewModel.OnNavigatedTo reads to enter edit mode.
                              await _navigationService.NavigateAsync("AlipayEditPage", new NavigationParameters
                                  {
                                      {"Data",data }
                                  });
                          }
                     );
                }
            }
                   
            // Uses the shared search state as it stands; _page is not reset here, so a return
            // visit after load-more queries the page number reached last.
            await SearchAlipayAsync(_searchKey, _page, _sorts);
        }

        #region 属性
        private ObservableCollection<AlipayInfo> _alipayList;
        /// <summary>
        /// 支付宝列表
        /// </summary>
        public ObservableCollection<AlipayInfo> AlipayList
        {
            get { return _alipayList; }
            set { SetProperty(ref _alipayList, value); }
        }

        /// <summary>
        /// 是否没有更多数据
        /// </summary>
        private bool isNoMore;
        /// <summary>
        /// Becomes true when a query returns no rows. LoadMoreCommand does nothing while it is
        /// true, and RefreshCommand resets it.
        /// </summary>
        public bool IsNoMore
        {
            get { return isNoMore; }
            set { SetProperty(ref isNoMore, value); }
        }

        /// <summary>
        /// Replaced on each navigation, so it is a settable property that raises change
        /// notification for the binding.
        /// </summary>
        private ICommand editCommand;
        public ICommand EditCommand
        {
            get { return editCommand; }
            set { SetProperty(ref editCommand, value); }
        }
        #endregion

        /// <summary>
        /// 查询的关键字
        /// </summary>
        string _searchKey = string.Empty;

        /// <summary>
        /// 查询的分页
        /// </summary>
        PageInfo _page = new PageInfo
        {
            Page = 1,
            Size = 15
        };

        /// <summary>
        /// 查询的排序
        /// </summary>
        List<SortInfo> _sorts = new List<SortInfo>
        {
            new SortInfo
            {
                // The first load sorts newest first by CreateDate. RefreshSearchParms sets _sorts
                // to null, so queries after a refresh send no sort list.
                Key = "CreateDate",
                Sort = SortEnum.Desc
            }
        };


        #region 命令
        private ICommand refreshCommand;
        
        public ICommand RefreshCommand
        {
            get
            {
                return refreshCommand ?? (refreshCommand = new Command(async () =>
                {
                    // The search state is reset before the IsBusy check. A refresh during a
                    // running query still resets the page to 1 and clears the sorts, even though
                    // no new query starts.
                    RefreshSearchParms();

                    if (IsBusy)
                        return;

                    // IsBusy is cleared inside SearchAlipayAsync's reply callback, not here after
                    // the await.
                    IsBusy = true;

                    //查询支付宝
                    await SearchAlipayAsync(_searchKey, _page, _sorts);
                }));
            }
        }

        private ICommand loadMoreCommand;
        
        public ICommand LoadMoreCommand
        {
            get
            {
                return loadMoreCommand ?? (loadMoreCommand = new Command(async () =>
                {
                    // Example: the first page returns 15 rows and a scroll moves Page from 1 to 2.
                    // If page 2 returns no rows, IsNoMore turns true and later scrolls do nothing
                    // until a refresh.
                    if (isNoMore || IsBusy)
                        return;

                    IsBusy = true;
                    // The page number advances before the query, so the request asks for the next
                    // page.
                    _page.Page += 1;
                    await SearchAlipayAsync(_searchKey, _page, _sorts, true);
                }));
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 刷新搜索参数
        /// </summary>
        private void RefreshSearchParms()
        {
            // Restores the first-page state used by RefreshCommand; a later load-more continues
            // from page 1.
            this.IsNoMore = false;
            _searchKey = string.Empty;
            _page.Page = 1;
            _sorts = null;
        }


        /// <summary>
        /// 查询支付宝
        /// </summary>
        /// <param name="key"></param>
        /// <param name="page"></param>
        /// <param name="sorts"></param>
        private async Task SearchAlipayAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            // Stays null unless the reply carries at least one row, so null replies and empty
            // pages both reach the same branch below.
            List<AlipayInfo> dataList = null;

            //查询支付宝
            var apiUrl = $@"{ConfigDomain.gatewayUrl}/Alipay/GetAlipay";
            // This method does not await ApiPostAsync; AlipayList and IsNoMore change only when
            // the callback runs.
            ApiPostAsync<List<AlipayInfo>>(apiUrl,
               new AccountBankQuery()
               {
                   Page = page,
                   Sorts = sorts
               },
               (postResult) =>
               {
                   // IsBusy is cleared as soon as any reply arrives, before the list is touched.
                   IsBusy = false;
                   if (postResult != null && postResult.Data != null)
                   {
                       if (postResult.Data.Count > 0)
                       {
                           //返回查询数据不为空
                           dataList = postResult.Data;
                       }
                       else
                       {
                           this.IsNoMore = true;//已无更多数据
                       }
                   }



                   if (dataList != null)
                   {
                       // Load-more appends to the existing collection so earlier rows stay; a
                       // first load or refresh replaces the whole collection.
                       if (isMore)
                       {
                           //如果是加载更多
                           dataList.ForEach(i =>
                           {
                               AlipayList.Add(i);
                           });
                       }
                       else
                       {
                           AlipayList = new ObservableCollection<AlipayInfo>(dataList);
                       }
                   }
                   else
                   {
                       //请求结果为空
                       if (!isMore)
                           AlipayList = new ObservableCollection<AlipayInfo>();
                       // Null replies and empty pages both end with IsNoMore true. An empty first
                       // page also swaps in an empty list, so old rows are not kept.
                       this.IsNoMore = true;//已无更多数据
                   }
               });
        }
        #endregion







        #region 命令
        private ICommand addCommand;
        
        public ICommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new Command(async () =>
                {
                    // Opens the edit page with no parameters, so it starts in add mode with
                    // AlipayId 0.
                    await _navigationService.NavigateAsync("AlipayEditPage");
                }));
            }
        }
        #endregion
    }
}

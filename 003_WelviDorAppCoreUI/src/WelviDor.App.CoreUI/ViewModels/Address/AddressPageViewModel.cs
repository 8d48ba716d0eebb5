/*
 * Shows the user's address list one page at a time, and either opens the editor or hands a chosen
 * address back to the previous page. OnNavigatingTo redirects to login when no account is present,
 * resets paging, picks what EditCommand does from the "IsOrderPage" parameter, and loads page 1.
 * Refresh and load-more share GetAddressAsync(page, sorts, isMore), which is guarded by IsBusy and
 * IsNoMore and either replaces or appends to AddressList. Loading also fills the local province,
 * city and district cache when it is empty. AddressModel is the row type bound to the list and
 * passed between pages.
 */
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using Prism.Ioc;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class AddressPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        private ObservableCollection<AddressModel> _addressList;
        /// <summary>
        /// 地址列表
        /// </summary>
        public ObservableCollection<AddressModel> AddressList
        {
            get { return _addressList; }
            set
            {
                SetProperty(ref _addressList, value);
            }
        }

        /// <summary>
        /// Set true when a first-page request, not a load-more, returns no rows. Set false again
        /// when a first-page request returns rows.
        /// </summary>
        private bool _isNoData;
        /// <summary>
        /// 是否没有数据
        /// </summary>
        public bool IsNoData
        {
            get { return _isNoData; }
            set
            {
                SetProperty(ref _isNoData, value);
            }
        }

        /// <summary>
        /// Set once a response comes back empty. It blocks LoadMoreCommand until RefreshSearchParms
        /// clears it.
        /// </summary>
        private bool isNoMore;
        /// <summary>
        /// 是否无更多数据
        /// </summary>
        public bool IsNoMore
        {
            get { return isNoMore; }
            set
            {
                SetProperty(ref isNoMore, value);
            }
        }

        /// <summary>
        /// Filled only with province names, by the region download in GetAddressAsync().
        /// </summary>
        private ObservableCollection<CityItemModel> cityList;

        /// <summary>
        /// 第三级联动地址
        /// </summary>
        public ObservableCollection<CityItemModel> CityList
        {
            get { return cityList; }
            set
            {
                SetProperty(ref cityList, value);
            }
        }

        /// <summary>
        /// 搜索关键字
        /// </summary>
        private string _searchKey = string.Empty;

        /// <summary>
        /// 分页对像
        /// </summary>
        private PageInfo _page = new PageInfo()
        {
            Page = 1,
            Size = 15
        };

        /// <summary>
        /// 排序对像
        /// </summary>
        private List<SortInfo> _sorts = new List<SortInfo>() { new SortInfo() { Key = "CreateDate", Sort = SortEnum.Desc } };

        public AddressPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }
        /// <summary>
        /// 页面核心数据加载
        /// </summary>
        protected override async void Loading()
        {
            // A null result means no province row is cached, which triggers the region download.
            var db = new DbBaseSqlit<ProvinceModel>();
            var result = db.Single(i => i.Id > 0);
            if (result == null)
            {
                await GetAddressAsync();
            }
        }
        /// <summary>
        /// 导航至本页面时调
        /// </summary>
        /// <param name="parameters"></param>
        public async override void OnNavigatingTo(INavigationParameters parameters)
        {
            // Without an account id above 0 the page goes to login and loads nothing.
            if (base.UserInfo == null || base.UserInfo.AccountId <= 0)
            {
                await _navigationService.NavigateAsync(nameof(ViewModels.LoginPageViewModel).Replace("ViewModel", ""));
                return;
            }

            // Resets to page 1 and clears IsNoMore on each arrival, so the list reloads from the
            // start.
            RefreshSearchParms();
            // If parameters is null, EditCommand is not set and no list is loaded.
            if (parameters != null)
            {
                // With "IsOrderPage", the edit action returns the tapped address to the previous
                // page under "DataAddress". Otherwise it opens the edit page with the address as
                // "Data", which the editor reads in OnNavigatedTo.
                if (parameters.ContainsKey("IsOrderPage"))
                {
                    // 点击编辑按钮
                    EditCommand = new Command<AddressModel>(async (data) =>
                    {
                        //返回结算页
                        await _navigationService.GoBackAsync(new NavigationParameters() { { "DataAddress", data } });
                    });

                    //获取地址列表
                    await GetAddressAsync(_page, _sorts);
                }
                else
                {
                    EditCommand = new Command<AddressModel>(async (data) =>
                    {
                        await _navigationService.NavigateAsync(nameof(AddressEditPageViewModel).Replace("ViewModel", ""), new NavigationParameters() { { "Data", data } });
                    });
                    await GetAddressAsync(_page, _sorts);
                }
            }
        }
        /// <summary>
        /// 刷新搜索条件
        /// </summary>
        private void RefreshSearchParms()
        {
            //初始化无更多数据
            IsNoMore = false;
            // Sorting is cleared here, so after any reset the request carries null Sorts instead
            // of the CreateDate-descending list set at construction.
            _page.Page = 1;
            _sorts = null;
        }

        #region Commands

        /// <summary>
        /// 刷新
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                // Every invocation rewinds to page 1 and replace mode. IsBusy is set here and
                // cleared when the response callback runs.
                return refreshCommand ?? (refreshCommand = new Command(async () =>
                {
                    RefreshSearchParms();
                    if (IsBusy)
                    {
                        return;
                    }
                    IsBusy = true;

                    //获取地址列表
                    await GetAddressAsync(_page, _sorts);
                }));
            }
        }
        private ICommand refreshCommand;

        /// <summary>
        /// 加载更多
        /// </summary>
        public ICommand LoadMoreCommand
        {
            get
            {
                return loadMoreCommand ?? (loadMoreCommand = new Command(async () =>
                {
                    // Skipped while a request is running or after an empty page. The page number
                    // is raised before the call, e.g. from 1 to 2, and the rows returned are
                    // appended.
                    if (isNoMore || IsBusy)
                    {
                        return;
                    }
                    IsBusy = true;
                    _page.Page++;

                    //获取地址列表
                    await GetAddressAsync(_page, _sorts, true);
                }));
            }
        }
        private ICommand loadMoreCommand;

        /// <summary>
        /// 新增地址
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new Command(async () =>
                {
                    await _navigationService.NavigateAsync(nameof(AddressEditPageViewModel).Replace("ViewModel", ""));
                }));
            }
        }
        private ICommand addCommand;

        /// <summary>
        /// “编辑”按钮命令
        /// </summary>
        public ICommand EditCommand
        {
            // Replaced on every navigation to this page, and SetProperty notifies bindings so they
            // pick up the variant that matches the current "IsOrderPage" parameter.
            get { return editCommand; }
            set
            {
                SetProperty(ref editCommand, value);
            }
        }
        private ICommand editCommand;

        #endregion

        /// <summary>
        /// 获取地址列表
        /// </summary>
        /// <param name="page"></param>
        /// <param name="sorts"></param>
        /// <param name="isMore"></param>
        /// <returns></returns>
        private async Task GetAddressAsync(PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            //Post
            var postUrl = $"{apiUrl}/Address/GetUserAddress";
            // Not awaited; the response is handled in the callback. The callback clears IsBusy
            // before anything else, so after a failed or 401 response refresh and load-more can
            // run again.
            ApiPostAsync<List<AddressView>>(postUrl, new AddressUserQuery()
            {
                Page = page,
                Sorts = sorts
            }, async (postResult) =>
            {
                IsBusy = false;
                if (postResult.Code == "401")
                {
                    await _navigationService.NavigateAsync(nameof(ViewModels.LoginPageViewModel).Replace("ViewModel", ""));
                }
                else if (postResult.Code != "0")
                {
                    _userDialogs.Alert(string.Join(",", postResult.Message));
                }
                else
                {
                    List<AddressView> dataList = null;
                    // Phones longer than 10 characters are masked in place: the first three
                    // characters, four asterisks, then everything from index 7. For example,
                    // "12345678901" becomes "123****8901".
                    if (postResult.Data.Count > 0)
                    {
                        postResult.Data.ForEach(i =>
                        {
                            if (i.Phone != null && i.Phone.Length > 10)
                            {
                                i.Phone = i.Phone.Substring(0, 3) + "****" + i.Phone.Substring(7, (i.Phone.Length - 7));
                            }
                        });
                        dataList = postResult.Data;
                    }
                    else
                    {
                        //设置无更多数据
                        IsNoMore = true;
                        // An empty first page clears the list and shows the no-data state. An
                        // empty later page keeps the existing rows.
                        if (!isMore)
                        {
                            AddressList = new ObservableCollection<AddressModel>();
                            IsNoData = true;
                        }
                    }

                    if (dataList != null)
                    {
                        // Each AddressView becomes an AddressModel whose DetailedAddress joins
                        // province, city, area and detail with spaces, and whose IsCheck starts
                        // equal to IsDefault. Load-more appends to the current collection; a first
                        // page replaces it. A non-empty page never sets IsNoMore, so the end is
                        // found when a later page comes back empty.
                        if (isMore)
                        {
                            dataList.ForEach(item =>
                            {
                                AddressList.Add(new AddressModel()
                                {
                                    AddressId = item.AddressId,
                                    UserName = item.UserName,
                                    Phone = item.Phone,
                                    ThirdCityId = item.ThirdCityId,
                                    DetailedAddress = string.Format("{0} {1} {2} {3}", item.Province, item.City, item.Area, item.DetailedAddress),
                                    IsDefault = item.IsDefault,
                                    IsCheck = item.IsDefault
                                });
                            });
                        }
                        else
                        {
                            IsNoData = false;
                            AddressList = new ObservableCollection<AddressModel>(dataList.Select(item => new AddressModel()
                            {
                                AddressId = item.AddressId,
                                UserName = item.UserName,
                                Phone = item.Phone,
                                ThirdCityId = item.ThirdCityId,
                                DetailedAddress = string.Format("{0} {1} {2} {3}", item.Province, item.City, item.Area, item.DetailedAddress),
                                IsDefault = item.IsDefault,
                                IsCheck = item.IsDefault
                            }));
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 获取省市区地址
        /// </summary>
        /// <returns></returns>
        public async Task GetAddressAsync()
        {
            // Same region download as the edit page, except that CityList is also set to the
            // distinct province names before the rows are written to the three cache tables. A
            // failed request shows an alert and leaves both unchanged.
            ServiceResult<List<ThirdCityInfo>> postResult = null;
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    //Post
                    var postUrl = $"{apiUrl}/ThirdCity/Get?query=all";
                    postResult = ApiGet<List<ThirdCityInfo>>(postUrl);
                }
                catch (Exception ex)
                {
                    _userDialogs.Alert("网络异常：" + ex.Message, "提示");
                }
            });

            if (postResult != null)
            {
                if (postResult.Code == "0" && postResult.Data != null)
                {
                    //省
                    var provinceList = new List<ProvinceModel>(postResult.Data.Distinct(p => p.Province).Select(i => new ProvinceModel() { Province = i.Province }));
                    CityList = new ObservableCollection<CityItemModel>(provinceList.Select(i => new CityItemModel() { Name = i.Province }));
                    var provinceSqlitHelper = new DbBaseSqlit<ProvinceModel>();
                    foreach (var item in provinceList)
                    {
                        provinceSqlitHelper.Insert(item);
                    }

                    //市
                    var cityList = new List<CityModel>(postResult.Data.GroupBy(i => new { i.Province, i.City }).Select(c => new CityModel() { Province = c.Key.Province, City = c.Key.City }));
                    var cityModel = new DbBaseSqlit<CityModel>();
                    foreach (var item in cityList)
                    {
                        cityModel.Insert(item);
                    }

                    //区||县
                    var thirdCityList = new List<ThirdCity>(postResult.Data.Select(c => new ThirdCity() { ThirdCityId = c.ThirdCityId, Province = c.Province, City = c.City, Area = c.Area }));
                    var thirdCityModel = new DbBaseSqlit<ThirdCity>();
                    foreach (var item in thirdCityList)
                    {
                        thirdCityModel.Insert(item);
                    }
                }
            }
        }
    }

    /// <summary>
    /// List row bound to AddressList and passed as a navigation parameter. The list builds it from
    /// AddressView with a masked phone and the full region text in DetailedAddress.
    /// </summary>
    public class AddressModel
    {
        /// <summary>
        /// 地址Id
        /// </summary>
        public int AddressId { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// 城市Id-联动的第三级地区Id
        /// </summary>
        public int ThirdCityId { get; set; }

        /// <summary>
        /// 详细地址
        /// </summary>
        public string DetailedAddress { get; set; }

        /// <summary>
        /// 设置默认
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Sort { get; set; }

        /// <summary>
        /// 当前选中状态
        /// </summary>
        public bool IsCheck { get; set; }
    }
}

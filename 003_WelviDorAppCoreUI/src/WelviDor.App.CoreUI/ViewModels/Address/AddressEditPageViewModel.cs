/*
 * Backs the page for creating or editing one address: it fills its bound properties from a
 * navigation parameter or a server lookup, checks them, and posts them back. On load it fills a
 * local SQLite cache of province, city and district rows from the server when the province table
 * is empty. Later it turns a district id back into display text from that cache. The city picker
 * returns through OnNavigatedTo with a "ThirdCity" parameter that sets cityId, and Save needs
 * cityId to be non-zero. AddressInfo holds the loaded record; while it is null, Save sends id 0
 * and Delete does nothing.
 */
using Acr.UserDialogs;
using Prism.Ioc;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class AddressEditPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Record returned by the detail lookup. It stays null when the page opens without an
        /// existing address, which makes Save send AddressId 0 and makes Delete return at once.
        /// </summary>
        private AddressInfo AddressInfo;
        /// <summary>
        /// District id sent as ThirdCityId on save; 0 means no city has been chosen and blocks
        /// Save. It is set either by the city picker parameter or by the detail lookup.
        /// </summary>
        private int cityId;
        private string userName;
        public string UserName
        {
            get { return userName; }
            set
            {
                SetProperty(ref userName, value);
            }
        }
        private string phone;
        public string Phone
        {
            get { return phone; }
            set
            {
                SetProperty(ref phone, value);
            }
        }

        /// <summary>
        /// The image name doubles as the default flag: "address_switch_open" means the address is
        /// the default. Save compares against that exact string, so renaming the image changes what
        /// is saved.
        /// </summary>
        private string isDefaultImg = "address_switch_close";
        public string IsDefaultImg
        {
            get { return isDefaultImg; }
            set
            {
                SetProperty(ref isDefaultImg, value);
            }
        }

        private string city;
        public string City
        {
            get { return city; }
            set
            {
                SetProperty(ref city, value);
            }
        }

        private string _address;
        public string Address
        {
            get { return _address; }
            set
            {
                SetProperty(ref _address, value);
            }
        }

        /// <summary>
        /// Starts true and is turned off in OnNavigatedTo whenever no positive address id arrives,
        /// so a new address hides the delete button.
        /// </summary>
        private bool isVisibleDelete = true;
        public bool IsVisibleDelete
        {
            get { return isVisibleDelete; }
            set
            {
                SetProperty(ref isVisibleDelete, value);
            }
        }

        public AddressEditPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// 页面核心数据加载
        /// </summary>
        protected override async void Loading()
        {
            // Only an empty province table triggers the full region download below, so a filled
            // cache skips the network call.
            var db = new DbBaseSqlit<ProvinceModel>();
            var result = db.Select(i => i.Id > 0);
            if (result == null || result.Count == 0)
            {
                await GetAddressAsync();
            }
        }

        /// <summary>
        /// 导航至本页面时调
        /// </summary>
        /// <param name="parameters"></param>
        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            // A "Data" AddressModel with a positive id means edit mode and loads its details. A
            // missing or non-positive one, or no parameters at all, means a new address and hides
            // delete.
            if (parameters != null)
            {
                if (parameters.ContainsKey("Data"))
                {
                    var addressModel = (parameters["Data"] as AddressModel);
                    if (addressModel != null && addressModel.AddressId > 0)
                    {
                        await GetAddressAsync(addressModel.AddressId);
                    }
                    else
                    {
                        IsVisibleDelete = false;
                    }
                }
                else
                {
                    IsVisibleDelete = false;
                }
                // Checked separately from "Data" because the picker can return with only this key.
                // The district id replaces cityId, and the text is parent name then name, e.g.
                // parent "X" and name "Y" give "X Y".
                if (parameters.ContainsKey("ThirdCity"))
                {
                    var thirdItemModel = (parameters["ThirdCity"] as CityItemModel);
                    City = string.Format("{0} {1}", thirdItemModel.ParentName, thirdItemModel.Name);
                    cityId = thirdItemModel.Id;
                }
            }
            else
            {
                IsVisibleDelete = false;
            }
        }

        /// <summary>
        /// 获取省市区地址
        /// </summary>
        /// <returns></returns>
        public async Task GetAddressAsync()
        {
            // The blocking ApiGet runs on a worker task. postResult stays null if it throws, so
            // after the alert nothing is cached.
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
                // Code "0" means success. One flat list of district rows becomes three tables: a
                // province row per distinct province, a city row per distinct province-city pair,
                // and a district row per entry keeping its ThirdCityId. For example, rows
                // (P1,C1,A1), (P1,C1,A2) and (P1,C2,A3) give 1 province, 2 cities and 3 districts.
                if (postResult.Code == "0" && postResult.Data != null)
                {
                    //省
                    var provinceList = new List<ProvinceModel>(postResult.Data.Distinct(p => p.Province).Select(i => new ProvinceModel() { Province = i.Province }));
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

        #region 命令

        /// <summary>
        /// 编辑地址保存
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                // Created once and cached in saveCommand. Checks run in order and stop at the
                // first failure with an alert: contact name, then phone present and passing
                // IsMobilePhone, then a chosen district, then the detail text.
                return saveCommand ?? (saveCommand = new Command(async () =>
                {
                    if (string.IsNullOrEmpty(UserName))
                    {
                        _userDialogs.Alert("联系人不能为空", "提示");
                        return;
                    }
                    if (string.IsNullOrEmpty(Phone) || !Phone.IsMobilePhone())
                    {
                        _userDialogs.Alert("手机号为空或格式不正确", "提示");
                        return;
                    }
                    if (cityId == 0)
                    {
                        _userDialogs.Alert("请选择城市", "提示");
                        return;
                    }
                    if (string.IsNullOrEmpty(Address))
                    {
                        _userDialogs.Alert("请填写详细地址", "提示");
                        return;
                    }

                    // AddressId is 0 when no record was loaded, otherwise it is the loaded
                    // record's id.
                    var queryPost = new AddressPost()
                    {
                        AddressId = AddressInfo == null ? 0 : AddressInfo.AddressId,
                        UserName = UserName,
                        Phone = Phone,
                        ThirdCityId = cityId,
                        DetailedAddress = Address,
                        IsDefault = IsDefaultImg == "address_switch_open"
                    };
                    var postUrl = $"{apiUrl}/Address/Save";
                    var postResult = await ApiPostAsync<int>(postUrl, queryPost);
                    // Code "401" opens the login page, whose name is the type name minus
                    // "ViewModel", i.e. "LoginPage". Any other non-zero code shows the server
                    // message, and success returns to the previous page.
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
                        //返回
                        await _navigationService.GoBackAsync();
                    }
                }));
            }
        }
        public ICommand saveCommand;

        /// <summary>
        /// 选择城市
        /// </summary>
        public ICommand SelectCityCommand
        {
            get
            {
                // Only navigates; the chosen district comes back through the "ThirdCity" parameter
                // in OnNavigatedTo.
                return selectCityCommand ?? (selectCityCommand = new Command(() =>
                {
                    //导航至城市选择页
                    _navigationService.NavigateAsync(nameof(ThirdCityPageViewModel).Replace("ViewModel", ""));
                }));
            }
        }
        private ICommand selectCityCommand;

        /// <summary>
        /// 设置默认
        /// </summary>
        public ICommand IsDefaultCommand
        {
            get
            {
                return isDefaultCommand ?? (isDefaultCommand = new Command(() =>
                {
                    // Flips between the two image names; any value other than the closed name
                    // becomes closed.
                    if (IsDefaultImg == "address_switch_close")
                    {
                        IsDefaultImg = "address_switch_open";
                    }
                    else
                    {
                        IsDefaultImg = "address_switch_close";
                    }
                }));
            }
        }
        private ICommand isDefaultCommand;

        /// <summary>
        /// 清空手机号
        /// </summary>
        public ICommand ClearPhoneTextCommand
        {
            get
            {
                return clearPhoneTextCommand ?? (clearPhoneTextCommand = new Command(() =>
                {
                    Phone = string.Empty;
                }));
            }
        }
        private ICommand clearPhoneTextCommand;

        /// <summary>
        /// 删除
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new Command(() =>
                {
                    // There is nothing to delete until GetAddressAsync(int) has loaded a record.
                    if (AddressInfo == null)
                    {
                        return;
                    }
                    // The request is sent only from the confirm callback when the user accepts;
                    // cancel does nothing. The result is handled like Save: 401 goes to login,
                    // another failure shows an alert, and success goes back.
                    _userDialogs.Confirm(new ConfirmConfig()
                    {
                        Title = "正在删除地址",
                        Message = AddressInfo.DetailedAddress,
                        OkText = "确定",
                        CancelText = "取消",
                        OnAction = async (confirm) =>
                        {
                            if (confirm)
                            {
                                var postUrl = $"{apiUrl}/Address/Delete?id=" + AddressInfo.AddressId;
                                var postResult = await ApiGetAsync<int>(postUrl);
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
                                    //返回
                                    await _navigationService.GoBackAsync();
                                }
                            }
                        }
                    });
                }));
            }
        }
        private ICommand deleteCommand;
        #endregion

        /// <summary>
        /// 获取地址详情
        /// </summary>
        /// <param name="addressId"></param>
        /// <returns></returns>
        public async Task GetAddressAsync(int addressId)
        {
            //Post
            var postUrl = $"{apiUrl}/Address/GetUserAddress";
            // ApiPostAsync is not awaited; the response is handled in the callback. Because of
            // this, the task this method returns does not wait for the fields below to be filled.
            ApiPostAsync<List<AddressInfo>>(postUrl, new AddressUserQuery() { AddressId = addressId }, async (postResult) =>
            {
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
                    // Only the first returned record is used. Its fields are copied into the bound
                    // properties. The district id is then looked up in the local cache to rebuild
                    // "province city area" text; if the cache lacks it, City keeps its previous
                    // value.
                    AddressInfo = postResult.Data[0];
                    UserName = postResult.Data[0].UserName;
                    Phone = postResult.Data[0].Phone;
                    Address = postResult.Data[0].DetailedAddress;
                    IsDefaultImg = postResult.Data[0].IsDefault ? "address_switch_open" : "address_switch_close";
                    cityId = postResult.Data[0].ThirdCityId;
                    var db = new DbBaseSqlit<ThirdCity>();
                    var thirdCity = db.Single(i => i.ThirdCityId == cityId);
                    if (thirdCity != null)
                    {
                        City = string.Format("{0} {1} {2}", thirdCity.Province, thirdCity.City, thirdCity.Area);
                    }
                }
            });
        }
    }
}

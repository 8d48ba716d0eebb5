/*
 * Lets the user pick a location in three steps from local tables read through DbBaseSqlit:
 * provinces, then the chosen province's cities, then the chosen city's areas. CityList holds one
 * level at a time, marked by each item's Type of 1, 2 or 3. SelectCommand reads the tapped item's
 * Type and replaces the list with the next level. At level 3 it returns the item to the previous
 * page under "ThirdCity".
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Prism.Navigation;
using Xamarin.Forms;
using WelviDor.App.CoreBase;
using System.Windows.Input;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 更改三级地市
    /// </summary>
    public class ThirdCityPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        public ThirdCityPageViewModel(INavigationService navigationService)
        {
            this._navigationService = navigationService;
        }



        #region 页面加载

        protected override void Loading()
        {
            var db = new DbBaseSqlit<ProvinceModel>();
            // Takes every province row with a positive Id.
            var list = db.Select(i => i.Id > 0);

            // Provinces become Type 1 items with only Name set.
            CityList = new ObservableCollection<CityItemModel>(list.Select(i =>
            {
                return new CityItemModel
                {
                    Name = i.Province,
                    Type = 1
                };
            }));
        }
        #endregion


        private ObservableCollection<CityItemModel> cityList;
        public ObservableCollection<CityItemModel> CityList
        {
            get { return cityList; }
            set { SetProperty(ref cityList, value); }
        }

        #region 选择
        private ICommand selectCommand;
        
        public ICommand SelectCommand
        {
            get
            {
                return selectCommand ?? (selectCommand = new Command<CityItemModel>(
                async (CityItemModel data) =>
                {
                    if (data != null)
                    {
                        // A Type outside 1 to 3 matches no case, and the tap does nothing.
                        switch (data.Type)
                        {
                            case 1:
                                {
                                    var db = new DbBaseSqlit<CityModel>();
                                    // Cities are matched by province name. ParentName keeps the
                                    // province so the next step can filter on both names.
                                    var list = db.Select(i => i.Province == data.Name);

                                    CityList = new ObservableCollection<CityItemModel>(list.Select(i =>
                                    {
                                        return new CityItemModel
                                        {
                                            ParentName = i.Province,
                                            Name = i.City,
                                            Type = 2
                                        };
                                    }));
                                }
                                break;
                            case 2:
                                {
                                    var db = new DbBaseSqlit<ThirdCity>();
                                    // Matching on province and city together keeps apart cities
                                    // with the same name in different provinces.
                                    var list = db.Select(i => i.Province == data.ParentName && i.City == data.Name);

                                    // Areas become Type 3 items. Id carries ThirdCityId and
                                    // ParentName reads "Province City", so the returned item alone
                                    // describes the full location.
                                    CityList = new ObservableCollection<CityItemModel>(list.Select(i =>
                                    {
                                        return new CityItemModel
                                        {
                                            Id = i.ThirdCityId,
                                            ParentName = $"{i.Province} {i.City}",
                                            Name = i.Area,
                                            Type = 3
                                        };
                                    }));
                                }
                                break;
                            case 3:
                                {
                                    var navigationParams = new NavigationParameters();
                                    navigationParams.Add("ThirdCity", data);
                                    // The previous page receives the whole CityItemModel, with its
                                    // Id, area Name and ParentName.
                                    await _navigationService.GoBackAsync(navigationParams);
                                }
                                break;
                        }
                    }
                }));
            }
        }
        #endregion

    }

    /// <summary>
    /// One picker row. Type 1 is a province, 2 a city and 3 an area; Id is set only on area rows.
    /// </summary>
    public class CityItemModel
    {
        public int Id { get; set; }

        public string ParentName { get; set; }

        public string Name { get; set; }

        public int Type { get; set; }
    }
}

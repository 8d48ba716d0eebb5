/*
 * Fetches every product category in one request and shows them as a two-level browser: top-level
 * entries (ParentId 0) go into ProductTypeList, each wrapped with a selection flag, and the
 * children of the selected entry go into ProductSubTypeList. Loading fetches the categories,
 * rewrites image paths, sorts them and selects the first top-level entry. SelectType moves the
 * selection and rebuilds the child list from the cached _allTypeList. SelectSubType opens the
 * search page with the child's name. SelectType depends on Loading having filled both
 * ProductTypeList and _allTypeList first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.App.Core;
using Xamarin.Forms;
using WelviDor.Data;
using WelviDor.Data.Model;
using WelviDor.App.CoreUI.Views;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class CategoryPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        /// <summary>
        /// 一级商品分类
        /// </summary>
        ObservableCollection<ProductTypeModel> _productTypeList;
        /// <summary>
        /// 二级商品分类
        /// </summary>
        ObservableCollection<ProductTypeInfo> _productSubTypeList;
        /// <summary>
        /// 商品分类
        /// </summary>
        List<ProductTypeInfo> _allTypeList { get; set; }

        /// <summary>
        /// 获取/设置商品分类集
        /// </summary>
        public ObservableCollection<ProductTypeModel> ProductTypeList
        {
            get
            {
                return _productTypeList;
            }
            set
            {
                SetProperty(ref _productTypeList, value);
            }
        }
        /// <summary>
        /// 获取/设置商品分类集
        /// </summary>
        public ObservableCollection<ProductTypeInfo> ProductSubTypeList
        {
            get
            {
                return _productSubTypeList;
            }
            set
            {
                SetProperty(ref _productSubTypeList, value);
            }
        }
        #region 分页查询
        /// <summary>
        /// Size 999 asks for all categories in a single page, and Page is never advanced here.
        /// </summary>
        PageInfo _page = new PageInfo()
        {
            Page = 1,
            Size = 999
        };
        #endregion

        public CategoryPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            // SelectCommand receives the selection wrapper, while SelectSubTypeCommand receives
            // the raw category info.
            SelectCommand = new Command<ProductTypeModel>(SelectType);
            SelectSubTypeCommand = new Command<ProductTypeInfo>(SelectSubType);
        }

        protected override void Loading()
        {
            ApiPostAsync<List<ProductTypeInfo>>($"{apiUrl}/ProductType/Get",
                new ProductTypeQuery { Page = _page },
               async (postResult) =>
               {
                   if (postResult != null && postResult.Data != null)
                   {
                       // An empty Img becomes a placeholder name, a missing FileUrl config gives
                       // another placeholder, and otherwise the value is FileUrl + Img + a fixed
                       // 120x120 size query.
                       postResult.Data.ForEach(i => i.Img = string.IsNullOrEmpty(i.Img) ? "home_image_product_default" : (string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + i.Img + "?imageView2/1/w/120/h/120"));
                       // The list is sorted before it is split, so both lists show higher Sort
                       // values first; Sort values 5, 9, 1 display as 9, 5, 1.
                       postResult.Data = postResult.Data.OrderByDescending(i => i.Sort).ToList();
                       _allTypeList = postResult.Data;
                       ProductTypeList = new ObservableCollection<ProductTypeModel>(_allTypeList.Where(i => i.ParentId == 0).Select(t => new ProductTypeModel { Data = t }));
                       //默认选中第一个，显示第一个一级分类下的二级分类
                       if (ProductTypeList.Count > 0)
                       {
                           // The first root, which has the highest Sort, is marked selected and
                           // its children are shown without a tap.
                           var defaultType = ProductTypeList.FirstOrDefault();
                           defaultType.IsSelected = true;
                           ProductSubTypeList = new ObservableCollection<ProductTypeInfo>(_allTypeList.Where(i => i.ParentId == defaultType.Data.ProductTypeId));
                       }
                   }
               });
        }

        protected override void Appearing()
        {
            // If IsBusy is already set, the title view is not replaced on this appearance.
            if (IsBusy)
                return;
            IsBusy = true;

            var navigationPage = WelviDorApp.Current.MainPage as NavigationPage;
            // The shared title is installed only when the navigation page's current page is a
            // BottomBarPage.
            if (navigationPage?.CurrentPage is BottomBarPage)
            {
                NavigationPage.SetTitleView(navigationPage?.CurrentPage, new SharedTitleView("分类"));
            }
            IsBusy = false;
        }

        public ICommand SelectCommand { get; set; }
        public ICommand SelectSubTypeCommand { get; set; }

        private void SelectType(ProductTypeModel selectedItem)
        {
            // Exactly one wrapper ends up selected, matched by ProductTypeId; tapping the selected
            // item again keeps it selected and rebuilds the same child list.
            foreach (var item in ProductTypeList)
            {
                if (item.Data.ProductTypeId == selectedItem.Data.ProductTypeId)
                {
                    item.IsSelected = true;
                }
                else
                {
                    item.IsSelected = false;
                }
            }
            // Assigning a new collection raises one property change instead of one notification
            // per item.
            ProductSubTypeList = new ObservableCollection<ProductTypeInfo>(_allTypeList.Where(i => i.ParentId == selectedItem.Data.ProductTypeId));
        }

        private void SelectSubType(ProductTypeInfo selectedItem)
        {
            // The subcategory's Name, not its id, is sent as the Data parameter; the navigation
            // task is not awaited.
            _navigationService.NavigateAsync("SearchPage", new Prism.Navigation.NavigationParameters { { "Data", selectedItem.Name } });
        }
    }

    /// <summary>
    /// 商品分类
    /// </summary>
    public class ProductTypeModel : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// 是否选中
        /// </summary>
        private bool isSelected;
        /// <summary>
        /// 获取/设置是否选中
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                SetProperty(ref isSelected, value);
            }
        }
        /// <summary>
        /// 商品分类
        /// </summary>
        public ProductTypeInfo Data { get; set; }
    }
}

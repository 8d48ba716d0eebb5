/*
 * Backs a product option popup: it reads a ProductDetailModel from the navigation parameters,
 * shows the product with a 160 by 160 thumbnail, and groups its parameter items by Name into one
 * option group per name. Each option carries a command that selects it and deselects the rest of
 * its group, recolouring backgrounds. ConfirmCommand collects the selected option of every group
 * and closes the popup stack with them, or sends a user without an account to the login page.
 * ProductParamModel and ProductParamItemModel are the group and option types the view binds to.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using WelviDor.App.Core.Configs;
using WelviDor.App.CoreBase;
using WelviDor.Data.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class ParamPopupViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        #region Props

        /// <summary>
        /// Reused across confirms; cleared before each fill, and this same list instance is handed
        /// on when the popup closes.
        /// </summary>
        private List<CartProductParamModel> cartProductParamList = new List<CartProductParamModel>();

        private ProductInfo _productData;

        public ProductInfo ProductData
        {
            get { return _productData; }
            set { SetProperty(ref _productData, value); }
        }

        private ObservableCollection<ProductParamModel> _productParamList;
        public ObservableCollection<ProductParamModel> ProductParamList
        {
            get { return _productParamList; }
            set { SetProperty(ref _productParamList, value); }
        }

        private string _productParamImge;
        public string ProductParamImge
        {
            get { return _productParamImge; }
            set { SetProperty(ref _productParamImge, value); }
        }
        #endregion

        #region Command Props
        private ICommand confirmCommand;
        #endregion

        #region Contructor
        public ParamPopupViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Does nothing without a "ProductDetailModel" entry. Items sharing a Name form one group,
        /// e.g. three items named Colour and two named Size give two groups with three and two
        /// options.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters != null)
            {
                if (parameters.ContainsKey("ProductDetailModel"))
                {
                    var model = parameters["ProductDetailModel"] as ProductDetailModel;

                    ProductData = model.ProductData;
                    ProductParamImge = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : $"{ConfigDomain.GetConfig("FileUrl")}{ProductData.ImgKey}?imageView2/1/w/160/h/160";

                    if (model.ProductParamItem != null && model.ProductParamItem.Count > 0)
                    {
                        List<ProductParamModel> paramList = new List<ProductParamModel>();
                        var group = model.ProductParamItem.GroupBy(i => i.Name);
                        foreach (var item in group)
                        {
                            ProductParamModel paramModel = new ProductParamModel()
                            {
                                Name = item.Key
                            };
                            paramModel.ProductParamItemList = item.Select(i =>
                            {
                                var paramItem = new ProductParamItemModel() { ProductParamItemId = i.ProductParamItemId, Name = i.Name, Value = i.Value };
                                // Every option gets its own command, which hands the tapped option
                                // to ParamItemCommand for single selection within its group.
                                paramItem.ProductParamItemCommand = new Command<ProductParamItemModel>((clickedItem) =>
                                {
                                    ParamItemCommand(clickedItem);
                                });
                                return paramItem;
                            }).ToList();

                            paramList.Add(paramModel);
                        }
                        ProductParamList = new ObservableCollection<ProductParamModel>(paramList);
                    }
                }
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// Needs a positive AccountId; every group must have a selected option, and if one has none
        /// the command returns without closing, leaving cartProductParamList partly filled.
        /// </summary>
        public ICommand ConfirmCommand => confirmCommand ?? (confirmCommand = new Command(async () =>
        {
            if (UserInfo != null && UserInfo.AccountId > 0)
            {
                cartProductParamList.Clear();
                foreach (var item in ProductParamList)
                {
                    var model = item.ProductParamItemList.FirstOrDefault(i => i.IsSelected);
                    if (model == null)
                    {
                        return;
                    }

                    cartProductParamList.Add(new CartProductParamModel { ParamItemId = model.ProductParamItemId,Name=model.Name, Value = model.Value });
                }
                await _navigationService.ClearPopupStackAsync(new NavigationParameters()
                {
                    { "CartProductParamModel", cartProductParamList }
                });
            }
            else
            {
                await _navigationService.NavigateAsync("LoginPage");
            }
        }));
        #endregion

        /// <summary>
        /// Finds the group by the option's Name, the same key GroupBy used, resets every option in
        /// it to the grey background, then marks the tapped one selected with the highlight colour.
        /// IsSelected raises no change notification, so only BgColor updates the view.
        /// </summary>
        private void ParamItemCommand(ProductParamItemModel selectedItem)
        {
            ProductParamModel paramModel = ProductParamList.FirstOrDefault(i => i.Name == selectedItem.Name);
            if (paramModel != null && paramModel.ProductParamItemList != null)
            {
                paramModel.ProductParamItemList.ForEach(i =>
                {
                    i.IsSelected = false;
                    i.BgColor = "#EFEFEF";
                });

                selectedItem.IsSelected = true;
                selectedItem.BgColor = "#FFE4D0";
            }
        }
    }

    /// <summary>
    /// One option group: the shared Name and its options.
    /// </summary>
    public class ProductParamModel
    {
        public string Name { get; set; }

        public List<ProductParamItemModel> ProductParamItemList { get; set; }
    }

    /// <summary>
    /// One selectable option; only BgColor and Color notify the view, the rest are plain
    /// properties.
    /// </summary>
    public class ProductParamItemModel : BindableBase
    {
        public int ProductParamItemId { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public bool IsSelected { get; set; }
        /// <summary>
        /// Starts as #efefef; ParamItemCommand resets it to #EFEFEF, the same colour in upper case.
        /// </summary>
        public string bgColor = "#efefef";
        public string BgColor
        {
            get { return bgColor; }
            set { SetProperty(ref bgColor, value); }
        }

        public string color = "#000";
        public string Color
        {
            get { return color; }
            set { SetProperty(ref color, value); }
        }

        public ICommand ProductParamItemCommand { get; set; }

    }
}

/*
 * Backs the cart page. It loads the server cart into CartGoods rows, lets the user check rows,
 * change quantities and delete rows while TotalPrice keeps pace, and saves the checked rows before
 * opening the order page. Loading and RefreshCommand both call GetCarListAsync, which turns each
 * server item into a CartGoods carrying this view model's check, quantity and delete commands, so
 * row templates act on the shared CartGoodsList. After each local change, TotalPrice is recomputed
 * as the sum of Price × Qty over checked rows; after a delete it takes the server's total instead.
 * ToSaveOrderCommand requires a logged-in account and posts only the checked rows.
 */
using Prism.Navigation;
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

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 购物车
    /// </summary>
    public class CartPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        /// <summary>
        /// Static, so it is shared by every CartPageViewModel instance. GetCarListAsync uses it as
        /// its own re-entry guard, separate from the instance IsBusy.
        /// </summary>
        private static bool isBusy = false;

        public CartPageViewModel(INavigationService navigationService)
        {
            this._navigationService = navigationService;
            // Starts as an empty collection, so commands that iterate CartGoodsList work before
            // the first load.
            this.CartGoodsList = new ObservableCollection<CartGoods>();
        }

        /// <summary>
        /// 加载数据之前执行
        /// </summary>
        protected override async void Loading()
        {
            // Skips while busy. IsBusy is reset after the call because GetCarListAsync catches its
            // own exceptions and always returns normally.
            if (this.IsBusy)
                return;

            IsBusy = true;
            await GetCarListAsync();
            IsBusy = false;
        }

        protected override void Appearing()
        {
            // The title view is replaced only when the current page of the NavigationPage is a
            // Core.BottomBarPage.
            var nav = WelviDorApp.Current.MainPage as NavigationPage;
            if (nav.CurrentPage is Core.BottomBarPage)
            {
                //设置自定义标题栏
                NavigationPage.SetTitleView(nav.CurrentPage, new SharedTitleView("购物车"));
            }
        }

        #region 属性

        /// <summary>
        /// Starts true so the empty-cart state does not show before the first load; GetCarListAsync
        /// then sets it from the reply.
        /// </summary>
        private bool isExistData = true;
        public bool IsExistData
        {
            get { return isExistData; }
            set { SetProperty(ref isExistData, value); }
        }

        /// <summary>
        /// Changed only by SelectAllCommand; checking rows one by one does not update it.
        /// </summary>
        private bool isSelectAll;
        /// <summary>
        /// 是否全选
        /// </summary>
        public bool IsSelectAll
        {
            get { return isSelectAll; }
            set { SetProperty(ref isSelectAll, value); }
        }

        private int itemCount;
        /// <summary>
        /// 数量
        /// </summary>
        public int ItemCount
        {
            get { return itemCount; }
            set { SetProperty(ref itemCount, value); }
        }

        private decimal _totalPrice;
        /// <summary>
        /// 总价
        /// </summary>
        public decimal TotalPrice
        {
            get { return _totalPrice; }
            set { SetProperty(ref _totalPrice, value); }
        }

        ObservableCollection<CartGoods> _cartGoodsList;
        public ObservableCollection<CartGoods> CartGoodsList
        {
            get { return _cartGoodsList; }
            set { SetProperty(ref _cartGoodsList, value); }
        }
        #endregion

        #region 命令
        private ICommand refreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                return refreshCommand ?? (refreshCommand = new Command(async () =>
                {
                    if (IsBusy)
                        return;

                    IsBusy = true;
                    await GetCarListAsync();
                    IsBusy = false;
                }));
            }
        }

        private ICommand checkCommand;
        /// <summary>
        /// 选择
        /// </summary>
        public ICommand CheckCommand
        {
            get
            {
                return checkCommand ?? (checkCommand = new Command<CartGoods>((CartGoods item) =>
                {
                    // Toggles the row, then rescans every row. Example: rows 10×2 checked and 5×1
                    // unchecked; checking the second raises the total from 20 to 25.
                    item.IsCheck = !item.IsCheck;
                    //计算总价
                    var total = 0M;
                    foreach (var i in CartGoodsList)
                    {
                        if (i.IsCheck)
                        {
                            total += i.Price * i.Qty;
                        }
                    }
                    this.TotalPrice = total;
                }));
            }
        }

        private ICommand addQtyCommand;
        /// <summary>
        /// 新增商品数量
        /// </summary>
        public ICommand AddQtyCommand
        {
            get
            {
                return addQtyCommand ?? (addQtyCommand = new Command<CartGoods>((CartGoods item) =>
                {
                    if (item != null)
                    {
                        item.Qty += 1;
                        // Same total rule as CheckCommand. The quantity of an unchecked row still
                        // changes, but the total stays the same.
                        this.TotalPrice = CartGoodsList.Where(i => i.IsCheck).Sum(i => i.Price * i.Qty);//计算总价
                    }
                }));
            }
        }

        private ICommand reduceQtyCommand;
        /// <summary>
        /// 减少商品数量
        /// </summary>
        public ICommand ReduceQtyCommand
        {
            get
            {
                return reduceQtyCommand ?? (reduceQtyCommand = new Command<CartGoods>((CartGoods item) =>
                {
                    // The quantity never drops below 1; removing a row is left to
                    // DeleteItemCommand.
                    if (item != null && item.Qty > 1)
                    {
                        item.Qty -= 1;
                        this.TotalPrice = CartGoodsList.Where(i => i.IsCheck).Sum(i => i.Price * i.Qty);//计算总价
                    }
                }));
            }
        }

        private ICommand deleteItemCommand;
        public ICommand DeleteItemCommand
        {
            get
            {
                return deleteItemCommand ?? (deleteItemCommand = new Command<CartGoods>(obj =>
                {
                    // The delete runs only after the user confirms; the row's Name is the dialog
                    // message.
                    _userDialogs.Confirm(new Acr.UserDialogs.ConfirmConfig()
                    {
                        Message = $"{obj.Name}",
                        Title = $"正在删除产品",
                        OkText = "确定",
                        CancelText = "取消",
                        OnAction = async (isOk) =>
                        {
                            if (!isOk)
                                return;

                            try
                            {
                                if (obj != null)
                                {
                                    // The server deletes by ProductId.
                                    var iCartUrl = $@"{ConfigDomain.gatewayUrl}/Cart/Delete?id={obj.ProductId}";
                                    var iCartModel = await ApiGetAsync<CartModel>(iCartUrl);

                                    //更改总价
                                    if (iCartModel != null && iCartModel.Code == "0")
                                    {
                                        // After a successful delete, the total comes from the cart
                                        // the server returns rather than a local sum.
                                        this.TotalPrice = iCartModel.Data.TotalPrice;
                                    }

                                    // The row is removed locally whenever the request returns
                                    // without throwing, including null or non-"0" replies.
                                    CartGoodsList.Remove(obj);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Request exceptions are shown in an alert and the row stays in
                                // the list.
                                _userDialogs.Alert(new Acr.UserDialogs.AlertConfig()
                                {
                                    Title = "异常结果",
                                    Message = ex.Message,
                                    OkText = "确定"
                                });
                            }
                        }
                    });
                }));
            }
        }

        private ICommand toSaveOrderCommand;
        /// <summary>
        /// 提交页面(保存的是购物车先)
        /// </summary>
        public ICommand ToSaveOrderCommand
        {
            get
            {
                return toSaveOrderCommand ?? (toSaveOrderCommand = new Command(async () =>
                {
                    // AccountId 0 counts as not logged in.
                    if (UserInfo == null || UserInfo.AccountId == 0)
                    {
                        await _navigationService.NavigateAsync("LoginPage");
                        return;
                    }

                    CartModel cartModel = new CartModel();

                    var cartGoodsList = new List<CartGoodsModel>();
                    var totalPrice = 0M;
                    // Builds one CartGoodsModel per checked row. Img gets ImgKey, the raw image
                    // key from the server, not the display URL built in GetCarListAsync.
                    foreach (var item in CartGoodsList)
                    {
                        if (item.IsCheck)
                        {
                            var cartGoods = new CartGoodsModel
                            {
                                ProductId = item.ProductId,
                                Img = item.ImgKey,
                                Qty = item.Qty,
                                Price = item.Price,
                                Name = item.Name,
                                Code = item.Code,
                                ProductType = item.ProductType,
                                CartProductParam = item.CartProductParam,
                            };
                            totalPrice += item.Price * item.Qty;
                            cartGoodsList.Add(cartGoods);
                        }
                    }
                    cartModel.GoodsList = cartGoodsList;
                    cartModel.TotalPrice = totalPrice;
                    // IsCart is set on the same model that is saved and later passed to OrderPage.
                    cartModel.IsCart = true;

                    // With no row checked, nothing is posted and the command has no visible
                    // effect.
                    if (cartModel.GoodsList.Count > 0)
                    {
                        //保存购物车
                        var iCartUrl = $@"{ConfigDomain.gatewayUrl}/Cart/Save";
                        ApiPostAsync<CartModel>(iCartUrl,
                        new CartPost
                        {
                            Cart = cartModel
                        },
                        async (postResult) =>
                        {
                            // The callback reads postResult.Code directly, so it needs a non-null
                            // reply. "401" sends the user to LoginPage; any other non-"0" code
                            // shows the message.
                            if (postResult.Code == "401")
                            {
                                await _navigationService.NavigateAsync("LoginPage");
                                return;
                            }

                            if (postResult.Code != "0")
                            {
                                _userDialogs.Alert(string.Join(",", postResult.Message));
                                return;
                            }

                            //跳转到提交订单
                            var navigationParams = new NavigationParameters();
                            // The locally built cartModel, not the server reply, goes to OrderPage
                            // under "CartData".
                            navigationParams.Add("CartData", cartModel);
                            await _navigationService.NavigateAsync("OrderPage", navigationParams);
                        });
                    }
                }));
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private ICommand selectAllCommand;
        public ICommand SelectAllCommand
        {
            get
            {
                return selectAllCommand ?? (selectAllCommand = new Command(() =>
                {
                    // Flips IsSelectAll and applies the new value to every row. Example: rows 10×2
                    // and 5×1 give 25 when selecting all and 0 when clearing.
                    var isSelect = this.IsSelectAll = !this.IsSelectAll;
                    var total = 0M;
                    foreach (var i in CartGoodsList)
                    {
                        i.IsCheck = isSelect;
                        if (i.IsCheck)
                        {
                            total += i.Price * i.Qty;
                        }
                    }
                    this.TotalPrice = total;
                    // Wrapping the same rows in a new collection gives CartGoodsList a new
                    // reference, so SetProperty raises a change for the whole list.
                    CartGoodsList = new ObservableCollection<CartGoods>(CartGoodsList);
                }));
            }
        }
        #endregion

        #region 方法
        #region 获取购物车数据
        public async Task GetCarListAsync()
        {
            // Static guard; a second call made while a load is running returns at once, and the
            // finally block releases it.
            if (isBusy)
                return;

            try
            {
                isBusy = true;

                var iCartUrl = $@"{ConfigDomain.gatewayUrl}/Cart/Get";
                var iCartModel = await ApiGetAsync<CartModel>(iCartUrl);

                // A null reply throws when Data is read here and is reported by the catch block's
                // network alert.
                if (iCartModel.Data != null)
                {
                    this.TotalPrice = iCartModel.Data.TotalPrice;
                    // When Data has no goods, IsExistData turns false but the previous rows are
                    // kept; only a null Data clears the list.
                    if (iCartModel.Data.GoodsList != null && iCartModel.Data.GoodsList.Count > 0)
                    {
                        // Each server item becomes a row that is checked by default and carries
                        // the shared commands. Img is FileUrl + key + "?imageView2/1/w/300/h/300",
                        // or "image_default_01" when FileUrl is empty. Since all rows start
                        // checked, the server's TotalPrice matches the local rule at this point.
                        CartGoodsList = new ObservableCollection<CartGoods>
                             (
                                iCartModel.Data.GoodsList.Select(item => new CartGoods
                                {
                                    ProductId = item.ProductId,
                                    Img = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ?
                                    "image_default_01" :
                                    ConfigDomain.GetConfig("FileUrl") + item.Img + "?imageView2/1/w/300/h/300",
                                    ImgKey = item.Img,
                                    Qty = item.Qty,
                                    Price = item.Price,
                                    Name = item.Name,
                                    Code = item.Code,
                                    ProductType = item.ProductType,
                                    CheckCommand = this.CheckCommand,
                                    AddCommand = this.AddQtyCommand,
                                    ReduceQtyCommand = this.ReduceQtyCommand,
                                    DeleteCommand = this.DeleteItemCommand,
                                    IsCheck = true,
                                    CartProductParam = item.CartProductParam
                                })
                             );
                        this.IsExistData = true;
                    }
                    else
                    {
                        this.IsExistData = false;
                    }
                }
                else
                {
                    CartGoodsList = new ObservableCollection<CartGoods>();
                    this.IsExistData = false;
                }

            }
            catch (Exception ex)
            {
                _userDialogs.Alert($"网络异常：{ex.Message}", "提示");
            }
            finally
            {
                isBusy = false;
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// 购物车产品
    /// </summary>
    public class CartGoods : Prism.Mvvm.BindableBase
    {
        public int ProductId { get; set; }
        /// <summary>
        /// 购物车商品图片
        /// </summary>
        public string Img { get; set; }
        /// <summary>
        /// 购物车商品图片
        /// </summary>
        public string ImgKey { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        private int qty;
        /// <summary>
        /// Raises change notification so the row's displayed quantity updates when the quantity
        /// commands change it.
        /// </summary>
        public int Qty
        {
            get { return qty; }
            set { SetProperty(ref qty, value); }
        }
        /// <summary>
        /// 售价
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 是否选中
        /// </summary>
        private bool isCheck;
        /// <summary>
        /// Raises change notification so the row's check mark follows CheckCommand and
        /// SelectAllCommand.
        /// </summary>
        public bool IsCheck
        {
            get { return isCheck; }
            set { SetProperty(ref isCheck, value); }
        }
        /// <summary>
        /// 产品类型
        /// </summary>
        public ProductType ProductType { get; set; }

        /// <summary>
        /// 芯片明细ID
        /// </summary>
        public int ChipDetailId { get; set; }

        /// <summary>
        /// 选中
        /// </summary>
        public ICommand CheckCommand { get; set; }
        /// <summary>
        /// 新增数量
        /// </summary>
        public ICommand AddCommand { get; set; }
        /// <summary>
        /// 减少数量
        /// </summary>
        public ICommand ReduceQtyCommand { get; set; }
        /// <summary>
        /// 删除
        /// </summary>
        public ICommand DeleteCommand { get; set; }


        /// <summary>
        /// 快购类型商品
        /// </summary>
        public bool IsShoppingProduct { get; set; }


        /// <summary>
        /// 产品参数
        /// </summary>
        public List<CartProductParamModel> CartProductParam { get; set; }


        /// <summary>
        /// 产品参数显示
        /// </summary>
        public string Param
        {
            get
            {
                // Joins the parameters as "Name:Value" pairs separated by spaces. Example:
                // colour/red and size/L give "colour:red size:L"; a null or empty list gives an
                // empty string.
                if (CartProductParam != null && CartProductParam.Count > 0)
                {
                    return string.Join(" ", CartProductParam.Select(i => $"{i.Name}:{i.Value}"));
                }
                return "";
            }
        }
    }
}

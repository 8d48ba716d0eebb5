/*
 * Drives the order-entry page. On navigation it receives a cart or buy-now payload, copies its
 * goods into an observable list wired to per-item quantity commands, and fetches the user's
 * default address. It then posts the order and moves to the pay page with the data the server
 * returns. Quantity changes recompute both totals from the list, so after loading the list rather
 * than CartData decides the price. Address state is shown through paired visibility, height and
 * row-height properties that switch between an "add address" row and a filled address card. A
 * "DataAddress" navigation parameter replaces the fetched address.
 */
using Acr.UserDialogs;
using Prism.Navigation;
using WelviDor.App.CoreBase;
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
    /// CreateOrderAsync reads CartData, Address and CartGoodsList, so a "CartData" parameter must
    /// have been handled before SubmitCommand runs.
    /// </summary>
    public class OrderPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        private string _contentPageTitle;
        /// <summary>
        /// 页标题
        /// </summary>
        public string ContentPageTitle
        {
            get { return _contentPageTitle; }
            set { SetProperty(ref _contentPageTitle, value); }
        }

        private bool _isShoppingProduct;
        /// <summary>
        /// 是否为购买
        /// </summary>
        public bool IsShoppingProduct
        {
            get { return _isShoppingProduct; }
            set { SetProperty(ref _isShoppingProduct, value); }
        }


        private AddressView _address;
        /// <summary>
        /// 地址
        /// </summary>
        public AddressView Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }

        /// <summary>
        /// The initializer is true, but the constructor sets this to false, so both address rows
        /// start hidden until an address lookup or a "DataAddress" parameter decides which row to
        /// show.
        /// </summary>
        private bool _addressAddIsVisible = true;
        public bool AddressAddIsVisible
        {
            get { return _addressAddIsVisible; }
            set { SetProperty(ref _addressAddIsVisible, value); }
        }

        /// <summary>
        /// The Add pair (height and row height) sizes the "add address" row, and the pair below
        /// sizes the address card. The code sets them as 70/60 for the shown row and 0/0 for the
        /// hidden one.
        /// </summary>
        private int _addressAddHeight;
        public int AddressAddHeight
        {
            get { return _addressAddHeight; }
            set { SetProperty(ref _addressAddHeight, value);}
        }

        private int _addressAddRowHeight;
        public int AddressAddRowHeight
        {
            get { return _addressAddRowHeight; }
            set { SetProperty(ref _addressAddRowHeight, value); }
        }

        private bool _addressIsVisible;
        public bool AddressIsVisible
        {
            get { return _addressIsVisible; }
            set { SetProperty(ref _addressIsVisible, value); }
        }

        private int _addressHeight;
        public int AddressHeight
        {
            get { return _addressHeight; }
            set { SetProperty(ref _addressHeight, value); }
        }

        private int _addressRowHeight;
        public int AddressRowHeight
        {
            get { return _addressRowHeight; }
            set { SetProperty(ref _addressRowHeight, value); }
        }


        private ObservableCollection<CartGoods> _cartGoodsList;
        /// <summary>
        /// 订单商品列表
        /// </summary>
        public ObservableCollection<CartGoods> CartGoodsList
        {
            get { return _cartGoodsList; }
            set { SetProperty(ref _cartGoodsList, value); }
        }

        private decimal _productTotalPrice;
        /// <summary>
        /// 商品总价
        /// </summary>
        public decimal ProductTotalPrice
        {
            get { return _productTotalPrice; }
            set { SetProperty(ref _productTotalPrice, value); }
        }

        /// <summary>
        /// Plain property with no change notification. The quantity commands set both totals to the
        /// item sum alone and do not add this value.
        /// </summary>
        public decimal TripPrice { get; set; }//运费

        private decimal _totalPrice;
        /// <summary>
        /// 订单总价
        /// </summary>
        public decimal TotalPrice
        {
            get { return _totalPrice; }
            set { SetProperty(ref _totalPrice, value); }
        }

        /// <summary>
        /// 立即购买或购物车传参
        /// </summary>
        public CartModel CartData { get; set; }

        public OrderPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            // Passes IsOrderPage so the address page knows it was opened from an order. A chosen
            // address comes back to this view model through the "DataAddress" parameter handled in
            // OnNavigatingTo.
            AddressCommand = new Command(() => _navigationService.NavigateAsync("AddressPage",
                  new NavigationParameters() { { "IsOrderPage", true } }));

            SubmitCommand = new Command(async () => await CreateOrderAsync());
            // All six address layout values start at hidden or zero, so neither row takes space
            // before the address request answers.
            AddressAddIsVisible = false;
            AddressIsVisible = false;
            AddressAddHeight = 0;
            AddressHeight = 0;
            AddressAddRowHeight = 0;
            AddressRowHeight = 0;

        }

        /// <summary>
        /// 导航至当前页面时触发
        /// </summary>
        /// <param name="parameters"></param>
        public async override void OnNavigatingTo(INavigationParameters parameters)
        {
            // The two parameter keys are checked separately, so one navigation can load the cart,
            // set an address, or do both.
            if (parameters != null && parameters.ContainsKey("CartData"))
            {
                CartModel cart = parameters["CartData"] as CartModel;
                if (cart != null)
                {
                    // ShoppingRegistration gives the subscription title and turns
                    // IsShoppingProduct off. Every other order type is treated as a normal
                    // purchase.
                    if (cart.OrderType == OrderType.ShoppingRegistration)
                    {
                        ContentPageTitle = "我要认购";
                        IsShoppingProduct = false;
                    }
                    else
                    {
                        ContentPageTitle = "填写订单";
                        IsShoppingProduct = true;
                    }
                    // The goods list and totals are filled before CartData is stored, and
                    // CreateOrderAsync later reads IsCart and OrderType from CartData.
                    await BindDataListAsync(cart);
                    CartData = cart;

                }
            }
            if (parameters != null && parameters.ContainsKey("DataAddress"))
            {
                AddressModel dataAddress = parameters["DataAddress"] as AddressModel;
                // Only the id, name, phone, default flag and detailed address are copied. Unlike
                // the fetched address, the detailed text is used as given, without province, city
                // and area in front of it.
                Address = new AddressView()
                {
                    AddressId = dataAddress.AddressId,
                    UserName = dataAddress.UserName,
                    Phone = dataAddress.Phone,
                    IsDefault = dataAddress.IsDefault,
                    DetailedAddress = dataAddress.DetailedAddress
                };
                // Shows the address card at height 70 with row height 60 and collapses the add row
                // to 0.
                AddressAddIsVisible = false;
                AddressIsVisible = true;
                AddressAddHeight = 0;
                AddressHeight = 70;
                AddressAddRowHeight = 0;
                AddressRowHeight = 60;
            }
        }

        /// <summary>
        /// 保存我的认购
        /// </summary>
        public ICommand SavePurchaseCommand { get; set; }

        /// <summary>
        /// 删除列表商品
        /// </summary>
        public ICommand DeleteItemCommand { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public ICommand AddressCommand { get; set; }

        /// <summary>
        /// 提交订单
        /// </summary>
        public ICommand SubmitCommand { get; set; }

        /// <summary>
        /// Same default-address lookup as in BindDataListAsync, but it also sets the heights and
        /// exits quietly on a null result or a non-"0" code, leaving the layout unchanged.
        /// </summary>
        public void GetGetUserAddress()
        {
           
        string url =  $"{apiUrl}/Address/GetUserAddress";
            ApiPostAsync<List<AddressView>>(url, new AddressUserQuery() { IsDefault = true },
                 async postResult =>
                 {
                    if (postResult == null)
                    {
                        return;
                    }
                    if (postResult.Code != "0")
                    {
                        return;
                    }
                     // The first address returned is taken. The province, city and area are put in
                     // front of the detailed text, joined by spaces, for example "P C A street".
                     if (postResult.Data != null && postResult.Data.Count > 0)
                     {
                        Address = postResult.Data[0];
                        Address.DetailedAddress = string.Format("{0} {1} {2} {3}", Address.Province, Address.City, Address.Area, Address.DetailedAddress);
                        AddressAddIsVisible = false;
                        AddressIsVisible = true;
                        AddressAddHeight = 0;
                        AddressHeight = 70;
                        AddressAddRowHeight = 0;
                        AddressRowHeight = 60;
                     }
                     else
                     {
                        // No default address, so the add row is shown at 70/60 and the card is
                        // collapsed.
                        AddressAddIsVisible = true;
                        AddressIsVisible = false;
                        AddressAddHeight = 70;
                        AddressHeight = 0;
                        AddressAddRowHeight = 60;
                        AddressRowHeight = 0;
                     }
                 });
        }

        #region 产品加载

        /// <summary>
        /// 加载数据列表
        /// </summary>
        /// <param name="parameter"></param>
        public async Task BindDataListAsync(CartModel parameter)
        {
            // Both totals start from the cart's own TotalPrice. They are only recomputed from item
            // prices once a quantity command runs.
            ProductTotalPrice = parameter.TotalPrice;
            TotalPrice = ProductTotalPrice;

            // Each item gets the shared add and reduce commands, so one command instance serves
            // every row and receives the row's item as its parameter. If the FileUrl config is
            // empty, the image falls back to "image_default_01". Otherwise the value is FileUrl +
            // Img + a 300 by 300 sizing query.
            CartGoodsList = new ObservableCollection<CartGoods>(parameter.GoodsList.Select(item => new CartGoods()
            {
                ProductId = item.ProductId,
                Img = string.IsNullOrEmpty((ConfigDomain.GetConfig("FileUrl"))) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + item.Img + "?imageView2/1/w/300/h/300",
                Qty = item.Qty,
                Price = item.Price,
                Name = item.Name,
                Code = item.Code,
                ProductType = item.ProductType,
                ChipDetailId = item.ChipDetailId,
                ReduceQtyCommand = ReduceQtyCommand,//减
                AddCommand = AddQtyCommand,//加
                IsShoppingProduct = parameter.OrderType == OrderType.ShoppingRegistration ? false : true ,
                CartProductParam = item.CartProductParam

            }));

            // The address request is started without waiting for its result, so this method
            // finishes once the list is built. The address fields change later, when the callback
            // runs.
            string userAddressUrl = $"{apiUrl}/Address/GetUserAddress";
            _userDialogs.ShowLoading("处理中...");
            ApiPostAsync<List<AddressView>>(userAddressUrl, new AddressUserQuery() { IsDefault = true },
                async postResult =>
                {
                    // The loading dialog is hidden first, so it closes on every outcome, including
                    // failure or a 401.
                    _userDialogs.HideLoading();

                    // Success means a non-null result, code "0" and at least one address. Only the
                    // visibility flags change here; the heights keep whatever values they had
                    // before.
                    if (postResult != null && postResult.Code == "0" && postResult.Data != null && postResult.Data.Count > 0)
                    {
                        Address = postResult.Data.FirstOrDefault();
                        Address.DetailedAddress = string.Format("{0} {1} {2} {3}", Address.Province, Address.City, Address.Area, Address.DetailedAddress);
                        AddressIsVisible = true;
                        AddressAddIsVisible = false;
                    }
                    else
                    {
                        // "401" is treated as a lost login and opens the login page. Any other
                        // failure shows the add-address row.
                        if (postResult != null && postResult.Code == "401")
                        {
                            await _navigationService.NavigateAsync("LoginPage");
                        }
                        else
                        {
                            AddressAddIsVisible = true;
                            AddressIsVisible = false;
                        }
                    }
                });
        }

        private ICommand addQtyCommand;

        public ICommand AddQtyCommand
        {
            get
            {
                // Built once, on first access, and cached, so every CartGoods row created in
                // BindDataListAsync holds the same instance.
                return addQtyCommand ?? (addQtyCommand = new Command<CartGoods>(item =>
                {
                    if (item != null)
                    {
                        item.Qty++;
                        // Both totals are recomputed from the whole list. For example, items of
                        // price 10 × 1 and 5 × 2 give 20; adding one to the first gives 10 × 2 + 5
                        // × 2 = 30.
                        TotalPrice = CartGoodsList.Sum(i => i.Price * i.Qty);
                        ProductTotalPrice = CartGoodsList.Sum(i => i.Price * i.Qty);
                    }
                }));
            }
        }

        private ICommand reduceQtyCommand;

        public ICommand ReduceQtyCommand
        {
            get
            {
                return reduceQtyCommand ?? (reduceQtyCommand = new Command<CartGoods>(item =>
                 {
                     // Quantity never drops below 1 through this command. At 1 the tap does
                     // nothing and the totals stay as they are.
                     if (item != null && item.Qty > 1)
                     {
                         item.Qty--;
                         TotalPrice = CartGoodsList.Sum(i => i.Price * i.Qty);
                         ProductTotalPrice = CartGoodsList.Sum(i => i.Price * i.Qty);
                     }
                 }));
            }
        }

        #endregion 产品加载

        /// <summary>
        /// 生成订单
        /// </summary>
        /// <returns></returns>
        async Task CreateOrderAsync()
        {
            // An address id of 0 or less counts as no address, which covers an address object that
            // has not been saved.
            if (Address == null || Address.AddressId <= 0)
            {
                _userDialogs.Alert("请选择收货地址！");
                return;
            }
            // The list is checked only for being empty, which a list loaded from a cart would
            // normally pass.
            if (CartGoodsList.Count() <= 0)
            {
                _userDialogs.Alert("请选择产品！");
                return;
            }
            List<ProductOrder> productLists = new List<ProductOrder>();
            foreach (var item in CartGoodsList)
            {
                // Each item's parameter list is copied into the order model field by field. An
                // item with no parameters gets an empty list rather than null.
                List<OrderProductParamModel> orderParam = new List<OrderProductParamModel>();
                if (item.CartProductParam != null)
                {
                    item.CartProductParam.ForEach(i =>
                    {
                        orderParam.Add(new OrderProductParamModel()
                        {
                            ParamItemId = i.ParamItemId,
                            Name = i.Name,
                            Value = i.Value
                        });
                    });
                }
                productLists.Add(new ProductOrder()
                {
                    Qty = item.Qty,
                    ProductId = item.ProductId,
                    ChipDetailId = item.ChipDetailId,
                    OrderProductParam = orderParam
                });
            }

            // The loading dialog stays up until the create-order callback hides it.
            _userDialogs.ShowLoading("处理中...");

            string createOrderUrl = $"{apiUrl}/Booking/CreateOrder";

            // IsCart and the order type come from the stored navigation payload. The products come
            // from the edited list, so changed quantities are sent, not the original cart
            // quantities.
            ApiPostAsync<string>(createOrderUrl, new OrderPost()
            {
                IsCart = CartData.IsCart,
                Type = CartData.OrderType,
                AddressId = Address.AddressId,
                ProductList = productLists
            },async postResult =>
            {
                _userDialogs.HideLoading();

                // "401" opens the login page and the order is not retried. Any other code other
                // than "0" shows an alert with the code and the message parts joined by commas.
                if (postResult.Code == "401")
                {
                    await _navigationService.NavigateAsync("LoginPage");
                }else if (postResult.Code != "0")
                {
                    _userDialogs.Alert(new AlertConfig() { Title = "提示", Message = string.Format("订单创建失败:Code {0} Message:{1}", postResult.Code,string.Join(",",postResult.Message)), OkText = "确定" });
                }
                else
                {
                    // On success the returned string is passed as "Data" to the pay page.
                    // PayFailedPageViewModel uses the same key, with an order code, when it sends
                    // the user back to pay.
                    await _navigationService.NavigateAsync("PayPage", new NavigationParameters() { { "Data", postResult.Data } });
                }
            });
        }
    }
}

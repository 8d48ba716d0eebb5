/*
 * Backs a product detail page. On navigation it reads a product id and an optional chip detail id,
 * then posts API requests that fill in the product, its attachment images, its comments and
 * whether the user has collected it. For chip-type products it also builds a progress model and a
 * countdown, which a one-second timer refreshes until the page is left. Buy, add-to-cart and chip
 * actions send a logged-out user to the login page. When the product has parameter options, they
 * open a parameter popup first, and the chosen parameters come back through OnNavigatedTo, which
 * resumes the pending action.
 */
namespace WelviDor.App.CoreUI.ViewModels
{
    using Prism.Navigation;
    using WelviDor.App.CoreBase;
    using WelviDor.Data;
    using WelviDor.Data.Model;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    /// <summary>
    ///  产品详情
    /// </summary>
    public class ProductDetailPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Full detail returned by the product detail request, kept so it can be handed to the
        /// parameter popup as its "ProductDetailModel" argument.
        /// </summary>
        ProductDetailModel productDetailModel;
        double screenWidth;
        int chipDetailId;
        bool isChip;
        bool isShop;
        bool isChipResult;
        string chipTime;
        /// <summary>
        /// Starts true and becomes false only once a timer tick finds the chip still running.
        /// </summary>
        bool isChipEnd = true;
        bool isVisibleComment;
        bool isShopped;
        ChipResultModel chipResult;
        ProductChipModel chipDetail;
        ProductInfo _productData; //产品数据
        ObservableCollection<ProductAttachmentView> _productAttachmentList;
        ObservableCollection<ProductCommentDataModel> _productCommentList;
        string _collectSource;
        bool _status;
        ObservableCollection<ProductParamModel> _productParamList;
        string _productParamImge;
        int _chooseQty;
        /// <summary>
        /// Generation counter for the countdown timer: each start and each navigation away
        /// increments it, and a running timer keeps ticking only while its captured value still
        /// matches.
        /// </summary>
        int chipTimerVersion;
        /// <summary>
        /// Countdown body built when a chip product loads; kept so the timer can be restarted with
        /// the same logic when the page is shown again.
        /// </summary>
        Func<bool> chipTimerTick;

        public double ScreenWidth { set { SetProperty(ref screenWidth, value); } get { return screenWidth; } }
        public int ChipDetailId { set { SetProperty(ref chipDetailId, value); } get { return chipDetailId; } }
        public bool IsChip { set { SetProperty(ref isChip, value); } get { return isChip; } }
        public bool IsShop { set { SetProperty(ref isShop, value); } get { return isShop; } }
        public bool IsChipResult { set { SetProperty(ref isChipResult, value); } get { return isChipResult; } }
        public string ChipTime { set { SetProperty(ref chipTime, value); } get { return chipTime; } }
        public bool IsChipEnd { set { SetProperty(ref isChipEnd, value); } get { return isChipEnd; } }
        public bool IsVisibleComment { set { SetProperty(ref isVisibleComment, value); } get { return isVisibleComment; } }
        public bool IsShopped { set { SetProperty(ref isShopped, value); } get { return isShopped; } }
        public ChipResultModel ChipResult { set { SetProperty(ref chipResult, value); } get { return chipResult; } }
        public ProductChipModel ChipDetail { set { SetProperty(ref chipDetail, value); } get { return chipDetail; } }
        public ProductInfo ProductData { set { SetProperty(ref _productData, value); } get { return _productData; } }
        public ObservableCollection<ProductAttachmentView> ProductAttachmentList { set { SetProperty(ref _productAttachmentList, value); } get { return _productAttachmentList; } }
        public ObservableCollection<ProductCommentDataModel> ProductCommentList { set { SetProperty(ref _productCommentList, value); } get { return _productCommentList; } }
        public string CollectSource { set { SetProperty(ref _collectSource, value); } get { return _collectSource; } }
        public bool Status { set { SetProperty(ref _status, value); } get { return _status; } }
        /// <summary>
        /// Set to true when the loaded product has at least one parameter item; buy, cart and chip
        /// actions then require parameters chosen in the popup.
        /// </summary>
        bool IsExistParam { get; set; }
        /// <summary>
        /// Records which action opened the parameter popup, so OnNavigatedTo can add to the cart
        /// instead of buying or chipping when parameters come back.
        /// </summary>
        bool IsCart { get; set; }
        public ObservableCollection<ProductParamModel> ProductParamList { set { SetProperty(ref _productParamList, value); } get { return _productParamList; } }
        public string ProductParamImge { set { SetProperty(ref _productParamImge, value); } get { return _productParamImge; } }
        public int ChooseQty { set { SetProperty(ref _chooseQty, value); } get { return _chooseQty; } }
        /// <summary>
        /// Parameters chosen in the popup; an empty list until the popup returns a list, and sent
        /// unchanged with cart and order requests.
        /// </summary>
        List<CartProductParamModel> cartProductParamList = new List<CartProductParamModel>();   //已选的产品属性

        public ProductDetailPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            CollectSource = "mall_icon_collect_def.png";
            Status = false;
            // Converts the pixel width to device-independent units, for example 1080 pixels at
            // density 3 gives 360.
            ScreenWidth = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Width / Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Density;
            // Placeholder product and a single default image, so the page has something to bind to
            // before the detail request returns.
            SetDefaultData();

            ChooseQty = 1;
        }

        /// <summary>
        /// Placeholder state shown before the detail request returns; GetProductAsync replaces both
        /// values when the request succeeds.
        /// </summary>
        void SetDefaultData()
        {
            ProductData = new ProductInfo();
            ProductAttachmentList = new ObservableCollection<ProductAttachmentView> { new ProductAttachmentView { Url = "home_youxuan_image_default" } };
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            // Bumping the version makes the running countdown timer return false on its next tick,
            // which stops it while the page is not shown.
            chipTimerVersion++;
        }

        private void StartChipTimer()
        {
            // Taking a new version also stops any timer that is already running, so only one
            // countdown is active at a time.
            int version = ++chipTimerVersion;
            // Device.StartTimer repeats while the callback returns true, and the && short-circuit
            // skips the tick body once the version is stale. For example, start at version 1,
            // leave the page (version 2), and the old timer stops on its next tick; coming back
            // starts a new timer at version 3.
            Device.StartTimer(TimeSpan.FromSeconds(1), () => version == chipTimerVersion && chipTimerTick());
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // Restarts a countdown that was stopped by leaving the page; the tick is null until a
            // chip product has loaded.
            if (chipTimerTick != null)
            {
                StartChipTimer();
            }
            if (parameters != null && parameters.ContainsKey("Data"))
            {

                // A missing chip detail id is sent as 0.
                int dataChipDetailId = 0;
                if (parameters.ContainsKey("DataChipDetailId"))
                {
                    dataChipDetailId = parameters["DataChipDetailId"].ToInt();
                }

                // The three loads run only for a positive product id; each one applies its result
                // in a callback rather than returning it.
                int productId = parameters["Data"].ToInt();
                if (productId > 0)
                {
                    await GetProductAsync(productId, dataChipDetailId);
                    await GetProductCommentAsync(productId);
                    await CheckProductCollect(productId);
                }
            }

            // This key arrives when the parameter popup returns; the pending action is chosen from
            // IsCart first, then IsChip, and otherwise a plain purchase.
            if (parameters != null && parameters.ContainsKey("CartProductParamModel"))
            {
                // The as cast yields null for any other type, in which case nothing is resumed.
                cartProductParamList = parameters["CartProductParamModel"] as List<CartProductParamModel>;
                if (cartProductParamList != null)
                {
                    if (IsCart)
                    {
                        AddCart();
                    }
                    else if (IsChip)
                    {
                        ToChip();
                    }
                    else
                    {
                        ToBuy();
                    }
                }
            }
        }
        /// <summary>
        /// 收藏
        /// </summary>
        ICommand productCollectCommand;
        /// <summary>
        /// Toggles the collect state through the Save endpoint; the icon and Status flip only when
        /// the response code is "0".
        /// </summary>
        public ICommand ProductCollectCommand => productCollectCommand ?? (productCollectCommand = new Command(
               async () =>
               {
                   // Unlike the other actions, this check is on UserInfo alone and does not look
                   // at AccountId.
                   if (UserInfo == null)
                   {
                       await _navigationService.NavigateAsync("LoginPage");
                       return;
                   }

                   try
                   {
                       string url_ProductCollect_Save = $"{apiUrl}/ProductCollect/Save";
                       var postResult_ProductCollect_Save = await ApiPostAsync<int>(url_ProductCollect_Save, new ProductCollectPost
                       {
                           ProductId = ProductData.ProductId,
                       });

                       if (postResult_ProductCollect_Save != null && postResult_ProductCollect_Save.Code == "0")
                       {
                           // The new state is derived from the local Status rather than from the
                           // response data, so it stays correct only if Status matched the server
                           // beforehand, as CheckProductCollect arranges on load.
                           if (!Status)
                           {
                               CollectSource = "mall_icon_collect_ok.png";
                               Status = true;
                           }
                           else
                           {
                               CollectSource = "mall_icon_collect_def.png";
                               Status = false;
                           }
                       }
                   }
                   catch (Exception ex)
                   {
                       this._userDialogs.Alert("网络异常：" + ex.Message, "提示");
                   }
               }));
        /// <summary>
        /// 加入购物车
        /// </summary>
        ICommand shoppingCarCommand;
        /// <summary>
        /// Adds to the cart directly, or opens the parameter popup first when the product has
        /// parameters; a missing user or an AccountId of 0 goes to login.
        /// </summary>
        public ICommand ShoppingCarCommand => shoppingCarCommand ?? (shoppingCarCommand = new Command(
               async () =>
               {
                   if (UserInfo != null && UserInfo.AccountId > 0)
                   {
                       if (IsExistParam)
                       {
                           await _navigationService.NavigateAsync("ParamPopupView", new NavigationParameters { { "ProductDetailModel", productDetailModel } });
                           // Set after the popup navigation is awaited; OnNavigatedTo reads it
                           // once the popup returns parameters.
                           IsCart = true;
                       }
                       else
                       {
                           AddCart();
                       }
                   }
                   else
                   {
                       await _navigationService.NavigateAsync("LoginPage");
                   }

               }));
        /// <summary>
        /// Posts the chosen quantity and parameters to the cart endpoint with EventType 0, and
        /// marks IsShopped and shows a confirmation only when the response code is "0".
        /// </summary>
        public async void AddCart()
        {
            // Products with parameters cannot be added until the popup has returned at least one
            // choice.
            if (IsExistParam)
            {
                if (cartProductParamList == null || cartProductParamList.Count <= 0)
                {
                    _userDialogs.Alert("请先选择产品属性");
                    return;
                }
            }

            string url_BookingCart_Save = $"{apiUrl}/Cart/Save";
            ApiPostAsync<CartModel>(url_BookingCart_Save, new CartPost
            {
                ProductId = ProductData.ProductId,
                Qty = ChooseQty,
                EventType = 0,
                CartProductParamModel = cartProductParamList
            }, async postResult_BookingCart_Save =>
            {
                if (postResult_BookingCart_Save != null && postResult_BookingCart_Save.Code == "0")
                {
                    IsShopped = true;
                    await _userDialogs.AlertAsync("添加成功", "提示");
                }
            });
        }
        /// <summary>
        /// 购买
        /// </summary>
        ICommand buyCommand;
        /// <summary>
        /// Starts a plain purchase, going through the parameter popup when the product has
        /// parameters.
        /// </summary>
        public ICommand BuyCommand => buyCommand ?? (buyCommand = new Command(
               async () =>
               {
                   if (UserInfo != null && UserInfo.AccountId > 0)
                   {
                       // Cleared before the popup opens so that the popup's return resumes a
                       // purchase, or a chip order when IsChip is set.
                       IsCart = false;
                       if (IsExistParam)
                       {
                           await _navigationService.NavigateAsync("ParamPopupView", new NavigationParameters { { "ProductDetailModel", productDetailModel } });
                       }
                       else
                       {
                           ToBuy();
                       }
                   }
                   else
                   {
                       await _navigationService.NavigateAsync("LoginPage");
                   }
               }));

        /// <summary>
        /// Opens the order page with a single-item, non-cart common order whose total is the unit
        /// price and whose item carries ChooseQty and the chosen parameters.
        /// </summary>
        public async void ToBuy()
        {
            if (IsExistParam)
            {
                if (cartProductParamList == null || cartProductParamList.Count <= 0)
                {
                    _userDialogs.Alert("请先选择产品属性");
                    return;
                }
            }

            // ImgKey is passed as the image, the stored path before GetProductAsync added the file
            // host and suffix.
            await _navigationService.NavigateAsync("OrderPage", new NavigationParameters {
                    {
                    "CartData",
                    new CartModel
                    {
                        IsCart = false,
                        OrderType= OrderType.Common,
                        TotalPrice = ProductData.Price,
                        GoodsList= new List<CartGoodsModel>
                        {
                            new CartGoodsModel
                            {
                                ProductId = ProductData.ProductId,
                                Code = ProductData.Code,
                                Img = ProductData.ImgKey,
                                Name = ProductData.Title,
                                Price = ProductData.Price,
                                Qty = ChooseQty,
                                CartProductParam = cartProductParamList
                            }
                        }
                    } } });
        }
        /// <summary>
        /// 购物车
        /// </summary>
        ICommand carCommand;
        public ICommand CarCommand => carCommand ?? (carCommand = new Command(
               async () =>
               {
                   await _navigationService.NavigateAsync("CartPage");
               }));

        /// <summary>
        /// Checks chip qualification on the server before opening the chip flow; a loading dialog
        /// covers the request and is hidden as soon as the callback runs.
        /// </summary>
        ICommand chipCommand;
        public ICommand ChipCommand => chipCommand ?? (chipCommand = new Command(
               async () =>
               {
                   if (UserInfo == null || UserInfo.AccountId == 0)
                   {
                       await _navigationService.NavigateAsync("LoginPage");
                       return;
                   }

                   _userDialogs.ShowLoading("正在资格验证");

                   string url_ProductChip_IsChipQualification = $"{apiUrl}/Booking/CheckChipQualification";
                   ApiPostAsync<string>(url_ProductChip_IsChipQualification, new OrderPost
                   {
                       ProductList = new List<ProductOrder>
                       {
                           new ProductOrder
                           {
                               // Requires ChipDetail to have been built by GetProductAsync, which
                               // happens only for chip products with chip detail.
                               ProductId = ProductData.ProductId,
                               ChipDetailId = ChipDetail.Detail.ChipDetailId,
                           }
                       }
                   }, async postResult_ProductChip_IsChipQualification =>
                   {
                       _userDialogs.HideLoading();

                       if (postResult_ProductChip_IsChipQualification != null && postResult_ProductChip_IsChipQualification.Code == "0")
                       {
                           if (IsExistParam)
                           {
                               await _navigationService.NavigateAsync("ParamPopupView", new NavigationParameters { { "ProductDetailModel", productDetailModel } });
                               IsCart = false;
                           }
                           else
                           {
                               ToChip();
                           }
                       }
                       else
                       {
                           // A "401" code sends the user to login; any other failure, including a
                           // null response, shows the quota-used result popup.
                           if (postResult_ProductChip_IsChipQualification?.Code == "401")
                           {
                               await _navigationService.NavigateAsync("LoginPage");
                               return;
                           }

                           IsChipResult = true;
                           ChipResult = new ChipResultModel
                           {
                               TitleImg = "reminder_01",
                               Conent = "抱歉，今天认购资格已用完！",

                               BtnTxt = "知道了",
                               BtnCommand = new Command<string>(async orderid =>
                               {
                                   // The result popup's button only clears the popup stack; the
                                   // order id argument is not used.
                                   await _navigationService.ClearPopupStackAsync();
                               })
                           };

                           await _navigationService.NavigateAsync("ChipResultPopupView", new NavigationParameters
                                {
                                    {
                                        "Data",
                                        ChipResult
                                    }
                                });
                       }
                   });

               }));

        /// <summary>
        /// Same parameter check as ToBuy, but opens a chip order carrying the chip detail id.
        /// </summary>
        public async void ToChip()
        {
            if (IsExistParam)
            {
                if (cartProductParamList == null || cartProductParamList.Count <= 0)
                {
                    _userDialogs.Alert("请先选择产品属性");
                    return;
                }
            }

            await _navigationService.NavigateAsync("OrderPage", new NavigationParameters {
                    {
                    "CartData",
                    new CartModel
                    {
                        OrderType= OrderType.Chip,
                        TotalPrice = ProductData.Price,
                        GoodsList= new List<CartGoodsModel>
                        {
                            new CartGoodsModel
                            {
                                // The chip order always has quantity 1 and total equal to one unit
                                // price, regardless of ChooseQty.
                                ProductId = ProductData.ProductId,
                                ChipDetailId = ChipDetail.Detail.ChipDetailId,
                                Code = ProductData.Code,
                                Img = ProductData.ImgKey,
                                Name = ProductData.Title,
                                Price = ProductData.Price,
                                Qty = 1,
                                CartProductParam = cartProductParamList
                            }
                        }
                    } }
            });
        }

        /// <summary>
        /// Loads the product detail and applies it only when the response and its data are non-null
        /// and the code is "0"; on any other outcome the placeholder data stays.
        /// </summary>
        public async Task GetProductAsync(int productId, int chipDetailId)
        {
            string url = $"{apiUrl}/Product/GetProductDetail";
            ApiPostAsync<ProductDetailModel>(url, new ProductDetailModelQuery
            {
                ProductId = productId,
                ChipDetailId = chipDetailId
            }, async postResult =>
            {
                if (postResult != null)
                {

                    if (postResult.Data != null)
                    {
                        if (postResult.Code == "0")
                        {
                            productDetailModel = postResult.Data;

                            // Keeps the raw image path in ImgKey before Img is rewritten, because
                            // orders send ImgKey.
                            postResult.Data.ProductData.ImgKey = postResult.Data.ProductData.Img;
                            // With no configured FileUrl a local default image name is used;
                            // otherwise the host, path and a fixed query suffix are joined.
                            postResult.Data.ProductData.Img = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + postResult.Data.ProductData.Img + (postResult.Data.ProductData.Type == ProductType.Chip ? "?imageView2/1/w/1500/h/1500" : "?imageView2/1/w/1500/h/1500");
                            postResult.Data.ProductData.Content = postResult.Data.ProductData.Content;
                            ProductData = postResult.Data.ProductData;

                            // A null or empty parameter list leaves IsExistParam unchanged.
                            if (productDetailModel.ProductParamItem != null && productDetailModel.ProductParamItem.Count > 0)
                            {
                                IsExistParam = true;
                            }
                            // Chip products get a different image query suffix for attachments
                            // than other products.
                            postResult.Data.ProductAttachment.ForEach(i =>
                            {
                                i.Key = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + i.Key + (postResult.Data.ProductData.Type == ProductType.Chip ? "?imageView2/1/w/1500/h/644" : "?imageView2/1/w/1500/h/1500");
                            });

                            ProductAttachmentList = new ObservableCollection<ProductAttachmentView>(postResult.Data.ProductAttachment);

                            // Chip mode needs both the chip type and chip detail data; anything
                            // else is treated as a normal shop product.
                            if (ProductData.Type == ProductType.Chip && postResult.Data.ChipDetail != null)
                            {
                                IsChip = true;

                                // Each tick ends the countdown once the end date has passed or
                                // successful chips reach the chip count. It then shows zero time,
                                // forces progress to full and returns false to stop the timer.
                                chipTimerTick = () =>
                                {
                                    if (postResult.Data.ChipDetail.EndDate <= DateTime.Now || postResult.Data.ChipDetail.ChipSuccessCount >= postResult.Data.ChipDetail.ChipCount)
                                    {
                                        ChipTime = "0时0分0秒";
                                        IsChipEnd = true;
                                        IsVisibleComment = true;
                                        if (ChipDetail != null)
                                        {
                                            ChipDetail.ChipProgress = 1;
                                            ChipDetail.ChipRatio = 100;
                                        }
                                        return false;
                                    }
                                    else
                                    {
                                        // Time is shown as total hours, then minutes and seconds;
                                        // for example 1 day 2 hours 3 minutes 4 seconds left gives
                                        // "26时3分4秒".
                                        var time = (postResult.Data.ChipDetail.EndDate - DateTime.Now);
                                        ChipTime = $"{(int)time.TotalHours}时{time.Minutes}分{time.Seconds}秒";
                                        IsChipEnd = false;
                                    }

                                    return true;
                                };
                                // Started before ChipDetail is assigned; the tick checks
                                // ChipDetail for null for that reason.
                                StartChipTimer();

                                ChipDetailInfo model = postResult.Data.ChipDetail;
                                // Target is price times chip count; progress uses a double ratio
                                // and ratio uses integer division, for example 3 of 8 gives 0.375
                                // and 37. A chip count of 0 gives 0 for both.
                                ChipDetail = new ProductChipModel
                                {
                                    Detail = model,
                                    ChipTarget = ProductData.Price * model.ChipCount,
                                    ChipProgress = model.ChipCount == 0 ? 0 : (double)model.ChipSuccessCount / model.ChipCount,
                                    ChipRatio = model.ChipCount == 0 ? 0 : (model.ChipSuccessCount * 100) / model.ChipCount
                                };
                                // An already expired chip shows full progress right away instead
                                // of waiting for the first tick.
                                if (ChipDetail.Detail.EndDate <= DateTime.Now)
                                {
                                    ChipDetail.ChipProgress = 1;
                                    ChipDetail.ChipRatio = 100;
                                }
                            }
                            else
                            {
                                // Non-chip products show the normal shop buttons.
                                IsShop = true;
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Loads the comments and rewrites their images and phone numbers for display before they
        /// replace the comment list.
        /// </summary>
        public async Task GetProductCommentAsync(int productId)
        {
            string url = $"{apiUrl}/ProductComment/Get";
            ApiPostAsync<List<ProductCommentDataModel>>(url, new ProductCommentQuery
            {
                ProductId = productId
            }, async postResult =>
            {
                if (postResult != null)
                {
                    if (postResult.Code == "0" && postResult.Data != null)
                    {

                        postResult.Data.ForEach(i =>
                        {

                            if (i.ProductComment != null)
                            {
                                // Comments without a picture get a local head image; with no
                                // configured FileUrl, a default image name is used instead.
                                if (i.ProductComment.Picture!=null)
                                {
                                    i.ProductComment.Picture = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + i.ProductComment.Picture + "?imageView2/1/w/160/h/160";
                                }
                                else
                                {
                                    i.ProductComment.Picture = "setting_head.png";
                                }

                                // Only numbers longer than 10 characters are masked. Three
                                // characters are kept, characters 3 to 6 become ****, and the rest
                                // from index 7 is kept, for example 12345678901 becomes
                                // 123****8901.
                                if (i.ProductComment.Mobile != null && i.ProductComment.Mobile.Length>10)
                                {
                                    i.ProductComment.Mobile = i.ProductComment.Mobile.Substring(0,3)+"****"+i.ProductComment.Mobile.Substring(7, i.ProductComment.Mobile.Length-7);
                                }

                                // Source images with a null path are left as they are.
                                i.ProductCommentSourceList.ForEach(o =>
                                {
                                    if (o.Source != null)
                                    {
                                        o.Source = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + o.Source + "?imageView2/1/w/160/h/160";
                                    }
                                });

                            }
                        });


                        // A new collection is assigned so that SetProperty raises a change for the
                        // whole list.
                        ProductCommentList = new ObservableCollection<ProductCommentDataModel>(postResult.Data);
                    }
                }
            });


        }
        /// <summary>
        /// Sets the collected state on load; a success without data leaves the default uncollected
        /// icon.
        /// </summary>
        public async Task CheckProductCollect(int productId)
        {
            string url = $"{apiUrl}/ProductCollect/CheckProductCollect";
            ApiPostAsync<ProductCollectInfo>(url, new ProductCollectQuery
            {
                ProductId = productId
            }, async postResult =>
            {
                if (postResult != null)
                {
                    // Any non-null data counts as collected; the state is never reset to false
                    // here.
                    if (postResult.Code == "0" && postResult.Data != null)
                    {
                        CollectSource = "mall_icon_collect_ok.png";
                        Status = true;
                    }
                }
            });
        }
        ICommand addQtyCommand;
        /// <summary>
        /// No upper limit is applied to the quantity.
        /// </summary>
        public ICommand AddQtyCommand => addQtyCommand ?? (addQtyCommand = new Command(
               () =>
               {
                   ChooseQty++;

               }));

        ICommand reduceQtyCommand;
        /// <summary>
        /// Keeps the quantity at 1 or more; pressing at 1 does nothing.
        /// </summary>
        public ICommand ReduceQtyCommand => reduceQtyCommand ?? (reduceQtyCommand = new Command(
              () =>
              {
                  if (ChooseQty > 1)
                  {
                      ChooseQty--;
                  }

              }));
    }
    /// <summary>
    /// Chip progress values shown by the page. GetProductAsync builds it from the chip detail, and
    /// the countdown sets progress to 1 and ratio to 100 when the chip ends.
    /// </summary>
    public class ProductChipModel
    {
        /// <summary>
        /// 数据
        /// </summary>
        public ChipDetailInfo Detail { get; set; }
        /// <summary>
        /// 目标金额
        /// </summary>
        public decimal ChipTarget { get; set; }
        /// <summary>
        /// 进度 0~1
        /// </summary>
        public double ChipProgress { get; set; }
        /// <summary>
        /// 进度 0~100
        /// </summary>
        public int ChipRatio { get; set; }
    }
}

// Stand-in for the shop's backend server (not part of the project's code): catalogue, address, cart, order and payment endpoints.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using WelviDor.Data;
using WelviDor.Data.Model;
using static WelviDor.Server.R;

namespace WelviDor.Server
{
    public static partial class Endpoints
    {
        static bool Has(string text, string key) => !string.IsNullOrEmpty(text) && text.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0;

        public static void MapShop(Api api, Store s)
        {
            // ---- content: banners, positions, recommendations, home ----
            Func<string, string, DefaultDisplay, IEnumerable<SeedBanner>> banners = (ch, pos, d) => s.Seed.Banners
                .Where(b => (string.IsNullOrEmpty(ch) || string.Equals(b.ChannelKey, ch, StringComparison.OrdinalIgnoreCase))
                    && (string.IsNullOrEmpty(pos) || string.Equals(b.PositionKey, pos, StringComparison.OrdinalIgnoreCase))
                    && (d == DefaultDisplay.None || b.IsDefaultDisplay == d))
                .OrderByDescending(b => b.Sort).ThenByDescending(b => b.StartDate);
            Func<SeedRecommend, RecommendView> rec = x =>
            {
                var p = s.Product(x.ProductId);
                var v = Store.Map<RecommendView>(x);
                v.ProductName = v.Name = p.Title;
                v.Title = string.IsNullOrEmpty(x.Title) ? p.Title : x.Title;
                v.RecommendImg = string.IsNullOrEmpty(x.RecommendImg) ? p.Img : x.RecommendImg;
                (v.ProductCode, v.Img, v.Price, v.MarketPrice, v.SalesCount, v.Qty) = (p.Code, p.Img, p.Price, p.MarketPrice, p.SalesCount, p.Qty);
                (v.Type, v.ProductStatus, v.Status, v.CreateDate) = (((int)p.Type).ToString(), p.Status, StatusEnum.Enable, p.CreateDate);
                return v;
            };
            Func<string, string, DefaultDisplay, string, IEnumerable<RecommendView>> recs = (ch, pos, d, key) => s.Seed.Recommends
                .Where(x => string.Equals(x.ChannelKey, ch, StringComparison.OrdinalIgnoreCase) && string.Equals(x.PositionKey, pos, StringComparison.OrdinalIgnoreCase)
                    && (d == DefaultDisplay.None || x.IsDefaultDisplay == d) && s.Product(x.ProductId) != null)
                .OrderByDescending(x => x.Sort).Select(rec)
                .Where(v => string.IsNullOrEmpty(key) || Has(v.ProductName, key) || Has(v.Title, key) || Has(s.Product(v.ProductId).Tags, key));

            api.Map("Banner/Get", false, r =>
            {
                var q = r.Get<BannerQuery>();
                var src = q.BannerId > 0 ? s.Seed.Banners.Where(b => b.BannerId == q.BannerId)
                    : banners(q.ChannelKey, q.PositionKey, DefaultDisplay.None).Where(b => string.IsNullOrEmpty(q.SearchKey) || Has(b.Title, q.SearchKey));
                return Ok(Store.Page(src.Select(Store.Map<BannerView>), q, out var n), n);
            });
            api.Map("Banner/GetBannerModel", false, r =>
            {
                var q = r.Get<BannerModelQuery>();
                var src = Store.Sort(banners(q.ChannelKey, q.PositionKey, q.IsDefaultDisplay).Select(Store.Map<BannerSimpleView>), q.Sorts);
                return Ok(Store.Page(src, q, out var n), n);
            });
            api.Map("Banner/ReadNumber", false, r =>
            {
                var b = s.Seed.Banners.FirstOrDefault(x => x.BannerId == r.QInt("id"));
                return b == null ? Fail("资讯不存在", 0) : Ok(++b.ReadNumber);
            });
            api.Map("Position/Get", false, r =>
            {
                var q = r.Get<PositionQuery>();
                return Ok(s.Seed.Positions.Where(p => string.IsNullOrEmpty(q.ChannelKey) || string.Equals(p.ChannelKey, q.ChannelKey, StringComparison.OrdinalIgnoreCase)).ToList());
            });
            api.Map("Recommend/GetRecommendModel", false, r =>
            {
                var q = r.Get<RecommendModelQuery>();
                return Ok(Store.Page(Store.Sort(recs(q.ChannelKey, q.PositionKey, q.IsDefaultDisplay, q.SearchKey), q.Sorts), q, out var n), n);
            });
            Func<Req, ServiceResult<object>> home = r => Ok(new MobileHomeModel
            {
                NavigationList = banners("AppHome", "AppHomeText", DefaultDisplay.None).Select(Store.Map<BannerSimpleView>).ToList(),
                BannerList = banners("AppHome", "AppHomeBanner", DefaultDisplay.None).Select(Store.Map<BannerSimpleView>).ToList(),
                NewsList = banners("AppHome", "AppHomeTescoTimes", DefaultDisplay.None).Select(Store.Map<BannerSimpleView>).ToList(),
                BrandDirectSupplyList = recs("AppHome", "AppHomeBrandDirectSupply", DefaultDisplay.None, null).Take(6).ToList(),
                RecommendList = recs("AppHome", "AppHomeGoodRecommend", DefaultDisplay.None, null).Take(6).ToList()
            });
            api.Map("Home/GetHomeModel", false, home);
            api.Map("Home/Get", false, home);

            // ---- catalogue ----
            Func<ProductSimpleQuery, IEnumerable<ProductSimpleView>> search = q => s.Seed.Products
                .Where(p => p.Status == StatusEnum.Enable && (q.Type == null || p.Type == q.Type) && (q.ProductTypeId == 0 || p.ProductTypeId == q.ProductTypeId
                    || s.Category(p.ProductTypeId)?.ParentId == q.ProductTypeId))
                .OrderByDescending(p => p.Sort).ThenBy(p => p.ProductId).Select(s.Simple)
                .Where(v => string.IsNullOrWhiteSpace(q.SearchKey) || new[] { v.Title, v.Tags, v.Code, v.ProductTypeName, v.ParentTypeName }.Any(t => Has(t, q.SearchKey.Trim())));
            api.Map("Product/GetSimple", false, r =>
            {
                var q = r.Get<ProductSimpleQuery>();
                // No sort given: SearchPage marks 销量 as the active sort, so the default order is by sales, highest first.
                var src = q.Sorts == null || q.Sorts.Count == 0 ? search(q).OrderByDescending(v => v.SalesCount) : Store.Sort(search(q), q.Sorts);
                return Ok(Store.Page(src, q, out var n), n);
            });
            api.Map("Product/GetNewThisWeek", false, r =>
            {
                var q = r.Get<ProductThisWeekQuery>();
                var src = search(Store.Map<ProductSimpleQuery>(q)).Where(v => v.CreateDate >= DateTime.Today.AddDays(-7)).OrderByDescending(v => v.CreateDate);
                return Ok(Store.Page(Store.Sort(src, q.Sorts), q, out var n), n);
            });
            api.Map("Product/GetProductDetail", false, r =>
            {
                var q = r.Get<ProductDetailModelQuery>();
                var p = s.Product(q.ProductId);
                if (p == null || p.Status != StatusEnum.Enable) return Fail("产品不存在或已下架");
                var data = Store.Map<ProductInfo>(p);
                data.ImgKey = p.Img;
                var chip = q.ChipDetailId > 0 ? s.Seed.Chips.FirstOrDefault(c => c.ChipDetailId == q.ChipDetailId && c.ProductId == p.ProductId)
                    : p.Type == ProductType.ChipProduct ? s.Seed.Chips.Where(c => c.ProductId == p.ProductId).OrderByDescending(c => c.StartDate <= DateTime.Now && c.EndDate >= DateTime.Now).ThenByDescending(c => c.StartDate).FirstOrDefault() : null;
                return Ok(new ProductDetailModel
                {
                    ProductData = data,
                    ChipDetail = chip == null ? null : Store.Map<ChipDetailInfo>(chip),
                    ProductAttachment = p.Images.Select((k, i) => new ProductAttachmentView { ProductId = p.ProductId, ProductTypeId = p.ProductTypeId, Key = k, Url = $"{s.BaseUrl}/Files/{k}", AttachmentId = p.ProductId * 100 + i, Sort = i, Status = StatusEnum.Enable }).ToList(),
                    ProductParamItem = p.ParamItems.ToList()
                });
            });
            api.Map("ProductType/Get", false, r =>
            {
                var q = r.Get<ProductTypeQuery>();
                IEnumerable<ProductTypeInfo> src = s.Seed.Categories;
                if (q.IsByParentName)
                {
                    var t = s.Seed.Categories.FirstOrDefault(c => c.Name == q.SearchKey) ?? s.Seed.Categories.FirstOrDefault(c => Has(c.Name, q.SearchKey ?? "\0"));
                    src = t == null ? Enumerable.Empty<ProductTypeInfo>() : src.Where(c => c.ParentId == (t.ParentId == 0 ? t.ProductTypeId : t.ParentId));
                }
                else if (q.ParentId != null) src = src.Where(c => c.ParentId == q.ParentId);
                else if (!string.IsNullOrEmpty(q.SearchKey)) src = src.Where(c => Has(c.Name, q.SearchKey));
                return Ok(Store.Page(src.OrderByDescending(c => c.Sort), q, out var n), n);
            });
            api.Map("ThirdCity/Get", false, r => Ok(s.Cities.ToList(), s.Cities.Count));

            // ---- chips (新品认购) ----
            api.Map("ChipDetail/GetTodayChipModel", false, r =>
            {
                var now = DateTime.Now;
                var src = s.Seed.Chips.Where(c => c.StartDate.Date == now.Date || (c.StartDate <= now && c.EndDate >= now)).OrderBy(c => c.StartDate).Select(s.ChipView);
                return Ok(Store.Page(src, r.Get<ChipDetailTodayQuery>(), out var n), n);
            });
            api.Map("ChipDetail/GetHistoryChipModel", false, r =>
            {
                var q = r.Get<ProductSimpleQuery>();
                var src = s.Seed.Chips.Where(c => c.EndDate < DateTime.Now).OrderByDescending(c => c.EndDate).Select(s.ChipView)
                    .Where(v => string.IsNullOrEmpty(q.SearchKey) || Has(v.ProductName, q.SearchKey));
                return Ok(Store.Page(Store.Sort(src, q.Sorts), q, out var n), n);
            });

            // ---- comments, uploads, favourites ----
            api.Map("ProductComment/Get", false, r =>
            {
                var q = r.Get<ProductCommentQuery>();
                var src = s.Comments.Where(c => c.ProductComment.ProductId == q.ProductId).OrderByDescending(c => c.ProductComment.CreateDate);
                return Ok(Store.Page(src, q, out var n), n);
            });
            api.Map("ProductComment/GetAccountComment", true, r =>
            {
                var q = r.Get<ProductCommentQuery>();
                var src = s.Comments.Where(c => c.ProductComment.CreateAccountId == r.User.AccountId && (q.OrderId == 0 || c.ProductComment.OrderId == q.OrderId)
                    && (q.ProductId == 0 || c.ProductComment.ProductId == q.ProductId)).OrderByDescending(c => c.ProductComment.CreateDate);
                return Ok(Store.Page(src, q, out var n), n);
            });
            api.Map("Upload/Upload", true, r =>
            {
                if (r.Raw.Length == 0) return Fail("请选择图片", "");
                var key = $"comment/{r.User.AccountId}/{Guid.NewGuid():N}{(Program.ContentType("", r.Raw) == "image/png" ? ".png" : ".jpg")}";
                s.Files[key] = r.Raw;
                return Ok(key);
            });
            api.Map("ProductComment/Save", true, r =>
            {
                var q = r.Get<ProductCommentPost>();
                var o = s.FindOrder(r.User, null, q.OrderId);
                if (o == null) return Fail("订单不存在", 0);
                if (o.Order.TradeStatus != OrderTradeStatus.Receipt && o.Order.TradeStatus != OrderTradeStatus.PreComment) return Fail("该订单当前不能评价", 0);
                if ((q.Content ?? "").Trim().Length < 5) return Fail("评价内容不能少于5个字", 0);
                var items = q.ProductCommentList == null || q.ProductCommentList.Count == 0 ? o.ItemList
                    : o.ItemList.Where(i => q.ProductCommentList.Any(c => c.OrderItemId == i.OrderItemId || (c.OrderItemId == 0 && c.ProductId == i.ProductId))).ToList();
                if (items.Count == 0) return Fail("请选择要评价的产品", 0);
                var sources = (q.SourceList ?? new List<string>()).Where(k => !string.IsNullOrEmpty(k)).ToList();
                if (sources.Any(k => !s.Files.ContainsKey(k) || !k.StartsWith($"comment/{r.User.AccountId}/"))) return Fail("评价图片不存在，请重新上传", 0);
                foreach (var i in items)
                {
                    var id = s.NextId();
                    s.Comments.Add(new ProductCommentDataModel
                    {
                        ProductComment = new ProductCommentView
                        {
                            ProductCommentId = id, OrderId = o.Order.OrderId, OrderItemId = i.OrderItemId, ProductId = i.ProductId, Content = q.Content.Trim(),
                            OptionMobile = r.User.Mobile, Mobile = Store.Mask(r.User.Mobile), Picture = r.User.Picture, CreateAccountId = r.User.AccountId, CreateDate = DateTime.Now
                        },
                        ProductCommentSourceList = sources.Select(k => new ProductCommentSourceInfo { ProductCommentSourceId = s.NextId(), ProductCommentId = id, Source = k, SourceName = k, Status = StatusEnum.Enable }).ToList()
                    });
                    i.Status = OrderItemStatus.Finish;
                }
                if (o.ItemList.All(i => i.Status == OrderItemStatus.Finish)) o.Order.TradeStatus = OrderTradeStatus.Finish;
                else o.Order.TradeStatus = OrderTradeStatus.PreComment;
                return Ok(items.Count);
            });
            api.Map("ProductCollect/Save", true, r =>
            {
                var q = r.Get<ProductCollectPost>();
                if (s.Product(q.ProductId) == null) return Fail("产品不存在", 0);
                if (r.User.Collects.RemoveAll(c => c.ProductId == q.ProductId) > 0) return Ok(0);
                var c = new ProductCollectInfo { ProductCollectId = s.NextId(), ProductId = q.ProductId, Status = StatusEnum.Enable, CreateAccountId = r.User.AccountId };
                r.User.Collects.Add(c);
                return Ok(c.ProductCollectId);
            });
            api.Map("ProductCollect/CheckProductCollect", true, r =>
                Ok(r.User.Collects.FirstOrDefault(c => c.ProductId == r.Get<ProductCollectQuery>().ProductId)));

            // ---- addresses ----
            api.Map("Address/GetUserAddress", true, r =>
            {
                var q = r.Get<AddressUserQuery>();
                var src = r.User.Addresses.Where(a => (q.AddressId == 0 || a.AddressId == q.AddressId) && (q.IsDefault == null || a.IsDefault == q.IsDefault)
                    && (string.IsNullOrEmpty(q.SearchKey) || Has(a.UserName, q.SearchKey) || Has(a.DetailedAddress, q.SearchKey)))
                    .OrderByDescending(a => a.IsDefault).ThenByDescending(a => a.CreateDate).Select(s.AddressView);
                return Ok(Store.Page(src, q, out var n), n);
            });
            api.Map("Address/Save", true, r =>
            {
                var q = r.Get<AddressPost>();
                if (string.IsNullOrWhiteSpace(q.UserName)) return Fail("联系人不能为空", 0);
                if (!Store.IsMobile(q.Phone)) return Fail("手机号为空或格式不正确", 0);
                if (!s.Cities.Any(c => c.ThirdCityId == q.ThirdCityId)) return Fail("请选择城市", 0);
                if (string.IsNullOrWhiteSpace(q.DetailedAddress)) return Fail("请填写详细地址", 0);
                var list = r.User.Addresses;
                var a = q.AddressId == 0 ? new AddressInfo { AddressId = s.NextId(), CreateAccountId = r.User.AccountId, Status = StatusEnum.Enable } : list.FirstOrDefault(x => x.AddressId == q.AddressId);
                if (a == null) return Fail("地址不存在", 0);
                if (q.AddressId == 0) list.Add(a);
                (a.UserName, a.Phone, a.ThirdCityId, a.DetailedAddress) = (q.UserName.Trim(), q.Phone, q.ThirdCityId, q.DetailedAddress.Trim());
                if (q.IsDefault) list.ForEach(x => x.IsDefault = false);
                a.IsDefault = q.IsDefault || list.Count == 1;
                return Ok(a.AddressId);
            });
            api.Map("Address/Delete", true, r =>
                r.User.Addresses.RemoveAll(a => a.AddressId == r.QInt("id")) > 0 ? Ok(r.QInt("id")) : Fail("地址不存在", 0));

            // ---- cart ----
            Func<Acc, CartModel> cart = a =>
            {
                foreach (var g in a.Cart)
                {
                    var p = s.Product(g.ProductId);
                    (g.Name, g.Img, g.Price, g.Code, g.ProductType) = (p.Title, p.Img, p.Price, p.Code, p.Type);
                }
                return new CartModel { IsCart = true, OrderType = OrderType.Product, GoodsList = a.Cart.ToList(), TotalPrice = a.Cart.Sum(g => g.Price * g.Qty) };
            };
            Func<CartGoodsModel, int, List<CartProductParamModel>, bool> same = (g, pid, ps) => g.ProductId == pid && Store.ParamText(g.CartProductParam) == Store.ParamText(ps);
            api.Map("Cart/Get", true, r => Ok(cart(r.User)));
            api.Map("Cart/Save", true, r =>
            {
                var q = r.Get<CartPost>();
                var lines = q.Cart != null ? q.Cart.GoodsList ?? new List<CartGoodsModel>()
                    : new List<CartGoodsModel> { new CartGoodsModel { ProductId = q.ProductId, Qty = q.Qty <= 0 ? 1 : q.Qty, CartProductParam = q.CartProductParamModel ?? new List<CartProductParamModel>() } };
                foreach (var l in lines)
                {
                    var p = s.Product(l.ProductId);
                    if (p == null || p.Status != StatusEnum.Enable) return Fail("产品不存在或已下架", cart(r.User));
                    if (p.Type == ProductType.ChipProduct) return Fail("认购产品不能加入购物车", cart(r.User));
                    var err = s.CheckParams(p, l.CartProductParam);
                    if (err != null) return Fail(err, cart(r.User));
                    if (l.Qty <= 0) return Fail("购买数量至少为1", cart(r.User));
                    var line = r.User.Cart.FirstOrDefault(g => same(g, l.ProductId, l.CartProductParam));
                    var qty = q.Cart != null ? l.Qty : l.Qty + (line?.Qty ?? 0);
                    if (qty > p.Qty) return Fail($"{p.Title}库存不足", cart(r.User));
                    if (line == null)
                        r.User.Cart.Add(line = new CartGoodsModel { ProductId = p.ProductId, CartProductParam = (l.CartProductParam ?? new List<CartProductParamModel>()).Select(x => p.ParamItems.First(i => i.ProductParamItemId == x.ParamItemId || (i.Name == x.Name && i.Value == x.Value))).Select(i => new CartProductParamModel { ParamItemId = i.ProductParamItemId, Name = i.Name, Value = i.Value }).ToList() });
                    line.Qty = qty;
                }
                return Ok(cart(r.User));
            });
            api.Map("Cart/Delete", true, r =>
            {
                r.User.Cart.RemoveAll(g => g.ProductId == r.QInt("id"));
                return Ok(cart(r.User));
            });

            // ---- booking & orders ----
            Func<Acc, int, SeedChip, string> chipQualified = (a, chipId, chip) =>
                chip == null || chip.StartDate > DateTime.Now || chip.EndDate < DateTime.Now ? "该认购活动不在进行中"
                : s.OrdersOf(a).Any(o => o.Order.Type == OrderType.Chip && o.Order.ChipDetailId == chipId && o.Order.TradeStatus != OrderTradeStatus.Cancel) ? "抱歉，今天认购资格已用完！"
                : null;
            api.Map("Booking/CheckChipQualification", true, r =>
            {
                var item = r.Get<OrderPost>().ProductList?.FirstOrDefault();
                if (item == null) return Fail("请选择认购产品", "");
                var err = chipQualified(r.User, item.ChipDetailId, s.Seed.Chips.FirstOrDefault(c => c.ChipDetailId == item.ChipDetailId && c.ProductId == item.ProductId));
                return err == null ? Ok("") : Fail(err, "");
            });
            api.Map("Booking/CheckChipCount", true, r =>
            {
                var o = s.FindOrder(r.User, r.Q("orderCode"));
                var chip = o == null ? null : s.Seed.Chips.FirstOrDefault(c => c.ChipDetailId == o.Order.ChipDetailId);
                return chip == null ? Fail("认购订单不存在", "") : chip.ChipSuccessCount < chip.ChipCount ? Ok((chip.ChipCount - chip.ChipSuccessCount).ToString()) : Fail("认购名额已满", "0");
            });
            api.Map("Booking/CreateOrder", true, r =>
            {
                var q = r.Get<OrderPost>();
                var a = r.User;
                var addr = a.Addresses.FirstOrDefault(x => x.AddressId == q.AddressId);
                if (addr == null) return Fail("请选择收货地址！", "");
                if (q.ProductList == null || q.ProductList.Count == 0) return Fail("请选择产品！", "");
                SeedChip chip = null;
                if (q.Type == OrderType.Chip)
                {
                    var first = q.ProductList[0];
                    chip = s.Seed.Chips.FirstOrDefault(c => c.ChipDetailId == first.ChipDetailId && c.ProductId == first.ProductId);
                    var err = q.ProductList.Count != 1 || first.Qty != 1 ? "认购订单只能包含一件认购产品" : chipQualified(a, first.ChipDetailId, chip);
                    if (err != null) return Fail(err, "");
                }
                var o = new OrderModel { ItemList = new List<OrderItemInfo>() };
                var x = o.Order = new OrderInfo
                {
                    OrderId = s.NextId(), OrderCode = DateTime.Now.ToString("yyyyMMddHHmmss") + s.Code(4), SysCode = "S" + s.Code(10), Type = q.Type, OrderFrom = q.OrderFrom ?? "App",
                    Remark = q.Remark, AddressId = addr.AddressId, ChipDetailId = chip?.ChipDetailId ?? 0, Status = OrderStatus.Enable, TradeStatus = OrderTradeStatus.PrePay,
                    PayStatus = PayStatus.None, CreateAccountId = a.AccountId, CreateDate = DateTime.Now
                };
                foreach (var l in q.ProductList)
                {
                    var p = s.Product(l.ProductId);
                    if (p == null || p.Status != StatusEnum.Enable) return Fail("产品不存在或已下架", "");
                    if ((p.Type == ProductType.ChipProduct) != (q.Type == OrderType.Chip)) return Fail($"{p.Title}不能按此方式下单", "");
                    var ps = (l.OrderProductParam ?? new List<OrderProductParamModel>()).Select(v => new CartProductParamModel { ParamItemId = v.ParamItemId, Name = v.Name, Value = v.Value }).ToList();
                    var err = s.CheckParams(p, ps);
                    if (err != null) return Fail(err, "");
                    if (l.Qty <= 0) return Fail("购买数量至少为1", "");
                    if (l.Qty > p.Qty) return Fail($"{p.Title}库存不足", "");
                    o.ItemList.Add(new OrderItemInfo
                    {
                        OrderItemId = s.NextId(), OrderId = x.OrderId, OrderCode = x.OrderCode, ProductId = p.ProductId, Qty = l.Qty, ProductName = p.Title, Icon = p.Img, Type = q.Type,
                        Price = p.Price, Status = OrderItemStatus.PrePay, ProductParam = Store.ParamText(ps), CreateAccountId = a.AccountId, CreateDate = DateTime.Now
                    });
                }
                x.TotalFee = o.ItemList.Sum(i => i.Price * i.Qty);
                x.Subject = o.ItemList[0].ProductName + (o.ItemList.Count > 1 ? $" 等{o.ItemList.Count}件" : "");
                x.Body = string.Join(",", o.ItemList.Select(i => i.ProductName + "x" + i.Qty));
                x.Icon = o.ItemList[0].Icon;
                o.ItemCount = o.ItemList.Sum(i => i.Qty);
                o.ChipDetail = chip == null ? null : Store.Map<ChipDetailInfo>(chip);
                var av = s.AddressView(addr);
                o.OrderAddress = new OrderAddressView
                {
                    OrderAddressId = s.NextId(), OrderId = x.OrderId, AddressId = addr.AddressId, UserName = av.UserName, Phone = av.Phone, ThirdCityId = av.ThirdCityId,
                    DetailedAddress = av.DetailedAddress, Province = av.Province, City = av.City, Area = av.Area
                };
                s.Orders.Add(o);
                if (q.IsCart)
                    foreach (var l in q.ProductList)
                        a.Cart.RemoveAll(g => same(g, l.ProductId, (l.OrderProductParam ?? new List<OrderProductParamModel>()).Select(v => new CartProductParamModel { Name = v.Name, Value = v.Value }).ToList()));
                return Ok(x.OrderCode);
            });
            api.Map("Order/Order", true, r =>
            {
                var q = r.Get<OrderQuery>();
                var t = (int)q.TradeStatus;
                var src = s.OrdersOf(r.User).Where(o => t <= 0 || (t == 30 ? o.Order.TradeStatus == OrderTradeStatus.PreSend || o.Order.TradeStatus == OrderTradeStatus.Send
                        : t == 60 ? o.Order.TradeStatus >= OrderTradeStatus.Receipt && o.Order.TradeStatus <= OrderTradeStatus.Finish : (int)o.Order.TradeStatus == t))
                    .Where(o => string.IsNullOrEmpty(q.SearchKey) || Has(o.Order.OrderCode, q.SearchKey) || o.ItemList.Any(i => Has(i.ProductName, q.SearchKey)))
                    .Where(o => string.IsNullOrEmpty(q.OrderCode) || o.Order.OrderCode == q.OrderCode)
                    .OrderByDescending(o => o.Order.CreateDate).ThenByDescending(o => o.Order.OrderId);
                return Ok(Store.Page(src, q, out var n), n);
            });
            api.Map("Order/Delete", true, r =>
            {
                var o = s.FindOrder(r.User, null, r.QInt("id"));
                if (o == null) return Fail("订单不存在", 0);
                if (o.Order.TradeStatus != OrderTradeStatus.PrePay) return Fail("只有待付款的订单可以取消", 0);
                o.Order.TradeStatus = OrderTradeStatus.Cancel;
                o.ItemList.ForEach(i => i.Status = OrderItemStatus.Cancel);
                return Ok(o.Order.OrderId);
            });
            api.Map("Order/ConfirmReceipt", true, r =>
            {
                var o = s.FindOrder(r.User, null, r.QInt("id"));
                if (o == null) return Fail("订单不存在", 0);
                if (o.Order.TradeStatus != OrderTradeStatus.Send) return Fail(o.Order.TradeStatus == OrderTradeStatus.PreSend ? "订单尚未发货" : "该订单不能签收", 0);
                o.Order.TradeStatus = OrderTradeStatus.Receipt;
                o.ItemList.ForEach(i => i.Status = OrderItemStatus.Receipt);
                return Ok(o.Order.OrderId);
            });
            api.Map("Order/GetDetail", true, r =>
            {
                var o = s.FindOrder(r.User, null, r.QInt("id"));
                return o == null ? Fail("订单不存在") : Ok(o);
            });
            api.Map("Order/GetOrderInfo", true, r =>
            {
                var o = s.FindOrder(r.User, r.Get<OrderQuery>().OrderCode);
                return o == null ? Fail("订单不存在") : Ok(o.Order);
            });
            api.Map("Order/OrderChip", true, r =>
            {
                var q = r.Get<OrderChipQuery>();
                var src = s.OrdersOf(r.User).Where(o => o.Order.Type == OrderType.Chip
                        && (q.IsChipSuccess == null || (q.IsChipSuccess == true ? o.Order.IsChipSuccess : o.Order.OrderChipStatus == OrderChipStatus.FullRefund))
                        && (string.IsNullOrEmpty(q.SearchKey) || Has(o.Order.OrderCode, q.SearchKey) || o.ItemList.Any(i => Has(i.ProductName, q.SearchKey))))
                    .OrderByDescending(o => o.Order.CreateDate)
                    .Select(o => new OrderChipModel
                    {
                        Order = o.Order, ItemCount = o.ItemCount, OrderAddress = o.OrderAddress,
                        ItemList = o.ItemList.Select(i => new OrderChipItem { OrderDetail = i, ChipDetail = o.ChipDetail ?? new ChipDetailInfo() }).ToList()
                    });
                return Ok(Store.Page(src, q, out var n), n);
            });

            // ---- payment ----
            api.Map("Pay/CommisionPay", true, r =>
            {
                var a = r.User;
                var o = s.FindOrder(a, r.Q("code"));
                if (o == null) return Fail("订单不存在", 0);
                if (o.Order.TradeStatus != OrderTradeStatus.PrePay) return Fail("订单已支付或已取消", 0);
                if (!s.UsePayVerification(a)) return Fail("请先验证支付密码", 0);
                if (a.Commision < o.Order.TotalFee) return Fail($"余额不足，当前余额{a.Commision:0.00}元", 0);
                s.Credit(a, -o.Order.TotalFee, o.Order.Type == OrderType.Chip ? AmountType.ChipCommission : AmountType.ShopCommission, $"余额支付订单{o.Order.OrderCode}", o.Order.OrderId, 0, o.Order.Type);
                s.Paid(a, o, PayType.BalancePay);
                return Ok(o.Order.OrderId);
            });
            api.Map("Pay/ScrollPayPay", true, r =>
            {
                var a = r.User;
                var o = s.FindOrder(a, r.Q("code"));
                if (o == null) return Fail("订单不存在", 0);
                if (o.Order.Type != OrderType.Chip) return Fail("卷轴只能用于认购订单", 0);
                if (o.Order.TradeStatus != OrderTradeStatus.PrePay) return Fail("订单已支付或已取消", 0);
                if (!s.UsePayVerification(a)) return Fail("请先验证支付密码", 0);
                if (a.Scroll < 1) return Fail("卷轴不足", 0);
                a.Scroll--;
                s.Paid(a, o, PayType.ScrollPay);
                return Ok(o.Order.OrderId);
            });

            // ---- pay service (PayServiceUrl = http://localhost:PORT/PayService): builds the SDK requests; the device's SDKs answer unpaid ----
            api.Map("WxPay/PayOrder", true, r =>
            {
                var o = s.FindOrder(r.User, r.Q("id"));
                if (o == null || o.Order.TradeStatus != OrderTradeStatus.PrePay) return Fail("订单不存在或已支付");
                // The prepayid is built here from the time and a GUID instead of coming from
                // WeChat Pay's unified-order call, which is the only source of a prepay_id WeChat
                // accepts.
                var req = new SortedDictionary<string, string>(StringComparer.Ordinal)
                {
                    ["appid"] = s.Cfg.WxAppId, ["partnerid"] = s.Cfg.WxMchId, ["prepayid"] = "wx" + DateTime.Now.ToString("ddHHmmss") + Guid.NewGuid().ToString("N").Substring(0, 20),
                    ["package"] = "Sign=WXPay", ["noncestr"] = Guid.NewGuid().ToString("N"), ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString()
                };
                var sign = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(string.Join("&", req.Select(kv => kv.Key + "=" + kv.Value)) + "&key=" + s.Cfg.WxKey)));
                o.Order.PrepayId = req["prepayid"];
                return Ok(new WxPayReq { PartnerId = req["partnerid"], PrepayId = req["prepayid"], Package = req["package"], NonceStr = req["noncestr"], TimeStamp = req["timestamp"], Sign = sign });
            }, "/PayService/");
            api.Map("AjaxAliPay/Pay", true, r =>
            {
                var o = s.FindOrder(r.User, r.Q("id"));
                if (o == null || o.Order.TradeStatus != OrderTradeStatus.PrePay) return Fail("订单不存在或已支付", "");
                var biz = JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    ["out_trade_no"] = o.Order.OrderCode, ["total_amount"] = o.Order.TotalFee.ToString("0.00"), ["subject"] = o.Order.Subject,
                    ["body"] = o.Order.Body, ["product_code"] = "QUICK_MSECURITY_PAY", ["timeout_express"] = "30m"
                });
                var ps = new SortedDictionary<string, string>(StringComparer.Ordinal)
                {
                    ["app_id"] = s.Cfg.AlipayAppId, ["biz_content"] = biz, ["charset"] = "utf-8", ["format"] = "JSON", ["method"] = "alipay.trade.app.pay",
                    ["notify_url"] = s.BaseUrl + "/PayService/AjaxAliPay/Notify", ["sign_type"] = "RSA2", ["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["version"] = "1.0"
                };
                var content = string.Join("&", ps.Select(kv => kv.Key + "=" + kv.Value));
                var sign = Convert.ToBase64String(s.AlipayKey.SignData(Encoding.UTF8.GetBytes(content), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
                return Ok(string.Join("&", ps.Select(kv => kv.Key + "=" + Uri.EscapeDataString(kv.Value))) + "&sign=" + Uri.EscapeDataString(sign));
            }, "/PayService/");
        }
    }

    /// <summary>The WeChat APP-pay request fields the app's WxPayReq (002) reads; kept here because 002 is the app, not the shared contract.</summary>
    public class WxPayReq
    {
        public string PartnerId { get; set; }
        public string PrepayId { get; set; }
        public string Package { get; set; }
        public string NonceStr { get; set; }
        public string TimeStamp { get; set; }
        public string Sign { get; set; }
    }
}

/*
 * Drives the cart, order, payment, subscription and review flows on the scripted device, then
 * checks both the captured screens and the server's records read back as the same user.
 * Server-side helpers prepare state without the device: AddAddress, NewOrder and NewChipOrder
 * create addresses and orders, Order reads an order by code, and Pay settles one with the pay
 * password. Tests that pay take a user from Payer, a lazily built static pool of users with a pay
 * password and a default address. Other tests use a fresh user each. Screens are indexed in the
 * order of the script's screen commands, and the raw output is also searched for alert, confirm
 * and payment log lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using WelviDor.Data.Model;
using Xunit;

namespace WelviDor.Tests
{
    // Cart, order and payment, run from the device; state is set up through the server as the user.
    [Collection("Shop")]
    public class OrderJobsTests
    {
        /// <summary>
        /// Guards the one-time creation of the payer pool, so only one caller builds it even if two
        /// tests ask at once.
        /// </summary>
        static readonly object gate = new object();
        /// <summary>
        /// Static because xUnit makes a new instance for every test; the pool lives for the whole
        /// run, and each dequeued phone goes to one test only.
        /// </summary>
        static Queue<string> payers;
        readonly Shop shop;

        public OrderJobsTests(Shop shop)
        {
            this.shop = shop;
        }

        /// <summary>
        /// Saves an address as the user and returns the new address id from Data. The default
        /// holder 张三 and phone 13800001111 are what the order detail later shows, masked as
        /// 138****1111.
        /// </summary>
        int AddAddress(string phone, string name = "张三", bool isDefault = true) =>
            (int)shop.As(phone, "Address/Save", new { UserName = name, Phone = "13800001111", ThirdCityId = 1, DetailedAddress = name + "的家", IsDefault = isDefault })["Data"];

        /// <summary>
        /// Product 1 with its 规格 option set to 5斤; one costs 39.90, as the cart totals below work
        /// out.
        /// </summary>
        static object Orange(int qty = 1) => new { ProductId = 1, Qty = qty, OrderProductParam = new[] { new { Name = "规格", Value = "5斤" } } };

        /// <summary>
        /// Product 2 needs no option; one costs 45.00, the total shown when it is the only checked
        /// cart line.
        /// </summary>
        static object Apple(int qty = 1) => new { ProductId = 2, Qty = qty };

        /// <summary>
        /// Places a product order at a freshly added default address and returns the order code
        /// from Data; every call adds another address for the user.
        /// </summary>
        string NewOrder(string phone, params object[] products) =>
            (string)shop.As(phone, "Booking/CreateOrder", new { Type = OrderType.Product, AddressId = AddAddress(phone), ProductList = products })["Data"];

        /// <summary>
        /// Places a subscription order for one unit of product 8, subscription detail 1, and
        /// returns its code; the tests pay it with ScrollPayPay.
        /// </summary>
        string NewChipOrder(string phone) =>
            (string)shop.As(phone, "Booking/CreateOrder", new { Type = OrderType.Chip, AddressId = AddAddress(phone), ProductList = new[] { new { ProductId = 8, ChipDetailId = 1, Qty = 1 } } })["Data"];

        /// <summary>
        /// Returns the order's Data, from which tests read OrderId, SysCode and TradeStatus.
        /// </summary>
        JToken Order(string phone, string code) => shop.As(phone, "Order/GetOrderInfo", new { OrderCode = code })["Data"];

        /// <summary>
        /// Needs a Payer user: the pay password check must answer Code "0" before the payment
        /// endpoint is called with the order code, through CommisionPay unless another method is
        /// named.
        /// </summary>
        void Pay(string phone, string code, string how = "CommisionPay")
        {
            Assert.Equal("0", (string)shop.As(phone, "Account/CheckPayPassword", new { PayPassword = "123456" })["Code"]);
            Assert.Equal("0", (string)shop.As(phone, $"Pay/{how}?code={code}")["Code"]);
        }

        // users with pay password 123456 and a default address
        string Payer()
        {
            lock (gate)
            {
                if (payers == null)
                {
                    // Six users, one for each test here that calls Payer; a seventh caller would
                    // find the queue empty, and Dequeue would throw InvalidOperationException.
                    var phones = Enumerable.Range(0, 6).Select(_ => shop.NewUser()).ToList();
                    phones.ForEach(p => AddAddress(p));
                    foreach (var p in phones)
                    {
                        // Setting a pay password needs an SMS code: one is requested for the
                        // phone, then read back with shop.Sms and sent with the new password.
                        Assert.Equal("0", (string)shop.Post("AccountDefault/VerificationCode", new { Mobile = p })["Code"]);
                        var set = shop.As(p, "Account/UpdatePayPassword", new { Mobile = p, VerificationCode = shop.Sms(p), Password = "123456", NewPassword = "123456" });
                        Assert.Equal("0", (string)set["Code"]);
                    }
                    // The queue is assigned only after every user is fully set up, so a failed
                    // assert above leaves payers null and the next call builds the pool again.
                    payers = new Queue<string>(phones);
                }
                return payers.Dequeue();
            }
        }

        [Fact]
        public void ProductOptions_MustBeChosen_AndTheChosenOneIsKept()
        {
            var phone = shop.NewUser();
            // Tapping 确定 before any option is chosen leaves the popup open; the second try picks
            // 10斤.
            var s = Shop.Screens(shop.Device(Shop.Login(phone) + "tap 首页\ntap 赣南脐橙 5斤装\ntap 加入购物车\ntap 确定\nscreen\ntap 10斤\ntap 确定\nscreen"));

            Assert.Contains("(popup) ParamPopupView", s[0]); // no option chosen: the popup stays
            Assert.Contains("\"5斤\"", s[0]);
            Assert.Contains("\"10斤\"", s[0]);
            Assert.Contains("ProductDetailPage", s[1]);
            // Single() fails unless the cart holds exactly one line, so the first 确定 must not have
            // added anything, and the line carries the option picked last.
            var line = shop.As(phone, "Cart/Get")["Data"]["GoodsList"].Single();
            Assert.Equal("10斤", (string)line["CartProductParam"].Single()["Value"]);
        }

        [Fact]
        public void AddToCart_TwoProducts_ShowInTheCart()
        {
            var phone = shop.NewUser();
            var output = shop.Device(Shop.Login(phone) + "tap 首页\ntap 赣南脐橙 5斤装\ntap 加入购物车\ntap 5斤\ntap 确定\nback\n"
                + "tap 烟台红富士苹果 12个\ntap 加入购物车\nback\ntap 购物车\npull\nscreen");
            var cart = Shop.Screens(output)[0];

            // Splitting on the alert text gives one piece more than the number of alerts: two
            // successful adds give three pieces.
            Assert.Equal(2, output.Split("[alert] 提示: 添加成功").Length - 1);
            Assert.Contains("\"赣南脐橙 5斤装\"", cart);
            Assert.Contains("\"规格:5斤\"", cart);
            Assert.Contains("\"烟台红富士苹果 12个\"", cart);
            // 84.90 is one orange at 39.90 plus one apple at 45.00.
            Assert.Contains("\"84.90\"", cart);
            Assert.Equal(2, shop.As(phone, "Cart/Get")["Data"]["GoodsList"].Count());
        }

        [Fact]
        public void ManageCart_CheckQuantitiesSelectAllAndDeleteAfterConfirming()
        {
            var phone = shop.NewUser();
            // Both lines are put in the cart through the server, so the device script starts from
            // a known cart.
            shop.As(phone, "Cart/Save", new { ProductId = 1, Qty = 1, CartProductParamModel = new[] { new { Name = "规格", Value = "5斤" } } });
            shop.As(phone, "Cart/Save", new { ProductId = 2, Qty = 1 });
            // The script unchecks row 1, then raises row 2 to 3 and lowers it back to 2. It then
            // selects all and deletes row 1 twice, cancelling the first prompt and confirming the
            // second.
            var output = shop.Device(Shop.Login(phone) + "tap 购物车\npull\nscreen\ntap CheckCommand 1\nscreen\ntap AddCommand 2\ntap AddCommand 2\ntap ReduceQtyCommand 2\nscreen\n"
                + "tap SelectAllCommand\nscreen\ntap DeleteCommand 1\ncancel\ntap DeleteCommand 1\nok\nscreen");
            var s = Shop.Screens(output);

            Assert.Contains("\"84.90\"", s[0]);
            Assert.Contains("\"45.00\"", s[1].Split("全选")[1]); // the orange unchecked: only the apple counts
            Assert.Contains("checkbox_unchecked.png tap=CheckCommand", s[1]);
            Assert.Contains("EmptyEntry \"2\"", s[2]);
            // Two apples at 45.00 give 90.00 while the orange stays unchecked.
            Assert.Contains("\"90.00\"", s[2].Split("全选")[1]);
            Assert.DoesNotContain("checkbox_unchecked", s[3]); // all selected
            // With both lines checked again: 39.90 + 90.00 = 129.90.
            Assert.Contains("\"129.90\"", s[3].Split("全选")[1]);
            Assert.Contains("[confirm] 正在删除产品: 赣南脐橙 5斤装", output);
            Assert.DoesNotContain("赣南脐橙", s[4]);
            Assert.Contains("\"烟台红富士苹果 12个\"", s[4]);
            // The server cart keeps only product 2.
            Assert.Equal(2, (int)shop.As(phone, "Cart/Get")["Data"]["GoodsList"].Single()["ProductId"]);
        }

        [Fact]
        public void CheckOut_TakesTheCheckedItems_NothingCheckedStaysInTheCart()
        {
            var phone = shop.NewUser();
            shop.As(phone, "Cart/Save", new { ProductId = 1, Qty = 1, CartProductParamModel = new[] { new { Name = "规格", Value = "5斤" } } });
            shop.As(phone, "Cart/Save", new { ProductId = 2, Qty = 1 });
            // Two SelectAll taps leave nothing checked, so 去结算 stays on the cart (s[0]); a third
            // checks both lines, and the order form opens (s[1]).
            var s = Shop.Screens(shop.Device(Shop.Login(phone) + "tap 购物车\npull\ntap SelectAllCommand\ntap SelectAllCommand\ntap 去结算\nscreen\ntap SelectAllCommand\ntap 去结算\nscreen"));

            Assert.Contains("CartPage", s[0]);
            Assert.Contains("OrderPage \"填写订单\"", s[1]);
            Assert.Contains("\"赣南脐橙 5斤装\"", s[1]);
            Assert.Contains("\"烟台红富士苹果 12个\"", s[1]);
            Assert.Contains("\"¥84.90\"", s[1]);
        }

        [Fact]
        public void BuyNow_GoesToTheOrderForm_WithTheChosenOption()
        {
            var phone = shop.NewUser();
            var s = Shop.Screens(shop.Device(Shop.Login(phone) + "tap 首页\ntap 赣南脐橙 5斤装\ntap 立即购买\nscreen\ntap 10斤\ntap 确定\nscreen\nback\nback\ntap 烟台红富士苹果 12个\ntap 立即购买\nscreen"));

            Assert.Contains("(popup) ParamPopupView", s[0]);
            Assert.Contains("OrderPage \"填写订单\"", s[1]);
            Assert.Contains("\"赣南脐橙 5斤装\"", s[1]);
            // X1 is the quantity shown on the order line.
            Assert.Contains("\"X1\"", s[1]);
            Assert.Contains("OrderPage \"填写订单\"", s[2]); // no options: straight to the form
            Assert.Contains("\"烟台红富士苹果 12个\"", s[2]);
        }

        [Fact]
        public void PlaceOrder_NeedsAnAddress_PickOneAndQuantities()
        {
            var phone = shop.NewUser();
            var first = AddAddress(phone, "张三");
            AddAddress(phone, "李四", false);
            // Re-saving the first address with IsDefault false leaves the user without a default
            // address, so the first 提交订单 asks for one.
            shop.As(phone, "Address/Save", new { AddressId = first, UserName = "张三", Phone = "13800001111", ThirdCityId = 1, DetailedAddress = "张三的家", IsDefault = false });
            shop.As(phone, "Cart/Save", new { ProductId = 1, Qty = 1, CartProductParamModel = new[] { new { Name = "规格", Value = "5斤" } } });
            shop.As(phone, "Cart/Save", new { ProductId = 2, Qty = 1 });
            // AddCommand 1 twice and ReduceQtyCommand 1 once bring the orange to 2, and AddCommand
            // 2 brings the apple to 2: 2 × 39.90 + 2 × 45.00 = 169.80.
            var output = shop.Device(Shop.Login(phone) + "tap 购物车\npull\ntap 去结算\ntap 提交订单\ntap 新增地址\nscreen\ntap 李四\nscreen\n"
                + "tap AddCommand 1\ntap AddCommand 1\ntap AddCommand 2\ntap ReduceQtyCommand 1\nscreen\ntap 提交订单\nscreen");
            var s = Shop.Screens(output);

            Assert.Contains("[alert] 请选择收货地址！", output);
            Assert.Contains("AddressPage \"我的地址\"", s[0]);
            Assert.Contains("\"李四\"", s[1]);
            Assert.Contains("\"¥169.80\"", s[2]); // orange x2, apple x2
            Assert.Contains("PayPage \"立即支付\"", s[3]);
            Assert.Contains("\"￥169.80\"", s[3]);
            // Exactly one unpaid order exists, carrying the picked address and all four units.
            var order = shop.As(phone, "Order/Order", new { TradeStatus = OrderTradeStatus.PrePay })["Data"].Single();
            Assert.Equal("李四", (string)order["OrderAddress"]["UserName"]);
            Assert.Equal(4, order["ItemList"].Sum(i => (int)i["Qty"]));
            // Placing the order empties the server cart.
            Assert.Empty(shop.As(phone, "Cart/Get")["Data"]["GoodsList"]);
        }

        [Fact]
        public void Pay_WeChatAndAlipayComeBackUnpaid_BalanceNeedsTheRightPayPassword()
        {
            var phone = Payer();
            var code = NewOrder(phone, Apple(2), Orange());
            var pay = "tap 我的\ntap 待付款\ntap 立即付款\n";
            // The first 确认并付款 uses the default method, which the wechat log line below shows, and
            // the next one uses 支付宝; both come back cancelled. After back, the order is paid by
            // 余额, first with a wrong password.
            var output = shop.Device(Shop.Login(phone) + pay + "tap 确认并付款\nscreen\ntap 支付宝\ntap 确认并付款\nscreen\nback\n"
                + "tap 立即付款\ntap 余额\ntap 确认并付款\ntype Password 000000\ntap 确定\nscreen\ntype Password 123456\ntap 确定\nscreen");
            var s = Shop.Screens(output);

            Assert.Contains("[wechat] pay prepayid=", output);
            Assert.Contains("用户取消 (errCode -2)", output);
            Assert.Contains("\"确认并付款\"", s[0]); // WeChat cancelled: still to be paid
            // The Alipay log carries the order code and 129.90, the total of two apples and one
            // orange.
            Assert.Contains("[alipay] order " + code + " amount 129.90: 用户中途取消 (6001)", output);
            Assert.Contains("\"付款失败\"", s[1]);
            // One wrong password leaves four attempts, and the password popup stays open for the
            // retry.
            Assert.Contains("[alert] 提示: 支付密码错误，还可尝试4次", output);
            Assert.Contains("(popup) PayPasswordPopupView", s[2]);
            Assert.Contains("\"付款成功\"", s[3]);
            Assert.Equal(20, (int)Order(phone, code)["TradeStatus"]);
            Assert.Equal(70.10m, (decimal)shop.As(phone, "Account/GetProfile")["Data"]["Commision"]);
        }

        [Fact]
        public void Pay_WithoutAPayPassword_LeadsToSettingOne()
        {
            var phone = shop.NewUser();
            var code = NewOrder(phone, Apple());
            // A fresh user has no pay password, so choosing 余额 and confirming opens the page to
            // set one.
            var s = Shop.Screens(shop.Device(Shop.Login(phone) + "tap 我的\ntap 待付款\ntap 立即付款\ntap 余额\ntap 确认并付款\nscreen"));

            Assert.Contains("UpdatePayPasswordPage \"设置支付密码\"", s[0]);
            // The order keeps status 10, because nothing was paid.
            Assert.Equal(10, (int)Order(phone, code)["TradeStatus"]);
        }

        [Fact]
        public void Subscribe_PaysWithTheScroll_ShowsTheResult_OnlyOncePerDay()
        {
            var phone = Payer();
            // Pays the subscription with one scroll and the pay password, waits for the result
            // popup and taps 再来一单. It then tries to subscribe again on the same day.
            var output = shop.Device(Shop.Login(phone) + "tap 首页\ntap 新品认购\ntap 立即认购\ntap 我要认购\nscreen\ntap 提交订单\ntap 卷轴*1\ntap 确认并付款\n"
                + "type Password 123456\ntap 确定\nwait 1\nscreen\ntap 再来一单\nscreen\ntap 首页\ntap 新品认购\ntap 立即认购\nwait 1\ntap 我要认购\nscreen");
            var s = Shop.Screens(output);

            Assert.Contains("OrderPage \"我要认购\"", s[0]);
            Assert.Contains("\"武夷山大红袍 认购装\"", s[0]);
            Assert.Contains("(popup) ChipResultPopupView", s[1]);
            Assert.Contains("\"认购成功！\"", s[1]);
            Assert.Contains("DetailBottomBarPage", s[2]);
            Assert.Contains("\"抱歉，今天认购资格已用完！\"", s[3]);
            var order = shop.As(phone, "Order/OrderChip", new { })["Data"].Single()["Order"];
            Assert.True((bool)order["IsChipSuccess"]);
            // The scroll balance ends at 0 after paying with 卷轴*1.
            Assert.Equal(0, (int)shop.As(phone, "Account/GetProfile")["Data"]["Scroll"]);
        }

        [Fact]
        public void OrdersByStatus_FromMyPageAndTheTabs()
        {
            var phone = shop.NewUser();
            var cancelled = NewOrder(phone, Apple());
            // Order/Delete with the order id cancels it; the test later finds it under 已取消.
            shop.As(phone, "Order/Delete?id=" + (int)Order(phone, cancelled)["OrderId"]);
            var pending = NewOrder(phone, Orange(), Apple());
            var s = Shop.Screens(shop.Device(Shop.Login(phone) + "tap 我的\ntap 已取消\nscreen\ntap 待付款\nscreen\ntap 全部\nscreen"));
            // Joins, in fixed order cancelled then pending, the SysCodes of the two orders that
            // appear on a screen. With neither present the result is empty, and Split(',') on that
            // still gives one piece.
            string Codes(string screen) => string.Join(",", new[] { cancelled, pending }.Select(c => Order(phone, c)["SysCode"]).Where(c => screen.Contains((string)c)));

            Assert.Equal((string)Order(phone, cancelled)["SysCode"], Codes(s[0]));
            // Searching from ItemClick=OrderClick onward skips the earlier part of the screen,
            // where the tapped tab's own 已取消 label could satisfy the check.
            Assert.Contains("\"已取消\"", s[0].Substring(s[0].IndexOf("ItemClick=OrderClick")));
            Assert.Equal((string)Order(phone, pending)["SysCode"], Codes(s[1]));
            Assert.Contains("\"立即付款\"", s[1]);
            // The 全部 tab must show both orders.
            Assert.Equal(2, Codes(s[2]).Split(',').Length);
        }

        [Fact]
        public void Cancel_FromTheListAndFromTheDetail()
        {
            var phone = shop.NewUser();
            var first = NewOrder(phone, Apple());
            var second = NewOrder(phone, Orange());
            // 取消订单 2 cancels the second row of the unpaid list; the remaining order is then opened
            // from row 1 and cancelled from its detail.
            var output = shop.Device(Shop.Login(phone) + "tap 我的\ntap 待付款\ntap 取消订单 2\nscreen\ntap wlayout 1\ntap 取消订单\nscreen");
            var s = Shop.Screens(output);

            Assert.Contains("[alert] 结果: 订单已取消", output);
            // The row cancelled from the list was the older order, first, so its code has gone
            // from the refreshed list.
            Assert.DoesNotContain((string)Order(phone, first)["SysCode"], s[0]);
            Assert.Contains("OrderInfoPage", s[1]);
            Assert.Contains("\"小主，您的订单已取消，欢迎您再次购买\"", s[1]);
            Assert.DoesNotContain("取消订单", s[1]);
            // Both orders end with status 100, whichever way they were cancelled.
            Assert.Equal(100, (int)Order(phone, first)["TradeStatus"]);
            Assert.Equal(100, (int)Order(phone, second)["TradeStatus"]);
        }

        [Fact]
        public void ConfirmReceipt_OnceShipped()
        {
            var phone = Payer();
            var code = NewOrder(phone, Apple());
            Pay(phone, code);
            // wait 20 and a pull give the order time to ship before 确认收货 is looked for; the review
            // test below sleeps 21 seconds for the same step.
            var output = shop.Device(Shop.Login(phone) + "tap 我的\ntap 待收货\nscreen\nwait 20\npull\ntap 确认收货\nscreen\ntap 已完成\nscreen");
            var s = Shop.Screens(output);

            Assert.Contains("\"待发货\"", s[0]);
            Assert.DoesNotContain("确认收货", s[0]); // not shipped yet: nothing to confirm
            Assert.Contains("[alert] 结果: 订单已签收", output);
            Assert.Contains("\"已签收\"", s[2]);
            // 40 is the status read after receipt is confirmed.
            Assert.Equal(40, (int)Order(phone, code)["TradeStatus"]);
        }

        [Fact]
        public void PayAPendingOrder_FromItsDetail_BackToTheOrder()
        {
            var phone = Payer();
            var code = NewOrder(phone, Orange(2));
            // Pays from the order detail's 去付款, then 返回订单 leads back to that detail.
            var s = Shop.Screens(shop.Device(Shop.Login(phone) + "tap 我的\ntap 待付款\ntap wlayout 1\ntap 去付款\nscreen\ntap 余额\ntap 确认并付款\ntype Password 123456\ntap 确定\nscreen\ntap 返回订单\nscreen"));

            // Two oranges at 39.90 make 79.80.
            Assert.Contains("\"￥79.80\"", s[0]);
            Assert.Contains("\"付款成功\"", s[1]);
            Assert.Contains("OrderInfoPage", s[2]);
            Assert.Contains("\"余额支付\"", s[2]);
            Assert.Equal(20, (int)Order(phone, code)["TradeStatus"]);
        }

        [Fact]
        public void OrderDetail_ShowsItemsAddressAndTotals()
        {
            var phone = shop.NewUser();
            var code = NewOrder(phone, Apple(2), Orange());
            var s = Shop.Screens(shop.Device(Shop.Login(phone) + "tap 我的\ntap 待付款\ntap wlayout 1\nscreen"));

            Assert.Contains("OrderInfoPage \"订单详情\"", s[0]);
            Assert.Contains("\"小主，您的订单已提交，请您尽快完成支付\"", s[0]);
            Assert.Contains("\"张三\"", s[0]);
            Assert.Contains("\"138****1111\"", s[0]);
            Assert.Contains("\"烟台红富士苹果 12个\"", s[0]);
            Assert.Contains("\"规格:5斤\"", s[0]);
            // Two apples at 45.00 and one orange at 39.90 make 129.90.
            Assert.Contains("\"¥129.90\"", s[0]);
            Assert.Contains("\"" + Order(phone, code)["SysCode"] + "\"", s[0]);
            Assert.Contains("\"去付款\"", s[0]);
        }

        [Fact]
        public void SubscriptionOrders_ByResult()
        {
            var phone = Payer();
            // A subscription order paid by scroll; the device then opens the subscription list
            // from the 待收货 tab.
            var code = NewChipOrder(phone);
            Pay(phone, code, "ScrollPayPay");
            var s = Shop.Screens(shop.Device(Shop.Login(phone) + "tap 我的\ntap 待收货\ntap OrderChipListCommand\nscreen\ntap 认购失败\nscreen\ntap 认购成功\ntap wlayout 1\nscreen"));

            Assert.Contains("OrderChipListPage", s[0]);
            Assert.Contains("order_label_successful", s[0]);
            Assert.Contains("\"武夷山大红袍 认购装\"", s[0]);
            // The 认购失败 tab leaves out the successful subscription.
            Assert.DoesNotContain("武夷山大红袍", s[1]);
            Assert.Contains("OrderInfoPage", s[2]);
            Assert.Contains("\"认购成功\"", s[2]);
            Assert.Contains("\"认购卷轴支付\"", s[2]);
        }

        [Fact]
        public void Review_TextAndPhoto_ThenViewIt()
        {
            var phone = Payer();
            var code = NewChipOrder(phone);
            Pay(phone, code, "ScrollPayPay");
            // A new temporary home directory for the device, passed to shop.Device below, whose
            // gallery folder holds the image file the upload step picks.
            var home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "welvidor-phone-" + Guid.NewGuid().ToString("N"))).FullName;
            Directory.CreateDirectory(Path.Combine(home, "gallery"));
            File.WriteAllBytes(Path.Combine(home, "gallery", "tea.png"), Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"));
            Thread.Sleep(21000); // the warehouse ships it
            // Receipt is confirmed through the server, so the order reaches the completed tab,
            // where it can be reviewed.
            shop.As(phone, "Order/ConfirmReceipt?id=" + (int)Order(phone, code)["OrderId"]);
            // The first review text, 好, is a single character and is rejected; the second passes,
            // and the review is then opened with 查看评价.
            var output = shop.Device(Shop.Login(phone) + "tap 我的\ntap 已完成\ntap wlayout 1\ntap 去评价\ntype EmptyEntry 好\ntap 评价\ntap UploadImgCommand\nscreen\n"
                + "type EmptyEntry 茶香浓郁，回甘持久\ntap 评价\ntap wlayout 1\ntap 查看评价\nscreen", home);
            var s = Shop.Screens(output);

            Assert.Contains("[alert] 评价内容必须大于5个字符", output);
            Assert.Contains("StreamImageSource", s[0]);
            Assert.Contains("[alert] 评价成功！", output);
            Assert.Contains("OrderCommentPage \"我的评论\"", s[1]);
            Assert.Contains("\"茶香浓郁，回甘持久\"", s[1]);
            // The uploaded photo is shown from the server's comment files path.
            Assert.Contains("/Files/comment/", s[1]);
            // 60 is the status read after a review.
            Assert.Equal(60, (int)Order(phone, code)["TradeStatus"]);
        }

        [Fact]
        public void OrderAgain_BackToTheHomeTab()
        {
            var phone = shop.NewUser();
            var code = NewOrder(phone, Apple());
            shop.As(phone, "Order/Delete?id=" + (int)Order(phone, code)["OrderId"]);
            // 再来一单 on a cancelled order switches to the home tab.
            var s = Shop.Screens(shop.Device(Shop.Login(phone) + "tap 我的\ntap 已取消\ntap 再来一单\nscreen"));

            Assert.Contains("tabs: [首页] | 优选 | 购物车 | 分类 | 我的", s[0]);
            Assert.Contains("HomePage #homePage", s[0]);
            Assert.DoesNotContain("←", s[0]); // nothing pushed on top
        }
    }
}

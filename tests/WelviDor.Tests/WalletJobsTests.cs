/*
 * Drives a shop server and scripted device sessions through the wallet, team, invite, red packet
 * and message screens. Device runs a script of tap, type, screen, back and wait commands and
 * returns text output. Screen picks out one "screen" dump from that output, and the assertions
 * match its rendered tree, its "[alert]" lines and its "[umeng]" share lines. Most tests use the
 * shared shop and new users; the withdrawal and commission tests use WalletShop, whose server
 * clock sits inside the withdrawal hours and whose users are shared by every test in the class.
 * New users start with a 200.00 registration packet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using WelviDor.Data.Model;
using Xunit;

namespace WelviDor.Tests
{
    // A shop server of its own whose clock (TZ) reads 18:xx, inside the withdrawal window 17:00-20:00, with the users whose
    // pay passwords the tests set.
    public sealed class WalletShop : IDisposable
    {
        /// <summary>
        /// The dictionary from At(18) sets this server's TZ, so its clock reads 18:xx when the
        /// tests run.
        /// </summary>
        public readonly Shop Shop = new Shop(WalletJobsTests.At(18));
        /// <summary>
        /// Buyer and ChipBuyer are registered under Inviter, so their purchases pay commission to
        /// Inviter.
        /// </summary>
        public readonly string Saver, Refused, Inviter, Buyer, ChipBuyer;
        /// <summary>
        /// xUnit builds a class fixture once for the whole class, so these users and their balances
        /// carry over between tests.
        /// </summary>
        public WalletShop()
        {
            Saver = Shop.NewUser("提现用户");
            Refused = Shop.NewUser("提现用户");
            Inviter = Shop.NewUser("邀请人");
            Buyer = Shop.NewUser("买家", WalletJobsTests.Id(Shop, Inviter));
            ChipBuyer = Shop.NewUser("认购买家", WalletJobsTests.Id(Shop, Inviter));
        }

        /// <summary>Sets the pay password 123456 with a new SMS code.</summary>
        public void PayPassword(string phone)
        {
            // The code must be requested first; Shop.Sms then reads the code that was just sent.
            Assert.Equal("0", (string)Shop.Post("AccountDefault/VerificationCode", new { Mobile = phone })["Code"]);
            // Password and NewPassword get the same value, 123456, which Buy and the withdrawal
            // scripts then type.
            var set = Shop.As(phone, "Account/UpdatePayPassword", new { Mobile = phone, Password = "123456", NewPassword = "123456", VerificationCode = Shop.Sms(phone) });
            Assert.Equal("0", (string)set["Code"]);
        }

        public void Dispose() => Shop.Dispose();
    }

    // Wallet, team, invite and red packets, messages, run from the device.
    [Collection("Shop")]
    public class WalletJobsTests : IClassFixture<WalletShop>
    {
        readonly Shop shop;
        /// <summary>
        /// wallet is the fixture with its own server. shop is the server shared through the "Shop"
        /// collection.
        /// </summary>
        readonly WalletShop wallet;

        public WalletJobsTests(Shop shop, WalletShop wallet)
        {
            this.shop = shop;
            this.wallet = wallet;
        }

        /// <summary>The process time zone (TZ) in which the clock now reads this hour.</summary>
        public static Dictionary<string, string> At(int hour)
        {
            // The double modulo keeps the result in 0..23, because C# % can return a negative
            // value. For example, hour 10 at 22 UTC gives -12 % 24 = -12, then +24 = 12.
            var offset = ((hour - DateTime.UtcNow.Hour) % 24 + 24) % 24;
            // Offsets of 15..23 become -9..-1, so the result stays within -9..14. For example, 20
            // becomes -4.
            offset = offset > 14 ? offset - 24 : offset;
            // Etc zone names use the opposite sign, so an offset of +12 becomes "Etc/GMT-12"
            // (UTC+12) and -4 becomes "Etc/GMT+4". Only the hour is shifted; minutes still follow
            // UTC.
            return new Dictionary<string, string> { ["TZ"] = offset == 0 ? "Etc/GMT" : $"Etc/GMT{(offset > 0 ? "-" : "+")}{Math.Abs(offset)}" };
        }

        /// <summary>
        /// Logs in with the phone as the name and reads AccountId from the response's Data.
        /// </summary>
        public static int Id(Shop shop, string phone) => (int)shop.Post("Account/Login", new { Name = phone, Password = "secret1" })["Data"]["AccountId"];

        /// <summary>
        /// Keeps the first three and last four characters of an 11-character phone, so
        /// "12345678901" becomes "123****8901". It assumes at least 7 characters.
        /// </summary>
        static string Masked(string phone) => phone.Substring(0, 3) + "****" + phone.Substring(7);

        // the text the screen showed after the n-th (from the end: n < 0) "screen" command
        static string Screen(string output, int n)
        {
            var parts = Shop.Screens(output);
            // A negative n counts from the end, so -1 picks the last screen.
            return parts[n < 0 ? parts.Length + n : n];
        }

        /// <summary>
        /// The account's Commision field is read as the wallet balance.
        /// </summary>
        static decimal Balance(Shop shop, string phone) => (decimal)shop.As(phone, "Account/GetAccountInfo")["Data"]["Commision"];

        // pays an order with the wallet balance: two bags of apples (90.00), or today's subscription (99.00)
        void Buy(string phone, bool chip)
        {
            // This always uses the wallet server, so only WalletShop users can buy with it.
            var s = wallet.Shop;
            // Each call saves a new address and orders to the id it returns.
            var address = (int)s.As(phone, "Address/Save", new { UserName = "收货人", Phone = phone, ThirdCityId = 1, DetailedAddress = "天河路1号" })["Data"];
            // The subscription order names product 8 with ChipDetailId 1 and order Type 1; a plain
            // order is product 2 with quantity 2.
            var item = chip ? (object)new { ProductId = 8, Qty = 1, ChipDetailId = 1 } : new { ProductId = 2, Qty = 2 };
            var code = (string)s.As(phone, "Booking/CreateOrder", new { AddressId = address, Type = chip ? 1 : 0, ProductList = new[] { item } })["Data"];
            // The pay password is checked before paying from the balance; PayPassword must have
            // been called for this phone first.
            Assert.Equal("0", (string)s.As(phone, "Account/CheckPayPassword", new { PayPassword = "123456" })["Code"]);
            Assert.Equal("0", (string)s.As(phone, "Pay/CommisionPay?code=" + code)["Code"]);
        }

        // an inviter with two friends (M1), a friend of a friend (M2) and one more level down (M3)
        (string Inviter, string[] M1, string M2, string M3) Team()
        {
            // Every call registers new users on the shared shop, so the team counts come only from
            // these four members.
            var inviter = shop.NewUser("团长");
            var m1 = new[] { shop.NewUser("一级甲", Id(shop, inviter)), shop.NewUser("一级乙", Id(shop, inviter)) };
            var m2 = shop.NewUser("二级", Id(shop, m1[0]));
            return (inviter, m1, m2, shop.NewUser("三级", Id(shop, m2)));
        }

        [Fact]
        public void WalletShowsTheBalance_TheRegistrationRedPacket()
        {
            var phone = shop.NewUser();

            // Shop.Login gives the script prefix that signs the device in. The first dump is the
            // screen shown right after login.
            var output = shop.Device(Shop.Login(phone) + "screen\ntap 我的钱包\nscreen");

            Assert.Contains("Label \"¥200.00\"\n          Label \"我的钱包\"", Screen(output, 0));
            var page = Screen(output, 1);
            Assert.Contains("AccountWalletPage \"余额\"", page);
            Assert.Contains("Label \"¥200.00\"\n    Button \"我要提现\"", page);
            Assert.Contains("Label \"认购佣金\"", page);
            Assert.Contains("Label \"商城佣金\"", page);
            // A new user has no commissions, so both commission totals show ¥0.00.
            Assert.Equal(2, Regex.Matches(page, "Label \"¥0.00\"").Count);
        }

        [Fact]
        public void Commissions_EachKindListsOnlyItsOwn()
        {
            wallet.PayPassword(wallet.Buyer);
            wallet.PayPassword(wallet.ChipBuyer);
            // Both orders are paid from the buyers' 200.00 balances.
            Buy(wallet.Buyer, false);
            Buy(wallet.ChipBuyer, true);

            var output = wallet.Shop.Device(Shop.Login(wallet.Inviter) + "tap 我的钱包\nscreen\ntap 商城佣金\nscreen\nback\ntap 认购佣金\nscreen");

            var page = Screen(output, 0);
            // 200.00 + 4.95 + 4.50 = 209.45. Each commission is 5% of the order: 99.00 × 5% = 4.95
            // and 90.00 × 5% = 4.50.
            Assert.Contains("Label \"¥209.45\"", page);
            Assert.Contains("Label \"认购佣金\"\n      Label \"查看\"\n      Image src=balance_icon_view.png\n      Label \"¥4.95\"", page);
            Assert.Contains("Label \"商城佣金\"\n      Label \"查看\"\n      Image src=balance_icon_view.png\n      Label \"¥4.50\"", page);
            var shopping = Screen(output, 1);
            Assert.Contains("CommisionPage \"商城佣金\"", shopping);
            Assert.Contains($"Label \"好友{Masked(wallet.Buyer)}购物佣金\"\n            Label \"+4.50\"", shopping);
            // The shopping list must not contain any subscription commission entry.
            Assert.DoesNotContain("认购佣金\"\n            Label \"+", shopping);
            var chip = Screen(output, 2);
            Assert.Contains("CommisionPage \"认购佣金\"", chip);
            Assert.Contains($"Label \"好友{Masked(wallet.ChipBuyer)}认购佣金\"\n            Label \"+4.95\"", chip);
            Assert.DoesNotContain("购物佣金", chip);
        }

        [Fact]
        public void BalanceHistory_ListsEveryMovementNewestFirst()
        {
            var phone = shop.NewUser();
            // The call creates a sign-in packet and returns its amount, which the history must
            // show.
            var packet = (decimal)shop.As(phone, "RedPacket/Save", new { RedPacketType = RedPacketType.SignRedPacket })["Data"];

            var page = Screen(shop.Device(Shop.Login(phone) + "tap 我的钱包\ntap 余额明细\nscreen"), 0);

            Assert.Contains("AccountWalletRecordPag \"余额记录\"", page);
            Assert.Contains($"Label \"签到红包\"\n            Label \"+{packet:0.00}\"", page);
            Assert.Contains("Label \"注册红包\"\n            Label \"+200.00\"", page);
            // The sign-in packet is created after the registration packet, so newest-first puts it
            // above.
            Assert.True(page.IndexOf("签到红包") < page.IndexOf("注册红包"), page);
        }

        [Fact]
        public void Withdraw_ToTheChosenAlipayAccountAndBankCard_RecordsListBoth()
        {
            var s = wallet.Shop;
            // Two Alipay accounts are saved, one with the phone number as its code, so the chooser
            // has to list both before the email one is tapped.
            s.As(wallet.Saver, "Alipay/Save", new { AlipayCode = "saver@mail.example.com", UserName = "王大" });
            s.As(wallet.Saver, "Alipay/Save", new { AlipayCode = wallet.Saver, UserName = "王大" });
            s.As(wallet.Saver, "AccountBank/Save", new { BankCode = "6222020200112233445", BankName = "工商银行", UserName = "王大" });
            wallet.PayPassword(wallet.Saver);
            // This step sequence confirms a withdrawal with the password set by PayPassword.
            var pay = "tap 提现\ntype Password 123456\ntap 确定\n";

            // The device clock is also set to 18:xx, so both ends are inside the withdrawal hours.
            var output = s.Device(Shop.Login(wallet.Saver) + "tap 我的钱包\ntap 我要提现\ntype WithdrawAmount 30\ntap 支付宝\nscreen\n"
                + "tap saver@mail.example.com\nscreen\n" + pay + "type WithdrawAmount 50\ntap 银行卡\ntap 工商银行(3445)\nscreen\n" + pay
                + "tap 提现记录\nscreen", null, At(18));

            var chooser = Screen(output, 0);
            Assert.Contains("Label \"请选择到账的支付宝\"", chooser);
            Assert.Contains($"Label \"{wallet.Saver}\"", chooser);
            Assert.Contains("Label \"saver@mail.example.com\"\n    Image", Screen(output, 1));
            Assert.Contains("Label \"工商银行(6222****3445)\"\n    Image", Screen(output, 2));
            // Both withdrawals, 30 to Alipay and 50 to the card, must be accepted.
            Assert.Equal(2, Regex.Matches(output, @"\[alert\] 已提交提现申请").Count);
            var records = Screen(output, 3);
            Assert.Contains("WithdrawalRecordPage \"提现记录\"", records);
            // The record shows the card number masked with stars, hence the \*+ in the pattern.
            Assert.Matches("Label \"工商银行\"\n *Label \"6222\\*+3445\"\n *Label \"-50", records);
            Assert.Matches("Label \"支付宝\"\n *Label \"saver@mail.example.com\"\n *Label \"-30", records);
            // 200 - 30 - 50 = 120, so both amounts are taken from the balance as soon as they are
            // applied for.
            Assert.Equal(120m, Balance(s, wallet.Saver));
        }

        [Fact]
        public void ManageLink_OpensTheAccounts_TheTappedOneIsChosen()
        {
            var phone = shop.NewUser();
            shop.As(phone, "Alipay/Save", new { AlipayCode = "link@mail.example.com", UserName = "王二" });
            shop.As(phone, "AccountBank/Save", new { BankCode = "6222020200112236789", BankName = "建设银行", UserName = "王二" });

            // "wlayout 1" taps the first account in the management list, which must then show as
            // the chosen one.
            var output = shop.Device(Shop.Login(phone) + "tap 我的钱包\ntap 我要提现\ntap 支付宝\ntap 管理支付宝\nscreen\ntap wlayout 1\nscreen\n"
                + "tap 取消\ntap 银行卡\ntap 管理银行卡\nscreen\ntap wlayout 1\nscreen");

            Assert.Contains("AlipayPage \"我的支付宝\"", Screen(output, 0));
            Assert.Contains("Label \"link@mail.example.com\"\n    Image", Screen(output, 1));
            Assert.Contains("AccountBankPage \"我的银行卡\"", Screen(output, 2));
            Assert.Contains("Label \"建设银行(6222****6789)\"\n    Image", Screen(output, 3));
        }

        [Fact]
        public void WithdrawRules_MultipleOfTen_WithinBalance_PayPassword_Account_Hours()
        {
            var s = wallet.Shop;
            // The card is saved but is not chosen until the last step, so the step before it has
            // no account.
            s.As(wallet.Refused, "AccountBank/Save", new { BankCode = "6222020200112233445", BankName = "工商银行", UserName = "李四" });
            wallet.PayPassword(wallet.Refused);
            // The local function builds the steps that tap withdraw, type the given password and
            // confirm.
            string Pay(string password) => $"tap 提现\ntype Password {password}\ntap 确定\n";

            // the phone's clock reads 10:xx, outside 17:00-20:00
            var output = s.Device(Shop.Login(wallet.Refused) + "tap 我的钱包\ntap 我要提现\ntype WithdrawAmount 35\n" + Pay("123456")
                + "type WithdrawAmount 500\n" + Pay("123456") + "type WithdrawAmount 20\n" + Pay("654321") + "tap 取消\n" + Pay("123456")
                + "tap 银行卡\ntap 工商银行(3445)\n" + Pay("123456"), null, At(10));

            // The alert texts are collected in order so each refusal can be matched to the step
            // that caused it.
            var alerts = Regex.Matches(output, @"\[alert\] (.*)").Select(m => m.Groups[1].Value).ToList();
            // In order: 35 is not a multiple of ten, 500 is more than the 200 balance, 654321 is
            // the wrong password, no account is chosen, and finally the hour. The server clock
            // reads 18:xx, so the last refusal follows the device's 10:xx clock.
            Assert.Equal(new[]
            {
                "温馨提示： 提现金额只能为10的倍数。", "温馨提示： 您的提现金额大于您的钱包余额，请修改后重新提现。", "提示: 支付密码错误，还可尝试4次",
                "请选择需要提现的账号", "温馨提示：提现时间为17点到20点，请在此时间申请提现。",
            }, alerts);
            // No refusal may move money or leave a withdrawal record.
            Assert.Equal(200m, Balance(s, wallet.Refused));
            Assert.Empty((JArray)s.As(wallet.Refused, "Withdrawal/GetByUser", new { })["Data"]);
        }

        [Fact]
        public void MyTeam_ByDayWeekMonthYear()
        {
            var team = Team();

            var output = shop.Device(Shop.Login(team.Inviter) + "screen\ntap 我的团队\nscreen\ntap Tab_Day\nscreen\ntap Tab_Week\nscreen\ntap Tab_Month\nscreen");

            // The team total is 4: two M1, one M2 and one M3.
            Assert.Contains("Label \"4\"\n          Label \"我的团队\"", Screen(output, 0));
            // Dump 1 is the team page as it opens; dumps 2 to 4 follow the Day, Week and Month
            // tabs. All members joined just now, so every period shows the same counts.
            for (var i = 1; i <= 4; i++)
            {
                var page = Screen(output, i);
                Assert.Contains("TeamPage \"我的团队\"", page);
                Assert.Contains("ChartView M1=2 M2=1 M3=1", page);
                Assert.Matches("Label \"M1\"\n *Label \"2\"", page);
                Assert.Matches("Label \"M2\"\n *Label \"1\"", page);
                Assert.Matches("Label \"M3\"\n *Label \"1\"", page);
                Assert.Matches("Label \"团队\"\n *Label \"4\"", page);
            }
        }

        [Fact]
        public void TeamMembersOfEachLevel()
        {
            var team = Team();

            var output = shop.Device(Shop.Login(team.Inviter) + "tap 我的团队\ntap M1\nscreen\nback\ntap M2\nscreen\nback\ntap M3\nscreen");

            var m1 = Screen(output, 0);
            Assert.Contains("Label \"M1\"\n  TeamMfirstPage", m1);
            Assert.Contains($"Label \"{Masked(team.M1[0])}\"", m1);
            Assert.Contains($"Label \"{Masked(team.M1[1])}\"", m1);
            // Each member row shows one join time, so the count equals the number of members on
            // that level.
            Assert.Equal(2, Regex.Matches(m1, "加入时间").Count);
            var m2 = Screen(output, 1);
            Assert.Contains("Label \"M2\"\n  TeamMfirstPage", m2);
            Assert.Contains($"Label \"{Masked(team.M2)}\"", m2);
            Assert.Single(Regex.Matches(m2, "加入时间"));
            var m3 = Screen(output, 2);
            Assert.Contains($"Label \"{Masked(team.M3)}\"", m3);
            Assert.Single(Regex.Matches(m3, "加入时间"));
        }

        [Fact]
        public void InviteFriends_CopyTheLink_SharePosterToWeChatMomentsAndQQ()
        {
            var phone = shop.NewUser("邀请人");
            var id = Id(shop, phone);
            // Removing the last path segment of ApiUrl gives the root that the invite link and
            // poster URL are built on.
            var root = shop.ApiUrl.Substring(0, shop.ApiUrl.LastIndexOf('/'));

            var output = shop.Device(Shop.Login(phone) + "tap 邀请好友\nscreen\ntap CopyCommand\ntap InviteCommand\nscreen\n"
                + "tap 微信\ntap 朋友圈\ntap QQ\nwait 1\ntap 取消\nscreen");

            Assert.Contains($"QRCode content=\"{root}/Invite/{id}\"", Screen(output, 0));
            Assert.Contains("[alert] 提示: 复制成功", output);
            var poster = Screen(output, 1);
            Assert.Contains($"Image src={root}/Files/poster/{id}.svg", poster);
            Assert.Contains("Button \"取消\" cmd=CancelInviteCommand", poster);
            Assert.Contains("[umeng] share to WEIXIN: done", output);
            Assert.Contains("[umeng] share to WEIXIN_CIRCLE: done", output);
            Assert.Contains("[umeng] share to QQ: done", output);
            // After cancel the poster must be gone from the screen.
            Assert.DoesNotContain("poster", Screen(output, 2));
        }

        [Fact]
        public void DailySignInRedPacket_OpensOnceADay()
        {
            var phone = shop.NewUser();

            var output = shop.Device(Shop.Login(phone) + "tap 首页\ntap 每日补给\ntap SignInRedPackCommand\nscreen\ntap 拆红包\nscreen\nback\n"
                + "tap SignInRedPackCommand\nscreen");

            Assert.Contains("Button \"拆红包\" cmd=OpenCommand", Screen(output, 0));
            var opened = Screen(output, 1);
            Assert.Contains("Label \"今日红包奖励领取成功\"", opened);
            // The amount is random, so it is read from the screen and reused to check the second
            // visit and the balance.
            var amount = decimal.Parse(Regex.Match(opened, "Label \"￥([0-9.]+)\"").Groups[1].Value);
            // the second time today the packet shows as already opened, with the same amount
            var again = Screen(output, 2);
            Assert.Contains("OpenedRedPacketPage", again);
            Assert.Contains($"Label \"￥{amount:0.00}\"", again);
            Assert.Equal(200m + amount, Balance(shop, phone));
        }

        [Fact]
        public void ReferralRedPackets_OnePerFriend_OpenedOnce()
        {
            var inviter = shop.NewUser("邀请人");
            shop.NewUser("好友甲", Id(shop, inviter));
            shop.NewUser("好友乙", Id(shop, inviter));

            var output = shop.Device(Shop.Login(inviter) + "tap 首页\ntap 每日补给\ntap RecommendRedPacketCommand\nscreen\n"
                + "tap wlayoutRecommendRedPacket 1\ntap 拆红包\nscreen\ntap wlayoutRecommendRedPacket 1\nscreen");

            // Each of the two invited friends gives one unopened packet.
            Assert.Equal(2, Regex.Matches(Screen(output, 0), "src=redpacket_yet").Count);
            var after = Screen(output, 1);
            Assert.Contains("RecommendRedPacketPage \"推荐奖励\"", after);
            // The first packet now shows as opened along with its amount; the second stays
            // unopened.
            var amount = decimal.Parse(Regex.Match(after, "\\[1\\] AbsoluteLayout tap\n *Image src=redpacket_done\n *Label \" ￥([0-9.]+)\"").Groups[1].Value);
            Assert.Matches("\\[2\\] AbsoluteLayout tap\n *Image src=redpacket_yet", after);
            // an opened packet does not open again
            Assert.Contains("RecommendRedPacketPage \"推荐奖励\"", Screen(output, 2));
            // Only the one opened packet is added to the 200.00 registration packet.
            Assert.Equal(200m + amount, Balance(shop, inviter));
        }

        [Fact]
        public void RedPacketHistoryAndRules()
        {
            var phone = shop.NewUser("邀请人");
            var friend = Id(shop, shop.NewUser("好友", Id(shop, phone)));
            // The recommend packet is tied to the friend's account id; the sign-in packet needs no
            // account.
            var recommend = (decimal)shop.As(phone, "RedPacket/Save", new { AccountId = friend, RedPacketType = RedPacketType.RecommendRedPacket })["Data"];
            var sign = (decimal)shop.As(phone, "RedPacket/Save", new { RedPacketType = RedPacketType.SignRedPacket })["Data"];

            var output = shop.Device(Shop.Login(phone) + "tap 首页\ntap 每日补给\ntap 规则说明\nscreen\nback\ntap RecommendRedPacketCommand\ntap 查看明细\nscreen\n"
                + "back\nback\ntap SignInRedPackCommand\ntap 查看奖励明细\nscreen");

            Assert.Contains("BannerContentPage \"红包规则\"\n    WebView \"签到红包每天可领一次；好友注册后可拆推荐红包一次。红包金额计入钱包余额。\"", Screen(output, 0));
            var recommended = Screen(output, 1);
            Assert.Contains("RedPacketDetailPage \"红包明细\"", recommended);
            Assert.Contains("Label \"每推荐一位好友注册，可拆一个推荐红包。\"", recommended);
            Assert.Contains($"Label \"推荐奖励\"\n            Label \"{recommend:0.00}元\"", recommended);
            // Each detail page lists only its own kind of packet.
            Assert.DoesNotContain("登录奖励", recommended);
            var signed = Screen(output, 2);
            Assert.Contains("Label \"每日签到红包随机金额，计入钱包余额。\"", signed);
            Assert.Contains($"Label \"登录奖励\"\n            Label \"{sign:0.00}元\"", signed);
            Assert.DoesNotContain("推荐奖励", signed);
        }

        [Fact]
        public void MessageCentre_LeadsToNoticesAndCommissions()
        {
            var phone = shop.NewUser();

            var output = shop.Device(Shop.Login(phone) + "tap img_Message\nscreen\ntap 佣金记录\nscreen");

            var menu = Screen(output, 0);
            Assert.Contains("NotifyMenuPage \"消息中心\"", menu);
            Assert.Contains("Grid tap=NotifyCommand\n      Image src=profile_icon_03\n      Label \"系统通知\"", menu);
            Assert.Contains("Label \"物流助手\"", menu);
            Assert.Contains("Label \"客服消息\"", menu);
            // The commission record entry leads to the wallet balance page.
            Assert.Contains("AccountWalletPage \"余额\"", Screen(output, 1));
        }

        [Fact]
        public void SystemNotifications_TapMarksOneRead()
        {
            var phone = shop.NewUser("老王");
            // The friend's registration creates a second system notice for the inviter.
            var friend = shop.NewUser("好友", Id(shop, phone));

            var output = shop.Device(Shop.Login(phone) + "tap img_Message\ntap 系统通知\nscreen\ntap wlayoutNotify 1\nscreen");

            var before = Screen(output, 0);
            // Newest first: the friend's notice is above the welcome notice, and both have the
            // unread red marker.
            Assert.Matches($"\\[1\\] StackLayout tap=NotifyCommand tap\n *BoxView color=#FFFF4546\n *Label \"系统通知\"\n.*\n *Label \"好友{Regex.Escape(Masked(friend))}通过您的邀请注册，可拆推荐红包\"", before);
            Assert.Matches("\\[2\\] StackLayout tap=NotifyCommand tap\n *BoxView color=#FFFF4546\n *Label \"系统通知\"\n.*\n *Label \"欢迎加入示例购物，老王！\"", before);
            var after = Screen(output, 1);
            // Tapping the first notice turns only its marker grey.
            Assert.Matches("\\[1\\] StackLayout tap=NotifyCommand tap\n *BoxView color=#FFE8E8E8", after);
            Assert.Matches("\\[2\\] StackLayout tap=NotifyCommand tap\n *BoxView color=#FFFF4546", after);
            var notes = (JArray)shop.As(phone, "Notify/GetByUser", new { })["Data"];
            // The server's IsRead flags must match what the screen shows, in the same order.
            Assert.Equal(new[] { true, false }, notes.Select(n => (bool)n["IsRead"]));
        }
    }
}

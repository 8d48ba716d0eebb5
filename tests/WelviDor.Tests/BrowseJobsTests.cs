/*
 * Drives the shop app on a scripted device through browsing, search, product detail and
 * favourites, then checks the text dumps of the screens it captured. Each test builds one
 * newline-separated command script of taps, typing, scrolls, pulls and back steps and runs it
 * through the shared Shop fixture. Shop.Screens splits the output into entries that follow the
 * order of the script's screen commands. InOrder and Items read those dumps: one checks that
 * quoted labels come in a given order, the other counts numbered list rows. Some tests log in a
 * new user first, or ask the server directly to confirm what the device showed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WelviDor.Tests
{
    // Browsing, search and product detail, run from the device.
    [Collection("Shop")]
    public class BrowseJobsTests
    {
        readonly Shop shop;

        /// <summary>
        /// xUnit injects the Shop fixture shared by the "Shop" collection; the tests keep no other
        /// state.
        /// </summary>
        public BrowseJobsTests(Shop shop)
        {
            this.shop = shop;
        }

        // the texts appear on the screen in this order
        static void InOrder(string screen, params string[] texts)
        {
            // Finds the first occurrence of each text wrapped in double quotes, so a label only
            // matches as a whole quoted string, not as part of a longer one; a missing text gives
            // -1.
            var at = texts.Select(t => screen.IndexOf("\"" + t + "\"")).ToArray();
            // Passes only when every text was found and each position is smaller than the next:
            // positions 12, 40, 95 pass, while 12, 95, 40 fail. With one text it only checks
            // presence. On failure the message lists the expected order followed by the whole
            // screen.
            Assert.True(at.All(i => i >= 0) && at.Zip(at.Skip(1), (a, b) => a < b).All(x => x), string.Join(" < ", texts) + "\n" + screen);
        }

        /// <summary>
        /// Counts lines that start with optional spaces, a bracketed number and a space, from the
        /// first occurrence of the marker to the end of the screen, so rows of any later list are
        /// counted too. A marker absent from the screen makes IndexOf return -1, and Substring then
        /// throws.
        /// </summary>
        static int Items(string screen, string list) =>
            Regex.Matches(screen.Substring(screen.IndexOf(list)), @"^\s*\[\d+\] ", RegexOptions.Multiline).Count;

        [Fact]
        public void HomeTilesAndListsLeadWhereTheirCommandsSay()
        {
            // 我的订单 needs a logged-in user
            var s = Shop.Screens(shop.Device(Shop.Login(shop.NewUser()) + "tap 首页\n" + string.Join("\n", new[] { "新品认购", "每日补给", "热卖推荐", "我的订单", "示例购物上线新品认购", "| 更多",
                "BrandDirectSupplyAllCommand", "GoodRecommendAllCommand", "CategoryPageCommand", "茶叶", "wlayoutBrandDirectSupply 2", "wlayout 1" }
                .Select(t => $"tap {t}\nscreen\nback"))));

            Assert.Contains("ProductChipPage \"新品认购\"", s[0]);
            Assert.Contains("RedPacketMenuPage \"每日补给\"", s[1]);
            Assert.Contains("RecommendedSalePage \"热卖推荐\"", s[2]);
            Assert.Contains("OrderListPage \"我的订单\"", s[3]);
            Assert.Contains("NewsDetailPage", s[4]);
            Assert.Contains("Label \"示例购物上线新品认购\"", s[4]);
            Assert.Contains("NewsPage \"迪咔时报\"", s[5]);
            Assert.Contains("ProductBrandPage \"品牌制造商直供\"", s[6]);
            Assert.Contains("NewThisWeekPage \"本周上新\"", s[7]);
            Assert.Contains("CategoryPage \"示例商城\"", s[8]);
            Assert.Contains("EmptyEntry \"茶叶\"", s[9]);
            // The 茶叶 link opens a search with that keyword typed in, listing these two products in
            // this order.
            InOrder(s[9], "西湖龙井 明前茶 250g", "武夷山大红袍 认购装");
            Assert.Contains("Label \"烟台红富士苹果 12个\"", s[10]);
            Assert.Contains("ProductDetailPage", s[10]);
            Assert.Contains("Label \"西湖龙井 明前茶 250g\"", s[11]);
        }

        [Fact]
        public void PreferredTab_ListsRecommendsAndLoadsMoreToTheEnd()
        {
            // s[0] is the first page, s[1] after scrolling to the end, s[2] after a pull to
            // refresh, and s[3] after opening the second row.
            var s = Shop.Screens(shop.Device("tap 优选\nscreen\nscroll WelviDorScrollView\nscreen\npull\nscreen\ntap wlayout 2\nscreen"));

            Assert.Contains("RecommendedGoodPage #RecommendedGoodPage \"优选\"", s[0]);
            Assert.Equal(3, Items(s[0], "#wlayout"));
            InOrder(s[0], "补水必备", "收纳好物", "明前好茶", "上拉加载更多");
            // Scrolling to the end brings no new rows: the footer switches to 没有更多数据了 and the
            // count stays at 3.
            Assert.Contains("\"没有更多数据了\"", s[1]);
            Assert.Equal(3, Items(s[1], "#wlayout"));
            Assert.Contains("\"上拉加载更多\"", s[2]);
            Assert.Contains("ProductDetailPage", s[3]);
        }

        [Fact]
        public void Categories_SubTypeSearchesItsProducts()
        {
            // 美妆个护 shows only its own sub types; tapping the second one, 洗护, opens the product
            // search with that keyword and one matching product.
            var s = Shop.Screens(shop.Device("tap 分类\ntap 美妆个护\nscreen\ntap wlayoutBrandDirectSupply 2\nscreen"));

            InOrder(s[0], "面膜", "洗护");
            Assert.DoesNotContain("\"水果\"", s[0]);
            Assert.Contains("SearchPage \"产品搜索\"", s[1]);
            Assert.Contains("EmptyEntry \"洗护\"", s[1]);
            Assert.Equal(1, Items(s[1], "#wlayout"));
            Assert.Contains("\"氨基酸洗发水 500ml\"", s[1]);
        }

        [Fact]
        public void Search_KeywordSortsTagsLoadMoreAndCart()
        {
            // The screens follow the script: first page, after one scroll, 价格 tapped once and
            // twice, 销量, the 筛选 tag list, the 食品生鲜 tag, a typed 苹果 search, then the cart.
            var s = Shop.Screens(shop.Device("tap nav_right_Img\nscreen\nscroll WelviDorScrollView\nscreen\ntap 价格\nscreen\ntap 价格\nscreen\ntap 销量\nscreen\n"
                + "tap 筛选\nscreen\ntap 食品生鲜\nscreen\ntype EmptyEntry 苹果\ntap SearchKeyCommand\nscreen\ntap CarCommand\nscreen"));

            Assert.Equal(6, Items(s[0], "#wlayout"));
            // Scrolling adds the second page, so 6 rows become 8.
            Assert.Equal(8, Items(s[1], "#wlayout"));
            InOrder(s[1], "西湖龙井 明前茶 250g", "不粘炒锅 32cm", "武夷山大红袍 认购装"); // page 2 as the server sent it: sales 60, 40
            InOrder(s[2], "赣南脐橙 5斤装", "烟台红富士苹果 12个", "氨基酸洗发水 500ml", "可叠加收纳箱 3只装", "玻尿酸补水面膜 10片", "武夷山大红袍 认购装");
            // The second 价格 tap reverses the order: 玻尿酸补水面膜 10片 now comes after 武夷山大红袍 认购装, where
            // s[2] had it before.
            InOrder(s[3], "西湖龙井 明前茶 250g", "不粘炒锅 32cm", "武夷山大红袍 认购装", "玻尿酸补水面膜 10片");
            InOrder(s[4], "玻尿酸补水面膜 10片", "赣南脐橙 5斤装", "烟台红富士苹果 12个", "氨基酸洗发水 500ml");
            InOrder(s[5], "食品生鲜", "美妆个护", "家居日用");
            Assert.Contains("EmptyEntry \"食品生鲜\"", s[6]);
            // Picking a tag fills the keyword and narrows the result to 4 products.
            Assert.Equal(4, Items(s[6], "#wlayout"));
            Assert.DoesNotContain("玻尿酸", s[6]);
            Assert.Equal(1, Items(s[7], "#wlayout"));
            Assert.Contains("\"烟台红富士苹果 12个\"", s[7]);
            Assert.Contains("CartPage \"购物车\"", s[8]);
        }

        [Fact]
        public void HotSaleBrandAndNewThisWeekLists()
        {
            // Checks the hot-sale list, its price sort and the 补水 tag, then the brand list. Next
            // comes the new-this-week list, filtered by 橙子 and sorted by price, and last the brand
            // list filtered by 茶叶.
            var s = Shop.Screens(shop.Device("tap 热卖推荐\nscreen\ntap 价格\nscreen\ntap 筛选\ntap 补水\nscreen\nback\n"
                + "tap BrandDirectSupplyAllCommand\nscreen\nback\ntap GoodRecommendAllCommand\nscreen\ntap 筛选\ntap 橙子\ntap 价格\nscreen\nback\ntap BrandDirectSupplyAllCommand\ntap 筛选\ntap 茶叶\nscreen"));

            Assert.Equal(4, Items(s[0], "#wlayout"));
            InOrder(s[1], "热卖脐橙", "热卖苹果", "热卖洗护", "热卖面膜");
            Assert.Equal(1, Items(s[2], "#wlayout"));
            Assert.Contains("\"热卖面膜\"", s[2]);
            Assert.Contains("ProductBrandPage", s[3]);
            InOrder(s[3], "产地直供", "果园直发", "工厂直供");
            Assert.Contains("NewThisWeekPage", s[4]);
            Assert.Equal(5, Items(s[4], "#wlayout"));
            Assert.DoesNotContain("烟台红富士苹果", s[4]);
            Assert.Equal(1, Items(s[5], "#wlayout")); // sorting keeps the keyword picked
            Assert.Contains("\"赣南脐橙 5斤装\"", s[5]);
            Assert.Contains("ProductBrandPage", s[6]);
            // No brand matches 茶叶, yet the list marker must still be on the screen for Items to
            // count zero.
            Assert.Equal(0, Items(s[6], "#wlayout"));
        }

        [Fact]
        public void NewsListAndDetail_ReadCountRises()
        {
            var s = Shop.Screens(shop.Device("tap | 更多\nscreen\ntap wlayout 2\nscreen\nback\npull\nscreen"));

            InOrder(s[0], "示例购物上线新品认购", "提现时间调整通知", "每日补给红包规则");
            Assert.Contains("NewsDetailPage", s[1]);
            Assert.Contains("Label \"提现时间调整通知\"", s[1]);
            // Reads the number in the Label two lines below the notice's title label; if no such
            // label follows, the empty group makes int.Parse throw.
            int Reads(string screen) => int.Parse(Regex.Match(screen, "\"提现时间调整通知\"\\n.*\\n\\s*Label \"(\\d+)\"").Groups[1].Value);
            // s[0] is the list before opening and s[2] the list after back and a pull to refresh,
            // so opening the notice once must raise its count by exactly one.
            Assert.Equal(Reads(s[0]) + 1, Reads(s[2]));
        }

        [Fact]
        public void ProductDetail_ImagesParametersAndComments()
        {
            var phone = shop.NewUser();
            // The second half opens the first entry of the subscription page's history list and
            // waits 1.5 seconds before capturing, so s[2] shows that product's details and
            // comments.
            var s = Shop.Screens(shop.Device(Shop.Login(phone) + "tap 首页\ntap wlayoutBrandDirectSupply 1\nscreen\ntap 加入购物车\nscreen\nback\nback\n"
                + "tap 新品认购\ntap wlayoutHistory 1\nwait 1.5\nscreen"));

            Assert.Contains("ProductDetailPage \"产品明细\"", s[0]);
            Assert.Equal(2, Items(s[0], "#imgList"));
            InOrder(s[0], "¥39.90", "¥59.00", "赣南脐橙 5斤装");
            // Adding to the cart before choosing a 规格 opens the option popup, listing both choices
            // and a 确定 button.
            Assert.Contains("(popup) ParamPopupView", s[1]);
            InOrder(s[1], "规格", "5斤", "10斤", "确定");
            // an ended subscription: its comments, phone masked
            Assert.Contains("Button \"认购结束\"", s[2]);
            InOrder(s[2], "评价", "135****2222", "茶香浓郁，认购很划算。");
        }

        [Fact]
        public void Favourite_TapTogglesIt_ReopeningShowsIt()
        {
            var phone = shop.NewUser();
            // Banner 1 opens a product page; its favourite icon is captured before and after each
            // tap, on both visits.
            var s = Shop.Screens(shop.Device(Shop.Login(phone) + "tap 首页\ntap BannerCommand 1\nscreen\ntap ProductCollectCommand\nscreen\nback\n"
                + "tap BannerCommand 1\nscreen\ntap ProductCollectCommand\nscreen"));

            Assert.Contains("Image src=mall_icon_collect_def.png tap=ProductCollectCommand", s[0]);
            Assert.Contains("Image src=mall_icon_collect_ok.png tap=ProductCollectCommand", s[1]);
            // Reopening the product still shows it favourited, so the favourite outlived leaving
            // the page.
            Assert.Contains("Image src=mall_icon_collect_ok.png tap=ProductCollectCommand", s[2]);
            Assert.Contains("Image src=mall_icon_collect_def.png tap=ProductCollectCommand", s[3]);
            // The server agrees with the last icon: checking product 4 returns a null Data.
            Assert.Equal(JTokenType.Null, shop.As(phone, "ProductCollect/CheckProductCollect", new { ProductId = 4 })["Data"].Type);
        }

        [Fact]
        public void BannersOpenByTargetType()
        {
            // No login here: banners 1 to 3 are opened in turn, then the head image of the 新品认购
            // and 优选 pages, then banner 4 from the home tab.
            var s = Shop.Screens(shop.Device("tap BannerCommand 1\nscreen\nback\ntap BannerCommand 2\nscreen\nback\ntap BannerCommand 3\nscreen\nback\n"
                + "tap 新品认购\ntap HeadImgCommand\nback\nscreen\nback\ntap 优选\ntap HeadImgCommand\nscreen\nback\ntap 首页\ntap BannerCommand 4\nscreen"));

            Assert.Contains("ProductDetailPage", s[0]);
            Assert.Contains("\"玻尿酸补水面膜 10片\"", s[0]);
            Assert.Contains("EmptyEntry \"水果\"", s[1]);
            // Banner 2 opens a search for 水果 with two results.
            Assert.Equal(2, Items(s[1], "#wlayout"));
            Assert.Contains("BannerContentPage \"会员日活动\"", s[2]);
            Assert.Contains("ProductChipPage \"新品认购\"", s[3]); // the head opened a second subscription list: back shows the first
            Assert.Contains("\"西湖龙井 明前茶 250g\"", s[4]);
            // Banner 4 opens a news detail, with the news body shown in a WebView.
            Assert.Contains("NewsDetailPage \"资讯快报-详情\"", s[5]);
            Assert.Contains("WebView \"示例购物新店开业，全场包邮。\"", s[5]);
        }

        [Fact]
        public void Rules_NoMatchShowsNoMore_BuyingOrFavouritingAsksToLogIn()
        {
            // Runs without logging in: a search with no match, then adding to the cart, buying now
            // and favouriting on the first home product, each followed by a capture.
            var s = Shop.Screens(shop.Device("tap nav_right_Img\ntype EmptyEntry 没有这个\ntap SearchKeyCommand\nscreen\nback\n"
                + "tap wlayout 1\ntap 加入购物车\nscreen\nback\ntap 立即购买\nscreen\nback\ntap ProductCollectCommand\nscreen"));

            // An empty result still shows the end-of-list footer, with zero rows.
            Assert.Equal(0, Items(s[0], "#wlayout"));
            Assert.Contains("\"没有更多数据了\"", s[0]);
            // Each of the three actions sends the guest to the login page; back returns to the
            // product before the next action.
            Assert.Contains("LoginPage \"登录\"", s[1]);
            Assert.Contains("LoginPage \"登录\"", s[2]);
            Assert.Contains("LoginPage \"登录\"", s[3]);
        }
    }
}

/*
 * End-to-end tests of the shipping-address list, the address form with its province, city and
 * district picker, and the Alipay and bank-card payout lists, all run through shop.Device scripts.
 * Addresses are seeded straight on the server with shop.As under the user's phone. The device
 * output is then checked dump by dump and alert by alert. After a run, shop.As reads the server's
 * lists back to confirm what was saved or deleted.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WelviDor.Tests
{
    // Shipping addresses and payout accounts (Alipay, bank cards), run from the device.
    [Collection("Shop")]
    public class AddressJobsTests
    {
        /// <summary>
        /// The one Shop shared by the "Shop" collection.
        /// </summary>
        readonly Shop shop;

        public AddressJobsTests(Shop shop)
        {
            this.shop = shop;
        }

        /// <summary>
        /// Posts for the full region list on every call and returns the ThirdCityId of the first
        /// entry whose Area matches. First throws if no entry matches.
        /// </summary>
        int Region(string area) => (int)shop.Post("ThirdCity/Get?query=all", null)["Data"].First(c => (string)c["Area"] == area)["ThirdCityId"];

        /// <summary>
        /// Logs in as the phone's user and opens the address list.
        /// </summary>
        static string Address(string phone) => Shop.Login(phone) + "tap 我的地址\n";

        // the text the screen showed after the n-th (from the end: n < 0) "screen" command
        static string Screen(string output, int n)
        {
            var parts = Shop.Screens(output);
            // With four dumps, n = -1 gives parts[3], and n = 1 gives parts[1].
            return parts[n < 0 ? parts.Length + n : n];
        }

        [Fact]
        public void ListShowsTheUsersAddresses_DefaultFirst_PhonesMasked()
        {
            var phone = shop.NewUser();
            shop.As(phone, "Address/Save", new { UserName = "王五", Phone = "13811112222", ThirdCityId = Region("天河区"), DetailedAddress = "体育西路3号", IsDefault = false });
            // Saved second but marked default, so the list must put it before 王五.
            shop.As(phone, "Address/Save", new { UserName = "赵六", Phone = "13933334444", ThirdCityId = Region("上城区"), DetailedAddress = "河坊街8号", IsDefault = true });

            var list = Screen(shop.Device(Address(phone) + "screen"), 0);

            Assert.Contains("AddressPage \"我的地址\"", list);
            var first = list.IndexOf("\"赵六\"");
            // IndexOf gives -1 when a name is missing, so this check also fails if 王五 is not
            // listed.
            Assert.True(first > 0 && first < list.IndexOf("\"王五\""), list);
            // Only the first three and last four digits show. 13933334444 becomes 139****4444.
            Assert.Contains("\"139****4444\"", list);
            Assert.Contains("\"138****2222\"", list);
            Assert.Contains("\"浙江省 杭州市 上城区 河坊街8号\"", list);
            Assert.Contains("\"广东省 广州市 天河区 体育西路3号\"", list);
            // Counting the pieces left by a split: one "默认" gives two pieces, so 2 - 1 = 1
            // default.
            Assert.Equal(1, list.Split("\"默认\"").Length - 1);
        }

        [Fact]
        public void EditSetDefaultAndDelete_ListShownOnce()
        {
            var phone = shop.NewUser();
            shop.As(phone, "Address/Save", new { UserName = "王五", Phone = "13811112222", ThirdCityId = Region("天河区"), DetailedAddress = "体育西路3号", IsDefault = true });
            shop.As(phone, "Address/Save", new { UserName = "赵六", Phone = "13933334444", ThirdCityId = Region("上城区"), DetailedAddress = "河坊街8号", IsDefault = false });

            // listView 2 is 赵六, who is renamed and made default. After that 王五 moves to position 2
            // and is the one deleted; ok confirms the deletion. The final back ends on the profile
            // page.
            var output = shop.Device(Address(phone) +
                "tap listView 2\nscreen\ntype 姓名 赵六六\ntap IsDefaultCommand\ntap 保存\nscreen\n" +
                "tap listView 2\ntap 删除\nok\nscreen\nback\nscreen");

            var edit = Screen(output, 0);
            Assert.Contains("EmptyEntry \"13933334444\"", edit);
            Assert.Contains("\"浙江省 杭州市 上城区\"", edit);
            var saved = Screen(output, 1);
            // The new default leads the list, and its 默认 mark comes before 王五.
            Assert.True(saved.IndexOf("\"赵六六\"") < saved.IndexOf("\"默认\"") && saved.IndexOf("\"默认\"") < saved.IndexOf("\"王五\""), saved);
            Assert.Contains("[confirm] 正在删除地址: 体育西路3号", output);
            var deleted = Screen(output, 2);
            Assert.Contains("\"赵六六\"", deleted);
            Assert.DoesNotContain("\"王五\"", deleted);
            Assert.Contains("AccountPage", Screen(output, 3));
            // On the server only the renamed address is left, and it is the default.
            var left = (JArray)shop.As(phone, "Address/GetUserAddress", new { })["Data"];
            Assert.Equal("赵六六", (string)left.Single()["UserName"]);
            Assert.True((bool)left.Single()["IsDefault"]);

            // A second run deletes the last address, leaving the page empty.
            var emptied = Screen(shop.Device(Address(phone) + "tap listView 1\ntap 删除\nok\nscreen"), 0);
            Assert.Contains("AddressPage", emptied);
            Assert.DoesNotContain("\"赵六六\"", emptied);
        }

        [Fact]
        public void PickProvinceCityDistrict_FromTheCachedRegions()
        {
            var phone = shop.NewUser();

            // The picker lists are numbered from 1. listView 2 picks 浙江省, whose city list holds
            // 杭州市 only. The next two taps pick 杭州市 and 西湖区.
            var output = shop.Device(Address(phone) +
                "tap 添加\ntype 姓名 李四\ntype 手机号 13900001111\ntap SelectCityCommand\nscreen\ntap listView 2\nscreen\ntap listView 1\nscreen\ntap listView 1\n" +
                "type 详细地址 文三路2号\ntap 保存\nscreen");

            Assert.Contains("[1] \"广东省\"", Screen(output, 0));
            Assert.Contains("\"浙江省\"", Screen(output, 0));
            Assert.Contains("\"杭州市\"", Screen(output, 1));
            Assert.DoesNotContain("\"广州市\"", Screen(output, 1));
            Assert.Contains("\"西湖区\"", Screen(output, 2));
            Assert.Contains("\"浙江省 杭州市 西湖区 文三路2号\"", Screen(output, 3));
            // The user's only address is shown as default, although the form never set it.
            Assert.Contains("\"默认\"", Screen(output, 3));
            Assert.Equal(Region("西湖区"), (int)shop.As(phone, "Address/GetUserAddress", new { })["Data"][0]["ThirdCityId"]);
        }

        [Fact]
        public void AddressForm_ChecksContactPhoneRegionAndDetailInTurn()
        {
            var phone = shop.NewUser();

            // Each 保存 meets the next check: the empty contact, then the seven-digit phone, then
            // the missing region, and finally the empty detail once a region is picked.
            var output = shop.Device(Address(phone) +
                "tap 添加\ntap 保存\ntype 姓名 李四\ntype 手机号 1390000\ntap 保存\ntype 手机号 13900001111\ntap 保存\n" +
                "tap SelectCityCommand\ntap listView 3\ntap listView 1\ntap listView 1\ntap 保存\nscreen");

            // Alerts are whole lines starting with "[alert]", so this keeps them in the order they
            // came.
            var alerts = output.Split('\n').Where(l => l.StartsWith("[alert]")).ToList();
            Assert.Equal(new[] { "[alert] 提示: 联系人不能为空", "[alert] 提示: 手机号为空或格式不正确", "[alert] 提示: 请选择城市", "[alert] 提示: 请填写详细地址" }, alerts);
            Assert.Contains("AddressEditPage", Screen(output, 0));
            Assert.Empty((JArray)shop.As(phone, "Address/GetUserAddress", new { })["Data"]);
        }

        [Fact]
        public void AlipayAccounts_AddEditDelete()
        {
            var phone = shop.NewUser();

            var output = shop.Device(Shop.Login(phone) + "tap 支付宝账号\n" +
                "tap 添加\ntype 您的真实姓名 张三\ntype 您的支付宝账号 zs@example.com\ntap 确定\n" +
                "tap 添加\ntype 您的真实姓名 张三\ntype 您的支付宝账号 13812345678\ntap 确定\nscreen\n" +
                "tap wlayout 1\nscreen\ntype 您的支付宝账号 13812345679\ntap 确定\nscreen\n" +
                "tap wlayout 2\ntap 删除\nok\nscreen\nback\ntap 支付宝账号\nscroll WelviDorScrollView\nscreen");

            var list = Screen(output, 0);
            // The account added second is listed first.
            Assert.True(list.IndexOf("\"13812345678\"") > 0 && list.IndexOf("\"13812345678\"") < list.IndexOf("\"zs@example.com\""), list);
            Assert.Contains("\"编辑支付宝\"", Screen(output, 1));
            Assert.Contains("EmptyEntry #AlipayCode \"13812345678\"", Screen(output, 1));
            Assert.Contains("\"13812345679\"", Screen(output, 2));
            Assert.Contains("[confirm] 正在删除记录: zs@example.com", output);
            Assert.DoesNotContain("zs@example.com", Screen(output, 3));
            var left = (JArray)shop.As(phone, "Alipay/GetAlipay", new { })["Data"];
            Assert.Equal("13812345679", (string)left.Single()["AlipayCode"]);
            Assert.Contains("\"13812345679\"", Screen(output, 4));
        }

        [Fact]
        public void BankCards_AddEditDelete()
        {
            var phone = shop.NewUser();

            // Adds two cards and edits the second row (the 工商银行 card). It then deletes the first
            // row and reopens the list.
            var output = shop.Device(Shop.Login(phone) + "tap 银行卡管理\n" +
                "tap 添加\ntype 你的真实姓名 张三\ntype 您的银行名称 工商银行\ntype 您的卡号 6222020200001234567\ntap 确定\n" +
                "tap 添加\ntype 你的真实姓名 张三\ntype 您的银行名称 建设银行\ntype 您的卡号 6217000000009876\ntap 确定\nscreen\n" +
                "tap wlayout 2\nscreen\ntype 您的银行名称 中国工商银行\ntap 确定\nscreen\n" +
                "tap wlayout 1\ntap 删除\nok\nscreen\nback\ntap 银行卡管理\nscroll WelviDorScrollView\nscreen");

            var list = Screen(output, 0);
            // Each row shows the bank and the card's last four digits. For example,
            // 6217000000009876 shows as 建设银行(9876).
            Assert.True(list.IndexOf("\"建设银行(9876)\"") > 0 && list.IndexOf("\"建设银行(9876)\"") < list.IndexOf("\"工商银行(4567)\""), list);
            Assert.Contains("\"编辑银行卡\"", Screen(output, 1));
            Assert.Contains("EmptyEntry #BankCode \"6222020200001234567\"", Screen(output, 1));
            Assert.Contains("\"中国工商银行(4567)\"", Screen(output, 2));
            Assert.Contains("[confirm] 正在删除记录: 6217000000009876", output);
            Assert.DoesNotContain("建设银行", Screen(output, 3));
            var left = (JArray)shop.As(phone, "AccountBank/GetAccountBank", new { })["Data"];
            Assert.Equal("中国工商银行", (string)left.Single()["BankName"]);
            Assert.Contains("\"中国工商银行(4567)\"", Screen(output, 4));
        }

        [Fact]
        public void PayoutForms_RefuseMissingFields_AndShowTheServersRefusal()
        {
            var phone = shop.NewUser();

            // Each 确定 fills one more field. The bank form's last alert comes only when every field
            // is filled and the card number is 6222.
            var output = shop.Device(Shop.Login(phone) +
                "tap 支付宝账号\ntap 添加\ntap 确定\ntype 您的真实姓名 张三\ntap 确定\nback\nback\n" +
                "tap 银行卡管理\ntap 添加\ntap 确定\ntype 你的真实姓名 张三\ntap 确定\ntype 您的卡号 6222\ntap 确定\ntype 您的银行名称 工商银行\ntap 确定\nscreen");

            var alerts = output.Split('\n').Where(l => l.StartsWith("[alert]")).ToList();
            // The Alipay form gives the same name and number alerts as the bank form.
            Assert.Equal(new[] { "[alert] 用户名不能为空", "[alert] 卡号不能为空", "[alert] 用户名不能为空", "[alert] 卡号不能为空", "[alert] 银行不能为空", "[alert] 银行卡号格式不正确" }, alerts);
            Assert.Contains("\"添加银行卡\"", Screen(output, 0));
            Assert.Empty((JArray)shop.As(phone, "AccountBank/GetAccountBank", new { })["Data"]);
            Assert.Empty((JArray)shop.As(phone, "Alipay/GetAlipay", new { })["Data"]);
        }
    }
}

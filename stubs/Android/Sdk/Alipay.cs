// Stand-in for the Alipay SDK binding (Com.Alipay.Sdk.App.PayTask). The Alipay cashier on this device never pays:
// PayV2 reads the signed order string and answers as the real SDK does for a user who left the cashier
// (resultStatus 6001, empty result); an order string without app_id/biz_content/sign fails (resultStatus 4000).
using System;
using System.Collections.Generic;
using System.Text.Json;
using Android.App;

namespace Com.Alipay.Sdk.App
{
    [Android.Runtime.Register("com/alipay/sdk/app/PayTask", DoNotGenerateAcw = true)]
    public class PayTask : Java.Lang.Object
    {
        readonly Activity activity;

        public PayTask(Activity activity)
        {
            this.activity = activity;
        }

        /// <summary>
        /// isShowPayLoading is ignored and no cashier opens, so this returns at once, whereas the
        /// SDK's payV2 uses that flag to show a loading view and blocks until the user leaves the
        /// cashier.
        /// </summary>
        public IDictionary<string, string> PayV2(string orderInfo, bool isShowPayLoading)
        {
            var order = new Dictionary<string, string>();
            foreach (var pair in (orderInfo ?? "").Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    order[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            string outTradeNo = null, totalAmount = null;
            bool valid = activity != null && order.TryGetValue("app_id", out var appId) && order.ContainsKey("sign")
                && order.TryGetValue("biz_content", out var biz);
            if (valid)
            {
                try
                {
                    using var doc = JsonDocument.Parse(order["biz_content"]);
                    outTradeNo = doc.RootElement.TryGetProperty("out_trade_no", out var no) ? no.ToString() : null;
                    totalAmount = doc.RootElement.TryGetProperty("total_amount", out var amount) ? amount.ToString() : null;
                }
                catch (JsonException)
                {
                }
                valid = !string.IsNullOrEmpty(outTradeNo);
            }
            if (!valid)
            {
                Console.WriteLine("[alipay] order string is not a signed app pay order: 订单支付失败 (4000)");
                return new Dictionary<string, string> { ["resultStatus"] = "4000", ["memo"] = "订单支付失败", ["result"] = "" };
            }
            Console.WriteLine($"[alipay] order {outTradeNo} amount {totalAmount}: 用户中途取消 (6001)");
            return new Dictionary<string, string> { ["resultStatus"] = "6001", ["memo"] = "用户中途取消", ["result"] = "" };
        }
    }
}

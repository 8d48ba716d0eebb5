/*
 * Starts Alipay and WeChat payments for shared code and reports their results back. Alipay runs
 * synchronously on a worker task, and its callback fires there. WeChat replies asynchronously, so
 * its result command is kept in a static field that WXPayEntryActivity reads when WeChat returns.
 * The static wxApi is created in MainActivity and replaced by WXPayEntryActivity.
 */
using Android.App;
using Android.Content;
using Com.Alipay.Sdk.App;
using Newtonsoft.Json;
using Plugin.CurrentActivity;
using WelviDor.App.CoreBase;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Utilities;

[assembly: Xamarin.Forms.Dependency(typeof(WelviDor.App.Forms.Droid.PayManager))]
namespace WelviDor.App.Forms.Droid
{
    public class PayManager : IPayManager
    {
        public static Com.Tencent.MM.Opensdk.Openapi.IWXAPI wxApi;
        public static ICommand WxPayResultCommand;

        public PayManager()
        {
        }

        /// <summary>
        /// 调用支付宝支付
        /// </summary>
        /// <param name="order">支付内容</param>
        /// <param name="resultMethod">支付回调方法</param>
        public void AliPay(string order, bool p, PayResultMethod resultMethod)
        {
            IDictionary<string, string> payResult = null;
            // PayV2 blocks until the Alipay flow ends, so it runs off the UI thread. As a result,
            // resultMethod is called on that worker thread rather than the UI thread.
            Task.Factory.StartNew(() => {
                PayTask task = new PayTask(CrossCurrentActivity.Current.Activity);
                payResult = task.PayV2(order, p);
                this.AliPayResult(payResult,resultMethod);
            });
        }
        public void AliPayResult(IDictionary<string, string> payResult, PayResultMethod resultMethod) {

            // A missing or empty result string yields an empty response object instead of null, so
            // a failed or cancelled payment still reaches resultMethod with an object.
            if(payResult!=null && payResult.ContainsKey("result") && !string.IsNullOrEmpty(payResult["result"]))
            {
                string resStr = payResult["result"];
                AliyPayResult result = JsonConvert.DeserializeObject<AliyPayResult>(resStr);
                resultMethod(result);
            }
            else
            {
                resultMethod(new AliyPayResult { alipay_trade_app_pay_response = new alipay_trade_app_pay_response() });
            }
        }

        /// <summary>
        /// 调用微信支付
        /// </summary>
        /// <param name="req">微信支付请求</param>
        /// <param name="resultMethod">支付回调方法</param>
        public void WeixinPay(WxPayReq req, bool p, ICommand resultMethod)
        {
            try
            {
                // The command is stored before sending because WXPayEntryActivity.OnResp executes
                // it later with WeChat's error code; each call replaces the previous command.
                WxPayResultCommand = resultMethod;

                Com.Tencent.MM.Opensdk.Modelpay.PayReq requestWx = new Com.Tencent.MM.Opensdk.Modelpay.PayReq();
                requestWx.AppId = "WECHAT_APP_ID";
                requestWx.PartnerId = req.PartnerId;
                requestWx.PrepayId = req.PrepayId;
                requestWx.PackageValue = req.Package;
                requestWx.NonceStr = req.NonceStr;
                requestWx.TimeStamp = req.TimeStamp;
                requestWx.Sign = req.Sign;
                bool b = wxApi.SendReq(requestWx);
                // A false return means WeChat did not accept the request, so the command is told
                // here with a message string rather than an error code.
                if (!b)
                {
                    WxPayResultCommand.Execute("请求支付时失败");
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as wxApi not yet being set, are reported the same way, as a
                // message string.
                WxPayResultCommand.Execute("请求支付时失败:" + ex.Message);
            }
        }
    }
}

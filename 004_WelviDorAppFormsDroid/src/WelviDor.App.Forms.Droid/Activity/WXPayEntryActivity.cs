/*
 * Receives WeChat's reply to a payment started by PayManager.WeixinPay. On creation it builds a
 * WeChat API object bound to this activity and hands it the launching intent; the SDK then calls
 * OnResp, which passes the error code to the command PayManager stored and closes the activity.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Widget;
using Com.Tencent.MM.Opensdk.Modelbase;
using Android.Graphics;

namespace WelviDor.App.Forms.Droid
{
    [Activity(Name = "com.android_app_20190501.wxapi.WXPayEntryActivity", LaunchMode = LaunchMode.SingleTop, Exported = true)]
    public class WXPayEntryActivity : Activity, Com.Tencent.MM.Opensdk.Openapi.IWXAPIEventHandler
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Replaces the shared PayManager.wxApi that MainActivity created, so later payment
            // requests use this instance.
            PayManager.wxApi = Com.Tencent.MM.Opensdk.Openapi.WXAPIFactory.CreateWXAPI(this, "WECHAT_APP_ID");//将该app注册到微信  
            PayManager.wxApi.HandleIntent(this.Intent, this);
        }
        public void OnReq(BaseReq p0)
        {
        }
        public void OnResp(BaseResp p0) {
            // Only payment responses reach the command, but Finish below runs for every response
            // type.
            if (p0.Type == Com.Tencent.MM.Opensdk.Modelbase.ConstantsAPI.CommandPayByWx)
            {
                if (PayManager.WxPayResultCommand != null)
                {
                    PayManager.WxPayResultCommand.Execute(p0.ErrCode);
                }
            }
            Finish();
        }
	}
}

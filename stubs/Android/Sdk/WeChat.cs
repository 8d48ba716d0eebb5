// Stand-in for the WeChat OpenSDK binding (Com.Tencent.MM.Opensdk: WXAPIFactory, IWXAPI, IWXAPIEventHandler, BaseReq,
// BaseResp, ConstantsAPI, PayReq/PayResp, WXMediaMessage.IMediaObject). The "WeChat app" on this device never pays:
// a valid pay request comes back, as from WeChat, through the app's <package>.wxapi.WXPayEntryActivity with the
// response of a user who cancelled (errCode -2).
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Com.Tencent.MM.Opensdk.Modelbase;
using Com.Tencent.MM.Opensdk.Modelpay;

namespace Com.Tencent.MM.Opensdk.Modelbase
{
    public static class ConstantsAPI
    {
        public const int CommandPayByWx = 5;
    }

    [Register("com/tencent/mm/opensdk/modelbase/BaseReq", DoNotGenerateAcw = true)]
    public abstract class BaseReq : Java.Lang.Object
    {
        public string Transaction { get; set; }
        public string OpenId { get; set; }
        public abstract int Type { get; }

        public virtual bool CheckArgs() => true;
    }

    [Register("com/tencent/mm/opensdk/modelbase/BaseResp", DoNotGenerateAcw = true)]
    public abstract class BaseResp : Java.Lang.Object
    {
        public const int ErrOk = 0, ErrComm = -1, ErrUserCancel = -2;

        // The response code.
        public int ErrCode { get; set; }
        public string ErrStr { get; set; }
        public string Transaction { get; set; }
        public string OpenId { get; set; }
        public abstract int Type { get; }

        internal virtual void FromBundle(Bundle b)
        {
            ErrCode = b.GetInt("_wxapi_baseresp_errcode");
            ErrStr = b.GetString("_wxapi_baseresp_errstr");
            Transaction = b.GetString("_wxapi_baseresp_transaction");
            OpenId = b.GetString("_wxapi_baseresp_openId");
        }

        internal virtual void ToBundle(Bundle b)
        {
            b.PutInt("_wxapi_command_type", Type);
            b.PutInt("_wxapi_baseresp_errcode", ErrCode);
            b.PutString("_wxapi_baseresp_errstr", ErrStr);
            b.PutString("_wxapi_baseresp_transaction", Transaction);
            b.PutString("_wxapi_baseresp_openId", OpenId);
        }
    }
}

namespace Com.Tencent.MM.Opensdk.Modelpay
{
    [Register("com/tencent/mm/opensdk/modelpay/PayReq", DoNotGenerateAcw = true)]
    public class PayReq : BaseReq
    {
        public string AppId { get; set; }
        public string PartnerId { get; set; }
        public string PrepayId { get; set; }
        public string NonceStr { get; set; }
        public string TimeStamp { get; set; }
        public string PackageValue { get; set; }
        public string Sign { get; set; }
        public string ExtData { get; set; }
        public override int Type => ConstantsAPI.CommandPayByWx;

        // As the SDK's checkArgs: every signed field present, extData at most 1024 characters.
        public override bool CheckArgs()
        {
            foreach (var v in new[] { AppId, PartnerId, PrepayId, NonceStr, TimeStamp, PackageValue, Sign })
                if (string.IsNullOrEmpty(v))
                    return false;
            return ExtData == null || ExtData.Length <= 1024;
        }
    }

    [Register("com/tencent/mm/opensdk/modelpay/PayResp", DoNotGenerateAcw = true)]
    public class PayResp : BaseResp
    {
        public string PrepayId { get; set; }
        public string ReturnKey { get; set; }
        public string ExtData { get; set; }
        public override int Type => ConstantsAPI.CommandPayByWx;

        internal override void FromBundle(Bundle b)
        {
            base.FromBundle(b);
            PrepayId = b.GetString("_wxapi_payresp_prepayid");
            ReturnKey = b.GetString("_wxapi_payresp_returnkey");
            ExtData = b.GetString("_wxapi_payresp_extdata");
        }

        internal override void ToBundle(Bundle b)
        {
            base.ToBundle(b);
            b.PutString("_wxapi_payresp_prepayid", PrepayId);
            b.PutString("_wxapi_payresp_returnkey", ReturnKey);
            b.PutString("_wxapi_payresp_extdata", ExtData);
        }
    }
}

namespace Com.Tencent.MM.Opensdk.Modelmsg
{
    [Register("com/tencent/mm/opensdk/modelmsg/WXMediaMessage", DoNotGenerateAcw = true)]
    public class WXMediaMessage : Java.Lang.Object
    {
        [Register("com/tencent/mm/opensdk/modelmsg/WXMediaMessage$IMediaObject", "", "")]
        public interface IMediaObject : IJavaObject
        {
            bool CheckArgs();
            void Serialize(Bundle p0);
            int Type();
            void Unserialize(Bundle p0);
        }
    }
}

namespace Com.Tencent.MM.Opensdk.Openapi
{
    [Register("com/tencent/mm/opensdk/openapi/IWXAPIEventHandler", "", "")]
    public interface IWXAPIEventHandler : IJavaObject
    {
        void OnReq(BaseReq p0);
        void OnResp(BaseResp p0);
    }

    [Register("com/tencent/mm/opensdk/openapi/IWXAPI", "", "")]
    public interface IWXAPI : IJavaObject
    {
        bool RegisterApp(string appId);
        bool SendReq(BaseReq req);
        bool HandleIntent(Intent intent, IWXAPIEventHandler handler);
    }

    public static class WXAPIFactory
    {
        public static IWXAPI CreateWXAPI(Context context, string appId)
        {
            return CreateWXAPI(context, appId, false);
        }

        /// <summary>
        /// The checkSignature argument is ignored here; in the real SDK, true makes the API check
        /// the installed WeChat app's signature before it talks to it.
        /// </summary>
        public static IWXAPI CreateWXAPI(Context context, string appId, bool checkSignature)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            return new WXApiImplV10(context, appId);
        }
    }

    internal sealed class WXApiImplV10 : Java.Lang.Object, IWXAPI
    {
        const string WeChatPackage = "com.tencent.mm";
        readonly Context context;
        string appId;

        public WXApiImplV10(Context context, string appId)
        {
            this.context = context;
            this.appId = appId;
        }

        public bool RegisterApp(string appId)
        {
            if (!string.IsNullOrEmpty(appId))
                this.appId = appId;
            return !string.IsNullOrEmpty(this.appId);
        }

        /// <summary>
        /// Unlike the real SDK, which hands the request to the WeChat app, this stub contacts no
        /// app. Only a PayReq is accepted, and other request types return false. The reply is
        /// always a failure, never a payment.
        /// </summary>
        public bool SendReq(BaseReq req)
        {
            if (req == null || string.IsNullOrEmpty(appId) || !req.CheckArgs())
                return false;
            if (!(req is PayReq pay))
                return false;
            var resp = new PayResp { PrepayId = pay.PrepayId, ExtData = pay.ExtData, Transaction = pay.Transaction };
            if (pay.AppId != appId)
            {
                resp.ErrCode = BaseResp.ErrComm;
                resp.ErrStr = "appid不匹配";
            }
            else
            {
                // Every well-formed pay request whose AppId matches the registered one ends as a
                // user cancel (-2). A real payment through WeChat can also return success (0).
                resp.ErrCode = BaseResp.ErrUserCancel;
                resp.ErrStr = "用户取消";
            }
            Console.WriteLine($"[wechat] pay prepayid={pay.PrepayId}: {resp.ErrStr} (errCode {resp.ErrCode})");
            // WeChat answers the app through its entry activity, after the request has returned.
            var intent = new Intent().SetClassName(context.PackageName, context.PackageName + ".wxapi.WXPayEntryActivity");
            intent.PutExtra("_mmessage_appPackage", WeChatPackage);
            resp.ToBundle(intent.Extras);
            ActivityThread.Post(() =>
            {
                var entry = ActivityThread.FindActivity(context.PackageName + ".wxapi.WXPayEntryActivity")
                    // the app declares it under its manifest package; on this one-app device any such name will do
                    ?? ActivityThread.FindActivity(n => n.EndsWith(".wxapi.WXPayEntryActivity", StringComparison.Ordinal));
                if (entry == null)
                    Console.WriteLine("[wechat] no WXPayEntryActivity in the app; the result is lost");
                else
                    ActivityThread.Launch(entry, intent);
            });
            return true;
        }

        /// <summary>
        /// Only pay responses are read here. The real SDK also passes incoming requests to OnReq
        /// and passes other response types to OnResp.
        /// </summary>
        public bool HandleIntent(Intent intent, IWXAPIEventHandler handler)
        {
            if (intent == null || handler == null || intent.GetStringExtra("_mmessage_appPackage") != WeChatPackage)
                return false;
            if (intent.GetIntExtra("_wxapi_command_type", 0) != ConstantsAPI.CommandPayByWx)
                return false;
            var resp = new PayResp();
            resp.FromBundle(intent.Extras);
            handler.OnResp(resp);
            return true;
        }
    }
}

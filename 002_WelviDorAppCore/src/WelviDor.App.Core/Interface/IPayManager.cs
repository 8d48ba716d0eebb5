/*
 * Platform payment hooks: Alipay with a typed result callback, WeChat Pay with a command callback.
 */
using System.Windows.Input;

namespace WelviDor.App.CoreBase
{
    public interface IPayManager
    {
        void AliPay(string order, bool p, PayResultMethod resultMethod);
        void WeixinPay(WxPayReq req, bool p, ICommand resultMethod);
    }

    public delegate void PayResultMethod(AliyPayResult result);
}

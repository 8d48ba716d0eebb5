/*
 * Fields of a WeChat Pay app payment request, passed to IPayManager.WeixinPay.
 */
namespace WelviDor.App.CoreBase
{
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

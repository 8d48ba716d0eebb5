/*
 * Alipay app-payment result: the response object plus its signature and signature type. The
 * property names match the response's snake_case keys, so a deserializer that binds by name can
 * fill them directly. IPayManager.AliPay passes this type to its PayResultMethod callback.
 */
namespace WelviDor.App.CoreBase
{
    public class AliyPayResult
    {
        public alipay_trade_app_pay_response alipay_trade_app_pay_response { get; set; }
        public string sign { get; set; }
        public string sign_type { get; set; }
    }

    public class alipay_trade_app_pay_response
    {
        public string code { get; set; }
        public string msg { get; set; }
        public string app_id { get; set; }
        public string auth_app_id { get; set; }
        public string charset { get; set; }
        public string timestamp { get; set; }
        public string out_trade_no { get; set; }
        public string total_amount { get; set; }
        public string trade_no { get; set; }
        public string seller_id { get; set; }
    }
}

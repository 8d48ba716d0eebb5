/*
 * Holds a reason, an error_code string and a nested result with integer count and fee and a sid
 * string.
 */
namespace WelviDor.Data.Model
{
    public class JuHeSMSResultModel
    {
        public string reason { get; set; }
        public JuHeSMSResult_result result { get; set; }
        public string error_code { get; set; }
    }
    public class JuHeSMSResult_result
    {
        public int count { get; set; }
        public int fee { get; set; }
        public string sid { get; set; }
    }

}

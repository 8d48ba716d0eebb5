/*
 * Maps the SMSCode table through OrmLite with an auto-increment key; each row stores a mobile
 * number, a code and an integer Status.
 */
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("SMSCode")]
    public class SMSCodeInfo : InfoBase
    {
        [AutoIncrement, PrimaryKey]
        public int SMSCodeId { get; set; }
        public string Mobile { get; set; }
        public string Code { get; set; }
        public int Status { get; set; }
    }
}

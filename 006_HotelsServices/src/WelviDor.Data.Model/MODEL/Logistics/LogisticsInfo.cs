/*
 * Maps rows of the Logistics table through OrmLite. LogisticsId is database-generated, and the
 * other columns are name, subject, remark, sort and status.
 */
namespace WelviDor.Data.Model
{
    using ServiceStack.DataAnnotations;


    [Alias("Logistics")]
    public class LogisticsInfo : TeamInfoBase
    {
        [PrimaryKey]
        [AutoIncrement]
        public int LogisticsId { get; set; }

        public string LogisticsName { get; set; }

        public string Subject { get; set; }

        public string Remark { get; set; }

        public int Sort { get; set; }

        public StatusEnum Status { get; set; }
    }
}

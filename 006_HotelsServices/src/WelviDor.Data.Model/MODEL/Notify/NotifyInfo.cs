/*
 * OrmLite mapping of the Notify table: one notice for an account, with its type, text and read
 * flag. The database generates the id.
 */
namespace WelviDor.Data.Model
{
    using ServiceStack.DataAnnotations;

    [Alias("Notify")]
    public class NotifyInfo : TeamInfoBase
    {
        [PrimaryKey]
        [AutoIncrement]
        public int NotifyId { get; set; }

        public int AccountId { get; set; }

        public NotifyType NotifyType { get; set; }

        public string Content { get; set; }

        public bool IsRead { get; set; }
    }
}

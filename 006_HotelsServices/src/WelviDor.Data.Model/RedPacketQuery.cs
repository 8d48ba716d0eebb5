/*
 * Filter fields for red packets. Type and status are nullable, so either can be left unset.
 */
namespace WelviDor.Data.Model {
    public class RedPacketQuery : QueryBase {
        public int RedPacketId { get; set; }

        public RedPacketType? RedPacketType { get; set; }

        public int AccountId { get; set; }

        public StatusEnum? Status { get; set; }
    }
}

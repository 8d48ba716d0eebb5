/*
 * Plain data holder with no mapping attributes and no base class.
 */
namespace WelviDor.Data.Model {
    public class RedPacketModel {
        public string NickName { get; set; }

        public int AccountId { get; set; }

        public bool IsOpen { get; set; }

        public decimal Amount { get; set; }

    }
}

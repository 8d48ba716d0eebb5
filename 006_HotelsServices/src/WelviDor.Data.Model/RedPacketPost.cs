/*
 * Request data naming a packet type and an account, built on QueryBase.
 */
namespace WelviDor.Data.Model 
{
    public class RedPacketPost : QueryBase
    {
        public RedPacketType RedPacketType { get; set; }

        public int AccountId { get; set; }
    }
}

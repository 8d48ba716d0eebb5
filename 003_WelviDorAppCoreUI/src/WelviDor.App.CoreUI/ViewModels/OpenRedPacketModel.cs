/*
 * Carries a packet type and an owning account id to the open-packet page.
 */
using WelviDor.Data.Model;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class OpenRedPacketModel
    {
        public RedPacketType RedPacketType { get; set; }
        public int AccountId { get; set; }
    }
}

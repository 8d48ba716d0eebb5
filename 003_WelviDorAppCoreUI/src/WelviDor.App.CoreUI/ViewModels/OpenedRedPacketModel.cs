/*
 * Carries a packet type and an amount to the opened-packet and detail pages.
 */
using WelviDor.Data.Model;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class OpenedRedPacketModel
    {
        public RedPacketType RedPacketType { get; set; }
        public decimal Amount { get; set; }
    }
}

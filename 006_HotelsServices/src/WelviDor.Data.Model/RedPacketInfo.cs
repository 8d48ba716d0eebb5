/*
 * Red packet row mapped to the RedPacket table. RedPacketId is assigned by the database, and each
 * packet stores its type, receiving account, pushing account, amount and status.
 */
using System;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model {
    [Alias("RedPacket")]
    public class RedPacketInfo : TeamInfoBase {

        [PrimaryKey]
        [AutoIncrement]
        public Int32 RedPacketId { get; set; }


        public DateTime ReceiveDate { get; set; }


        public RedPacketType RedPacketType { get; set; }


        public Int32 AccountId { get; set; }


        public Int32 PushAccountId { get; set; }


        public Decimal Amount { get; set; }


        public StatusEnum Status { get; set; }



    }
}

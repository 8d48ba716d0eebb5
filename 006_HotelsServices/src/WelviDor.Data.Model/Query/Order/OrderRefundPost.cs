/*
 * Request carrying a list of order ids rather than a single OrderId.
 */
using System.Collections.Generic;

namespace WelviDor.Data.Model
{
    public class OrderRefundPost : QueryBase
    {
        /// <summary>
        /// 订单Id List
        /// </summary>
        public List<int> OrderIdList { get; set; }
    }
}

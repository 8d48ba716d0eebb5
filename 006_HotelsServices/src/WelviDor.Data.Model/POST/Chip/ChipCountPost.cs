using System.Collections.Generic;

namespace WelviDor.Data.Model
{
    public class ChipCountPost : QueryBase
    {
        /// <summary>
        /// 0 表示优惠券 1 开员购账户个数 2 积分个数 3智结宝 5七折购个数 99 开月购账户
        /// </summary>        
        public List<ChipCountModel> ChipCountList { get; set; }
    }
    /// <summary>
    /// The counts are keyed by ChipDetailId and ChipAccountType together. Nothing in this type
    /// stops the list from repeating a pair.
    /// </summary>
    public class ChipCountModel
    {
        /// <summary>
        /// 比赛Id
        /// </summary>
        public int ChipDetailId { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public ChipAccountType ChipAccountType { get; set; }

        /// <summary>
        /// 个数
        /// </summary>
        public int ChipCount { get; set; }
    }
}

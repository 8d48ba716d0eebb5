/*
 * Maps a subset of the Account table through OrmLite, keyed by the auto-increment AccountId, and
 * adds IDCard, which AccountInfo does not declare. Only ParentAccountName is marked Ignore, so it
 * is never read from or written to the table and stays null unless code sets it after loading.
 */
using System;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("Account")]
    public class AccountProfileInfo: InfoBase
    {
        [PrimaryKey, AutoIncrement]
        public int AccountId { get; set; }
        public int ParentId { get; set; }
        public string AccountName { get; set; }
        public string UserName { get; set; }
        public string IDCard { get; set; }
        public string Mobile { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string Picture { get; set; }
        public int Sex { get; set; }
        /// <summary>
        /// Birthday, LastShopingDate and LastChipDate are non-nullable DateTime values, so a new
        /// instance holds DateTime.MinValue in each until set.
        /// </summary>
        public DateTime Birthday { get; set; }
        public string Remark { get; set; }
        public int Type { get; set; }
        public int ChipCount { get; set; }
        public StatusEnum Status { get; set; }
        /// <summary>
        /// Level, TeamUserCount and PushUserCount share columns with AccountLevelInfo, which
        /// rewrites them when it recomputes levels.
        /// </summary>
        public AccountLevel Level { get; set; }
        public decimal Commision { get; set; }
        /// <summary>
        /// 下级用户数量
        /// </summary>
        public int TeamUserCount { get; set; }
        /// <summary>
        /// 推荐用户数量
        /// </summary>
        public int TempUserCount { get; set; }
        /// <summary>
        /// 推荐用户数量
        /// </summary>
        public int TempM1 { get; set; }
        /// <summary>
        /// 推荐用户数量
        /// </summary>
        public int TempM2 { get; set; }
        /// <summary>
        /// 推荐用户数量
        /// </summary>
        public int TempM3 { get; set; }

        

        //会员返还总额
        public decimal ChipCommision { get; set; }
        /// <summary>
        /// ShopCommision maps the Account column of the same name, as on AccountInfo and
        /// AccountSimpleInfo.
        /// </summary>
        public decimal ShopCommision { get; set; }
        /// <summary>
        /// 下单统计
        /// </summary>
        public DateTime LastShopingDate { get; set; }

        [Ignore]
        public string ParentAccountName { get; set; }

        //滚动次数
        public int Scroll { get; set; }

        //最后领取时间
        public DateTime LastChipDate { get; set; }

        //推送的人
        public int PushUserCount { get; set; }

        //是否领取了注册的红包
        public bool IsReceiveRegisterRedPacket { get; set; }
        //签到红包
        public decimal SignRedPacket { get; set; }
        //推荐红包
        public decimal RecommendRedPacket { get; set; }

        public PartChipType PartChipType { get; set; }

        //订单数量
        public int ChipOrderCount { get; set; }
    }
}

/*
 * Maps the Account table through OrmLite, with an auto-increment AccountId key; every other public
 * property is read and written as a column of the same name, since none is marked Ignore.
 * AccountLevelInfo, AccountProfileInfo and AccountSimpleInfo map the same table with narrower sets
 * of columns, so a column rename must be repeated in each of them.
 */
using System;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("Account")]
    public class AccountInfo: InfoBase
    {
        [PrimaryKey, AutoIncrement]
        public int AccountId { get; set; }
        public string AccountName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int Sex { get; set; }
        /// <summary>
        /// Birthday is a non-nullable DateTime, so a new instance holds DateTime.MinValue until it
        /// is set; the same holds for LastShopingDate and LastChipDate.
        /// </summary>
        public DateTime Birthday { get; set; }
        public string Mobile { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// Sex and Type are plain ints rather than enums, so their allowed values are not fixed by
        /// this type.
        /// </summary>
        public int Type { get; set; }
        public string Picture { get; set; }
        public int ParentId { get; set; }
        public string RecommendCode { get; set; }
        public int ChipCount { get; set; }
        public string ExternalCode { get; set; }
        public bool IsNewUser { get; set; }
        public StatusEnum Status { get; set; }
        public string VerificationCode { get; set; }
        public decimal Commision { get; set; }
        public decimal ChipCommision { get; set; }
        public decimal ShopCommision { get; set; }
        public decimal LevelCommision { get; set; }
        //代餐卡余额
        public decimal Amount { get; set; }
        public decimal OutAmount { get; set; }
        //会员等级
        public AccountLevel Level { get; set; }
        //下单统计
        public DateTime LastShopingDate { get; set; }
        public string PayPassword { get; set; }
        /// <summary>
        /// FreezeAmount is a decimal column next to Amount and OutAmount; nothing here keeps any
        /// relation between them.
        /// </summary>
        public decimal FreezeAmount { get; set; }

        /// <summary>
        /// TeamUserCount and PushUserCount are the columns AccountLevelInfo rewrites when it
        /// recomputes a tree of accounts.
        /// </summary>
        public int TeamUserCount { get; set; }
        public int ChipOrderCount { get; set; }
        public int TempUserCount { get; set; }
        public int TempM1 { get; set; }
        public int TempM2 { get; set; }
        public int TempM3 { get; set; }
        public int Scroll { get; set; }
        public DateTime LastChipDate { get; set; }
        public int PushUserCount { get; set; }
        //是否领取了注册的红包
        public bool IsReceiveRegisterRedPacket { get; set; }
        //签到红包
        public decimal SignRedPacket { get; set; }
        //推荐红包
        public decimal RecommendRedPacket { get; set; }
        
        public PartChipType PartChipType { get; set; }
    }
}

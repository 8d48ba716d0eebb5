/*
 * Maps another subset of the Account table through OrmLite, keyed by the auto-increment AccountId.
 * It has no Ignore-marked properties, so OrmLite reads and writes every property as a column. It
 * shares most columns with AccountInfo, adds IDCard, and is what AccountDataModel embeds as its
 * Account.
 */
using System;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("Account")]
    public class AccountSimpleInfo : InfoBase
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
        /// Birthday is a non-nullable DateTime, so an instance built in code holds
        /// DateTime.MinValue until set.
        /// </summary>
        public DateTime Birthday { get; set; }
        public string Remark { get; set; }
        public int Type { get; set; }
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
        public decimal Amount { get; set; }
        public decimal OutAmount { get; set; }
        public AccountLevel Level { get; set; }
        public int TeamUserCount { get; set; }
        public int ChipOrderCount { get; set; }
    }
}

/*
 * Maps the AccountBank table through OrmLite with an auto-increment AccountBankId key; each row
 * holds a bank account's holder, bank and card number as strings, plus ordering, remark and status
 * values.
 */
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("AccountBank")]
    public class AccountBankInfo : TeamInfoBase
    {
        [PrimaryKey, AutoIncrement]
        public int AccountBankId { get; set; }
        //银行账户名
        public string UserName { get; set; }

        //银行名称
        public string BankName { get; set; }

        //银行卡号
        public string BankCode { get; set; }

        //排序
        public int Sort { get; set; }

        //备注
        public string Remark { get; set; }
        public StatusEnum Status { get; set; }
    }
}

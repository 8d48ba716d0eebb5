/*
 * Carries the fields of one AccountBank row together with an AccountId. BankName appears here,
 * while AccountBankView carries BankId and Name instead.
 */
namespace WelviDor.Data.Model
{
    public class AccountBankPost : QueryBase
    {
        public int AccountId { get; set; }
        public int AccountBankId { get; set; }
        //银行名称
        public string BankName { get; set; }
        public string UserName { get; set; }
        //银行卡号
        public string BankCode { get; set; }
        //备注
        public string Remark { get; set; }

        //排序
        public int Sort { get; set; }
        public StatusEnum Status { get; set; }
    }
}

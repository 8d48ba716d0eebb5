/*
 * Carries an AccountId and a UserName string on top of QueryBase.
 */
namespace WelviDor.Data.Model
{
    public class AccountUpdateUserNamePost : QueryBase
    {
        public int AccountId { get; set; }
        public string UserName { get; set; }
    }
}

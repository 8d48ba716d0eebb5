/*
 * Carries Password and NewPassword as plain strings; this type does no checking.
 */
namespace WelviDor.Data.Model
{
    public class AccountUpdatePasswordPost : QueryBase
    {
        public string Password { get; set;}
        public string NewPassword { get; set; }
    }
}

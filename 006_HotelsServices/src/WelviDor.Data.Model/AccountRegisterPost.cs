/*
 * Request body for account registration, built on QueryBase: user name, phone, two password fields
 * and a verification code.
 */
namespace WelviDor.Data.Model
{
    public class AccountRegisterPost : QueryBase
    {
        public string UserName { get; set; }
        public string Phone { get; set; }
        public string Password { get; set; }

        public string NewPassword { get; set; }
        public string VerificationCode { get; set; }
    }
}

/*
 * Carries a mobile number, two passwords and a verification code as strings; its shape matches
 * AccountLostPasswordPost.
 */
namespace WelviDor.Data.Model
{
    public class AccountUpdatePayPasswordPost : QueryBase
    {
        public string Mobile { get; set; }
        public string Password { get; set; }

        public string NewPassword { get; set; }
        public string VerificationCode { get; set; }
    }
}

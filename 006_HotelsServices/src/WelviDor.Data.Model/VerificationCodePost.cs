/*
 * Carries a single Mobile string on top of QueryBase.
 */
namespace WelviDor.Data.Model
{
    public class VerificationCodePost: QueryBase
    {
        public string Mobile { get; set; }
    }
}

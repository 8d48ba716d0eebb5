/*
 * Request body adding a pay password to QueryBase for the password check.
 */
namespace WelviDor.Data.Model
{
    public class AccountCheckPayPasswordPost : QueryBase
    {
        public string PayPassword { get; set; }
    }
}

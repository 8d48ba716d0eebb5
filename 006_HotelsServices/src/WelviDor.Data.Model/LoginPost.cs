/*
 * Carries a Name and a Password as plain strings, with no checks.
 */
namespace WelviDor.Data.Model
{
    public class LoginPost : QueryBase
    {
        public string Name { get; set; }
        public string Password { get; set; }
    }
}

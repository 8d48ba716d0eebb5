/*
 * Holds an account id and three ints, Mfirst, Msecond and Mthird; the empty constructor leaves all
 * four at 0.
 */
namespace WelviDor.Data.Model
{
    public class AccountModel
    {
        public AccountModel()
        {
        }
        public int AccountId { get; set; }
        public int Mfirst { get; set; }
        public int Msecond { get; set; }
        public int Mthird { get; set; }
    }
}

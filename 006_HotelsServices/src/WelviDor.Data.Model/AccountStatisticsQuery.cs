/*
 * Carries a single AccountId on top of QueryBase, with no logic.
 */
namespace WelviDor.Data.Model
{
    public class AccountStatisticsQuery: QueryBase
    {
        public int AccountId { get; set;}
    }
}

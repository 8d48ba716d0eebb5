/*
 * Carries one TimeType value, which holds the enum's zero value when unset.
 */
namespace WelviDor.Data.Model
{
    public class AccountUserStatisticsQuery: QueryBase
    {
        public TimeType Type { get; set; }
    }
}

/*
 * Adds TeamId and CreateAccountId to InfoBase for the row models that derive from it.
 */
using WelviDor.Data.Model;

namespace WelviDor.Data.Model
{
    public class TeamInfoBase : InfoBase
    {
        public int TeamId { get; set; }
        public int CreateAccountId { get; set; }
    }
}

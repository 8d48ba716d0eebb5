/*
 * Carries a search string and a nullable Status that can be left unset.
 */
namespace WelviDor.Data.Model
{
    public class AddressQuery : QueryBase
    {
        public string SearchKey { get; set; }

        public StatusEnum? Status { get; set; }
    }
}

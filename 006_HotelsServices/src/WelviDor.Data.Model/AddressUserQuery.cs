/*
 * Carries an AddressId and a search string, with IsDefault and Status nullable so either can be
 * left unset.
 */
namespace WelviDor.Data.Model
{
    public class AddressUserQuery : QueryBase
    {
        public int AddressId { get; set; }
        public string SearchKey { get; set; }
        public bool? IsDefault { get; set; }
        public StatusEnum? Status { get; set; }
    }
}

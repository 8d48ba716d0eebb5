/*
 * Carries an AlipayId, a search string and a non-nullable Status.
 */
namespace WelviDor.Data.Model
{
    public class AlipayQuery : QueryBase
    {
        public int AlipayId { get; set; }
        public string SearchKey { get; set; }
        public StatusEnum Status { get; set; }
    }
}

/*
 * Request naming one ChipQualificationId along with ChipCount, AtNumber and Profit values.
 */
namespace WelviDor.Data.Model
{
    public class ChipQualificationPost : QueryBase
    {
        public int ChipQualificationId { get; set; }
        public int ChipCount { get; set; }
        public int AtNumber { get; set; }
        public int Profit { get; set; }
    }
}

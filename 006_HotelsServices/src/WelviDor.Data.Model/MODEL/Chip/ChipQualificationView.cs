/*
 * Row shape of the v_ChipQualification view. It keeps ChipQualificationInfo's key, ids, counts,
 * numbers and profit and adds AccountName, but it has no IsChipSuccess, Sort, Remark or DataFrom.
 */
namespace WelviDor.Data.Model
{
    using ServiceStack.DataAnnotations;

    [Alias("v_ChipQualification")]
    public class ChipQualificationView : TeamInfoBase
    {
        [AutoIncrement]
        [PrimaryKey]
        public int ChipQualificationId { get; set; }

        public int ChipId { get; set; }

        public int ChipDetailId { get; set; }

        public int ProductId { get; set; }

        public int AccountId { get; set; }

        public int ChipCount { get; set; }

        public int ChipOrderCount { get; set; }

        public int AtNumber { get; set; }

        public int TryAtNumber { get; set; }

        public int Profit { get; set; }

        public string AccountName { get; set; }
    }
}

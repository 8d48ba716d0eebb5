/*
 * Maps rows of the ChipQualification table through OrmLite, linking an AccountId to a ChipId,
 * ChipDetailId and ProductId along with count, number, profit and sort columns.
 */
namespace WelviDor.Data.Model
{
    using ServiceStack.DataAnnotations;



    [Alias("ChipQualification")]
    public class ChipQualificationInfo : TeamInfoBase
    {
        [PrimaryKey]
        [AutoIncrement]
        public int ChipQualificationId { get; set; }

        public int ChipId { get; set; }

        public int ChipDetailId { get; set; }

        public int ProductId { get; set; }

        public int AccountId { get; set; }

        public int ChipCount { get; set; }

        public int ChipOrderCount { get; set; }

        public int AtNumber { get; set; }

        public int TryAtNumber { get; set; }

        /// <summary>
        /// Declared as an int rather than a bool, and ChipQualificationView does not carry it.
        /// </summary>
        public int IsChipSuccess { get; set; }

        public int Profit { get; set; }

        public int Sort { get; set; }

        public string Remark { get; set; }

        public ChipQualificationDataFrom DataFrom { get; set; }
    }
}

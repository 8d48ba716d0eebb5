/*
 * Carries ids, a search string and a chip date range. Only Status is nullable, so PartChipType,
 * Type and both dates fall back to zero or DateTime.MinValue when unset.
 */
using System;

namespace WelviDor.Data.Model
{
    public class AccountQuery : QueryBase
    {
        public int ParentId { get; set; }
        public int AccountId { get; set; }
        public string SearchKey { get; set; }
        public int Type { get; set; }
        public StatusEnum? Status { get; set; }
        public PartChipType PartChipType { get; set; }
        public DateTime ChipStartDate { get; set; }
        public DateTime ChipEndDate { get; set; }
    }
}

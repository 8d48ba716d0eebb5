/*
 * Request pairing one ChipId with a list of ChipDetailModel entries.
 */
using System.Collections.Generic;

namespace WelviDor.Data.Model
{
    public class ChipDetailPost : QueryBase
    {
        public int ChipId { get; set; }
        public List<ChipDetailModel> ChipDetailModel { get; set; }
    }
}

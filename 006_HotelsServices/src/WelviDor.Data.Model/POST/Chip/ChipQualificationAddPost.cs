/*
 * Request holding one ChipId, ChipDetailId and ProductId together with a list of account ids.
 */
using System.Collections.Generic;

namespace WelviDor.Data.Model
{
    public class ChipQualificationAddPost : QueryBase
    {
        public int ChipId { get; set; }
        public int ChipDetailId { get; set; }
        public int ProductId { get; set; }
        public List<int> AccountList { get; set; }
    }
}

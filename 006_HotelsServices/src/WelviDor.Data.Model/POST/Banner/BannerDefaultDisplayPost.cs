using System.Collections.Generic;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// One IsDisplay value goes with the whole list of banner ids.
    /// </summary>
    public class BannerDefaultDisplayPost : QueryBase
    {
        /// <summary>
        /// Banner Id 列表
        /// </summary>
        public List<int> BannerList { get; set; }
        /// <summary>
        /// 是否默认展示
        /// </summary>
        public bool IsDisplay { get; set; }
    }
}

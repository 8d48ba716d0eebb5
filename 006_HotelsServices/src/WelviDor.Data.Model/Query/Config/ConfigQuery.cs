using System;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// Type and Status are both nullable, so null is a separate state from every ConfigType or
    /// StatusEnum value.
    /// </summary>
    public class ConfigQuery : QueryBase
    {
        /// <summary>
        /// ConfigId
        /// </summary>
        public int ConfigId { get; set; }
        /// <summary>
        /// Key
        /// </summary>
        public ConfigType? Type { get; set; }
        /// <summary>
        /// 搜索内容
        /// </summary>
        public string SearchKey { get; set; }
        /// <summary>
        /// 状态 
        /// StatusEnum.All 全部数据
        /// </summary>
        public StatusEnum? Status { get; set; }
    }
}

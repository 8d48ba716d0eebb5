/*
 * Goods query fields: id, code, name, team and type.
 */
using System;

namespace WelviDor.Data.Model
{
    public class GoodsQuery : QueryBase
    {
        public int ProductId { get; set; }
        /// <summary>
        /// Private, so no code outside this class can set it.
        /// </summary>
        private int SupplierId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int TeamId { get; set; }
        public GoodsType Type { get; set; }
    }
}

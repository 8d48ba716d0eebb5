using System.Collections.Generic;

namespace WelviDor.Data
{
    /// <summary>
    /// 查询对象
    /// </summary>
    public class QueryBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public QueryBase()
        {
            // Defaults to page 1 with 20 rows and an empty sort list, so callers can append sorts
            // without a null check.
            Page = new PageInfo() { Page = 1, Size = 20 };
            Sorts = new List<SortInfo>();
        }

        /// <summary>
        /// 令牌
        /// </summary>
        public string Token
        {
            get;
            set;
        }

        /// <summary>
        /// 分页信息
        /// </summary>
        public PageInfo Page
        {
            get;
            set;
        }

        /// <summary>
        /// 排序条件
        /// </summary>
        public List<SortInfo> Sorts
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 分页信息
    /// </summary>
    public class PageInfo
    {
        /// <summary>
        /// 当前页
        /// </summary>
        public int Page
        {
            get;
            set;
        }

        /// <summary>
        /// 页大小
        /// </summary>
        public int Size
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 排序信息
    /// </summary>
    public class SortInfo
    {
        /// <summary>
        /// 要排序的属性
        /// </summary>
        public string Key
        {
            get;
            set;
        }

        /// <summary>
        /// 排序格式
        /// </summary>
        public SortEnum Sort
        {
            // An unset Sort is 0, which is DESC.
            get;
            set;
        }
    }

    /// <summary>
    /// 排序
    /// </summary>
    public enum SortEnum
    {
        /// <summary>
        /// 降序
        /// </summary>
        DESC = 0,
        /// <summary>
        /// 升序
        /// </summary>
        ASC = 1,
        /// <summary>
        /// These aliases share values with DESC (0) and ASC (1). ToString on 0 may return any of
        /// DESC, Desc or Descending, so never rely on the name.
        /// </summary>
        Desc = DESC,
        Asc = ASC,
        Descending = DESC
    }
}

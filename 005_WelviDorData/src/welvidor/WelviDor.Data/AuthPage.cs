using System.Collections.Generic;

namespace WelviDor.Data
{
    public class AuthPage
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int AuthPageId
        {
            get;
            set;
        }

        /// <summary>
        /// 所属组ID
        /// </summary>
        public int AuthGroupId
        {
            get;
            set;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 地址
        /// </summary>
        public string Url
        {
            get;
            set;
        }

        /// <summary>
        /// 图标
        /// </summary>
        public string Icon
        {
            get;
            set;
        }

        /// <summary>
        /// 排序
        /// </summary>
        public int Sort
        {
            get;
            set;
        }

        /// <summary>
        /// 是否当前
        /// </summary>
        public bool IsCurrent
        {
            get;
            set;
        }

        /// <summary>
        /// 包含步
        /// </summary>
        public List<AuthAction> ChildActionList
        {
            get;
            set;
        }
    }
}

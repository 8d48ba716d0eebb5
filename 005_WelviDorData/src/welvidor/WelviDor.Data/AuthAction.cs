namespace WelviDor.Data
{
    public class AuthAction
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int AuthActionId
        {
            get;
            set;
        }

        /// <summary>
        /// 所属页ID
        /// </summary>
        public int AuthPageId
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
        /// 标签
        /// </summary>
        public string Tag
        {
            get;
            set;
        }
    }
}

/*
 * Generic response envelope pairing a string status code and a list of message texts with a typed
 * data payload and an integer total.
 */
using System.Collections.Generic;

namespace WelviDor.Data
{
    public class ServiceResult<T>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ServiceResult()
        {
            // Each new result starts with Code "0", while Message remains null until a caller
            // assigns a list.
            Code = "0";
        }
        public string Code
        {
            get;
            set;

        }

        /// <summary>
        /// 文字内容
        /// </summary>
        public List<string> Message
        {
            get;
            set;
        }

        /// <summary>
        /// 数据内容
        /// </summary>
        public T Data
        {
            get;
            set;
        }

        /// <summary>
        /// 总数
        /// </summary>
        public int Count
        {
            // Count is set apart from Data; nothing here keeps the two in step.
            get;
            set;
        }

    }
}

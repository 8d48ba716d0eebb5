/*
 * Parses text to a DateTime using the current culture's rules, and returns null instead of
 * throwing when the text cannot be read as a date.
 */
using System;

namespace WelviDor.Data
{
    /// <summary>
    /// 扩展方法
    /// </summary>
    public static class DataExtensions
    {
        /// <summary>
        /// 字符串转时间，无法转换时返回 null
        /// </summary>
        public static DateTime? ToDateTime(this string value)
        {
            DateTime result;
            // TryParse also fails on null, so a null string yields null.
            if (DateTime.TryParse(value, out result))
            {
                return result;
            }
            return null;
        }
    }
}

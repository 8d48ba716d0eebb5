/*
 * General extension helpers: lenient int conversion, enum descriptions from DescriptionAttribute,
 * a mobile number check, HTML-to-plain-text conversion, and Distinct by key. They live in the
 * CoreBase namespace, so callers need that using directive to see them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;

namespace WelviDor.App.CoreBase
{
    public static class CoreExtensions
    {
        /// <summary>
        /// 转 int: 枚举取其值, 字符串解析, 失败时返回 defaultValue
        /// </summary>
        public static int ToInt(this object value, int defaultValue = 0)
        {
            if (value == null)
                return defaultValue;
            // Strings are trimmed and parsed on their own, so bad text returns the default instead
            // of a FormatException. Enums and other IConvertible values go through
            // Convert.ToInt32, and overflow or an unsupported type also gives the default.
            if (value is string s)
                return int.TryParse(s.Trim(), out var i) ? i : defaultValue;
            try
            {
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 枚举的 [Description]; 别名成员 (同值) 取第一个带描述的字段
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            // Collects every public static field whose value equals this one, so aliased members
            // with the same value are all considered. An undefined value matches no field and
            // falls back to ToString.
            var fields = value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => Equals(f.GetValue(null), value)).ToList();
            var description = fields.Select(f => f.GetCustomAttribute<DescriptionAttribute>()).FirstOrDefault(d => d != null);
            return description?.Description ?? (fields.Count > 0 ? fields[0].Name : value.ToString());
        }

        /// <summary>
        /// 大陆手机号: 1 开头的 11 位数字
        /// </summary>
        public static bool IsMobilePhone(this string s)
        {
            return s != null && Regex.IsMatch(s, @"^1\d{10}$");
        }

        /// <summary>
        /// 去掉 html 标签与实体, 得到 Label 可显示的纯文本 (段落/换行保留为换行)
        /// </summary>
        public static string Filter(this string html)
        {
            if (string.IsNullOrEmpty(html))
                return html;
            // Order matters here. Script and style blocks go first, with their content. Line-break
            // tags become newlines before all other tags are stripped. Entities are decoded only
            // after that, so encoded angle brackets are never taken for tags.
            var text = Regex.Replace(html, @"<(script|style)\b[^>]*>.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"<br\s*/?>|</(p|div|li|h\d)\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            text = WebUtility.HtmlDecode(text);
            // Runs of spaces, tabs, and non-breaking or full-width spaces collapse to one space.
            // The next step squeezes spaces around newlines and blank lines, so "a \n\n b" becomes
            // "a\nb".
            text = Regex.Replace(text, @"[ \t\r\f\u00a0\u3000]+", " ");
            text = Regex.Replace(text, @" *\n[ \n]*", "\n");
            return text.Trim();
        }

        /// <summary>
        /// 按键去重, 保留每个键的第一个元素
        /// </summary>
        public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var item in source)
            {
                if (seen.Add(keySelector(item)))
                    yield return item;
            }
        }
    }
}

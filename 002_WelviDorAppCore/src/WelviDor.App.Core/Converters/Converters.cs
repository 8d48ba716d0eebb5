/*
 * Value converters for bindings: bool negation, DateTime formatting, a ¥ price string, masked
 * phone numbers, and a flag looked up in a string-to-bool dictionary. They return a fallback for
 * input of the wrong type rather than throwing, except PositionStateConverter.ConvertBack, which
 * is one-way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace WelviDor.App.Core
{
    /// <summary>
    /// bool 取反
    /// </summary>
    public class IsFalseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not true, including null or a non-bool, becomes true.
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Negation is its own inverse, so converting back uses the same rule.
            return !(value is bool b && b);
        }
    }

    /// <summary>
    /// 日期格式化, 格式来自 ConverterParameter (默认 yyyy-MM-dd HH:mm)
    /// </summary>
    public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var format = parameter as string;
            if (value is DateTime d)
                return d.ToString(string.IsNullOrEmpty(format) ? "yyyy-MM-dd HH:mm" : format);
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or unparseable text gives DateTime.MinValue.
            return DateTime.TryParse(value as string, out var d) ? d : default(DateTime);
        }
    }

    /// <summary>
    /// 金额: ¥0.00
    /// </summary>
    public class PriceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;
            try
            {
                // For example, 12.5 gives ¥12.50. A value that Convert.ToDecimal rejects goes to
                // the catch and shows its plain ToString.
                return "¥" + System.Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString("F2", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return value.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Strips leading ¥ signs so a string made by Convert parses back; a failed parse gives
            // 0.
            return decimal.TryParse((value as string)?.TrimStart('¥'), NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : 0m;
        }
    }

    /// <summary>
    /// 手机号中间四位打码: 138****0000
    /// </summary>
    public class MobileConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var s = value as string;
            // Strings under 11 characters come back unmasked. Longer ones keep everything from
            // index 7 onward, so indices 3 to 6 are the ones replaced.
            if (s == null || s.Length < 11)
                return s;
            return s.Substring(0, 3) + "****" + s.Substring(7);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// PositionState[ConverterParameter] 是否为 true
    /// </summary>
    public class PositionStateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // False when the value is not such a dictionary, the parameter is not a string, or the
            // key is missing.
            return value is IDictionary<string, bool> state && parameter is string key && state.TryGetValue(key, out var visible) && visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

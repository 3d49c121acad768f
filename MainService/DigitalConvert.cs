using System;
using System.Globalization;

namespace Solredex.CC.DigitalHelper
{
    /// <summary>
    /// 类型转换
    /// </summary>
    public static class DigitalConvert
    {
        /// <summary>
        /// 转为文本，为 null 时返回默认值
        /// </summary>
        public static string ToString(object value, string defaultValue)
        {
            return value == null ? defaultValue : value.ToString();
        }

        /// <summary>
        /// 转为整数，不是数字时返回默认值
        /// </summary>
        public static int ToInt(string text, int defaultValue)
        {
            int result;
            return int.TryParse(text, out result) ? result : defaultValue;
        }

        /// <summary>
        /// 读取 "yyyy-MM-dd" 格式的日期，与周按钮 Tag 的写法相同（当前区域）
        /// </summary>
        public static DateTime ToDateTime(string text)
        {
            return DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.CurrentCulture);
        }
    }
}

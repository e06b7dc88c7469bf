/*
 * Converts any value to an int or a double by parsing its string form, so null, text and
 * out-of-range numbers all give 0.
 */
using System;

namespace EvreTix.Common
{
    /// <summary>
    /// 数据类型转换，不能转换的值返回0
    /// </summary>
    public static class DataConverter
    {
        public static int CLng(object input)
        {
            int result;
            // For example, "12.5" fails int parsing and gives 0.
            int.TryParse(Convert.ToString(input), out result);
            return result;
        }

        public static double CDouble(object input)
        {
            double result;
            double.TryParse(Convert.ToString(input), out result);
            return result;
        }
    }
}

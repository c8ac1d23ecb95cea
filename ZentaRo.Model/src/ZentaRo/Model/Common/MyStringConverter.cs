/*
 * CsvHelper converter that writes each value wrapped as ="value" and removes that wrapper again on
 * read.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;

namespace ZentaRo.Model.Common
{
    public class MyStringConverter : DefaultTypeConverter
    {
        public override string ConvertToString(object value, IWriterRow row, MemberMapData memberMapData)
        {
            return $"=\"{value}\"";
        }

        public override object ConvertFromString(string text, IReaderRow row, MemberMapData memberMapData)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";  // 处理空值或其他特殊情况
            }

            if (text.StartsWith("=\"") && text.EndsWith("\""))
            {
                // Example: text ="007" has length 6, and Substring(2, 3) returns 007.
                return text.Substring(2, text.Length - 3); // 移除格式符号，返回原始文本
            }

            return text;
        }
    }
}

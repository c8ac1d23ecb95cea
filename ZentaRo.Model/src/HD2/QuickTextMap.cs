/*
 * Maps quick text records to CSV for CsvHelper, with header names taken from QuickTextList. Both
 * columns go through the nested StringTypeConverter instead of CsvHelper's default converters.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HD2
{
    public class QuickTextMap : ClassMap<HD2_QuickText>
    {
        public static List<CSVModel> QuickTextList = new List<CSVModel>
        {
            new CSVModel{ FieldName="Index",Name="Index" },
            new CSVModel{ FieldName="QuickText",Name="QuickText" },
            new CSVModel{ Name ="Error",IsExport =false},
        }; 
        public QuickTextMap()
        {
            if(QuickTextList?.Find(l=>l.Name.Equals("Error"))?.IsExport== true)
                Map(m => m.ErrorMsg).Name(QuickTextList?.Find(l => l.Name.Equals("Error"))?.ExportName??"Error");
            // An entry that exists supplies its ExportName unchanged; only a missing entry falls
            // back to the literal.
            Map(m => m.Index).Name(QuickTextList.Any(l => l.Name.Equals("Index")) ? QuickTextList.Find(l => l.Name.Equals("Index")).ExportName : "Index").TypeConverter<StringTypeConverter>();
            Map(m => m.QuickText).Name(QuickTextList.Any(l => l.Name.Equals("QuickText")) ? QuickTextList.Find(l => l.Name.Equals("QuickText")).ExportName : "QuickText").TypeConverter<StringTypeConverter>();
        }
        /// <summary>
        /// Passes values through unchanged: reading returns the raw field text, and writing uses
        /// ToString, turning a null value into an empty field.
        /// </summary>
        public class StringTypeConverter : ITypeConverter
        {
            public object ConvertFromString(string rawValue, IReaderRow row, MemberMapData memberMapData)
            {
                return rawValue;
            }

            public string ConvertToString(object value, IWriterRow row, MemberMapData memberMapData)
            {
                return value?.ToString() ?? "";
            }
        }
    }
}

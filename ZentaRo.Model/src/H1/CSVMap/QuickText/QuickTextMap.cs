/*
 * Maps H1_QuickText to CSV with headers drawn from QuickTextList, and routes both data columns
 * through a pass-through converter so their text is read and written without CsvHelper's default
 * type conversion.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.H1.CSVMap.QuickText
{
    public class QuickTextMap : ClassMap<H1_QuickText>
    {
        public static List<CSVModel> QuickTextList = new List<CSVModel>()
        {
            new CSVModel{FieldName="Index",Name="Index"},
            new CSVModel{FieldName="QuickText",Name="QuickText"},
            new CSVModel{Name="Error",IsExport=false}
        };


        public QuickTextMap()
        {
            // The Error column appears only when its entry's IsExport is true at construction
            // time.
            if (QuickTextList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg).Name(QuickTextList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            Map(m => m.Index).Name( QuickTextList.Any(l => l.Name.Equals("Index"))? QuickTextList.Find(l => l.Name.Equals("Index")).ExportName:"Index").TypeConverter<StringTypeConverter>();
            Map(m => m.QuickText).Name(QuickTextList.Any(l => l.Name.Equals("QuickText")) ? QuickTextList.Find(l => l.Name.Equals("QuickText")).ExportName : "QuickText").TypeConverter<StringTypeConverter>();
        }
        /// <summary>
        /// Returns the raw cell text unchanged on read, with no trimming or parsing here; on write,
        /// a null value becomes an empty cell, so null gives "" and 12 gives "12".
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

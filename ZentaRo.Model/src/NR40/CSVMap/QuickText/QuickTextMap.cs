/*
 * Maps quick text records to CSV columns, resolving each header from the descriptor list by Name
 * as the other maps do. Both data columns go through a nested converter that passes text through
 * unchanged and writes null as an empty field.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using CsvHelper.TypeConversion;
using ZentaRo.Model.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.NR40.CSVMap.QuickText
{
    public class QuickTextMap : ClassMap<NR40_QuickText>
    {
        public static List<CSVModel> QuickTextList = new List<CSVModel>() {
            new CSVModel{
                 FieldName="Index",
                Name="Index"
            },
            new CSVModel{
               FieldName="QuickText",
                Name="QuickText"
            },  
            new CSVModel
            {
                Name = "Error",
                IsExport = false
            },

        };
        public QuickTextMap()
        {
            // Error is mapped before the data columns, so when its descriptor's IsExport is true
            // it takes the first column position in written files.
            if(QuickTextList?.Find(l=>l.Name.Equals("Error"))?.IsExport==true)
            {
                Map(m=>m.ErrorMsg).Name(QuickTextList?.Find(l=>l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            Map(m => m.Index).Name(QuickTextList.Any(l=>l.Name.Equals("Index")) ? QuickTextList.Find(l=>l.Name.Equals("Index")).ExportName : "Index").TypeConverter<StringTypeConverter> ();
            Map(m => m.QuickText).Name(QuickTextList.Any(l=>l.Name.Equals("QuickText")) ? QuickTextList.Find(l=>l.Name.Equals("QuickText")).ExportName : "QuickText").TypeConverter<StringTypeConverter>();
        }
        /// <summary>
        /// 自定义字符串类型转换
        /// </summary>
        public class StringTypeConverter : ITypeConverter

        {
            /// <summary>
            /// Returns the raw field text as read, with no trimming or parsing, so an empty field
            /// comes back as an empty string.
            /// </summary>
            public object ConvertFromString(string rawValue, IReaderRow row, MemberMapData memberMapData)
            {
                return rawValue;
            }
            /// <summary>
            ///  自定义转换:
            ///    1、为null 返回 string ""
            /// </summary>
            public string? ConvertToString(object? value, IWriterRow row, MemberMapData memberMapData)
            {
                // Non-null values are written through their own ToString; for example, the number
                // 12 becomes the text 12.
                if(value==null)
                {
                    return "";
                }
                return value?.ToString()??"";
            }
        }
    }
} 

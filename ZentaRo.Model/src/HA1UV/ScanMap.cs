/*
 * Maps HA1UV scan-list records to CSV columns for CsvHelper using a shared static list of column
 * descriptors. The constructor looks up each descriptor by Name and takes its ExportName as the
 * header. It falls back to the Name literal when no descriptor matches or ExportName is null.
 * Several descriptor Names differ from the property they label, such as "ScanCondition" for
 * ScanStayConditionsName. Header text is fixed at construction, so edits to ItemsList affect only
 * maps created later.
 */
using ZentaRo.Model.Common;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.HA1UV
{
    /// <summary>
    /// 扫描表 CVS字段映射
    /// </summary>
    public class ScanMap : ClassMap<HA1UV_Scan>
    {
        /// <summary>
        /// Only Name, ExportName and IsExport are read by this map; FieldName, ImportName, IsEnum
        /// and IsBool are not used here. Find returns the first entry with a matching Name, so
        /// Names must stay unique and non-null.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel>
        {
            new CSVModel{FieldName="Index",ImportName="Index",Name= "Index"},
            new CSVModel{FieldName="ScanSheetName",ImportName="ScanSheetName",Name= "ScanSheetName"},
            new CSVModel{FieldName="SpecifyTransmitChannel",ImportName="SpecifyTransmitChannelName",Name= "DesignatedTransmissionChannel",IsEnum=true},
            new CSVModel{FieldName="ScanStayConditions",ImportName="ScanStayConditionsName",IsEnum=true,Name= "ScanCondition"},
            new CSVModel{FieldName="HangTime",ImportName="HangTimeName", Name = "ScanHangTime",IsEnum=true},
            new CSVModel{FieldName="IsTalkback",ImportName="IsTalkbackName", Name = "IsTalkback",IsBool=true},
            new CSVModel{FieldName="ScanMode",ImportName="ScanModeName", Name = "ScanMode",IsEnum=true},
            new CSVModel{FieldName="TransmitChannel",ImportName="TransmitChannelName",Name="TransmitChannel",IsEnum=true},
            new CSVModel{FieldName="PriorityChannel1",ImportName="PriorityChannel1Name",Name="PriorityChannel1",IsEnum=true},
            new CSVModel{FieldName="PriorityChannel2",ImportName="PriorityChannel2Name",IsEnum=true,Name="PriorityChannel2"},
            new CSVModel{FieldName="ChannelMembers",ImportName="ChannelMembers",Name="ScanChannelList"},
            new CSVModel{Name="Error",IsExport=false}
        };
        public ScanMap()
        {
            //错误
            if (ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMessage).Name(ItemsList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            Map(m => m.Index).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.ScanSheetName).Name(ItemsList?.Find(l => l.Name.Equals("ScanSheetName"))?.ExportName ?? "ScanSheetName");
            Map(m => m.SpecifyTransmitChannelName).Name(ItemsList?.Find(l => l.Name.Equals("DesignatedTransmissionChannel"))?.ExportName ?? "DesignatedTransmissionChannel");
            Map(m => m.ScanStayConditionsName).Name(ItemsList?.Find(l => l.Name.Equals("ScanCondition"))?.ExportName ?? "ScanCondition");
            Map(m => m.HangTimeName).Name(ItemsList?.Find(l => l.Name.Equals("ScanHangTime"))?.ExportName ?? "ScanHangTime");
            Map(m => m.IsTalkbackName).Name(ItemsList?.Find(l => l.Name.Equals("IsTalkback"))?.ExportName ?? "IsTalkback");
            Map(m => m.ScanModeName).Name(ItemsList?.Find(l => l.Name.Equals("ScanMode"))?.ExportName ?? "ScanMode");
            //发信频道
            Map(m => m.TransmitChannelName).Name(ItemsList?.Find(l => l.Name.Equals("TransmitChannel"))?.ExportName ?? "TransmitChannel");
            Map(m => m.PriorityChannel1Name).Name(ItemsList?.Find(l => l.Name.Equals("PriorityChannel1"))?.ExportName ?? "PriorityChannel1");
            Map(m => m.PriorityChannel2Name).Name(ItemsList?.Find(l => l.Name.Equals("PriorityChannel2"))?.ExportName ?? "PriorityChannel2");
            // ChannelMembers is bound directly, not through a display-text property, under the
            // header key "ScanChannelList".
            Map(m => m.ChannelMembers).Name(ItemsList?.Find(l => l.Name.Equals("ScanChannelList"))?.ExportName ?? "ScanChannelList");
        }
    }
}

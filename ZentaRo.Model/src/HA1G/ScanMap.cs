/*
 * Tells CsvHelper how HA1G_Scan rows map to CSV columns, taking headers from a shared static list
 * of CSVModel entries. Each entry has a Name used as the lookup key, plus a FieldName and an
 * ImportName; the constructor finds the entry by Name and uses its ExportName, falling back to
 * that Name itself. The key often differs from the property, so renaming a Name in the list
 * without matching it in the constructor leaves that column on the literal header and ignores the
 * entry.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.HA1G
{
    public class ScanMap : ClassMap<HA1G_Scan>
    {
        /// <summary>
        /// Enum and bool entries carry an ImportName equal to the Name-suffixed property the
        /// constructor maps, such as SpecifyTransmitChannelName; Index, ScanSheetName and
        /// ChannelMembers use the plain field name. Every Name must be non-null because the lookups
        /// call Equals on it.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel> {
            new CSVModel
            {
                FieldName = "Index",
                ImportName = "Index",
                Name = "Index",
            },
            new CSVModel
            {
                FieldName = "ScanSheetName",
                ImportName = "ScanSheetName",
                Name = "ScanSheetName",
            },
            new CSVModel
            {
                FieldName = "SpecifyTransmitChannel",
                ImportName = "SpecifyTransmitChannelName",
                Name = "DesignatedTransmissionChannel",
                IsEnum = true,
            },
             new CSVModel
            {
                FieldName = "ScanStayConditions",
                ImportName = "ScanStayConditionsName",
                Name = "ScanCondition",
                IsEnum = true,
            },
             new CSVModel
            {
                FieldName = "HangTime",
                ImportName = "HangTimeName",
                Name = "ScanHangTime",
                IsEnum = true,
            },
            new CSVModel
            {
                FieldName = "IsTalkback",
                ImportName = "IsTalkbackName",
                Name = "IsTalkback",
                IsBool = true,
            },
            new CSVModel
            {
                FieldName = "ScanMode",
                ImportName = "ScanModeName",
                Name = "ScanMode",
                IsEnum = true,
            },
            new CSVModel
            {
                FieldName = "TransmitChannel",
                ImportName = "TransmitChannelName",
                Name = "TransmitChannel",
                IsEnum = true,
            },
             new CSVModel
            {
                FieldName = "PriorityChannel1",
                ImportName = "PriorityChannel1Name",
                Name = "PriorityChannel1",
                IsEnum = true,
            },
             new CSVModel
            {
                FieldName = "PriorityChannel2",
                ImportName = "PriorityChannel2Name",
                Name = "PriorityChannel2",
                IsEnum = true,
            },
             new CSVModel
            {
                FieldName = "ChannelMembers",
                ImportName = "ChannelMembers",
                Name = "ScanChannelList",
            },
              new CSVModel
            {
                 Name = "Error",
                IsExport=false,
            },
        };
        public ScanMap()
        {
            // The Error entry sets IsExport false, so ErrorMessage gets no column unless code
            // flips that flag before a ScanMap is constructed.
            if (ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMessage).Name(ItemsList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            Map(m => m.Index).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName??"Index");
            Map(m => m.ScanSheetName).Name(ItemsList?.Find(l => l.Name.Equals("ScanSheetName"))?.ExportName??"ScanSheetName");
            // Worked case: the property SpecifyTransmitChannelName looks up the entry named
            // DesignatedTransmissionChannel; with its ExportName null the header is
            // DesignatedTransmissionChannel, not the property or field name.
            Map(m => m.SpecifyTransmitChannelName).Name(ItemsList?.Find(l => l.Name.Equals("DesignatedTransmissionChannel"))?.ExportName ?? "DesignatedTransmissionChannel");
            Map(m => m.ScanStayConditionsName).Name(ItemsList?.Find(l => l.Name.Equals("ScanCondition"))?.ExportName ?? "ScanCondition");
            Map(m => m.HangTimeName).Name(ItemsList?.Find(l => l.Name.Equals("ScanHangTime"))?.ExportName ?? "ScanHangTime");
            Map(m=>m.IsTalkbackName).Name(ItemsList?.Find(l=>l.Name.Equals("IsTalkback"))?.ExportName??"IsTalkback");
            Map(m=>m.ScanModeName).Name(ItemsList?.Find(l=>l.Name.Equals("ScanMode"))?.ExportName??"ScanMode");
            Map(m=>m.TransmitChannelName).Name(ItemsList?.Find(l=>l.Name.Equals("TransmitChannel"))?.ExportName??"TransmitChannel");
            Map(m=>m.PriorityChannel1Name).Name(ItemsList?.Find(l=>l.Name.Equals("PriorityChannel1"))?.ExportName??"PriorityChannel1");
            Map(m=>m.PriorityChannel2Name).Name(ItemsList?.Find(l=>l.Name.Equals("PriorityChannel2"))?.ExportName??"PriorityChannel2");
            // ChannelMembers is written under the ScanChannelList key, which differs from its
            // FieldName.
            Map(m=>m.ChannelMembers).Name(ItemsList?.Find(l=>l.Name.Equals("ScanChannelList"))?.ExportName??"ScanChannelList");
        }
    }
}

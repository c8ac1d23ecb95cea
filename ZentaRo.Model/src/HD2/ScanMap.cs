/*
 * Describes how HD2_Scan records map to CSV columns for CsvHelper. The constructor resolves every
 * header by finding the ItemsList entry with a matching Name and taking its ExportName. When
 * either the entry or its ExportName is missing, the key itself is used. The table's Error entry
 * keeps the error column out unless its IsExport flag is changed.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HD2
{
    public class ScanMap : ClassMap<HD2_Scan>
    {
        public ScanMap()
        {
            // With Error's IsExport set to false this check fails and ErrorMessage is not mapped.
            // When it is true, that column comes first because mapping order sets column order.
            if (ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
                Map(m => m.ErrorMessage, true).Name(ItemsList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            Map(m => m.Index, true).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.ScanSheetName, true).Name(ItemsList?.Find(l => l.Name.Equals("ScanSheetName"))?.ExportName ?? "ScanSheetName");
            // Several keys differ from the member names. SpecifyTransmitChannelName is found under
            // DesignatedTransmissionChannel, HangTimeName under ScanHangTime and ChannelMembers
            // under ScanChannelList. A key here must therefore match the entry's Name, not its
            // FieldName.
            Map(m => m.SpecifyTransmitChannelName, true).Name(ItemsList?.Find(l => l.Name.Equals("DesignatedTransmissionChannel"))?.ExportName ?? "DesignatedTransmissionChannel");
            Map(m => m.ScanConditionsName, true).Name(ItemsList?.Find(l => l.Name.Equals("ScanCondition"))?.ExportName ?? "ScanCondition");
            Map(m => m.HangTimeName, true).Name(ItemsList?.Find(l => l.Name.Equals("ScanHangTime"))?.ExportName ?? "ScanHangTime");
            Map(m => m.ScanModeName, true).Name(ItemsList?.Find(l => l.Name.Equals("ScanMode"))?.ExportName ?? "ScanMode");
            Map(m => m.TransmitChannelName, true).Name(ItemsList?.Find(l => l.Name.Equals("TransmitChannel"))?.ExportName ?? "TransmitChannel");
            Map(m => m.PriorityChannel1Name, true).Name(ItemsList?.Find(l => l.Name.Equals("PriorityChannel1"))?.ExportName ?? "PriorityChannel1");
            Map(m => m.PriorityChannel2Name, true).Name(ItemsList?.Find(l => l.Name.Equals("PriorityChannel2"))?.ExportName ?? "PriorityChannel2");
            // No TypeConverter is set on this column, so CsvHelper applies its default converter
            // for the member's type.
            Map(m => m.ChannelMembers, true).Name(ItemsList?.Find(l => l.Name.Equals("ScanChannelList"))?.ExportName ?? "ScanChannelList");
        }

        /// <summary>
        /// In each entry except Error, ImportName equals the name of the member mapped under that
        /// entry's key. IsEnum and the other flags are not read by this class.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel>
        {
            new CSVModel(){FieldName = "Index",ImportName = "Index",Name = "Index"},
            new CSVModel(){FieldName = "ScanSheetName",ImportName = "ScanSheetName",Name = "ScanSheetName"},
            new CSVModel(){FieldName = "SpecifyTransmitChannel",ImportName = "SpecifyTransmitChannelName",Name = "DesignatedTransmissionChannel",IsEnum = true},
            new CSVModel(){FieldName = "ScanConditions",ImportName = "ScanConditionsName",Name = "ScanCondition",IsEnum = true},
            new CSVModel(){FieldName = "HangTime",ImportName = "HangTimeName",Name = "ScanHangTime",IsEnum = true},
            new CSVModel(){FieldName = "ScanMode",ImportName = "ScanModeName",Name = "ScanMode",IsEnum = true},
            new CSVModel(){FieldName = "TransmitChannel",ImportName = "TransmitChannelName",Name = "TransmitChannel",IsEnum = true},
            new CSVModel(){FieldName = "PriorityChannel1",ImportName = "PriorityChannel1Name",Name = "PriorityChannel1",IsEnum = true},
            new CSVModel(){FieldName = "PriorityChannel2",ImportName = "PriorityChannel2Name",Name = "PriorityChannel2",IsEnum = true},
            new CSVModel(){FieldName = "ChannelMembers",ImportName = "ChannelMembers",Name = "ScanChannelList"},

            new CSVModel(){Name = "Error",IsExport=false},
        };
    }
}

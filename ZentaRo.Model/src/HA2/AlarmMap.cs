/*
 * Tells CsvHelper how to lay out HA2_Emer records as CSV columns. The constructor maps each alarm
 * property to a header taken from the static ItemsList, found by the entry's Name. When no entry
 * or no ExportName is found, the literal key itself becomes the header. The list is read each time
 * a map is built, so edits to ItemsList change the headers only of maps constructed afterwards.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HA2
{
    public class AlarmMap : ClassMap<HA2_Emer>
    {
        public AlarmMap()
        {
            // ItemsList has no Error entry, so Find returns null and the test fails, leaving
            // ErrorMessage without a column. Adding an Error entry with IsExport true adds that
            // column ahead of Index, because CsvHelper orders columns by the order of the Map
            // calls.
            if (ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
                Map(m => m.ErrorMessage, true).Name(ItemsList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            // Passing true lets CsvHelper reuse an existing map for the member instead of adding a
            // second one.
            Map(m => m.Index, true).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.EmerSheetName, true).Name(ItemsList?.Find(l => l.Name.Equals("EmerSheetName"))?.ExportName ?? "EmerSheetName");
            Map(m => m.AlarmTypeName, true).Name(ItemsList?.Find(l => l.Name.Equals("AlarmType"))?.ExportName ?? "AlarmType");
            Map(m => m.AlarmModeName, true).Name(ItemsList?.Find(l => l.Name.Equals("AlarmMode"))?.ExportName ?? "AlarmMode");
            Map(m => m.AlarmRevertChName, true).Name(ItemsList?.Find(l => l.Name.Equals("AlarmRevertCh"))?.ExportName ?? "AlarmRevertCh");
            Map(m => m.LocalAlarmToneName, true).Name(ItemsList?.Find(l => l.Name.Equals("LocalAlarmTone"))?.ExportName ?? "LocalAlarmTone");
            Map(m => m.AlarmToneModeName, true).Name(ItemsList?.Find(l => l.Name.Equals("AlarmToneMode"))?.ExportName ?? "AlarmToneMode");
            Map(m => m.AlarmCycleName, true).Name(ItemsList?.Find(l => l.Name.Equals("AlarmCycle"))?.ExportName ?? "AlarmCycle");
            Map(m => m.AlarmDurationName, true).Name(ItemsList?.Find(l => l.Name.Equals("AlarmDuration"))?.ExportName ?? "AlarmDuration");
            Map(m => m.AlarmIntervalName, true).Name(ItemsList?.Find(l => l.Name.Equals("AlarmInterval"))?.ExportName ?? "AlarmInterval");
            Map(m => m.AlarmMICTimeName, true).Name(ItemsList?.Find(l => l.Name.Equals("AlarmMICTime"))?.ExportName ?? "AlarmMICTime");

        }

        /// <summary>
        /// Only Name and ExportName are read from these entries here, and in every entry FieldName
        /// equals Name.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel>
        {
            new CSVModel(){FieldName = "Index",Name = "Index"},
            new CSVModel(){FieldName = "EmerSheetName",Name = "EmerSheetName"},
            new CSVModel(){FieldName = "AlarmType",Name = "AlarmType"},
            new CSVModel(){FieldName = "AlarmMode",Name = "AlarmMode"},
            new CSVModel(){FieldName = "AlarmRevertCh",Name = "AlarmRevertCh"},
            new CSVModel(){FieldName = "LocalAlarmTone",Name = "LocalAlarmTone"},
            new CSVModel(){FieldName = "AlarmToneMode",Name = "AlarmToneMode"},
            new CSVModel(){FieldName = "AlarmCycle",Name = "AlarmCycle"},
            new CSVModel(){FieldName = "AlarmDuration",Name = "AlarmDuration"},
            new CSVModel(){FieldName = "AlarmInterval",Name = "AlarmInterval"},
            new CSVModel(){FieldName = "AlarmMICTime",Name = "AlarmMICTime"}
        };
    }
}

/*
 * Builds the CsvHelper column map for DTMF system records, with each header taken from the shared
 * static cSVModels list. The constructor applies one rule per member: find the entry whose Name
 * equals a fixed key and use its ExportName, or use the key itself when no entry has it. Enum and
 * bool settings are mapped through their text properties ending in Name, and codes through
 * properties ending in Str. The list's IsEnum and IsBool flags are not read here. Setting
 * ExportName or IsExport in the list before constructing a map changes the headers that map uses.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
namespace ZentaRo.Model.Spec.H1.CSVMap.DTMF;
public class DTMFSystemMap : ClassMap<H1_DTMFSystem>
{
    /// <summary>
    /// Entries are looked up by their Name values, not by FieldName. For example, the
    /// FirstDigitDelayTime field is keyed by FirstDigitTime[ms], and the constructor maps
    /// FirstDigitDelayTimeName under that same key.
    /// </summary>
    public static List<CSVModel> cSVModels = new List<CSVModel>()
    {
        new CSVModel{FieldName = "Index",Name = "Index" },
        new CSVModel{FieldName = "Alias",Name = "DTMFSysAlias" },
        new CSVModel{FieldName = "DigitSpeed",Name = "DTMFSpeed[ms]",IsEnum=true},
        new CSVModel{FieldName = "FirstDigitDelayTime",Name = "FirstDigitTime[ms]",IsEnum=true},
        new CSVModel{FieldName = "FirstDigitTime",Name = "FirstDigitDelayTime[ms]",IsEnum=true},
        new CSVModel{FieldName = "ToneE_F_Time",Name = "and*#Tone",IsEnum=true},
        new CSVModel{FieldName = "DCodeAssignment",Name = "DCodeAssignment[s]",IsEnum=true},
        new CSVModel{FieldName = "IsSidetone",Name = "DTMFSideTone",IsBool=true},
        new CSVModel{FieldName = "PttIdBOTStr",Name = "PTT-IDBOTCode"},
        new CSVModel{FieldName = "PttIdEOTStr",Name = "PTT-IDEOTCode"},
        new CSVModel{FieldName = "GroupCode",Name = "GroupCode",IsEnum=true},
        new CSVModel{FieldName = "MiddleCode",Name = "MiddleCode",IsEnum=true},
        new CSVModel{FieldName = "DTMFsignalling",Name = "DTMFSignaling",IsEnum=true},
        new CSVModel{FieldName = "TranspondTime",Name = "AutoResetTimer",IsEnum=true},
        new CSVModel{FieldName = "StunCodeStr", Name = "DeadBeatDisable(RX)"},
        new CSVModel{FieldName = "DeadCodeStr", Name = "DeadBeatDisable(RXandTX)" },
        new CSVModel{Name = "Error", IsExport = false  },
    };
    public DTMFSystemMap()
    {
        // ErrorMsg is added only when the Error entry has IsExport set to true; with the default
        // of false the column is skipped. If ExportName is null, the ?? falls back to the header
        // Error.
        if (cSVModels?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
        {
            // ErrorMsg is mapped ahead of the other members, so when enabled it is the first
            // member registered.
            Map(m => m.ErrorMsg).Name(cSVModels?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
        }
        // The ! operators only silence nullable warnings and add no runtime check. Any has just
        // confirmed that a matching entry exists, so Find returns it, taking the first one when
        // Names repeat.
        Map(m => m.Index).Name(cSVModels!.Any(l => l.Name.Equals("Index")) ? cSVModels.Find(l => l.Name.Equals("Index"))!.ExportName : "Index");
        Map(m => m.Alias).Name(cSVModels!.Any(l => l.Name.Equals("DTMFSysAlias")) ? cSVModels.Find(l => l.Name.Equals("DTMFSysAlias"))!.ExportName : "DTMFSysAlias");
        Map(m => m.DigitSpeedName).Name(cSVModels!.Any(l => l.Name.Equals("DTMFSpeed[ms]")) ? cSVModels.Find(l => l.Name.Equals("DTMFSpeed[ms]"))!.ExportName : "DTMFSpeed[ms]");
        Map(m => m.FirstDigitDelayTimeName).Name(cSVModels!.Any(l => l.Name.Equals("FirstDigitTime[ms]")) ? cSVModels.Find(l => l.Name.Equals("FirstDigitTime[ms]"))!.ExportName : "FirstDigitTime[ms]");
        Map(m => m.FirstDigitTimeName).Name(cSVModels!.Any(l => l.Name.Equals("FirstDigitDelayTime[ms]")) ? cSVModels.Find(l => l.Name.Equals("FirstDigitDelayTime[ms]"))!.ExportName : "FirstDigitDelayTime[ms]");
        Map(m => m.ToneE_F_TimeName).Name(cSVModels!.Any(l => l.Name.Equals("and*#Tone")) ? cSVModels.Find(l => l.Name.Equals("and*#Tone"))!.ExportName : "and*#Tone");
        Map(m => m.DCodeAssignmentName).Name(cSVModels!.Any(l => l.Name.Equals("DCodeAssignment[s]")) ? cSVModels.Find(l => l.Name.Equals("DCodeAssignment[s]"))!.ExportName : "DCodeAssignment[s]");
        // IsSidetoneName carries the text form of the bool side-tone setting, keyed by
        // DTMFSideTone.
        Map(m => m.IsSidetoneName).Name(cSVModels!.Any(l => l.Name.Equals("DTMFSideTone")) ? cSVModels.Find(l => l.Name.Equals("DTMFSideTone"))!.ExportName : "DTMFSideTone");
        // PTT-ID codes are mapped through their string properties rather than through a Name
        // property.
        Map(m => m.PttIdBOTStr).Name(cSVModels!.Any(l => l.Name.Equals("PTT-IDBOTCode")) ? cSVModels.Find(l => l.Name.Equals("PTT-IDBOTCode"))!.ExportName : "PTT-IDBOTCode");
        Map(m => m.PttIdEOTStr).Name(cSVModels!.Any(l => l.Name.Equals("PTT-IDEOTCode")) ? cSVModels.Find(l => l.Name.Equals("PTT-IDEOTCode"))!.ExportName : "PTT-IDEOTCode");
        Map(m => m.GroupCodeName).Name(cSVModels!.Any(l => l.Name.Equals("GroupCode")) ? cSVModels.Find(l => l.Name.Equals("GroupCode"))!.ExportName : "GroupCode");
        Map(m => m.MiddleCodeName).Name(cSVModels!.Any(l => l.Name.Equals("MiddleCode")) ? cSVModels.Find(l => l.Name.Equals("MiddleCode"))!.ExportName : "MiddleCode");
        Map(m => m.DTMFsignallingName).Name(cSVModels!.Any(l => l.Name.Equals("DTMFSignaling")) ? cSVModels.Find(l => l.Name.Equals("DTMFSignaling"))!.ExportName : "DTMFSignaling");
        Map(m => m.TranspondTimeName).Name(cSVModels!.Any(l => l.Name.Equals("AutoResetTimer")) ? cSVModels.Find(l => l.Name.Equals("AutoResetTimer"))!.ExportName : "AutoResetTimer");
        // The stun and dead codes use the DeadBeatDisable keys: the RX-only key for StunCodeStr
        // and the RX-and-TX key for DeadCodeStr.
        Map(m => m.StunCodeStr).Name(cSVModels!.Any(l => l.Name.Equals("DeadBeatDisable(RX)")) ? cSVModels.Find(l => l.Name.Equals("DeadBeatDisable(RX)"))!.ExportName : "DeadBeatDisable(RX)");
        Map(m => m.DeadCodeStr).Name(cSVModels!.Any(l => l.Name.Equals("DeadBeatDisable(RXandTX)")) ? cSVModels.Find(l => l.Name.Equals("DeadBeatDisable(RXandTX)"))!.ExportName : "DeadBeatDisable(RXandTX)");
    }
}

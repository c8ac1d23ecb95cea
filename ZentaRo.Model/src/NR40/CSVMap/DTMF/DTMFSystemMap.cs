/*
 * Builds the CsvHelper column mapping for DTMF system records, using the same list-driven naming
 * as the other maps in this namespace. A public static list of column entries pairs each model
 * field with a fixed key, and the constructor looks up each key to choose the header name. A
 * header comes from the matched entry's ExportName, or from the key itself when no entry matches.
 * The optional error column depends on that entry's IsExport flag. Since the list is shared and
 * mutable, edits to it take effect only for maps constructed afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.NR40.List;

namespace ZentaRo.Model.Spec.NR40.CSVMap.DTMF
{
    public class DTMFSystemMap : ClassMap<NR40_DTMFSystem>
    {
        /// <summary>
        /// Entries marked IsEnum or IsBool are bound in the constructor to the matching ...Name
        /// string properties rather than to the raw fields. For example, "DTMFSideTone" is bound to
        /// IsSidetoneName, not IsSidetone. The keys in Name must match the literals in the
        /// constructor exactly, including brackets and symbols, or the mapping falls back to the
        /// literal key.
        /// </summary>
        public static List<CSVModel> cSVModels = new List<CSVModel>
        {
            new CSVModel{ FieldName = "Index",Name="Index",},
            new CSVModel{ FieldName = "Alias",Name="DTMFSysAlias",},
            new CSVModel{ FieldName = "DigitSpeed",Name="DTMFSpeed[ms]",IsEnum=true},
            new CSVModel{ FieldName = "FirstDigitDelayTime",Name="FirstDigitTime[ms]",IsEnum=true},
            new CSVModel{ FieldName = "FirstDigitTime",Name="FirstDigitDelayTime[ms]",IsEnum=true},
            new CSVModel{ FieldName = "ToneE_F_Time",Name="and*#Tone",IsEnum=true},
            new CSVModel{ FieldName = "DCodeAssignment",Name="DCodeAssignment[s]",IsEnum=true},
            new CSVModel{ FieldName = "IsSidetone",Name="DTMFSideTone",IsBool=true},
            new CSVModel{ FieldName = "PttIdBOTStr",Name="PTT-IDBOTCode",},
            new CSVModel{ FieldName = "PttIdEOTStr",Name="PTT-IDEOTCode",},
            new CSVModel{ FieldName = "GroupCode",Name="GroupCode",IsEnum=true},
            new CSVModel{ FieldName = "MiddleCode",Name="MiddleCode",IsEnum=true},
            new CSVModel{ FieldName = "DTMFsignalling",Name="DTMFSignaling",IsEnum=true},
            new CSVModel{ FieldName = "TranspondTime",Name="AutoResetTimer",IsEnum=true},
            new CSVModel{ FieldName = "StunCodeStr",Name="DeadBeatDisable(RX)",},
            new CSVModel{ FieldName = "DeadCodeStr",Name="DeadBeatDisable(RXandTX)",},
            new CSVModel{ Name="Error",IsExport=false},
        };
        public DTMFSystemMap()
        {
            // Unlike the other columns, this one is added only when the Error entry exists and its
            // IsExport is true. The default list sets IsExport false, so the error column appears
            // only if the list is changed at run time.
            if (cSVModels?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg).Name(cSVModels?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            // Each following line repeats one pattern: Any guards against a null result from Find,
            // and the literal key serves as both the lookup key and the fallback header.
            Map(m => m.Index).Name(cSVModels.Any(l => l.Name.Equals("Index")) ? cSVModels.Find(l => l.Name.Equals("Index")).ExportName : "Index");
            Map(m => m.Alias).Name(cSVModels.Any(l => l.Name.Equals("DTMFSysAlias")) ? cSVModels.Find(l => l.Name.Equals("DTMFSysAlias")).ExportName : "DTMFSysAlias");
            Map(m => m.DigitSpeedName).Name(cSVModels.Any(l => l.Name.Equals("DTMFSpeed[ms]")) ? cSVModels.Find(l => l.Name.Equals("DTMFSpeed[ms]")).ExportName : "DTMFSpeed[ms]");
            // The key "FirstDigitTime[ms]" belongs to the entry whose FieldName is
            // FirstDigitDelayTime, so this mapping follows that entry's pairing. The next line
            // likewise binds FirstDigitTimeName to "FirstDigitDelayTime[ms]".
            Map(m => m.FirstDigitDelayTimeName).Name(cSVModels.Any(l => l.Name.Equals("FirstDigitTime[ms]")) ? cSVModels.Find(l => l.Name.Equals("FirstDigitTime[ms]")).ExportName : "FirstDigitTime[ms]");
            Map(m => m.FirstDigitTimeName).Name(cSVModels.Any(l => l.Name.Equals("FirstDigitDelayTime[ms]")) ? cSVModels.Find(l => l.Name.Equals("FirstDigitDelayTime[ms]")).ExportName : "FirstDigitDelayTime[ms]");
            Map(m => m.ToneE_F_TimeName).Name(cSVModels.Any(l => l.Name.Equals("and*#Tone")) ? cSVModels.Find(l => l.Name.Equals("and*#Tone")).ExportName : "and*#Tone");
            Map(m => m.DCodeAssignmentName).Name(cSVModels.Any(l => l.Name.Equals("DCodeAssignment[s]")) ? cSVModels.Find(l => l.Name.Equals("DCodeAssignment[s]")).ExportName : "DCodeAssignment[s]");
            Map(m => m.IsSidetoneName).Name(cSVModels.Any(l => l.Name.Equals("DTMFSideTone")) ? cSVModels.Find(l => l.Name.Equals("DTMFSideTone")).ExportName : "DTMFSideTone");
            // The PTT-ID and disable-code columns are bound to the ...Str properties, which are
            // the string forms of those codes.
            Map(m => m.PttIdBOTStr).Name(cSVModels.Any(l => l.Name.Equals("PTT-IDBOTCode")) ? cSVModels.Find(l => l.Name.Equals("PTT-IDBOTCode")).ExportName : "PTT-IDBOTCode");
            Map(m => m.PttIdEOTStr).Name(cSVModels.Any(l => l.Name.Equals("PTT-IDEOTCode")) ? cSVModels.Find(l => l.Name.Equals("PTT-IDEOTCode")).ExportName : "PTT-IDEOTCode");
            Map(m => m.GroupCodeName).Name(cSVModels.Any(l => l.Name.Equals("GroupCode")) ? cSVModels.Find(l => l.Name.Equals("GroupCode")).ExportName : "GroupCode");
            Map(m => m.MiddleCodeName).Name(cSVModels.Any(l => l.Name.Equals("MiddleCode")) ? cSVModels.Find(l => l.Name.Equals("MiddleCode")).ExportName : "MiddleCode");
            Map(m => m.DTMFsignallingName).Name(cSVModels.Any(l => l.Name.Equals("DTMFSignaling")) ? cSVModels.Find(l => l.Name.Equals("DTMFSignaling")).ExportName : "DTMFSignaling");
            Map(m => m.TranspondTimeName).Name(cSVModels.Any(l => l.Name.Equals("AutoResetTimer")) ? cSVModels.Find(l => l.Name.Equals("AutoResetTimer")).ExportName : "AutoResetTimer");
            Map(m => m.StunCodeStr).Name(cSVModels.Any(l => l.Name.Equals("DeadBeatDisable(RX)")) ? cSVModels.Find(l => l.Name.Equals("DeadBeatDisable(RX)")).ExportName : "DeadBeatDisable(RX)");
            // With an unchanged list, these mappings give 16 columns, because the Error entry is
            // not exported.
            Map(m => m.DeadCodeStr).Name(cSVModels.Any(l => l.Name.Equals("DeadBeatDisable(RXandTX)")) ? cSVModels.Find(l => l.Name.Equals("DeadBeatDisable(RXandTX)")).ExportName : "DeadBeatDisable(RXandTX)");
        }


    }
}

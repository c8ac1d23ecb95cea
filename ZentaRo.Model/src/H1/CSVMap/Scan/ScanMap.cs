/*
 * Maps H1_Scan records to CSV columns for CsvHelper. A static list of CSVModel entries gives each
 * column a key Name and an ExportName, which becomes the header. The constructor looks up each key
 * and uses the key itself when no entry matches. The list is read at construction, so changing it
 * only affects maps built afterwards. Several columns bind the string *Name properties instead of
 * the numeric fields.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.H1.CSVMap.Scan
{
    public class ScanMap : ClassMap<H1_Scan>
    {
        /// <summary>
        /// Every entry needs a non-null Name, because the constructor calls Name.Equals on entries
        /// while searching. FieldName and IsEnum are not read in this file.
        /// </summary>
        public static List<CSVModel> cSVModels=new List<CSVModel>
        {
            new CSVModel
            {
                FieldName = "Index",
                Name = "Index"
            },
            new CSVModel
            {
                FieldName = "ScanListAlias",
                Name = "ScanListAlias"
            },
            new CSVModel
            {
                FieldName = "PriorityCHMode",
                Name = "ScanMode",
                IsEnum=true
            },
            new CSVModel
            {
                FieldName = "PriorityOne",
                Name = "Priority1"
            },
            new CSVModel
            {
                FieldName = "PriorityTwo",
                Name = "Priority2"
            },
            new CSVModel
            {
                FieldName = "BackPriority",
                Name = "RevertChannel"
            },
            new CSVModel
            {
                FieldName = "ScanChannelMembers",
                Name = "Scan_ChannelList"
            },
            new CSVModel()
            {
                Name = "Error",
                IsExport = false
            }
        };
        public ScanMap()
        {
            // The Error column is bound only when its entry exists and has IsExport true. The
            // shipped entry sets it false, so ErrorMsg stays unmapped unless the list is changed
            // first.
            if (cSVModels?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg).Name(cSVModels?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            // For example, if the Index entry's ExportName is "No.", the header becomes "No.";
            // with no entry named Index, it becomes "Index".
            Map(m => m.Index).Name(cSVModels.Any(l => l.Name.Equals("Index")) ? (cSVModels.Find(l => l.Name.Equals("Index")).ExportName) : "Index");
            Map(m => m.ScanListAlias).Name(cSVModels.Any(l => l.Name.Equals("ScanListAlias")) ? (cSVModels.Find(l => l.Name.Equals("ScanListAlias")).ExportName) : "ScanListAlias");
            // The ScanMode column binds PriorityCHModeName, the text form, not the numeric
            // PriorityCHMode.
            Map(m => m.PriorityCHModeName).Name(cSVModels.Any(l => l.Name.Equals("ScanMode")) ? (cSVModels.Find(l => l.Name.Equals("ScanMode")).ExportName) : "ScanMode");
            Map(m => m.PriorityOneName).Name(cSVModels.Any(l => l.Name.Equals("Priority1")) ? (cSVModels.Find(l => l.Name.Equals("Priority1")).ExportName) : "Priority1");
            Map(m => m.PriorityTwoName).Name(cSVModels.Any(l => l.Name.Equals("Priority2")) ? (cSVModels.Find(l => l.Name.Equals("Priority2")).ExportName) : "Priority2");
            Map(m => m.BackPriorityName).Name(cSVModels.Any(l => l.Name.Equals("RevertChannel")) ? (cSVModels.Find(l => l.Name.Equals("RevertChannel")).ExportName) : "RevertChannel");
            Map(m => m.ScanChannelMembers).Name(cSVModels.Any(l => l.Name.Equals("Scan_ChannelList")) ? (cSVModels.Find(l => l.Name.Equals("Scan_ChannelList")).ExportName) : "Scan_ChannelList");

        }
    }
}

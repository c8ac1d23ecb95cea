/*
 * Describes how HA2_DTMF records map to CSV columns through CsvHelper. The static ItemsList names
 * each column. The constructor looks up every member's entry by Name and uses that entry's
 * ExportName as the header, falling back to the literal name when no entry matches or ExportName
 * is null. Headers are fixed when a map is built, so edits to ItemsList only reach maps
 * constructed afterwards.
 */
using System.Collections.Generic;
using CsvHelper.Configuration.Attributes;

using CsvHelper;
using ZentaRo.Model.Common;
using CsvHelper.Configuration;

namespace ZentaRo.Model.Spec.HA2;

public class DTMFMap : ClassMap<HA2_DTMF>
{
    /// <summary>
    /// Shared, mutable column table; every entry needs a non-null Name, because the constructor's
    /// lookups call Name.Equals on each entry.
    /// </summary>
    public static List<CSVModel> ItemsList = new()
    {
        new CSVModel { FieldName = "Index", Name = "Index" },
        new CSVModel { FieldName = "DTMFSheetName", Name = "DTMFSheetName" },
        new CSVModel { FieldName = "DTMFCodeLength", Name = "DTMFCodeLength" },
        new CSVModel { FieldName = "GroupCode", Name = "GroupCode" },
        new CSVModel { FieldName = "IsEncodingEnable", Name = "IsEncodingEnable" },
        new CSVModel { FieldName = "IsDecodingEnable", Name = "IsDecodingEnable" },
        new CSVModel { FieldName = "FastCall1", Name = "FastCall1" },
        new CSVModel { FieldName = "FastCall2", Name = "FastCall2" },
        new CSVModel { FieldName = "FastCall3", Name = "FastCall3" },
        new CSVModel { FieldName = "FastCall4", Name = "FastCall4" },
        new CSVModel { FieldName = "FastCall5", Name = "FastCall5" },
        new CSVModel { FieldName = "FastCall6", Name = "FastCall6" },
        new CSVModel { FieldName = "FastCall7", Name = "FastCall7" },
        new CSVModel { FieldName = "FastCall8", Name = "FastCall8" },
        new CSVModel { FieldName = "FastCall9", Name = "FastCall9" },
        new CSVModel { FieldName = "FastCall10", Name = "FastCall10" },
    };

    public DTMFMap()
    {
        // The list holds no entry named Error, so Find yields null, the comparison with true
        // fails, and the error column is left out; adding an Error entry with IsExport set puts it
        // first.
        if(ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport==true)
            Map(m => m.ErrorMessage, true).Name(ItemsList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
        // The second argument reuses any map already made for the member instead of adding
        // another.
        Map(m => m.Index, true).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
        Map(m => m.DTMFSheetName, true).Name(ItemsList?.Find(l => l.Name.Equals("DTMFSheetName"))?.ExportName ?? "DTMFSheetName");
        // The ...Name members here are found by the list key without that suffix, so a renamed key
        // makes the lookup miss and the header fall back to the literal.
        Map(m => m.DTMFCodeLengthName, true).Name(ItemsList?.Find(l => l.Name.Equals("DTMFCodeLength"))?.ExportName ?? "DTMFCodeLength");
        Map(m => m.GroupCodeName, true).Name(ItemsList?.Find(l => l.Name.Equals("GroupCode"))?.ExportName ?? "GroupCode");
        Map(m => m.IsEncodingEnableName, true).Name(ItemsList?.Find(l => l.Name.Equals("IsEncodingEnable"))?.ExportName ?? "IsEncodingEnable");
        Map(m => m.IsDecodingEnableName, true).Name(ItemsList?.Find(l => l.Name.Equals("IsDecodingEnable"))?.ExportName ?? "IsDecodingEnable");
        // Example: if the FastCall1 entry had ExportName "Key 1" the header would read Key 1; with
        // ExportName unset it stays FastCall1.
        Map(m => m.FastCall1, true).Name(ItemsList?.Find(l => l.Name.Equals("FastCall1"))?.ExportName ?? "FastCall1");
        Map(m => m.FastCall2, true).Name(ItemsList?.Find(l => l.Name.Equals("FastCall2"))?.ExportName ?? "FastCall2");
        Map(m => m.FastCall3, true).Name(ItemsList?.Find(l => l.Name.Equals("FastCall3"))?.ExportName ?? "FastCall3");
        Map(m => m.FastCall4, true).Name(ItemsList?.Find(l => l.Name.Equals("FastCall4"))?.ExportName ?? "FastCall4");
        Map(m => m.FastCall5, true).Name(ItemsList?.Find(l => l.Name.Equals("FastCall5"))?.ExportName ?? "FastCall5");
        Map(m => m.FastCall6, true).Name(ItemsList?.Find(l => l.Name.Equals("FastCall6"))?.ExportName ?? "FastCall6");
        Map(m => m.FastCall7, true).Name(ItemsList?.Find(l => l.Name.Equals("FastCall7"))?.ExportName ?? "FastCall7");
        Map(m => m.FastCall8, true).Name(ItemsList?.Find(l => l.Name.Equals("FastCall8"))?.ExportName ?? "FastCall8");
        Map(m => m.FastCall9, true).Name(ItemsList?.Find(l => l.Name.Equals("FastCall9"))?.ExportName ?? "FastCall9");
        Map(m => m.FastCall10, true).Name(ItemsList?.Find(l => l.Name.Equals("FastCall10"))?.ExportName ?? "FastCall10");
    }
}

/*
 * Maps HA1UV_DTMF records to CSV columns for CsvHelper. Each header is the ExportName of the
 * static ItemsList entry whose Name matches the key, or the key itself when no entry matches or
 * ExportName is null. Code length, group code and the two enable settings are mapped through
 * properties ending in Name. The ten fast-call columns map their properties directly.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.HA1UV
{
    public class DTMFMap : ClassMap<HA1UV_DTMF>
    {
        /// <summary>
        /// Entries set only FieldName and Name, and the two are equal in every row. Name is the key
        /// the constructor searches on, and it must be non-null because the lookups call
        /// Name.Equals on each entry they pass. The list is static, so edits take effect only for
        /// maps constructed afterwards.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel>()
        {
            new(){ FieldName = "Index",Name="Index"},
            new(){ FieldName = "DTMFSheetName",Name="DTMFSheetName"},
            new(){ FieldName = "DTMFCodeLength",Name="DTMFCodeLength"},
            new(){ FieldName = "GroupCode",Name="GroupCode"},
            new(){ FieldName = "IsEncodingEnable",Name="IsEncodingEnable"},
            new(){ FieldName = "IsDecodingEnable",Name="IsDecodingEnable"},
            new(){ FieldName = "FastCall1",Name="FastCall1"},
            new(){ FieldName = "FastCall2",Name="FastCall2"},
            new(){ FieldName = "FastCall3",Name="FastCall3"},
            new(){ FieldName = "FastCall4",Name="FastCall4"},
            new(){ FieldName = "FastCall5",Name="FastCall5"},
            new(){ FieldName = "FastCall6",Name="FastCall6"},
            new(){ FieldName = "FastCall7",Name="FastCall7"},
            new(){ FieldName = "FastCall8",Name="FastCall8"},
            new(){ FieldName = "FastCall9",Name="FastCall9"},
            new(){ FieldName = "FastCall10",Name="FastCall10"},
        };
        public DTMFMap()
        {
            // No entry is named "Error", so the ErrorMessage column is skipped unless an entry
            // with that Name and IsExport true is added before the map is constructed.
            if (ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMessage).Name(ItemsList?.Find(l =>l.Name.Equals("Error"))?.ExportName??"Error");
            }
            Map(m => m.Index).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.DTMFSheetName).Name(ItemsList?.Find(l => l.Name.Equals("DTMFSheetName"))?.ExportName ?? "DTMFSheetName");
            // The key "DTMFCodeLength" supplies the header for the DTMFCodeLengthName property.
            // For example, if that entry's ExportName is null, the column is headed
            // "DTMFCodeLength".
            Map(m => m.DTMFCodeLengthName).Name(ItemsList?.Find(l => l.Name.Equals("DTMFCodeLength"))?.ExportName ?? "DTMFCodeLength");
            Map(m => m.GroupCodeName).Name(ItemsList?.Find(l => l.Name.Equals("GroupCode"))?.ExportName ?? "GroupCode");
            Map(m => m.IsEncodingEnableName).Name(ItemsList?.Find(l => l.Name.Equals("IsEncodingEnable"))?.ExportName ?? "IsEncodingEnable");
            Map(m => m.IsDecodingEnableName).Name(ItemsList?.Find(l => l.Name.Equals("IsDecodingEnable"))?.ExportName ?? "IsDecodingEnable");
            // FastCall1 to FastCall10 all follow one pattern. A new fast-call slot needs both a
            // list entry, for a custom header, and its own Map call here, because no mapping is
            // generated from the list.
            Map(m => m.FastCall1).Name(ItemsList?.Find(l => l.Name.Equals("FastCall1"))?.ExportName ?? "FastCall1");
            Map(m => m.FastCall2).Name(ItemsList?.Find(l => l.Name.Equals("FastCall2"))?.ExportName ?? "FastCall2");
            Map(m => m.FastCall3).Name(ItemsList?.Find(l => l.Name.Equals("FastCall3"))?.ExportName ?? "FastCall3");
            Map(m => m.FastCall4).Name(ItemsList?.Find(l => l.Name.Equals("FastCall4"))?.ExportName ?? "FastCall4");
            Map(m => m.FastCall5).Name(ItemsList?.Find(l => l.Name.Equals("FastCall5"))?.ExportName ?? "FastCall5");
            Map(m => m.FastCall6).Name(ItemsList?.Find(l => l.Name.Equals("FastCall6"))?.ExportName ?? "FastCall6");
            Map(m => m.FastCall7).Name(ItemsList?.Find(l => l.Name.Equals("FastCall7"))?.ExportName ?? "FastCall7");
            Map(m => m.FastCall8).Name(ItemsList?.Find(l => l.Name.Equals("FastCall8"))?.ExportName ?? "FastCall8");
            Map(m => m.FastCall9).Name(ItemsList?.Find(l => l.Name.Equals("FastCall9"))?.ExportName ?? "FastCall9");
            Map(m => m.FastCall10).Name(ItemsList?.Find(l => l.Name.Equals("FastCall10"))?.ExportName ?? "FastCall10");
        }
    }
}

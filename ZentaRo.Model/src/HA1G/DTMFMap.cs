/*
 * Tells CsvHelper how HA1G_DTMF rows map to CSV columns, taking each column header from a shared
 * static list of CSVModel entries. The constructor looks up each entry by Name and uses its
 * ExportName, or falls back to the literal name when the entry or its ExportName is missing.
 * Because the list is static and read only at construction, a change to an ExportName affects maps
 * built after it, not ones already built.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.HA1G
{
    public class DTMFMap : ClassMap<HA1G_DTMF>
    {
        /// <summary>
        /// Shared by every DTMFMap instance; entries set FieldName and Name but no ExportName here,
        /// so headers use the literal names whenever ExportName is null. Every Name must be
        /// non-null, since the lookups call Equals on it.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel>
        {
            new CSVModel
            {
                FieldName="Index",
                Name="Index",
            },new CSVModel
            {
                FieldName="DTMFSheetName",
                Name="DTMFSheetName",
            },new CSVModel
            {
                FieldName = "DTMFCodeLength",
                Name = "DTMFCodeLength",
            },
            new CSVModel
            {
                FieldName = "GroupCode",
                Name = "GroupCode",
            },
            new CSVModel
            {
                FieldName = "IsEncodingEnable",
                Name = "IsEncodingEnable",
            },
            new CSVModel
            {
                FieldName = "IsDecodingEnable",
                Name = "IsDecodingEnable",
            },
            new CSVModel
            {
                FieldName = "FastCall1",
                Name = "FastCall1",
            },
            new CSVModel
            {
                FieldName = "FastCall2",
                Name = "FastCall2",
            },
             new CSVModel
            {
                FieldName = "FastCall3",
                Name = "FastCall3",
            },
             new CSVModel
            {
                FieldName = "FastCall4",
                Name = "FastCall4",
            },
             new CSVModel
            {
                FieldName = "FastCall5",
                Name = "FastCall5",
            },
             new CSVModel
            {
                FieldName = "FastCall6",
                Name = "FastCall6",
            },
             new CSVModel
            {
                FieldName = "FastCall7",
                Name = "FastCall7",
            },
             new CSVModel
            {
                FieldName = "FastCall8",
                Name = "FastCall8",
            },
             new CSVModel
            {
                FieldName = "FastCall9",
                Name = "FastCall9",
            },
             new CSVModel
            {
                FieldName = "FastCall10",
                Name = "FastCall10",
            }
        };

        public DTMFMap()
        {
            // The error column is mapped only when an entry named Error exists with IsExport true;
            // the list as initialized has no such entry, so Find yields null, the comparison is
            // false and ErrorMessage gets no column.
            if (ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMessage).Name(ItemsList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            // Worked case: if the Index entry's ExportName were set to No., the header is No.;
            // left null, the ?? gives Index.
            Map(m => m.Index).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName??"Index");
            Map(m => m.DTMFSheetName).Name(ItemsList?.Find(l => l.Name.Equals("DTMFSheetName"))?.ExportName??"DTMFSheetName");
            // The mapped properties are the Name-suffixed forms for code length, group code and
            // the two enable flags, while the lookup keys drop that suffix to match the list
            // entries.
            Map(m => m.DTMFCodeLengthName).Name(ItemsList?.Find(l => l.Name.Equals("DTMFCodeLength"))?.ExportName ?? "DTMFCodeLength");
            Map(m => m.GroupCodeName).Name(ItemsList?.Find(l => l.Name.Equals("GroupCode"))?.ExportName ?? "GroupCode");
            Map(m => m.IsEncodingEnableName).Name(ItemsList?.Find(l => l.Name.Equals("IsEncodingEnable"))?.ExportName ?? "IsEncodingEnable");
            Map(m => m.IsDecodingEnableName).Name(ItemsList?.Find(l => l.Name.Equals("IsDecodingEnable"))?.ExportName ?? "IsDecodingEnable");
            // The ten FastCall columns map straight to same-named properties, each through its own
            // list entry.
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

/*
 * Maps H1_EncryptInfo rows to CSV columns for CsvHelper, taking each header from the matching
 * entry of the static EncryptList: the constructor finds the entry by Name and uses its
 * ExportName, or the Name text itself when no entry is found or ExportName is null.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.H1.CSVMap.EncryptInfo
{
    public class EncryptMap : ClassMap<H1_EncryptInfo>
    {
        /// <summary>
        /// The list is read only when a map is constructed, so edits to this shared list affect
        /// maps built afterwards and not ones already built.
        /// </summary>
        public static List<CSVModel> EncryptList = new List<CSVModel>()
        {
            new CSVModel{FieldName="EncryptID",Name="KeyID"},
            new CSVModel{FieldName="EncryptAlias",Name="KeyAlias"},
            new CSVModel{FieldName="EncryptPassword",Name="KeyValue"},
            new CSVModel{Name="Error",IsExport=false},
        };
        public EncryptMap()
        {
            if (EncryptList?.Find(l => l.Name != null && l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg).Name(EncryptList?.Find(l => l.Name != null && l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            // The ID is mapped through its string form, which the import checks before parsing it.
            Map(m => m.EncryptIDStr).Name(EncryptList?.Find(l => l.Name != null && l.Name.Equals("KeyID"))?.ExportName ?? "KeyID");
            Map(m => m.EncryptAlias).Name(EncryptList?.Find(l => l.Name != null && l.Name.Equals("KeyAlias"))?.ExportName ?? "KeyAlias");
            Map(m => m.EncryptPassword).Name(EncryptList?.Find(l => l.Name != null && l.Name.Equals("KeyValue"))?.ExportName ?? "KeyValue");
        }
    }
}

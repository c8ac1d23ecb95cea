using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.H1.CSVMap.EncryptInfo
{
    public class EncryptMap : ClassMap<H1_EncryptInfo>
    {
        public static List<CSVModel> EncryptList = new List<CSVModel>()
        {
            new CSVModel{FieldName="EncryptType",Name="EncryptType",IsEnum=true},
            new CSVModel{FieldName="EncryptPassword",Name="KeyValue"},
            new CSVModel{Name="Error",IsExport=false},
        };
        public EncryptMap()
        {
            // The null check on Name is needed because any entry without a Name would otherwise
            // throw inside Find.
            if (EncryptList?.Find(l => l.Name != null && l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg).Name(EncryptList?.Find(l => l.Name != null && l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            // The type is mapped through its string form so the file holds a readable value rather
            // than the enum's number.
            Map(m => m.EncryptTypeStr).Name(EncryptList?.Find(l => l.Name != null && l.Name.Equals("EncryptType"))?.ExportName ?? "EncryptType");
            Map(m => m.EncryptPassword).Name(EncryptList?.Find(l => l.Name != null && l.Name.Equals("KeyValue"))?.ExportName ?? "KeyValue");
        }
    }
}

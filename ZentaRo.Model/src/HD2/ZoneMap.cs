/*
 * Sets the CSV layout for HD2_Zone records, mapping the zone index, name and channel list to
 * headers drawn from the static ItemsList by Name.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HD2
{
    public class ZoneMap : ClassMap<HD2_Zone>
    {
        public ZoneMap()
        {
            // The l.Name != null guard lets an entry without a Name sit in the list without making
            // Find throw on Equals.
            if (ItemsList?.Find(l => l.Name != null && l.Name.Equals("Error"))?.IsExport == true)
                Map(m => m.ErrorMessage, true).Name(ItemsList?.Find(l => l.Name != null && l.Name.Equals("Error"))?.ExportName ?? "Error");
            // AreaIndex is looked up under the key "Index", not under its own member name.
            Map(m => m.AreaIndex, true).Name(ItemsList?.Find(l => l.Name != null && l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.AreaSheetName, true).Name(ItemsList?.Find(l => l.Name != null && l.Name.Equals("AreaSheetName"))?.ExportName ?? "AreaSheetName");
            Map(m => m.AreaChannels, true).Name(ItemsList?.Find(l => l.Name != null && l.Name.Equals("AreaChannelList"))?.ExportName ?? "AreaChannelList");
        }

        /// <summary>
        /// The entries set only Name, IsMust, IsNum and FieldMaxLen, plus IsExport on Error. This
        /// class reads none of those except Name and the Error entry's IsExport.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel>
        {
            new CSVModel(){Name = "Index",IsMust = true,IsNum = true},
            new CSVModel(){Name = "AreaSheetName",FieldMaxLen = 16,IsMust = true},
            new CSVModel(){Name = "AreaChannelList",IsEnum = true,IsMust = true},

            new CSVModel(){Name = "Error",IsExport=false},
        };
    }
}

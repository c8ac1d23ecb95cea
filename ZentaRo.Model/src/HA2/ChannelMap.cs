/*
 * Defines the CSV column layout for HA2_Channel records through CsvHelper. Each property is mapped
 * to a header found by searching the static ItemsList for an entry whose Name matches a fixed key.
 * The header is that entry's ExportName, or the key itself when the entry or its ExportName is
 * null. Two columns, Error and ReceiveMuteMark, are gated by the IsExport flag of their entries.
 * The four frequency and value-index columns pass through MyStringConverter.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HA2
{
    public class ChannelMap : ClassMap<HA2_Channel>
    {
        public ChannelMap()
        {
            // The Error entry has IsExport=false, so ErrorMessage is left out. Setting that flag
            // to true adds it as the first column, since the order of the Map calls sets the
            // column order.
            if (ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
                Map(m => m.ErrorMessage, true).Name(ItemsList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            Map(m => m.Index, true).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
            // The lookup key is the entry's Name, not its FieldName; for example, ChannelSheetName
            // is found under "Alias". Renaming an entry's Name without changing the key here loses
            // its ExportName and falls back to the literal key.
            Map(m => m.ChannelSheetName, true).Name(ItemsList?.Find(l => l.Name.Equals("Alias"))?.ExportName ?? "Alias");


            // This column and the next three are read and written through MyStringConverter
            // instead of CsvHelper's default converter for the member type.
            Map(m => m.ReciverFreStr, true).Name(ItemsList?.Find(l => l.Name.Equals("RxFreq"))?.ExportName ?? "RxFreq").TypeConverter<MyStringConverter>();
            Map(m => m.LaunchFreStr, true).Name(ItemsList?.Find(l => l.Name.Equals("TxFreq"))?.ExportName ?? "TxFreq").TypeConverter<MyStringConverter>();
            Map(m => m.BandWidthName, true).Name(ItemsList?.Find(l => l.Name.Equals("BandWidth"))?.ExportName ?? "BandWidth");
            Map(m => m.ChannelPowerName, true).Name(ItemsList?.Find(l => l.Name.Equals("LaunchPower"))?.ExportName ?? "LaunchPower");
            Map(m => m.ReciverValueIndexName, true).Name(ItemsList?.Find(l => l.Name.Equals("ReciverValueTypeIndex"))?.ExportName ?? "ReciverValueTypeIndex").TypeConverter<MyStringConverter>();
            Map(m => m.LaunchValueIndexName, true).Name(ItemsList?.Find(l => l.Name.Equals("LaunchValueTypeIndex"))?.ExportName ?? "LaunchValueTypeIndex").TypeConverter<MyStringConverter>();

            Map(m => m.LaunchTimeName, true).Name(ItemsList?.Find(l => l.Name.Equals("LaunchTime"))?.ExportName ?? "LaunchTime");
            Map(m => m.LaunchPermissionsName, true).Name(ItemsList?.Find(l => l.Name.Equals("LaunchPermission"))?.ExportName ?? "LaunchPermission");
            Map(m => m.SquelchLevelName, true).Name(ItemsList?.Find(l => l.Name.Equals("SquelchLevel"))?.ExportName ?? "SquelchLevel");
            // ItemsList has no Auto_Scan entry, so as the list stands Find returns null and the
            // header is the literal "Auto_Scan".
            Map(m => m.Auto_ScanName, true).Name(ItemsList?.Find(l => l.Name.Equals("Auto_Scan"))?.ExportName ?? "Auto_Scan");

            Map(m => m.Emer_SystemName, true).Name(ItemsList?.Find(l => l.Name.Equals("Emer_System"))?.ExportName ?? "Emer_System");

            Map(m => m.DTMF_SystemName, true).Name(ItemsList?.Find(l => l.Name.Equals("DTMF_System"))?.ExportName ?? "DTMF_System");

            Map(m => m.IsOffline_ReversalEnableName, true).Name(ItemsList?.Find(l => l.Name.Equals("IsOffline_ReversalEnable"))?.ExportName ?? "IsOffline_ReversalEnable");
            Map(m => m.ScrambleFreqName, true).Name(ItemsList?.Find(l => l.Name.Equals("Scramble"))?.ExportName ?? "Scramble");

            Map(m => m.IsCompandingEnableName, true).Name(ItemsList?.Find(l => l.Name.Equals("CompanderEnable"))?.ExportName ?? "CompanderEnable");

            Map(m => m.IsVoxEnableName, true).Name(ItemsList?.Find(l => l.Name.Equals("IsVoxEnable"))?.ExportName ?? "IsVoxEnable");
            // This column is mapped only because its entry sets IsExport=true, and setting that
            // flag to false removes it. The other columns, apart from Error, are mapped whatever
            // IsExport holds.
            if (ItemsList?.Find(l => l.Name.Equals("ReceiveMuteMark"))?.IsExport == true)
                Map(m => m.ReceiveMuteMarkName, true).Name(ItemsList?.Find(l => l.Name.Equals("ReceiveMuteMark"))?.ExportName ?? "ReceiveMuteMark");

        }

        /// <summary>
        /// In every entry but Error, ImportName equals the name of the member mapped under that
        /// entry's key, while FieldName often differs (BandWidth versus BandWidthName). The
        /// constructor reads only Name, ExportName and IsExport, so IsEnum, IsNeedT and IsBool take
        /// no part in the layout here.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel>
        {
            new CSVModel(){FieldName = "Index",ImportName = "Index",Name = "Index"},
            new CSVModel(){FieldName = "ChannelSheetName",ImportName = "ChannelSheetName",Name = "Alias"},

            new CSVModel(){FieldName = "ReciverFreStr",ImportName = "ReciverFreStr",Name = "RxFreq"},
            new CSVModel(){FieldName = "LaunchFreStr",ImportName = "LaunchFreStr",Name = "TxFreq"},
            new CSVModel(){FieldName = "BandWidth",ImportName = "BandWidthName",Name = "BandWidth",IsEnum = true},
            new CSVModel(){FieldName = "ChannelPower",ImportName = "ChannelPowerName",Name = "LaunchPower",IsEnum = true,IsNeedT=true},
            new CSVModel(){FieldName = "ReciverValue",ImportName = "ReciverValueIndexName",Name = "ReciverValueTypeIndex"},
            new CSVModel(){FieldName = "LaunchValue",ImportName = "LaunchValueIndexName",Name = "LaunchValueTypeIndex"},

            new CSVModel(){FieldName = "LaunchTime",ImportName = "LaunchTimeName",Name = "LaunchTime",IsEnum = true},
            new CSVModel(){FieldName = "LaunchPermissions",ImportName = "LaunchPermissionsName",Name = "LaunchPermission",IsEnum = true,IsNeedT=true},
            new CSVModel(){FieldName = "SquelchLevel",ImportName = "SquelchLevelName",Name = "SquelchLevel",IsEnum = true},

            new CSVModel(){FieldName = "Emer_System",ImportName = "Emer_SystemName",Name = "Emer_System",IsEnum = true},
            new CSVModel(){FieldName = "DTMF_System",ImportName = "DTMF_SystemName",Name = "DTMF_System",IsEnum = true},
            new CSVModel(){FieldName = "IsOffline_ReversalEnable",ImportName = "IsOffline_ReversalEnableName",Name = "IsOffline_ReversalEnable",IsEnum = true,IsNeedT=true},
            new CSVModel(){FieldName = "ScrambleFreq",ImportName = "ScrambleFreqName",Name = "Scramble",IsEnum = true},

            new CSVModel(){FieldName = "IsCompandingEnable",ImportName = "IsCompandingEnableName",Name = "CompanderEnable",IsEnum = true},

            new CSVModel(){FieldName = "IsVoxEnable",ImportName = "IsVoxEnableName",Name = "IsVoxEnable",IsBool = true},
            new CSVModel(){FieldName = "ReceiveMuteMark",ImportName = "ReceiveMuteMarkName",Name = "ReceiveMuteMark",IsBool = true,IsExport=true},

            new CSVModel(){Name = "Error",IsExport=false},
        };
    }
}

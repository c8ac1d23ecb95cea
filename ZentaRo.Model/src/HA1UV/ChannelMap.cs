/*
 * Maps HA1UV_Channel records to CSV columns for CsvHelper, with headers chosen through the static
 * ItemsList. The constructor finds each entry by its Name key and uses that entry's ExportName, or
 * the key itself when no entry is found or ExportName is null. Columns are mapped in the same
 * order as the list rows, except that the error column, when enabled, comes first. The two
 * frequency columns and the two value-index columns go through MyStringConverter.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec.HA1UV
{
    public class ChannelMap : ClassMap<HA1UV_Channel>
    {
        /// <summary>
        /// Each row carries three names: FieldName, ImportName (equal to the mapped property's name
        /// in every row but Error), and Name, the key the constructor searches on. The constructor
        /// reads only Name, ExportName and IsExport, so the IsEnum, IsNeedT and IsBool flags have
        /// no effect on this map. Every row must have a non-null Name, because each lookup calls
        /// Name.Equals on the rows it passes.
        /// </summary>
        public static List<CSVModel> ItemsList = new()
        {
             new CSVModel{FieldName="Index",ImportName="Index",Name="Index"},
             new CSVModel{FieldName="ChannelSheetName",ImportName="ChannelSheetName",Name="Alias"},
             new CSVModel{FieldName="ReciverFreStr",ImportName="ReciverFreStr",Name="RxFreq"},
             new CSVModel{FieldName="LaunchFreStr",ImportName="LaunchFreStr",Name="TxFreq"},
             new CSVModel{FieldName="BandWidth",ImportName="BandWidthName",Name = "BandWidth",IsEnum=true},
             new CSVModel{FieldName="ChannelPower",ImportName="ChannelPowerName",Name="LaunchPower",IsEnum=true,IsNeedT=true},
             new CSVModel{FieldName="ReciverValue",ImportName="ReciverValueIndexName",Name="ReciverValueTypeIndex"},
             new CSVModel{FieldName="LaunchValue",ImportName="LaunchValueIndexName",Name="LaunchValueTypeIndex"},
             new CSVModel{FieldName="SquelchLevel",ImportName="SquelchLevelName",Name="SquelchLevel",IsEnum=true},
             new CSVModel{FieldName="LaunchTime",ImportName="LaunchTimeName",Name="LaunchTime",IsEnum=true},
             new CSVModel{FieldName="LaunchPermissions",ImportName="LaunchPermissionsName",Name="LaunchPermission",IsEnum=true,IsNeedT=true},
             new CSVModel{FieldName="IsOffline_ReversalEnable",ImportName="IsOffline_ReversalEnableName",Name="IsOffline_ReversalEnable",IsEnum=true,IsNeedT=true},
             new CSVModel{FieldName="IsCompandingEnable",ImportName="IsCompandingEnableName",Name="CompanderEnable",IsBool=true},
             new CSVModel{FieldName="IsScrambleEnable",ImportName="IsScrambleEnableName",Name="IsScrambleEnable",IsBool=true},
             new CSVModel{FieldName="IsVoxEnable",ImportName="IsVoxEnableName",Name="IsVoxEnable",IsBool=true},
             new CSVModel{FieldName="Auto_Scan",ImportName="Auto_ScanName",Name="Auto_Scan",IsEnum=true,IsNeedT=true},
             new CSVModel{FieldName="Scan_System",ImportName="Scan_SystemName",Name="Scan_System",IsEnum=true},
             new CSVModel{FieldName="Emer_System",ImportName="Emer_SystemName",Name="Emer_System",IsEnum=true},
             new CSVModel{FieldName="DTMF_System",ImportName="DTMF_SystemName",Name="DTMF_System",IsEnum=true},
             new CSVModel{Name = "Error",IsExport=false},
        };
        public ChannelMap()
        {
            // The Error row sets IsExport to false, so ErrorMessage is left out by default.
            // Setting it to true before a ChannelMap is constructed adds that column, and because
            // it is mapped before all the others it becomes the first column written.
            if (ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMessage).Name(ItemsList?.Find(l =>l.Name.Equals("Error"))?.ExportName??"Error");
            }
            Map(m => m.Index).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
            // In several rows the key differs from the property name: ChannelSheetName is headed
            // by the "Alias" entry, and ChannelPowerName by "LaunchPower". If a key is renamed in
            // ItemsList but not here, the lookup misses and the old literal is used as the header.
            Map(m => m.ChannelSheetName).Name(ItemsList?.Find(l => l.Name.Equals("Alias"))?.ExportName ?? "Alias");
            // RxFreq, TxFreq and the two value-index columns use MyStringConverter in place of
            // CsvHelper's default conversion for their properties.
            Map(m => m.ReciverFreStr).Name(ItemsList?.Find(l => l.Name.Equals("RxFreq"))?.ExportName ?? "RxFreq").TypeConverter(new MyStringConverter());
            Map(m => m.LaunchFreStr).Name(ItemsList?.Find(l => l.Name.Equals("TxFreq"))?.ExportName ?? "TxFreq").TypeConverter(new MyStringConverter());
            Map(m => m.BandWidthName).Name(ItemsList?.Find(l => l.Name.Equals("BandWidth"))?.ExportName ?? "BandWidth");
            Map(m => m.ChannelPowerName).Name(ItemsList?.Find(l => l.Name.Equals("LaunchPower"))?.ExportName ?? "LaunchPower");
            Map(m => m.ReciverValueIndexName).Name(ItemsList?.Find(l => l.Name.Equals("ReciverValueTypeIndex"))?.ExportName ?? "ReciverValueTypeIndex").TypeConverter(new MyStringConverter());
            Map(m => m.LaunchValueIndexName).Name(ItemsList?.Find(l => l.Name.Equals("LaunchValueTypeIndex"))?.ExportName ?? "LaunchValueTypeIndex").TypeConverter(new MyStringConverter());
            Map(m => m.SquelchLevelName).Name(ItemsList?.Find(l => l.Name.Equals("SquelchLevel"))?.ExportName ?? "SquelchLevel");
            Map(m => m.LaunchTimeName).Name(ItemsList?.Find(l => l.Name.Equals("LaunchTime"))?.ExportName ?? "LaunchTime");
            Map(m => m.LaunchPermissionsName).Name(ItemsList?.Find(l => l.Name.Equals("LaunchPermission"))?.ExportName ?? "LaunchPermission");
            Map(m => m.IsOffline_ReversalEnableName).Name(ItemsList?.Find(l => l.Name.Equals("IsOffline_ReversalEnable"))?.ExportName ?? "IsOffline_ReversalEnable");
            // The header follows the key "CompanderEnable", not the property
            // IsCompandingEnableName. With no matching entry, or a null ExportName, the column is
            // headed "CompanderEnable".
            Map(m => m.IsCompandingEnableName).Name(ItemsList?.Find(l => l.Name.Equals("CompanderEnable"))?.ExportName ?? "CompanderEnable");
            Map(m => m.IsScrambleEnableName).Name(ItemsList?.Find(l => l.Name.Equals("IsScrambleEnable"))?.ExportName ?? "IsScrambleEnable");
            Map(m => m.IsVoxEnableName).Name(ItemsList?.Find(l => l.Name.Equals("IsVoxEnable"))?.ExportName ?? "IsVoxEnable");
            Map(m => m.Auto_ScanName).Name(ItemsList?.Find(l => l.Name.Equals("Auto_Scan"))?.ExportName ?? "Auto_Scan");
            Map(m => m.Scan_SystemName).Name(ItemsList?.Find(l => l.Name.Equals("Scan_System"))?.ExportName ?? "Scan_System");
            Map(m => m.Emer_SystemName).Name(ItemsList?.Find(l => l.Name.Equals("Emer_System"))?.ExportName ?? "Emer_System");
            Map(m => m.DTMF_SystemName).Name(ItemsList?.Find(l => l.Name.Equals("DTMF_System"))?.ExportName ?? "DTMF_System");
        }
    }
}

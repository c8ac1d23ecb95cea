/*
 * Maps HA1G channel records to CSV columns for CsvHelper, taking header text from a shared static
 * descriptor list. The constructor finds each descriptor by its Name and uses its ExportName or,
 * failing that, the Name literal. The Name often differs from the property it labels, for example
 * "Alias" for ChannelSheetName and "RxFreq" for ReciverFreStr. Most columns bind display-text
 * properties such as BandWidthName rather than raw values, and four columns are routed through
 * MyStringConverter. Only Name, ExportName and IsExport are read here; the other descriptor
 * properties are not used in this class.
 */
using ZentaRo.Model.Common;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.HA1G
{
    /// <summary>
    /// 信道表 CVS字段映射
    /// </summary>
    public class ChannelMap : ClassMap<HA1G_Channel>
    {
        /// <summary>
        /// The constructor matches these entries only by Name. Find returns the first match, so
        /// every Name must be non-null and unique for the intended entry to be picked. A Name
        /// changed here without the matching string in the constructor silently falls back to the
        /// literal header.
        /// </summary>
        public static List<CSVModel> ItemsList = new List<CSVModel>
        {
            new CSVModel{FieldName="Index",ImportName="Index",Name= "Index"},
            new CSVModel{FieldName="ChannelSheetName",ImportName="ChannelSheetName",Name= "Alias"},
            new CSVModel{FieldName="ReciverFreStr",ImportName="ReciverFreStr",Name= "RxFreq"},
            new CSVModel{FieldName="LaunchFreStr",ImportName="LaunchFreStr",Name= "TxFreq"},
            new CSVModel{FieldName="BandWidth",ImportName="BandWidthName",Name= "BandWidth",IsEnum=true},
            new CSVModel{FieldName="ChannelPower",ImportName="ChannelPowerName", Name = "LaunchPower",IsEnum=true,IsNeedT=true},
			new CSVModel{FieldName="ReciverValue",ImportName="ReciverValueIndexName",Name = "ReciverValueTypeIndex"},
			new CSVModel{FieldName="LaunchValue",ImportName="LaunchValueIndexName",Name="LaunchValueTypeIndex"},
            new CSVModel{FieldName="SquelchLevel",ImportName="SquelchLevelName",Name="SquelchLevel",IsEnum=true},
            new CSVModel{FieldName="LaunchTime",ImportName="LaunchTimeName", Name = "LaunchTime",IsEnum=true},
            new CSVModel{FieldName="LaunchPermissions",ImportName="LaunchPermissionsName",Name="LaunchPermission",IsEnum=true,IsNeedT=true},
            new CSVModel{FieldName="IsOffline_ReversalEnable",ImportName="IsOffline_ReversalEnableName", Name = "IsOffline_ReversalEnable",IsEnum=true,IsNeedT=true},
			new CSVModel{FieldName="IsCompandingEnable",ImportName="IsCompandingEnableName",Name = "CompanderEnable",IsBool=true},
			new CSVModel{FieldName="IsScrambleEnable",ImportName="IsScrambleEnableName", Name = "IsScrambleEnable",IsBool=true},
			new CSVModel{FieldName="IsVoxEnable",ImportName="IsVoxEnableName",Name="IsVoxEnable",IsBool=true},
			new CSVModel{FieldName="Auto_Scan",ImportName="Auto_ScanName", Name = "Auto_Scan",IsEnum=true,IsNeedT=true},
			new CSVModel{FieldName="Emer_System",ImportName="Emer_SystemName",Name="Emer_System",IsEnum=true},
			new CSVModel{FieldName="DTMF_System",ImportName="DTMF_SystemName",Name="DTMF_System",IsEnum=true},
			new CSVModel{Name="Error",IsExport=false}
        };
        public ChannelMap()
        {
            //错误
            if (ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMessage).Name(ItemsList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            Map(m => m.Index).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.ChannelSheetName).Name(ItemsList?.Find(l => l.Name.Equals("Alias"))?.ExportName ?? "Alias");
            // The receive and transmit frequency strings are converted with MyStringConverter
            // instead of CsvHelper's default handling for their type.
            Map(m => m.ReciverFreStr).Name(ItemsList?.Find(l => l.Name.Equals("RxFreq"))?.ExportName ?? "RxFreq").TypeConverter<MyStringConverter>();
            Map(m => m.LaunchFreStr).Name(ItemsList?.Find(l => l.Name.Equals("TxFreq"))?.ExportName ?? "TxFreq").TypeConverter<MyStringConverter>();
            Map(m => m.BandWidthName).Name(ItemsList?.Find(l => l.Name.Equals("BandWidth"))?.ExportName ?? "BandWidth");
            Map(m => m.ChannelPowerName).Name(ItemsList?.Find(l => l.Name.Equals("LaunchPower"))?.ExportName ?? "LaunchPower");
            // The two value-index columns also use MyStringConverter; every other column uses the
            // default conversion for its property type.
            Map(m => m.ReciverValueIndexName).Name(ItemsList?.Find(l => l.Name.Equals("ReciverValueTypeIndex"))?.ExportName ?? "ReciverValueTypeIndex").TypeConverter<MyStringConverter>();
            Map(m => m.LaunchValueIndexName).Name(ItemsList?.Find(l => l.Name.Equals("LaunchValueTypeIndex"))?.ExportName ?? "LaunchValueTypeIndex").TypeConverter<MyStringConverter>();
            Map(m => m.SquelchLevelName).Name(ItemsList?.Find(l => l.Name.Equals("SquelchLevel"))?.ExportName ?? "SquelchLevel");
            Map(m => m.LaunchTimeName).Name(ItemsList?.Find(l => l.Name.Equals("LaunchTime"))?.ExportName ?? "LaunchTime");
            // The header key differs from the property name here: LaunchPermissionsName is
            // labelled by "LaunchPermission". The compander column below likewise uses
            // "CompanderEnable" for IsCompandingEnableName.
            Map(m => m.LaunchPermissionsName).Name(ItemsList?.Find(l => l.Name.Equals("LaunchPermission"))?.ExportName ?? "LaunchPermission");
            Map(m => m.IsOffline_ReversalEnableName).Name(ItemsList?.Find(l => l.Name.Equals("IsOffline_ReversalEnable"))?.ExportName ?? "IsOffline_ReversalEnable");
            Map(m => m.IsCompandingEnableName).Name(ItemsList?.Find(l => l.Name.Equals("CompanderEnable"))?.ExportName ?? "CompanderEnable");
            Map(m => m.IsScrambleEnableName).Name(ItemsList?.Find(l => l.Name.Equals("IsScrambleEnable"))?.ExportName ?? "IsScrambleEnable");
            Map(m => m.IsVoxEnableName).Name(ItemsList?.Find(l => l.Name.Equals("IsVoxEnable"))?.ExportName ?? "IsVoxEnable");
            Map(m => m.Auto_ScanName).Name(ItemsList?.Find(l => l.Name.Equals("Auto_Scan"))?.ExportName ?? "Auto_Scan");
            Map(m => m.Emer_SystemName).Name(ItemsList?.Find(l => l.Name.Equals("Emer_System"))?.ExportName ?? "Emer_System");
            Map(m => m.DTMF_SystemName).Name(ItemsList?.Find(l => l.Name.Equals("DTMF_System"))?.ExportName ?? "DTMF_System");
        }
    }
}

/*
 * Defines how HD2_Channel records map to CSV columns through CsvHelper, taking each column header
 * from a shared, editable list of column descriptors. The constructor runs one lookup per mapped
 * member against the static ItemsList, keyed by the descriptor's Name. It uses that descriptor's
 * ExportName as the header, or falls back to the key itself when there is none. An optional error
 * column is added first, but only when its descriptor is flagged for export. Headers are read at
 * construction, so any change to ItemsList must happen before a ChannelMap is built to take
 * effect.
 */
using CsvHelper.Configuration;

using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.RB48D
{
    /// <summary>
    /// Columns appear in the order the Map calls are made, so reordering the lines below reorders
    /// the CSV columns.
    /// </summary>
    public class ChannelMap: ClassMap<HD2_Channel> {
        /// <summary>
        /// Every lookup follows one pattern. It finds the first ItemsList entry whose Name equals
        /// the literal key and takes its ExportName, using the key itself when the list is null, no
        /// entry matches, or ExportName is null. For example, the RxFreq lookup finds the entry
        /// whose FieldName is ReciverFreStr; if its ExportName were "Rx", the header would be "Rx",
        /// otherwise "RxFreq". An entry with a null Name makes Find throw once the scan reaches it.
        /// </summary>
        public ChannelMap() {
            // Comparing against true folds a missing entry, which gives a null result, into "do
            // not export", so the column is mapped only when the Error entry explicitly says true.
            // In the list below that entry has IsExport false, so the column is left out unless a
            // caller sets it before construction.
            if (true==ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport){
                // Mapping ErrorMessage before every other member puts the error column first when
                // it is present.
                Map(m => m.ErrorMessage, true).Name(ItemsList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            // The Index and ChannelSheetName keys equal their member names, but later keys such as
            // RxFreq, TxFreq or LaunchPower differ from the member they map. The key must
            // therefore match an entry's Name, not its FieldName or ImportName.
            Map(m => m.Index, true).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
            Map(m => m.ChannelSheetName, true).Name(ItemsList?.Find(l => l.Name.Equals("ChannelSheetName"))?.ExportName ?? "ChannelSheetName");
            // RxFreq, TxFreq and the two value-index columns are the only ones routed through
            // MyStringConverter; the rest use CsvHelper's default conversion for their member
            // type.
            Map(m => m.ReciverFreStr, true).Name(ItemsList?.Find(l => l.Name.Equals("RxFreq"))?.ExportName ?? "RxFreq").TypeConverter<Model.Common.MyStringConverter>();
            Map(m => m.LaunchFreStr,true).Name(ItemsList?.Find(l => l.Name.Equals("TxFreq"))?.ExportName ?? "TxFreq").TypeConverter<Model.Common.MyStringConverter>();
            // Keys may be non-ASCII literals. They must match the Name in ItemsList character for
            // character, since string.Equals here is an ordinal comparison.
            Map(m => m.ChannelModeName,true).Name(ItemsList?.Find(l => l.Name.Equals("信道类型"))?.ExportName ?? "信道类型");
            Map(m => m.BandWidthName,true).Name(ItemsList?.Find(l => l.Name.Equals("BandWidth"))?.ExportName ?? "BandWidth");
            Map(m => m.ChannelPowerName,true).Name(ItemsList?.Find(l => l.Name.Equals("LaunchPower"))?.ExportName ?? "LaunchPower");
            // Name-suffixed members such as ReciverValueIndexName are the ones bound here, so the
            // CSV carries those members' values rather than the members named in FieldName.
            Map(m => m.ReciverValueIndexName,true).Name(ItemsList?.Find(l => l.Name.Equals("ReciverValueTypeIndex"))?.ExportName ?? "ReciverValueTypeIndex").TypeConverter<Model.Common.MyStringConverter>();
            Map(m => m.LaunchValueIndexName,true).Name(ItemsList?.Find(l => l.Name.Equals("LaunchValueTypeIndex"))?.ExportName ?? "LaunchValueTypeIndex").TypeConverter<Model.Common.MyStringConverter>();
            Map(m => m.LaunchTimeName,true).Name(ItemsList?.Find(l => l.Name.Equals("LaunchTime"))?.ExportName ?? "LaunchTime");
            Map(m => m.VoxLevelName,true).Name(ItemsList?.Find(l => l.Name.Equals("Threshold_Vox"))?.ExportName ?? "Threshold_Vox");
            Map(m => m.IsVoxEnableName,true).Name(ItemsList?.Find(l => l.Name.Equals("VoxSwitch"))?.ExportName ?? "VoxSwitch");
            Map(m => m.IsOffline_ReversalEnableName,true).Name(ItemsList?.Find(l => l.Name.Equals("IsOffline_ReversalEnable"))?.ExportName ?? "IsOffline_ReversalEnable");
            Map(m => m.Auto_ScanName,true).Name(ItemsList?.Find(l => l.Name.Equals("AutoScan"))?.ExportName ?? "AutoScan");
            Map(m => m.Emer_SystemName,true).Name(ItemsList?.Find(l => l.Name.Equals("EmergencySystem"))?.ExportName ?? "EmergencySystem");
            Map(m => m.TOTPreAlertTimeName,true).Name(ItemsList?.Find(l => l.Name.Equals("TOTPreAlertTime"))?.ExportName ?? "TOTPreAlertTime");
            Map(m => m.TOTRekeyTimeName,true).Name(ItemsList?.Find(l => l.Name.Equals("TOTRekeyTime"))?.ExportName ?? "TOTRekeyTime");
            Map(m => m.LoneWorkerName,true).Name(ItemsList?.Find(l => l.Name.Equals("ChannelWorkAlone"))?.ExportName ?? "ChannelWorkAlone");
            Map(m => m.DTMFEnableName,true).Name(ItemsList?.Find(l => l.Name.Equals("可选信令"))?.ExportName ?? "可选信令");
            Map(m => m.DTMF_SystemName,true).Name(ItemsList?.Find(l => l.Name.Equals("DTMF_System"))?.ExportName ?? "DTMF_System");
            Map(m => m.LaunchPermissionsName,true).Name(ItemsList?.Find(l => l.Name.Equals("LaunchPermission"))?.ExportName ?? "LaunchPermission");
            Map(m => m.IsCompandingEnableName,true).Name(ItemsList?.Find(l => l.Name.Equals("CompanderEnable"))?.ExportName ?? "CompanderEnable");
            Map(m => m.IsScrambleEnableName,true).Name(ItemsList?.Find(l => l.Name.Equals("IsScrambleEnable"))?.ExportName ?? "IsScrambleEnable");
            Map(m => m.SlotName,true).Name(ItemsList?.Find(l => l.Name.Equals("TimeSlot"))?.ExportName ?? "TimeSlot");
            Map(m => m.EncryptSwitchName,true).Name(ItemsList?.Find(l => l.Name.Equals("Encryption"))?.ExportName ?? "Encryption");
            Map(m => m.EncryptTypeName,true).Name(ItemsList?.Find(l => l.Name.Equals("EncryptType"))?.ExportName ?? "EncryptType");
            // The key BasicEncrptyKey is spelled the same as in its ItemsList entry. Changing the
            // spelling on only one side breaks the match, and the header falls back to the literal
            // key.
            Map(m => m.EncryptKeyName,true).Name(ItemsList?.Find(l => l.Name.Equals("BasicEncrptyKey"))?.ExportName ?? "BasicEncrptyKey");
            Map(m => m.ColorCodeName,true).Name(ItemsList?.Find(l => l.Name.Equals("ColorCode"))?.ExportName ?? "ColorCode");
            Map(m => m.MixedEnableName,true).Name(ItemsList?.Find(l => l.Name.Equals("混杂使能"))?.ExportName ?? "混杂使能");
            Map(m => m.RxAllColorCodeName,true).Name(ItemsList?.Find(l => l.Name.Equals("接收所有色码"))?.ExportName ?? "接收所有色码");
            Map(m => m.RxAllPrivateCallName,true).Name(ItemsList?.Find(l => l.Name.Equals("接收所有个呼"))?.ExportName ?? "接收所有个呼");
            Map(m => m.RxGroupName,true).Name(ItemsList?.Find(l => l.Name.Equals("RxGroup"))?.ExportName ?? "RxGroup");
            Map(m => m.DMRWrokingModeName,true).Name(ItemsList?.Find(l => l.Name.Equals("DMRMode"))?.ExportName ?? "DMRMode");
            Map(m => m.RadioIdName,true).Name(ItemsList?.Find(l => l.Name.Equals("RadioId"))?.ExportName ?? "RadioId");
            Map(m => m.TxContactName,true).Name(ItemsList?.Find(l => l.Name.Equals("TXContactName"))?.ExportName ?? "TXContactName");
            Map(m => m.StunRXContactName,true).Name(ItemsList?.Find(l => l.Name.Equals("遥毙联系人"))?.ExportName ?? "遥毙联系人");
            // This is the last mapped member. ItemsList holds one entry for each key used above,
            // in the same order, plus the Error entry at its end.
            Map(m => m.WakeUpContactName,true).Name(ItemsList?.Find(l => l.Name.Equals("唤醒联系人"))?.ExportName ?? "唤醒联系人");
        }
        /// <summary>
        /// Shared by every ChannelMap, public and mutable. Editing it, for instance setting
        /// ExportName or IsExport on an entry, changes the headers of maps built afterwards. As a
        /// static field initializer, it is filled before any constructor can read it. This class
        /// reads only Name, ExportName and IsExport from the entries; the other fields are not read
        /// here.
        /// </summary>
        public static List<Model.Common.CSVModel> ItemsList=new List<Model.Common.CSVModel>() {
            new Model.Common.CSVModel(){
                // In each entry, ImportName equals the HD2_Channel member this map binds for it,
                // for example ChannelModeName for the 信道类型 key, while FieldName holds a different
                // name in most entries. IsEnum, IsBool and IsNeedT are set only on some entries
                // and left unset on the rest.
                FieldName="Index",
                ImportName="Index",
                Name="Index",
            },
            new Model.Common.CSVModel(){
                FieldName="ChannelSheetName",
                ImportName="ChannelSheetName",
                Name="ChannelSheetName",
            },
            new Model.Common.CSVModel(){
                FieldName="ReciverFreStr",
                ImportName="ReciverFreStr",
                Name="RxFreq"
            },
            new Model.Common.CSVModel(){
                FieldName="LaunchFreStr",
                ImportName="LaunchFreStr",
                Name="TxFreq"
            },
            new Model.Common.CSVModel()
            {
                FieldName="ChannelMode",
                ImportName="ChannelModeName",
                Name="信道类型",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="BandWidth",
                ImportName="BandWidthName",
                Name="BandWidth",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="ChannelPower",
                ImportName="ChannelPowerName",
                Name="LaunchPower",
                IsEnum=true,
                IsNeedT=true,
            },
            new Model.Common.CSVModel(){
                FieldName="ReciverValue",
                ImportName="ReciverValueIndexName",
                Name="ReciverValueTypeIndex"
            },
            new Model.Common.CSVModel(){
                FieldName="LaunchValue",
                ImportName="LaunchValueIndexName",
                Name="LaunchValueTypeIndex"
            },
            new Model.Common.CSVModel()
            {
                FieldName="LaunchTime",
                ImportName="LaunchTimeName",
                Name="LaunchTime",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="VoxLevel",
                ImportName="VoxLevelName",
                Name="Threshold_Vox",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="IsVoxEnable",
                ImportName="IsVoxEnableName",
                Name="VoxSwitch",
                IsBool=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="IsOffline_ReversalEnable",
                ImportName="IsOffline_ReversalEnableName",
                Name="IsOffline_ReversalEnable",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="Auto_Scan",
                ImportName="Auto_ScanName",
                Name="AutoScan",
                IsBool=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="Emer_System",
                ImportName="Emer_SystemName",
                Name="EmergencySystem",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="TOTPreAlertTime",
                ImportName="TOTPreAlertTimeName",
                Name="TOTPreAlertTime",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="TOTRekeyTime",
                ImportName="TOTRekeyTimeName",
                Name="TOTRekeyTime",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="LoneWorker",
                ImportName="LoneWorkerName",
                Name="ChannelWorkAlone",
                IsBool=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="DTMFEnable",
                ImportName="DTMFEnableName",
                Name="可选信令",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="DTMF_System",
                ImportName="DTMF_SystemName",
                Name="DTMF_System",
                IsEnum=true,
            },
            new Model.Common.CSVModel(){
                FieldName="LaunchPermissions",
                ImportName="LaunchPermissionsName",
                Name="LaunchPermission"
            },
            new Model.Common.CSVModel()
            {
                FieldName="IsCompandingEnable",
                ImportName="IsCompandingEnableName",
                Name="CompanderEnable",
                IsBool=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="IsScrambleEnable",
                ImportName="IsScrambleEnableName",
                Name="IsScrambleEnable",
                IsBool=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="Slot",
                ImportName="SlotName",
                Name="TimeSlot",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="EncryptSwitch",
                ImportName="EncryptSwitchName",
                Name="Encryption",
                IsBool=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="EncryptType",
                ImportName="EncryptTypeName",
                Name="EncryptType",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="EncryptKey",
                ImportName="EncryptKeyName",
                Name="BasicEncrptyKey",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="ColorCode",
                ImportName="ColorCodeName",
                Name="ColorCode",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="MixedEnable",
                ImportName="MixedEnableName",
                Name="混杂使能",
                IsBool=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="RxAllColorCode",
                ImportName="RxAllColorCodeName",
                Name="接收所有色码",
                IsBool=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="RxAllPrivateCall",
                ImportName="RxAllPrivateCallName",
                Name="接收所有个呼",
                IsBool=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="RxGroup",
                ImportName="RxGroupName",
                Name="RxGroup",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="DMRWrokingMode",
                ImportName="DMRWrokingModeName",
                Name="DMRMode",
                IsEnum=true,
            },
            new Model.Common.CSVModel()
            {
                FieldName="RadioId",
                ImportName="RadioIdName",
                Name="RadioId",
                IsEnum=true,
            },
            new Model.Common.CSVModel(){
                FieldName="TxContact",
                ImportName="TxContactName",
                Name="TXContactName"
            },
            new Model.Common.CSVModel(){
                FieldName="StunRXContact",
                ImportName="StunRXContactName",
                Name="遥毙联系人"
            },
            new Model.Common.CSVModel(){
                FieldName="WakeUpContact",
                ImportName="WakeUpContactName",
                Name="唤醒联系人"
            },
                        new Model.Common.CSVModel(){
                Name="Error",
                IsExport=false,
            }
        };
    }
}

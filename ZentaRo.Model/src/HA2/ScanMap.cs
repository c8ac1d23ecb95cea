/*
 * Maps HA2_Scan records to CSV columns through CsvHelper. ItemsList carries FieldName, ImportName
 * and flags per column, but the constructor reads only Name, to find an entry, and ExportName, to
 * set the header. It falls back to the literal key when the lookup misses or ExportName is null.
 * Keys often differ from member names, so the lookup string in each Map call must match the list's
 * Name exactly.
 */
using System.Collections.Generic;
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.HA2;

public class ScanMap : ClassMap<HA2_Scan>
{
    /// <summary>
    /// Shared and mutable; headers are read from it when a map is built, so later edits only affect
    /// new maps.
    /// </summary>
    public static List<CSVModel> ItemsList = new()
    {
        new CSVModel { FieldName = "Index", ImportName  = "Index",Name="Index"},
        new CSVModel { FieldName = "ScanSheetName", ImportName  = "ScanSheetName",Name="ScanSheetName"},
        new CSVModel { FieldName = "SpecifyTransmitChannel",ImportName = "SpecifyTransmitChannelName", Name="DesignatedTransmissionChannel", IsEnum=true},
        new CSVModel { FieldName = "ScanStayConditions",ImportName="ScanStayConditionsName" ,Name="ScanCondition", IsEnum=true},
        new CSVModel { FieldName = "HangTime",ImportName="HangTimeName" ,Name="ScanHangTime", IsEnum=true},
        new CSVModel { FieldName = "IsTalkback",ImportName="IsTalkbackName" ,Name="IsTalkback", IsBool=true},
        new CSVModel { FieldName = "ScanMode",ImportName="ScanModeName" ,Name="ScanMode", IsEnum=true},
        new CSVModel { FieldName = "TransmitChannel",ImportName="TransmitChannelName" ,Name="TransmitChannel", IsEnum=true},
        new CSVModel { FieldName = "PriorityChannel1",ImportName="PriorityChannel1Name" ,Name="PriorityChannel1", IsEnum=true},
        new CSVModel { FieldName = "PriorityChannel2",ImportName="PriorityChannel2Name" ,Name="PriorityChannel2", IsEnum=true},
        new CSVModel { FieldName = "ChannelMembers",ImportName="ChannelMembers" ,Name="ScanChannelList"},
        new CSVModel { Name = "Error",IsExport=false },
    };

    public ScanMap()
    {
        // Setting the Error entry's IsExport to true maps ErrorMessage ahead of the other members.
        if(ItemsList?.Find(l => l.Name.Equals("Error"))?.IsExport==true)
            Map(m => m.ErrorMessage, true).Name(ItemsList?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
        Map(m => m.Index, true).Name(ItemsList?.Find(l => l.Name.Equals("Index"))?.ExportName ?? "Index");
        Map(m => m.ScanSheetName, true).Name(ItemsList?.Find(l => l.Name.Equals("ScanSheetName"))?.ExportName ?? "ScanSheetName");
        // Example: the SpecifyTransmitChannelName member is keyed as
        // DesignatedTransmissionChannel, so with no ExportName the header reads
        // DesignatedTransmissionChannel.
        Map(m => m.SpecifyTransmitChannelName, true).Name(ItemsList?.Find(l => l.Name.Equals("DesignatedTransmissionChannel"))?.ExportName ?? "DesignatedTransmissionChannel");
        Map(m => m.ScanStayConditionsName, true).Name(ItemsList?.Find(l => l.Name.Equals("ScanCondition"))?.ExportName ?? "ScanCondition");
        Map(m => m.HangTimeName, true).Name(ItemsList?.Find(l => l.Name.Equals("ScanHangTime"))?.ExportName ?? "ScanHangTime");
        Map(m => m.IsTalkbackName, true).Name(ItemsList?.Find(l => l.Name.Equals("IsTalkback"))?.ExportName ?? "IsTalkback");
        Map(m => m.ScanModeName, true).Name(ItemsList?.Find(l => l.Name.Equals("ScanMode"))?.ExportName ?? "ScanMode");
        Map(m => m.TransmitChannelName, true).Name(ItemsList?.Find(l => l.Name.Equals("TransmitChannel"))?.ExportName ?? "TransmitChannel");
        Map(m => m.PriorityChannel1Name, true).Name(ItemsList?.Find(l => l.Name.Equals("PriorityChannel1"))?.ExportName ?? "PriorityChannel1");
        Map(m => m.PriorityChannel2Name, true).Name(ItemsList?.Find(l => l.Name.Equals("PriorityChannel2"))?.ExportName ?? "PriorityChannel2");
        // ChannelMembers is mapped directly rather than through a Name member, under the
        // ScanChannelList key.
        Map(m => m.ChannelMembers, true).Name(ItemsList?.Find(l => l.Name.Equals("ScanChannelList"))?.ExportName ?? "ScanChannelList");
    }
}

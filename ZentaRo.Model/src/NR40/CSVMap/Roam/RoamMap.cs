/*
 * Maps roaming list records to CSV columns, looking up headers by Name in a shared descriptor list
 * whose keys are mostly Chinese labels. Each lookup returns that entry's ExportName, so header
 * text can change in the list without touching the constructor, as long as Name stays the same.
 * The threshold and three flag columns map to properties ending in Name rather than to the raw
 * values.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec.NR40.CSVMap.Roam;

public class RoamMap : ClassMap<NR40_Roam>
{
    /// <summary>
    /// The constructor reads only Name, ExportName and IsExport from these entries. The RSSI range
    /// of -120 to -80 in steps of 1, and the IsNum and IsBool flags, are not applied by this map.
    /// </summary>
    public static List<CSVModel> cSVModels = new List<CSVModel>()
    {
        new CSVModel
        {
            FieldName = "Index",
            Name = "Index"
        },
        new CSVModel
        {
            FieldName = "RoamListAlias",
            Name = "漫游列表别名"
        },
        new CSVModel
        {
            FieldName = "RSSIThreshold",
            Name = "信号强度阈值",
            IsNum = true,
            MinNum = -120,
            MaxNum = -80,
            StepNum = 1,
        },
        new CSVModel
        {
            FieldName = "ActiveSiteRoam",
            Name = "主动站点漫游",
            IsBool = true
        },
        new CSVModel
        {
            FieldName = "ReturnToSelectedCH",
            Name = "返回当前信道",
            IsBool = true
        },
        new CSVModel
        {
            FieldName = "FollowAllMasterSiteConfig",
            Name = "跟随主站点设置",
            IsBool = true
        },
        new CSVModel
        {
            FieldName = "RoamChListMembers",
            Name = "Area_ChannelList"
        },
        new CSVModel
        {
            Name = "Error",
            IsExport = false
        },

    };
    public RoamMap()
    {
        if(cSVModels?.Find(l=>l.Name.Equals("Error"))?.IsExport==true)
        {
            Map(m => m.ErrorMsg).Name(cSVModels?.Find(l=>l.Name.Equals("Error"))?.ExportName ?? "Error");
        }
        // Lookups compare the exact label text case-sensitively. If a Name changes in the list but
        // not here, the lookup falls back to the literal default header.
        Map(m => m.Index).Name(cSVModels.Any(l=>l.Name.Equals("Index")) ? cSVModels.Find(l=>l.Name.Equals("Index")).ExportName : "Index");
        Map(m => m.RoamListAlias).Name(cSVModels.Any(l=>l.Name.Equals("漫游列表别名")) ? cSVModels.Find(l=>l.Name.Equals("漫游列表别名")).ExportName : "漫游列表别名");
        Map(m => m.RSSIThresholdName).Name(cSVModels.Any(l=>l.Name.Equals("信号强度阈值")) ? cSVModels.Find(l=>l.Name.Equals("信号强度阈值")).ExportName : "信号强度阈值");
        Map(m => m.ActiveSiteRoamName).Name(cSVModels.Any(l=>l.Name.Equals("主动站点漫游")) ? cSVModels.Find(l=>l.Name.Equals("主动站点漫游")).ExportName : "主动站点漫游");
        Map(m => m.ReturnToSelectedCHName).Name(cSVModels.Any(l=>l.Name.Equals("返回当前信道")) ? cSVModels.Find(l=>l.Name.Equals("返回当前信道")).ExportName : "返回当前信道");
        Map(m => m.FollowAllMasterSiteConfigName).Name(cSVModels.Any(l=>l.Name.Equals("跟随主站点设置")) ? cSVModels.Find(l=>l.Name.Equals("跟随主站点设置")).ExportName : "跟随主站点设置");
        Map(m => m.RoamChListMembers).Name(cSVModels.Any(l=>l.Name.Equals("Area_ChannelList")) ? cSVModels.Find(l=>l.Name.Equals("Area_ChannelList")).ExportName : "Area_ChannelList");
    }
}

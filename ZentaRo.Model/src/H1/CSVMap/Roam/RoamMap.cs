/*
 * Builds the CsvHelper map for H1_Roam from the static cSVModels list, whose Name values serve
 * both as lookup keys and as default headers. The threshold and the three on/off settings are
 * mapped through their Name-suffixed members, and the channel list members through
 * RoamChListMembers under Area_ChannelList.
 */
using CsvHelper.Configuration;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZentaRo.Model.Spec.H1.CSVMap.Roam
{
    public class RoamMap : ClassMap<H1_Roam>
    {
        public static List<CSVModel> cSVModels = new List<CSVModel>()
        {
            new CSVModel{FieldName="Index",Name="Index",},
            new CSVModel{FieldName="RoamListAlias",Name="漫游列表别名"},
            new CSVModel{FieldName="RSSIThreshold",Name="信号强度阈值",IsNum=true
                ,MinNum=-120,MaxNum=-80,StepNum=1
            },
            new CSVModel{FieldName="ActiveSiteRoam",Name="主动站点漫游",IsBool=true},
            new CSVModel{FieldName="ReturnToSelectedCH",Name="返回当前信道",IsBool=true},
            new CSVModel{FieldName="FollowAllMasterSiteConfig",Name="跟随主站点设置",IsBool=true},
            new CSVModel{FieldName="RoamChListMembers",Name="Area_ChannelList"},
            new CSVModel{Name="Error",IsExport=false}
        };
        public RoamMap() 
        {
            if (cSVModels?.Find(l => l.Name.Equals("Error"))?.IsExport == true)
            {
                Map(m => m.ErrorMsg).Name(cSVModels?.Find(l => l.Name.Equals("Error"))?.ExportName ?? "Error");
            }
            // Each header lookup compares Name by exact string match, so renaming a Name key in
            // the list without changing it here makes the header fall back to the literal.
            Map(m => m.Index).Name(cSVModels.Any(l => l.Name.Equals("Index")) ? cSVModels.Find(l => l.Name.Equals("Index")).ExportName : "Index");
            Map(m => m.RoamListAlias).Name(cSVModels.Any(l => l.Name.Equals("漫游列表别名")) ? cSVModels.Find(l => l.Name.Equals("漫游列表别名")).ExportName : "漫游列表别名");
            Map(m => m.RSSIThresholdName).Name(cSVModels.Any(l => l.Name.Equals("信号强度阈值")) ? cSVModels.Find(l => l.Name.Equals("信号强度阈值")).ExportName : "信号强度阈值");
            Map(m => m.ActiveSiteRoamName).Name(cSVModels.Any(l => l.Name.Equals("主动站点漫游")) ? cSVModels.Find(l => l.Name.Equals("主动站点漫游")).ExportName : "主动站点漫游");
            Map(m => m.ReturnToSelectedCHName).Name(cSVModels.Any(l => l.Name.Equals("返回当前信道")) ? cSVModels.Find(l => l.Name.Equals("返回当前信道")).ExportName : "返回当前信道");
            Map(m => m.FollowAllMasterSiteConfigName).Name(cSVModels.Any(l => l.Name.Equals("跟随主站点设置")) ? cSVModels.Find(l => l.Name.Equals("跟随主站点设置")).ExportName : "跟随主站点设置");
            Map(m => m.RoamChListMembers).Name(cSVModels.Any(l => l.Name.Equals("Area_ChannelList")) ? cSVModels.Find(l => l.Name.Equals("Area_ChannelList")).ExportName : "Area_ChannelList");
        }
    }
}

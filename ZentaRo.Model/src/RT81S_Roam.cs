/*
 * Maps one RT81S roaming list onto typed properties. ByteModel gives the block the length
 * ByteOverallLen and also takes MaxCount, while ByteField places each mapped property. Alias fills
 * the first 14 bytes, ChCount and RSSIThreshold take 15 and 16, and ChannelList spans 32 bytes
 * from 18. Byte 17 is declared as Rev at 3 with width 5 plus single places 2, 1 and 0. Properties
 * without ByteField, such as the Name strings, SheetIndex and IsEdit, stay outside the byte
 * layout.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;
using System;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen, 0, 2, 6, 49, MaxCount)]
    public class RT81S_Roam
    {
        /// <summary>
        /// The length its ByteModel gives.
        /// </summary>
        public const int ByteOverallLen = 104;
        /// <summary>
        /// MaxCount is 2 and goes into the ByteModel attribute alongside the length.
        /// </summary>
        public const int MaxCount = 2;

        /// <summary>
        /// 序号
        /// </summary>
        public int SheetIndex { get; set; }
        public string RoamIndex { get; set; }

        /// <summary>
        /// 信道数量1~256
        /// </summary>
        [ByteField(true, 2, 2, 64)]
        public int? RoamNum { get; set; }

        /// <summary>
        /// 信道数量1~16
        /// </summary>
        [ByteField(15, 1)]
        public int?  ChCount { get; set; }

        /// <summary>
        /// 队列名称字符
        /// </summary>
        [ByteField(0, 14, EncodingType.ASCII)]
        public string Alias { get; set; } = String.Empty;

        /// <summary>
        /// RSSI(-60~-120)dBm
        /// </summary>
        [ByteField(16, 1)]
        public int? RSSIThreshold { get; set; }

        /// <summary>
        /// RSSI(-60~-120) dB
        /// </summary>
        public string RSSIThresholdName { get; set; }


        //保留
        [ByteField(17, 1, 3, 5, EncodingType.UTF8)]
        public int? Rev { get; set; }

        //控台链路激活漫游
        [ByteField(17, 1, 2, 1, EncodingType.UTF8)]
        public bool ActiveSiteRoam { get; set; }
        public string ActiveSiteRoamName { get; set; }

        //返回选中信道
        [ByteField(17, 1, 1, 1, EncodingType.UTF8)]
        public bool ReturnToSelectedCH { get; set; }
        public string ReturnToSelectedCHName { get; set; }

        //控台配置切换
        [ByteField(17, 1, 0, 1, EncodingType.UTF8)]
        public bool FollowAllMasterSiteConfig { get; set; }
        public string FollowAllMasterSiteConfigName { get; set; }


        /// <summary>
        /// 信道对应序号1~256
        /// </summary>
        [ByteField(18, 32, true, 2, 1)]
        public List<int> ChannelList { get; set; } = new();
        public bool IsEdit { get; set; }
    }
}

/*
 * Models one of 16 scan lists as a 224-byte record, where 34 + 16 × 224 = 3618 and 34 = 2 + 16 ×
 * 2. Bound fields fill bytes 0–23, and the channel list takes the remaining bytes 24–223. The
 * ...Name strings, ScanStatus, TransmitChannelType, ScanList and IsEdit carry no attribute, so
 * they never reach the bytes.
 */
using System.Collections.Generic;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen, 0, 2, 34, 224, MaxCount)]
    public class HD2_Scan
    {
        public const int MaxCount = 16;
        public const int ByteOverallLen = 3618;

        public int? ScanSheetIndex { get; set; } = 0;
        public string Index { get; set; }
        [ByteField(true, 2,2,MaxCount)]
        public int? ScanNum { get; set; }
        [ByteField(0, 14,EncodingType.ASCII)]
        public string ScanSheetName { get; set; } = string.Empty;
        /// <summary>
        /// SpecifyTransmitChannel and ScanConditions share byte 14 through their 4,4 and 0,4
        /// arguments. HangTime (4,4) and IsTalkback (3,1) share byte 15, and HangTime defaults to
        /// 4.
        /// </summary>
        [ByteField(14, 1, 4, 4, EncodingType.UTF8)]
        public int? SpecifyTransmitChannel { get; set; } = 0;
        public bool ScanStatus = false;
        public string ScanStatusName { get; set; }
        public string SpecifyTransmitChannelName { get; set; }
        [ByteField(14, 1, 0, 4, EncodingType.UTF8)]
        public int? ScanConditions { get; set; } = 0;
        public string ScanConditionsName { get; set; }
        [ByteField(15, 1, 4, 4, EncodingType.UTF8)]
        public int? HangTime { get; set; } = 4;
        public string HangTimeName { get; set; }
        [ByteField(15, 1, 3, 1, EncodingType.UTF8)]
        public bool IsTalkback { get; set; }
        public string IsTalkbackName { get; set; }
        /// <summary>
        /// ChannelsNum is its own byte at 16, separate from the Channels list, and nothing in this
        /// class ties it to Channels.Count.
        /// </summary>
        [ByteField(16, 1)]
        public int ChannelsNum { get; set; }
        /// <summary>
        /// Although declared after ChannelsNum, the list sits at the record's end: 24 + 200 = 224.
        /// </summary>
        [ByteField(24, 200, true, 2)]
        public List<int> Channels { get; set; } = new List<int>();
        public string ChannelMembers { get; set; }
        [ByteField(17, 2)]
        public int? TransmitChannel { get; set; } = 0;
        public string TransmitChannelName { get; set; }
        public int? TransmitChannelType { get; set; }
        /// <summary>
        /// Both priority slots default to 65535, the largest value a 2-byte field can hold.
        /// </summary>
        [ByteField(19, 2)]
        public int? PriorityChannel1 { get; set; } = 65535;
        public string PriorityChannel1Name { get; set; }
        [ByteField(21, 2)]
        public int? PriorityChannel2 { get; set; } = 65535;
        public string PriorityChannel2Name { get; set; }
        [ByteField(23, 1)]
        public int? ScanMode { get; set; } = 0;
        public string ScanModeName { get; set; }
        public int? ScanList { get; set; }
        public bool IsEdit { get; set; }//非设置项
        public string ErrorMessage { get; set; }
    }
}

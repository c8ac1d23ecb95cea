/*
 * Holds one scan list row for a sheet. It has the scan settings, most of them paired with a
 * display-name string, the member channels, and state for Excel import.
 */
namespace ZentaRo.Model.Spec
{
    public class HA2_Scan
    {
        public int? ScanSheetIndex { get; set; } = 0;
        public string ScanSheetName { get; set; } = string.Empty;
        public int? ScanNum { get; set; }
        public string? Index { get; set; }
        /// <summary>
        /// ScanStatus is a public field rather than a property, unlike its ScanStatusName partner.
        /// </summary>
        public bool ScanStatus;
        public string ScanStatusName { get; set; }
        public int? SpecifyTransmitChannel { get; set; } = 0;
        public string SpecifyTransmitChannelName { get; set; }
        public int? ScanStayConditions { get; set; } = 0;
        public string ScanStayConditionsName { get; set; }
        public int? HangTime { get; set; } = 0;
        public string HangTimeName { get; set; }
        public bool IsTalkback { get; set; } // 语音提示                  
        public string IsTalkbackName { get; set; }
        /// <summary>
        /// ChannelsNum, Channels and ChannelMembers are set independently, and nothing here keeps
        /// the count, the list and the text in step.
        /// </summary>
        public int ChannelsNum { get; set; } //扫描通道总数
        public List<int> Channels { get; set; } = [];//通道列表ID
        public string? ChannelMembers { get; set; } // 成员ID 用逗号分开
        public int? TransmitChannel { get; set; } = 0;
        public string? TransmitChannelName { get; set; }
        /// <summary>
        /// Both priority channels default to 65535, while the other channel numbers in this class
        /// default to 0.
        /// </summary>
        public int? PriorityChannel1 { get; set; } = 65535;
        public string? PriorityChannel1Name { get; set; }
        public int? PriorityChannel2 { get; set; } = 65535;
        public string? PriorityChannel2Name { get; set; }
        public int? ScanMode { get; set; } = 0;
        public string? ScanModeName { get; set; }
        public int? ScanList { get; set; }
        public bool IsEdit { get; set; } //Excel导入导出使用
        public string? ErrorMessage { get; set; }//Excel导入导出使用
    }
}

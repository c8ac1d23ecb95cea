using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    // Scan
    public class RA88_Scan
    {
        // 掃描表編號（用於區分不同掃描組配置）
        public int ScanSheetIndex;
        // 掃描組表格數量（預設為 1，表示啟動前幾組掃描）
        public int ScanSheetCount = 1;
        // 指定發射通道 (1-1024)
        public int? SpecifyTransmitChannel = 0;
        // 掃描方式（0: TO, 1: CO）
        public int? ScanMode = 0;
        // 停留時間（1–30 秒）
        public int? HangTime = 1;
        // 發射通道（僅在 SpecifyTransmitChannel = 1 時有效）
        public int? TransmitChannel = 1;
        // 掃描停留條件（0: Busy+CDT, 1: CyclicNotCDT, 2: Busy, 3: CyclicRecovery）
        public int? ScanStayConditions = 0;
        // 參與掃描的通道列表
        public decimal ChannelsNum;
        /// <summary>
        /// Channels starts empty, so a new scan has no members; ChannelsNum is kept apart and
        /// nothing here keeps it equal to Channels.Count.
        /// </summary>
        public List<int> Channels = new List<int>();
        /// <summary>
        /// IsTalkback is a field, not a property.
        /// </summary>
        public bool IsTalkback;
    }
}

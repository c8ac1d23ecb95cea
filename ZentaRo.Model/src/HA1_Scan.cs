/*
 * Holds one scan sheet as public fields; the mode and timing codes start at 0, IsTalkback at
 * false, and channel values are decimals starting at 0.
 */
using CsvHelper.Configuration.Attributes;

namespace ZentaRo.Model.Spec
{
    public class HA1_Scan
    {
        public string ScanSheetName = string.Empty;
        public int SpecifyTransmitChannel = 0;
        public int ScanMode = 0;
        public int ScanStayConditions = 0;
        public int HangTime = 0;
        public bool IsTalkback = false;
        public decimal ChannelsNum;
        public decimal TransmitChannel;
        public decimal PriorityChannel1;
        public decimal PriorityChannel2;
    }
}

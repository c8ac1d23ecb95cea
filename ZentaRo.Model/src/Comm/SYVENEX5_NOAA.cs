/*
 * Describes one NOAA entry as a ByteModel-tagged type; NOAANum, NOAASheetName, Frequency and
 * IsTurnOnNoaaMonitor carry ByteField attributes, and the other properties hold in-memory state
 * only.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec.Comm
{
    [ByteModel(0x00, 0x122, 0x00, 0x02, 0x1a, 0x16, 0x0c)]
    public class SYVENEX5_NOAA
    {
        [ByteField(true, 2, 2, 12)]
        public int? NOAANum { get; set; }
        public int? NOAASheetIndex { get; set; } = 0;

        [ByteField(0, 14, EncodingType.UTF8)]
        public string NOAASheetName { get; set; } = string.Empty;

        [ByteField(14, 4)]
        public double? Frequency { get; set; } = 0.0;
        /// <summary>
        /// Text form kept beside the numeric Frequency; no code here keeps the two in step.
        /// </summary>
        public string FrequencyStr { get; set; }

        [ByteField(18, 1)]
        public bool IsTurnOnNoaaMonitor { get; set; }
        public string IsTurnOnNoaaMonitorName { get; set; }
        public bool IsEdit { get; set; } = false;
    }
}

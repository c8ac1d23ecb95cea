/*
 * Models one of 12 NOAA entries, each a 22-byte record; 26 + 12 × 22 = 290 matches ByteOverallLen,
 * with 26 = 2 + 12 × 2.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen, 0, 2, 26, 22, 12)]
    public class HD2_NOAA
    {
        public const int ByteOverallLen = 290;
        public int? NOAASheetIndex { get; set; } = 0;
        [ByteField(0, 14, EncodingType.ASCII)]
        public string NOAASheetName { get; set; } = string.Empty;
        [ByteField(14, 4)]
        public double? Frequency { get; set; } = 0;
        [ByteField(true, 2, 2, 12)]
        public int? NOAANum { get; set; }
        public string FrequencyStr { get; set; }
        /// <summary>
        /// The monitor flag takes the whole byte at offset 18, so bytes 19–21 of each record are
        /// unbound.
        /// </summary>
        [ByteField(18, 1)]
        public bool IsTurnOnNoaaMonitor { get; set; }
        public string IsTurnOnNoaaMonitorName { get; set; }
        public bool IsEdit { get; set; }
    }
}

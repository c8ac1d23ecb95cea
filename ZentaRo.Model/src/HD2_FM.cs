/*
 * Models one FM entry as a 22-byte record, 33 of them after a 68-byte lead-in: 68 + 33 × 22 = 794,
 * and 68 itself equals 2 + 33 × 2.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen, 0, 2,68, 22, MaxCount)]
    public class HD2_FM
    {
        public const int ByteOverallLen = 794;
        public const int MaxCount = 33;

        public int FMSheetIndex { get; set; }
        public string Index { get; set; }
        [ByteField(true, 2, 2, MaxCount)]
        public int FMNum { get; set; }
        [ByteField(0, 14, EncodingType.ASCII)]
        public string FMSheetName { get; set; } = string.Empty;
        /// <summary>
        /// Only FrequencyValue is bound to bytes 14–17; Frequency carries no attribute, and nothing
        /// here keeps the two in step.
        /// </summary>
        [ByteField(14, 4)]
        public double? FrequencyValue { get; set; } = 88;
        public double? Frequency { get; set; } = 88;
        public string FrequencyStr { get; set; }
        public bool IsEdit { get; set; }
    }
}

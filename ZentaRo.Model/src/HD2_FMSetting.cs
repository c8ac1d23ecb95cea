/*
 * Maps FM radio state to six bytes: a 4-byte VFO value, then one byte holding four packed fields.
 * FMList carries the HD2_FM entries outside the byte layout.
 */
using System.Collections.Generic;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;
using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen)]
    public class HD2_FMSetting
    {
        public const int ByteOverallLen = 6;
        /// <summary>
        /// VFOFreq and VFOFreqStr have no ByteField, so only VFOFreqValue is read from or written
        /// to bytes 0–3.
        /// </summary>
        [ByteField(0, 4)]
        public double? VFOFreqValue { get; set; }
        public double? VFOFreq { get; set; }
        public string VFOFreqStr { get; set; }
        [ByteField(4, 1, 7, 1, EncodingType.UTF8)]
        public bool RadioSwitch { get; set; }
        [ByteField(4, 1, 6, 1, EncodingType.UTF8)]
        public bool RadioDW { get; set; }
        [ByteField(4, 1, 5, 1, EncodingType.UTF8)]
        public int? WorkMode { get; set; }
        /// <summary>
        /// WorkCH takes the 0,5 span of byte 4, the widest of the four fields sharing that byte.
        /// </summary>
        [ByteField(4, 1, 0, 5, EncodingType.UTF8)]
        public int? WorkCH { get; set; }
        public List<HD2_FM> FMList { get; set; }
    }
}

using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec.HD2 {
    #region  FM staring
    /// <summary>
    /// Fm setting 
    /// </summary>
    [ByteModel(0, 0x06)]
    public class HD2_FMSetting {
        /// <summary>
        /// VFOFreq
        /// </summary>
        [ByteField(0, 4)]
        public double? VFOFreq { get; set; }
        /// <summary>
        /// Radio Dual Watch
        /// </summary>
        [ByteField(0x04, 1, 6, 1, EncodingType.UTF8)]
        public bool RadioDW { get; set; }
        /// <summary>
        /// Worker Mode
        /// </summary>
        [ByteField(0x04, 1, 5, 1, EncodingType.UTF8)]
        public int? WorkMode { get; set; }
        /// <summary>
        /// Worker CH
        /// </summary>
        [ByteField(0x04, 1, 0, 5, EncodingType.UTF8)]
        public int? WorkCH { get; set; }
    }
    #endregion
}

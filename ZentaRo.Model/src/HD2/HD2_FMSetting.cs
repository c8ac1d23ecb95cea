using ZentaRo.Model.Attribute;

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
        [ByteField(0x04, 1)]
        public bool RadioDW { get; set; }
        /// <summary>
        /// Worker Mode
        /// </summary>
        [ByteField(0x04, 1)]
        public int? WorkMode { get; set; }
        /// <summary>
        /// Worker CH
        /// </summary>
        [ByteField(0x04, 1)]
        public int? WorkCH { get; set; }
    }
    #endregion
}

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Device parameters; the defaults describe a C3 unit covering 400 to 470 MHz.
    /// </summary>
    public class C3_Para
    {
        /// <summary>
        /// 扩频模式
        /// （0：窄频（1：扩频）
        /// </summary>
        public bool SpreadSpectrumMode { get; set; }
        /// <summary>
        /// 频率开始
        /// </summary>
        public decimal? FrequencyStart { get; set; } = 400.0000M;
        /// <summary>
        /// 频率结束
        /// </summary>
        public decimal? FrequencyEnd { get; set; } = 470.0000M;
        /// <summary>
        /// 设备代码
        /// </summary>
        public string MachineCode { get; set; } = "C3";
        /// <summary>
        /// 设备名称或型号
        /// </summary>
        public string RadioName { get; set; } = "C3";
        /// <summary>
        /// 设备序列号
        /// </summary>
        public string SerialNumber { get; set; } = "1234567890123456";
        /// <summary>
        /// 支持的固件版本
        /// </summary>
        public string FirmwareVersion { get; set; } = "V1.0";
        /// <summary>
        /// 销售区域
        /// </summary>
        public int? SaleArea { get; set; }= 1 ;
        /// <summary>
        /// SoftwareVersion and DataVer have no default and stay null until they are read.
        /// </summary>
        public string SoftwareVersion { get; set; }
        #region 数据版本
        /// <summary>
        /// 数据版本
        /// </summary>
        public string DataVer { get; set; }
        /// <summary>
        /// DigitalMode and AnalogMode are fields, not properties, and both start at 0.
        /// </summary>
        public int? DigitalMode = 0;
        public int? AnalogMode = 0;
        #endregion

    }
}

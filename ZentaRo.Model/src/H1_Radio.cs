using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// HA1G_Radio
    /// 是否可用：是  
    /// 数据库： GCPlus5/GC66PLUS_RADIO
    /// </summary>
    public class H1_Radio
    {

        /// <summary>
        /// Numeric and text forms of the VFO channel. Both are nullable and start null, and nothing
        /// here keeps them in step.
        /// </summary>
        public double? VFOChannel { get; set; }
        public string? VFOChannelStr { get; set; }
        /// <summary>
        /// 软件稍后赋值
        /// Enumerable.Range(0, 99) 
        /// </summary>
        public int? RadioChannel { get; set; }  
        /// <summary>
        /// 频道范围  0~10  转为 0~11
        /// </summary>
        public int? RadioMemoryChannel { get; set; }
        /// <summary>
        /// 收音机监听
        /// </summary>
        public bool Radiomonitor { get; set; }
        /// <summary>
        /// 458(1B8)10~550(226)
        /// 70~100Mhz 0.1M代表的整数
        /// </summary>
        public List<H1_FMFreq>? FMFreqList { get; set; }
    }

    /// <summary>
    /// One FM preset. Per the offset notes, the frequency is a 16-bit count in 0.1 MHz steps, so
    /// 88.5 MHz is stored as 885. Availability is one bit per preset in the byte at 458+Index/8;
    /// for example, index 10 reads byte 459.
    /// </summary>
    public class H1_FMFreq
    {
        /// <summary>
        /// FM Frequency
        /// Offset;BaseOffset+Index*2;
        /// CHAR 2
        /// ANAVFM_FREQ j[16][2]
        /// [0]:U16,  Unit: 0.1FM
        /// 每个Index内的 Offset 为2  连续的()
        /// </summary>
        public string Index { get; set; }
        /// <summary>
        /// Position in the data table. It is kept apart from the Index display text.
        /// </summary>
        public int DataSheetIndex { get; set; }
        public string FrequencyStr { get; set; }
        /// <summary>
        /// Nullable, so an empty preset is distinct from 0. FrequencyStr is its text form and is
        /// not derived from it here.
        /// </summary>
        public double? Frequency { get; set; }
        /// <summary>
        /// Offset:Index= 458+Index/8;
        /// CHAR 1
        /// ANAVFM_FREQ_CH_AVILD[8][1]  该位置表示按位取
        /// 比如：Index==1;Offset=458,按位取值
        /// U1 bit 0
        /// </summary>
        public bool ChAvild{ get; set; }
        /// <summary>
        /// Offset:Index= 466+Index*2;
        /// CHAR 2
        /// _U16  ANAVFM_FREQ_CH_SCANADD[8][2]  
        /// ：Index==0表示不添加扫描
        /// 90CH～92CH  跳频信道
        /// 59CH FM 收音台扫描器多余选项
        /// CODEPLUG_CH_TYPE_RADIO 
        /// U16 Index从1开始
        /// int BankIndex=(ANAVFM_FREQ_CH_SCANADD[Index][0]-1)/8;
        /// int Offset=ANAVFM_FREQ_CH_SCANADD[Index][1]*2;
        /// j[BankIndex][Offset];
        /// </summary>
        public int? ScanAdd { get; set; }
        /// <summary>
        /// Display text for ScanAdd. It starts null.
        /// </summary>
        public string ScanAddName { get; set; }
        /// <summary>
        /// 越界错误提示
        /// </summary>
        public string? ErrorMsg { get; set; }
        /// <summary>
        /// 是否可编辑
        /// </summary>
        public bool IsEdit { get; set; }
    }
}

/*
 * These classes hold radio identification data: serial, model, version strings, a list of
 * frequency ranges, six option bytes and a raw comment byte array. FreqRang gives each receive and
 * transmit bound both as text and as a double. Both classes contain only auto-properties, so
 * nothing here checks or keeps the two forms in step.
 */
namespace ZentaRo.Model.Spec
{
    public class H1_RedioInfo
    {
        /// <summary>
        /// Sn
        /// </summary>
        public string SN { get; set; }
        /// <summary>
        /// 型号名称
        /// MAxxGxxxx
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// There is one FreqRang per range, and the list has no initializer, so it stays null until
        /// assigned.
        /// </summary>
        public List<FreqRang> FreqRangList { get; set; }
        public byte Option1 { get; set; }
        public byte Option2 { get; set; }
        public byte Option3 { get; set; }
        public byte Option4 { get; set; }

        public byte Option5 { get; set; }
        public byte Option6 { get; set; }

        /// <summary>
        /// Comment is kept as raw bytes, unlike SingleType and the version fields, which are
        /// strings.
        /// </summary>
        public byte[] Comment { get; set; }
        public string SingleType { get; set; }

        /// <summary>
        /// 数据库版本 
        /// </summary>
        public string RadioDataVersion { get; set; }
        /// <summary>
        /// 主板型号
        /// 0x114C-MCP1164S MCU16Bit
        /// 0x5752-MCP1028T MCU8Bit
        /// 0x114C-822XM    MCU8Bit
        /// </summary>
        public string MainVersion { get; set; }
        /// <summary>
        /// 固件版本
        /// </summary>
        public string FirmWareVersion { get; set; }

        /// <summary>
        /// 上次写的位置
        /// </summary>
        public DateTime? LastProTime { get; set; }

    }

    /// <summary>
    /// Each bound is stored twice: as a string and as a double. These are independent properties,
    /// so whoever changes one must also set its partner.
    /// </summary>
    public class FreqRang
    {
        /// <summary>
        /// 接受的下限
        /// </summary>
        public string RXLoFreqRang { get; set; }

        public double RXLoFreqRangValue { get; set; }
        /// <summary>
        /// 接受的上限
        /// </summary>
        public string RXHiFreqRang { get; set; }
        public double RXHiFreqRangValue { get; set; }

        /// <summary>
        /// 发射的下限
        /// </summary>
        public string TXLoFreqRang { get; set; }
        public double TXLoFreqRangValue { get; set; }

        /// <summary>
        /// 发射的上限 
        /// </summary>
        public string TXHiFreqRang { get; set; }
        public double TXHiFreqRangValue { get; set; }
        /// <summary>
        /// These are nullable flags, so each has an unset state besides true and false.
        /// </summary>
        public bool? IsRX { get; set; }
        public bool? IsTX { get; set; }
        public bool IsEdit { get; set; }
    }

}

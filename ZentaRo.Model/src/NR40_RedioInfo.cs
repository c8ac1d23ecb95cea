/*
 * Describes one radio as plain data: identity and version strings, a nullable last time, six
 * option ints, a raw byte comment and a list of frequency ranges. The class has no logic.
 */
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    public class NR40_RedioInfo
    {
        public string SN { get; set; }

        public string Type { get; set; }
        /// <summary>
        /// FreqRangList has no initializer, so it stays null until assigned and must be checked
        /// before iterating.
        /// </summary>
        public List<NR40_FreqRang> FreqRangList { get; set; }

        public string SingleType { get; set; }

        public string RadioDataVersion { get; set; }
        public string MainVersion { get; set; }
        public string FirmWareVersion { get; set; }
        public DateTime? LastProTime { get; set; }
        public int? Option1 { get; set; }
        public int? Option2 { get; set; }
        public int? Option3 { get; set; }
        public int? Option4 { get; set; }
        public int? Option5 { get; set; }
        public int? Option6 { get; set; }

        public byte[] Comment { get; set; }
    }
    /// <summary>
    /// Each range stores the RX and TX low and high bounds twice, once as a string and once as a
    /// double. Nothing here keeps each pair in step.
    /// </summary>
    public class NR40_FreqRang
    {
        public string RXLoFreqRang { get; set; }
        public double RXLoFreqRangValue { get; set; }
        public string RXHiFreqRang { get; set; }
        public double RXHiFreqRangValue { get; set; }
        public string TXLoFreqRang { get; set; }
        public double TXLoFreqRangValue { get; set; }
        public string TXHiFreqRang { get; set; }
        public double TXHiFreqRangValue { get; set; }

        /// <summary>
        /// IsRX and IsTX are nullable, so null means unset and is distinct from false.
        /// </summary>
        public bool? IsRX { get; set; }
        public bool? IsTX { get; set; }
    }
}

/*
 * Holds device identity and band limits read from a 78-byte block, along with string companions
 * for display and static tables of receive and transmit ranges. Hardware, firmware and software
 * versions stay as raw byte arrays; their Str counterparts start at fixed text defaults and are
 * not bound to bytes. Each table is a list of ranges flagged IsRX or IsTX, one list per name.
 */
using System.Collections.Generic;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Common;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen)]
    public class HD2_Para
    {
        public const int ByteOverallLen = 78;
        /// <summary>
        /// MachineCode fills bytes 0–15; no property is bound to bytes 16–31, so HardwareVersion
        /// begins at 32.
        /// </summary>
        [ByteField(0, 16, EncodingType.ASCII)]
        public string MachineCode { get; set; } = "HD2";
        public string MachineCodeStr { get; set; } = "Mivazo HD2";

        [ByteField(32, 2)]
        public byte[] HardwareVersion { get; set; }
        public string HardwareVersionStr { get; set; } = "V1.0";

        /// <summary>
        /// SerialNumber runs from 34 to 53, directly after the 2-byte hardware version.
        /// </summary>
        [ByteField(34, 20, EncodingType.ASCII)]
        public string SerialNumber { get; set; } = "";

        /// <summary>
        /// Freq_Start and Freq_End are the bound values at 54 and 58. FrequencyStart and
        /// FrequencyEnd are unbound twins with the same defaults of 136 and 480, and nothing here
        /// keeps each pair in step.
        /// </summary>
        [ByteField(54, 4)]
        public double? Freq_Start { get; set; } = 136;
        public double? FrequencyStart { get; set; } = 136;
        [ByteField(58, 4)]
        public double? Freq_End { get; set; } = 480;
        public double? FrequencyEnd { get; set; } = 480;

        /// <summary>
        /// SaleArea reads one byte at 63, which leaves byte 62 and bytes 64–67 unbound before
        /// FirmwareVersion.
        /// </summary>
        [ByteField(63, 1)]
        public int? SaleArea { get; set; } = 1;

        [ByteField(68, 2)]
        public byte[] FirmwareVersion { get; set; }
        public string FirmwareVersionStr { get; set; } = "V1.0";

        /// <summary>
        /// SoftwareVer ends at 73, so bytes 74–77 of the block are unbound.
        /// </summary>
        [ByteField(70, 4)]
        public byte[] SoftwareVer { get; set; }
        public string SoftwareVersion { get; set; }

        public List<FrequencyRange> FreqRangs { get; set; }

        /// <summary>
        /// DigitalMode and AnalogMode are public fields, not properties, and they carry no byte
        /// mapping.
        /// </summary>
        public int? DigitalMode = 0;
        public int? AnalogMode = 0;

        public string Pwd { get; set; } = "11882";
        /// <summary>
        /// AllFreq keeps the receive ranges 136–174, 222–225 and 400–520 apart and lists three
        /// transmit ranges; unlike the other tables, it sets no IsShow.
        /// </summary>
        public static List<FrequencyRange> AllFreq = new List<FrequencyRange>()
        {
            new FrequencyRange {Min=136,MinStr = "136",Max = 174, MaxStr = "174",IsRX=true },
            new FrequencyRange {Min=222,MinStr = "222",Max = 225, MaxStr = "225",IsRX=true },
            new FrequencyRange {Min=400,MinStr = "400",Max = 520, MaxStr = "520",IsRX=true },
            new FrequencyRange {Min=144,MinStr = "144",Max = 148, MaxStr = "148",IsTX=true },
            new FrequencyRange {Min=222,MinStr = "222",Max = 225, MaxStr = "225",IsTX=true },
            new FrequencyRange {Min=420,MinStr = "420",Max = 450, MaxStr = "450",IsTX=true },
        };
        /// <summary>
        /// ChinaFreq merges receive into 136–225 and 400–520 and narrows transmit to 144–148 and
        /// 430–440.
        /// </summary>
        public static List<FrequencyRange> ChinaFreq = new List<FrequencyRange>()
        {
            new FrequencyRange {Min=136,MinStr = "136",Max = 225, MaxStr = "225",IsRX=true,IsShow = true},
            new FrequencyRange {Min=400,MinStr = "400",Max = 520, MaxStr = "520",IsRX=true,IsShow = true},
            new FrequencyRange {Min=144,MinStr = "144",Max = 148, MaxStr = "148",IsTX=true,IsShow = true},
            new FrequencyRange {Min=430,MinStr = "430",Max = 440, MaxStr = "440",IsTX=true,IsShow = true},
        };
        /// <summary>
        /// USFreq matches AllFreq's transmit ranges but marks its 222–225 transmit entry with
        /// IsShow false, while every other entry in the list is true.
        /// </summary>
        public static List<FrequencyRange> USFreq = new List<FrequencyRange>()
        {
            new FrequencyRange {Min=136,MinStr = "136",Max = 225, MaxStr = "225",IsRX=true,IsShow = true},
            new FrequencyRange {Min=400,MinStr = "400",Max = 520, MaxStr = "520",IsRX=true,IsShow = true},
            new FrequencyRange {Min=144,MinStr = "144",Max = 148, MaxStr = "148",IsTX=true,IsShow = true},
            new FrequencyRange {Min=222,MinStr = "222",Max = 225, MaxStr = "225",IsTX=true,IsShow = false},
            new FrequencyRange {Min=420,MinStr = "420",Max = 450, MaxStr = "450",IsTX=true,IsShow = true},
        };
        /// <summary>
        /// EUFreq differs from ChinaFreq only in ending the first transmit range at 146 instead of
        /// 148.
        /// </summary>
        public static List<FrequencyRange> EUFreq = new List<FrequencyRange>()
        {
            new FrequencyRange {Min=136,MinStr = "136",Max = 225, MaxStr = "225",IsRX=true,IsShow = true},
            new FrequencyRange {Min=400,MinStr = "400",Max = 520, MaxStr = "520",IsRX=true,IsShow = true},
            new FrequencyRange {Min=144,MinStr = "144",Max = 146, MaxStr = "146",IsTX=true,IsShow = true},
            new FrequencyRange {Min=430,MinStr = "430",Max = 440, MaxStr = "440",IsTX=true,IsShow = true},
        };
    }
}

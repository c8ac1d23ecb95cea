/*
 * Holds one channel's settings: long receive and transmit frequencies, tone codes, DCS directions,
 * flags, a name and fixed-size byte buffers.
 */
using ZentaRo.Model.Attribute;

namespace ZentaRo.Model.Spec
{
    public class RA89_channel
    {

        /// <summary>
        /// Both tone codes start at 0xFFF rather than 0.
        /// </summary>
        public int DecodeToneRaw { get; set; } = 0xFFF;

        public int EncodeToneRaw { get; set; } = 0xFFF;
        public long RxFrequency { get; set; }
        public long TxFrequency { get; set; }

        public int DecodeDcsDirection { get; set; }

        public int EncodeDcsDirection { get; set; }

        public int Scrambler { get; set; }

        public bool TxDisabled { get; set; }

        public bool Rev { get; set; }

        public int BusyLock { get; set; }

        public int Bandwidth { get; set; }

        public int Power { get; set; }

        public bool TalkOff { get; set; }
        public bool NameEnabled { get; set; }
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// NameExtData starts as 10 zero bytes and RawData as 21.
        /// </summary>
        public byte[] NameExtData { get; set; } = new byte[10];

        public int OptionalSignal { get; set; }

        public int DtmfPttId { get; set; }

        public int FiveTonePttId { get; set; }

        public int Step { get; set; } = 4;
        /// <summary>
        /// Neither setter checks the length of the array it is given.
        /// </summary>
        public byte[] RawData { get; set; } = new byte[21];

        public bool ChannelEnable { get; set; }
        public bool ChannelScanEnable { get; set; }
    }
}

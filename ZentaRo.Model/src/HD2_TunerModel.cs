/*
 * Describes a 0x800-byte tuning block as a flat list of properties, each ByteField placing one
 * value in that block. If the first two ByteField arguments are read as offset and width, the
 * sections sit back to back with no gaps: a four-character ASCII marker, then its values, in the
 * order power table, receive table, per-band transmit settings, voltage and VOX, with the last
 * mapped byte at 0xAB. Properties without a ByteField, such as the decimal band frequencies and
 * the Tone values, take no place in that layout and exist only on the object. Every byte value is
 * a nullable int, so a field left unset is null rather than 0.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 0x800 is 2048, the declared block size, and the highest mapped byte is 0xAB (171), so most
    /// of the block has no property in this class.
    /// </summary>
    [ByteModel(0x00, 0x800)]
    public class HD2_TunerModel
    {
        /// <summary>
        /// Four ASCII bytes at 0x00-0x03 with a default set here. Rx_Magic, Frequency_Magic,
        /// Voltage_Magic and VOX_Magic are declared the same way at 0x31, 0x7E, 0xA0 and 0xA6, each
        /// followed directly by its section's values.
        /// </summary>
        [ByteField(0x00, 0x04, EncodingType.ASCII)] public string Power_Magic { get; set; } = "ABCD";

        /// <summary>
        /// Has no ByteField, so this value is held on the object only and has no place in the
        /// block.
        /// </summary>
        public int? Power_Emission { get; set; }
        /// <summary>
        /// Each band has fifteen one-byte entries: V1 at 0x04-0x12, V2 at 0x13-0x21 and U1 at
        /// 0x22-0x30. Entry n of a band sits at its base + n - 1, so Power_V1_Power15 is at 0x04 +
        /// 14 = 0x12. The 45 bytes reach Rx_Magic at 0x31 exactly, so adding an entry means moving
        /// every later offset.
        /// </summary>
        [ByteField(0x04, 0x01)] public int? Power_V1_Power1 { get; set; }
        [ByteField(0x05, 0x01)] public int? Power_V1_Power2 { get; set; }
        [ByteField(0x06, 0x01)] public int? Power_V1_Power3 { get; set; }
        [ByteField(0x07, 0x01)] public int? Power_V1_Power4 { get; set; }
        [ByteField(0x08, 0x01)] public int? Power_V1_Power5 { get; set; }
        [ByteField(0x09, 0x01)] public int? Power_V1_Power6 { get; set; }
        [ByteField(0x0A, 0x01)] public int? Power_V1_Power7 { get; set; }
        [ByteField(0x0B, 0x01)] public int? Power_V1_Power8 { get; set; }
        [ByteField(0x0C, 0x01)] public int? Power_V1_Power9 { get; set; }
        [ByteField(0x0D, 0x01)] public int? Power_V1_Power10 { get; set; }
        [ByteField(0x0E, 0x01)] public int? Power_V1_Power11 { get; set; }
        [ByteField(0x0F, 0x01)] public int? Power_V1_Power12 { get; set; }
        [ByteField(0x10, 0x01)] public int? Power_V1_Power13 { get; set; }
        [ByteField(0x11, 0x01)] public int? Power_V1_Power14 { get; set; }
        [ByteField(0x12, 0x01)] public int? Power_V1_Power15 { get; set; }
        /// <summary>
        /// V2 begins at 0x13, one past Power_V1_Power15 at 0x12.
        /// </summary>
        [ByteField(0x13, 0x01)] public int? Power_V2_Power1 { get; set; }
        [ByteField(0x14, 0x01)] public int? Power_V2_Power2 { get; set; }
        [ByteField(0x15, 0x01)] public int? Power_V2_Power3 { get; set; }
        [ByteField(0x16, 0x01)] public int? Power_V2_Power4 { get; set; }
        [ByteField(0x17, 0x01)] public int? Power_V2_Power5 { get; set; }
        [ByteField(0x18, 0x01)] public int? Power_V2_Power6 { get; set; }
        [ByteField(0x19, 0x01)] public int? Power_V2_Power7 { get; set; }
        [ByteField(0x1a, 0x01)] public int? Power_V2_Power8 { get; set; }
        [ByteField(0x1b, 0x01)] public int? Power_V2_Power9 { get; set; }
        [ByteField(0x1c, 0x01)] public int? Power_V2_Power10 { get; set; }
        [ByteField(0x1d, 0x01)] public int? Power_V2_Power11 { get; set; }
        [ByteField(0x1e, 0x01)] public int? Power_V2_Power12 { get; set; }
        [ByteField(0x1f, 0x01)] public int? Power_V2_Power13 { get; set; }
        [ByteField(0x20, 0x01)] public int? Power_V2_Power14 { get; set; }
        [ByteField(0x21, 0x01)] public int? Power_V2_Power15 { get; set; }
        /// <summary>
        /// U1 begins at 0x22 = 0x13 + 15 and ends at 0x30.
        /// </summary>
        [ByteField(0x22, 0x01)] public int? Power_U1_Power1 { get; set; }
        [ByteField(0x23, 0x01)] public int? Power_U1_Power2 { get; set; }
        [ByteField(0x24, 0x01)] public int? Power_U1_Power3 { get; set; }
        [ByteField(0x25, 0x01)] public int? Power_U1_Power4 { get; set; }
        [ByteField(0x26, 0x01)] public int? Power_U1_Power5 { get; set; }
        [ByteField(0x27, 0x01)] public int? Power_U1_Power6 { get; set; }
        [ByteField(0x28, 0x01)] public int? Power_U1_Power7 { get; set; }
        [ByteField(0x29, 0x01)] public int? Power_U1_Power8 { get; set; }
        [ByteField(0x2a, 0x01)] public int? Power_U1_Power9 { get; set; }
        [ByteField(0x2b, 0x01)] public int? Power_U1_Power10 { get; set; }
        [ByteField(0x2c, 0x01)] public int? Power_U1_Power11 { get; set; }
        [ByteField(0x2d, 0x01)] public int? Power_U1_Power12 { get; set; }
        [ByteField(0x2e, 0x01)] public int? Power_U1_Power13 { get; set; }
        [ByteField(0x2f, 0x01)] public int? Power_U1_Power14 { get; set; }
        [ByteField(0x30, 0x01)] public int? Power_U1_Power15 { get; set; }

        /// <summary>
        /// Sits at 0x31-0x34, immediately after Power_U1_Power15 at 0x30.
        /// </summary>
        [ByteField(0x31, 0x04, EncodingType.ASCII)] public string Rx_Magic { get; set; } = "EFGH";

        /// <summary>
        /// A single byte between the receive marker and the first table entry at 0x36.
        /// </summary>
        [ByteField(0x35, 0x01)] public int? Level { get; set; }
        /// <summary>
        /// Each frequency in a name gets four consecutive bytes in the order NarrowOn, WideOn,
        /// NarrowOff, WideOff, so group k starts at 0x36 + 4 × k. For example, the ninth group (k =
        /// 8, the 174000000 names) starts at 0x36 + 32 = 0x56. Nine V1 groups, one V2 group and
        /// eight U1 groups make 18 × 4 = 72 bytes, which end at 0x7D.
        /// </summary>
        [ByteField(0x36, 0x01)] public int? NarrowOn_V1_136000000 { get; set; }
        [ByteField(0x37, 0x01)] public int? WideOn_V1_136000000 { get; set; }
        [ByteField(0x38, 0x01)] public int? NarrowOff_V1_136000000 { get; set; }
        [ByteField(0x39, 0x01)] public int? WideOff_V1_136000000 { get; set; }
        [ByteField(0x3a, 0x01)] public int? NarrowOn_V1_141000000 { get; set; }
        [ByteField(0x3b, 0x01)] public int? WideOn_V1_141000000 { get; set; }
        [ByteField(0x3c, 0x01)] public int? NarrowOff_V1_141000000 { get; set; }
        [ByteField(0x3d, 0x01)] public int? WideOff_V1_141000000 { get; set; }
        [ByteField(0x3e, 0x01)] public int? NarrowOn_V1_146000000 { get; set; }
        [ByteField(0x3f, 0x01)] public int? WideOn_V1_146000000 { get; set; }
        [ByteField(0x40, 0x01)] public int? NarrowOff_V1_146000000 { get; set; }
        [ByteField(0x41, 0x01)] public int? WideOff_V1_146000000 { get; set; }
        [ByteField(0x42, 0x01)] public int? NarrowOn_V1_151000000 { get; set; }
        [ByteField(0x43, 0x01)] public int? WideOn_V1_151000000 { get; set; }
        [ByteField(0x44, 0x01)] public int? NarrowOff_V1_151000000 { get; set; }
        [ByteField(0x45, 0x01)] public int? WideOff_V1_151000000 { get; set; }
        [ByteField(0x46, 0x01)] public int? NarrowOn_V1_156000000 { get; set; }
        [ByteField(0x47, 0x01)] public int? WideOn_V1_156000000 { get; set; }
        [ByteField(0x48, 0x01)] public int? NarrowOff_V1_156000000 { get; set; }
        [ByteField(0x49, 0x01)] public int? WideOff_V1_156000000 { get; set; }
        [ByteField(0x4a, 0x01)] public int? NarrowOn_V1_161000000 { get; set; }
        [ByteField(0x4b, 0x01)] public int? WideOn_V1_161000000 { get; set; }
        [ByteField(0x4c, 0x01)] public int? NarrowOff_V1_161000000 { get; set; }
        [ByteField(0x4d, 0x01)] public int? WideOff_V1_161000000 { get; set; }
        [ByteField(0x4e, 0x01)] public int? NarrowOn_V1_166000000 { get; set; }
        [ByteField(0x4f, 0x01)] public int? WideOn_V1_166000000 { get; set; }
        [ByteField(0x50, 0x01)] public int? NarrowOff_V1_166000000 { get; set; }
        [ByteField(0x51, 0x01)] public int? WideOff_V1_166000000 { get; set; }
        [ByteField(0x52, 0x01)] public int? NarrowOn_V1_171000000 { get; set; }
        [ByteField(0x53, 0x01)] public int? WideOn_V1_171000000 { get; set; }
        [ByteField(0x54, 0x01)] public int? NarrowOff_V1_171000000 { get; set; }
        [ByteField(0x55, 0x01)] public int? WideOff_V1_171000000 { get; set; }
        [ByteField(0x56, 0x01)] public int? NarrowOn_V1_174000000 { get; set; }
        [ByteField(0x57, 0x01)] public int? WideOn_V1_174000000 { get; set; }
        [ByteField(0x58, 0x01)] public int? NarrowOff_V1_174000000 { get; set; }
        [ByteField(0x59, 0x01)] public int? WideOff_V1_174000000 { get; set; }
        /// <summary>
        /// The only V2 group, at 0x5A-0x5D, follows the last V1 byte at 0x59.
        /// </summary>
        [ByteField(0x5a, 0x01)] public int? NarrowOn_V2_223500000 { get; set; }
        [ByteField(0x5b, 0x01)] public int? WideOn_V2_223500000 { get; set; }
        [ByteField(0x5c, 0x01)] public int? NarrowOff_V2_223500000 { get; set; }
        [ByteField(0x5d, 0x01)] public int? WideOff_V2_223500000 { get; set; }
        /// <summary>
        /// Eight U1 groups run from 0x5E to 0x7D, four bytes per frequency in the name. The last
        /// group ends one byte before Frequency_Magic.
        /// </summary>
        [ByteField(0x5e, 0x01)] public int? NarrowOn_U1_400000000 { get; set; }
        [ByteField(0x5f, 0x01)] public int? WideOn_U1_400000000 { get; set; }
        [ByteField(0x60, 0x01)] public int? NarrowOff_U1_400000000 { get; set; }
        [ByteField(0x61, 0x01)] public int? WideOff_U1_400000000 { get; set; }
        [ByteField(0x62, 0x01)] public int? NarrowOn_U1_410000000 { get; set; }
        [ByteField(0x63, 0x01)] public int? WideOn_U1_410000000 { get; set; }
        [ByteField(0x64, 0x01)] public int? NarrowOff_U1_410000000 { get; set; }
        [ByteField(0x65, 0x01)] public int? WideOff_U1_410000000 { get; set; }
        [ByteField(0x66, 0x01)] public int? NarrowOn_U1_420000000 { get; set; }
        [ByteField(0x67, 0x01)] public int? WideOn_U1_420000000 { get; set; }
        [ByteField(0x68, 0x01)] public int? NarrowOff_U1_420000000 { get; set; }
        [ByteField(0x69, 0x01)] public int? WideOff_U1_420000000 { get; set; }
        [ByteField(0x6a, 0x01)] public int? NarrowOn_U1_430000000 { get; set; }
        [ByteField(0x6b, 0x01)] public int? WideOn_U1_430000000 { get; set; }
        [ByteField(0x6c, 0x01)] public int? NarrowOff_U1_430000000 { get; set; }
        [ByteField(0x6d, 0x01)] public int? WideOff_U1_430000000 { get; set; }
        [ByteField(0x6e, 0x01)] public int? NarrowOn_U1_440000000 { get; set; }
        [ByteField(0x6f, 0x01)] public int? WideOn_U1_440000000 { get; set; }
        [ByteField(0x70, 0x01)] public int? NarrowOff_U1_440000000 { get; set; }
        [ByteField(0x71, 0x01)] public int? WideOff_U1_440000000 { get; set; }
        [ByteField(0x72, 0x01)] public int? NarrowOn_U1_450000000 { get; set; }
        [ByteField(0x73, 0x01)] public int? WideOn_U1_450000000 { get; set; }
        [ByteField(0x74, 0x01)] public int? NarrowOff_U1_450000000 { get; set; }
        [ByteField(0x75, 0x01)] public int? WideOff_U1_450000000 { get; set; }
        [ByteField(0x76, 0x01)] public int? NarrowOn_U1_460000000 { get; set; }
        [ByteField(0x77, 0x01)] public int? WideOn_U1_460000000 { get; set; }
        [ByteField(0x78, 0x01)] public int? NarrowOff_U1_460000000 { get; set; }
        [ByteField(0x79, 0x01)] public int? WideOff_U1_460000000 { get; set; }
        [ByteField(0x7a, 0x01)] public int? NarrowOn_U1_470000000 { get; set; }
        [ByteField(0x7b, 0x01)] public int? WideOn_U1_470000000 { get; set; }
        [ByteField(0x7c, 0x01)] public int? NarrowOff_U1_470000000 { get; set; }
        [ByteField(0x7d, 0x01)] public int? WideOff_U1_470000000 { get; set; }

        /// <summary>
        /// Covers 0x7E-0x81, one past WideOff_U1_470000000 at 0x7D.
        /// </summary>
        [ByteField(0x7e, 0x04, EncodingType.ASCII)] public string Frequency_Magic { get; set; } = "IJKL";

        /// <summary>
        /// These decimal defaults and Frequency_BandWidth carry no ByteField, so they take no
        /// bytes. The transmit table therefore starts right after the marker, at 0x82.
        /// </summary>
        public decimal V1_Frequency { get; set; } = 144.562500M;
        public decimal V2_Frequency { get; set; } = 222.562500M;
        public decimal U1_Frequency { get; set; } = 440.562500M;
        public int? Frequency_BandWidth { get; set; }

        /// <summary>
        /// Each band and width has a five-byte record: MIC (1 byte), tx (2), CTC (1) and CDC (1).
        /// The records run V1 Narrow, V1 Wide, V2 Narrow, V2 Wide, U1 Narrow, U1 Wide from 0x82, so
        /// record r starts at 0x82 + 5 × r. U1 Wide is r = 5 at 0x9B, and its CDC ends at 0x9F.
        /// </summary>
        [ByteField(0x82, 0x01)] public int? V1_Narrow_MIC { get; set; }
        /// <summary>
        /// Two bytes at 0x83-0x84, so CTC follows at 0x85. All six tx fields pass the same extra
        /// false argument, which the one-byte fields leave out.
        /// </summary>
        [ByteField(0x83, 0x02, false)] public int? V1_Narrow_tx { get; set; }
        [ByteField(0x85, 0x01)] public int? V1_Narrow_CTC { get; set; }
        [ByteField(0x86, 0x01)] public int? V1_Narrow_CDC { get; set; }
        [ByteField(0x87, 0x01)] public int? V1_Wide_MIC { get; set; }
        [ByteField(0x88, 0x02, false)] public int? V1_Wide_tx { get; set; }
        [ByteField(0x8a, 0x01)] public int? V1_Wide_CTC { get; set; }
        [ByteField(0x8b, 0x01)] public int? V1_Wide_CDC { get; set; }
        [ByteField(0x8c, 0x01)] public int? V2_Narrow_MIC { get; set; }
        [ByteField(0x8d, 0x02, false)] public int? V2_Narrow_tx { get; set; }
        [ByteField(0x8f, 0x01)] public int? V2_Narrow_CTC { get; set; }
        [ByteField(0x90, 0x01)] public int? V2_Narrow_CDC { get; set; }
        [ByteField(0x91, 0x01)] public int? V2_Wide_MIC { get; set; }
        [ByteField(0x92, 0x02, false)] public int? V2_Wide_tx { get; set; }
        [ByteField(0x94, 0x01)] public int? V2_Wide_CTC { get; set; }
        [ByteField(0x95, 0x01)] public int? V2_Wide_CDC { get; set; }
        [ByteField(0x96, 0x01)] public int? U1_Narrow_MIC { get; set; }
        [ByteField(0x97, 0x02, false)] public int? U1_Narrow_tx { get; set; }
        [ByteField(0x99, 0x01)] public int? U1_Narrow_CTC { get; set; }
        [ByteField(0x9a, 0x01)] public int? U1_Narrow_CDC { get; set; }
        [ByteField(0x9b, 0x01)] public int? U1_Wide_MIC { get; set; }
        [ByteField(0x9c, 0x02, false)] public int? U1_Wide_tx { get; set; }
        [ByteField(0x9e, 0x01)] public int? U1_Wide_CTC { get; set; }
        [ByteField(0x9f, 0x01)] public int? U1_Wide_CDC { get; set; }

        /// <summary>
        /// Starts at 0xA0, one past U1_Wide_CDC at 0x9F, and is followed by the two-byte Voltage at
        /// 0xA4-0xA5.
        /// </summary>
        [ByteField(0xa0, 0x04, EncodingType.ASCII)] public string Voltage_Magic { get; set; } = "MNOP";
        [ByteField(0xa4, 0x02)] public int? Voltage { get; set; }

        /// <summary>
        /// Starts at 0xA6, right after Voltage. VOX_Threshold then takes 0xAA-0xAB, the last mapped
        /// bytes of the block.
        /// </summary>
        [ByteField(0xa6, 0x04, EncodingType.ASCII)] public string VOX_Magic { get; set; } = "QRST";
        [ByteField(0xaa, 0x02)] public int? VOX_Threshold { get; set; }
        /// <summary>
        /// The Tone values have no ByteField, so they exist only on the object, outside the byte
        /// layout.
        /// </summary>
        public int? Tone_RxGain1 { get; set; }
        public int? Tone_RxGain2 { get; set; }
        public int? Tone_DACGain { get; set; }
        public int? Tone_ToneGain { get; set; }
        public int? Tone_Reg { get; set; }
    }
}

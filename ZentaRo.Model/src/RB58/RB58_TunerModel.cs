/*
 * Describes RB58 tuning values as a byte block. ByteModel marks the class, and ByteField gives
 * most properties a hex position, a byte length and, for the four-character text fields, ASCII
 * encoding. Values come in groups, and each group has a _Magic string with a preset default,
 * placed ahead of that group's fields. Declaration order does not follow position: Rx_Magic at
 * 0x31 and Voltage_Magic at 0xA0 are declared after fields that sit later in the block. Properties
 * without ByteField, such as the Tone values, get no position.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec.RB58
{
    /// <summary>
    /// Device-level radio configuration for RB58
    /// </summary>
    [ByteModel(0X0000, 0X800)]
    public class RB58_TunerModel
    {
        #region [LAYOUT]
        /// <summary>
        /// Takes four ASCII bytes at 0x00 to 0x03. The power levels grouped with it start at 0x22,
        /// so 0x04 to 0x21 has no field.
        /// </summary>
        [ByteField(0X00000, length: 4, encoding: EncodingType.ASCII)]
        public string Power_Magic { get; set; } = "ABCD";
        /// <summary>
        /// transmit power
        /// </summary>
        public int Power_Emission { get; set; }
        /// <summary>
        /// The ten levels sit at 0x22, 0x24, 0x25, 0x27, 0x28, 0x2A, 0x2B, 0x2D, 0x2E and 0x30.
        /// They skip 0x23, 0x26, 0x29, 0x2C and 0x2F, so a moved or added level must be checked
        /// against these gaps.
        /// </summary>
        [ByteField(0X00022, length: 1)]
        public int Power_U1_Power1 { get; set; }
        [ByteField(0X00024, 1)]
        public int Power_U1_Power2 { get; set; }
        [ByteField(0X00025, 1)]
        public int Power_U1_Power3 { get; set; }
        [ByteField(0X00027, 1)]
        public int Power_U1_Power4 { get; set; }
        [ByteField(0X00028, 1)]
        public int Power_U1_Power5 { get; set; }
        [ByteField(0X0002A, 1)]
        public int Power_U1_Power6 { get; set; }
        [ByteField(0X0002B, 1)]
        public int Power_U1_Power7 { get; set; }
        [ByteField(0X0002D, 1)]
        public int Power_U1_Power8 { get; set; }
        [ByteField(0X0002E, 1)]
        public int Power_U1_Power9 { get; set; }
        [ByteField(0x00030, 1)]
        public int Power_U1_Power10 { get; set; }
        [ByteField(0x0007E, 4, encoding: EncodingType.ASCII)]
        public string Frequency_Magic { get; set; } = "IJKL";
        /// <summary>
        /// Frequency_BandWidth and U1_Frequency have no ByteField and so no position. U1_Frequency
        /// is a decimal, so its 440.5625M default is held exactly.
        /// </summary>
        public int Frequency_BandWidth { get; set; }
        /// <summary>
        /// U1 frequency domain setting
        /// </summary>
        public decimal U1_Frequency { get; set; } = 440.5625M;
        /// <summary>
        /// The U1 fields fill 0x96 to 0x9F with no gap. Narrow MIC, a two-byte tx, CTC and CDC take
        /// 0x96 to 0x9A, then the same four for wide take 0x9B to 0x9F. The false argument on the
        /// tx fields is a ByteField flag whose effect is set by that attribute.
        /// </summary>
        [ByteField(0x00096, 1)]
        public int U1_Narrow_MIC { get; set; }
        [ByteField(0x00097, 2, false)]
        public int U1_Narrow_tx { get; set; }
        [ByteField(0x00099, 1)]
        public int U1_Narrow_CTC { get; set; }
        [ByteField(0x0009A, 1)]
        public int U1_Narrow_CDC { get; set; }
        [ByteField(0x0009B, 1)]
        public int U1_Wide_MIC { get; set; }
        [ByteField(0x0009C, 2, false)]
        public int U1_Wide_tx { get; set; }
        [ByteField(0x0009E, 1)]
        public int U1_Wide_CTC { get; set; }
        [ByteField(0x0009F, 1)]
        public int U1_Wide_CDC { get; set; }
        /// <summary>
        /// VOX_Magic at 0xA6 to 0xA9 and VOX_Threshold at 0xAA to 0xAB follow Voltage at 0xA4 to
        /// 0xA5, so 0x96 through 0xAB is one unbroken run.
        /// </summary>
        [ByteField(0x000A6, 4, encoding: EncodingType.ASCII)]
        public string VOX_Magic { get; set; } = "QRST";
        [ByteField(0x000AA, 2)]
        public int VOX_Threshold { get; set; }
        public int Tone_RxGain1 { get; set; }
        public int Tone_RxGain2 { get; set; }
        public int Tone_DACGain { get; set; }
        public int Tone_ToneGain { get; set; }
        public int Tone_Reg { get; set; }
        [ByteField(0X000A0, 4, encoding: EncodingType.ASCII)]
        public string Voltage_Magic { get; set; } = "MNOP";
        [ByteField(0X000A4, 2)]
        public int Voltage { get; set; }
        /// <summary>
        /// Placed at 0x31 to 0x34, straight after Power_U1_Power10 at 0x30, with Level in the next
        /// byte, 0x35.
        /// </summary>
        [ByteField(0X00031, 4, encoding: EncodingType.ASCII)]
        public string Rx_Magic { get; set; } = "EFGH";
        [ByteField(0X00035, length: 1)]
        public int Level { get; set; }
        /// <summary>
        /// From 0x36, each frequency suffix gets four one-byte fields in the order NarrowOn,
        /// WideOn, NarrowOff, WideOff, so group k (counting from 0) starts at 0x36 + 4k. For k = 2
        /// that gives 0x3E for NarrowOn_V1_155312500, and the five V1 groups end at 0x49.
        /// </summary>
        [ByteField(0X00036, 1)]
        public int NarrowOn_V1_136812500 { get; set; }
        [ByteField(0X00037, 1)]
        public int WideOn_V1_136812500 { get; set; }
        [ByteField(0X00038, 1)]
        public int NarrowOff_V1_136812500 { get; set; }
        [ByteField(0X00039, 1)]
        public int WideOff_V1_136812500 { get; set; }
        [ByteField(0X0003A, 1)]
        public int NarrowOn_V1_146062500 { get; set; }
        [ByteField(0X0003B, 1)]
        public int WideOn_V1_146062500 { get; set; }
        [ByteField(0X0003C, 1)]
        public int NarrowOff_V1_146062500 { get; set; }
        [ByteField(0X0003D, 1)]
        public int WideOff_V1_146062500 { get; set; }
        [ByteField(0X0003E, 1)]
        public int NarrowOn_V1_155312500 { get; set; }
        [ByteField(0X0003F, 1)]
        public int WideOn_V1_155312500 { get; set; }
        [ByteField(0X00040, 1)]
        public int NarrowOff_V1_155312500 { get; set; }
        [ByteField(0X00041, 1)]
        public int WideOff_V1_155312500 { get; set; }
        [ByteField(0X00042, 1)]
        public int NarrowOn_V1_164562500 { get; set; }
        [ByteField(0X00043, 1)]
        public int WideOn_V1_164562500 { get; set; }
        [ByteField(0X00044, 1)]
        public int NarrowOff_V1_164562500 { get; set; }
        [ByteField(0X00045, 1)]
        public int WideOff_V1_164562500 { get; set; }
        [ByteField(0X00046, 1)]
        public int NarrowOn_V1_173812500 { get; set; }
        [ByteField(0X00047, 1)]
        public int WideOn_V1_173812500 { get; set; }
        [ByteField(0X00048, 1)]
        public int NarrowOff_V1_173812500 { get; set; }
        [ByteField(0X00049, 1)]
        public int WideOff_V1_173812500 { get; set; }

        /// <summary>
        /// The U1 groups repeat that pattern from 0x5E, so group k starts at 0x5E + 4k, and k = 4
        /// gives 0x6E. The bytes 0x4A to 0x5D between the two runs have no field.
        /// </summary>
        [ByteField(0X0005E, 1)]
        public int NarrowOn_U1_400812500 { get; set; }
        [ByteField(0X0005F, 1)]
        public int WideOn_U1_400812500 { get; set; }
        [ByteField(0x00060, 1)]
        public int NarrowOff_U1_400812500 { get; set; }
        [ByteField(0x00061, 1)]
        public int WideOff_U1_400812500 { get; set; }
        [ByteField(0x00062, 1)]
        public int NarrowOn_U1_418062500 { get; set; }
        [ByteField(0x00063, 1)]
        public int WideOn_U1_418062500 { get; set; }
        [ByteField(0x00064, 1)]
        public int NarrowOff_U1_418062500 { get; set; }
        [ByteField(0x00065, 1)]
        public int WideOff_U1_418062500 { get; set; }
        [ByteField(0x00066, 1)]
        public int NarrowOn_U1_435312500 { get; set; }
        [ByteField(0x00067, 1)]
        public int WideOn_U1_435312500 { get; set; }
        [ByteField(0x00068, 1)]
        public int NarrowOff_U1_435312500 { get; set; }
        [ByteField(0x00069, 1)]
        public int WideOff_U1_435312500 { get; set; }
        [ByteField(0x0006A, 1)]
        public int NarrowOn_U1_452562500 { get; set; }
        [ByteField(0x0006B, 1)]
        public int WideOn_U1_452562500 { get; set; }
        [ByteField(0x0006C, 1)]
        public int NarrowOff_U1_452562500 { get; set; }
        [ByteField(0x0006D, 1)]
        public int WideOff_U1_452562500 { get; set; }
        [ByteField(0x0006E, 1)]
        public int NarrowOn_U1_469812500 { get; set; }
        [ByteField(0x0006F, 1)]
        public int WideOn_U1_469812500 { get; set; }
        [ByteField(0x00070, 1)]
        public int NarrowOff_U1_469812500 { get; set; }
        [ByteField(0x00071, 1)]
        public int WideOff_U1_469812500 { get; set; }

        #endregion

    }
}

/*
 * Describes a block of radio tuning values as a byte layout, using the ByteModel attribute on the
 * class and a ByteField attribute on each stored property. The block runs in order: a transmit
 * power table, a receive-level table, per-band audio settings, a voltage value and a VOX
 * threshold. Each of these sections opens with a four-character ASCII marker string. Read as start
 * and length, each ByteField's first number equals the previous field's start plus its length, so
 * the fields fill bytes 0 to 171 with no gap or overlap. The class has no methods, and properties
 * without ByteField take no slot in that numbering.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// ByteModel gets 0 and 2048, while the ByteFields below end at byte 171, so most of the 2048
    /// span carries no field in this class.
    /// </summary>
    [ByteModel(0, 2048)]
    public class SYVENEX5_TunerModel
    {
        /// <summary>
        /// 发射功率 0-3
        /// </summary>
        [ByteField(0, 4, EncodingType.ASCII)]
        public string Power_Magic { get; set; } = "ABCD";   //发射功率
        /// <summary>
        /// Power_Emission has no ByteField, so it takes no byte. Power_V1_Power1 starts at 4, right
        /// after the four marker bytes at 0 to 3.
        /// </summary>
        public int? Power_Emission { get; set; }    //发射功率
        /// <summary>
        /// The power table holds three runs of 15 one-byte levels: V1 at bytes 4 to 18, V2 at 19 to
        /// 33 and U1 at 34 to 48. Adding or removing a level shifts the start of every later field,
        /// including each marker.
        /// </summary>
        [ByteField(4, 1)]
        public int? Power_V1_Power1 { get; set; }		//VHF	1档	5W
        [ByteField(5, 1)]
        public int? Power_V1_Power2 { get; set; }		//VHF	2档	7W
        [ByteField(6, 1)]
        public int? Power_V1_Power3 { get; set; }		//VHF	3档	10W
        [ByteField(7, 1)]
        public int? Power_V1_Power4 { get; set; }		//VHF	4档	15W
        [ByteField(8, 1)]
        public int? Power_V1_Power5 { get; set; }		//VHF	5档	20W
        [ByteField(9, 1)]
        public int? Power_V1_Power6 { get; set; }		//VHF	6档	25W
        [ByteField(10, 1)]
        public int? Power_V1_Power7 { get; set; }		//VHF	7档	30W
        [ByteField(11, 1)]
        public int? Power_V1_Power8 { get; set; }		//VHF	8档	35W
        [ByteField(12, 1)]
        public int? Power_V1_Power9 { get; set; }		//VHF	9档	40W
        [ByteField(13, 1)]
        public int? Power_V1_Power10 { get; set; }		//VHF	10档	45W
        [ByteField(14, 1)]
        public int? Power_V1_Power11 { get; set; }		//VHF	11档	50W
        [ByteField(15, 1)]
        public int? Power_V1_Power12 { get; set; }		//VHF	12档	55W
        [ByteField(16, 1)]
        public int? Power_V1_Power13 { get; set; }		//VHF	13档	60W
        [ByteField(17, 1)]
        public int? Power_V1_Power14 { get; set; }		//VHF	14档	65W
        [ByteField(18, 1)]
        public int? Power_V1_Power15 { get; set; }		//VHF	15档	70W
        /// <summary>
        /// The V2 run begins at 19, straight after Power_V1_Power15 at 18, and repeats the same
        /// 15-step pattern.
        /// </summary>
        [ByteField(19, 1)]
        public int? Power_V2_Power1 { get; set; }		//VHF	1档	5W
        [ByteField(20, 1)]
        public int? Power_V2_Power2 { get; set; }		//VHF	2档	7W
        [ByteField(21, 1)]
        public int? Power_V2_Power3 { get; set; }		//VHF	3档	10W
        [ByteField(22, 1)]
        public int? Power_V2_Power4 { get; set; }		//VHF	4档	15W
        [ByteField(23, 1)]
        public int? Power_V2_Power5 { get; set; }		//VHF	5档	20W
        [ByteField(24, 1)]
        public int? Power_V2_Power6 { get; set; }		//VHF	6档	25W
        [ByteField(25, 1)]
        public int? Power_V2_Power7 { get; set; }		//VHF	7档	30W
        [ByteField(26, 1)]
        public int? Power_V2_Power8 { get; set; }		//VHF	8档	35W
        [ByteField(27, 1)]
        public int? Power_V2_Power9 { get; set; }		//VHF	9档	40W
        [ByteField(28, 1)]
        public int? Power_V2_Power10 { get; set; }		//VHF	10档	45W
        [ByteField(29, 1)]
        public int? Power_V2_Power11 { get; set; }		//VHF	11档	50W
        [ByteField(30, 1)]
        public int? Power_V2_Power12 { get; set; }		//VHF	12档	55W
        [ByteField(31, 1)]
        public int? Power_V2_Power13 { get; set; }		//VHF	13档	60W
        [ByteField(32, 1)]
        public int? Power_V2_Power14 { get; set; }		//VHF	14档	65W
        [ByteField(33, 1)]
        public int? Power_V2_Power15 { get; set; }		//VHF	15档	70W

        /// <summary>
        /// The U1 run takes bytes 34 to 48, with Power_U1_Power15 at 48 as the last byte before
        /// Rx_Magic at 49.
        /// </summary>
        [ByteField(34, 1)]
        public int? Power_U1_Power1 { get; set; }		//UHF	1档	5W
        [ByteField(35, 1)]
        public int? Power_U1_Power2 { get; set; }		//UHF	2档	7W
        [ByteField(36, 1)]
        public int? Power_U1_Power3 { get; set; }		//UHF	3档	10W
        [ByteField(37, 1)]
        public int? Power_U1_Power4 { get; set; }		//UHF	4档	15W
        [ByteField(38, 1)]
        public int? Power_U1_Power5 { get; set; }		//UHF	5档	20W
        [ByteField(39, 1)]
        public int? Power_U1_Power6 { get; set; }		//UHF	6档	25W
        [ByteField(40, 1)]
        public int? Power_U1_Power7 { get; set; }		//UHF	7档	30W
        [ByteField(41, 1)]
        public int? Power_U1_Power8 { get; set; }		//UHF	8档	35W
        [ByteField(42, 1)]
        public int? Power_U1_Power9 { get; set; }		//UHF	9档	40W
        [ByteField(43, 1)]
        public int? Power_U1_Power10 { get; set; }		//UHF	10档	45W
        [ByteField(44, 1)]
        public int? Power_U1_Power11 { get; set; }		//UHF	11档	50W
        [ByteField(45, 1)]
        public int? Power_U1_Power12 { get; set; }		//UHF	12档	55W
        [ByteField(46, 1)]
        public int? Power_U1_Power13 { get; set; }		//UHF	13档	60W
        [ByteField(47, 1)]
        public int? Power_U1_Power14 { get; set; }		//UHF	14档	65W
        [ByteField(48, 1)]
        public int? Power_U1_Power15 { get; set; }		//UHF	15档	70W

        /// <summary>
        /// RSSI值  1-16
        /// </summary>
        [ByteField(49, 4, EncodingType.ASCII)]
        public string Rx_Magic { get; set; } = "EFGH";
        /// <summary>
        /// Level sits at byte 53, right after the four-byte Rx_Magic marker at 49 to 52.
        /// </summary>
        [ByteField(53, 1)]
        public int? Level { get; set; }
        /// <summary>
        /// Each numeric suffix has four one-byte entries, always in the order NarrowOn, WideOn,
        /// NarrowOff, WideOff. For example, the 136000000 group takes bytes 54 to 57 and the
        /// 141000000 group takes 58 to 61. There are 18 suffixes: 9 for V1, 1 for V2 and 8 for U1.
        /// That gives 72 bytes, from 54 to 125.
        /// </summary>
        [ByteField(54, 1)] public int? NarrowOn_V1_136000000 { get; set; }
        [ByteField(55, 1)] public int? WideOn_V1_136000000 { get; set; }
        [ByteField(56, 1)] public int? NarrowOff_V1_136000000 { get; set; }
        [ByteField(57, 1)] public int? WideOff_V1_136000000 { get; set; }
        [ByteField(58, 1)] public int? NarrowOn_V1_141000000 { get; set; }
        [ByteField(59, 1)] public int? WideOn_V1_141000000 { get; set; }
        [ByteField(60, 1)] public int? NarrowOff_V1_141000000 { get; set; }
        [ByteField(61, 1)] public int? WideOff_V1_141000000 { get; set; }
        [ByteField(62, 1)] public int? NarrowOn_V1_146000000 { get; set; }
        [ByteField(63, 1)] public int? WideOn_V1_146000000 { get; set; }
        [ByteField(64, 1)] public int? NarrowOff_V1_146000000 { get; set; }
        [ByteField(65, 1)] public int? WideOff_V1_146000000 { get; set; }
        [ByteField(66, 1)] public int? NarrowOn_V1_151000000 { get; set; }
        [ByteField(67, 1)] public int? WideOn_V1_151000000 { get; set; }
        [ByteField(68, 1)] public int? NarrowOff_V1_151000000 { get; set; }
        [ByteField(69, 1)] public int? WideOff_V1_151000000 { get; set; }
        [ByteField(70, 1)] public int? NarrowOn_V1_156000000 { get; set; }
        [ByteField(71, 1)] public int? WideOn_V1_156000000 { get; set; }
        [ByteField(72, 1)] public int? NarrowOff_V1_156000000 { get; set; }
        [ByteField(73, 1)] public int? WideOff_V1_156000000 { get; set; }
        [ByteField(74, 1)] public int? NarrowOn_V1_161000000 { get; set; }
        [ByteField(75, 1)] public int? WideOn_V1_161000000 { get; set; }
        [ByteField(76, 1)] public int? NarrowOff_V1_161000000 { get; set; }
        [ByteField(77, 1)] public int? WideOff_V1_161000000 { get; set; }
        [ByteField(78, 1)] public int? NarrowOn_V1_166000000 { get; set; }
        [ByteField(79, 1)] public int? WideOn_V1_166000000 { get; set; }
        [ByteField(80, 1)] public int? NarrowOff_V1_166000000 { get; set; }
        [ByteField(81, 1)] public int? WideOff_V1_166000000 { get; set; }
        [ByteField(82, 1)] public int? NarrowOn_V1_171000000 { get; set; }
        [ByteField(83, 1)] public int? WideOn_V1_171000000 { get; set; }
        [ByteField(84, 1)] public int? NarrowOff_V1_171000000 { get; set; }
        [ByteField(85, 1)] public int? WideOff_V1_171000000 { get; set; }
        [ByteField(86, 1)] public int? NarrowOn_V1_174000000 { get; set; }
        [ByteField(87, 1)] public int? WideOn_V1_174000000 { get; set; }
        [ByteField(88, 1)] public int? NarrowOff_V1_174000000 { get; set; }
        [ByteField(89, 1)] public int? WideOff_V1_174000000 { get; set; }
        /// <summary>
        /// V2 has a single suffix group here, at bytes 90 to 93, between the last V1 group ending
        /// at 89 and the first U1 group.
        /// </summary>
        [ByteField(90, 1)] public int? NarrowOn_V2_223500000 { get; set; }
        [ByteField(91, 1)] public int? WideOn_V2_223500000 { get; set; }
        [ByteField(92, 1)] public int? NarrowOff_V2_223500000 { get; set; }
        [ByteField(93, 1)] public int? WideOff_V2_223500000 { get; set; }
        /// <summary>
        /// The U1 groups run in steps of 10000000 from 400000000 to 470000000. That is eight groups
        /// of four bytes, ending at 125, just before Frequency_Magic at 126.
        /// </summary>
        [ByteField(94, 1)] public int? NarrowOn_U1_400000000 { get; set; }
        [ByteField(95, 1)] public int? WideOn_U1_400000000 { get; set; }
        [ByteField(96, 1)] public int? NarrowOff_U1_400000000 { get; set; }
        [ByteField(97, 1)] public int? WideOff_U1_400000000 { get; set; }
        [ByteField(98, 1)] public int? NarrowOn_U1_410000000 { get; set; }
        [ByteField(99, 1)] public int? WideOn_U1_410000000 { get; set; }
        [ByteField(100, 1)] public int? NarrowOff_U1_410000000 { get; set; }
        [ByteField(101, 1)] public int? WideOff_U1_410000000 { get; set; }
        [ByteField(102, 1)] public int? NarrowOn_U1_420000000 { get; set; }
        [ByteField(103, 1)] public int? WideOn_U1_420000000 { get; set; }
        [ByteField(104, 1)] public int? NarrowOff_U1_420000000 { get; set; }
        [ByteField(105, 1)] public int? WideOff_U1_420000000 { get; set; }
        [ByteField(106, 1)] public int? NarrowOn_U1_430000000 { get; set; }
        [ByteField(107, 1)] public int? WideOn_U1_430000000 { get; set; }
        [ByteField(108, 1)] public int? NarrowOff_U1_430000000 { get; set; }
        [ByteField(109, 1)] public int? WideOff_U1_430000000 { get; set; }
        [ByteField(110, 1)] public int? NarrowOn_U1_440000000 { get; set; }
        [ByteField(111, 1)] public int? WideOn_U1_440000000 { get; set; }
        [ByteField(112, 1)] public int? NarrowOff_U1_440000000 { get; set; }
        [ByteField(113, 1)] public int? WideOff_U1_440000000 { get; set; }
        [ByteField(114, 1)] public int? NarrowOn_U1_450000000 { get; set; }
        [ByteField(115, 1)] public int? WideOn_U1_450000000 { get; set; }
        [ByteField(116, 1)] public int? NarrowOff_U1_450000000 { get; set; }
        [ByteField(117, 1)] public int? WideOff_U1_450000000 { get; set; }
        [ByteField(118, 1)] public int? NarrowOn_U1_460000000 { get; set; }
        [ByteField(119, 1)] public int? WideOn_U1_460000000 { get; set; }
        [ByteField(120, 1)] public int? NarrowOff_U1_460000000 { get; set; }
        [ByteField(121, 1)] public int? WideOff_U1_460000000 { get; set; }
        [ByteField(122, 1)] public int? NarrowOn_U1_470000000 { get; set; }
        [ByteField(123, 1)] public int? WideOn_U1_470000000 { get; set; }
        [ByteField(124, 1)] public int? NarrowOff_U1_470000000 { get; set; }
        [ByteField(125, 1)] public int? WideOff_U1_470000000 { get; set; }

        /// <summary>
        /// 频点
        /// </summary>
        [ByteField(126, 4, EncodingType.ASCII)]
        public string Frequency_Magic { get; set; } = "IJKL";
        /// <summary>
        /// Frequency_BandWidth and the three decimal frequencies that follow carry no ByteField, so
        /// they take no bytes. V1_Narrow_MIC starts at 130, right after the marker at 126 to 129.
        /// </summary>
        public int? Frequency_BandWidth { get; set; }	//00 窄 01 宽
        /// <summary>
        /// The defaults 144.5625, 222.5625 and 440.5625 are set at construction and are kept in the
        /// object only.
        /// </summary>
        public decimal V1_Frequency { get; set; } = 144.5625M;	//频点
        /// <summary>
        /// Each band block is 10 bytes: narrow MIC, a two-byte tx, CTC and CDC take 5 bytes, and
        /// the wide set takes the next 5. For example, V1 fills 130 to 139, with narrow tx at 131
        /// to 132 and wide tx at 136 to 137.
        /// </summary>
        [ByteField(130, 1)]
        public int? V1_Narrow_MIC { get; set; }		//VHF	01	窄带	麦克风
        /// <summary>
        /// The two-byte tx fields pass false as a third ByteField argument, while the two-byte
        /// Voltage and VOX_Threshold fields pass none.
        /// </summary>
        [ByteField(131, 2, false)]
        public int? V1_Narrow_tx { get; set; }		//VHF	01	窄带	发射亚音
        [ByteField(133, 1)]
        public int? V1_Narrow_CTC { get; set; }		//VHF	01	窄带	CTC
        [ByteField(134, 1)]
        public int? V1_Narrow_CDC { get; set; }		//VHF	01	窄带	CDC
        [ByteField(135, 1)]
        public int? V1_Wide_MIC { get; set; }		//VHF	01	宽带	麦克风
        [ByteField(136, 2, false)]
        public int? V1_Wide_tx { get; set; }		//VHF	01	宽带	发射亚音
        [ByteField(138, 1)]
        public int? V1_Wide_CTC { get; set; }		//VHF	01	宽带	CTC
        [ByteField(139, 1)]
        public int? V1_Wide_CDC { get; set; }		//VHF	01	宽带	CDC
        public decimal V2_Frequency { get; set; } = 222.5625M;	//频点
        /// <summary>
        /// The V2 block takes bytes 140 to 149, laid out like V1 at an offset of 10.
        /// </summary>
        [ByteField(140, 1)]
        public int? V2_Narrow_MIC { get; set; }		//VHF	01	窄带	麦克风
        [ByteField(141, 2, false)]
        public int? V2_Narrow_tx { get; set; }		//VHF	01	窄带	发射亚音
        [ByteField(143, 1)]
        public int? V2_Narrow_CTC { get; set; }		//VHF	01	窄带	CTC
        [ByteField(144, 1)]
        public int? V2_Narrow_CDC { get; set; }		//VHF	01	窄带	CDC
        [ByteField(145, 1)]
        public int? V2_Wide_MIC { get; set; }		//VHF	01	宽带	麦克风
        [ByteField(146, 2, false)]
        public int? V2_Wide_tx { get; set; }		//VHF	01	宽带	发射亚音
        [ByteField(148, 1)]
        public int? V2_Wide_CTC { get; set; }		//VHF	01	宽带	CTC
        [ByteField(149, 1)]
        public int? V2_Wide_CDC { get; set; }		//VHF	01	宽带	CDC
        public decimal U1_Frequency { get; set; } = 440.5625M;	//频点
        /// <summary>
        /// The U1 block takes bytes 150 to 159, again at 10 more than V2, and ends just before
        /// Voltage_Magic at 160.
        /// </summary>
        [ByteField(150, 1)]
        public int? U1_Narrow_MIC { get; set; }		//UHF	01	窄带	麦克风
        [ByteField(151, 2, false)]
        public int? U1_Narrow_tx { get; set; }		//UHF	01	窄带	发射亚音
        [ByteField(153, 1)]
        public int? U1_Narrow_CTC { get; set; }		//UHF	01	窄带	CTC
        [ByteField(154, 1)]
        public int? U1_Narrow_CDC { get; set; }		//UHF	01	窄带	CDC
        [ByteField(155, 1)]
        public int? U1_Wide_MIC { get; set; }		//UHF	01	宽带	麦克风
        [ByteField(156, 2, false)]
        public int? U1_Wide_tx { get; set; }		//UHF	01	宽带	发射亚音
        [ByteField(158, 1)]
        public int? U1_Wide_CTC { get; set; }		//UHF	01	宽带	CTC
        [ByteField(159, 1)]
        public int? U1_Wide_CDC { get; set; }		//UHF	01	宽带	CDC

        /// <summary>
        /// 电压校准
        /// </summary>
        [ByteField(160, 4, EncodingType.ASCII)]
        public string Voltage_Magic { get; set; } = "MNOP";
        /// <summary>
        /// Voltage is a two-byte field at 164 to 165, after its marker at 160 to 163.
        /// </summary>
        [ByteField(164, 2)]
        public int? Voltage { get; set; }
        /// <summary>
        /// VOX开启电平
        /// </summary>
        [ByteField(166, 4, EncodingType.ASCII)]
        public string VOX_Magic { get; set; } = "QRST";
        /// <summary>
        /// VOX_Threshold takes bytes 170 to 171, the highest bytes given to any ByteField, so the
        /// laid-out fields use 172 bytes of the 2048.
        /// </summary>
        [ByteField(170, 2)]
        public int? VOX_Threshold { get; set; }

        /// <summary>
        /// The five Tone values have no ByteField, so they hold no place in the byte layout and do
        /// not move any offset above.
        /// </summary>
        public int? Tone_RxGain1 { get; set; }
        public int? Tone_RxGain2 { get; set; }
        public int? Tone_DACGain { get; set; }
        public int? Tone_ToneGain { get; set; }
        public int? Tone_Reg { get; set; }
    }
}

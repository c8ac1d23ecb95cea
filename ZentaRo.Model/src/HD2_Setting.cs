/*
 * Describes a 148-byte settings record as plain properties. Each mapped property carries a
 * ByteField giving its byte offset and length and, for packed values, a bit position and width
 * inside those bytes, so several properties can share one byte. The class has no methods; turning
 * bytes into properties and back depends entirely on code that reads these attributes. Properties
 * without a ByteField sit outside the byte layout. Property initializers only supply the values a
 * newly created instance starts with.
 */
using ZentaRo.Model.Attribute;

namespace ZentaRo.Model.Spec {
    /// <summary>
    /// Two ByteModel attributes cover the same span from offset 0 to ByteOverallLen and differ only
    /// in their last argument.
    /// </summary>
    [ByteModel(0, HD2_Setting.ByteOverallLen, 0)]
    [ByteModel(0, HD2_Setting.ByteOverallLen, 1)]
    public class HD2_Setting {
        /// <summary>
        /// Must equal the end of the last mapped field: Rev starts at 141 and is 7 bytes long, and
        /// 141 + 7 = 148.
        /// </summary>
        public const int ByteOverallLen = 148;
        /// <summary>
        /// The three passwords take consecutive 8-byte ASCII slots at offsets 0, 8 and 16, filling
        /// bytes 0–23.
        /// </summary>
        [ByteField(0, 8, Enum.EncodingType.ASCII)]
        public string? Pwd_Read { get; set; }
        [ByteField(8, 8, Enum.EncodingType.ASCII)]
        public string? Pwd_Write { get; set; }
        [ByteField(16, 8, Enum.EncodingType.ASCII)]
        public string? Pwd_PowerOn { get; set; }
        /// <summary>
        /// A 4-bit field holds 0–15, so the default of 4 fits.
        /// </summary>
        [ByteField(24, 1, 0, 4, Enum.EncodingType.UTF8)]
        public int? SquelchLevel { get; set; } = 4;
        /// <summary>
        /// Byte 25 is split into two nibbles: BatteryMode uses bits 0–3 and BatteryDelayTime uses
        /// bits 4–7.
        /// </summary>
        [ByteField(25, 1, 0, 4, Enum.EncodingType.UTF8)]
        public int? BatteryMode { get; set; } = 2;
        [ByteField(25, 1, 4, 4, Enum.EncodingType.UTF8)]
        public int? BatteryDelayTime { get; set; } = 0;
        /// <summary>
        /// The key assignments at bytes 26–31 and PressTime at byte 32 each take a whole byte with
        /// no bit split.
        /// </summary>
        [ByteField(26, 1)]
        public int? Tk1_Short { get; set; } = 6;
        [ByteField(27, 1)]
        public int? Tk1_Long { get; set; } = 6;
        [ByteField(28, 1)]
        public int? Sk1_Short { get; set; } = 0;
        [ByteField(29, 1)]
        public int? Sk1_Long { get; set; } = 0;
        [ByteField(30, 1)]
        public int? Sk2_Short { get; set; } = 0;
        [ByteField(31, 1)]
        public int? Sk2_Long { get; set; } = 0;
        [ByteField(32, 1)]
        public int? PressTime { get; set; } = 5;
        /// <summary>
        /// In byte 33, bits 5–7 hold KeyBoardLock (0–7) and bits 0–2 hold three single flags. Bits
        /// 3–4 are not mapped by any property.
        /// </summary>
        [ByteField(33, 1, 5, 3, Enum.EncodingType.UTF8)]
        public int? KeyBoardLock { get; set; }
        [ByteField(33, 1, 2, 1, Enum.EncodingType.UTF8)]
        public bool KeyLock { get; set; }
        [ByteField(33, 1, 1, 1, Enum.EncodingType.UTF8)]
        public bool IsAutoLock { get; set; }
        [ByteField(33, 1, 0, 1, Enum.EncodingType.UTF8)]
        public bool IsButtonLock { get; set; }
        /// <summary>
        /// Byte 34 is fully used: six flags in bits 2–7 and a 2-bit StunMode (0–3) in bits 0–1.
        /// </summary>
        [ByteField(34, 1, 7, 1, Enum.EncodingType.UTF8)]
        public bool DMRTxEnBeepSwitch { get; set; }
        [ByteField(34, 1, 6, 1, Enum.EncodingType.UTF8)]
        public bool IsAGC { get; set; }
        [ByteField(34, 1, 5, 1, Enum.EncodingType.UTF8)]
        public bool IsRTC { get; set; }
        [ByteField(34, 1, 4, 1, Enum.EncodingType.UTF8)]
        public bool IsDisplayBatteryLevel { get; set; }
        [ByteField(34, 1, 3, 1, Enum.EncodingType.UTF8)]
        public bool IsBatterLevelReport { get; set; }
        [ByteField(34, 1, 2, 1, Enum.EncodingType.UTF8)]
        public bool IsLowBatteryReminder { get; set; }
        [ByteField(34, 1, 0, 2, Enum.EncodingType.UTF8)]
        public int? StunMode { get; set; } = 0;
        /// <summary>
        /// All eight bits of byte 35 are single flags, from bit 7 (IsVoicePrompts) down to bit 0
        /// (IsRadioNightMode).
        /// </summary>
        [ByteField(35, 1, 7, 1, Enum.EncodingType.UTF8)]
        public bool IsVoicePrompts { get; set; }
        [ByteField(35, 1, 6, 1, Enum.EncodingType.UTF8)]
        public bool IsTouchTone { get; set; }
        [ByteField(35, 1, 5, 1, Enum.EncodingType.UTF8)]
        public bool FMTxToneSwitch { get; set; }
        [ByteField(35, 1, 4, 1, Enum.EncodingType.UTF8)]
        public bool IsSwitchVFO_Channel { get; set; }
        [ByteField(35, 1, 3, 1, false)]
        public bool IsScreenLight { get; set; }
        [ByteField(35, 1, 2, 1, Enum.EncodingType.UTF8)]
        public bool IsRogerBeep { get; set; }
        [ByteField(35, 1, 1, 1, Enum.EncodingType.UTF8)]
        public bool IsRxChannelFM { get; set; }
        [ByteField(35, 1, 0, 1, Enum.EncodingType.UTF8)]
        public bool IsRadioNightMode { get; set; }
        /// <summary>
        /// Band A's 16-bit word at bytes 36–37 packs bit 13 as the Wx switch, bit 12 as power-on,
        /// and bits 0–11 as the zone, which therefore ranges 0–4095.
        /// </summary>
        [ByteField(36, 2, 13, 1, Enum.EncodingType.UTF8)]
        public bool BandA_WxSwitch { get; set; }
        /// <summary>
        /// This is a single bit, so the value is 0 or 1 even though the type is int?.
        /// </summary>
        [ByteField(36, 2, 12, 1, Enum.EncodingType.UTF8)]
        public int? BandA_PowerOn { get; set; } = 0;
        [ByteField(36, 2, 0, 12, Enum.EncodingType.UTF8)]
        public int? BandA_SpecifyZone { get; set; } = 0;
        /// <summary>
        /// The Band A channel has its own 2-byte field right after the packed word.
        /// </summary>
        [ByteField(38, 2)]
        public int? BandA_SpecifyChannel { get; set; } = 0;
        [ByteField(40, 1)]
        public int? RelayTailDelayTime { get; set; } = 0;
        /// <summary>
        /// MachineID and MachineName are kept as raw byte arrays of 10 and 16 bytes. The matching
        /// Str properties have no ByteField and are not part of the layout.
        /// </summary>
        [ByteField(41, 10)]
        public byte[]? MachineID { get; set; }
        public string? MachineIDStr { get; set; }
        [ByteField(51, 16)]
        public byte[]? MachineName { get; set; }
        public string? MachineNameStr { get; set; }
        [ByteField(67, 1)]
        public int? MIC { get; set; } = 2;
        /// <summary>
        /// Byte 68 holds AGCGain in its upper nibble and AGCThreshold in its lower nibble.
        /// </summary>
        [ByteField(68, 1, 4, 4, Enum.EncodingType.UTF8)]
        public int? AGCGain { get; set; } = 1;
        [ByteField(68, 1, 0, 4, Enum.EncodingType.UTF8)]
        public int? AGCThreshold { get; set; } = 1;
        [ByteField(69, 1)]
        public int? SceneMode { get; set; } = 1;
        [ByteField(70, 1)]
        public int? ShutDown_Auto { get; set; } = 0;
        [ByteField(71, 1)]
        public int? MenuExitDelayTime { get; set; } = 0;
        /// <summary>
        /// Byte 72 is split the same way: Vox threshold in bits 4–7 and Vox delay in bits 0–3.
        /// </summary>
        [ByteField(72, 1, 4, 4, Enum.EncodingType.UTF8)]
        public int? Vox_Threshold { get; set; } = 0;
        [ByteField(72, 1, 0, 4, Enum.EncodingType.UTF8)]
        public int? Vox_DelayTime { get; set; } = 1;
        [ByteField(73, 1, 7, 1, Enum.EncodingType.UTF8)]
        public bool SmartVolume { get; set; }
        /// <summary>
        /// In byte 73, bit 7 is SmartVolume, bits 4–5 are BandSelectionIndex and bits 2–3 are
        /// BandIndex. Bit 6 and bits 0–1 are not mapped.
        /// </summary>
        [ByteField(73, 1, 4, 2, Enum.EncodingType.UTF8)]
        public int? BandSelectionIndex { get; set; } = 0;
        /// <summary>
        /// No ByteField, so this value is never taken from the record bytes.
        /// </summary>
        public int? BandSelection { get; set; } = 0;
        [ByteField(73, 1, 2, 2, Enum.EncodingType.UTF8)]
        public int? BandIndex { get; set; } = 0;
        /// <summary>
        /// Bands B and C repeat Band A's layout, with packed words at 74–75 and 78–79 and channels
        /// at 76–77 and 80–81. Declaration order does not follow offset order, so check the offsets
        /// when adding a field.
        /// </summary>
        [ByteField(74, 2, 13, 1, Enum.EncodingType.UTF8)]
        public bool BandB_WxSwitch { get; set; }
        [ByteField(78, 2, 13, 1, Enum.EncodingType.UTF8)]
        public bool BandC_WxSwitch { get; set; }
        /// <summary>
        /// Byte 130 holds two 4-bit channel-display values and is declared here among the band
        /// fields, away from its byte neighbours 129 and 131.
        /// </summary>
        [ByteField(130, 1, 0, 4, Enum.EncodingType.UTF8)]
        public int? BandA_ChannelDisplay { get; set; } = 0;
        [ByteField(130, 1, 4, 4, Enum.EncodingType.UTF8)]
        public int? BandB_ChannelDisplay { get; set; } = 0;
        [ByteField(74, 2, 12, 1, Enum.EncodingType.UTF8)]
        public int? BandB_PowerOn { get; set; } = 0;
        [ByteField(78, 2, 12, 1, Enum.EncodingType.UTF8)]
        public int? BandC_PowerOn { get; set; } = 0;
        [ByteField(74, 2, 0, 12, Enum.EncodingType.UTF8)]
        public int? BandB_SpecifyZone { get; set; } = 0;
        [ByteField(78, 2, 0, 12, Enum.EncodingType.UTF8)]
        public int? BandC_SpecifyZone { get; set; } = 0;
        [ByteField(76, 2)]
        public int? BandB_SpecifyChannel { get; set; } = 0;
        [ByteField(80, 2)]
        public int? BandC_SpecifyChannel { get; set; } = 0;
        /// <summary>
        /// A 2-byte field holds up to 65535, so the default step of 5000 fits.
        /// </summary>
        [ByteField(82, 2)]
        public int? FreStep { get; set; } = 5000;
        [ByteField(84, 1)]
        public int? Language { get; set; }
        [ByteField(85, 1)]
        public int? BacklightTime { get; set; } = 0;
        [ByteField(86, 1, 0, 4, Enum.EncodingType.UTF8)]
        public int? BandA_WxChannel { get; set; } = 1;
        [ByteField(86, 1, 4, 4, Enum.EncodingType.UTF8)]
        public int? BandB_WxChannel { get; set; } = 1;
        [ByteField(87, 1)]
        public int? CallTone { get; set; } = 0;
        /// <summary>
        /// Bits 0, 1 and 2 of byte 88 give the channel type for bands A, B and C, each 0 or 1.
        /// </summary>
        [ByteField(88, 1, 0, 1, Enum.EncodingType.UTF8)]
        public int? BandA_ChannelType { get; set; } = 0;
        [ByteField(88, 1, 1, 1, Enum.EncodingType.UTF8)]
        public int? BandB_ChannelType { get; set; } = 0;
        [ByteField(88, 1, 2, 1, Enum.EncodingType.UTF8)]
        public int? BandC_ChannelType { get; set; } = 0;
        [ByteField(89, 1)]
        public int? SpreadSpectrumMode { get; set; } = 0;
        [ByteField(90, 1)]
        public int? Region { get; set; } = 1;
        /// <summary>
        /// Byte 91 packs the on/off switch in bit 0 and a 6-bit TailElimination value (0–63) in
        /// bits 1–6.
        /// </summary>
        [ByteField(91, 1, 0, 1, Enum.EncodingType.UTF8)]
        public bool TailEliminationSwitch { get; set; } = true;
        [ByteField(91, 1, 1, 6, Enum.EncodingType.UTF8)]
        public int? TailElimination { get; set; }
        [ByteField(92, 1)]
        public int? SingleTone { get; set; } = 0;
        [ByteField(93, 1)]
        public int? ScanList { get; set; } = 0;
        [ByteField(94, 1)]
        public int? BacklightBrightness { get; set; } = 0;
        /// <summary>
        /// Byte 95 is fully used: bits 0–3 for the band switch time, bit 4 for DoublePttEN, bits
        /// 5–6 for ScanMode and bit 7 for TimeFormat.
        /// </summary>
        [ByteField(95, 1, 0, 4, Enum.EncodingType.UTF8)]
        public int? SwitchBandAndBTime { get; set; }
        [ByteField(95, 1, 4, 1, Enum.EncodingType.UTF8)]
        public bool DoublePttEN { get; set; }
        [ByteField(95, 1, 5, 2, Enum.EncodingType.UTF8)]
        public int? ScanMode { get; set; }
        [ByteField(95, 1, 7, 1, Enum.EncodingType.UTF8)]
        public int? TimeFormat { get; set; }
        /// <summary>
        /// Bits 0–6 of byte 96 are single-bit settings, and bit 7 is not mapped.
        /// </summary>
        [ByteField(96, 1, 0, 1, Enum.EncodingType.UTF8)]
        public int? BTMode { get; set; }
        [ByteField(96, 1, 1, 1, Enum.EncodingType.UTF8)]
        public bool BlueToothEn { get; set; }
        [ByteField(96, 1, 2, 1, Enum.EncodingType.UTF8)]
        public bool ZoneNameDisp { get; set; }
        [ByteField(96, 1, 3, 1, Enum.EncodingType.UTF8)]
        public bool MissCallMenu { get; set; }
        [ByteField(96, 1, 4, 1, Enum.EncodingType.UTF8)]
        public bool StunTX { get; set; }
        [ByteField(96, 1, 5, 1, Enum.EncodingType.UTF8)]
        public bool StunWakeUp { get; set; }
        [ByteField(96, 1, 6, 1, Enum.EncodingType.UTF8)]
        public bool NRSwitch { get; set; }
        /// <summary>
        /// Bytes 97–128 hold eight 4-byte frequency limits: RX start, RX end, TX start and TX end
        /// for V1, then the same four for U1. Each mapped …Value property is paired with an
        /// unmapped property of the same base name.
        /// </summary>
        [ByteField(97, 4)]
        public double? V1_RXStartFreqValue { get; set; }
        public double? V1_RXStartFreq { get; set; }
        [ByteField(101, 4)]
        public double? V1_RXEndFreqValue { get; set; }
        public double? V1_RXEndFreq { get; set; }
        [ByteField(105, 4)]
        public double? V1_TXStartFreqValue { get; set; }
        public double? V1_TXStartFreq { get; set; }
        [ByteField(109, 4)]
        public double? V1_TXEndFreqValue { get; set; }
        public double? V1_TXEndFreq { get; set; }
        [ByteField(113, 4)]
        public double? U1_RXStartFreqValue { get; set; }
        public double? U1_RXStartFreq { get; set; }
        [ByteField(117, 4)]
        public double? U1_RXEndFreqValue { get; set; }
        public double? U1_RXEndFreq { get; set; }
        [ByteField(121, 4)]
        public double? U1_TXStartFreqValue { get; set; }
        public double? U1_TXStartFreq { get; set; }
        [ByteField(125, 4)]
        public double? U1_TXEndFreqValue { get; set; }
        public double? U1_TXEndFreq { get; set; }
        /// <summary>
        /// Byte 129 packs DateFormat in bits 0–1, a 4-bit TxCH (0–15) in bits 2–5, and the man-down
        /// and vibration flags in bits 6 and 7.
        /// </summary>
        [ByteField(129, 1, 0, 2, Enum.EncodingType.UTF8)]
        public int? DateFormat { get; set; }
        [ByteField(129, 1, 2, 4, Enum.EncodingType.UTF8)]
        public int? TxCH { get; set; }
        [ByteField(129, 1, 6, 1, Enum.EncodingType.UTF8)]
        public bool IsManDown { get; set; }
        [ByteField(129, 1, 7, 1, Enum.EncodingType.UTF8)]
        public bool IsVibration { get; set; }
        /// <summary>
        /// Bytes 131–135 are whole-byte timing and time-zone values.
        /// </summary>
        [ByteField(131, 1)]
        public int? LoneWorkerReminderTime { get; set; }
        [ByteField(132, 1)]
        public int? LoneWorkerResponseTime { get; set; }
        [ByteField(133, 1)]
        public int? ManDownTriggerDelay { get; set; }
        [ByteField(134, 1)]
        public int? ManDownResetDelay { get; set; }
        [ByteField(135, 1)]
        public int? TimeZone { get; set; }
        /// <summary>
        /// These three alias settings use bits 0–3 of byte 136 and carry an extra argument of 0
        /// before the encoding.
        /// </summary>
        [ByteField(136, 1, 3, 1, 0, Enum.EncodingType.UTF8)]
        public bool RxAliasDisp { get; set; }
        [ByteField(136, 1, 1, 2, 0, Enum.EncodingType.UTF8)]
        public int? TxAliasFormat { get; set; }
        [ByteField(136, 1, 0, 1, 0, Enum.EncodingType.UTF8)]
        public bool TxWithAlias { get; set; }
        /// <summary>
        /// ChNum spans two bytes starting at 136, so its range includes the byte used by the alias
        /// bits above, and its third argument is 1.
        /// </summary>
        [ByteField(136, 2, 1)]
        public int? ChNum { get; set; }
        [ByteField(138, 1)]
        public int? Diaplay { get; set; }
        /// <summary>
        /// Only bits 4–7 of byte 139 are mapped, as four Bluetooth flags.
        /// </summary>
        [ByteField(139, 1, 7, 1, Enum.EncodingType.UTF8)]
        public bool BTINMIC { get; set; }
        [ByteField(139, 1, 6, 1, Enum.EncodingType.UTF8)]
        public bool BTINSPK { get; set; }
        [ByteField(139, 1, 5, 1, Enum.EncodingType.UTF8)]
        public bool BTSPPPassthrough { get; set; }
        [ByteField(139, 1, 4, 1, Enum.EncodingType.UTF8)]
        public bool BTBLEPassthrough { get; set; }
        [ByteField(140, 1)]
        public int? RoamList { get; set; }
        /// <summary>
        /// The last 7 bytes, 141–147, are kept as a raw array so the record reaches its full
        /// 148-byte length.
        /// </summary>
        [ByteField(141, 7)]
        public byte[]? Rev { get; set; }
    }
}

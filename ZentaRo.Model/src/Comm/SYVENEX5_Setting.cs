/*
 * Describes the 77-byte SYVENEX5 settings record as typed properties. Each ByteField gives a byte
 * offset and length, and for packed bytes also a bit position and width, so several properties can
 * share one byte. Declaration order does not follow byte order. BandSelection and PTTIDStr carry
 * no ByteField and stay outside the layout.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec.Comm;

/// <summary>
/// SYVENEX5 setting
/// </summary>
[ByteModel(0, 77)]
public class SYVENEX5_Setting
{
    /// <summary>
    /// Bytes 0 to 7 hold the read password and bytes 8 to 15 the write password, eight ASCII bytes
    /// each. Both default to null.
    /// </summary>
    [ByteField(0, 8, EncodingType.ASCII)] public string? Pwd_Read { get; set; } = null;

    [ByteField(8, 8, EncodingType.ASCII)] public string? Pwd_Write { get; set; } = null;

    [ByteField(16, 1)] public int? SquelchLevel { get; set; } = 4;

    /// <summary>
    /// Byte 17 is split into two 4-bit halves: BatteryMode uses bits 0 to 3 and BatteryDelayTime
    /// uses bits 4 to 7. Each holds 0 to 15.
    /// </summary>
    [ByteField(17, 1, 0, 4, EncodingType.UTF8)]
    public int? BatteryMode { get; set; } = 2;

    [ByteField(17, 1, 4, 4, EncodingType.UTF8)]
    public int? BatteryDelayTime { get; set; } = 0;

    /// <summary>
    /// Byte 25 packs six flags at bits 7 down to 2. StunMode takes the remaining bits 0 and 1, so
    /// it ranges over 0 to 3.
    /// </summary>
    [ByteField(25, 1, 7, 1, EncodingType.UTF8)]
    public bool IsWx_Scan { get; set; }

    [ByteField(25, 1, 6, 1, EncodingType.UTF8)]
    public bool IsAGC { get; set; }

    [ByteField(25, 1, 5, 1, EncodingType.UTF8)]
    public bool IsRTC { get; set; }

    [ByteField(25, 1, 4, 1, EncodingType.UTF8)]
    public bool IsDisplayBatteryLevel { get; set; }

    [ByteField(25, 1, 3, 1, EncodingType.UTF8)]
    public bool IsBatterLevelReport { get; set; }

    [ByteField(25, 1, 2, 1, EncodingType.UTF8)]
    public bool IsLowBatteryReminder { get; set; }

    [ByteField(18, 1)] public int? Tk1_Short { get; set; } = 6;

    [ByteField(19, 1)] public int? Tk1_Long { get; set; } = 6;

    [ByteField(20, 1)] public int? Sk1_Short { get; set; } = 0;

    [ByteField(21, 1)] public int? Sk1_Long { get; set; } = 0;

    [ByteField(22, 1)] public int? Sk2_Short { get; set; } = 0;

    [ByteField(23, 1)] public int? Sk2_Long { get; set; } = 0;

    [ByteField(24, 1)] public double? PressTime { get; set; } = 0.5;

    [ByteField(25, 1, 0, 2, EncodingType.UTF8)]
    public int? StunMode { get; set; } = 0;

    /// <summary>
    /// Byte 26 carries eight single-bit values from bit 7 down to bit 0. IsScreenLight uses a
    /// different attribute argument form from its neighbours.
    /// </summary>
    [ByteField(26, 1, 7, 1, EncodingType.UTF8)]
    public bool IsVoicePrompts { get; set; }

    [ByteField(26, 1, 6, 1, EncodingType.UTF8)]
    public bool IsTouchTone { get; set; }

    [ByteField(26, 1, 5, 1, EncodingType.UTF8)]
    public bool IsTransmissionTone { get; set; }

    [ByteField(26, 1, 4, 1, EncodingType.UTF8)]
    public bool IsSwitchVFO_Channel { get; set; }

    [ByteField(26, 1, 3, 1, false, true)]
    public bool IsScreenLight { get; set; }

    [ByteField(26, 1, 2, 1, EncodingType.UTF8)]
    public bool IsRogerBeep { get; set; }

    [ByteField(26, 1, 1, 1, EncodingType.UTF8)]
    public bool IsKeyLock { get; set; }

    /// <summary>
    /// Language is an int held in a single bit, so it has room only for 0 or 1.
    /// </summary>
    [ByteField(26, 1, 0, 1, EncodingType.UTF8)]
    public int Language { get; set; }

    [ByteField(27, 1, 7, 1, EncodingType.UTF8)]
    public bool GPSSwitch { get; set; }

    /// <summary>
    /// This property is declared among the byte 27 fields but maps to bit 0 of byte 58. No other
    /// property in this class uses byte 58.
    /// </summary>
    [ByteField(58, 1, 0, 1, EncodingType.UTF8)]
    public bool IsHeadsetKeyboardLock { get; set; }

    [ByteField(27, 1, 6, 1, EncodingType.UTF8)]
    public bool IsVox { get; set; }

    [ByteField(27, 1, 5, 1, EncodingType.UTF8)]
    public bool IsAutoLock { get; set; }

    [ByteField(27, 1, 4, 1, EncodingType.UTF8)]
    public bool IsBlueTooth { get; set; }

    [ByteField(27, 1, 3, 1, false, true)]
    public bool IsGlobalAudioOff { get; set; }

    [ByteField(27, 1, 2, 1, EncodingType.UTF8)]
    public bool ChCloneMode { get; set; }

    [ByteField(27, 1, 1, 1, EncodingType.UTF8)]
    public bool SettingMode { get; set; }

    [ByteField(27, 1, 0, 1, EncodingType.UTF8)]
    public bool AllRadioMode { get; set; }

    [ByteField(28, 1)] public int? RelayTailDelayTime { get; set; } = 0;

    [ByteField(29, 1)] public int? MIC { get; set; } = 2;

    /// <summary>
    /// In byte 30, AGCGain takes bits 5 to 7 (0 to 7) and AGCThreshold takes bits 0 to 4 (0 to 31).
    /// </summary>
    [ByteField(30, 1, 5, 3, EncodingType.UTF8)]
    public int? AGCGain { get; set; } = 1;

    [ByteField(30, 1, 0, 5, EncodingType.UTF8)]
    public int? AGCThreshold { get; set; } = 1;

    [ByteField(31, 1)] public int? SceneMode { get; set; } = 1;

    [ByteField(32, 1)] public int? ShutDown_Auto { get; set; } = 0;

    [ByteField(33, 1)] public int? MenuExitDelayTime { get; set; } = 0;

    [ByteField(34, 1)] public int? AloneWorkTime { get; set; } = 0;

    /// <summary>
    /// In byte 35, Vox_Threshold takes the high nibble and Vox_DelayTime the low nibble, each 0 to
    /// 15.
    /// </summary>
    [ByteField(35, 1, 4, 4, EncodingType.UTF8)]
    public int? Vox_Threshold { get; set; } = 0;

    [ByteField(35, 1, 0, 4, EncodingType.UTF8)]
    public int? Vox_DelayTime { get; set; } = 1;

    /// <summary>
    /// Byte 36 splits three ways: BandSelectionIndex uses bits 4 to 6, BandIndex bits 2 to 3 and
    /// ChannelDisplay bits 0 to 1. Bit 7 is not mapped.
    /// </summary>
    [ByteField(36, 1, 4, 3, EncodingType.UTF8)]
    public int? BandSelectionIndex { get; set; } = 0;

    public int? BandSelection { get; set; } = 0;

    [ByteField(36, 1, 2, 2, EncodingType.UTF8)]
    public int? BandIndex { get; set; } = 0;

    [ByteField(36, 1, 0, 2, EncodingType.UTF8)]
    public int? ChannelDisplay { get; set; } = 0;

    /// <summary>
    /// Each band uses a 2-byte word split so that bits 12 to 15 hold the power-on value (0 to 15)
    /// and bits 0 to 11 hold the zone (0 to 4095). A separate 2-byte channel follows: band A uses
    /// bytes 37 and 39, and band B uses bytes 41 and 43.
    /// </summary>
    [ByteField(37, 2, 12, 4, true, true, false)]
    public int? BandA_PowerOn { get; set; } = 0;

    [ByteField(37, 2, 0, 12, true, true, false)]
    public int? BandA_SpecifyZone { get; set; } = 0;

    [ByteField(39, 2)] public int? BandA_SpecifyChannel { get; set; } = 0;

    [ByteField(41, 2, 12, 4, true, true, false)]
    public int? BandB_PowerOn { get; set; } = 0;

    [ByteField(41, 2, 0, 12, true, true, false)]
    public int? BandB_SpecifyZone { get; set; } = 0;

    [ByteField(43, 2)] public int? BandB_SpecifyChannel { get; set; } = 0;

    [ByteField(45, 2, 12, 4, true, true, false)]
    public int? BandC_PowerOn { get; set; } = 0;

    /// <summary>
    /// BandC_SpecifyZone maps bits 0 to 11 of bytes 45 and 46; bits 12 to 15 are mapped
    /// through BandC_PowerOn.
    /// </summary>
    [ByteField(45, 2, 0, 12, true, true, false)]
    public int? BandC_SpecifyZone { get; set; } = 0;

    [ByteField(47, 2)] public int? BandC_SpecifyChannel { get; set; } = 0;

    /// <summary>
    /// Byte 49 gives each band one bit for its channel type: bit 0 for A, bit 1 for B and bit 2 for
    /// C.
    /// </summary>
    [ByteField(49, 1, 0, 1, EncodingType.UTF8)]
    public int? BandA_ChannelType { get; set; } = 0;

    [ByteField(49, 1, 1, 1, EncodingType.UTF8)]
    public int? BandB_ChannelType { get; set; } = 0;

    [ByteField(49, 1, 2, 1, EncodingType.UTF8)]
    public int? BandC_ChannelType { get; set; } = 0;

    [ByteField(50, 2)] public int? FreStep { get; set; } = 5000;

    [ByteField(52, 1, 4, 4, EncodingType.UTF8)]
    public int? BacklightBrightness { get; set; } = 0;

    [ByteField(52, 1, 0, 4, EncodingType.UTF8)]
    public int? BacklightTime { get; set; } = 0;

    [ByteField(53, 1)] public int? WxChannel { get; set; } = 1;

    [ByteField(54, 1)] public int? CallTone { get; set; } = 0;

    [ByteField(55, 1)] public int? SpreadSpectrumMode { get; set; } = 0;

    [ByteField(56, 1)] public int? Region { get; set; } = 1;

    [ByteField(57, 1)] public int? SingleTone { get; set; } = 0;

    [ByteField(59, 1)] public int? TOT_RekeyDelay { get; set; } = 0;

    /// <summary>
    /// Byte 60 splits into volume at bits 5 to 7, GPSMode at bits 3 to 4 and PTTUpload at bits 1 to
    /// 2. Bit 0 is not mapped.
    /// </summary>
    [ByteField(60, 1, 5, 3, EncodingType.UTF8)]
    public int? DeviceVolumeLevel { get; set; } = 0;

    [ByteField(60, 1, 3, 2, EncodingType.UTF8)]
    public int? GPSMode { get; set; } = 0;

    [ByteField(60, 1, 1, 2, EncodingType.UTF8)]
    public int? PTTUpload { get; set; } = 0;

    /// <summary>
    /// Byte 61 holds AutoSend in the high nibble, then one bit each for the distance, speed and
    /// altitude units at bits 3, 2 and 1.
    /// </summary>
    [ByteField(61, 1, 4, 4, EncodingType.UTF8)]
    public int? AutoSend { get; set; } = 0;

    [ByteField(61, 1, 3, 1, EncodingType.UTF8)]
    public int? DistanceUnit { get; set; } = 0;

    [ByteField(61, 1, 2, 1, EncodingType.UTF8)]
    public int? SpeedUnit { get; set; } = 0;

    [ByteField(61, 1, 1, 1, EncodingType.UTF8)]
    public int? AltitudeUnit { get; set; } = 0;

    [ByteField(62, 2)] public int? PTTID { get; set; } = 0;
    public string? PTTIDStr { get; set; }

    [ByteField(64, 8, EncodingType.ASCII)] public string? PTTAlias { get; set; } = null;

    /// <summary>
    /// Byte 72 is the last mapped byte, with the switch at bit 0 and TailElimination in bits 1 to 6
    /// (0 to 63). Bytes 73 to 76 of the declared 77 have no property.
    /// </summary>
    [ByteField(72, 1, 0, 1, EncodingType.UTF8)]
    public bool TailEliminationSwitch { get; set; } = true;

    [ByteField(72, 1, 1, 6, EncodingType.UTF8)]
    public int? TailElimination { get; set; } = null;
}

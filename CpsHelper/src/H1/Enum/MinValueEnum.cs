/*
 * Lower bounds for H1 tune values, paired by name with MaxValueEnum, with the _MIN suffix
 * replacing _MAX. Each item's range runs from its entry here to its entry there.
 */
namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// 小于此值时设置为此数值
/// </summary>
public enum MinValueEnum
{
    /// <summary>
    /// VOX_Level1 therefore spans 0 to 0x0FFF (4095) once its MaxValueEnum entry is included.
    /// </summary>
    VOX_Level1_MIN = 0,
    VOX_Level9_MIN = 0,


    TimeingOffset_MIN = 0,
    TimeingLength_MIN = 0,

    DMR_Verift_NUM_MIN = 0,

    PAON_TIMES_MIN = 0,
    PAON_DELAY_MIN = 0,
    PAOFF_TIMES_MIN = 0,
    PAOFF_DELAY_MIN = 0,


    AnaSqDetTime_MIN = 0,

    AnaModeConfig_MIN = 0,

    BATT_Level1_MIN = 0x00,
    BATT_Level3_MIN = 0x00,

    POWU_DATA_MIN = 0x00,
    POWH_DATA_MIN = 0x00,
    POWM_DATA_MIN = 0x00,
    POWL_DATA_MIN = 0x00,


    DigModLeftGain_MIN = 0x00,
    DigModRightGain_MIN = 0x00,

    LDC_OFFSET_MIN = 0x00,
    RDC_OFFSET_MIN = 0x00,

    TxGainBeforeLimiter_MIN = 0x00,
    TxGainAfterLimiter_MIN = 0x00,

    DigModGain_MIN = 0x00,

    AnaCodec_ModLeftGain_MIN = 0x00,
    AnaCodec_ModRightGain_MIN = 0x00,
    AnaCodec_MicGain_MIN = 0x00,
    AnaCodec_MicAgcGain_MIN = 0x00,

    CTCSS_GAIN_MIN = 0x00,
    DCS_GAIN_MIN = 0x00,
    DTMF_GAIN_MIN = 0x00,
    T1500Hz_GAIN_MIN = 0x00,
    FSK_GAIN_MIN = 0x00,


    /// <summary>
    /// Comp_TX_Reference spans 0 to 32768 (0x8000), one past the largest signed 16-bit value.
    /// </summary>
    Comp_TX_Reference_MIN = 0x00,

    BPF_DATA_MIN = 0x00,

    AnaCodec_DemodGain_MIN = 0x00,
    AnaCodec_SpeakGain_MIN = 0x00,

    ANA_OOBE_LO_MIN = 0X00,
    ANA_OOBE_HI_MIN = 0X00,

    RxVolumeGAIN_MIN = 0x00,

    Comp_Update_Interval_MIN = 0x00,
    Comp_Energy_Constant_MIN = 0x00,
    Comp_RX_Reference_MIN = 0x00,

    DigCodec_ModLeftGain_MIN = 0x00,
    DigCodec_ModRightGain_MIN = 0x00,
    DigCodec_MicGain_MIN = 0x00,
    DigCodec_MicAgcGain_MIN = 0x00,

    Digit_DigModGain_MIN = 0x00,
    Digit_MicGain_MIN = 0x00,

    DigCodec_DemodGain_MIN = 0x00,
    DigCodec_SpeakGain_MIN = 0x00,

    Digit_DigDemodGain_MIN = 0x00,
    Digit_SpeakGain_MIN = 0x00,

    /// <summary>
    /// Every member here equals 0, so converting 0 back to this enum cannot tell the names apart;
    /// look bounds up by name.
    /// </summary>
    Dig_OOBE_LO_MIN = 0x00,
    Dig_OOBE_HI_MIN = 0x00,
}

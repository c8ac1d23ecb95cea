/*
 * Tune item codes for H1 fall in two blocks, 0x40 to 0x4C and 0x80 to 0xAA, leaving 0x4D to 0x7F
 * unassigned. Most items take their bounds from MinValueEnum and MaxValueEnum under the same name
 * without the E_ prefix.
 */
namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// 遥测数据结构
/// </summary>
public enum TuneItemEnum
{
    E_VOX_Level1 = 0X40,
    E_VOX_Level9 = 0X41,
    E_TimeingOffset = 0X42,
    E_TimeingLength = 0X43,

    E_DMR_Verift_NUM = 0x44,

    E_PAON_TIMES = 0x45,
    E_PAON_DELAY = 0x46,
    E_PAOFF_TIMES = 0x47,
    E_PAOFF_DELAY = 0x48,


    E_AnaSqDetTime = 0x49,

    E_AnaModeConfig = 0x4A,

    E_BATT_Level1 = 0X4B,
    E_BATT_Level3 = 0X4C,

    /// <summary>
    /// The second block starts at 0x80 and runs without gaps to 0xAA.
    /// </summary>
    E_POWU_DATA = 0x80,
    E_POWH_DATA = 0x81,
    E_POWM_DATA = 0x82,
    E_POWL_DATA = 0x83,  


    E_DigModLeftGain = 0X84,
    E_DigModRightGain = 0X85,


    E_LDC_OFFSET = 0x86,
    E_RDC_OFFSET = 0x87,

    E_TxGainBeforeLimiter = 0x88,
    E_TxGainAfterLimiter = 0x89,

    E_DigModGain = 0x8A,

    E_AnaCodec_ModLeftGain = 0x8B,
    E_AnaCodec_ModRightGain = 0x8C,
    E_AnaCodec_MicGain = 0x8D,
    E_AnaCodec_MicAgcGain = 0x8E,

    E_CTCSS_GAIN = 0x8F,
    E_DCS_GAIN = 0x90,
    E_DTMF_GAIN = 0x91,
    /// <summary>
    /// This item's bounds sit under T1500Hz_GAIN, since an identifier cannot start with a digit: 0
    /// to 100.
    /// </summary>
    E_1500Hz_GAIN = 0x92,
    E_FSK_GAIN = 0x93,

    E_Comp_TX_Reference = 0x94,

    E_BPF_DATA = 0x95,

    E_AnaCodec_DemodGain = 0x96,
    E_AnaCodec_SpeakGain = 0x97,

    E_ANA_OOBE_LO = 0x98,
    E_ANA_OOBE_HI = 0x99,

    E_RxVolumeGAIN = 0x9A,

    E_Comp_Update_Interval = 0x9B,
    E_Comp_Energy_Constant = 0x9C,
    E_Comp_RX_Reference = 0x9D,

    E_DigCodec_ModLeftGain = 0x9E,
    E_DigCodec_ModRightGain = 0x9F,
    E_DigCodec_MicGain = 0xA0,
    E_DigCodec_MicAgcGain = 0xA1,

    E_Digit_DigModGain = 0xA2,
    E_Digit_MicGain = 0xA3,

    E_DigCodec_DemodGain = 0xA4,
    E_DigCodec_SpeakGain = 0xA5,

    E_Digit_DigDemodGain = 0xA6,
    E_Digit_SpeakGain = 0xA7,

    E_Dig_OOBE_LO = 0xA8,
    E_Dig_OOBE_HI = 0xA9,

    /// <summary>
    /// E_Dig_QberTest has no entry in MinValueEnum or MaxValueEnum.
    /// </summary>
    E_Dig_QberTest = 0xAA,
}

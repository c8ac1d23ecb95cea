namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// 通过CPS传输的数据大于此值时会设置为此数值，传入设备时需要截堵
/// </summary>
public enum MaxValueEnum
{
    /// <summary>
    /// Highest allowed value for each tuning item; a larger value is clamped to it before it goes
    /// to the device.
    /// </summary>
    VOX_Level1_MAX = 0x0FFF,//4095,
    VOX_Level9_MAX = 0x0FFF,//4095, 


    /// <summary>
    /// Timing values take the full 16-bit range.
    /// </summary>
    TimeingOffset_MAX = 0xFFFF,//65535,
    TimeingLength_MAX = 0xFFFF, //65535,

    DMR_Verift_NUM_MAX = 0xFF, //255,

    PAON_TIMES_MAX = 0xFF,//255,
    PAON_DELAY_MAX = 0xFF,//255,
    PAOFF_TIMES_MAX = 0xFF,//255,
    PAOFF_DELAY_MAX = 0xFF, //255,  


    AnaSqDetTime_MAX = 0xFF, //255,

    AnaModeConfig_MAX = 0xFF,//255,

    /// <summary>
    /// 4095 is the full range of 12 bits.
    /// </summary>
    BATT_Level1_MAX = 4095,//0xFFF
    BATT_Level3_MAX = 4095, //0xFFF

    POWU_DATA_MAX = 4095,//0xFFF,
    POWH_DATA_MAX = 4095,//0xFFF,
    POWM_DATA_MAX = 4095,//0xFFF,
    POWL_DATA_MAX = 4095,//0xFFF,  


    /// <summary>
    /// 2048 is 0x800, one more than the largest 11-bit value.
    /// </summary>
    DigModLeftGain_MAX = 2048,//0x0800,
    DigModRightGain_MAX = 2048,//0x0800,

    LDC_OFFSET_MAX = 4095,//0x0FFF, 
    RDC_OFFSET_MAX = 4095,//0x0FFF, 

    TxGainBeforeLimiter_MAX = 2048,//0x0800,
    TxGainAfterLimiter_MAX = 2048,//0x0800,

    /// <summary>
    /// The CTCSS and DCS gains below use the same 6-bit limit.
    /// </summary>
    DigModGain_MAX = 63,//0x3F,

    AnaCodec_ModLeftGain_MAX = 255,//0xFF, 
    AnaCodec_ModRightGain_MAX = 255,//0xFF,
    AnaCodec_MicGain_MAX = 255,//0xFF,
    AnaCodec_MicAgcGain_MAX = 255,//0xFF,

    CTCSS_GAIN_MAX = 63,//0x3F,
    DCS_GAIN_MAX = 63,//0x3F,
    /// <summary>
    /// DTMF, 1500 Hz and FSK gains are capped at decimal 100, not a power of two.
    /// </summary>
    DTMF_GAIN_MAX = 100,//0x64,
    T1500Hz_GAIN_MAX = 100,//0x64,
    FSK_GAIN_MAX = 100,//0x64,

    /// <summary>
    /// 32768 is 0x8000, one past the largest positive signed 16-bit value.
    /// </summary>
    Comp_TX_Reference_MAX = 32768,//0x8000, 

    BPF_DATA_MAX = 4095,//0x0FFF,

    AnaCodec_DemodGain_MAX = 255,//0xFF,
    AnaCodec_SpeakGain_MAX = 255,//0xFF,

    /// <summary>
    /// 127 is the largest signed 8-bit value.
    /// </summary>
    ANA_OOBE_LO_MAX = 127,//0X7F,
    ANA_OOBE_HI_MAX = 127,//0X7F,

    RxVolumeGAIN_MAX = 2048,//0x0800,

    Comp_Update_Interval_MAX = 255,//0xFF,
    Comp_Energy_Constant_MAX = 16384,//0x4000,
    Comp_RX_Reference_MAX = 32768,//0x8000, 

    DigCodec_ModLeftGain_MAX = 255,//0xFF,
    DigCodec_ModRightGain_MAX = 255,//0xFF,
    DigCodec_MicGain_MAX = 255,//0xFF,
    DigCodec_MicAgcGain_MAX = 255,//0xFF,

    /// <summary>
    /// 2047 is 0x7FF, while the paired demod and speaker gains below allow 2048.
    /// </summary>
    Digit_DigModGain_MAX = 2047,//0x07FF,
    Digit_MicGain_MAX = 2047,//0x07FF, 

    DigCodec_DemodGain_MAX = 255,//0xFF,
    DigCodec_SpeakGain_MAX = 255,//0xFF, 

    Digit_DigDemodGain_MAX = 2048,//0x0800,
    Digit_SpeakGain_MAX = 2048,//0x0800,

    /// <summary>
    /// The last two items take the full 16-bit range.
    /// </summary>
    Dig_OOBE_LO_MAX = 0xFFFF,

    Dig_OOBE_HI_MAX = 0xFFFF
}

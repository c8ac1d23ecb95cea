namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// 3.4. ANACONFIG tells the subsystem how various analog subsystem 配置
/// 3.4. ANACONFIG用于告知各分系统配置
/// </summary>
public enum AnacofigEnum
{
    /// <summary>
    /// Each value is a bit position inside the ANACONFIG byte, not a mask, so the mask is 1 shifted
    /// left by the value, for example bit 5 gives 0x20.
    /// </summary>
    E_FILTER_BYPASS = 0,//bit0 – filter bypass for TX，bit0-用于TX的滤波器旁路  
    E_BB_CH_SEL = 1,//bit1 – BB channel amplifier output selection; 0 - I, 1 – Q  
    E_SKIP_EMP = 2,//bit2 – Skip audio/voice PreEmp in TX  
    E_IF_CH_SEL = 3,//bit3 – IF channel amplifier output selection; 0 - I, 1 – Q  
    E_ANA_TONE_CFG = 4,//bit4 – Analog tone config  
    E_COMPANDER = 5,//bit5 – enable compander  
    E_DCS_HPF = 6,//bit6 – DCS 600bps 低通滤波器转高通滤波器
    /// <summary>
    /// Bit 7 is the top bit of the byte, so no position above 7 fits.
    /// </summary>
    E_ALT_LPF = 7,//bit7 - ALT audio LPF; 0 - forced on, 1 - TX enable controlled
}

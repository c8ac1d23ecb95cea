/*
 * Parameter-type codes 0x80 to 0x82, plus a flag: 0 receive, 1 transmit.
 */
namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// H1已经删除不用的枚举
/// </summary>
public enum ParaTypeEnum
{
    E_ParaTypeCom = 0X80,
    E_ParaTypeWide = 0X81,
    E_ParaTypeNarr = 0X82,
}

public enum RxTxFlagEnum
{
    E_RxModeItem = 0,
    E_TxModeItem = 1
}

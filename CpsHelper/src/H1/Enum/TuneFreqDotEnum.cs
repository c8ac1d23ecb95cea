/*
 * Frequency-point codes run consecutively 0x20 to 0x24, low to high.
 */
namespace CpsHelper.Spec.H1.Enum;

//ctcss等属性的频率点
public enum TuneFreqDotEnum
{
    E_Freq_Low = 0X20,
    E_Freq_MidLow = 0X21,
    E_Freq_Middle = 0X22,
    E_Freq_MidHigh = 0X23,
    E_Freq_High = 0X24,
}

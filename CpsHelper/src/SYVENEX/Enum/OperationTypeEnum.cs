/*
 * Operation codes here run consecutively from 0x03 to 0x09.
 */
namespace CpsHelper.Spec.SYVENEX.Enum;

public enum OperationTypeEnum
{

    RadioInfo = 0x03,

    RadioVer = 0x04,

    SettingData = 0x05,

    ChannelData = 0x06,
    ScanData = 0x07,
    EmgData = 0x08,
    NOAAData = 0x09,
}

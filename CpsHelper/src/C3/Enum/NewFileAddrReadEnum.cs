
namespace CpsHelper.Spec.C3.Enum;

/// <summary>
/// Each value is a byte offset into the saved file image; a block runs from its own offset up to
/// the next one, so the entries must stay in ascending order.
/// </summary>
public enum NewFileAddrReadEnum
{
    //设备标识头部信息
    radioHead = 0x00,
    //设备信息
    radioInfo = 0x0E,
    //设备固件版本号
    radioVer = 0x52,
    //设备配置文件规范
    radioNum = 0x5C,

    //通用设置
    settingData = 0x70,

    //区域参数（大小去掉最后32个数据（0x20））
    zoneData = 0xCE,

    //信道参数
    chData = 0x560,

    //VFO信道参数
    vfoCHData = 0x2662,

    //组信道参数
    groupCHData = 0x26A6,

    //扫描
    scanData = 0x26C9,

    //VFO扫描
    vfoScanData = 0x2765,
    //报警
    emerData = 0x2783,
    //NOAA
    noaaData = 0x27A5,

    //出厂设置
    outFactotyData = 0x30C7,

}


namespace CpsHelper.Spec.HA1G.Enum;

/// <summary>
/// Offsets into the HA1G file image; the block labelled settingData sits at 0x5C, the place other
/// models use for the config spec.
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
    settingData = 0x5C,

    //区域参数（大小去掉最后32个数据（0x20））
    zoneData = 0xC0,

    //信道参数
    channelData = 0xD42,

    //扫描
    scanData = 0xB5C2,

    //VFO扫描
    vfoScanData = 0xC3E4,
    //报警
    alarmData = 0xC444,
    //fm
    fMData = 0xC546,
    //dtmf
    dTMFData = 0xC848,

    //NOAA
    nOAAData = 0xCB92,

    //clear setting
    outFactoryData = 0xCCB4,

}

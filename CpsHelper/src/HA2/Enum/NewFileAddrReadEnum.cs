
namespace CpsHelper.Spec.HA2.Enum;

/// <summary>
/// Offsets into the HA2 file image, ascending; for example channel data spans 0xA16 to 0xB218.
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
    zoneData = 0xF4,

    //信道参数
    chData = 0xA16,

    //VFO信道参数
    vfoCHData = 0xB218,

    //扫描
    scanData = 0xB298,

    //VFO扫描
    vfoScanData = 0xC0BA,
    //报警
    alarmData = 0xC0FE,
    //fm
    fMData = 0xC200,
    //dtmf
    dTMFData = 0xC802,
    //NOAA
    nOAAData = 0xCB4C,
    //APRS
    aprsData = 0xCC6E,
    //实时GPS信息设置
    gpsSettingData = 0x11812,
    //别名设置
    radioAliasData = 0x14038,
    //出厂重置
    outFactoryData = 0x1EC1E,

}


namespace CpsHelper.Spec.SYVENEX5.Enum;

/// <summary>
/// Byte offsets into the file image; a block's length is the gap to the next offset, for example
/// settings run 0x74 to 0xC1, which is 77 bytes.
/// </summary>
public enum NewFileAddrReadEnum
{
    //设备标识头部信息
    radioHead = 0x00,
    //设备信息
    radioInfo = 0x0E,
    //设备固件版本号
    radioVer = 0x52,

    //通用设置
    settingData = 0x74,

    //区域参数（大小去掉最后32个数据（0x20））
    zoneData = 0x0C1,

    //信道参数
    chData = 0x553,

    //VFO信道参数
    vfoCHData = 0x2655,

    //扫描
    scanData = 0x2699,

    //VFO扫描
    vfoScanData = 0x2735,
    //报警
    alarmData = 0x2753,
    //NOAA
    nOAAData = 0x2775,
    //FM
    fMData = 0x2897,
    //GPS
    GPSData = 0x2B99,

    //出厂设置
    outFactoryData = 0x2F97,
    //出厂区域
    outFactoryZone = 0x2FE4,
    //出厂信道
    outFactoryChannel = 0x3106,
    //出厂VFO信道
    outFactoryVfoChannel = 0x34AA,
    //出厂扫描
    outFactoryScan = 0x34EA,
    //出厂VFO扫描
    outFactoryVFOScan = 0x3582,
    //出厂报警
    outFactoryAlarm = 0x359C,
    //出厂NOAA
    outFactoryNoaa = 0x35BA,

    /// <summary>
    /// The tuning block sits last, above the factory-default copies, so adding a block before it
    /// moves no other offset.
    /// </summary>
    tuner = 0x3EC2,
}

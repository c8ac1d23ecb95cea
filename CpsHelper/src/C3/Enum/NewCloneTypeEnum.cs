namespace CpsHelper.Spec.C3.Enum;

/// <summary>
/// 大小去掉最后32个数据（0x20）
/// </summary>
public enum NewCloneTypeEnum
{
    //设备标识读取
    radioHead = 0x02,
    //设备信息读取
    radioInfo = 0x03,
    //读取固件版本
    radioVer = 0x04,
    //读取通用设置
    settingData = 0x06,
    //读取信道
    chData = 0x08,
    //读取VFO信道
    vfoCHData = 0x09,
    //读取扫描
    scanData = 0x0B,
    //读取VFO扫描
    vfoScanData = 0x0C,
    //读取报警
    emerData = 0x0D,
    //出厂设置
    outFactotyData = 0x11,
}

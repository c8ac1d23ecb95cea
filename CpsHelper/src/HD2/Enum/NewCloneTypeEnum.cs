namespace CpsHelper.Spec.HD2.Enum;

/// <summary>
/// 大小去掉最后32个数据（0x20）
/// </summary>
public enum NewCloneTypeEnum
{
    //设备版本读取
    radioInfo = 0x03,
    //读取固件版本
    radioVer = 0x04,
    //读取通用设置
    settingData = 0x06,
    //区域
    zoneData = 0x07,
    //信道
    chData = 0x08,
    //VFO信道
    vfoChData = 0x09,
    //扫描
    scanData = 0x0B,
    //VFO扫描
    vfoScanData = 0x0C,
    //报警
    alarmData = 0x0D,
    //fm
    fMData = 0x0E,
    //DTMF
    dTMFData = 0x0F,
    //RadioId
    radioIdList = 0x1E,
    //数字约会人
    FavoriteConactList = 0x20,
    //接收组
    RXGroupList = 0x21,
    //DMR基础
    dmrBasic = 0x22,
    //加密
    EncryptInfo = 0x23,
    //快捷文字
    QuickText = 0x24,
    //一键呼叫
    OneTouchCall = 0x25,
    //漫游
    roamData = 0x2A
}


namespace CpsHelper.Spec.HD2.Enum;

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
    zoneData = 0xF0,

    //信道参数
    chData = 0xD72,

    //VFO信道参数
    vfoChData = 0x312E4,

    //扫描
    scanData = 0x313AC,

    //VFO扫描
    vfoScanData = 0x321CE,
    //dmr
    dmrBasic = 0x32212,
    //radioId
    radioIdList = 0x32222,
    //收藏联系人列表
    FavoriteConactList = 0x32524,
    //接收组
    RXGroupList = 0x87C56,

    //加密
    EncryptInfo = 0x98BD4,
    //加密算法1
    EnhancedEncryptInfo = 0x992D6,
    //加密算法2
    ARC4EncryptInfo = 0x999D8,
    //加密算法3
    AES128EncryptInfo = 0x9A0DA,
    //加密算法4
    AES256EncryptInfo = 0x9A7DC,

    //快捷文字
    QuickText = 0x1027EB,

    //OneTouch
    OneTouchCall = 0x9B76C,

    //报警
    alarmData = 0x9AEDE,
    /// <summary>
    /// These offsets are not in ascending order, so a block's size cannot be taken from the next
    /// member.
    /// </summary>
    nOAAData = 0x9B64A,
    /// <summary>
    /// The FM block starts at 0x9AFE0, right after the alarm block.
    /// </summary>
    fMData = 0x9AFE0,
    /// <summary>
    /// DTMF settings start 10 bytes after the DTMF data.
    /// </summary>
    dTMFData = 0x9B300,
    /// <summary>
    /// The DTMF setting sits inside the DTMF block's range.
    /// </summary>
    dtmfSetting = 0x9B30A,
    //漫游
    roamData = 0x9B7AA,

}

namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// Offsets into the H1 file image; a block's size is the gap to the next offset, so they must stay
/// in ascending order.
/// </summary>
public enum NewFileAddrReadEnum
{
    //设备标识头部信息
    CommHead = 0x00,

    //此地址的数据结构设备的READINFO 包含MAGIC和AUTHORITY CODE
    RadioInfo = 0x0E,

    //此地址的数据结构设备的READVERSION版本
    RadioVersion = 0x52,

    //此地址的数据结构设备的READ部分属性各占2个字节
    TotalNum = 0x5C,

    //此地址的数据结构设备的READ通用设置
    CommSettingInfo = 0xAC,

    //此地址的数据结构设备的READ区域
    ZoneList = 0x260,

    //此地址的数据结构设备的READ信道
    ChannelList = 0xA670,

    //此地址的数据结构设备的READVFO信道
    VFOChannelList = 0xA6F52,

    //此地址的数据结构设备的READ DMR系统
    DMRSystem = 0xA6FD2,

    //此地址的数据结构设备的READ RadioId
    RadioIdList = 0xA6FE2,

    //此地址的数据结构设备的READ 数字约会人
    FavoriteContactList = 0xA91D6,

    //此地址的数据结构设备的READ 接收组
    RXGroupList = 0x106DD6,

    //此地址的数据结构设备的READ 加密
    EncryptInfo = 0x118716,

    //此地址的数据结构设备的READ 快捷文字
    QuickText = 0x118F16,

    //此地址的数据结构设备的READ DTMF
    DTMFList = 0x119B96,

    //此地址的数据结构设备的READ DTMF联系人
    DTMFContact = 0x119E96,

    //此地址的数据结构设备的READ Fm
    FMList = 0x11A296,

    //此地址的数据结构设备的READ MDC1200
    MDC1200List = 0x11A446,

    //此地址的数据结构设备的READ Tone2
    Tone2List = 0x11B8C6,

    //此地址的数据结构设备的READ Tone5
    Tone5List = 0x11C4C6,

    //此地址的数据结构设备的READ 扫描
    ScanList = 0x11CCC6,

    //此地址的数据结构设备的READ 漫游
    RoamList = 0x126906,

    //此地址的数据结构设备的READ 单人值守
    WorkAlone = 0x12A906,

    //此地址的数据结构设备的READ 报警
    EmgSysList = 0x12A926,

    //此地址的数据结构设备的READ 一键呼叫
    OneTouchCall = 0x12B226,

    //此地址的数据结构设备的READ Aprs
    APRSInfo = 0x12B2B6,

    //此地址的数据结构设备的READ 出厂设置数据
    FactoryProductionInfo = 0x14DD4C,

    //此地址的数据结构设备的READ 联系人通讯簿
    ContactBookList = 0x600000,

    //此地址的数据结构设备的READ 开机图像
    PowerOnImage = 0x3707800,

    /// <summary>
    /// The boot image follows the power-on image, 0xA000 bytes later.
    /// </summary>
    BootImage = 0x3711800,

    //=== 清除相关参数 ===
    WriteContactBookList = 0x50,

}

namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// 大小去掉最后32个数据（0x20）
/// </summary>
public enum NewCloneTypeEnum
{
    #region 读写操作
    //所有
    All = 0x01,

    //设备标识读取
    CommHead = 0x02,

    //设备信息读取
    RadioInfo = 0x03,

    //设备版本读取
    RadioVersion = 0x04,

    //设备需要的数量信息
    TotalNum = 0x05,

    //设备通用设置
    CommSettingInfo = 0x06,

    //区域
    ZoneList = 0x07,

    //信道
    ChannelList = 0x08,

    //VFO信道
    VFOChannelList = 0x09,

    //扫描
    ScanList = 0x0B,

    //报警
    EmgSysList = 0x0D,

    //FM
    FMList = 0x0E,

    //DTMF
    DTMFList = 0x0F,

    //DTMF联系人
    DTMFContact = 0x13,

    //单人值守
    WorkAlone = 0x14,

    //RadioId
    RadioIdList = 0x1E,

    //联系人通讯录
    ContactBookList = 0x1F,

    //数字约会人
    FavoriteContactList = 0x20,

    //接收组
    RXGroupList = 0x21,

    //DMR基础
    DMRSystem = 0x22,

    //加密
    EncryptInfo = 0x23,

    //快捷文字
    QuickText = 0x24,

    //一键呼叫
    OneTouchCall = 0x25,

    //APRS
    APRSInfo = 0x26,

    //漫游
    RoamList = 0x2A,

    //开机图像
    PowerOnImage = 0x5F,


    #endregion

    #region 只写操作
    //波形数据
    BeaconAprsSymBolData = 0x60,

    //现代码文件
    AudioData = 0x61,

    //字节码
    BytebaseData = 0x62,

    //开机图片
    BootImage = 0x63,
    #endregion

}

namespace CpsHelper.Spec.NR40.Enum;

/// <summary>
/// 数据类型长度定义枚举
/// </summary>
public enum NewFileAddrReadEnum
{

    /// <summary>
    /// 通信头
    /// </summary>
    CommHead = 0,
    /// <summary>
    /// 模式信息
    /// </summary>
    ModeInfo = 14,
    /// <summary>
    /// 版本信息
    /// </summary>
    VerInfo = 82,
    /// <summary>
    /// 分组数量
    /// </summary>
    GroupNumberInfo = 92,
    /// <summary>
    /// 机器设置信息
    /// </summary>
    CommSetting = 172,

    /// <summary>
    /// 信道区域数据
    /// </summary>
    ZoneData = 608,

    /// <summary>
    /// 信道数据
    /// </summary>
    ChannelData = 1200,
    /// <summary>
    /// VFO信道数据
    /// </summary>
    VFOChannelData = 34032,
    /// <summary>
    /// 通话信道列表
    /// </summary>
    CallInfoChannelList = 34033,

    /// <summary>
    /// 扫描列表数据
    /// </summary>
    ScanData = 100686,
    /// <summary>
    /// VFO扫描区域
    /// </summary>
    VFOScanList = 100687,

    /// <summary>
    /// 紧急区域数据
    /// </summary>
    EmergencyData = 189102,

    /// <summary>
    /// FM数据
    /// </summary>
    FMData = 89886,
    /// <summary>
    /// DTMF
    /// </summary>
    DTMFList = 88094,
    /// <summary>
    /// NOAA
    /// </summary>
    NOAAList = 88095,
    /// <summary>
    /// 量产单独信息
    /// </summary>
    FactoryProductionInfo = 88096,
    /// <summary>
    /// DTMF通用编码表
    /// </summary>
    DTMFContactData = 88862,

    /// <summary>
    /// 单人工作数据
    /// </summary>
    WorkAlone = 189070,
    /// <summary>
    /// RadioIDData
    /// </summary>
    RadioIDData = 34176,

    /// <summary>
    /// 联系人数据
    /// </summary>
    ConcatData = 42398,
    /// <summary>
    /// 接收组列表
    /// </summary>
    RxGroupListData = 65438,
    /// <summary>
    /// 数字化基本信息
    /// </summary>
    BasicDMR = 34160,
    /// <summary>
    /// 加密解码键
    /// </summary>
    EncryptListData = 82846,

    /// <summary>
    /// 快捷短语
    /// </summary>
    QuickTextData = 84894,

    /// <summary>
    /// 一键呼叫
    /// </summary>
    OneTouchCall = 191406,

    /// <summary>
    /// APRS信息
    /// </summary>
    APRSInfo = 191550,
    /// <summary>
    /// MDC1200摸索偶
    /// </summary>
    MDC1200List = 90318,

    /// <summary>
    /// 2位摸索偶
    /// </summary>
    Tone2List = 95566,
    /// <summary>
    /// 5位摸索偶
    /// </summary>
    Tone5List = 98638,

    /// <summary>
    /// 漫游信道
    /// </summary>
    RoamData = 172686,

}

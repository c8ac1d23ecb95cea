namespace CpsHelper.Spec.NR40.Enum;

/// <summary>
/// 克隆类型
/// </summary>
public enum NewCloneTypeEnum
{
    /// <summary>
    /// Numbers are explicit and not contiguous (10 and 12 are skipped), so looping over a numeric
    /// range would hit undefined values.
    /// </summary>
    All = 1, // 全部
    CommHead = 2, // 通用头
    ModeInfo = 3, // 模式信息
    VerInfo = 4, // 版本信息
    GroupNumberInfo = 5, // 分组数量信息
    CommSetting = 6, // 通用设置
    ZoneData = 7, //信道区域
    ChannelData = 8, // 信道内容
    VFOChannelData = 9, //VFO信道
    ScanData = 11, // 扫描内容
    EmergencyData = 13, //紧急信道
    WorkAlone = 20, //单人工作临机
    RadioIDData = 30, // radioid
    ConcatData = 32, // 联系人
    RxGroupListData = 33, // 接受组列表
    BasicDMR = 34, // 基础数字化信息
    EncryptListData = 35, // 数字化键列表
    QuickTextData = 36, //快捷短语
    OneTouchCall = 37, // 一键呼叫
    /// <summary>
    /// PowerOnImage and BootImage share a comment but have distinct values 95 and 99; they are
    /// separate members.
    /// </summary>
    PowerOnImage = 95, //开机画面
    BeaconAprsSymBolData = 96, //信标APRS符号
    AudioData = 97, //语音
    BytebaseData = 98, //出厂设置
    BootImage = 99, // 开机画面
}

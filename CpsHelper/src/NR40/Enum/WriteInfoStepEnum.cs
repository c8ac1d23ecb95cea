namespace CpsHelper.Spec.NR40.Enum;

/// <summary>
/// 写入步骤
/// </summary>
public enum WriteInfoStepEnum
{
    /// <summary>
    /// Values run 0 to 41 with no gaps, matching declaration order; inserting a member mid-list
    /// would shift every later number.
    /// </summary>
    ReadRadioType = 0, // 读取电台类型
    WriteTotalNum = 1, //写入数量
    WriteChannelList = 2, // 信道区域列表
    WriteFactoryConfig = 3, //工厂信息
    WriteSys2Tone = 4, //2Tone系统设置
    WriteContact2Tone = 5, //摩斯偶联系人信息
    WriteFeature2Tone = 6, // 功能摩斯偶集合
    WriteFeature2ToneAlias = 7, // 功能摩斯偶别名
    WriteSys5Tone = 8, // SYS 5TOME
    WriteToneAlias = 9, // 5tone别名
    WriteToneInfo = 10, // toneInfo
    WriteSysMDC1200 = 11, // MDC1200
    WriteContactMDC1200 = 12, //MDC1200联系人
    WriteCallInfoMDC1200 = 13, // MDC1200 呼叫信息
    WriteSysDTMF = 14, //DTMF 设置
    WriteContactDTMF = 15, // DTMF 联系人
    WriteAnalogBook = 16, // 模拟通讯录
    WriteCommonSet = 17, //基本设置
    WriteOneTouchCall = 18, //一键呼叫
    WriteFMChannel = 19, //Fm信道
    WriteQuickText = 20, //快捷短语
    WriteWorkerOrder = 21, // 值守命令
    WriteFMConfig = 22, //FM配置
    WriteDMRBasic = 23, //DMR基本功能
    WriteLoneWorkManDown = 24, // 单人作业人力
    WriteAnaEmgSys = 25, //模拟紧急系统
    WriteDigEmgSys = 26, //数字化紧急系统
    /// <summary>
    /// Has no inline comment; it sits between the emergency-system steps and the roam list.
    /// </summary>
    WriteRadioId = 27,
    WriteRoamList = 28, // 漫游列表
    WriteRxGroupList = 29, // 接受组列表
    WriteScanList = 30, //扫描列表
    WriteEncrypt = 31, // 加密
    WriteChannelInfo = 32, // 信道信息
    WriteZoneList = 33, //信道列表
    WriteBandAVFO = 34, // 写入A段VFO
    WriteBandBVFO = 35, // 写入B端VFO
    WriteMenuConvert = 36, // 菜单编排
    WriteFavoriteContact = 37, // 快捷键收藏联系人
    WriteAutoRptFreq = 38, //自动中继频道
    WriteAprsInfo = 39, // 写入Aprs信息
    WriteDMRContact = 40, //数字化联系人
    /// <summary>
    /// This is the final step, value 41; a new step added after it would take 42.
    /// </summary>
    WriteBookContact = 41 // 通用编码表
}

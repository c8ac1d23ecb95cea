namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// 读写数据的类型
/// </summary>
public enum CloneTypeEnum
{
    //读写基础信息
    Clone_RadioInfo = 0x00,
    //读写2Ｔｏｎｅ分组
    Clone_2ToneSys = 0x01,
    //读写2Ｔｏｎｅ联系人
    Clone_2ToneContact = 0x02,
    //读写2Ｔｏｎｅ个呼
    Clone_2ToneFeature = 0x03,
    //读写5Ｔｏｎｅ基础信息
    Clone_5ToneInfo = 0x04,
    //读写5Ｔｏｎｅ提示音
    Clone_ToneAlias = 0x05,
    //读写5Ｔｏｎｅ特殊解码
    Clone_ToneInfo = 0x06,
    //读写mdc1200,分组
    Clone_MDC1200_Sys = 0x07,
    //读写mdc1200,联系人
    Clone_MDC1200_Contact = 0x08,
    //读写mdc1200,信息
    Clone_MDC1200_CallInfo = 0x09,
    //读写Dtmf 系统
    Clone_DTMF_Sys = 0x0a,
    //读写Dtmf 联系人
    Clone_DTMF_Contact = 0x0b,
    //读写模拟通讯录
    Clone_AnalogBook = 0x0c,
    //读写通用信息
    Clone_CommonSet = 0x0d,
    //读写一键呼叫
    Clone_OneTouchCall = 0x0e,
    //读写模拟信道
    Clone_FM_Channel = 0x0f,
    //读写快捷文字
    Clone_QuickText = 0x10,
    //读写工单
    Clone_WorkerOrder = 0x11,
    //读写fm设置
    Clone_FM_Config = 0x12,
    //读写dmr基础设置
    Clone_DMR_Basic = 0x13,
    //读写single work man down
    Clone_LoneWork_ManDown = 0x14,
    //读写模拟报警分组
    Clone_AnaEmgSys = 0x15,
    //读写数字报警
    Clone_DigEmgSys = 0x16,
    //读写RadioId
    Clone_RadioId = 0x17,
    //读写漫游列表
    Clone_RoamList = 0x18,
    //读写接收组
    Clone_RxGroupList = 0x19,
    //读写扫描
    Clone_ScanList = 0x1A,
    //读写加密
    Clone_Encrypt = 0x1B,
    //读写信道 //信道
    Clone_ChannelListFlag = 0x1C,
    /// <summary>
    /// Channel flags (0x1C) and channel info (0x1D) are separate clone types, so a full channel
    /// transfer needs both.
    /// </summary>
    Clone_ChannelInfo = 0x1D,
    //读写区域
    Clone_ZoneList = 0x1E,
    //读写频段对应数据
    Clone_BandA_VFO = 0x1F,
    /// <summary>
    /// The two VFO bands use consecutive codes, 0x1F and 0x20.
    /// </summary>
    Clone_BandB_VFO = 0x20,
    //读写菜单转换
    Clone_MenuConvert = 0x21,
    //读写数字约会人
    Clone_FavoriteContactList = 0x22,
    //读写2Tone别名
    Clone_2ToneFeatureAlias = 0x23,
    //读写Dmr联系人
    Clone_DMR_Contact = 0x24,
    //读写联系人通讯录(二进制文件操作)
    Clone_Book_Contact = 0x25,
    //读写自动中转台频率
    Clone_AutoRptFreq = 0x26,
    //读写aprs
    Clone_AprsInfo = 0x27,


}

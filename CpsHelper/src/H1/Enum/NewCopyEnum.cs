namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// Copy flags identified by position from 0; inserting a member moves every one after it.
/// </summary>
public enum NewCopyEnum
{
    /// <summary>
    /// Each single-item flag comes before its list counterpart further down.
    /// </summary>
    IsCopy_AlertTone, //呜叫音
    IsCopy_ZoneInfo, //区域列表
    IsCopy_RxGroupInfo, //接收组
    IsCopy_DtmfSystem, //dtmf系统
    IsCopy_TwoToneSystem, //2Tone系统
    IsCopy_TwoTonePersonality, //2Tone个性化接收
    IsCopy_Mdc1200System, //1200系统
    IsCopy_ScanInfo, //扫描
    IsCopy_RoamInfo, //漫游
    IsCopy_DigEmergencySys, //数字报警
    IsCopy_AnaEmergencySys, //模拟报警
    IsCopy_ToneList, //音列表
    /// <summary>
    /// The list flags follow in the same order as the single-item flags above.
    /// </summary>
    IsCopy_ZoneList, //区域列表
    IsCopy_RxGroupList, //接收组列表
    IsCopy_DtmfSystemList, //dtmf系统列表
    IsCopy_TwoToneSystemList,//2Tone系统列表
    IsCopy_TwoTonePersonalityList, //2Tone个性化接收列表
    IsCopy_Mdc1200SystemList, //1200系统列表
    IsCopy_ScanList, //扫描列表
    IsCopy_RoamList, //漫游列表
    IsCopy_DigEmergencySysList, //数字报警列表
    IsCopy_AnaEmergencySysList, //模拟报警列表
}

namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// Write offsets must equal the read offsets for the same block, or data saved by one path lands
/// somewhere else when loaded by the other.
/// </summary>
public enum FileAddrWriteEnum
{
    //1个字节  
    IFADR_RadioType = 0x0000,

    //768字节
    IFADR_BandRange = 0x000300,

    //1个字节  
    IFADR_TotalNum = 0x03B0,

    //48*4个字节
    IFADR_Sys2Tone = 0x400,

    //48*10个字节
    IFADR_Contact2Tone = 0x600,

    //48*3个字节
    IFADR_Feature2Tone = 0xA00,

    //4个字节
    IFADR_UserDifined = 0x1000,

    //4个字节
    IFADR_Standard5Tone = 0x1020,

    //8个字节
    IFADR_Enc5TonePara = 0x1060,

    //8个字节
    IFADR_Dec5TonePara = 0x1068,

    //30*16个字节
    IFADR_FrameEnc5Tone = 0x1100,

    /// <summary>
    /// 0x200 bytes, up to the 5-tone decode info block.
    /// </summary>
    IFADR_EncList5Tone = 0x1300,

    //30*16个字节
    IFADR_Dec5ToneInfo = 0x1500,

    /// <summary>
    /// 0x100 bytes before the alert tone aliases.
    /// </summary>
    IFADR_SysPara5Tone = 0x1700,

    /// <summary>
    /// 0x80 bytes, up to the alert tone info at 0x1880.
    /// </summary>
    IFADR_AlertToneAlias = 0x1800,

    //20*8个字节
    IFADR_AlertToneInfo = 0x1880,

    //48*1个字节
    IFADR_SysMDC1200 = 0x1980,

    //48*9个字节
    IFADR_ContactMDCAlias = 0x1A00,

    //48*7个字节
    IFADR_ContactMDC1200 = 0x2A00,

    //48*4个字节
    IFADR_DtmfSystem = 0x2E00,

    //48*4个字节
    IFADR_DtmfContact = 0x3100,

    //50*8个字节
    IFADR_AnalogBook = 0x3500,

    //20个字节
    IFADR_CommonSet = 0x4500,

    //4个字节
    IFADR_CommSetOther = 0x4550,

    //48*3个字节
    IFADR_OneTouchCallMenu = 0x45C0,

    //10个字节
    IFADR_QuickDial = 0x4650,

    //2个字节
    IFADR_RadioFM = 0x4660,

    //128*8个字节
    IFADR_QuickText = 0x4800,

    //64*4个字节
    IFADR_WorkOrder = 0x5480,

    /// <summary>
    /// 16 bytes for the receive settings.
    /// </summary>
    IFADR_RadioReceive = 0x55C0,

    //若干个字节
    IFADR_BasicDMR = 0x55D0,

    //3个字节
    IFADR_EmergInfo = 0x55E0,

    //32*1个字节
    IFADR_AnaEmerg = 0x5600,

    //32*22个字节
    IFADR_DigEmerg = 0x5700,

    /// <summary>
    /// Same span as the read map, up to the roam list.
    /// </summary>
    IFADR_RadioID = 0x5F00,

    //254*32个字节
    IFADR_RoamList = 0x7F00,

    //64*254个字节
    IFADR_RxGroupList = 0xBF00,

    //128*254个字节
    IFADR_ScanList = 0x1DF00,

    //C0 52个字节 包含所有密码
    IFADR_Encrypt = 0x27F00,

    /// <summary>
    /// Ends where the channel records begin, 0x28C00.
    /// </summary>
    IFADR_ChanelList = 0x28700,

    //3000*48个字节
    IFADR_Channel = 0x28C00,

    //256*2个字节
    IFADR_ZoneList = 0xC5000,

    /// <summary>
    /// 64 bytes for each VFO band.
    /// </summary>
    IFADR_BandAVFO = 0xE6340,

    /// <summary>
    /// Band B is followed by the menu-convert flags at 0xE63C0.
    /// </summary>
    IFADR_BandBVFO = 0xE6380,

    //若干个字节
    IFADR_MenuCovertFlag = 0xE63C0,

    /// <summary>
    /// Up to the first call log at 0xE6600.
    /// </summary>
    IFADR_FavoriteContact = 0xE6400,

    /// <summary>
    /// Four call logs in a row, each in a 0x200 slot, which holds their 350 bytes.
    /// </summary>
    IFADR_LastCall = 0xE6600,  //50*7字节  
    IFADR_SentCall = 0xE6800,  //50*7字节  
    IFADR_AnsweredCall = 0xE6A00, //50*7字节  
    IFADR_MissedCall = 0xE6C00, //50*7字节  
    /// <summary>
    /// 256 messages of 64 bytes fill up to 0xEAE00.
    /// </summary>
    IFADR_Message = 0xE6E00,  //256*64字节  

    /// <summary>
    /// This map has no paired Bluetooth list offset, unlike the read map.
    /// </summary>
    IFADR_FeatureAlias = 0xEAE00,

    /// <summary>
    /// Same offset as in the read map.
    /// </summary>
    IFADR_AutoRptFreq = 0xEBE00,
    /// <summary>
    /// Same offset as in the read map.
    /// </summary>
    IFADR_AprsInfo = 0xEC200,

    /// <summary>
    /// 16 bytes before the DMR contact table.
    /// </summary>
    IFADR_InitFlie = 0xEFFF0,
    //联系人DMR表
    IFADR_DigContact = 0xF0000,
}

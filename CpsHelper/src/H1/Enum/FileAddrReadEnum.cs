namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// Byte offsets into the H1 file image, with the comments giving each block's length; each block
/// must end before the next offset starts.
/// </summary>
public enum FileAddrReadEnum
{
    //1个字节
    Addr_RadioType = 0x0000,
    //768字节
    Addr_BandRange = 0x000300,
    //1个字节
    Addr_TotalNum = 0x03B0,

    //48*4个字节
    Addr_Sys2Tone = 0x400,
    //48*10个字节
    Addr_Contact2Tone = 0x600,
    //48*3个字节
    Addr_Feature2Tone = 0xA00,

    //4个字节
    Addr_UserDifined = 0x1000,
    //4个字节
    Addr_Standard5Tone = 0x1020,
    //8个字节
    Addr_Enc5TonePara = 0x1060,
    //8个字节
    Addr_Dec5TonePara = 0x1068,
    //30*16个字节
    Addr_FrameEnc5Tone = 0x1100,
    /// <summary>
    /// This block sits between the 5-tone frame encode block at 0x1100 and decode block at 0x1500,
    /// leaving 0x200 bytes.
    /// </summary>
    Addr_EncList5Tone = 0x1300,
    //30*16个字节
    Addr_Dec5ToneInfo = 0x1500,
    Addr_SysPara5Tone = 0x1700,
    Addr_AlertToneAlias = 0x1800,
    //20*8个字节
    Addr_AlertToneInfo = 0x1880,

    //48*1个字节
    Addr_SysMDC1200 = 0x1980,
    //48*9个字节
    Addr_ContactMDCAlias = 0x1A00,
    //48*7个字节
    Addr_ContactMDC1200 = 0x2A00,

    //48*4个字节
    Addr_DtmfSystem = 0x2E00,
    //48*4个字节
    Addr_DtmfContact = 0x3100,

    //50*8个字节
    Addr_AnalogBook = 0x3500,

    //20个字节
    Addr_CommonSet = 0x4500,
    //4个字节
    Addr_CommSetOther = 0x4550,

    //48*3个字节
    Addr_OneTouchCallMenu = 0x45C0,

    //10个字节
    Addr_QuickDial = 0x4650,
    //2个字节
    Addr_RadioFM = 0x4660,

    //128*8个字节
    Addr_QuickText = 0x4800,

    //64*4个字节
    Addr_WorkOrder = 0x5480,

    /// <summary>
    /// 16 bytes fit here before the basic DMR block at 0x55D0.
    /// </summary>
    Addr_RadioReceive = 0x55C0,

    //若干个字节
    Addr_BasicDMR = 0x55D0,

    //3个字节
    Addr_EmergInfo = 0x55E0,

    //32*1个字节
    Addr_AnaEmerg = 0x5600,
    //32*22个字节
    Addr_DigEmerg = 0x5700,

    /// <summary>
    /// RadioID runs up to the roam list at 0x7F00, a span of 0x2000, which is 8192 bytes.
    /// </summary>
    Addr_RadioID = 0x5F00,

    //254*32个字节
    Addr_RoamList = 0x7F00,

    //64*254个字节
    Addr_RxGroupList = 0xBF00,
    //128*254个字节
    Addr_ScanList = 0x1DF00,

    //C0 52个字节 包含所有密码
    Addr_Encrypt = 0x27F00,

    /// <summary>
    /// The channel list flags take 0x500 bytes before the channel records start at 0x28C00.
    /// </summary>
    Addr_ChanelList = 0x28700,

    //3000*48个字节
    Addr_Channel = 0x28C00,

    //256*2个字节
    Addr_ZoneList = 0xC5000,

    /// <summary>
    /// Band A VFO has 0x40 bytes, up to Band B at 0xE6380.
    /// </summary>
    Addr_BandAVFO = 0xE6340,

    Addr_BandBVFO = 0xE6380,

    //若干个字节
    Addr_MenuCovertFlag = 0xE63C0,

    /// <summary>
    /// Favorite contacts get 0x200 bytes before the call logs start.
    /// </summary>
    Addr_FavoriteContact = 0xE6400,

    /// <summary>
    /// Each call log is 50 records of 7 bytes, that is 350 bytes, inside a 0x200 slot.
    /// </summary>
    Addr_LastCall = 0xE6600,  //50*7字节  
    Addr_SentCall = 0xE6800,  //50*7字节  
    Addr_AnsweredCall = 0xE6A00, //50*7字节  
    Addr_MissedCall = 0xE6C00, //50*7字节  
    /// <summary>
    /// 256 messages of 64 bytes is 0x4000, which ends exactly at 0xEAE00.
    /// </summary>
    Addr_Message = 0xE6E00,  //256*64字节  

    /// <summary>
    /// Feature aliases run to 0xEB200.
    /// </summary>
    Addr_FeatureAlias = 0xEAE00,

    /// <summary>
    /// This read map has an offset that the write map does not.
    /// </summary>
    Addr_BtPairedList = 0xEB200,

    /// <summary>
    /// 0x400 bytes for repeater frequencies, then APRS.
    /// </summary>
    Addr_AutoRptFreq = 0xEBE00,
    /// <summary>
    /// APRS ends before the init flag at 0xEFFF0.
    /// </summary>
    Addr_AprsInfo = 0xEC200,

    /// <summary>
    /// The init flag takes the last 16 bytes before the DMR contact table at 0xF0000.
    /// </summary>
    Addr_InitFlie = 0xEFFF0,
    //联系人DMR表
    Addr_DigContact = 0xF0000,
}

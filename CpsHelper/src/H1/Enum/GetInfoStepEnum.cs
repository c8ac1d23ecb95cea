/*
 * Orders the H1 progress steps: read steps, then write steps, then flash-download commands.
 * Members without initializers count up from Handshake at 0, so each step's value is its position.
 * WriteReadRadioType lands at 44 and WriteBookContact at 85. The explicit flash codes then resume
 * at 0x56 (86) without overlap.
 */
namespace CpsHelper.Spec.H1.Enum;

public enum GetInfoStepEnum
{
    //进度条开始
    Handshake,
    /// <summary>
    /// From here through ReadBookContact, each read step sits 43 below the write step of matching
    /// name, e.g. ReadBookContact 42 and WriteBookContact 85.
    /// </summary>
    ReadRadioType,
    ReadTotalNum,
    ReadChannelList,
    ReadFactoryConfig,

    ReadSys2Tone,
    ReadContact2Tone,
    ReadFeature2Tone,
    ReadFeature2ToneAlias,

    ReadSys5Tone,
    ReadToneAlias,
    ReadToneInfo,

    ReadSysMDC1200,
    ReadContactMDC1200,

    ReadCallInfoMDC1200,

    ReadSysDTMF,
    ReadContactDTMF,

    ReadAnalogBook,
    ReadCommonSet,

    ReadOneTouchCall,
    ReadFMChannel,

    ReadQuickText,

    ReadWorkerOrder,

    ReadFMConfig,
    ReadDMRBasic,
    ReadLoneWorkManDown,

    ReadAnaEmgSys,
    ReadDigEmgSys,
    ReadRadioId,
    ReadRoamList,
    ReadRxGroupList,

    ReadScanList,
    ReadEncrypt,
    ReadChannelInfo,

    ReadZoneList,

    ReadBandAVFO,
    ReadBandBVFO,
    ReadMenuConvert,
    ReadFavoriteContact,

    ReadAutoRptFreq,
    ReadAprsInfo,

    ReadDMRContact,
    ReadBookContact,
    /// <summary>
    /// ReadOverComand (43) follows the last read step and has no write counterpart.
    /// </summary>
    ReadOverComand,
    //读取信息层结束

    //写入信息层开始
    WriteReadRadioType,
    WriteTotalNum,
    WriteChannelList,
    WriteFactoryConfig,

    WriteSys2Tone,
    WriteContact2Tone,
    WriteFeature2Tone,
    WriteFeature2ToneAlias,

    WriteSys5Tone,
    WriteToneAlias,
    WriteToneInfo,

    WriteSysMDC1200,
    WriteContactMDC1200,

    WriteCallInfoMDC1200,

    WriteSysDTMF,
    WriteContactDTMF,

    WriteAnalogBook,
    WriteCommonSet,

    WriteOneTouchCall,
    WriteFMChannel,

    WriteQuickText,

    WriteWorkerOrder,

    WriteFMConfig,
    WriteDMRBasic,
    WriteLoneWorkManDown,

    WriteAnaEmgSys,
    WriteDigEmgSys,
    WriteRadioId,
    WriteRoamList,
    WriteRxGroupList,

    WriteScanList,
    WriteEncrypt,
    WriteChannelInfo,

    WriteZoneList,

    WriteBandAVFO,
    WriteBandBVFO,
    WriteMenuConvert,
    WriteFavoriteContact,

    WriteAutoRptFreq,
    WriteAprsInfo,

    WriteDMRContact,
    WriteBookContact,
    //flash download
    FlashDown_StartLink = 0x56,   //start link with device  
    FlashRadioTypeInfo = 0x57,       //读取写入包信息并比较  
    FlashDownLoad_EarseCommand = 0x58,  //发起擦除命令  
    FlashDownLoad_WriteDataFrame = 0x59,  //向设备写入数据包，如果包内容全部为0xff，则设备擦除相应的数据包  
    FlashDownLoad_ProgramEnd = 0x5A,   //反馈写结束句  
    FlashDownLoad_StartFlashToWork = 0x5B,  //运行程序  
}

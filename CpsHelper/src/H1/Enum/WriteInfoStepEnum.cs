/*
 * Numbers the H1 write steps 0x00 to 0x29 without gaps, in the same order as the write block of
 * GetInfoStepEnum. Each value there is 44 above the value here, e.g. WriteTotalNum is 0x01 here
 * and 45 there.
 */
namespace CpsHelper.Spec.H1.Enum;

public enum WriteInfoStepEnum
{
    /// <summary>
    /// ReadRadioType here matches WriteReadRadioType (44) in GetInfoStepEnum.
    /// </summary>
    ReadRadioType = 0x00,
    WriteTotalNum = 0x01,
    WriteChannelList = 0x02,
    WriteFactoryConfig = 0x03,

    WriteSys2Tone = 0x04,
    WriteContact2Tone = 0x05,
    WriteFeature2Tone = 0x06,
    WriteFeature2ToneAlias = 0x07,

    WriteSys5Tone = 0x08,
    WriteToneAlias = 0x09,
    WriteToneInfo = 0x0A,

    WriteSysMDC1200 = 0x0B,
    WriteContactMDC1200 = 0x0C,
    WriteCallInfoMDC1200 = 0x0D,

    WriteSysDTMF = 0x0E,
    WriteContactDTMF = 0x0F,

    WriteAnalogBook = 0x10,
    WriteCommonSet = 0x11,

    WriteOneTouchCall = 0x12,
    WriteFMChannel = 0x13,

    WriteQuickText = 0x14,

    WriteWorkerOrder = 0x15,

    WriteFMConfig = 0x16,
    WriteDMRBasic = 0x17,
    WriteLoneWorkManDown = 0x18,

    WriteAnaEmgSys = 0x19,
    WriteDigEmgSys = 0x1A,
    WriteRadioId = 0x1B,
    WriteRoamList = 0x1C,
    WriteRxGroupList = 0x1D,
    WriteScanList = 0x1E,

    WriteEncrypt = 0x1F,
    WriteChannelInfo = 0x20,

    WriteZoneList = 0x21,

    WriteBandAVFO = 0x22,
    WriteBandBVFO = 0x23,
    WriteMenuConvert = 0x24,
    WriteFavoriteContact = 0x25,

    WriteAutoRptFreq = 0x26,
    WriteAprsInfo = 0x27,

    WriteDMRContact = 0x28,
    /// <summary>
    /// A new step must be appended in both enums to keep the 44 offset.
    /// </summary>
    WriteBookContact = 0x29,
}

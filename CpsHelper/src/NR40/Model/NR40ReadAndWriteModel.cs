using System.Collections.Generic;
using System.Runtime.InteropServices;
using CpsHelper.Spec.NR40.Util;
using static CpsHelper.Spec.NR40.Model.NR40NewDataModel;

namespace CpsHelper.Spec.NR40.Model;

/// <summary>
/// Lengths of the NR40 programming items and the flash download commands. An item's length is
/// read by name, "&lt;item&gt;NewPageLen" after the NewCloneTypeEnum member (field, property or
/// method, see NR40NewWriteUtil.GetCurrentStepPageCount). Fixed items take the marshalled size of
/// their block in NewProgramData; list items take the record size times the count in
/// NewTotalNumInfo, so NewTotalNumInfo must hold the totals before those lengths are used.
/// </summary>
public class NR40ReadAndWriteModel
{
    public StGroupNumberInfo NewTotalNumInfo { get; set; }

    public int CommHeadNewPageLen = 14;
    public int ModeInfoNewPageLen = Marshal.SizeOf<ModelInfomation>();
    public int VerInfoNewPageLen = Marshal.SizeOf<VerInfomation>();
    public int GroupNumberInfoNewPageLen = Marshal.SizeOf<StGroupNumberInfo>();
    public int CommSettingNewPageLen = Marshal.SizeOf<CommonSetting>();
    public int ChannelDataNewPageLen = Marshal.SizeOf<ChannelData>();
    public int VFOChannelDataNewPageLen = Marshal.SizeOf<VFOChannelData>();
    public int WorkAloneNewPageLen = Marshal.SizeOf<StEmergencyInfo>();
    public int BasicDMRNewPageLen = Marshal.SizeOf<StBasicDMR>();

    public int ZoneDataNewPageLen()
    {
        return Marshal.SizeOf<StZone>() * NewTotalNumInfo.Zone_SUM;
    }

    public int ScanDataNewPageLen()
    {
        return Marshal.SizeOf<StSCAN>() * NewTotalNumInfo.ScanList_SUM;
    }

    public int EmergencyDataNewPageLen()
    {
        return Marshal.SizeOf<StDigitEmergency>() * NewTotalNumInfo.EmgSys_SUM;
    }

    public int RadioIDDataNewPageLen()
    {
        return Marshal.SizeOf<StRadioID>() * NewTotalNumInfo.RadioIDList_SUM;
    }

    public int ConcatDataNewPageLen()
    {
        return Marshal.SizeOf<StContactDMR>() * NewTotalNumInfo.DmrContact_SUM;
    }

    public int RxGroupListDataNewPageLen()
    {
        return Marshal.SizeOf<StRxGroupList>() * NewTotalNumInfo.RxGroupsCall_SUM;
    }

    public int EncryptListDataNewPageLen()
    {
        return Marshal.SizeOf<StEncrypt>() * NewTotalNumInfo.Encrypt_SUM;
    }

    public int QuickTextDataNewPageLen()
    {
        return Marshal.SizeOf<StQuickText>() * NewTotalNumInfo.QuickText_SUM;
    }

    public int OneTouchCallNewPageLen()
    {
        return Marshal.SizeOf<StOneTouchCallMenu>() * NewTotalNumInfo.OneTouchCall_SUM;
    }

    // Flash download: the same "0223ebf0" command family as the H1 bootloader.
    public byte[] FirmWareVersion = new byte[8];
    public string FlashDownLoad_EarseCommandStr = "0223ebf045524153450d";
    public int FlashDownLoad_EarseCommandLen = 12;
    public int FlashDownLoad_AddrWidth = 4;
    public int FlashDownLoad_McuPageNum = 2048;
    public List<DataStructure> HexDataList { get; set; } = new List<DataStructure>();
    public int FlashDownLoad_WriteDataFrameLen = 1;
    public string FlashDownLoad_ProgramEndStr = "0223ebf045590d";
    public int FlashDownLoad_ProgramEndLen = 1;
    public string FlashDownLoad_StartFlashToWorkStr = "0223ebf0464c4153480d";
    public int FlashDownLoad_StartFlashToWorkLen = 2;

    public string FlashDownLoad_WriteDataFrameStr(int WidthAddr, int PageNum, DataStructure DataFrame)
    {
        return FlashDownLoadUtil.GetFlashDownLoad_WriteDataFrameStr(WidthAddr, PageNum, DataFrame);
    }
}

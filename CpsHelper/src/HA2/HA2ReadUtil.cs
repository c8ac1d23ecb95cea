/*
 * Builds the HA2 editor's data from one of two sources: a saved JSON configuration file, or a raw
 * memory image read from the radio. Each source produces a Hashtable whose string keys map to one
 * settings object or one list of entries per section. The device path maps the byte image onto one
 * struct, then hands each section to a getter that unpacks bit fields, scales frequencies and
 * resolves slot numbers against the channel and zone tables. Most list sections share one layout
 * (a count, a list of slot numbers and an info table), and each list getter skips positions that
 * fall outside those arrays. The class holds no fields, so its methods need no set-up order;
 * GetHA2File separately reads a tuning file into its own model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CpsHelper.Spec.HA2.Model;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;

namespace CpsHelper.Spec.HA2;

/// <summary>
/// Two helpers keep the default private access: GetChInfoByChBytes, an extension used by
/// GetChannelList, and GetHomeCh, used by GetSettingsData.
/// </summary>
public static class HA2ReadUtil
{
    /// <summary>
    /// 读取配置文件
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static Hashtable ReadJsonFile_HA2Cps(string filePath)
    {
        // The keys filled here must match the ones GetProgramData writes, so a file and a device
        // read give the same shape.
        Hashtable ht = new Hashtable();
        // Any failure in this block goes to the catch, which replaces whatever was read so far
        // with default objects. Failures include a missing file, unparseable JSON, or a root that
        // is not a JSON object.
        try
        {
            JObject oJson = new JObject();
            using (StreamReader file = File.OpenText(filePath))
            {
                using (JsonTextReader reader = new JsonTextReader(file))
                {
                    // JToken.ReadFrom reads one complete token, and the cast then requires the
                    // file's root to be an object, so a file whose root is an array fails here and
                    // falls back to the defaults.
                    oJson = (JObject)JToken.ReadFrom(reader);
                }
            }
            // Each GetItem call takes the table and the parsed root, and its result is assigned
            // back to ht, so every call works on the table returned by the one before it, one call
            // per section key.
            ht = (Hashtable)CommUtil.GetItem<HA2_Para>(ht, "HA2_ParaData", oJson);
            ht = CommUtil.GetItem<HA2_Settings>(ht, "HA2_SettingsData", oJson);
            ht = CommUtil.GetItem<List<HA2_Zone>>(ht, "HA2_ZoneData", oJson);
            //模拟频率道数据
            ht = CommUtil.GetItem<List<HA2_Channel>>(ht, "HA2_ChannelData", oJson);
            ht = CommUtil.GetItem<List<HA2_Scan>>(ht, "HA2_ScanData", oJson);
            ht = CommUtil.GetItem<List<HA2_VFOScan>>(ht, "HA2_VFOScanData", oJson);
            ht = CommUtil.GetItem<List<HA2_Emer>>(ht, "HA2_EmerData", oJson);
            ht = CommUtil.GetItem<List<HA2_FM>>(ht, "HA2_FMData", oJson);
            ht = CommUtil.GetItem<HA2_DTMFComm>(ht, "HA2_DTMFComm", oJson);
            ht = CommUtil.GetItem<List<HA2_DTMF>>(ht, "HA2_DTMFData", oJson);
            ht = CommUtil.GetItem<List<HA2_NOAA>>(ht, "HA2_NOAAData", oJson);
            // HA2_VFOScanData is requested twice; the second call reads the same key again.
            ht = CommUtil.GetItem<List<HA2_VFOScan>>(ht, "HA2_VFOScanData", oJson);
            // The analog APRS settings go under HA2_AnaAprs, the same key GetProgramData uses for
            // the result of GetAprsSimulat.
            ht = CommUtil.GetItem<HA2_AprsParams>(ht, "HA2_AprsParams", oJson);
            ht = CommUtil.GetItem<HA2_AprsSimulate>(ht, "HA2_AnaAprs", oJson);
            ht = CommUtil.GetItem<HA2_GPSSetting>(ht, "HA2_GPSSetting", oJson);
            ht = CommUtil.GetItem<List<HA2_RadioAlias>>(ht, "HA2_RadioAliasData", oJson);
            // The US and EU channel tables reuse the HA2_Channel type of the main channel list
            // under keys of their own.
            ht = CommUtil.GetItem<List<HA2_Channel>>(ht, "HA2_USChannelData", oJson);
            ht = CommUtil.GetItem<List<HA2_Channel>>(ht, "HA2_EUChannelData", oJson);
        }
        catch (Exception)
        {
            // Clearing first matters because Hashtable.Add throws on a key already present;
            // without it, a section read before the failure would make the matching Add below
            // throw from inside the catch.
            ht.Clear();
            // Each section gets a freshly constructed object or an empty list, so after a failed
            // load callers find a non-null value under every key.
            ht.Add("HA2_ParaData", new HA2_Para());
            ht.Add("HA2_SettingsData", new HA2_Settings());
            // The fallback for zones is an empty list, matching the list the normal read stores
            // under this key.
            ht.Add("HA2_ZoneData", new List<HA2_Zone>());
            ht.Add("HA2_ChannelData", new List<HA2_Channel>());
            ht.Add("HA2_ScanData", new List<HA2_Scan>());
            ht.Add("HA2_EmerData", new List<HA2_Emer>());
            ht.Add("HA2_FMData", new List<HA2_FM>());
            ht.Add("HA2_DTMFData", new List<HA2_DTMF>());
            ht.Add("HA2_DTMFComm", new HA2_DTMFComm());
            ht.Add("HA2_NOAAData", new List<HA2_NOAA>());
            ht.Add("HA2_VFOScanData", new List<HA2_VFOScan>());
            ht.Add("HA2_AprsParams", new HA2_AprsParams());
            ht.Add("HA2_AnaAprs", new HA2_AprsSimulate());
            ht.Add("HA2_GPSSetting", new HA2_GPSSetting());
            ht.Add("HA2_RadioAliasData", new List<HA2_RadioAlias>());
            ht.Add("HA2_USChannelData", new List<HA2_Channel>());
            ht.Add("HA2_EUChannelData", new List<HA2_Channel>());
        }

        // On success the table holds whatever the GetItem calls stored; on failure it holds
        // exactly the seventeen default entries added in the catch.
        return ht;
    }

    /// <summary>
    /// 读取机器数据
    /// </summary>
    /// <param name="dataBytes"></param>
    /// <returns></returns>
    public static Hashtable GetProgramData(byte[] dataBytes)
    {
        // Keys use the same names as the file read so downstream code can take either table, and
        // since Hashtable.Add throws on a repeated key, each key is added once here.
        var ret = new Hashtable();
        // The whole image is mapped onto one struct starting at offset 0, so the byte layout must
        // match HA2DataModel.ProgramData exactly.
        var programData = CommUtil.ByteArrayToStruct<HA2DataModel.ProgramData>(dataBytes, 0);

        // Several getters receive chData alongside their own section because stored channel
        // references are checked against the length of the channel slot list; the zone table is
        // passed where home channels must be looked up inside a zone.
        ret.Add("HA2_ParaData",
            GetParaModel(programData.radioInfo, programData.radioVer, programData.settingData));
        ret.Add("HA2_SettingsData",
            GetSettingsData(programData.settingData, programData.zoneData, programData.chData));
        ret.Add("HA2_ZoneData", GetZoneList(programData.zoneData, programData.chData));
        // The channel list is assembled from two sections, VFO channels first and memory channels
        // after them, so it is not in memory-slot order alone.
        ret.Add("HA2_ChannelData", GetChannelList(programData.vfoCHData, programData.chData));
        ret.Add("HA2_ScanData", GetScanList(programData.scanData, programData.chData));
        ret.Add("HA2_EmerData", GetAlarmList(programData.alarmData, programData.chData));
        ret.Add("HA2_FMData", GetFMList(programData.fMData));
        // The DTMF section is read twice: once for the shared DTMF settings block and once for the
        // list of DTMF entries.
        ret.Add("HA2_DTMFComm", GetDTMFComm(programData.dTMFData));
        ret.Add("HA2_DTMFData", GetDTMFList(programData.dTMFData));
        ret.Add("HA2_NOAAData", GetNOAAList(programData.nOAAData));
        ret.Add("HA2_VFOScanData", GetVFOScanList(programData.vfoScanData));
        ret.Add("HA2_AprsParams", GetAprsParams(programData.aprsData));
        ret.Add("HA2_AnaAprs", GetAprsSimulat(programData.aprsData));
        ret.Add("HA2_GPSSetting", GetGpsSetting(programData.gpsSettingData));
        ret.Add("HA2_RadioAliasData", GetRadioAliasList(programData.radioAliasData));

        // A device read adds no HA2_USChannelData or HA2_EUChannelData key; those keys appear only
        // in a table loaded from file.
        return ret;
    }

    /// <summary>
    /// 获取电台基本信息
    /// </summary>
    /// <param name="radioInfo"></param>
    /// <param name="radioVer"></param>
    /// <param name="settingData"></param>
    /// <returns></returns>
    public static HA2_Para GetParaModel(HA2DataModel.RadioInfo radioInfo, HA2DataModel.RadioVer radioVer,
        HA2DataModel.SettingData settingData)
    {
        return new HA2_Para
        {
            MachineCode = radioInfo.ModelNumber.BytesToStr(),
            FirmwareVersion =
                "V" + radioInfo.HardwareVersion.BytesToStr(0, 1) + "." + radioInfo.HardwareVersion.BytesToStr(1, 1),
            SerialNumber = radioInfo.SerialNumber.BytesToStr(),
            FrequencyStart = (decimal)radioInfo.FreqMin / 1000000,
            FrequencyEnd = (decimal)radioInfo.FreqMax / 1000000,
            SaleArea = radioInfo.SaleTerr >> 8,
            DigitalMode = radioInfo.RadioMode & 0xf0,
            AnalogMode = radioInfo.RadioMode & 0x0f,
            DataVer = Convert.ToString(radioVer.DataVer[1], 10) + "." +
                      Convert.ToString(radioVer.DataVer[0], 10).PadLeft(2, '0'),
            SofawareVer =
                $"V{Convert.ToInt32(radioVer.SoftVer[0])}.{Convert.ToInt32(radioVer.SoftVer[1]).ToString().PadLeft(2, '0')}.{Convert.ToInt32(radioVer.SoftVer[2]).ToString().PadLeft(2, '0')}.{Convert.ToInt32(radioVer.SoftVer[3]).ToString().PadLeft(3, '0')}",
            LMTVer = radioVer.SoftVer[0] >= 1 && radioVer.SoftVer[1] >= 0 && radioVer.SoftVer[2] > 6 ? 1 : 0,
        };
    }

    /// <summary>
    /// 获取系统配置信息
    /// </summary>
    /// <param name="settingData"></param>
    /// <returns></returns>
    public static HA2_Settings GetSettingsData(HA2DataModel.SettingData settingData,
                                               HA2DataModel.ZoneData zoneData,
                                               HA2DataModel.ChannelData channelData)
    {
        // Most fields come from single bytes holding packed values. PowerSaving 0x35 gives
        // BatteryDelayTime 3 and BatteryMode 5. AGCSpk 0xA5 gives AGCGain 5 from its top three
        // bits and AGCThreshold 5 from its low five. IsScreenLight and IsProhibitFMReceive are
        // true when their bit is clear. Each HomeNPwrupZone keeps the zone in its low twelve bits
        // and the power-on value in its top four, so 0x1002 gives zone 2 and PowerOn 1.
        // TailElimination 0x07 gives the switch on and value 3. RadioId is two bytes, high byte
        // first: [0x01, 0x02] gives 258.
        var model = new HA2_Settings
        {
            // 读
            Pwd_Read = ZentaRo.Utils.DataConvertUtil.BytesToPassword(settingData.ReadPwd, 0, settingData.ReadPwd.Length, settingData.ReadPwd.Length),
            // 写
            Pwd_Write = ZentaRo.Utils.DataConvertUtil.BytesToPassword(settingData.WritePwd, 0, settingData.WritePwd.Length, settingData.WritePwd.Length),
            // 开机密码
            Pwd_PowerOn = ZentaRo.Utils.DataConvertUtil.BytesToPassword(settingData.PowerOnPwd, 0, settingData.PowerOnPwd.Length, settingData.PowerOnPwd.Length),
            // 静噪等级
            SquelchLevel = (int)settingData.SqlModeflag,
            // 屏保时间
            BatteryDelayTime = (settingData.PowerSaving & 0xf0) >> 4,
            // 节电模式
            BatteryMode = (settingData.PowerSaving & 0x0f),
            ShortPress_TK = (int)settingData.TK1_Short,
            LongPress_TK = (int)settingData.TK1_Long,
            ShortPress_SK1 = (int)settingData.SK1_Short,
            LongPress_SK1 = (int)settingData.SK1_Long,
            ShortPress_SK2 = (int)settingData.SK2_Short,
            LongPress_SK2 = (int)settingData.SK2_Long,
            PressTime = (int)settingData.Is_LongTime,
            IsKeyLock = Convert.ToBoolean((settingData.KeyBoardLock & 0x01)),
            IsChannelKnobLock = Convert.ToBoolean((settingData.KeyBoardLock & 0b10000000)),
            IsSideKeyLock = Convert.ToBoolean((settingData.KeyBoardLock & 0b01000000)),
            IsPanelLock = Convert.ToBoolean((settingData.KeyBoardLock & 0b00100000)),
            KeyLockMode = (settingData.KeyBoardLock & 0b00000010) >> 1,
            IsWx_Scan = Convert.ToBoolean((settingData.FuncSwitch1 & 0b10000000) >> 7),
            IsAGC = Convert.ToBoolean((settingData.FuncSwitch1 & 0b01000000) >> 6),
            IsRTC = Convert.ToBoolean((settingData.FuncSwitch1 & 0b00100000) >> 5),
            IsDisplayBatteryLevel = Convert.ToBoolean((settingData.FuncSwitch1 & 0b00010000) >> 4),
            IsBatterLevelReport = Convert.ToBoolean((settingData.FuncSwitch1 & 0b00001000) >> 3),
            IsLowBatteryReminder = Convert.ToBoolean((settingData.FuncSwitch1 & 0b00000100) >> 2),//上位机低电提示选择框
            StunMode = (settingData.FuncSwitch1 & 0b00000011),
            IsVoicePrompts = Convert.ToBoolean((settingData.FuncSwitch2 & 0b10000000) >> 7),
            IsTouchTone = Convert.ToBoolean((settingData.FuncSwitch2 & 0b01000000) >> 6),
            IsTransmissionEndTone = Convert.ToBoolean((settingData.FuncSwitch2 & 0b00100000) >> 5),
            IsSwitchVFO_Channel = Convert.ToBoolean((settingData.FuncSwitch2 & 0b00010000) >> 4),
            IsScreenLight = !Convert.ToBoolean((settingData.FuncSwitch2 & 0b00001000) >> 3),
            IsProhibitFMReceive = !Convert.ToBoolean((settingData.FuncSwitch2 & 0b00000100) >> 2),
            RogerBeep = (settingData.FuncSwitch2 & 0b00000011),
            //开机自动显示区域
            BandA_SpecifyZone = settingData.Home1PwrupZone & 0x0fff,
            BandA_SpecifyChannel = GetHomeCh((settingData.Home1PwrupZone & 0x0fff), settingData.Home1PwrupChnl, zoneData, channelData),
            //开机是否显示LOGO
            BandA_PowerOn = (settingData.Home1PwrupZone & 0xf000) >> 12,
            RelayTailDelayTime = (int)settingData.RelayTailDelay,
            MIC = (int)settingData.MICSpk,
            AGCGain = (settingData.AGCSpk & 0b11100000) >> 5,
            AGCThreshold = (settingData.AGCSpk & 0b00011111),
            SceneMode = (int)settingData.SceneMode,
            ShutDown_Auto = (int)settingData.AutoOFF,
            MenuExitDelayTime = (int)settingData.MenuOutTime,
            Vox_Threshold = (settingData.VoxSetting & 0b11110000) >> 4,
            Vox_DelayTime = (settingData.VoxSetting & 0b0001111),
            //开机默认显示的波段
            BandIndex = (settingData.FunUISetting & 0b00001100) >> 2,
            ChannelDisplay = (settingData.FunUISetting & 0b00000011),
            BandB_SpecifyZone = (settingData.Home2PwrupZone & 0x0fff),
            //开机显示的频道
            BandB_SpecifyChannel = GetHomeCh((settingData.Home2PwrupZone & 0x0fff), settingData.Home2PwrupChnl, zoneData, channelData),
            BandB_PowerOn = (settingData.Home2PwrupZone & 0xf000) >> 12,
            BandC_SpecifyZone = (settingData.Home3PwrupZone & 0x0fff),
            BandC_SpecifyChannel = GetHomeCh((settingData.Home3PwrupZone & 0x0fff), settingData.Home3PwrupChnl, zoneData, channelData),
            BandC_PowerOn = (settingData.Home3PwrupZone & 0xf000) >> 12,
            BandA_ChannelType = (settingData.HomeChType & 0x01),
            BandB_ChannelType = (settingData.HomeChType & 0b00000010) >> 1,
            BandC_ChannelType = (settingData.HomeChType & 0b00000100) >> 2,
            FreStep = (int)settingData.StepFre,
            Language = (int)settingData.Language,
            BacklightBrightness = (settingData.blLight & 0xf0) >> 4,
            BacklightTime = (settingData.blLight & 0x0f),
            NOAAChannel = (int)settingData.WXChannel,
            CallTone = (int)settingData.CallTone,
            SpreadSpectrumMode = (int)settingData.SpreadSpectrumMode,
            Region = (int)settingData.SaleArea,
            TailEliminationSwitch = Convert.ToBoolean(settingData.TailElimination & 0b00000001),
            TailElimination = (settingData.TailElimination & 0b11111110) >> 1,
            SingleTone = (int)settingData.SingleTone,
            IsNR = Convert.ToBoolean((settingData.FuncSwitch3 & 0b10000000)),
            IsVox = Convert.ToBoolean((settingData.FuncSwitch3 & 0b01000000)),
            IsGlobalAudioOff = Convert.ToBoolean((settingData.FuncSwitch3 & 0b00100000)),
            IsBlueTooth = Convert.ToBoolean((settingData.FuncSwitch3 & 0b00010000)),
            BlueToothBTMode = (settingData.FuncSwitch3 & 0b00001000) >> 3,
            AviationFreqRx = Convert.ToBoolean((settingData.FuncSwitch3 & 0b00000100)),
            FMCHType = (settingData.FuncSwitch3 & 0b00000010) >> 1,
            AliasSwitch = Convert.ToBoolean((settingData.FuncSwitch3 & 0b00000001)),
            ScanList = (int)settingData.ScanList,
            AlarmList = (int)settingData.AlarmList,
            DTMFList = (int)settingData.DTMFList,
            RadioId = ((settingData.RadioId[0] & 0xff) << 8 | (settingData.RadioId[1] & 0xff)),
            RadioIdStr = ((settingData.RadioId[0] & 0xff) << 8 | (settingData.RadioId[1] & 0xff)).ToString(),
            GroupCallId = (int)settingData.GroupCallId,
            AllCallId = (int)settingData.AllCallId,
            RadioName = Encoding.UTF8.GetString(settingData.RadioAlias),
            PTTAliasTxMode = (int)settingData.PTTIDTxMode,
            BatteryDisplayMode = (int)settingData.BatteryDisplayMode,
            TxFreqCloned = (decimal)settingData.TxFreqClone,
            CTC1 = (decimal)settingData.CTC1,
            CTC2 = (decimal)settingData.CTC2,
            CTC3 = (decimal)settingData.CTC3,
            CTC4 = (decimal)settingData.CTC4,
            CTC5 = (decimal)settingData.CTC5,
            CTC6 = (decimal)settingData.CTC6,
            DPL1 = (int)settingData.DPL1,
            DPL2 = (int)settingData.DPL2,
            DPL3 = (int)settingData.DPL3,
            DPL4 = (int)settingData.DPL4,
            DPL5 = (int)settingData.DPL5,
            DPL6 = (int)settingData.DPL6,
            FMChNum = (int)settingData.FMChNum,
            RadioAliasIndex = (int)settingData.RadioAliasNum,
            TimeZone = (int)settingData.TimeZone,
            BTInMic = Convert.ToBoolean((settingData.FuncSwitch4 & 0b10000000)),
            BTInSpk = Convert.ToBoolean((settingData.FuncSwitch4 & 0b01000000)),
            BTMode = (settingData.FuncSwitch4 & 0b00100000) >> 5,
            ScanLEDSwitch = Convert.ToBoolean((settingData.FuncSwitch4 & 0b00001000)),
            UpKey_Long = (int)settingData.UpKey_Long,
            DownKey_Long = (int)settingData.DownKey_Long,
        };
        // GetHomeCh returns null when the home zone is invalid; the band then falls back to zone
        // 0x0fff. Band A gets channel 0 and bands B and C get channel 3.
        if (model.BandA_SpecifyChannel == null)
        {
            // GetHomeCh returns null only when ChList is null with zone 0x0fff, when the zone
            // position is at or beyond ZoneList's length, or when the ZoneList entry points past
            // zoneInfo.
            model.BandA_SpecifyZone = 0x0fff;
            model.BandA_SpecifyChannel = 0;
        }
        if (model.BandB_SpecifyChannel == null)
        {
            model.BandB_SpecifyZone = 0x0fff;
            model.BandB_SpecifyChannel = 3;
        }
        if (model.BandC_SpecifyChannel == null)
        {
            model.BandC_SpecifyZone = 0x0fff;
            model.BandC_SpecifyChannel = 3;
        }
        // Band mode (bits 4-6) and the default band index together pick one of four selections:
        // mode 1 with band 0 gives 0, mode 3 with band 0 gives 2, mode 2 with band 1 gives 1, and
        // anything else gives 3.
        var bandMode = (settingData.FunUISetting & 0b01110000) >> 4;
        // Example: FunUISetting 0x34 has bits 4-6 equal to 3 and BandIndex (bits 2-3) equal to 1;
        // mode 3 needs band 0, so the result is 3. With 0x30 the band index is 0 and the result is
        // 2.
        model.BandSelection = bandMode == 1 && model.BandIndex == 0 ? 0
            : bandMode == 3 && model.BandIndex == 0 ? 2
            : bandMode == 2 && model.BandIndex == 1 ? 1 : 3;
        return model;
    }


    /// <summary>
    /// 获取区域列表
    /// </summary>
    /// <param name="zoneData"></param>
    /// <param name="channelData"></param>
    /// <returns></returns>
    public static List<HA2_Zone> GetZoneList(HA2DataModel.ZoneData zoneData,
                                             HA2DataModel.ChannelData channelData)
    {
        // Example: ZoneNum 2 with ZoneList [5, 1] reads zone 5 first. If its ChannelNum is 3 and
        // Channel_Num starts [7, 2, 4], the entry has AreaSheetIndex 0, AreaNum 5 and channels [2,
        // 4, 7]. Skipped positions still advance i, so AreaSheetIndex can have gaps.
        var lst = new List<HA2_Zone>();
        // ZoneNum sets how many list positions are read; a position or zone number beyond the
        // arrays is skipped instead of throwing.
        for (int i = 0; i < zoneData.ZoneNum; i++)
        {
            if (i >= zoneData.ZoneList.Length) continue;
            var idx = zoneData.ZoneList[i];
            if (idx >= zoneData.zoneInfo.Length) continue;
            HA2DataModel.ZoneInfo zinfo = zoneData.zoneInfo[idx];
            // Every zone that is added is marked with status true; zones rejected by the range
            // checks are not added at all, so no entry from this method carries false.
            var zoneModel = new HA2_Zone()
            {
                AreaSheetIndex = i,
                AreaNum = idx,
                AreaSheeStatus = true,
                AreaSheetName = zinfo.Alias.BytesToStr(0, 8),
                AreaChannelCount = zinfo.ChannelNum,
                AreaChannelList = new List<int>(),
            };
            // Channel numbers are sorted ascending, so the order stored in the radio is not kept,
            // and the count is reset to the number actually taken.
            zoneModel.AreaChannelList = zinfo.Channel_Num.Take(zinfo.ChannelNum).Select(l => (int)l).Order().ToList();
            // Take stops at the end of Channel_Num when the stored count is larger, so a stored
            // ChannelNum of 40 over an array of 32 elements would leave 32 here.
            zoneModel.AreaChannelCount = zoneModel.AreaChannelList.Count;
            lst.Add(zoneModel);
        }
        return lst;
    }

    /// <summary>
    /// 获取信道列表（模拟）
    /// </summary>
    /// <param name="vfoChannelData"></param>
    /// <param name="channelData"></param>
    /// <returns></returns>
    public static List<HA2_Channel> GetChannelList(HA2DataModel.VFOChannelData vfoChannelData,
                                                   HA2DataModel.ChannelData channelData)
    {
        // Example: with 100 entries in channelData.ChList and VFO ChList [0, 1], the VFO entries
        // get ChNum 100 and 101 with sheet indexes 0 and 1, and the first memory entry gets sheet
        // index 2.
        var lst = new List<HA2_Channel>();

        // VFO channels come first in the list and are numbered after all memory channels: ChNum is
        // the memory list length plus the VFO slot number.
        for (int i = 0; i < vfoChannelData.ChList.Length; i++)
        {
            var item = new HA2_Channel();
            item.ChannelSheetIndex = i;
            
            // This branch never runs, because the loop already stops at ChList.Length.
            if (i >= vfoChannelData.ChList.Length)
            {
                item.ChNum = channelData.ChList.Length + i;
                lst.Add(item);
                continue;
            }
            
            var idx = channelData.ChList.Length + vfoChannelData.ChList[i];
            item.ChNum = idx;
            item.ChannelStatus = true;

            // A slot pointing past the info table is still listed, marked active but with no
            // channel fields.
            if (vfoChannelData.ChList[i] >= vfoChannelData.channelInfo.Length) { lst.Add(item); continue; }

            // The call fills item in place; passing true switches the transmit frequency to the
            // rule based on the receive frequency and the offset.
            var v = item.GetChInfoByChBytes(vfoChannelData.channelInfo[vfoChannelData.ChList[i]], true);
            lst.Add(item);
        }

        // Memory channels follow, with sheet indexes continuing after the VFO entries. Entries
        // whose slot or info index is out of range are dropped, so sheet indexes can have gaps.
        for (int i = 0; i < channelData.ChNum; i++)
        {
            var item = new HA2_Channel();
            item.ChannelSheetIndex = vfoChannelData.ChList.Length + i;
            if (i >= channelData.ChList.Length) continue;
            var idx = channelData.ChList[i];
            // Memory entries keep the stored slot number as ChNum, while VFO entries are offset by
            // the memory list length, so the two ranges stay apart as long as slot numbers are
            // below that length.
            item.ChNum = idx;
            item.ChannelStatus = true;
            // ChNum holds the same value as ChList[i], so this check guards the channelInfo index
            // used on the next line.
            if (item.ChNum >= channelData.channelInfo.Length) continue;
            // Memory entries use the default IsVFO of false, so LaunchFre comes straight from the
            // stored TxFreq.
            var v = item.GetChInfoByChBytes(channelData.channelInfo[channelData.ChList[i]]);
            lst.Add(item);
        }
        return lst;
    }

    /// <summary>
    /// 获取扫描列表
    /// </summary>
    /// <param name="scanData"></param>
    /// <param name="channelData"></param>
    /// <returns></returns>
    public static List<HA2_Scan> GetScanList(HA2DataModel.ScanData scanData,
                                             HA2DataModel.ChannelData channelData)
    {
        // Example: ScanNum 3 with ScanList starting [2, 0, 9] and four scanInfo entries yields
        // entries from info 2 and 0 with sheet indexes 0 and 1, while position 2 is dropped
        // because 9 is past the table.
        var lst = new List<HA2_Scan>();
        for (int i = 0; i < scanData.ScanNum; i++)
        {
            var item = new HA2_Scan();
            item.ScanSheetIndex = i;
            if (i >= scanData.ScanList.Length) continue;
            // ScanNum is a nullable value, which is why the info lookup below reads .Value after
            // the range check.
            item.ScanNum = scanData.ScanList[i];
            item.ScanStatus = true;
            if (item.ScanNum >= scanData.scanInfo.Length) continue;

            var info = scanData.scanInfo[item.ScanNum.Value];
            // The alias is cut to twelve bytes and every space is removed, including spaces inside
            // the name, so "My Scan" becomes "MyScan".
            item.ScanSheetName = info.Alias.BytesToStr(0,12).Replace(" ", "");
            // ScanChannelConfig and ScanHangConfig each pack two fields. 0x25 gives
            // SpecifyTransmitChannel 2 and ScanStayConditions 5. A hang byte of 0x38 gives
            // HangTime 3, with IsTalkback true from bit 3.
            item.SpecifyTransmitChannel = (info.ScanChannelConfig & 0xf0) >> 4;
            item.ScanStayConditions = info.ScanChannelConfig & 0x0f;
            item.HangTime = (info.ScanHangConfig & 0xf0) >> 4;
            item.IsTalkback = Convert.ToBoolean(info.ScanHangConfig & 0b00001000);
            // The TransmitChannel rule below falls back to ChList[0] whenever TxChannel is not
            // below the slot list length. With 200 slots, TxChannel 250 or 0xffff both give
            // ChList[0]. An empty ChList makes that read throw out of this method.
            item.ChannelsNum = info.ScanChannel_Num;

            //扫描列表发射信道有可能是65535，表示最小的
            item.TransmitChannel = info.TxChannel < channelData.ChList.Length ? (info.TxChannel == 0xffff ? channelData.ChList[0] : info.TxChannel) : channelData.ChList[0];
            // Priority channels outside the list become 65535, the value used here for none.
            item.PriorityChannel1 = info.P1CH < channelData.ChList.Length ? info.P1CH : 65535;
            // Example: with 200 slots, P2CH 150 is kept and P2CH 300 becomes 65535.
            item.PriorityChannel2 = info.P2CH < channelData.ChList.Length ? info.P2CH : 65535;
            item.ScanMode = info.ScanMode;

            // Scan members keep their stored order and are not sorted, unlike zone channels; Take
            // stops early if ScanChannel_Num exceeds the array.
            item.Channels = info.ScanChannel.Take(info.ScanChannel_Num).Select(l => (int)l).ToList();
            lst.Add(item);
        }
        return lst;
    }


    /// <summary>
    /// 获取频段扫描列表
    /// </summary>
    /// <param name="vFOScanData"></param>
    /// <returns></returns>
    public static List<HA2_VFOScan> GetVFOScanList(HA2DataModel.VFOScanData vFOScanData)
    {
        // VFO scan entries carry no status flag and no name, unlike the memory scan list; skipped
        // positions leave gaps in ScanSheetIndex.
        var lst = new List<HA2_VFOScan>();
        for (int i = 0; i < vFOScanData.VFOScanNum; i++)
        {
            var item = new HA2_VFOScan();
            item.ScanSheetIndex = i;
            if (i >= vFOScanData.VFOScanList.Length) continue;
            item.ScanNum = vFOScanData.VFOScanList[i];
            if (item.ScanNum >= vFOScanData.vfoScanInfo.Length) continue;

            var info = vFOScanData.vfoScanInfo[item.ScanNum.Value];
            item.SpecifyTransmitChannel = (info.ScanConfig & 0xf0) >> 4;
            item.ScanStayConditions = info.ScanConfig & 0x0f;
            item.HangTime = (info.ScanHangConfig & 0xf0) >> 4;
            item.IsTalkback = Convert.ToBoolean(info.ScanHangConfig & 0b00001000);
            // Bit 2 of the hang byte is the start condition, a field the memory scan list does not
            // read.
            item.ScanStartCondition = (info.ScanHangConfig & 0b00000100) >> 2;
            item.ScanMode = info.ScanMode;
            item.VHFFreq_Start = (decimal)info.VHFFreq_Start / 1000000;
            // VFO scan limits are in hertz and shown to five decimal places. Example: 136000000
            // gives "136.00000".
            item.VHFFreq_StartStr =$"{item.VHFFreq_Start:F5}";
            item.VHFFreq_End = (decimal)info.VHFFreq_End / 1000000;
            item.VHFFreq_EndStr =$"{item.VHFFreq_End:F5}";
            // UHF limits are scaled the same way but get no formatted string fields here.
            item.UHFFreq_Start = (decimal)info.UHFFreq_Start / 1000000;
            item.UHFFreq_End = (decimal)info.UHFFreq_End / 1000000;
            lst.Add(item);
        }
        return lst;
    }

    /// <summary>
    /// 获取报警设置列表
    /// </summary>
    /// <param name="alarmData"></param>
    /// <param name="channelData"></param>
    /// <returns></returns>
    public static List<HA2_Emer> GetAlarmList(HA2DataModel.AlarmData alarmData,
                                              HA2DataModel.ChannelData channelData)
    {
        var lst = new List<HA2_Emer>();
        for (int i = 0; i < alarmData.AlarmNum; i++)
        {
            var item = new HA2_Emer();
            item.AlarmSheetIndex = i;
            if (i >= alarmData.AlarmList.Length) continue;
            item.AlarmNum = alarmData.AlarmList[i];
            item.AlarmStatus = true;
            if (item.AlarmNum >= alarmData.alarmInfo.Length) continue;

            var info = alarmData.alarmInfo[item.AlarmNum.Value];
            // Alarm aliases are read as fourteen bytes, two more than scan and DTMF names, with
            // all spaces removed.
            item.EmerSheetName = info.Alias.BytesToStr(0,14).Replace(" ", "");
            item.AlarmType = (info.EmgTypeAndMode & 0xf0) >> 4;//编辑--下位机
            // EmgTypeAndMode 0x21 gives AlarmType 2 and AlarmMode 1. The revert channel that
            // follows is kept only when it indexes into the channel slot list: with 100 slots a
            // stored 120 becomes 65535, the same marker used for scan priorities.
            item.AlarmMode = (info.EmgTypeAndMode & 0x0f);
            //revertChannel
            item.AlarmRevertCh = info.EmgJumpChannel < channelData.ChList.Length && info.EmgJumpChannel >= 0 && info.EmgJumpChannel != 65535 ? info.EmgJumpChannel : 65535;
            // In AlarmToneAndTxAndCTCMode, bit 7 gives LocalAlarmTone, bit 6 BackgroundTx and bits
            // 4-5 AlarmToneMode; the low four bits are not read here. Example: 0xE0 gives true, 1
            // and 2.
            item.LocalAlarmTone = Convert.ToBoolean((info.AlarmToneAndTxAndCTCMode & 0b10000000));//下位机告警音--编辑器
            item.BackgroundTx = (info.AlarmToneAndTxAndCTCMode & 0b01000000) >> 6;//安静传输（下位机）--编辑器应答信道安静
            item.AlarmToneMode = (info.AlarmToneAndTxAndCTCMode & 0b00110000) >> 4;//告警音

            // Both timing bytes split into nibbles, so EmgDurationAndCycle 0x53 gives duration 5
            // and cycle 3, and the MIC byte below works the same way.
            item.AlarmDuration = (info.EmgDurationAndCycle & 0xf0) >> 4;
            item.AlarmCycle = (info.EmgDurationAndCycle & 0x0f);

            item.AlarmMICTime = (info.HotMicAndTxInterval & 0xf0) >> 4;//MIC激活时间
            item.AlarmInterval = (info.HotMicAndTxInterval & 0x0f);
            item.AlarmId = info.AlarmId;
            lst.Add(item);
        }
        return lst;
    }

    /// <summary>
    /// 获取FM列表
    /// </summary>
    /// <param name="fMData"></param>
    /// <returns></returns>
    public static List<HA2_FM> GetFMList(HA2DataModel.FMData fMData)
    {
        var lst = new List<HA2_FM>();
        // An out-of-range FM position is skipped before any item is created; sheet indexes still
        // follow i, so gaps remain.
        for (int i = 0; i < fMData.FMNum; i++)
        {
            if (i >= fMData.FMList.Length) continue;
            var item = new HA2_FM();
            item.FMSheetIndex = i;
            item.FMNum = (int)fMData.FMList[i];
            if (item.FMNum >= fMData.fmInfo.Length) continue;

            var info = fMData.fmInfo[item.FMNum];
            // FM names are generated from the list position, not read from the radio.
            item.FMSheetName = $"FM-{i + 1}";
            // FM frequency in hertz is shown to one decimal place. Example: 98100000 gives "98.1".
            item.Frequency = (decimal)info.RxFreq / 1000000;
            item.FrequencyStr =$"{item.Frequency:F1}";
            item.BandWidth = info.BandWidth;
            lst.Add(item);
        }
        return lst;
    }


    /// <summary>
    /// DTMF配置
    /// </summary>
    /// <param name="dTMFData"></param>
    /// <returns></returns>
    public static HA2_DTMFComm GetDTMFComm(HA2DataModel.DTMFData dTMFData)
    {
        // Two bytes are unpacked here. AutoResetAndCodeDelayTime splits into nibbles, so 0x42
        // gives reset 4 and delay 2. StunAndAniAndSToneAndPTT 0b10110100 gives StunMode 2, ShowAni
        // true, SideTone true and PTTIdType 1; its bits 0-1 are not read.
        return new HA2_DTMFComm
        {
            AutoResetTime = (dTMFData.dtmfComm.AutoResetAndCodeDelayTime & 0xf0) >> 4,
            CodeDelayTime = dTMFData.dtmfComm.AutoResetAndCodeDelayTime & 0x0f,
            StunMode = (dTMFData.dtmfComm.StunAndAniAndSToneAndPTT & 0b11000000) >> 6,
            ShowAni = Convert.ToBoolean((dTMFData.dtmfComm.StunAndAniAndSToneAndPTT & 0b00100000) >> 5),
            SideTone = Convert.ToBoolean((dTMFData.dtmfComm.StunAndAniAndSToneAndPTT & 0b00010000) >> 4),
            PTTIdType = (dTMFData.dtmfComm.StunAndAniAndSToneAndPTT & 0b00001100) >> 2,//编辑器发射查分
            CallId = dTMFData.dtmfComm.CallId.BytesToStr(),
            StunId = dTMFData.dtmfComm.StunId.BytesToStr(),
            ReviveId = dTMFData.dtmfComm.ReviveId.BytesToStr(),
            BOT = dTMFData.dtmfComm.BOT.BytesToStr(),
            EOT = dTMFData.dtmfComm.EOT.BytesToStr(),
        };
    }

    /// <summary>
    /// 获取DTMF列表
    /// </summary>
    /// <param name="dTMFData"></param>
    /// <returns></returns>
    public static List<HA2_DTMF> GetDTMFList(HA2DataModel.DTMFData dTMFData)
    {
        var lst = new List<HA2_DTMF>();
        for (int i = 0; i < dTMFData.DTMFNum; i++)
        {
            if (i >= dTMFData.DTMFList.Length) continue;
            var item = new HA2_DTMF();
            item.DTMFSheetIndex = i;
            item.DTMFNum = (int)dTMFData.DTMFList[i];
            item.DTMFSheetStatus = true;
            if (item.DTMFNum >= dTMFData.DTMFInfo.Length) continue;
            var info = dTMFData.DTMFInfo[item.DTMFNum];
            item.DTMFSheetName = info.Alias.BytesToStr(0,12).Replace(" ", "");

            // DTMFCodeLenAndSignaling 0x42 gives code length 4 and signaling 2;
            // GroupAndIntermediateCode splits the same way.
            item.DTMFCodeLength = (info.DTMFCodeLenAndSignaling & 0xf0) >> 4;
            item.DTMFSignaling = (info.DTMFCodeLenAndSignaling & 0x0f);
            item.GroupCode =(info.GroupAndIntermediateCode & 0xf0) >> 4;
            item.IntermediateCode =info.GroupAndIntermediateCode & 0x0f;
            // The ten fast-call slots are converted one by one in slot order, each from its own
            // byte array.
            item.FastCall1 = info.FastCall1.BytesToStr();
            item.FastCall2 = info.FastCall2.BytesToStr();
            item.FastCall3 = info.FastCall3.BytesToStr();
            item.FastCall4 = info.FastCall4.BytesToStr();
            item.FastCall5 = info.FastCall5.BytesToStr();
            item.FastCall6 = info.FastCall6.BytesToStr();
            item.FastCall7 = info.FastCall7.BytesToStr();
            item.FastCall8 = info.FastCall8.BytesToStr();
            item.FastCall9 = info.FastCall9.BytesToStr();
            item.FastCall10 = info.FastCall10.BytesToStr();
            // Pro bit 1 enables encoding and bit 0 enables decoding, so 0x03 enables both and 0x02
            // enables only encoding.
            item.IsEncodingEnable = Convert.ToBoolean(info.Pro & 0x02);
            item.IsDecodingEnable = Convert.ToBoolean(info.Pro & 0x01);
            lst.Add(item);
        }
        return lst;
    }

    /// <summary>
    /// 获取NOAA列表
    /// </summary>
    /// <param name="nOAAData"></param>
    /// <returns></returns>
    public static List<HA2_NOAA> GetNOAAList(HA2DataModel.NOAAData nOAAData)
    {
        var lst = new List<HA2_NOAA>();
        for (int i = 0; i < nOAAData.NOAANum; i++)
        {
            if (i >= nOAAData.NOAAList.Length) continue;
            var item = new HA2_NOAA();
            item.NOAASheetIndex = i;
            item.NOAANum = (int)nOAAData.NOAAList[i];
            if (item.NOAANum >= nOAAData.noaaInfo.Length) continue;

            var info = nOAAData.noaaInfo[item.NOAANum];
            item.NOAASheetName = info.Alias.BytesToStr(0,12).Replace(" ", "");
            item.Frequency = (decimal)info.RxFreq / 1000000;
            // Convert.ToBoolean treats any nonzero stored value as on.
            item.IsTurnOnNoaaMonitor = Convert.ToBoolean(info.IsOpenMonitor);
            lst.Add(item);
        }
        return lst;
    }

    /// <summary>
    /// 获取APRS参数
    /// </summary>
    /// <param name="aprsdata"></param>
    /// <returns></returns>
    public static HA2_AprsParams GetAprsParams(HA2DataModel.AprsData aprsdata)
    {
        var model = new HA2_AprsParams();
        // Errors are logged and the model is returned with whatever fields were set before the
        // failure.
        try
        {
            // Either of the two low mode bits being set turns APRS mode on.
            model.AprsMode = Convert.ToBoolean(aprsdata.aprsPara.SysFlag_1 & 0b00000011);
            // SysFlag_2 packs four fields: smart beaconing select in bits 6-7, beacon TX mode in
            // bits 2-3, GPS position in bit 1 and the ringer in bit 0. Example: 0xC9 gives select
            // 3, mode 2, GPS 0 and Ringer false.
            model.BeaconTxMode = (aprsdata.aprsPara.SysFlag_2 & 0b00001100) >> 2;
            model.TxDelay = (int)aprsdata.aprsPara.TX_DELAY;
            model.ManualInterval = (int)aprsdata.aprsPara.ManualInterval;
            model.AutoInterval = (int)aprsdata.aprsPara.AutoInterval;
            // The ringer bit is inverted: 0 means the ringer is on.
            model.Ringer = !Convert.ToBoolean(aprsdata.aprsPara.SysFlag_2 & 0b00000001);
            model.AprsScreenHold = (int)aprsdata.aprsPara.ScreenHold;
            model.MyPosition_Gps = (aprsdata.aprsPara.SysFlag_2 & 0b00000010) >> 1;
            model.MyPosition_FixedLat = (int)aprsdata.aprsPara.Latitude.N_S;
            // The fixed latitude and longitude parts are decoded as ASCII over their whole arrays,
            // so any zero bytes in them stay in the strings; the GPS reply text, by contrast, is
            // trimmed.
            model.MyPosition_FixedLatDD = Encoding.ASCII.GetString(aprsdata.aprsPara.Latitude.Degree);
            model.MyPosition_FixedLatMM1 = Encoding.ASCII.GetString(aprsdata.aprsPara.Latitude.Minute);
            model.MyPosition_FixedLatMM2 = Encoding.ASCII.GetString(aprsdata.aprsPara.Latitude.Second);
            model.MyPosition_FixedLon = (int)aprsdata.aprsPara.Longitude.E_W;
            model.MyPosition_FixedLonDD = Encoding.ASCII.GetString(aprsdata.aprsPara.Longitude.Degree);
            model.MyPosition_FixedLonMM1 = Encoding.ASCII.GetString(aprsdata.aprsPara.Longitude.Minute);
            model.MyPosition_FixedLonMM2 = Encoding.ASCII.GetString(aprsdata.aprsPara.Longitude.Second);
            // Units come from SysFlag_3 bits 0 to 6 and from the top four bits of SysFlag_4, with
            // baro in bits 4-5 and wind in bits 6-7.
            model.AprsUnit_Position = aprsdata.aprsPara.SysFlag_3 & 0b00000001;
            model.AprsUnit_Distance = (aprsdata.aprsPara.SysFlag_3 & 0b00000010) >> 1;
            model.AprsUnit_Speed = (aprsdata.aprsPara.SysFlag_3 & 0b00001100) >> 2;
            model.AprsUnit_Altitude = (aprsdata.aprsPara.SysFlag_3 & 0b00010000) >> 4;
            model.AprsUnit_Baro = (aprsdata.aprsPara.SysFlag_4 & 0b00110000) >> 4;
            model.AprsUnit_Temp = (aprsdata.aprsPara.SysFlag_3 & 0b00100000) >> 5;
            model.AprsUnit_Rain = (aprsdata.aprsPara.SysFlag_3 & 0b01000000) >> 6;
            model.AprsUnit_Wind = (aprsdata.aprsPara.SysFlag_4 & 0b11000000)>>6 ;
            model.SmartBeaconing_Select = (aprsdata.aprsPara.SysFlag_2 & 0b11000000) >> 6;
            // Three smart beaconing profiles are read from indexes 0, 1 and 2; an array with fewer
            // elements would throw here into the catch, and the remaining profile fields would
            // keep their defaults.
            model.SmartBeaconing1_LowSpeed = (int)aprsdata.smartBeaconing[0].LowSpeed;
            model.SmartBeaconing1_HighSpeed = (int)aprsdata.smartBeaconing[0].HighSpeed;
            model.SmartBeaconing1_SlowRate = (int)aprsdata.smartBeaconing[0].SlowRate;
            model.SmartBeaconing1_FastRate = (int)aprsdata.smartBeaconing[0].FastRate;
            model.SmartBeaconing1_TurnAngle = (int)aprsdata.smartBeaconing[0].TurnAngle;
            model.SmartBeaconing1_TurnSlope = (int)aprsdata.smartBeaconing[0].TurnSlope;
            model.SmartBeaconing1_TurnTime = (int)aprsdata.smartBeaconing[0].TurnTime;
            model.SmartBeaconing2_LowSpeed = (int)aprsdata.smartBeaconing[1].LowSpeed;
            model.SmartBeaconing2_HighSpeed = (int)aprsdata.smartBeaconing[1].HighSpeed;
            model.SmartBeaconing2_SlowRate = (int)aprsdata.smartBeaconing[1].SlowRate;
            model.SmartBeaconing2_FastRate = (int)aprsdata.smartBeaconing[1].FastRate;
            model.SmartBeaconing2_TurnAngle = (int)aprsdata.smartBeaconing[1].TurnAngle;
            model.SmartBeaconing2_TurnSlope = (int)aprsdata.smartBeaconing[1].TurnSlope;
            model.SmartBeaconing2_TurnTime = (int)aprsdata.smartBeaconing[1].TurnTime;
            model.SmartBeaconing3_LowSpeed = (int)aprsdata.smartBeaconing[2].LowSpeed;
            model.SmartBeaconing3_HighSpeed = (int)aprsdata.smartBeaconing[2].HighSpeed;
            model.SmartBeaconing3_SlowRate = (int)aprsdata.smartBeaconing[2].SlowRate;
            model.SmartBeaconing3_FastRate = (int)aprsdata.smartBeaconing[2].FastRate;
            model.SmartBeaconing3_TurnAngle = (int)aprsdata.smartBeaconing[2].TurnAngle;
            model.SmartBeaconing3_TurnSlope = (int)aprsdata.smartBeaconing[2].TurnSlope;
            model.SmartBeaconing3_TurnTime = (int)aprsdata.smartBeaconing[2].TurnTime;
        }
        catch (Exception ex)
        {
            // The caller still receives a model afterwards and cannot tell a partial one from a
            // full one.
            LogsUtil.Error("HA2NewReadUtil_GetAprsParams_Msg:" + ex.Message + "   StackTrace: " + ex.StackTrace);
        }
        return model;
    }

    /// <summary>
    /// 获取Digit信息
    /// </summary>
    /// <param name="aprsdata"></param>
    /// <returns></returns>
    public static HA2_AprsDigit GetAprsDigit(HA2DataModel.AprsData aprsdata)
    {
        var model = new HA2_AprsDigit();
        try
        {
            // This method is not called by GetProgramData; its result is not in the table.
            model.DigPttReportType = !Convert.ToBoolean(DataConvertUtil.GetBits(aprsdata.aprsPara.SysFlag_1, 5, 4));
            model.DigRptDelay = (int)aprsdata.aprsPara.DigRptDelay;
            model.AprsDigitObjList = new List<HA2_AprsDigitObj>();
            // Every chData element becomes one HA2_AprsDigitObj in array order, with no count or
            // range check, so each element appears in the list whether set or not.
            var lst = aprsdata.chData;
            foreach (var item in lst)
            {
                model.AprsDigitObjList.Add(new HA2_AprsDigitObj()
                {
                    ReportChannel = (int)item.Channel,
                    ReportSlot = (int)item.Slot,
                    APRSContactID = (int)item.ID_Code,
                    CallType = (int)item.Id_Type,
                });

            }
        }
        catch (Exception ex)
        {
            LogsUtil.Error("HA2NewReadUtil_GetAprsDigit_Msg:" + ex.Message + "   StackTrace: " + ex.StackTrace);
        }
        return model;
    }

    /// <summary>
    /// 获取APRS模拟
    /// </summary>
    /// <param name="aprsdata"></param>
    /// <returns></returns>
    public static HA2_AprsSimulate GetAprsSimulat(HA2DataModel.AprsData aprsdata)
    {
        var model = new HA2_AprsSimulate();
        try
        {
            // AprsPower is the top two bits of SysFlag_1. Example: SysFlag_1 0x80 gives power 2,
            // and since bits 2 and 3 are clear, AnaPttReportType is true.
            model.AprsPower = (aprsdata.aprsPara.SysFlag_1 & 0b11000000) >> 6;
            // The analog PTT report is on when both bits 2 and 3 are clear.
            model.AnaPttReportType = !Convert.ToBoolean(aprsdata.aprsPara.SysFlag_1 & 0b00001100);
            model.AprsCommon_CallsignCode = AprsUtil.DataToString(aprsdata.aprsPara.CallSign.Sign);
            model.AprsCommon_CallsignSsId = (int)aprsdata.aprsPara.CallSign.Ssid;
            // The symbol is the FixSymbol bytes decoded as ASCII with no trimming.
            model.MySymbol = Encoding.ASCII.GetString(aprsdata.aprsPara.FixSymbol);
            model.AprsCommon_PositionComment = (int)aprsdata.aprsPara.PosCommentType;
            // Status and comment texts go through AprsUtil.DataToString, the same conversion used
            // for the callsign and every path entry.
            model.BeaconStatusText = AprsUtil.DataToString(aprsdata.beaconStatusText);
            model.CommentText = AprsUtil.DataToString(aprsdata.beaconCommentText);
            // SysFlag_5 holds one filter flag per bit, from MicE in bit 0 to Message in bit 7; the
            // ninth filter, Other, is bit 0 of SysFlag_6.
            model.AprsFilter_MicE = Convert.ToBoolean(aprsdata.aprsPara.SysFlag_5 & 0b00000001);
            model.AprsFilter_Position = Convert.ToBoolean(aprsdata.aprsPara.SysFlag_5 & 0b00000010);
            model.AprsFilter_Weather = Convert.ToBoolean(aprsdata.aprsPara.SysFlag_5 & 0b00000100);
            model.AprsFilter_Object = Convert.ToBoolean(aprsdata.aprsPara.SysFlag_5 & 0b00001000);
            model.AprsFilter_Item = Convert.ToBoolean(aprsdata.aprsPara.SysFlag_5 & 0b00010000);
            model.AprsFilter_Status = Convert.ToBoolean(aprsdata.aprsPara.SysFlag_5 & 0b00100000);
            model.AprsFilter_NMEA = Convert.ToBoolean(aprsdata.aprsPara.SysFlag_5 & 0b01000000);
            model.AprsFilter_Message = Convert.ToBoolean(aprsdata.aprsPara.SysFlag_5 & 0b10000000);
            model.AprsFilter_Other = Convert.ToBoolean(aprsdata.aprsPara.SysFlag_6 & 0b00000001);
            // SysFlag_6 bits 4-7 select the digital path and bit 3 is the APRS audio flag; 0x98
            // gives path 9, audio on and Other off.
            model.DigitalPath = (aprsdata.aprsPara.SysFlag_6 & 0b11110000)>>4;
            model.APRSAudio = Convert.ToBoolean(aprsdata.aprsPara.SysFlag_6 & 0b00001000);

            // The path tables differ in size: P1 to P4 supply two entries each and F1, F2 eight
            // each, and each entry's code and SSID are read at the same index.
            model.DigitalPathCode_P1_1 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_P1[0].Sign);
            model.DigitalPathCode_P1_2 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_P1[1].Sign);
            model.DigitalPathCode_P2_1 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_P2[0].Sign);
            model.DigitalPathCode_P2_2 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_P2[1].Sign);
            model.DigitalPathCode_P3_1 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_P3[0].Sign);
            model.DigitalPathCode_P3_2 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_P3[1].Sign);
            model.DigitalPathCode_P4_1 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_P4[0].Sign);
            model.DigitalPathCode_P4_2 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_P4[1].Sign);
            model.DigitalPathCode_F1_1 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F1[0].Sign);
            model.DigitalPathCode_F1_2 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F1[1].Sign);
            model.DigitalPathCode_F1_3 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F1[2].Sign);
            model.DigitalPathCode_F1_4 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F1[3].Sign);
            model.DigitalPathCode_F1_5 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F1[4].Sign);
            model.DigitalPathCode_F1_6 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F1[5].Sign);
            model.DigitalPathCode_F1_7 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F1[6].Sign);
            model.DigitalPathCode_F1_8 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F1[7].Sign);
            model.DigitalPathCode_F2_1 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F2[0].Sign);
            model.DigitalPathCode_F2_2 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F2[1].Sign);
            model.DigitalPathCode_F2_3 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F2[2].Sign);
            model.DigitalPathCode_F2_4 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F2[3].Sign);
            model.DigitalPathCode_F2_5 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F2[4].Sign);
            model.DigitalPathCode_F2_6 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F2[5].Sign);
            model.DigitalPathCode_F2_7 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F2[6].Sign);
            model.DigitalPathCode_F2_8 = AprsUtil.DataToString(aprsdata.aprsPara.DIGI_PATH_F2[7].Sign);
            // SSIDs are read in the same order as the codes above, so a code and its SSID share a
            // property suffix.
            model.DigitalPathSsId_P1_1 = (int)aprsdata.aprsPara.DIGI_PATH_P1[0].Ssid;
            model.DigitalPathSsId_P1_2 = (int)aprsdata.aprsPara.DIGI_PATH_P1[1].Ssid;
            model.DigitalPathSsId_P2_1 = (int)aprsdata.aprsPara.DIGI_PATH_P2[0].Ssid;
            model.DigitalPathSsId_P2_2 = (int)aprsdata.aprsPara.DIGI_PATH_P2[1].Ssid;
            model.DigitalPathSsId_P3_1 = (int)aprsdata.aprsPara.DIGI_PATH_P3[0].Ssid;
            model.DigitalPathSsId_P3_2 = (int)aprsdata.aprsPara.DIGI_PATH_P3[1].Ssid;
            model.DigitalPathSsId_P4_1 = (int)aprsdata.aprsPara.DIGI_PATH_P4[0].Ssid;
            model.DigitalPathSsId_P4_2 = (int)aprsdata.aprsPara.DIGI_PATH_P4[1].Ssid;
            model.DigitalPathSsId_F1_1 = (int)aprsdata.aprsPara.DIGI_PATH_F1[0].Ssid;
            model.DigitalPathSsId_F1_2 = (int)aprsdata.aprsPara.DIGI_PATH_F1[1].Ssid;
            model.DigitalPathSsId_F1_3 = (int)aprsdata.aprsPara.DIGI_PATH_F1[2].Ssid;
            model.DigitalPathSsId_F1_4 = (int)aprsdata.aprsPara.DIGI_PATH_F1[3].Ssid;
            model.DigitalPathSsId_F1_5 = (int)aprsdata.aprsPara.DIGI_PATH_F1[4].Ssid;
            model.DigitalPathSsId_F1_6 = (int)aprsdata.aprsPara.DIGI_PATH_F1[5].Ssid;
            model.DigitalPathSsId_F1_7 = (int)aprsdata.aprsPara.DIGI_PATH_F1[6].Ssid;
            model.DigitalPathSsId_F1_8 = (int)aprsdata.aprsPara.DIGI_PATH_F1[7].Ssid;
            model.DigitalPathSsId_F2_1 = (int)aprsdata.aprsPara.DIGI_PATH_F2[0].Ssid;
            model.DigitalPathSsId_F2_2 = (int)aprsdata.aprsPara.DIGI_PATH_F2[1].Ssid;
            model.DigitalPathSsId_F2_3 = (int)aprsdata.aprsPara.DIGI_PATH_F2[2].Ssid;
            model.DigitalPathSsId_F2_4 = (int)aprsdata.aprsPara.DIGI_PATH_F2[3].Ssid;
            model.DigitalPathSsId_F2_5 = (int)aprsdata.aprsPara.DIGI_PATH_F2[4].Ssid;
            model.DigitalPathSsId_F2_6 = (int)aprsdata.aprsPara.DIGI_PATH_F2[5].Ssid;
            model.DigitalPathSsId_F2_7 = (int)aprsdata.aprsPara.DIGI_PATH_F2[6].Ssid;
            model.DigitalPathSsId_F2_8 = (int)aprsdata.aprsPara.DIGI_PATH_F2[7].Ssid;

            // Entry 0 of the analog channel list is selected when AnaAprs_Channel is 0; stored
            // channel i is entry i+1 and selected when AnaAprs_Channel equals i+1.
            model.AnaChannelList = new List<HA2_AnaChannelItem>
            {
                new HA2_AnaChannelItem()
                {
                    Index=0,
                    Status = (int)aprsdata.aprsPara.AnaAprs_Channel==0
                }
            };

            // Each stored frequency follows at Index i+1, so when no exception occurs the list
            // holds one more entry than chFreqData.
            for (int i = 0; i < aprsdata.chFreqData.Length; i++)
            {
                var item = aprsdata.chFreqData[i];
                // BitConverter reads the first four bytes of ChannelFre in the machine's byte
                // order and throws if there are fewer than four.
                var storedFreq = BitConverter.ToUInt32(item.ChannelFre);

                // These frequencies are scaled by 100,000, not by 1,000,000 as elsewhere in this
                // class, so a stored 14439000 gives 144.39.
                var m = new HA2_AnaChannelItem()
                {
                    Index=i+1,
                    Status= (int)(i+1)==aprsdata.aprsPara.AnaAprs_Channel,
                    ChannelFreq = (decimal)storedFreq / 100000,
                    Band = item.Band
                };
                // The ##0.00000 format always prints five decimals and at least one integer digit,
                // so 144.39 becomes "144.39000".
                m.ChannelFreqStr = $"{m.ChannelFreq:##0.00000}";
                model.AnaChannelList.Add(m);
            }
        }
        catch (Exception ex)
        {
            LogsUtil.Error("HA2NewReadUtil_GetAprsSimulat_Msg:" + ex.Message + "   StackTrace: " + ex.StackTrace);
        }
        return model;
    }

    /// <summary>
    /// 获取Gps信息
    /// </summary>
    /// <param name="gpsData"></param>
    /// <returns></returns>
    public static HA2_GPSSetting GetGpsSetting(HA2DataModel.GPSSettingData gpsData)
    {
        // GPSSettingFlag 0b10101011 gives GPSSwitch true, PTTReportMode 1, TXCHType 0,
        // AltitudeUnit 1, SpeedUnit 1 and DistanceUnit 1. AutoTxInterval 0x23 gives TxType 2 and
        // AutoTXInterval 3. ReplyText drops zero bytes at both ends but keeps any in the middle.
        return new HA2_GPSSetting()
        {
            GPSSwitch = Convert.ToBoolean(gpsData.GPSSetting.GPSSettingFlag & 0b10000000),
            PTTReportMode = (gpsData.GPSSetting.GPSSettingFlag & 0b01100000) >> 5,
            TXCHType = (gpsData.GPSSetting.GPSSettingFlag & 0b00010000) >> 4,
            AltitudeUnit = (gpsData.GPSSetting.GPSSettingFlag & 0b00001000) >> 3,
            SpeedUnit = (gpsData.GPSSetting.GPSSettingFlag & 0b00000110) >> 1,
            DistanceUnit = (gpsData.GPSSetting.GPSSettingFlag & 0b00000001),
            GPSMode = gpsData.GPSSetting.GPSMode,
            SpecifyCh = (int)gpsData.GPSSetting.SpecifyCh,
            TXDelayTime = (int)gpsData.GPSSetting.TxDelayTime,
            TxType = (gpsData.GPSSetting.AutoTxInterval & 0xf0) >> 4,
            AutoTXInterval = gpsData.GPSSetting.AutoTxInterval & 0x0f,
            ReplyText = Encoding.ASCII.GetString(gpsData.RelyText).TrimStart('\0').TrimEnd('\0')
        };
    }


    /// <summary>
    /// 获取用户自定义别名列表
    /// </summary>
    /// <param name="radioAliasData"></param>
    /// <returns></returns>
    public static List<HA2_RadioAlias> GetRadioAliasList(HA2DataModel.RadioAliasData radioAliasData)
    {
        // Index is the 1-based list position and RealIndex the slot in RadioAliasItems, so
        // RadioAliasList [4, 0] gives entries (1, 4) and (2, 0). Positions that fail a range check
        // add no entry, so Index values can have gaps; aliases are cut to eight bytes with spaces
        // removed.
        var lst = new List<HA2_RadioAlias>();
        for (int i = 0; i < radioAliasData.RadioAliasNum; i++)
        {
            if (i >= radioAliasData.RadioAliasList.Length) continue;
            if (radioAliasData.RadioAliasList[i] >= radioAliasData.RadioAliasItems.Length) continue;
            var item = new HA2_RadioAlias()
            {
                Index = i + 1,
                RealIndex = (int)radioAliasData.RadioAliasList[i],
                Alias = radioAliasData.RadioAliasItems[radioAliasData.RadioAliasList[i]].RadioAlias.BytesToStr(0, 8).Replace(" ", "")
            };
            lst.Add(item);
        }
        return lst;
    }


    /// <summary>
    /// 获取模拟信道
    /// </summary>
    /// <param name="model"></param>
    /// <param name="item"></param>
    /// <param name="IsVFO"></param>
    /// <returns></returns>
    static HA2_Channel GetChInfoByChBytes(this HA2_Channel model, HA2DataModel.ChannelInfo item,bool IsVFO = false)
    {
        var dto = new HA2_Channel();
        // Any exception is logged and leaves the channel partly filled rather than stopping the
        // whole read.
        try
        {
            // Channel names keep their spaces, unlike scan, alarm and DTMF names, and are cut at
            // fourteen bytes.
            model.ChannelSheetName = item.Alias.BytesToStr(0,14);
            // Only the high nibble of CHMode is kept, so 0x12 gives ChannelMode 1.
            model.ChannelMode = item.CHMode >> 4;
            // CHPro packs five fields: power fixed in bit 7, bandwidth fixed in bit 6, tail
            // elimination in bits 4-5, power in bits 2-3 and bandwidth in bits 0-1. Example: 0x96
            // gives true, false, 1, 1 and 2.
            model.PowerFixed = Convert.ToBoolean((item.CHPro & 0b10000000) >> 7);
            model.BandWidthFixed = Convert.ToBoolean((item.CHPro & 0b01000000) >> 6);
            model.TailElimination = (item.CHPro & 0b00110000) >> 4;
            model.ChannelPower = (item.CHPro & 0b00001100) >> 2;
            model.BandWidth = (item.CHPro & 0b00000011);
            // The receive frequency is in hertz, so 145500000 gives 145.5.
            model.ReciverFre = (decimal)item.RxFreq / 1000000;
            // 0xffffffff marks an unset frequency and is shown as an empty string, although the
            // decimal value is still computed from it.
            model.ReciverFreStr = item.RxFreq == 0xffffffff ? "" : $"{model.ReciverFre:F5}";
            // For VFO entries the transmit frequency is derived from the receive frequency and an
            // offset: index 0 means simplex, 1 adds FreqDiff, any other value subtracts it.
            // Example: RxFreq 145500000 with FreqDiff 600000 and index 2 gives 144.9 MHz.
            model.LaunchFre = IsVFO == false ? (decimal)item.TxFreq / 1000000 : (item.FreqDiffIndex == 0 ? 
                    model.ReciverFre : (item.FreqDiffIndex == 1 ? (decimal)(item.RxFreq + item.FreqDiff) / 1000000 : (decimal)(item.RxFreq - item.FreqDiff) / 1000000));
            // The empty-string test uses TxFreq even for VFO entries, whose transmit value is
            // derived from RxFreq, so the two can disagree.
            model.LaunchFreStr = item.TxFreq == 0xffffffff ? "" : $"{model.LaunchFre:F5}";
            // The tone type byte packs the tone kind in bits 6-7, a flag in bit 5, and the top
            // four bits of a 12-bit tone code in bits 0-3; the value byte holds the low eight
            // bits.
            model.ReciverValueType = (item.RxCtdcssType & 0xc0) >> 6;
            model.ReciverTypeCode = (item.RxCtdcssType & 0x20) >> 5;
            model.ReciverHighValue = DataConvertUtil.StrToInt2((item.RxCtdcssType & 0x0f).ToString(), 4);
            model.ReciverLowValue = DataConvertUtil.StrToInt2(item.RxCtdcssValue.ToString(), 8);
            // Example: type byte 0x43 and value 0x75 give kind 1 and code (3 << 8) | 0x75 = 885.
            var rxToneCode = ((item.RxCtdcssType & 0x0f) << 8) | item.RxCtdcssValue;

            // Kind 0 shows "0". Kind 1 shows the code in tenths, so 885 becomes "88.5". Kinds 2
            // and 3 show the code in octal, padded to three digits, so code 19 gives "D023N" or
            // "D023I".
            model.ReciverValueIndex =
                model.ReciverValueType == 0 ? "0" : model.ReciverValueType == 1 ? (Convert.ToDecimal(rxToneCode) / 10).ToString()
                : model.ReciverValueType == 2 ? "D" + Convert.ToString(rxToneCode, 8).PadLeft(3, '0') + "N" : "D" + Convert.ToString(rxToneCode, 8).PadLeft(3, '0') + "I";
            model.SquelchLevel = (int)item.RxSqlMode;
            // The transmit tone is decoded exactly as the receive tone above, from TxCtdcssType
            // and TxCtdcssValue.
            model.LaunchValueType = (item.TxCtdcssType & 0xc0) >> 6;
            model.LaunchTypeCode = (item.TxCtdcssType & 0x20) >> 5;

            model.LaunchHighValue = DataConvertUtil.StrToInt2((item.TxCtdcssType & 0x0f).ToString(), 4);
            model.LaunchLowValue = DataConvertUtil.StrToInt2(item.TxCtdcssValue.ToString(), 8);
            var txToneCode = ((item.TxCtdcssType & 0x0f) << 8) | item.TxCtdcssValue;
            model.LaunchValueIndex = model.LaunchValueType == 0 ? "0" : model.LaunchValueType == 1 ? (Convert.ToDecimal(txToneCode) / 10).ToString()
                : model.LaunchValueType == 2 ? "D" + Convert.ToString(txToneCode, 8).PadLeft(3, '0') + "N" : "D" + Convert.ToString(txToneCode, 8).PadLeft(3, '0') + "I";
            // TxPermit 0x85 gives LaunchPermissions 2 from the top two bits and a stored time of 5
            // from the low six.
            model.LaunchPermissions = (item.TxPermit & 0b11000000) >> 6;
            model.LaunchTime = item.TxPermit & 0b00111111;
            // A stored transmit time of 0 is shown as 1.
            model.LaunchTime = model.LaunchTime == 0 ? 1 : model.LaunchTime;
            // ChannelSwitch fills bits 1-7: VOX in bit 7, reversal in bits 5-6, companding in bits
            // 3-4, scramble in bit 2, and receive mute in bit 1, which is read at the end of this
            // block.
            model.IsVoxEnable = Convert.ToBoolean((item.ChannelSwitch & 0b10000000) >> 7);
            model.IsOffline_ReversalEnable = (item.ChannelSwitch & 0b01100000) >> 5;
            model.IsCompandingEnable = (item.ChannelSwitch & 0b00011000) >> 3;//压扩
            model.IsScrambleEnable = Convert.ToBoolean((item.ChannelSwitch & 0b00000100) >> 2);
            // When scrambling is off the frequency is reported as 255 whatever is stored.
            model.ScrambleFreq = model.IsScrambleEnable == true ? item.ScrambleFreq : 255;
            // The scan byte's top bit is auto scan and its low seven bits are the scan list, so
            // 0x83 gives Auto_Scan 1 and Scan_System 3.
            model.Auto_Scan = ((item.ScanList & 0x80) >> 7);
            model.Scan_System = item.ScanList & 0x7F;
            //扫描列表
            model.Emer_System = (int)item.AlarmSystem;
            // DTMFSignalSys 0x25 gives PTTIdType 2 and DTMF_System 5; bits 6-7 are not read.
            model.PTTIdType = (item.DTMFSignalSys & 0b00110000) >> 4;
            model.DTMF_System = item.DTMFSignalSys & 0b00001111;
            model.ReceiveMuteMark = Convert.ToBoolean((item.ChannelSwitch & 0b00000010) >> 1);
        }
        catch (Exception e)
        {

            // The log gets the full exception text, including type and stack trace, and fields set
            // before the failure stay in model.
            LogsUtil.Error("HA2Reader:GetChInfoByChBytes:" + e.ToString());
        }
        // The fields are written into the channel passed in as model; the returned new instance is
        // left empty, so callers must use the argument, not the result.
        return dto;
    }

    /// <summary>
    /// 获取主页频点
    /// </summary>
    /// <param name="bandZone"></param>
    /// <param name="PwrupChnl"></param>
    /// <param name="zoneData"></param>
    /// <param name="channelData"></param>
    /// <returns></returns>
    static int? GetHomeCh(int bandZone,
                    int PwrupChnl,
                    HA2DataModel.ZoneData zoneData,
                    HA2DataModel.ChannelData channelData)
    {
        // A zone of 0x0fff means the home channel is picked from the whole channel list rather
        // than a zone; if the stored channel is not in that list (0xffff entries never match), the
        // first list entry is used instead. An empty list makes ChList[0] throw.
        if(bandZone==0x0fff && channelData.ChList!=null && channelData.ChList.Any(l=> l != 0xffff &&l== PwrupChnl) ==false) return channelData.ChList[0];
        // Example with ChList [3, 5, 0xffff]: PwrupChnl 5 is found and returned as is, while
        // PwrupChnl 7 was already answered by the line above with 3. A null ChList skips both
        // lines and reaches the null return below.
        if(bandZone==0xfff && channelData.ChList != null && channelData.ChList.Any(l=> l != 0xffff && l == PwrupChnl) == true) return PwrupChnl;

        // From here on the zone must be a real position in ZoneList; 0x0fff or an out-of-range
        // position returns null, which GetSettingsData replaces with its own default zone and
        // channel.
        if (bandZone == 0x0fff || bandZone >= zoneData.ZoneList.Length) return null;
        // A zone position whose ZoneList entry points past zoneInfo is also treated as invalid
        // rather than throwing.
        if (zoneData.ZoneList[bandZone] >= zoneData.zoneInfo.Length) return null;
        // Example: bandZone 2 with ZoneList[2] = 4, and zone 4 holding [10, 12, 15] with
        // ChannelNum 3, returns 12 for PwrupChnl 12 and 10 for PwrupChnl 20. The fallback reads
        // Channel_Num[0] even when ChannelNum is 0.
        var zinfo = zoneData.zoneInfo[zoneData.ZoneList[bandZone]];
        //检查当前区域是否含有上电信道
        var exist = zinfo.Channel_Num.Take(zinfo.ChannelNum).Any(l => l == PwrupChnl);
        //如果信道不存在此区域中   以第一个为准
        return exist ? PwrupChnl : zinfo.Channel_Num[0];
    }

    /// <summary>
    /// 读取调试参数文件
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static HA2_TunerModel GetHA2File(string path)
    {
        try
        {
            // Every property below is read from the configuration key spelled exactly like it, in
            // a single pass over the built configuration.
            HA2_TunerModel tunerModel = new HA2_TunerModel();
            // AddJsonFile throws if the file is missing or malformed, and the catch turns any
            // failure into a null result, so callers must check for null.
            var Builders = new ConfigurationBuilder().AddJsonFile(path).Build();
            // Power_Emission is a single value; three power groups follow (V1, V2 and U1), each
            // with twenty numbered entries.
            tunerModel.Power_Emission = CommUtil.ReadFromJson(Builders, "Power_Emission");
            tunerModel.Power_V1_Power1 = CommUtil.ReadFromJson(Builders, "Power_V1_Power1");
            tunerModel.Power_V1_Power2 = CommUtil.ReadFromJson(Builders, "Power_V1_Power2");
            tunerModel.Power_V1_Power3 = CommUtil.ReadFromJson(Builders, "Power_V1_Power3");
            tunerModel.Power_V1_Power4 = CommUtil.ReadFromJson(Builders, "Power_V1_Power4");
            tunerModel.Power_V1_Power5 = CommUtil.ReadFromJson(Builders, "Power_V1_Power5");
            tunerModel.Power_V1_Power6 = CommUtil.ReadFromJson(Builders, "Power_V1_Power6");
            tunerModel.Power_V1_Power7 = CommUtil.ReadFromJson(Builders, "Power_V1_Power7");
            tunerModel.Power_V1_Power8 = CommUtil.ReadFromJson(Builders, "Power_V1_Power8");
            tunerModel.Power_V1_Power9 = CommUtil.ReadFromJson(Builders, "Power_V1_Power9");
            tunerModel.Power_V1_Power10 = CommUtil.ReadFromJson(Builders, "Power_V1_Power10");
            tunerModel.Power_V1_Power11 = CommUtil.ReadFromJson(Builders, "Power_V1_Power11");
            tunerModel.Power_V1_Power12 = CommUtil.ReadFromJson(Builders, "Power_V1_Power12");
            tunerModel.Power_V1_Power13 = CommUtil.ReadFromJson(Builders, "Power_V1_Power13");
            tunerModel.Power_V1_Power14 = CommUtil.ReadFromJson(Builders, "Power_V1_Power14");
            tunerModel.Power_V1_Power15 = CommUtil.ReadFromJson(Builders, "Power_V1_Power15");
            tunerModel.Power_V1_Power16 = CommUtil.ReadFromJson(Builders, "Power_V1_Power16");
            tunerModel.Power_V1_Power17 = CommUtil.ReadFromJson(Builders, "Power_V1_Power17");
            tunerModel.Power_V1_Power18 = CommUtil.ReadFromJson(Builders, "Power_V1_Power18");
            tunerModel.Power_V1_Power19 = CommUtil.ReadFromJson(Builders, "Power_V1_Power19");
            tunerModel.Power_V1_Power20 = CommUtil.ReadFromJson(Builders, "Power_V1_Power20");
            // The V2 group repeats the V1 layout with twenty entries.
            tunerModel.Power_V2_Power1 = CommUtil.ReadFromJson(Builders, "Power_V2_Power1");
            tunerModel.Power_V2_Power2 = CommUtil.ReadFromJson(Builders, "Power_V2_Power2");
            tunerModel.Power_V2_Power3 = CommUtil.ReadFromJson(Builders, "Power_V2_Power3");
            tunerModel.Power_V2_Power4 = CommUtil.ReadFromJson(Builders, "Power_V2_Power4");
            tunerModel.Power_V2_Power5 = CommUtil.ReadFromJson(Builders, "Power_V2_Power5");
            tunerModel.Power_V2_Power6 = CommUtil.ReadFromJson(Builders, "Power_V2_Power6");
            tunerModel.Power_V2_Power7 = CommUtil.ReadFromJson(Builders, "Power_V2_Power7");
            tunerModel.Power_V2_Power8 = CommUtil.ReadFromJson(Builders, "Power_V2_Power8");
            tunerModel.Power_V2_Power9 = CommUtil.ReadFromJson(Builders, "Power_V2_Power9");
            tunerModel.Power_V2_Power10 = CommUtil.ReadFromJson(Builders, "Power_V2_Power10");
            tunerModel.Power_V2_Power11 = CommUtil.ReadFromJson(Builders, "Power_V2_Power11");
            tunerModel.Power_V2_Power12 = CommUtil.ReadFromJson(Builders, "Power_V2_Power12");
            tunerModel.Power_V2_Power13 = CommUtil.ReadFromJson(Builders, "Power_V2_Power13");
            tunerModel.Power_V2_Power14 = CommUtil.ReadFromJson(Builders, "Power_V2_Power14");
            tunerModel.Power_V2_Power15 = CommUtil.ReadFromJson(Builders, "Power_V2_Power15");
            tunerModel.Power_V2_Power16 = CommUtil.ReadFromJson(Builders, "Power_V2_Power16");
            tunerModel.Power_V2_Power17 = CommUtil.ReadFromJson(Builders, "Power_V2_Power17");
            tunerModel.Power_V2_Power18 = CommUtil.ReadFromJson(Builders, "Power_V2_Power18");
            tunerModel.Power_V2_Power19 = CommUtil.ReadFromJson(Builders, "Power_V2_Power19");
            tunerModel.Power_V2_Power20 = CommUtil.ReadFromJson(Builders, "Power_V2_Power20");
            // U1 is the last of the three twenty-entry power groups.
            tunerModel.Power_U1_Power1 = CommUtil.ReadFromJson(Builders, "Power_U1_Power1");
            tunerModel.Power_U1_Power2 = CommUtil.ReadFromJson(Builders, "Power_U1_Power2");
            tunerModel.Power_U1_Power3 = CommUtil.ReadFromJson(Builders, "Power_U1_Power3");
            tunerModel.Power_U1_Power4 = CommUtil.ReadFromJson(Builders, "Power_U1_Power4");
            tunerModel.Power_U1_Power5 = CommUtil.ReadFromJson(Builders, "Power_U1_Power5");
            tunerModel.Power_U1_Power6 = CommUtil.ReadFromJson(Builders, "Power_U1_Power6");
            tunerModel.Power_U1_Power7 = CommUtil.ReadFromJson(Builders, "Power_U1_Power7");
            tunerModel.Power_U1_Power8 = CommUtil.ReadFromJson(Builders, "Power_U1_Power8");
            tunerModel.Power_U1_Power9 = CommUtil.ReadFromJson(Builders, "Power_U1_Power9");
            tunerModel.Power_U1_Power10 = CommUtil.ReadFromJson(Builders, "Power_U1_Power10");
            tunerModel.Power_U1_Power11 = CommUtil.ReadFromJson(Builders, "Power_U1_Power11");
            tunerModel.Power_U1_Power12 = CommUtil.ReadFromJson(Builders, "Power_U1_Power12");
            tunerModel.Power_U1_Power13 = CommUtil.ReadFromJson(Builders, "Power_U1_Power13");
            tunerModel.Power_U1_Power14 = CommUtil.ReadFromJson(Builders, "Power_U1_Power14");
            tunerModel.Power_U1_Power15 = CommUtil.ReadFromJson(Builders, "Power_U1_Power15");
            tunerModel.Power_U1_Power16 = CommUtil.ReadFromJson(Builders, "Power_U1_Power16");
            tunerModel.Power_U1_Power17 = CommUtil.ReadFromJson(Builders, "Power_U1_Power17");
            tunerModel.Power_U1_Power18 = CommUtil.ReadFromJson(Builders, "Power_U1_Power18");
            tunerModel.Power_U1_Power19 = CommUtil.ReadFromJson(Builders, "Power_U1_Power19");
            tunerModel.Power_U1_Power20 = CommUtil.ReadFromJson(Builders, "Power_U1_Power20");
            tunerModel.Frequency_BandWidth = CommUtil.ReadFromJson(Builders, "Frequency_BandWidth");
            // The three band frequencies are cast to decimal while the other values are assigned
            // directly; any exception from a read or a cast goes to the same catch and yields
            // null.
            tunerModel.V1_Frequency = (decimal)CommUtil.ReadFromJson(Builders, "V1_Frequency");
            // Each band has a narrow set and a wide set of four values (MIC, tx, CTC and CDC),
            // read right after the band's frequency.
            tunerModel.V1_Narrow_MIC = CommUtil.ReadFromJson(Builders, "V1_Narrow_MIC");
            tunerModel.V1_Narrow_tx = CommUtil.ReadFromJson(Builders, "V1_Narrow_tx");
            tunerModel.V1_Narrow_CTC = CommUtil.ReadFromJson(Builders, "V1_Narrow_CTC");
            tunerModel.V1_Narrow_CDC = CommUtil.ReadFromJson(Builders, "V1_Narrow_CDC");
            tunerModel.V1_Wide_MIC = CommUtil.ReadFromJson(Builders, "V1_Wide_MIC");
            tunerModel.V1_Wide_tx = CommUtil.ReadFromJson(Builders, "V1_Wide_tx");
            tunerModel.V1_Wide_CTC = CommUtil.ReadFromJson(Builders, "V1_Wide_CTC");
            tunerModel.V1_Wide_CDC = CommUtil.ReadFromJson(Builders, "V1_Wide_CDC");
            // V2 follows the same order as V1, with the frequency first and then eight values.
            tunerModel.V2_Frequency = (decimal)CommUtil.ReadFromJson(Builders, "V2_Frequency");
            tunerModel.V2_Narrow_MIC = CommUtil.ReadFromJson(Builders, "V2_Narrow_MIC");
            tunerModel.V2_Narrow_tx = CommUtil.ReadFromJson(Builders, "V2_Narrow_tx");
            tunerModel.V2_Narrow_CTC = CommUtil.ReadFromJson(Builders, "V2_Narrow_CTC");
            tunerModel.V2_Narrow_CDC = CommUtil.ReadFromJson(Builders, "V2_Narrow_CDC");
            tunerModel.V2_Wide_MIC = CommUtil.ReadFromJson(Builders, "V2_Wide_MIC");
            tunerModel.V2_Wide_tx = CommUtil.ReadFromJson(Builders, "V2_Wide_tx");
            tunerModel.V2_Wide_CTC = CommUtil.ReadFromJson(Builders, "V2_Wide_CTC");
            tunerModel.V2_Wide_CDC = CommUtil.ReadFromJson(Builders, "V2_Wide_CDC");
            // U1 closes the per-band blocks with the same layout.
            tunerModel.U1_Frequency = (decimal)CommUtil.ReadFromJson(Builders, "U1_Frequency");
            tunerModel.U1_Narrow_MIC = CommUtil.ReadFromJson(Builders, "U1_Narrow_MIC");
            tunerModel.U1_Narrow_tx = CommUtil.ReadFromJson(Builders, "U1_Narrow_tx");
            tunerModel.U1_Narrow_CTC = CommUtil.ReadFromJson(Builders, "U1_Narrow_CTC");
            tunerModel.U1_Narrow_CDC = CommUtil.ReadFromJson(Builders, "U1_Narrow_CDC");
            tunerModel.U1_Wide_MIC = CommUtil.ReadFromJson(Builders, "U1_Wide_MIC");
            tunerModel.U1_Wide_tx = CommUtil.ReadFromJson(Builders, "U1_Wide_tx");
            tunerModel.U1_Wide_CTC = CommUtil.ReadFromJson(Builders, "U1_Wide_CTC");
            tunerModel.U1_Wide_CDC = CommUtil.ReadFromJson(Builders, "U1_Wide_CDC");
            // Single values for the VOX threshold, tone gains and register, voltage and level sit
            // between the band blocks and the per-frequency table.
            tunerModel.VOX_Threshold = CommUtil.ReadFromJson(Builders, "VOX_Threshold");
            tunerModel.Tone_RxGain1 = CommUtil.ReadFromJson(Builders, "Tone_RxGain1");
            tunerModel.Tone_RxGain2 = CommUtil.ReadFromJson(Builders, "Tone_RxGain2");
            tunerModel.Tone_DACGain = CommUtil.ReadFromJson(Builders, "Tone_DACGain");
            tunerModel.Tone_ToneGain = CommUtil.ReadFromJson(Builders, "Tone_ToneGain");
            tunerModel.Tone_Reg = CommUtil.ReadFromJson(Builders, "Tone_Reg");
            tunerModel.Voltage = CommUtil.ReadFromJson(Builders, "Voltage");
            tunerModel.Level = CommUtil.ReadFromJson(Builders, "Level");
            // The per-frequency table has four keys per frequency (narrow and wide, each with On
            // and Off), and the frequency is part of the key name. It holds nine V1 points, one V2
            // point and eight U1 points.
            tunerModel.NarrowOn_V1_136000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_V1_136000000");
            tunerModel.WideOn_V1_136000000 = CommUtil.ReadFromJson(Builders, "WideOn_V1_136000000");
            tunerModel.NarrowOff_V1_136000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_V1_136000000");
            tunerModel.WideOff_V1_136000000 = CommUtil.ReadFromJson(Builders, "WideOff_V1_136000000");
            tunerModel.NarrowOn_V1_141000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_V1_141000000");
            tunerModel.WideOn_V1_141000000 = CommUtil.ReadFromJson(Builders, "WideOn_V1_141000000");
            tunerModel.NarrowOff_V1_141000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_V1_141000000");
            tunerModel.WideOff_V1_141000000 = CommUtil.ReadFromJson(Builders, "WideOff_V1_141000000");
            tunerModel.NarrowOn_V1_146000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_V1_146000000");
            tunerModel.WideOn_V1_146000000 = CommUtil.ReadFromJson(Builders, "WideOn_V1_146000000");
            tunerModel.NarrowOff_V1_146000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_V1_146000000");
            tunerModel.WideOff_V1_146000000 = CommUtil.ReadFromJson(Builders, "WideOff_V1_146000000");
            tunerModel.NarrowOn_V1_151000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_V1_151000000");
            tunerModel.WideOn_V1_151000000 = CommUtil.ReadFromJson(Builders, "WideOn_V1_151000000");
            tunerModel.NarrowOff_V1_151000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_V1_151000000");
            tunerModel.WideOff_V1_151000000 = CommUtil.ReadFromJson(Builders, "WideOff_V1_151000000");
            tunerModel.NarrowOn_V1_156000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_V1_156000000");
            tunerModel.WideOn_V1_156000000 = CommUtil.ReadFromJson(Builders, "WideOn_V1_156000000");
            tunerModel.NarrowOff_V1_156000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_V1_156000000");
            tunerModel.WideOff_V1_156000000 = CommUtil.ReadFromJson(Builders, "WideOff_V1_156000000");
            tunerModel.NarrowOn_V1_161000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_V1_161000000");
            tunerModel.WideOn_V1_161000000 = CommUtil.ReadFromJson(Builders, "WideOn_V1_161000000");
            tunerModel.NarrowOff_V1_161000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_V1_161000000");
            tunerModel.WideOff_V1_161000000 = CommUtil.ReadFromJson(Builders, "WideOff_V1_161000000");
            tunerModel.NarrowOn_V1_166000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_V1_166000000");
            tunerModel.WideOn_V1_166000000 = CommUtil.ReadFromJson(Builders, "WideOn_V1_166000000");
            tunerModel.NarrowOff_V1_166000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_V1_166000000");
            tunerModel.WideOff_V1_166000000 = CommUtil.ReadFromJson(Builders, "WideOff_V1_166000000");
            tunerModel.NarrowOn_V1_171000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_V1_171000000");
            tunerModel.WideOn_V1_171000000 = CommUtil.ReadFromJson(Builders, "WideOn_V1_171000000");
            tunerModel.NarrowOff_V1_171000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_V1_171000000");
            tunerModel.WideOff_V1_171000000 = CommUtil.ReadFromJson(Builders, "WideOff_V1_171000000");
            tunerModel.NarrowOn_V1_174000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_V1_174000000");
            tunerModel.WideOn_V1_174000000 = CommUtil.ReadFromJson(Builders, "WideOn_V1_174000000");
            tunerModel.NarrowOff_V1_174000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_V1_174000000");
            tunerModel.WideOff_V1_174000000 = CommUtil.ReadFromJson(Builders, "WideOff_V1_174000000");
            // V2 has a single point in this table.
            tunerModel.NarrowOn_V2_223500000 = CommUtil.ReadFromJson(Builders, "NarrowOn_V2_223500000");
            tunerModel.WideOn_V2_223500000 = CommUtil.ReadFromJson(Builders, "WideOn_V2_223500000");
            tunerModel.NarrowOff_V2_223500000 = CommUtil.ReadFromJson(Builders, "NarrowOff_V2_223500000");
            tunerModel.WideOff_V2_223500000 = CommUtil.ReadFromJson(Builders, "WideOff_V2_223500000");
            // U1 points run from 400000000 to 470000000 in steps of 10000000, four keys each.
            tunerModel.NarrowOn_U1_400000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_U1_400000000");
            tunerModel.WideOn_U1_400000000 = CommUtil.ReadFromJson(Builders, "WideOn_U1_400000000");
            tunerModel.NarrowOff_U1_400000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_U1_400000000");
            tunerModel.WideOff_U1_400000000 = CommUtil.ReadFromJson(Builders, "WideOff_U1_400000000");
            tunerModel.NarrowOn_U1_410000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_U1_410000000");
            tunerModel.WideOn_U1_410000000 = CommUtil.ReadFromJson(Builders, "WideOn_U1_410000000");
            tunerModel.NarrowOff_U1_410000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_U1_410000000");
            tunerModel.WideOff_U1_410000000 = CommUtil.ReadFromJson(Builders, "WideOff_U1_410000000");
            tunerModel.NarrowOn_U1_420000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_U1_420000000");
            tunerModel.WideOn_U1_420000000 = CommUtil.ReadFromJson(Builders, "WideOn_U1_420000000");
            tunerModel.NarrowOff_U1_420000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_U1_420000000");
            tunerModel.WideOff_U1_420000000 = CommUtil.ReadFromJson(Builders, "WideOff_U1_420000000");
            tunerModel.NarrowOn_U1_430000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_U1_430000000");
            tunerModel.WideOn_U1_430000000 = CommUtil.ReadFromJson(Builders, "WideOn_U1_430000000");
            tunerModel.NarrowOff_U1_430000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_U1_430000000");
            tunerModel.WideOff_U1_430000000 = CommUtil.ReadFromJson(Builders, "WideOff_U1_430000000");
            tunerModel.NarrowOn_U1_440000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_U1_440000000");
            tunerModel.WideOn_U1_440000000 = CommUtil.ReadFromJson(Builders, "WideOn_U1_440000000");
            tunerModel.NarrowOff_U1_440000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_U1_440000000");
            tunerModel.WideOff_U1_440000000 = CommUtil.ReadFromJson(Builders, "WideOff_U1_440000000");
            tunerModel.NarrowOn_U1_450000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_U1_450000000");
            tunerModel.WideOn_U1_450000000 = CommUtil.ReadFromJson(Builders, "WideOn_U1_450000000");
            tunerModel.NarrowOff_U1_450000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_U1_450000000");
            tunerModel.WideOff_U1_450000000 = CommUtil.ReadFromJson(Builders, "WideOff_U1_450000000");
            tunerModel.NarrowOn_U1_460000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_U1_460000000");
            tunerModel.WideOn_U1_460000000 = CommUtil.ReadFromJson(Builders, "WideOn_U1_460000000");
            tunerModel.NarrowOff_U1_460000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_U1_460000000");
            tunerModel.WideOff_U1_460000000 = CommUtil.ReadFromJson(Builders, "WideOff_U1_460000000");
            tunerModel.NarrowOn_U1_470000000 = CommUtil.ReadFromJson(Builders, "NarrowOn_U1_470000000");
            tunerModel.WideOn_U1_470000000 = CommUtil.ReadFromJson(Builders, "WideOn_U1_470000000");
            tunerModel.NarrowOff_U1_470000000 = CommUtil.ReadFromJson(Builders, "NarrowOff_U1_470000000");
            tunerModel.WideOff_U1_470000000 = CommUtil.ReadFromJson(Builders, "WideOff_U1_470000000");

            // This return is reached only when every read and cast succeeded, so a non-null result
            // has every property assigned from the file.
            return tunerModel;
        }
        catch (Exception)
        {
            // The exception is discarded without logging, unlike in the APRS getters, so a null
            // result carries no reason.
            return null;
        }
    }
}

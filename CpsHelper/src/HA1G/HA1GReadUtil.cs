/*
 * Turns a raw programming image read from an HA1G radio into editable model objects. Each of the
 * three loaders reads the byte buffer as one of three struct layouts through
 * CommUtil.ByteArrayToStruct. It then runs the section readers below and files their results in a
 * Hashtable under fixed string keys. Most section readers follow one pattern: a count gives the
 * number of live entries, a list maps each entry to a slot in a fixed info array, and any slot
 * past that array is skipped without error; channel references are then translated through
 * ChannelData.ChList. Packed bytes are split into fields with masks and shifts, raw frequencies
 * are divided by one million, and names are read from their first 12 bytes with spaces removed.
 */
using CpsHelper.Spec.HA1G.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CpsHelper.Spec.HA1G
{
    /// <summary>
    /// Stateless helper: every method is static and works only on the structs passed in, so the
    /// section readers can be called in any order once the buffer has been read into its struct.
    /// </summary>
    public static class HA1GReadUtil
    {
        /// <summary>
        /// Loader for the ProgramData layout, which has no VFO scan section. Under
        /// "HA1G_VFOScanData" it files an empty list, so consumers of the table find every key that
        /// the other two loaders produce. Hashtable.Add throws on a duplicate key, so each key may
        /// appear only once per loader.
        /// </summary>
        public static Hashtable GetProgramData(byte[] dataBytes)
        {
            Hashtable hashtable = new Hashtable();
            // The whole buffer is read as one ProgramData struct; every later step reads its
            // sections from this value and not from the bytes.
            HA1GDataModel.ProgramData programData = CommUtil.ByteArrayToStruct<HA1GDataModel.ProgramData>(dataBytes);
            // CurrentDataVer is set only after GetParaModel returns, because GetParaModel leaves
            // it unset and only GetCurrentDataVer derives it from the software version bytes.
            HA1G_Para para = GetParaModel(programData.radioInfo, programData.radioVer, programData.settingData);
            para.CurrentDataVer = GetCurrentDataVer(programData.radioVer);
            hashtable.Add("HA1G_ParaData", para);
            hashtable.Add("HA1G_SettingsData", GetSettingsData(programData.settingData, programData.zoneData, programData.channelData));
            hashtable.Add("HA1G_ZoneData", GetZoneList(programData.zoneData, programData.channelData));
            hashtable.Add("HA1G_ChannelData", GetChannelList(programData.channelData));
            hashtable.Add("HA1G_ScanData", GetScanList(programData.scanData, programData.channelData));
            hashtable.Add("HA1G_EmerData", GetAlarmList(programData.alarmData, programData.channelData));
            hashtable.Add("HA1G_DTMFComm", GetDTMFComm(programData.dTMFData));
            hashtable.Add("HA1G_DTMFData", GetDTMFList(programData.dTMFData));
            // Empty placeholder: this layout carries no VFO scan data, but the key is still filled
            // so the table has the same key set as the newer loaders.
            hashtable.Add("HA1G_VFOScanData",new List<HA1G_VFOScan>());
            return hashtable;
        }
        /// <summary>
        /// Loader for the ProgramData_1 layout. It differs from GetProgramData in reading scans
        /// with GetNewScanList (NewScanData) and in filling "HA1G_VFOScanData" from the buffer's
        /// vfoScanData section instead of with an empty list.
        /// </summary>
        public static Hashtable GetNewProgramData(byte[] dataBytes)
        {
            Hashtable hashtable = new Hashtable();
            // Same call as in GetProgramData, but the target struct is ProgramData_1, so the
            // buffer must fit that larger layout.
            HA1GDataModel.ProgramData_1 programData = CommUtil.ByteArrayToStruct<HA1GDataModel.ProgramData_1>(dataBytes);
            HA1G_Para para = GetParaModel(programData.radioInfo, programData.radioVer, programData.settingData);
            para.CurrentDataVer = GetCurrentDataVer(programData.radioVer);
            hashtable.Add("HA1G_ParaData", para);
            hashtable.Add("HA1G_SettingsData", GetSettingsData(programData.settingData, programData.zoneData, programData.channelData));
            hashtable.Add("HA1G_ZoneData", GetZoneList(programData.zoneData, programData.channelData));
            hashtable.Add("HA1G_ChannelData", GetChannelList(programData.channelData));
            // Scans here come from NewScanData, read by GetNewScanList, which applies the same
            // channel mapping rules as GetScanList.
            hashtable.Add("HA1G_ScanData", GetNewScanList(programData.scanData, programData.channelData));
            hashtable.Add("HA1G_VFOScanData", GetVFOScanList(programData.vfoScanData));
            hashtable.Add("HA1G_EmerData", GetAlarmList(programData.alarmData, programData.channelData));
            hashtable.Add("HA1G_DTMFComm", GetDTMFComm(programData.dTMFData));
            hashtable.Add("HA1G_DTMFData", GetDTMFList(programData.dTMFData));
            return hashtable;
        }
        /// <summary>
        /// Loader for the ProgramData_2 layout. Its zone section is a ZoneData_1, so settings and
        /// zones go through GetSettingsData_2 and GetZoneList_2, which look up home channels with
        /// GetHomeCh_1. Channels, scans, VFO scans, alarms and DTMF are read exactly as in
        /// GetNewProgramData.
        /// </summary>
        public static Hashtable GetNewProgramData_2(byte[] dataBytes)
        {
            Hashtable hashtable = new Hashtable();
            HA1GDataModel.ProgramData_2 programData = CommUtil.ByteArrayToStruct<HA1GDataModel.ProgramData_2>(dataBytes);
            HA1G_Para para = GetParaModel(programData.radioInfo, programData.radioVer, programData.settingData);
            para.CurrentDataVer = GetCurrentDataVer(programData.radioVer);
            hashtable.Add("HA1G_ParaData", para);
            // The _2 settings reader is needed here because the power-up zone checks must read the
            // ZoneData_1 layout.
            hashtable.Add("HA1G_SettingsData", GetSettingsData_2(programData.settingData, programData.zoneData, programData.channelData));
            hashtable.Add("HA1G_ZoneData", GetZoneList_2(programData.zoneData, programData.channelData));
            hashtable.Add("HA1G_ChannelData", GetChannelList(programData.channelData));
            hashtable.Add("HA1G_ScanData", GetNewScanList(programData.scanData, programData.channelData));
            hashtable.Add("HA1G_VFOScanData", GetVFOScanList(programData.vfoScanData));
            hashtable.Add("HA1G_EmerData", GetAlarmList(programData.alarmData, programData.channelData));
            hashtable.Add("HA1G_DTMFComm", GetDTMFComm(programData.dTMFData));
            hashtable.Add("HA1G_DTMFData", GetDTMFList(programData.dTMFData));
            return hashtable;
        }


        /// <summary>
        /// Builds the radio identity block from the info and version structs, plus the
        /// spread-spectrum flag from the settings. CurrentDataVer is not set here; each loader
        /// fills it in afterwards.
        /// </summary>
        public static HA1G_Para GetParaModel(HA1GDataModel.RadioInfo radioInfo, HA1GDataModel.RadioVer radioVer, HA1GDataModel.SettingData settingData)
        {
            HA1G_Para para = new HA1G_Para()
            {
                MachineCode = DataConvertUtil.BytesToStr(radioInfo.ModelNumber),
                FirmwareVersion = "V" + DataConvertUtil.BytesToStr(radioInfo.HardwareVersion,0,1) + "."  + DataConvertUtil.BytesToStr(radioInfo.HardwareVersion,1,1),
                SerialNumber = DataConvertUtil.BytesToStr(radioInfo.SerialNumber),
                FrequencyStart = (decimal)radioInfo.FreqMin / 1000000,
                FrequencyEnd = (decimal)radioInfo.FreqMax / 1000000,
                SaleArea = radioInfo.SaleTerr >> 8,
                DigitalMode = radioInfo.RadioMode & 0xF0,
                AnalogMode = radioInfo.RadioMode & 0x0F,
                SoftwareVersion = $"V{Convert.ToInt32(radioVer.SoftVer[0])}.{Convert.ToInt32(radioVer.SoftVer[1]).ToString().PadLeft(2, '0')}.{Convert.ToInt32(radioVer.SoftVer[2]).ToString().PadLeft(2, '0')}.{Convert.ToInt32(radioVer.SoftVer[3]).ToString().PadLeft(3, '0')}",
                DataVer = Convert.ToString(radioVer.DataVer[1], 10).PadLeft(2, '0') + Convert.ToString(radioVer.DataVer[0], 10).PadLeft(2, '0'),
                SpreadSpectrumMode=Convert.ToBoolean(settingData.SpreadSpectrumMode),
            };
            return para;
        }


        /// <summary>
        /// Unpacks the settings struct into one HA1G_Settings. Most fields are bit slices of packed
        /// bytes. The three power-up zone and channel pairs are also checked against the zone and
        /// channel tables, with a fallback when a pair cannot be resolved. This variant is for the
        /// ZoneData layout; GetSettingsData_2 is its twin for ZoneData_1.
        /// </summary>
        public static HA1G_Settings GetSettingsData(HA1GDataModel.SettingData settingData, HA1GDataModel.ZoneData zoneData, HA1GDataModel.ChannelData channelData)
        {
            HA1G_Settings settings = new HA1G_Settings();

            // Each password is converted over the full length of its byte array, so the result
            // depends on the array sizes fixed by the struct.
            settings.Read_Pwd = DataConvertUtil.BytesToPassword(settingData.ReadPwd, 0, settingData.ReadPwd.Length, settingData.ReadPwd.Length);
            settings.Write_Pwd = DataConvertUtil.BytesToPassword(settingData.WritePwd, 0, settingData.WritePwd.Length, settingData.WritePwd.Length);
            settings.PowerOn_Pwd = DataConvertUtil.BytesToPassword(settingData.PowerOnPwd, 0, settingData.PowerOnPwd.Length, settingData.PowerOnPwd.Length);
            // Only the high nibble of SqlModeflag is read; the low nibble is not used by this
            // reader.
            settings.SquelchLevel = (settingData.SqlModeflag&0xF0)>>4;
            // PowerSaving packs two nibbles: delay time in the high four bits and battery mode in
            // the low four. For example, 0x32 gives delay 3 and mode 2.
            settings.BatteryDelayTime = (settingData.PowerSaving & 0xF0) >> 4;
            settings.BatteryMode = settingData.PowerSaving & 0x0F;
            settings.ShortPress_Tk1=settingData.TK1_Short;
            settings.LongPress_Tk1 = settingData.TK1_Long;
            settings.ShortPress_Sk1 = settingData.SK1_Short;
            settings.LongPress_Sk1 = settingData.SK1_Long;
            settings.ShortPress_Sk2 = settingData.SK2_Short;
            settings.LongPress_Sk2 = settingData.SK2_Long;
            settings.PressTime = settingData.Is_LongTime;
            // KeyBoardLock bit map: 0x01 key lock, 0x02 lock mode (shifted down to 0 or 1), 0x20
            // panel, 0x40 side key, 0x80 channel knob. Bits 0x04 to 0x10 are not read.
            settings.IsKeyLock = Convert.ToBoolean(settingData.KeyBoardLock & 0x01);
            settings. IsChannelKnobLock = Convert.ToBoolean(settingData.KeyBoardLock &0x80);
            settings.IsSideKeyLock = Convert.ToBoolean(settingData.KeyBoardLock & 0x40);
            settings.IsPanelLock = Convert.ToBoolean(settingData.KeyBoardLock & 0x20);
            settings.KeyLockMode = (settingData.KeyBoardLock & 0x02)>>1;
            // FuncSwitch1 packs six flags in bits 7 to 2, from high to low; its low two bits are
            // the StunMode value read below.
            settings.IsWx_Scan = Convert.ToBoolean((settingData.FuncSwitch1 & 0x80)>>7);
            settings.IsAGC=Convert.ToBoolean((settingData.FuncSwitch1 &0x40) >> 6);
            settings.IsRTC = Convert.ToBoolean((settingData.FuncSwitch1 & 0x20) >> 5);
            settings.IsDisplayBatteryLevel = Convert.ToBoolean((settingData.FuncSwitch1 & 0x10) >> 4);
            settings.IsBatterLevelReport = Convert.ToBoolean((settingData.FuncSwitch1 & 0x08) >> 3);
            settings.IsLowBatteryReminder = Convert.ToBoolean((settingData.FuncSwitch1 & 0x04) >> 2);
            settings.StunMode = settingData.FuncSwitch1 & 0x03;
            // FuncSwitch2 flags use bits 7 to 2 in the same high-to-low style; bits 1 and 0 are
            // not read.
            settings.IsVoicePrompts = Convert.ToBoolean((settingData.FuncSwitch2 & 0x80) >> 7);
            settings.IsTouchTone = Convert.ToBoolean((settingData.FuncSwitch2 & 0x40) >> 6);
            settings.IsTransmissionEndTone = Convert.ToBoolean((settingData.FuncSwitch2 & 0x20) >> 5);
            settings.IsSwitchVFO_Channel = Convert.ToBoolean((settingData.FuncSwitch2 & 0x10) >> 4);
            // This flag is inverted: a set 0x08 bit means the screen light is off, and a clear bit
            // means it is on.
            settings.IsScreenLight = !Convert.ToBoolean((settingData.FuncSwitch2 & 0x08) >> 3);
            settings.IsRogerBeep = Convert.ToBoolean((settingData.FuncSwitch2 & 0x04) >> 2);
            // The low 12 bits of Home1PwrupZone are kept as the zone only if they are below
            // ZoneNum and ZoneNum is itself below the ZoneList capacity. Otherwise the zone
            // becomes 0xFFF, which GetHomeCh treats as "no zone" and resolves against the plain
            // channel list.
            if ((settingData.Home1PwrupZone & 0xFFF) < zoneData.ZoneNum && zoneData.ZoneNum < zoneData.ZoneList.Length)
            {
                settings.BandA_SpecifyZone = settingData.Home1PwrupZone & 0xFFF;
            }
            else
            {
                settings.BandA_SpecifyZone = 0xFFF;
            }
            // The zone must be settled before this call, because GetHomeCh picks its branch from
            // that zone value, including the 0xFFF case.
            settings.BandA_SpecifyChannel = GetHomeCh((int)settings.BandA_SpecifyZone, (int)settingData.Home1PwrupChnl, zoneData, channelData);
            // When no channel can be resolved, both the zone and channel are reset to the same
            // defaults GetHomeCh returns for an out-of-range channel: zone 0xFFF and channel 3.
            if (settings.BandA_SpecifyChannel==null)
            {
                settings.BandA_SpecifyZone = 0xFFF;
                settings.BandA_SpecifyChannel = 3;
            }
            // The top four bits of Home1PwrupZone hold the power-on value, separate from the
            // 12-bit zone. For example, 0x2005 gives zone 5 and power-on 2.
            settings.BandA_PowerOn = (settingData.Home1PwrupZone & 0xF000) >> 12;
            settings.RelayTailDelayTime=settingData.RelayTailDelay;
            settings.MIC=settingData.MICSpk;
            // AGCSpk is split 3/5: the top three bits are the speaker value (0 to 7) and the low
            // five bits are the threshold (0 to 31).
            settings.AGCSpk = (settingData.AGCSpk & 0xE0) >> 5;
            settings.AGCThreshold = settingData.AGCSpk & 0x1f;
            settings.SceneMode=settingData.SceneMode;
            settings.ShutDown_Auto=settingData.AutoOFF;
            settings.MenuExitDelayTime=settingData.MenuOutTime;
            settings.Vox_Threshold=(settingData.VoxSetting&0xF0)>>4;
            settings.Vox_DelayTime=settingData.VoxSetting&0x0F;
            // Bits 4 to 6 of FunUISetting feed only the BandSelection mapping below; they are not
            // stored themselves.
            int temp2 = (settingData.FunUISetting & 0x70) >> 4;
            settings.BandIndex = (settingData.FunUISetting & 0x0C) >> 2;
            // Maps the (temp2, BandIndex) pair to a selection: (1,0) gives 0, (2,1) gives 1, (3,0)
            // gives 2, and any other pair gives 3. For example, FunUISetting 0x30 has temp2 3 and
            // BandIndex 0, so it gives 2; 0x34 has BandIndex 1 and falls through to 3.
            settings.BandSelection = temp2 == 1 && settings.BandIndex == 0 ? 0 : (temp2 == 3 && settings.BandIndex == 0 ? 2 : (temp2 == 2 && settings.BandIndex == 1 ? 1 : 3));
            settings.ChannelDisplay = settingData.FunUISetting & 0x03;
            // Band B follows the same zone validation and fallback as band A, using Home2PwrupZone
            // and Home2PwrupChnl.
            if ((settingData.Home2PwrupZone & 0xFFF) < zoneData.ZoneNum && zoneData.ZoneNum < zoneData.ZoneList.Length)
            {
                settings.BandB_SpecifyZone = settingData.Home2PwrupZone & 0xFFF;
            }
            else
            {
                settings.BandB_SpecifyZone = 0xFFF;
            }
            settings.BandB_SpecifyChannel = GetHomeCh((int)settings.BandB_SpecifyZone, (int)settingData.Home2PwrupChnl, zoneData, channelData);
            if (settings.BandB_SpecifyChannel==null)
            {
                settings.BandB_SpecifyZone = 0xFFF;
                settings.BandB_SpecifyChannel = 3;
            }
            settings.BandB_PowerOn = (settingData.Home2PwrupZone & 0xF000) >> 12;
            // Band C repeats the same pattern with Home3PwrupZone and Home3PwrupChnl.
            if ((settingData.Home3PwrupZone & 0xFFF) < zoneData.ZoneNum && zoneData.ZoneNum < zoneData.ZoneList.Length)
            {
                settings.BandC_SpecifyZone = settingData.Home3PwrupZone & 0xFFF;
            }
            else
            {
                settings.BandC_SpecifyZone = 0xFFF;
            }
            settings.BandC_SpecifyChannel = GetHomeCh((int)settings.BandC_SpecifyZone, (int)settingData.Home3PwrupChnl, zoneData, channelData);
            if (settings.BandC_SpecifyChannel==null)
            {
                settings.BandC_SpecifyZone = 0xFFF;
                settings.BandC_SpecifyChannel = 3;
            }
            settings.BandC_PowerOn = (settingData.Home3PwrupZone & 0xF000) >> 12;
            // HomeChType holds one bit per band: bit 0 for A, bit 1 for B and bit 2 for C, each
            // reduced to 0 or 1.
            settings.BandA_ChannelType = settingData.HomeChType&0x01;
            settings.BandB_ChannelType = (settingData.HomeChType & 0x02) >> 1;
            settings.BandC_ChannelType = (settingData.HomeChType & 0x04) >> 2;
            settings.FreStep=settingData.StepFre;
            settings.Language=settingData.Language;
            // blLight packs brightness in the high nibble and backlight time in the low nibble.
            settings.BacklightBrightness=(settingData.blLight&0xF0)>>4;
            settings.BacklightTime=settingData.blLight&0x0F;
            settings.NOAAChannel = settingData.WXChannel;
            settings.CallTone=settingData.CallTone;
            settings.SpreadSpectrumMode=settingData.SpreadSpectrumMode;
            settings.Region=settingData.SaleArea;
            // Bit 0 of TailElimination is the on/off switch; the remaining seven bits, shifted
            // down by one, are the value. For example, 0x07 gives value 3 with the switch on.
            settings.TailElimination=(settingData.TailElimination&0xFE)>>1;
            settings.TailEliminationSwitch=Convert.ToBoolean(settingData.TailElimination&0x01);
            settings.RadioIdList=settingData.RadioId;
            settings.RadioNameList=settingData.RadioName;

            settings.SingleTone = settingData.SingleTone;
            settings.ScanList=settingData.ScanList;
            settings.BatteryDisplayMode=settingData.BatteryDisplayMode;
            settings.RxOrTxDisplay=settingData.RXORTXDisplayMode;
            return settings;
        }
        /// <summary>
        /// Twin of GetSettingsData for the ZoneData_1 layout, resolving home channels through
        /// GetHomeCh_1. Apart from the zone struct type, the only difference is the zone bound: the
        /// band A and B checks accept ZoneNum equal to the ZoneList length, while the band C check
        /// keeps the strict bound.
        /// </summary>
        public static HA1G_Settings GetSettingsData_2(HA1GDataModel.SettingData settingData, HA1GDataModel.ZoneData_1 zoneData, HA1GDataModel.ChannelData channelData)
        {
            HA1G_Settings settings = new HA1G_Settings();

            settings.Read_Pwd = DataConvertUtil.BytesToPassword(settingData.ReadPwd, 0, settingData.ReadPwd.Length, settingData.ReadPwd.Length);
            settings.Write_Pwd = DataConvertUtil.BytesToPassword(settingData.WritePwd, 0, settingData.WritePwd.Length, settingData.WritePwd.Length);
            settings.PowerOn_Pwd = DataConvertUtil.BytesToPassword(settingData.PowerOnPwd, 0, settingData.PowerOnPwd.Length, settingData.PowerOnPwd.Length);
            settings.SquelchLevel = (settingData.SqlModeflag & 0xF0) >> 4;
            settings.BatteryDelayTime = (settingData.PowerSaving & 0xF0) >> 4;
            settings.BatteryMode = settingData.PowerSaving & 0x0F;
            settings.ShortPress_Tk1 = settingData.TK1_Short;
            settings.LongPress_Tk1 = settingData.TK1_Long;
            settings.ShortPress_Sk1 = settingData.SK1_Short;
            settings.LongPress_Sk1 = settingData.SK1_Long;
            settings.ShortPress_Sk2 = settingData.SK2_Short;
            settings.LongPress_Sk2 = settingData.SK2_Long;
            settings.PressTime = settingData.Is_LongTime;
            settings.IsKeyLock = Convert.ToBoolean(settingData.KeyBoardLock & 0x01);
            settings.IsChannelKnobLock = Convert.ToBoolean(settingData.KeyBoardLock & 0x80);
            settings.IsSideKeyLock = Convert.ToBoolean(settingData.KeyBoardLock & 0x40);
            settings.IsPanelLock = Convert.ToBoolean(settingData.KeyBoardLock & 0x20);
            settings.KeyLockMode = (settingData.KeyBoardLock & 0x02) >> 1;
            settings.IsWx_Scan = Convert.ToBoolean((settingData.FuncSwitch1 & 0x80) >> 7);
            settings.IsAGC = Convert.ToBoolean((settingData.FuncSwitch1 & 0x40) >> 6);
            settings.IsRTC = Convert.ToBoolean((settingData.FuncSwitch1 & 0x20) >> 5);
            settings.IsDisplayBatteryLevel = Convert.ToBoolean((settingData.FuncSwitch1 & 0x10) >> 4);
            settings.IsBatterLevelReport = Convert.ToBoolean((settingData.FuncSwitch1 & 0x08) >> 3);
            settings.IsLowBatteryReminder = Convert.ToBoolean((settingData.FuncSwitch1 & 0x04) >> 2);
            settings.StunMode = settingData.FuncSwitch1 & 0x03;
            settings.IsVoicePrompts = Convert.ToBoolean((settingData.FuncSwitch2 & 0x80) >> 7);
            settings.IsTouchTone = Convert.ToBoolean((settingData.FuncSwitch2 & 0x40) >> 6);
            settings.IsTransmissionEndTone = Convert.ToBoolean((settingData.FuncSwitch2 & 0x20) >> 5);
            settings.IsSwitchVFO_Channel = Convert.ToBoolean((settingData.FuncSwitch2 & 0x10) >> 4);
            settings.IsScreenLight = !Convert.ToBoolean((settingData.FuncSwitch2 & 0x08) >> 3);
            settings.IsRogerBeep = Convert.ToBoolean((settingData.FuncSwitch2 & 0x04) >> 2);
            // Here ZoneNum may equal ZoneList.Length. For example, with ZoneNum 4 and a 4-entry
            // ZoneList, zone 2 is kept, whereas GetSettingsData would fall back to 0xFFF.
            if ((settingData.Home1PwrupZone & 0xFFF) < zoneData.ZoneNum && zoneData.ZoneNum <= zoneData.ZoneList.Length)
            {
                settings.BandA_SpecifyZone = settingData.Home1PwrupZone & 0xFFF;
            }
            else
            {
                settings.BandA_SpecifyZone = 0xFFF;
            }
            // GetHomeCh_1 reads the ZoneData_1 layout and otherwise follows the same branch rules
            // as GetHomeCh.
            settings.BandA_SpecifyChannel = GetHomeCh_1((int)settings.BandA_SpecifyZone, (int)settingData.Home1PwrupChnl, zoneData, channelData);
            if (settings.BandA_SpecifyChannel == null)
            {
                settings.BandA_SpecifyZone = 0xFFF;
                settings.BandA_SpecifyChannel = 3;
            }
            settings.BandA_PowerOn = (settingData.Home1PwrupZone & 0xF000) >> 12;
            settings.RelayTailDelayTime = settingData.RelayTailDelay;
            settings.MIC = settingData.MICSpk;
            settings.AGCSpk = (settingData.AGCSpk & 0xE0) >> 5;
            settings.AGCThreshold = settingData.AGCSpk & 0x1f;
            settings.SceneMode = settingData.SceneMode;
            settings.ShutDown_Auto = settingData.AutoOFF;
            settings.MenuExitDelayTime = settingData.MenuOutTime;
            settings.Vox_Threshold = (settingData.VoxSetting & 0xF0) >> 4;
            settings.Vox_DelayTime = settingData.VoxSetting & 0x0F;
            int temp2 = (settingData.FunUISetting & 0x70) >> 4;
            settings.BandIndex = (settingData.FunUISetting & 0x0C) >> 2;
            settings.BandSelection = temp2 == 1 && settings.BandIndex == 0 ? 0 : (temp2 == 3 && settings.BandIndex == 0 ? 2 : (temp2 == 2 && settings.BandIndex == 1 ? 1 : 3));
            settings.ChannelDisplay = settingData.FunUISetting & 0x03;
            if ((settingData.Home2PwrupZone & 0xFFF) < zoneData.ZoneNum && zoneData.ZoneNum <= zoneData.ZoneList.Length)
            {
                settings.BandB_SpecifyZone = settingData.Home2PwrupZone & 0xFFF;
            }
            else
            {
                settings.BandB_SpecifyZone = 0xFFF;
            }
            settings.BandB_SpecifyChannel = GetHomeCh_1((int)settings.BandB_SpecifyZone, (int)settingData.Home2PwrupChnl, zoneData, channelData);
            if (settings.BandB_SpecifyChannel == null)
            {
                settings.BandB_SpecifyZone = 0xFFF;
                settings.BandB_SpecifyChannel = 3;
            }
            settings.BandB_PowerOn = (settingData.Home2PwrupZone & 0xF000) >> 12;
            // Unlike bands A and B in this method, band C still requires ZoneNum to be strictly
            // below the ZoneList length.
            if ((settingData.Home3PwrupZone & 0xFFF) < zoneData.ZoneNum && zoneData.ZoneNum < zoneData.ZoneList.Length)
            {
                settings.BandC_SpecifyZone = settingData.Home3PwrupZone & 0xFFF;
            }
            else
            {
                settings.BandC_SpecifyZone = 0xFFF;
            }
            settings.BandC_SpecifyChannel = GetHomeCh_1((int)settings.BandC_SpecifyZone, (int)settingData.Home3PwrupChnl, zoneData, channelData);
            if (settings.BandC_SpecifyChannel == null)
            {
                settings.BandC_SpecifyZone = 0xFFF;
                settings.BandC_SpecifyChannel = 3;
            }
            settings.BandC_PowerOn = (settingData.Home3PwrupZone & 0xF000) >> 12;
            settings.BandA_ChannelType = settingData.HomeChType & 0x01;
            settings.BandB_ChannelType = (settingData.HomeChType & 0x02) >> 1;
            settings.BandC_ChannelType = (settingData.HomeChType & 0x04) >> 2;
            settings.FreStep = settingData.StepFre;
            settings.Language = settingData.Language;
            settings.BacklightBrightness = (settingData.blLight & 0xF0) >> 4;
            settings.BacklightTime = settingData.blLight & 0x0F;
            settings.NOAAChannel = settingData.WXChannel;
            settings.CallTone = settingData.CallTone;
            settings.SpreadSpectrumMode = settingData.SpreadSpectrumMode;
            settings.Region = settingData.SaleArea;
            settings.TailElimination = (settingData.TailElimination & 0xFE) >> 1;
            settings.TailEliminationSwitch = Convert.ToBoolean(settingData.TailElimination & 0x01);
            settings.RadioIdList = settingData.RadioId;
            settings.RadioNameList = settingData.RadioName;

            settings.SingleTone = settingData.SingleTone;
            settings.ScanList = settingData.ScanList;
            settings.BatteryDisplayMode = settingData.BatteryDisplayMode;
            settings.RxOrTxDisplay = settingData.RXORTXDisplayMode;
            return settings;
        }

        /// <summary>
        /// Builds one HA1G_Zone for each of the first ZoneNum entries in ZoneList. Each entry gives
        /// a slot in zoneInfo, and that slot supplies the name and channel slots. Entries past
        /// ZoneList or pointing past zoneInfo produce no zone, so AreaSheetIndex can skip numbers
        /// in the result.
        /// </summary>
        public static List<HA1G_Zone> GetZoneList(HA1GDataModel.ZoneData zoneData, HA1GDataModel.ChannelData channelData)
        {
            List<HA1G_Zone> listDataDMR = new List<HA1G_Zone>();
            for (int i = 0; i < zoneData.ZoneNum; i++)
            {
                if (i < zoneData.ZoneList.Length)
                {
                    int zoneNum = zoneData.ZoneList[i];
                    // A zone slot outside zoneInfo is dropped rather than raising an index error.
                    if (zoneNum < zoneData.zoneInfo.Length)
                    {
                        HA1GDataModel.ZoneInfo item = zoneData.zoneInfo[zoneNum];
                        HA1G_Zone model = new HA1G_Zone()
                        {
                            AreaSheetIndex = i,  //下发--信道块索引
                            AreaNum = zoneNum,  //下发
                            AreaSheeStatus = true, //是否上传--值为true时有效
                            AreaSheetName = DataConvertUtil.BytesToStr(item.Alias, 0, 12).Replace(" ", ""),
                            AreaChannelCount = item.ChannelNum,
                            AreaChannelList = new List<int>()
                        };
                        // Only the first ChannelNum slot numbers are used, and they are sorted
                        // ascending before mapping. For example, Channel_Num [7,2,9] with
                        // ChannelNum 2 gives [2,7], which maps to [ChList[2], ChList[7]].
                        List<int> list = item.Channel_Num.Take(item.ChannelNum).Select(o => (int)o).Order().ToList();
                        for (int j = 0; j < list.Count; j++)
                        {
                            // Slot numbers past ChList are dropped, so AreaChannelList can be
                            // shorter than AreaChannelCount, which keeps the raw count.
                            if (list[j] < channelData.ChList.Length)
                            {
                                model.AreaChannelList.Add((int)channelData.ChList[list[j]]);
                            }
                        }
                        model.AreaChannelList = model.AreaChannelList.ToList();
                        listDataDMR.Add(model);
                    }
                }

            }
            return listDataDMR;
        }
        /// <summary>
        /// Same walk as GetZoneList, but over the ZoneData_1 and ZoneInfo_1 layout used by
        /// ProgramData_2; the indexing, sorting and skipping rules are identical.
        /// </summary>
        public static List<HA1G_Zone> GetZoneList_2(HA1GDataModel.ZoneData_1 zoneData, HA1GDataModel.ChannelData channelData)
        {
            List<HA1G_Zone> listDataDMR = new List<HA1G_Zone>();
            for (int i = 0; i < zoneData.ZoneNum; i++)
            {
                if (i < zoneData.ZoneList.Length)
                {
                    int zoneNum = zoneData.ZoneList[i];
                    if (zoneNum < zoneData.zoneInfo.Length)
                    {
                        HA1GDataModel.ZoneInfo_1 item = zoneData.zoneInfo[zoneNum];
                        HA1G_Zone model = new HA1G_Zone()
                        {
                            AreaSheetIndex = i,  //下发--信道块索引
                            AreaNum = zoneNum,  //下发
                            AreaSheeStatus = true, //是否上传--值为true时有效
                            AreaSheetName = DataConvertUtil.BytesToStr(item.Alias, 0, 12).Replace(" ", ""),
                            AreaChannelCount = item.ChannelNum,
                            AreaChannelList = new List<int>()
                        };
                        // The same rule applies: take the first ChannelNum slots, sort them
                        // ascending, and map each through ChList.
                        List<int> list = item.Channel_Num.Take(item.ChannelNum).Select(o => (int)o).Order().ToList();
                        for (int j = 0; j < list.Count; j++)
                        {
                            if (list[j] < channelData.ChList.Length)
                            {
                                model.AreaChannelList.Add((int)channelData.ChList[list[j]]);
                            }
                        }
                        model.AreaChannelList = model.AreaChannelList.ToList();
                        listDataDMR.Add(model);
                    }
                }


            }
            return listDataDMR;
        }
        /// <summary>
        /// Builds one HA1G_Channel for each of the first ChNum entries in ChList. Each entry is a
        /// slot in channelInfo, whose bytes GetChInfoByChBytes unpacks into the model. Entries past
        /// ChList, or slots past channelInfo, are left out, so ChannelSheetIndex keeps its original
        /// position and may have gaps.
        /// </summary>
        public static List<HA1G_Channel> GetChannelList(HA1GDataModel.ChannelData channelData)
        {
            List<HA1G_Channel> listChannel = new List<HA1G_Channel>();

            for (int count = 0; count < channelData.ChNum; count++)
            {
                HA1G_Channel model = new HA1G_Channel();
                model.ChannelSheetIndex = count;//下发--信道块索引
                // ChNum may exceed the ChList capacity; those extra counts are ignored.
                if (count < channelData.ChList.Length)
                {
                    model.ChNum = channelData.ChList[count];
                    model.ChannelStatus = true;  //是否上传--值为true时有效
                    // The model is filled in place by the extension call on the next line and
                    // added only when its slot exists in channelInfo.
                    if (!(model.ChNum >= channelData.channelInfo.Length))
                    {
                        //设置型号实体
                        model.GetChInfoByChBytes(channelData.channelInfo[model.ChNum ?? default(int)]);
                        listChannel.Add(model);
                    }
                }
            }

            return listChannel;
        }
        /// <summary>
        /// Reads the scan lists of the older ScanData layout. Each of the first ScanNum entries of
        /// ScanList selects a scanInfo slot. Channel fields inside the slot are slot numbers that
        /// are translated through ChList into the numbers stored on the model.
        /// </summary>
        public static List<HA1G_Scan> GetScanList(HA1GDataModel.ScanData scanData, HA1GDataModel.ChannelData channelData)
        {
            List<HA1G_Scan> listScan = new List<HA1G_Scan>();

            for (int i = 0; i < scanData.ScanNum; i++)
            {
                HA1G_Scan model = new HA1G_Scan();
                model.ScanSheetIndex = i;//下发--信道块索引
                if (i < scanData.ScanList.Length)
                {
                    model.ScanNum = scanData.ScanList[i]; //下发
                    model.ScanStatus = true;  //是否上传--值为true时有效
                    // A scan slot outside scanInfo leaves the model unadded, even though its index
                    // and status were already set.
                    if (!(model.ScanNum >= scanData.scanInfo.Length))
                    {
                        HA1GDataModel.ScanInfo item = scanData.scanInfo[model.ScanNum ?? default(int)];
                        {
                            model.ScanSheetName = DataConvertUtil.BytesToStr(item.Alias, 0, 12).Replace(" ", "");
                            // ScanChannelConfig splits into the transmit-channel choice (high
                            // nibble) and stay condition (low nibble). ScanHangConfig gives hang
                            // time in the high nibble and the talkback flag in bit 0x08.
                            model.SpecifyTransmitChannel = (item.ScanChannelConfig & 0xf0) >> 4;
                            model.ScanStayConditions = item.ScanChannelConfig & 0x0f;
                            model.HangTime = (item.ScanHangConfig & 0xF0) >> 4;
                            model.IsTalkback = Convert.ToBoolean(item.ScanHangConfig & 0x08);
                            model.ChannelsNum = item.ScanChannel_Num;
                            //发射信道赋值
                            if (item.TxChannel < channelData.ChList.Length)
                            {
                                // A raw ChList value of 65535 is replaced by ChList[3]. A
                                // TxChannel past ChList also falls back to ChList[3], so a scan
                                // always receives some transmit channel. This step requires ChList
                                // to have at least four entries.
                                int ch = channelData.ChList[item.TxChannel];
                                model.TransmitChannel = ch == 65535 ? channelData.ChList[3] : ch;
                            }
                            else
                            {
                                model.TransmitChannel = (int)channelData.ChList[3];
                            }
                            //优先信道赋值
                            if (item.P1CH < channelData.ChList.Length)
                            {
                                // For the priority channels, only an out-of-range slot yields
                                // 65535. An in-range slot is copied from ChList unchanged, with no
                                // extra check for 65535.
                                model.PriorityChannel1 = (int)channelData.ChList[item.P1CH];
                            }
                            else
                            {
                                model.PriorityChannel1 = 65535;
                            }
                            //优先信道赋值2
                            if (item.P2CH < channelData.ChList.Length)
                            {
                                model.PriorityChannel2 = (int)channelData.ChList[item.P2CH];
                            }
                            else
                            {
                                model.PriorityChannel2 = 65535;
                            }
                            model.ScanMode = item.ScanMode;
                            // Scan members keep their stored order, unlike zone members, which are
                            // sorted. Only the first ScanChannel_Num slots are read, and
                            // ChannelsNum keeps that raw count even if out-of-range slots are
                            // dropped below.
                            List<int> ChsList = item.ScanChannel.Take(item.ScanChannel_Num).Select(o => (int)o).ToList();
                            for (int j = 0; j < ChsList.Count; j++)
                            {
                                if (ChsList[j] < channelData.ChList.Length)
                                {
                                    model.Channels.Add((int)channelData.ChList[ChsList[j]]);
                                }
                            }
                            listScan.Add(model);
                        }
                    }
                }
            }
            return listScan;
        }
        /// <summary>
        /// Reads alarm entries in the same count/list/slot pattern. Each kept entry is unpacked
        /// from packed bytes, and its jump channel is translated through ChList.
        /// </summary>
        public static List<HA1G_Emer> GetAlarmList(HA1GDataModel.AlarmData alarmData, HA1GDataModel.ChannelData channelData)
        {
            List<HA1G_Emer> listAlarm = new List<HA1G_Emer>();
            for (int i = 0; i < alarmData.AlarmNum; i++)
            {
                HA1G_Emer model = new HA1G_Emer();
                model.AlarmSheetIndex = i;  //下发--信道块索引
                if (i < alarmData.AlarmList.Length)
                {
                    model.AlarmNum = alarmData.AlarmList[i];  //下发--Dat页
                    model.AlarmStatus = true;  //是否上传--值为true时有效
                    // AlarmNum is stored before this range test, but an alarm whose slot lies
                    // outside alarmInfo is never added to the list.
                    if (model.AlarmNum < alarmData.alarmInfo.Length)
                    {
                        HA1GDataModel.AlarmInfo item = alarmData.alarmInfo[model.AlarmNum ?? default(int)];
                       
                        {
                            model.EmerSheetName = DataConvertUtil.BytesToStr(item.Alias, 0, 12).Replace(" ", ""); //下发
                            // 240 is 0xF0: the type comes from the high nibble and the mode from
                            // the low nibble of EmgTypeAndMode.
                            model.AlarmType = (item.EmgTypeAndMode & 240) >> 4; //下发
                            model.AlarmMode = item.EmgTypeAndMode & 0x0F; //下发
                                                                              //报警恢复信道赋值
                            if (item.EmgJumpChannel >= 0 && item.EmgJumpChannel != 65535 && item.EmgJumpChannel < channelData.ChList.Length)
                            {
                                model.AlarmRevertCh = (int)channelData.ChList[item.EmgJumpChannel];
                            }
                            else
                            {
                                // AlarmRevertCh is set to 65535 when EmgJumpChannel is already
                                // 65535 or lies past ChList. An in-range entry is mapped through
                                // ChList.
                                model.AlarmRevertCh = 65535;
                            }
                            // AlarmToneAndTxAndCTCMode packs the local tone flag in bit 7,
                            // background transmit in bit 6, and tone mode in bits 4 to 5; its low
                            // nibble is not read here. The next two packed bytes are split into
                            // high and low nibbles in the same way.
                            model.LocalAlarmTone = Convert.ToBoolean(item.AlarmToneAndTxAndCTCMode & 0x80); //下发
                            model.BackgroundTx = (item.AlarmToneAndTxAndCTCMode & 0x40) >> 6; //下发
                            model.AlarmToneMode = (item.AlarmToneAndTxAndCTCMode & 0x30) >> 4; //下发
                            model.AlarmDuration = (item.EmgDurationAndCycle & 0xF0) >> 4;  //下发
                            model.AlarmCycle = item.EmgDurationAndCycle & 0x0F; //下发
                            model.AlarmMICTime = (item.HotMicAndTxInterval & 240) >> 4; //下发
                            model.AlarmInterval = item.HotMicAndTxInterval & 0x0F;  //下发
                            model.AlarmId = item.AlarmId;  //下发
                            listAlarm.Add(model);
                        }
                    }
                }
            }
            return listAlarm;
        }
        /// <summary>
        /// Reads FM entries in the same count/list/slot pattern. Each kept entry gets its name and
        /// receive frequency. Entries whose slot falls outside fmInfo are skipped.
        /// </summary>
        public static List<HA1G_FM> GetFMList(HA1GDataModel.FMData fMData)
        {
            List<HA1G_FM> listFM = new List<HA1G_FM>();
            for (int i = 0; i < fMData.FMNum; i++)
            {
                if (i < fMData.FMList.Length)
                {
                    HA1G_FM model = new HA1G_FM()
                    {
                        FMSheetIndex = i,
                        FMNum = fMData.FMList[i],
                    };
                    if (model.FMNum < fMData.fmInfo.Length)
                    { 
                        HA1GDataModel.FMInfo item = fMData.fmInfo[model.FMNum];
                        model.FMSheetName = DataConvertUtil.BytesToStr(item.Alias, 0, 12).Replace(" ", "");
                        // The raw frequency is divided by one million. For example, 98500000 gives
                        // 98.5.
                        model.Frequency = (decimal)item.RxFreq / 1000000;
                        listFM.Add(model);
                    }
                }
            }
            return listFM;
        }
        /// <summary>
        /// Unpacks the single shared DTMF settings block. The two packed bytes are split by nibble
        /// and by bit, and the ID and framing codes are converted from their byte arrays to
        /// strings.
        /// </summary>
        public static HA1G_DTMFComm GetDTMFComm(HA1GDataModel.DTMFData dTMFData)
        {
            // StunAndAniAndSToneAndPTT layout: bits 6 to 7 are the stun mode (0 to 3), bit 5 is
            // ANI display, bit 4 is side tone, bits 2 to 3 are the PTT ID type, and bits 0 to 1
            // are not read.
            return new HA1G_DTMFComm()
            {
                AutoResetTime = (dTMFData.dtmfComm.AutoResetAndCodeDelayTime & 0xF0) >> 4,
                CodeDelayTime = dTMFData.dtmfComm.AutoResetAndCodeDelayTime & 0x0F,
                StunMode = (dTMFData.dtmfComm.StunAndAniAndSToneAndPTT & 0xC0) >> 6,
                ShowAni = Convert.ToBoolean((dTMFData.dtmfComm.StunAndAniAndSToneAndPTT & 0x20) >> 5),
                SideTone = Convert.ToBoolean((dTMFData.dtmfComm.StunAndAniAndSToneAndPTT & 0x10) >> 4),
                PTTIdType = (dTMFData.dtmfComm.StunAndAniAndSToneAndPTT & 0x0C) >> 2,
                CallId = DataConvertUtil.BytesToStr(dTMFData.dtmfComm.CallId),
                StunId = DataConvertUtil.BytesToStr(dTMFData.dtmfComm.StunId),
                ReviveId = DataConvertUtil.BytesToStr(dTMFData.dtmfComm.ReviveId),
                BOT = DataConvertUtil.BytesToStr(dTMFData.dtmfComm.BOT),
                EOT = DataConvertUtil.BytesToStr(dTMFData.dtmfComm.EOT),
            };
        }
        /// <summary>
        /// Reads the DTMF code sets in the count/list/slot pattern. Each kept set gets its name,
        /// code length, signaling, group and intermediate codes, ten fast-call strings and two
        /// enable flags.
        /// </summary>
        public static List<HA1G_DTMF> GetDTMFList(HA1GDataModel.DTMFData dTMFData)
        {
            List<HA1G_DTMF> listDTMF = new List<HA1G_DTMF>();
            for (int i = 0; i < dTMFData.DTMFNum; i++)
            {
                if (i < dTMFData.DTMFList.Length)
                {
                    HA1G_DTMF model = new HA1G_DTMF()
                    {
                        DTMFSheetIndex = i,
                        DTMFNum = (int)dTMFData.DTMFList[i],
                        DTMFSheetStatus = true 
                    };
                    // The model is created and indexed before this test, but a slot outside
                    // DTMFInfo means it is never added.
                    if (model.DTMFNum < dTMFData.DTMFInfo.Length)
                    {
                        HA1GDataModel.DTMFConfig item = dTMFData.DTMFInfo[model.DTMFNum];
                        model.DTMFSheetName = DataConvertUtil.BytesToStr(item.Alias, 0, 12).Replace(" ","");
                        // Two packed bytes are each split into high and low nibbles. For example,
                        // DTMFCodeLenAndSignaling 0x31 gives code length 3 and signaling 1.
                        model.DTMFCodeLength = (item.DTMFCodeLenAndSignaling & 0xF0) >> 4;
                        model.DTMFSignaling = item.DTMFCodeLenAndSignaling & 0x0F;
                        model.GroupCode = (item.GroupAndIntermediateCode & 0xF0) >> 4;
                        model.IntermediateCode = item.GroupAndIntermediateCode & 0x0F;
                        model.FastCall1 = DataConvertUtil.BytesToStr(item.FastCall1);
                        model.FastCall2 = DataConvertUtil.BytesToStr(item.FastCall2);
                        model.FastCall3 = DataConvertUtil.BytesToStr(item.FastCall3);
                        model.FastCall4 = DataConvertUtil.BytesToStr(item.FastCall4);
                        model.FastCall5 = DataConvertUtil.BytesToStr(item.FastCall5);
                        model.FastCall6 = DataConvertUtil.BytesToStr(item.FastCall6);
                        model.FastCall7 = DataConvertUtil.BytesToStr(item.FastCall7);
                        model.FastCall8 = DataConvertUtil.BytesToStr(item.FastCall8);
                        model.FastCall9 = DataConvertUtil.BytesToStr(item.FastCall9);
                        model.FastCall10 = DataConvertUtil.BytesToStr(item.FastCall10);
                        // Only the low two bits of Pro are read: 0x02 enables encoding and 0x01
                        // enables decoding.
                        model.IsEncodingEnable = Convert.ToBoolean(item.Pro & 0x02);
                        model.IsDecodingEnable = Convert.ToBoolean(item.Pro & 0x01);
                        listDTMF.Add(model);
                    }
                }
            }
            return listDTMF;
        }
        /// <summary>
        /// Reads NOAA entries exactly like GetFMList: a name, plus the receive frequency divided by
        /// one million, for each entry whose slot lies inside noaaInfo.
        /// </summary>
        public static List<HA1G_NOAA> GetNOAAList(HA1GDataModel.NOAAData nOAAData)
        {
            List<HA1G_NOAA> listNOAA = new List<HA1G_NOAA>();
            for (int i = 0; i < nOAAData.NOAANum; i++)
            {
                if (i < nOAAData.NOAAList.Length)
                {
                    HA1G_NOAA model = new HA1G_NOAA()
                    {
                        NOAASheetIndex = i,
                        NOAANum = (int)nOAAData.NOAAList[i],
                    };
                    // NOAANum is kept on the model even when its slot is out of range, but such a
                    // model is never added.
                    if (model.NOAANum < nOAAData.noaaInfo.Length)
                    {
                        HA1GDataModel.NOAAInfo item = nOAAData.noaaInfo[model.NOAANum];
                        model.NOAASheetName = DataConvertUtil.BytesToStr(item.Alias, 0, 12).Replace(" ", "");
                        model.Frequency = (decimal)item.RxFreq / 1000000;
                        listNOAA.Add(model);
                    }
                }
            }
            return listNOAA;
        }
        /// <summary>
        /// Same reading rules as GetScanList, applied to the NewScanData and NewScanInfo layout
        /// used by the two newer loaders, including the ChList[3] fallback for the transmit channel
        /// and 65535 for out-of-range priority channels.
        /// </summary>
        public static List<HA1G_Scan> GetNewScanList(HA1GDataModel.NewScanData scanData, HA1GDataModel.ChannelData channelData)
        {
            List<HA1G_Scan> listScan = new List<HA1G_Scan>();
            for (int i = 0; i < scanData.ScanNum; i++)
            {
                HA1G_Scan model = new HA1G_Scan();
                model.ScanSheetIndex = i; //下发--信道块索引
                if (i < scanData.ScanList.Length)
                {
                    model.ScanNum=scanData.ScanList[i]; //下发
                    model.ScanStatus=true;  //是否上传--值为true时有效
                    if (!(model.ScanNum >= scanData.scanInfo.Length))
                    {
                        HA1GDataModel.NewScanInfo item = scanData.scanInfo[model.ScanNum??default(int)];
                        {
                            model.ScanSheetName = DataConvertUtil.BytesToStr(item.Alias, 0, 12).Replace(" ", "");
                            model.SpecifyTransmitChannel = (item.ScanChannelConfig & 0xf0) >> 4;
                            model.ScanStayConditions = item.ScanChannelConfig & 0x0f;
                            model.HangTime = (item.ScanHangConfig & 0xF0) >> 4;
                            model.IsTalkback = Convert.ToBoolean(item.ScanHangConfig & 0x08);
                            model.ChannelsNum = item.ScanChannel_Num;
                            //发射信道赋值
                            if (item.TxChannel < channelData.ChList.Length)
                            {
                                // As in GetScanList, 65535 in ChList and an out-of-range TxChannel
                                // both fall back to ChList[3].
                                int ch = channelData.ChList[item.TxChannel];
                                model.TransmitChannel = ch == 65535 ? channelData.ChList[3] : ch;
                            }
                            else
                            {
                                model.TransmitChannel = (int)channelData.ChList[3];
                            }
                            //优先信道赋值
                            if (item.P1CH < channelData.ChList.Length)
                            {
                                model.PriorityChannel1 = (int)channelData.ChList[item.P1CH];
                            }
                            else
                            {
                                model.PriorityChannel1 = 65535;
                            }
                            //优先信道赋值2
                            if (item.P2CH < channelData.ChList.Length)
                            {
                                model.PriorityChannel2 = (int)channelData.ChList[item.P2CH];
                            }
                            else
                            {
                                model.PriorityChannel2 = 65535;
                            }
                            model.ScanMode = item.ScanMode;
                            List<int> ChsList = item.ScanChannel.Take(item.ScanChannel_Num).Select(o => (int)o).ToList();
                            for (int j = 0; j < ChsList.Count; j++)
                            {
                                if (ChsList[j] < channelData.ChList.Length)
                                {
                                    model.Channels.Add((int)channelData.ChList[ChsList[j]]);
                                }
                            }
                            listScan.Add(model);
                        }
                    }
                }
            }
            return listScan;
        }
        /// <summary>
        /// Reads VFO scan ranges in the count/list/slot pattern. No channel mapping is done; each
        /// kept entry gets the scan settings and four band edge frequencies divided by one million.
        /// </summary>
        public static List<HA1G_VFOScan> GetVFOScanList(HA1GDataModel.VFOScanData vFOScanData)
        {
            List<HA1G_VFOScan> listScan = new List<HA1G_VFOScan>();
            for (int i = 0; i < vFOScanData.VFOScanNum; i++)
            {
                HA1G_VFOScan model = new HA1G_VFOScan();
                model.ScanSheetIndex = i; //下发--信道块索引
                if (i < vFOScanData.VFOScanList.Length)
                {
                    // Unlike the channel scan readers, this reader never sets a status flag on the
                    // model.
                    model.ScanNum = vFOScanData.VFOScanList[i]; //下发
                    if (!(model.ScanNum >= vFOScanData.vfoScanInfo.Length))
                    {
                        HA1GDataModel.VFOScanInfo item = vFOScanData.vfoScanInfo[model.ScanNum ?? default(int)];
                        // ScanHangConfig bit 0x04 holds the start condition (0 or 1), alongside
                        // the hang time nibble and the talkback bit used by the channel scans.
                        model.SpecifyTransmitChannel = (item.ScanConfig & 0xf0) >> 4;
                        model.ScanStayConditions = item.ScanConfig & 0x0f;
                        model.HangTime = (item.ScanHangConfig & 0xF0) >> 4;
                        model.IsTalkback = Convert.ToBoolean(item.ScanHangConfig & 0x08);
                        model.ScanStartCondition = (item.ScanHangConfig & 0x04) >> 2;
                        model.ScanMode = item.ScanMode;
                        // Only the VHF edges also get five-decimal strings. For example, 144000000
                        // gives 144 and "144.00000"; the UHF edges are stored as decimals only.
                        model.VHFFreq_Start = (decimal)item.VHFFreq_Start / 1000000;
                        model.VHFFreq_StartStr = string.Format("{0:F5}", model.VHFFreq_Start);
                        model.VHFFreq_End = (decimal)item.VHFFreq_End / 1000000;
                        model.VHFFreq_EndStr = string.Format("{0:F5}", model.VHFFreq_End);
                        model.UHFFreq_Start = (decimal)item.UHFFreq_Start / 1000000;
                        model.UHFFreq_End = (decimal)item.UHFFreq_End / 1000000;
                        listScan.Add(model);
                    }
                }
            }
            return listScan;
        }

        /// <summary>
        /// Extension that unpacks one ChannelInfo into the fields of the given model. Any exception
        /// is logged, leaving the model with whatever fields were set before the failure;
        /// GetChannelList still adds it.
        /// </summary>
        private static HA1G_Channel GetChInfoByChBytes(this HA1G_Channel model, HA1GDataModel.ChannelInfo item)
        {
            HA1G_Channel info = new HA1G_Channel();
            try
            {
                    model.ChannelSheetName = DataConvertUtil.BytesToStr(item.Alias, 0, 12).Replace(" ", "");
                    // Only the high nibble of CHMode is kept.
                    model.ChannelMode = item.CHMode >> 4;
                    model.PowerFixed = Convert.ToBoolean((item.CHPro & 0x80) >> 7);
                    model.BandWidthFixed = Convert.ToBoolean((item.CHPro & 0x40) >> 6);
                    model.TailElimination = (item.CHPro & 0x30) >> 4;
                    // CHPro layout: bit 7 fixes power, bit 6 fixes bandwidth, bits 4 to 5 hold
                    // tail elimination, bits 2 to 3 hold power, and bits 0 to 1 hold bandwidth.
                    model.ChannelPower = (item.CHPro & 0x0C) >> 2;
                    model.BandWidth = item.CHPro & 0x03;
                    model.ReciverFre = (decimal)item.RxFreq / 1000000;
                    // A raw frequency of uint.MaxValue yields an empty string, while ReciverFre
                    // still holds the divided value. Other values print with five decimals, for
                    // example 446006250 gives "446.00625".
                    model.ReciverFreStr = item.RxFreq == uint.MaxValue ? "" : $"{model.ReciverFre:F5}";
                    model.LaunchFre = (decimal)item.TxFreq / 1000000;
                    model.LaunchFreStr = item.TxFreq == uint.MaxValue ? "" : $"{model.LaunchFre:F5}";
                    // The type byte packs the value kind in bits 6 to 7, a code bit in bit 5, and
                    // the high four bits of a 12-bit value in its low nibble; the value byte
                    // supplies the low eight bits.
                    model.ReciverValueType = (item.RxCtdcssType & 0xC0) >> 6;
                    model.ReciverTypeCode = (item.RxCtdcssType & 0x20) >> 5;
                    model.ReciverHighValue = DataConvertUtil.StrToInt2(((item.RxCtdcssType & 0x0F)).ToString(), 4);
                    model.ReciverLowValue = DataConvertUtil.StrToInt2(item.RxCtdcssValue.ToString(), 8);
                    // Combines the low nibble and the value byte into one 12-bit number. For
                    // example, type low nibble 0x3 with value 0x75 gives 885.
                    int receiveValue = ((item.RxCtdcssType & 0x0f) << 8 | item.RxCtdcssValue);
                    // Kind 0 gives "0". Kind 1 gives the number divided by ten, so 885 becomes
                    // "88.5". Kind 2 gives "D" plus the octal form padded to three digits plus
                    // "N", so 19 becomes "D023N". Any other kind gives the same octal form ending
                    // in "I".
                    model.ReciverValueIndex = model.ReciverValueType == 0 ? "0" : (model.ReciverValueType == 1 ? $"{(Convert.ToDecimal(receiveValue) / 10)}" : (model.ReciverValueType == 2 ? $"D{Convert.ToString(receiveValue, 8).PadLeft(3, '0')}N" : $"D{Convert.ToString(receiveValue, 8).PadLeft(3, '0')}I"));
                    model.SquelchLevel = item.RxSqlMode;
                    model.LaunchValueType = (item.TxCtdcssType & 0xC0) >> 6;
                    model.LaunchTypeCode = (item.TxCtdcssType & 0x20) >> 5;
                    model.LaunchHighValue = DataConvertUtil.StrToInt2(((item.TxCtdcssType & 0x0F)).ToString(), 4);
                    model.LaunchLowValue = DataConvertUtil.StrToInt2(item.TxCtdcssValue.ToString(), 8);
                    int sendValue = ((item.TxCtdcssType & 0x0f) << 8 | item.TxCtdcssValue);
                    // The transmit side uses the same encoding as the receive side.
                    model.LaunchValueIndex = model.LaunchValueType == 0 ? "0" : (model.LaunchValueType == 1 ? $"{(Convert.ToDecimal(sendValue) / 10)}" : (model.LaunchValueType == 2 ? $"D{Convert.ToString(sendValue, 8).PadLeft(3, '0')}N" : $"D{Convert.ToString(sendValue, 8).PadLeft(3, '0')}I"));
                    // TxPermit packs the permission in its top two bits and a time in its low six
                    // bits (0 to 63).
                    model.LaunchPermissions = (item.TxPermit & 0xC0) >> 6;
                    model.LaunchTime = item.TxPermit & 0x3F;
                    // A stored time of 0 is shown as 1, so the model never carries 0 here.
                    model.LaunchTime = model.LaunchTime == 0 ? 1 : model.LaunchTime;
                    // Bits 3 to 4 of ChannelSwitch form a two-bit value (0 to 3), stored as a
                    // number despite the flag-style name. Bits 5, 6 and 7 are single flags.
                    model.IsOffline_ReversalEnable = (item.ChannelSwitch & 0x18) >> 3;
                    model.IsCompandingEnable = Convert.ToBoolean((item.ChannelSwitch & 0x40) >> 6);
                    model.IsScrambleEnable = Convert.ToBoolean((item.ChannelSwitch & 0x20) >> 5);
                    model.IsVoxEnable = Convert.ToBoolean(item.ChannelSwitch & 0x80);
                    model.Auto_Scan = (item.ScanList & 0x80) >> 7; //0自动关闭扫描,1自动开启
                    model.Scan_System = item.ScanList & 0x7F; //扫描组号 
                    model.Emer_System = item.AlarmSystem;
                    model.PTTIdType = (item.DTMFSignalSys &0x30) >> 4;
                    model.DTMF_System = item.DTMFSignalSys & 0x0F;
            }
            catch (Exception e)
            {
                // The exception is only logged; nothing is rethrown, so one bad channel does not
                // stop the whole read.
                LogsUtil.Error("HA1GReader:GetChInfoByChBytes:" + e.ToString());
            }
            return info;
        }
        /// <summary>
        /// Resolves a band's power-up channel to a ChList value. With zone 0xFFF the stored channel
        /// is read directly from ChList, offset by 3. With a real zone it is read through that
        /// zone's channel slots. It returns null when nothing valid is found, and the settings
        /// readers then fall back to zone 0xFFF and channel 3.
        /// </summary>
        private static int? GetHomeCh(int bandZone, int PwrupChnl, HA1GDataModel.ZoneData zoneData, HA1GDataModel.ChannelData channelData)
        {
            // With no zone, a stored channel whose offset position reaches ChNum gives 3. For
            // example, PwrupChnl 8 with ChNum 10 checks 11 >= 10 and returns 3.
            if ((bandZone == 0xFFF) & (PwrupChnl + 3 >= (int)channelData.ChNum))
            {
                return 3;
            }
            else if ((bandZone == 0xFFF) & (PwrupChnl + 3 < channelData.ChList.Length) && channelData.ChList[PwrupChnl + 3] != 65535)
            {
                // Reached only when the zone is 0xFFF, PwrupChnl + 3 lies inside ChList and that
                // entry is not 65535. Because & binds tighter than &&, the ChList read happens
                // only after the bounds test passes. For example, PwrupChnl 2 with ChNum 10
                // returns ChList[5].
                return (int)channelData.ChList[PwrupChnl + 3];
            }
            else if (bandZone != 0xFFF && bandZone < zoneData.ZoneList.Length && zoneData.ZoneList[bandZone] < zoneData.zoneInfo.Length)
            {
                // ZoneList maps the zone index to a zoneInfo slot, just as in GetZoneList; the
                // bounds are checked on the line above before either array is read.
                HA1GDataModel.ZoneInfo zoneInfo = zoneData.zoneInfo[zoneData.ZoneList[bandZone]];
                // The stored channel is used when it lies inside the zone's own count, the zone's
                // slot number is below ChNum - 3, and the mapped ChList entry indexes a real
                // channelInfo slot.
                if ((zoneInfo.ChannelNum <= zoneInfo.Channel_Num.Length) && (zoneInfo.ChannelNum > PwrupChnl) && (channelData.ChNum < channelData.ChList.Length) && (zoneInfo.Channel_Num[PwrupChnl] < (channelData.ChNum - 3)) && (channelData.ChList[zoneInfo.Channel_Num[PwrupChnl]] < channelData.channelInfo.Length))
                {
                    return (int)channelData.ChList[zoneInfo.Channel_Num[PwrupChnl]];
                }
                else if (channelData.ChNum < channelData.ChList.Length && zoneInfo.Channel_Num[0] < (channelData.ChNum - 3) && channelData.ChList[zoneInfo.Channel_Num[0]] < channelData.channelInfo.Length)
                {
                    // Otherwise the zone's first channel slot is tried under the same ChList and
                    // channelInfo checks.
                    return (int)channelData.ChList[zoneInfo.Channel_Num[0]];
                }
            }
            // Also reached with zone 0xFFF when the offset ChList entry is 65535, since the zone
            // branch requires a real zone.
            return null;
        }
        /// <summary>
        /// Same resolution as GetHomeCh, but reading the ZoneData_1 and ZoneInfo_1 layout; the
        /// branches, offsets and null result are identical.
        /// </summary>
        private static int? GetHomeCh_1(int bandZone, int PwrupChnl, HA1GDataModel.ZoneData_1 zoneData, HA1GDataModel.ChannelData channelData)
        {
            if ((bandZone == 0xFFF) & (PwrupChnl + 3 >= (int)channelData.ChNum))
            {
                return 3;
            }
            else if ((bandZone == 0xFFF) & (PwrupChnl + 3 < channelData.ChList.Length) && channelData.ChList[PwrupChnl + 3] != 65535)
            {
                return (int)channelData.ChList[PwrupChnl + 3];
            }
            else if (bandZone != 0xFFF && bandZone < zoneData.ZoneList.Length && zoneData.ZoneList[bandZone] < zoneData.zoneInfo.Length)
            {
                HA1GDataModel.ZoneInfo_1 zoneInfo = zoneData.zoneInfo[zoneData.ZoneList[bandZone]];
                if ((zoneInfo.ChannelNum <= zoneInfo.Channel_Num.Length) && (zoneInfo.ChannelNum > PwrupChnl) && (channelData.ChNum < channelData.ChList.Length) && (zoneInfo.Channel_Num[PwrupChnl] < (channelData.ChNum - 3)) && (channelData.ChList[zoneInfo.Channel_Num[PwrupChnl]] < channelData.channelInfo.Length))
                {
                    return (int)channelData.ChList[zoneInfo.Channel_Num[PwrupChnl]];
                }
                else if (channelData.ChNum < channelData.ChList.Length && zoneInfo.Channel_Num[0] < (channelData.ChNum - 3) && channelData.ChList[zoneInfo.Channel_Num[0]] < channelData.channelInfo.Length)
                {
                    return (int)channelData.ChList[zoneInfo.Channel_Num[0]];
                }
            }
            return null;
        }
        /// <summary>
        /// Classifies the radio's software version into a data-version code from the first three
        /// SoftVer bytes. For example, 1.1.12 gives 1, 1.1.13 gives 2 and 0.1.5 gives 0.
        /// </summary>
        private static int GetCurrentDataVer(HA1GDataModel.RadioVer radioVer)
        {
            // Major 1, minor at most 1 and patch below 13 give 1.
            if ((radioVer.SoftVer[0] == 1) && (radioVer.SoftVer[1] <= 1) && (radioVer.SoftVer[2] < 13))
            {
                return 1;
            }
            else if ((radioVer.SoftVer[0] <= 1) && (radioVer.SoftVer[1] <= 1) && (radioVer.SoftVer[2] <= 10))
            {
                // Reachable only when SoftVer[0] is below 1: with major 1, minor at most 1 and
                // patch at most 10, the first test has already returned 1.
                return 0;
            }
            else
            {
                // Every other version gives 2, including any major above 1 and any minor above 1.
                return 2;
            }
        }
    }
}

/*
 * Converts HA1G radio programming data between a JSON file and the fixed byte layouts written to
 * the radio. ReadJsonFile_HA1GCps loads the JSON into a Hashtable of typed model objects keyed by
 * section name. The extension methods in the conversion region each take one model object and fill
 * a new HA1GDataModel structure, packing numbers and flags into nibbles and bits and copying names
 * as truncated UTF-8. The zone, settings, scan and alarm conversions resolve channel references
 * against the same channel list, either by position or by ChannelSheetIndex, and several apply a
 * fixed offset or default of 3 to channel positions. GetHA1GFile separately reads a flat JSON of
 * tuning values into an HA1G_TunerModel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Serilog;
using ZentaRo.Model.Spec;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ZentaRo.Utils;
using CpsHelper.Spec.HA1G.Model;


namespace CpsHelper.Spec.HA1G
{
    /// <summary>
    /// The class keeps no state of its own, so every method works only on its arguments. Some
    /// conversions still write derived values back into the model objects they are given, so
    /// callers see those objects change.
    /// </summary>
    public static class HA1GReader
    {
        /// <summary>
        /// Never throws for a bad path or malformed JSON. Any exception during the read or during
        /// section extraction replaces the whole result with default sections, so the caller gets
        /// defaults instead of an error.
        /// </summary>
        public static Hashtable ReadJsonFile_HA1GCps(string filePath)
        {
            Hashtable readData = new Hashtable();
            try
            {
                // The empty JObject is replaced by ReadFrom. The cast throws InvalidCastException
                // when the JSON root is an array or a plain value, and that exception lands in the
                // catch below.
                JObject jObject1 = new JObject();
                // The stream and the reader are both disposed before the sections are extracted,
                // because the JObject is already fully loaded in memory.
                using (StreamReader file = File.OpenText(filePath))
                using (JsonTextReader reader = new JsonTextReader(file))
                {
                    jObject1 = (JObject)JToken.ReadFrom(reader);

                }

                // Each call passes the table, a section key and the target model type to
                // CommUtil.GetItem, and the table it returns is fed to the next call. All sections
                // therefore collect in one Hashtable.
                readData = CommUtil.GetItem<ZentaRo.Model.Spec.HA1G_Para>(readData, "HA1G_ParaData", jObject1);
                readData = CommUtil.GetItem<ZentaRo.Model.Spec.HA1G_Settings>(readData, "HA1G_SettingsData", jObject1);
                readData = CommUtil.GetItem<List<ZentaRo.Model.Spec.HA1G_Zone>>(readData, "HA1G_ZoneData", jObject1);
                readData = CommUtil.GetItem<List<ZentaRo.Model.Spec.HA1G_Channel>>(readData, "HA1G_ChannelData", jObject1);
                readData = CommUtil.GetItem<List<ZentaRo.Model.Spec.HA1G_Scan>>(readData, "HA1G_ScanData", jObject1);
                readData = CommUtil.GetItem<List<ZentaRo.Model.Spec.HA1G_VFOScan>>(readData, "HA1G_VFOScanData", jObject1);
                readData = CommUtil.GetItem<List<ZentaRo.Model.Spec.HA1G_Emer>>(readData, "HA1G_EmerData", jObject1);
                readData = CommUtil.GetItem<List<ZentaRo.Model.Spec.HA1G_FM>>(readData, "HA1G_FMData", jObject1);
                readData = CommUtil.GetItem<ZentaRo.Model.Spec.HA1G_DTMFComm>(readData, "HA1G_DTMFComm", jObject1);
                readData = CommUtil.GetItem<List<ZentaRo.Model.Spec.HA1G_DTMF>>(readData, "HA1G_DTMFData", jObject1);
                readData = CommUtil.GetItem<List<ZentaRo.Model.Spec.HA1G_NOAA>>(readData, "HA1G_NOAAData", jObject1);

            }//try
            catch (Exception)
            {
                // Clear discards any sections the try block had already added, so a failure
                // halfway through never leaves a mix of file data and defaults. The default set
                // has no HA1G_VFOScanData entry, so reading that key from the Hashtable gives null
                // after a failure.
                readData.Clear();
                readData.Add("HA1G_ParaData", new ZentaRo.Model.Spec.HA1G_Para());
                readData.Add("HA1G_SettingsData", new ZentaRo.Model.Spec.HA1G_Settings());
                readData.Add("HA1G_ZoneData", new List<ZentaRo.Model.Spec.HA1G_Zone>());
                readData.Add("HA1G_ChannelData", new List<ZentaRo.Model.Spec.HA1G_Channel>());
                readData.Add("HA1G_ScanData", new List<ZentaRo.Model.Spec.HA1G_Scan>());
                readData.Add("HA1G_EmerData", new List<ZentaRo.Model.Spec.HA1G_Emer>());
                readData.Add("HA1G_FMData", new List<ZentaRo.Model.Spec.HA1G_FM>());
                readData.Add("HA1G_DTMFData", new List<ZentaRo.Model.Spec.HA1G_DTMF>());
                readData.Add("HA1G_DTMFComm", new ZentaRo.Model.Spec.HA1G_DTMFComm());
                readData.Add("HA1G_NOAAData", new List<ZentaRo.Model.Spec.HA1G_NOAA>());

            }

            return readData;

        }




        #region Convert Model To Bytes

        /// <summary>
        /// 基本参数赋值
        /// </summary>
        public static HA1GDataModel.RadioInfo GetParaInfo(this ZentaRo.Model.Spec.HA1G_Para para, HA1GDataModel.RadioInfo radioInfo)
        {
            // The machine code is copied as ASCII into ModelNumber, at most 32 bytes; longer codes
            // are cut. Encoding.ASCII turns non-ASCII characters into '?'. Bytes beyond the copied
            // length keep whatever the RadioInfo passed in already held.
            if (!string.IsNullOrEmpty(para.MachineCode))
            {
                byte[] data = Encoding.ASCII.GetBytes(para.MachineCode);
                Array.Copy(data, radioInfo.ModelNumber, data.Length > 32 ? 32 : data.Length);
            }

            if (!string.IsNullOrEmpty(para.FirmwareVersion))
            {
                // Every upper-case 'V' and every '.' is removed before encoding, and only the
                // first two bytes are kept. "V1.2" becomes "12" and is stored as the ASCII bytes
                // '1' and '2'. "V1.2.3" becomes "123", and only "12" fits. A lower-case 'v' is not
                // removed.
                byte[] data = Encoding.ASCII.GetBytes(para.FirmwareVersion.Replace("V", "").Replace(".", ""));
                Array.Copy(data, radioInfo.HardwareVersion, data.Length > 2 ? 2 : data.Length);
            }

            if (!string.IsNullOrEmpty(para.SerialNumber))
            {
                // The serial number is stored as ASCII and cut to 16 bytes, following the same
                // rules as the machine code above.
                byte[] data = Encoding.ASCII.GetBytes(para.SerialNumber);
                Array.Copy(data, radioInfo.SerialNumber, data.Length > 16 ? 16 : data.Length);
            }
            // Frequencies are given in MHz and stored in Hz, so 136 becomes 136000000. The product
            // is cast to uint, so the band edges must fit in 32 bits.
            radioInfo.FreqMin = (uint)(para.FrequencyStart * 1000 * 1000);
            radioInfo.FreqMax = (uint)(para.FrequencyEnd * 1000 * 1000);
            // SaleArea goes into the high byte of the 16-bit SaleTerr, and the low byte stays
            // zero: area 3 gives 0x0300.
            radioInfo.SaleTerr = (ushort)(para.SaleArea << 8);

            // The existing RadioMode bits are kept and only the high nibble of DigitalMode is
            // added. AnalogMode is then ORed in whole without a mask, so an AnalogMode above 0x0F
            // also sets high-nibble bits.
            radioInfo.RadioMode = (byte)(radioInfo.RadioMode | (para.DigitalMode & 0xF0));
            radioInfo.RadioMode |= (byte)para.AnalogMode;

            return radioInfo;
        }

        /// <summary>
        /// 从ZentaRo模级中获取写入电台中的设置数据
        /// </summary>
        public static HA1GDataModel.SettingData GetSettingBytesByModel(this ZentaRo.Model.Spec.HA1G_Settings settingsData, List<HA1G_Zone>? zoneData, List<HA1G_Channel>? channelData)
        {
            // Starts from a new SettingData, and every |= step below combines with whatever that
            // new object holds. The optional zone and channel lists are needed only to turn each
            // band's start-up zone and channel into radio indices.
            var result = new HA1GDataModel.SettingData();

            // The read and write passwords share one value: the Read_Pwd bytes go into both
            // ReadPwd and WritePwd. A null password is treated as an empty string, and CommUtil
            // builds the bytes for a length of 8.
            byte[] bpwd = CommUtil.GetPwdByteByUTF8Str(settingsData.Read_Pwd ?? "", 8);
            bpwd.CopyTo(result.ReadPwd, 0);
            bpwd.CopyTo(result.WritePwd, 0);
            bpwd = CommUtil.GetPwdByteByUTF8Str(settingsData.PowerOn_Pwd ?? "", 8);
            bpwd.CopyTo(result.PowerOnPwd, 0);

            // The squelch level is the high nibble, where the read takes it (as HA1UV's byte 24).
            result.SqlModeflag = (byte)((settingsData.SquelchLevel << 4 & 0xF0) ?? 0);
            // These nibble pairs use lifted nullable operators. If BatteryDelayTime is null, the
            // whole shift-and-mask is null and ?? 0 adds nothing. A delay of 3 with mode 2 packs
            // to 0x32; values above 15 lose their high bits to the masks.
            result.PowerSaving |= (byte)((settingsData.BatteryDelayTime << 4 & 0xF0) ?? 0);
            result.PowerSaving |= (byte)((settingsData.BatteryMode & 0x0F) ?? 0);

            // Key action codes are stored as given, one byte each. A null becomes 0, and the byte
            // cast keeps only the low 8 bits.
            result.TK1_Short = (byte)(settingsData.ShortPress_Tk1 ?? 0);
            result.TK1_Long = (byte)(settingsData.LongPress_Tk1 ?? 0);
            result.SK1_Short = (byte)(settingsData.ShortPress_Sk1 ?? 0);
            result.SK1_Long = (byte)(settingsData.LongPress_Sk1 ?? 0);
            result.SK2_Short = (byte)(settingsData.ShortPress_Sk2 ?? 0);
            result.SK2_Long = (byte)(settingsData.LongPress_Sk2 ?? 0);
            result.Is_LongTime = (byte)(settingsData.PressTime ?? 0);

            // KeyBoardLock bit layout: 0x80 channel knob, 0x40 side keys, 0x20 panel, 0x02 lock
            // mode and 0x01 key lock. Each flag line sets or clears only its own bit and keeps the
            // others. A null flag counts as off.
            result.KeyBoardLock = (byte)((settingsData.IsChannelKnobLock ?? false) ? (result.KeyBoardLock | 0x80) : (result.KeyBoardLock & ~0x80));
            result.KeyBoardLock = (byte)((settingsData.IsSideKeyLock ?? false) ? (result.KeyBoardLock | 0x40) : (result.KeyBoardLock & ~0x40));
            result.KeyBoardLock = (byte)((settingsData.IsPanelLock ?? false) ? (result.KeyBoardLock | 0x20) : (result.KeyBoardLock & ~0x20));
            // Only bit 0 of KeyLockMode is kept, and it is shifted into the 0x02 position.
            result.KeyBoardLock |= (byte)((settingsData.KeyLockMode << 1 & 0x02) ?? 0);
            // IsKeyLock is set to false on the caller's settings object. The next line therefore
            // always clears bit 0x01, and the caller's model holds false afterwards.
            settingsData.IsKeyLock = false;
            result.KeyBoardLock = (byte)((settingsData.IsKeyLock ?? false) ? (result.KeyBoardLock | 0x01) : (result.KeyBoardLock & ~0x01));

            // FuncSwitch1 holds six flags from 0x80 down to 0x04. Comparing with == true treats a
            // null flag as off.
            result.FuncSwitch1 = (byte)((settingsData.IsWx_Scan == true ? (result.FuncSwitch1 | 0x80) : (result.FuncSwitch1 & ~0x80)));
            result.FuncSwitch1 = (byte)((settingsData.IsAGC == true ? (result.FuncSwitch1 | 0x40) : (result.FuncSwitch1 & ~0x40)));
            result.FuncSwitch1 = (byte)((settingsData.IsRTC == true ? (result.FuncSwitch1 | 0x20) : (result.FuncSwitch1 & ~0x20)));
            result.FuncSwitch1 = (byte)((settingsData.IsDisplayBatteryLevel == true ? (result.FuncSwitch1 | 0x10) : (result.FuncSwitch1 & ~0x10)));
            result.FuncSwitch1 = (byte)((settingsData.IsBatterLevelReport == true ? (result.FuncSwitch1 | 0x08) : (result.FuncSwitch1 & ~0x08)));
            result.FuncSwitch1 = (byte)((settingsData.IsLowBatteryReminder == true ? (result.FuncSwitch1 | 0x04) : (result.FuncSwitch1 & ~0x04)));
            // The low two bits of FuncSwitch1 carry StunMode, which allows values 0 to 3.
            result.FuncSwitch1 |= (byte)(settingsData.StunMode & 0x03);

            // FuncSwitch2 holds six flags from 0x80 down to 0x04. Its low two bits stay as the new
            // object had them.
            result.FuncSwitch2 = (byte)((settingsData.IsVoicePrompts == true ? (result.FuncSwitch2 | 0x80) : (result.FuncSwitch2 & ~0x80)));
            result.FuncSwitch2 = (byte)((settingsData.IsTouchTone == true ? (result.FuncSwitch2 | 0x40) : (result.FuncSwitch2 & ~0x40)));
            result.FuncSwitch2 = (byte)((settingsData.IsTransmissionEndTone == true ? (result.FuncSwitch2 | 0x20) : (result.FuncSwitch2 & ~0x20)));
            result.FuncSwitch2 = (byte)((settingsData.IsSwitchVFO_Channel ?? false) ? (result.FuncSwitch2 | 0x10) : (result.FuncSwitch2 & ~0x10));
            result.FuncSwitch2 = (byte)((settingsData.IsScreenLight ?? false) ? (result.FuncSwitch2 | 0x08) : (result.FuncSwitch2 & ~0x08));
            result.FuncSwitch2 = (byte)((settingsData.IsRogerBeep ?? false) ? (result.FuncSwitch2 | 0x04) : (result.FuncSwitch2 & ~0x04));

            // Home1PwrupZone packs BandA_PowerOn into the top four bits and the zone number into
            // the low twelve. A zone of 0xfff marks the global case handled below. Power-on value
            // 1 with zone 2 gives 0x1002.
            result.Home1PwrupZone |= (ushort)((settingsData.BandA_PowerOn << 12 & 0xF000) ?? 0);
            // A zone number is kept only when zoneData exists and the number is null, 0xfff, or
            // smaller than the zone count. Otherwise the number is replaced by 0xfff on the
            // caller's settings object. A null zoneData always forces 0xfff.
            if (!(zoneData != null && (settingsData.BandA_SpecifyZone == null || settingsData.BandA_SpecifyZone == 0xfff ||
                                    zoneData.Count() > settingsData.BandA_SpecifyZone)))
                settingsData.BandA_SpecifyZone = 0xfff;//不符合重置为0xfff;
            // A null zone masks to null here and falls back to 0xfff.
            result.Home1PwrupZone |= (ushort)((settingsData.BandA_SpecifyZone & 0xfff) ?? 0xfff);
            // index stays 0 unless a channel can be resolved, so every unresolved case writes
            // channel 0.
            int index = 0;
            // Zoned case: the start-up channel is its position inside the zone's AreaChannelList.
            // It is used only when the zone lists that channel and a channel with that ChNum
            // exists. A null zone reaches this test as 0 but fails the Count comparison, because
            // comparing with null is false. It also skips the else branch, so it ends up with
            // channel 0.
            if ((settingsData.BandA_SpecifyZone ?? 0) != 0xfff && settingsData.BandA_SpecifyChannel != null &&
                zoneData != null && zoneData.Count() > settingsData.BandA_SpecifyZone)
            {
                var zoneInfo = zoneData[settingsData.BandA_SpecifyZone ?? 0];
                if (zoneInfo.AreaChannelList != null && zoneInfo.AreaChannelList.Any(l => l.Equals(settingsData.BandA_SpecifyChannel))
                    && channelData != null && channelData.Any(l => l.ChNum.Equals(settingsData.BandA_SpecifyChannel)))//限定区域
                {
                    index = zoneInfo.AreaChannelList.FindIndex(l => l.Equals(settingsData.BandA_SpecifyChannel));
                }
            }
            else if ((settingsData.BandA_SpecifyZone ?? 0) == 0xfff && channelData != null && channelData.Any(l => l.ChNum.Equals(settingsData.BandA_SpecifyChannel)))//全局编程
            {
                // Global case (zone 0xfff): the channel's position in the full channel list, minus
                // 3. A channel at position 5 gives 2. A channel at position 1 gives -2, which is
                // stored as 0 below.
                index = channelData.FindIndex(l => l.ChNum.Equals(settingsData.BandA_SpecifyChannel)) - 3;//全局区时兼容性处理；
            }
            // A negative index can only come from the global case, and it is clamped to 0 before
            // the ushort cast.
            result.Home1PwrupChnl = (ushort)((index < 0) ? 0 : index);

            // These are plain one-byte settings: null becomes 0, and values above 255 keep only
            // their low byte.
            result.RelayTailDelay = (byte)(settingsData.RelayTailDelayTime ?? 0);
            result.MICSpk = (byte)(settingsData.MIC ?? 0);
            // AGCSpk holds AGCSpk in its top three bits and AGCThreshold in its low five. Values 2
            // and 10 give 0x4A.
            result.AGCSpk |= (byte)((settingsData.AGCSpk << 5 & 0xE0) ?? 0);
            result.AGCSpk |= (byte)((settingsData.AGCThreshold & 0x1F) ?? 0);

            result.SceneMode = (byte)(settingsData.SceneMode ?? 0);
            result.AutoOFF = (byte)(settingsData.ShutDown_Auto ?? 0);
            result.MenuOutTime = (byte)(settingsData.MenuExitDelayTime ?? 0);

            // VoxSetting holds the VOX threshold in its high nibble and the VOX delay in its low
            // nibble.
            result.VoxSetting |= (byte)((settingsData.Vox_Threshold << 4 & 0xF0) ?? 0);
            result.VoxSetting |= (byte)((settingsData.Vox_DelayTime & 0x0F) ?? 0);

            // Bits 4 to 6 are cleared with the mask 0x8F and then set to a band code.
            // BandSelection 2 or 3 gives 0x30, 1 gives 0x20, and any other value, null included,
            // gives 0x10. Bit 7 and the low nibble are kept.
            result.FunUISetting = (byte)((settingsData.BandSelection == 2 || settingsData.BandSelection == 3) ? ((result.FunUISetting & 0x8F) | 0x30) :
                                   ((settingsData.BandSelection == 1) ? ((result.FunUISetting & 0x8F) | 0x20) : ((result.FunUISetting & 0x8F) | 0x10)));
            // Bit 2 (0x04) is set for BandSelection 1 or 3, so selection 3 gives 0x34 before
            // ChannelDisplay fills the low two bits.
            result.FunUISetting |= (byte)(((settingsData.BandSelection == 1 || settingsData.BandSelection == 3) ? 1 : 0) << 2 & 0x0C);
            result.FunUISetting |= (byte)((settingsData.ChannelDisplay & 0x03) ?? 0);

            // Band B repeats the band A zone and channel resolution. That includes resetting an
            // invalid zone to 0xfff on the caller's object and the minus-3 offset in the global
            // case.
            result.Home2PwrupZone |= (ushort)((settingsData.BandB_PowerOn << 12 & 0xF000) ?? 0);
            if (!(zoneData != null && (settingsData.BandB_SpecifyZone == null || settingsData.BandB_SpecifyZone == 0xfff ||
                                    zoneData.Count() > settingsData.BandB_SpecifyZone)))
                settingsData.BandB_SpecifyZone = 0xfff;//不符合重置为0xfff;
            result.Home2PwrupZone |= (ushort)((settingsData.BandB_SpecifyZone & 0xfff) ?? 0);
            index = 0;
            if ((settingsData.BandB_SpecifyZone ?? 0) != 0xfff && settingsData.BandB_SpecifyChannel != null &&
                zoneData != null && zoneData.Count() > settingsData.BandB_SpecifyZone)
            {
                var zoneInfo = zoneData[settingsData.BandB_SpecifyZone ?? 0];
                if (zoneInfo.AreaChannelList != null && zoneInfo.AreaChannelList.Any(l => l.Equals(settingsData.BandB_SpecifyChannel))
                    && channelData != null && channelData.Any(l => l.ChNum.Equals(settingsData.BandB_SpecifyChannel)))//限定区域
                {
                    index = zoneInfo.AreaChannelList.FindIndex(l => l.Equals(settingsData.BandB_SpecifyChannel));
                }
            }
            else if ((settingsData.BandB_SpecifyZone ?? 0) == 0xfff && channelData != null && channelData.Any(l => l.ChNum.Equals(settingsData.BandB_SpecifyChannel)))//全局编程
            {
                index = channelData.FindIndex(l => l.ChNum.Equals(settingsData.BandB_SpecifyChannel)) - 3;//全局区时兼容性处理；
            }
            result.Home2PwrupChnl = (ushort)((index < 0) ? 0 : index);

            // Band C follows the same steps again. A change to the resolution rules has to be made
            // in all three band blocks.
            result.Home3PwrupZone |= (ushort)((settingsData.BandC_PowerOn << 12 & 0xF000) ?? 0);
            if (!(zoneData != null && (settingsData.BandC_SpecifyZone == null || settingsData.BandC_SpecifyZone == 0xfff ||
                                    zoneData.Count() > settingsData.BandC_SpecifyZone)))
                settingsData.BandC_SpecifyZone = 0xfff;//不符合重置为0xfff;
            result.Home3PwrupZone |= (ushort)((settingsData.BandC_SpecifyZone & 0xfff) ?? 0);
            index = 0;
            if ((settingsData.BandC_SpecifyZone ?? 0) != 0xfff && settingsData.BandC_SpecifyChannel != null &&
                zoneData != null && zoneData.Count() > settingsData.BandC_SpecifyZone)
            {
                var zoneInfo = zoneData[settingsData.BandC_SpecifyZone ?? 0];
                if (zoneInfo.AreaChannelList != null && zoneInfo.AreaChannelList.Any(l => l.Equals(settingsData.BandC_SpecifyChannel))
                    && channelData != null && channelData.Any(l => l.ChNum.Equals(settingsData.BandC_SpecifyChannel)))//限定区域
                {
                    index = zoneInfo.AreaChannelList.FindIndex(l => l.Equals(settingsData.BandC_SpecifyChannel));
                }
            }
            else if ((settingsData.BandC_SpecifyZone ?? 0) == 0xfff && channelData != null && channelData.Any(l => l.ChNum.Equals(settingsData.BandC_SpecifyChannel)))//全局编程
            {
                index = channelData.FindIndex(l => l.ChNum.Equals(settingsData.BandC_SpecifyChannel)) - 3;//全局区时兼容性处理；
            }
            result.Home3PwrupChnl = (ushort)((index < 0) ? 0 : index);

            // HomeChType holds one channel-type bit per band: band A in bit 0, band B in bit 1 and
            // band C in bit 2.
            result.HomeChType |= (byte)((settingsData.BandA_ChannelType & 0x01) ?? 0);
            result.HomeChType |= (byte)((settingsData.BandB_ChannelType << 1 & 0x02) ?? 0);
            result.HomeChType |= (byte)((settingsData.BandC_ChannelType << 2 & 0x04) ?? 0);
            // FreStep and Language are narrowed to ushort and byte, so larger values keep only
            // their low bits.
            result.StepFre = (ushort)(settingsData.FreStep ?? 0);
            result.Language = (byte)(settingsData.Language ?? 0);

            // blLight holds the brightness in its high nibble and the backlight time in its low
            // nibble.
            result.blLight |= (byte)((settingsData.BacklightBrightness << 4 & 0xF0) ?? 0);
            result.blLight |= (byte)((settingsData.BacklightTime & 0x0F) ?? 0);

            // These three settings are single bytes, and a null becomes 0.
            result.WXChannel = (byte)(settingsData.NOAAChannel ?? 0);
            result.CallTone = (byte)(settingsData.CallTone ?? 0);
            result.SaleArea = (byte)(settingsData.Region ?? 0);
            // TailElimination keeps its value in bits 1 to 7 (3 becomes 0x06) and the switch in
            // bit 0. The switch line rewrites only bit 0, so the value bits set on the line above
            // survive.
            result.TailElimination |= (byte)((settingsData.TailElimination << 1 & 0xFE) ?? 0);
            result.TailElimination = (byte)((settingsData.TailEliminationSwitch == true) ? (result.TailElimination | 0x01) : (result.TailElimination & ~0x01));

            // These four display and scan settings are single bytes, and a null becomes 0.
            result.SingleTone = (byte)(settingsData.SingleTone ?? 0);
            result.ScanList = (byte)(settingsData.ScanList ?? 0);
            result.BatteryDisplayMode = (byte)(settingsData.BatteryDisplayMode ?? 0);
            result.RXORTXDisplayMode = (byte)(settingsData.RxOrTxDisplay ?? 0);

            return result;
        }

        /// <summary>
        /// 从Quaravio模型中获取区域信息
        /// </summary>
        public static HA1GDataModel.ZoneInfo GetZoneDataBytesByModel(this ZentaRo.Model.Spec.HA1G_Zone model, List<HA1G_Channel>? channelData)
        {
            // The alias is the first 12 UTF-8 bytes of the name. A name with multi-byte characters
            // can be cut inside a character, and a shorter name leaves the rest of Alias
            // unchanged.
            var result = new HA1GDataModel.ZoneInfo();
            if (!string.IsNullOrEmpty(model.AreaSheetName))
                Encoding.UTF8.GetBytes(model.AreaSheetName).Take(12).ToArray().CopyTo(result.Alias, 0);

            // Zone members are taken in channelData order, not AreaChannelList order. Each member
            // is stored by its ChannelSheetIndex (null counts as 0), up to the length of
            // Channel_Num, and ChannelNum records how many were written. AreaChannelList entries
            // with no matching ChNum are dropped.
            if (channelData != null && model.AreaChannelList != null && channelData.Any(l => model.AreaChannelList.Any(k => k.Equals(l.ChNum))))
            {
                ushort[] chanNum = channelData.FindAll(l => model.AreaChannelList.Any(k => k.Equals(l.ChNum))).Select(l => (ushort)(l.ChannelSheetIndex ?? 0)).Take(result.Channel_Num.Length).ToArray();
                chanNum.CopyTo(result.Channel_Num, 0);
                result.ChannelNum = (ushort)chanNum.Length;
            }
            else if (channelData != null && channelData.Count() > 3)
            {
                // When no listed channel exists but there are more than three channels, the zone
                // gets exactly one member, index 3. That is the same 3 as the global-zone offset
                // in GetSettingBytesByModel. With three or fewer channels or a null list,
                // ChannelNum keeps the new object's value.
                result.ChannelNum = 0x1;
                result.Channel_Num[0] = 0x03;
            }//全局编程,注意第一个空指针会被我们拿来做虚拟通道为全局编程模式
            return result;
        }

        /// <summary>
        /// Performs the same conversion as GetZoneDataBytesByModel, step for step, but fills the
        /// ZoneInfo_1 layout. A change to either method has to be made in both.
        /// </summary>
        public static HA1GDataModel.ZoneInfo_1 GetZoneDataBytesByModel_2(this ZentaRo.Model.Spec.HA1G_Zone model, List<HA1G_Channel>? channelData)
        {
            var result = new HA1GDataModel.ZoneInfo_1();
            if (!string.IsNullOrEmpty(model.AreaSheetName))
                Encoding.UTF8.GetBytes(model.AreaSheetName).Take(12).ToArray().CopyTo(result.Alias, 0);

            if (channelData != null && model.AreaChannelList != null && channelData.Any(l => model.AreaChannelList.Any(k => k.Equals(l.ChNum))))
            {
                ushort[] chanNum = channelData.FindAll(l => model.AreaChannelList.Any(k => k.Equals(l.ChNum))).Select(l => (ushort)(l.ChannelSheetIndex ?? 0)).Take(result.Channel_Num.Length).ToArray();
                chanNum.CopyTo(result.Channel_Num, 0);
                result.ChannelNum = (ushort)chanNum.Length;
            }
            else if (channelData != null && channelData.Count() > 3)
            {
                result.ChannelNum = 0x1;
                result.Channel_Num[0] = 0x03;
            }//全局编程,注意第一个空指针会被我们拿来做虚拟通道为全局编程模式
            return result;
        }
        /// <summary>
        /// 从Quaravio模型中获取信道信息
        /// </summary>
        public static HA1GDataModel.ChannelInfo GetChDataBytesByModel(this ZentaRo.Model.Spec.HA1G_Channel model)
        {
            // The channel alias follows the same 12-byte UTF-8 truncation as zone names.
            var result = new HA1GDataModel.ChannelInfo();
            if (!string.IsNullOrEmpty(model.ChannelSheetName))
                Encoding.UTF8.GetBytes(model.ChannelSheetName).Take(12).ToArray().CopyTo(result.Alias, 0);

            // ChannelMode goes into the high nibble of CHMode, and the low nibble stays as the new
            // ChannelInfo has it.
            result.CHMode |= (byte)((model.ChannelMode << 4 & 0xF0) ?? 0);
            // CHPro layout: 0x80 fixed power, 0x40 fixed bandwidth, bits 4 to 5 tail elimination,
            // bits 2 to 3 power level, bits 0 to 1 bandwidth. Power 2 with bandwidth 1 and tail 0
            // gives 0x09.
            result.CHPro = (byte)((model.PowerFixed == true) ? (result.CHPro | 0x80) : (result.CHPro & ~0x80));
            result.CHPro = (byte)((model.BandWidthFixed == true) ? (result.CHPro | 0x40) : (result.CHPro & ~0x40));
            result.CHPro |= (byte)((model.TailElimination << 4 & 0x30) ?? 0);
            result.CHPro |= (byte)((model.ChannelPower << 2 & 0xC) ?? 0);
            result.CHPro |= (byte)((model.BandWidth & 0x03) ?? 0);

            //radio input && output
            result.RxFreq = (uint)((model.ReciverFre ?? 400) * 1000000);
            // A missing transmit frequency defaults to 400 MHz, the same as a missing receive
            // frequency, and is stored as 400000000 Hz.
            result.TxFreq = (uint)((model.LaunchFre ?? 400) * 1000000);

            // Classifies the receive tone string and writes the class back onto the model. A
            // string starting with "D" is class 2 when it ends with "N" and class 3 otherwise. An
            // empty string or "0" is class 0, and anything else is class 1. So "D023N" gives 2,
            // "D023I" gives 3 and "88.5" gives 1.
            model.ReciverValueType = (!string.IsNullOrEmpty(model.ReciverValueIndex) && model.ReciverValueIndex.StartsWith("D")) ? (model.ReciverValueIndex.EndsWith("N") ? 2 : 3) : ((string.IsNullOrEmpty(model.ReciverValueIndex) || (model.ReciverValueIndex) == "0") ? 0 : 1);
            // Bits 6 to 7 of RxCtdcssType carry that class and bit 5 carries ReciverTypeCode. The
            // low nibble receives bits 8 to 11 of the tone value computed below.
            result.RxCtdcssType |= (byte)((model.ReciverValueType << 6 & 0xC0) ?? 0);
            result.RxCtdcssType |= (byte)((model.ReciverTypeCode << 5 & 0x20) ?? 0);
            if (double.TryParse(model.ReciverValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "") ?? "", out double resutl) == true)
            {
                // Classes 2 and 3 read the digits as octal, so 23 becomes 19 (0x13). Classes 0 and
                // 1 store the value times ten, so 88.5 becomes 885 (0x375). That is split into 0x3
                // for the type nibble and 0x75 for RxCtdcssValue. A digit 8 or 9 in an octal
                // string makes Convert.ToInt32 throw FormatException.
                var convertValue = model.ReciverValueType > 1 ? Convert.ToInt32(resutl.ToString(), 8) : Convert.ToInt32(resutl * 10);
                result.RxCtdcssType |= (byte)(convertValue >> 8 & 0x0F);
                result.RxCtdcssValue = (byte)(convertValue & 0xFF);
            }

            // The channel squelch level is stored as a single byte, and a null becomes 0.
            result.RxSqlMode = (byte)(model.SquelchLevel ?? 0);

            // The transmit tone is classified and encoded by the same rules as the receive tone,
            // into TxCtdcssType and TxCtdcssValue. Its class is written back to LaunchValueType.
            model.LaunchValueType = (!string.IsNullOrEmpty(model.LaunchValueIndex) && model.LaunchValueIndex.StartsWith("D")) ? (model.LaunchValueIndex.EndsWith("N") ? 2 : 3) : ((string.IsNullOrEmpty(model.LaunchValueIndex) || (model.LaunchValueIndex) == "0") ? 0 : 1);
            result.TxCtdcssType |= (byte)((model.LaunchValueType << 6 & 0xC0) ?? 0);
            result.TxCtdcssType |= (byte)((model.ReciverTypeCode << 5 & 0x20) ?? 0);
            if (double.TryParse(model.LaunchValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "") ?? "", out double result1))
            {
                var convertValue1 = model.LaunchValueType > 1 ? Convert.ToInt32(result1.ToString(), 8) : Convert.ToInt32(result1 * 10);
                result.TxCtdcssType |= (byte)(convertValue1 >> 8 & 0x0F);
                result.TxCtdcssValue = (byte)(convertValue1 & 0xFF);
            }
            // TxPermit holds the permissions in bits 6 to 7 and LaunchTime in the low six bits, so
            // times above 63 lose their high bits.
            result.TxPermit |= (byte)((model.LaunchPermissions << 6 & 0xC0) ?? 0);
            result.TxPermit |= (byte)((model.LaunchTime & 0x3F) ?? 0);

            // ChannelSwitch flags: 0x80 VOX, 0x40 companding, 0x20 scramble. Bits 3 to 4 come from
            // IsOffline_ReversalEnable, which allows values 0 to 3.
            result.ChannelSwitch = (byte)((model.IsVoxEnable == true) ? (result.ChannelSwitch | 0x80) : (result.ChannelSwitch & ~0x80));
            result.ChannelSwitch = (byte)((model.IsCompandingEnable == true) ? (result.ChannelSwitch | 0x40) : (result.ChannelSwitch & ~0x40));
            result.ChannelSwitch = (byte)((model.IsScrambleEnable == true) ? (result.ChannelSwitch | 0x20) : (result.ChannelSwitch & ~0x20));
            result.ChannelSwitch |= (byte)((model.IsOffline_ReversalEnable << 3 & 0x18) ?? 0);

            // ScanList holds Auto_Scan in bit 7 and the scan list number in the low seven bits. A
            // null Scan_System becomes 0x7F, and a null Emer_System becomes 0xff, so these fall
            // back to all-ones rather than 0.
            result.ScanList |= (byte)((model.Auto_Scan << 7 & 0x80) ?? 0);
            result.ScanList |= (byte)((model.Scan_System & 0x7F) ?? 0x7F);
            result.AlarmSystem = (byte)(model.Emer_System ?? 0xff);
            // DTMFSignalSys holds the PTT ID type in bits 4 to 5 and the DTMF list in the low
            // nibble. A null DTMF_System becomes 0x0F.
            result.DTMFSignalSys |= (byte)((model.PTTIdType << 4 & 0x30) ?? 0);
            result.DTMFSignalSys |= (byte)((model.DTMF_System & 0x0F) ?? 0x0F);

            return result;
        }

        /// <summary>
        /// 从Quaravio模型中获取扫描信息
        /// </summary>
        public static HA1GDataModel.ScanInfo GetScanDataBytesByModel(this ZentaRo.Model.Spec.HA1G_Scan model, List<HA1G_Channel>? channelData)
        {
            // The scan list alias follows the same 12-byte UTF-8 truncation as the other names.
            var result = new HA1GDataModel.ScanInfo();
            if (!string.IsNullOrEmpty(model.ScanSheetName))
                Encoding.UTF8.GetBytes(model.ScanSheetName).Take(12).ToArray().CopyTo(result.Alias, 0);

            // ScanChannelConfig holds SpecifyTransmitChannel in its high nibble and
            // ScanStayConditions in its low nibble. ScanHangConfig holds HangTime in its high
            // nibble and the talkback flag in 0x08.
            result.ScanChannelConfig |= (byte)((model.SpecifyTransmitChannel << 4 & 0xF0) ?? 0);
            result.ScanChannelConfig |= (byte)((model.ScanStayConditions & 0x0F) ?? 0);
            result.ScanHangConfig |= (byte)((model.HangTime << 4 & 0xF0) ?? 0);
            result.ScanHangConfig = (byte)((model.IsTalkback) ? (result.ScanHangConfig | 0x08) : (result.ScanHangConfig & ~0x08));

            // TxChannel, P1CH and P2CH are positions in channelData, found by ChNum; they are not
            // ChannelSheetIndex values. An unresolved transmit channel becomes 3 when there are
            // more than three channels and 0 otherwise. Unresolved priority channels become
            // 0xFFFF.
            result.TxChannel = (ushort)((channelData != null && (model.TransmitChannel != null && channelData.Any(l => l.ChNum.Equals(model.TransmitChannel)))) ? channelData.FindIndex(l => l.ChNum.Equals(model.TransmitChannel)) : ((channelData == null || channelData.Count() <= 3) ? 0 : 3));
            result.P1CH = (ushort)((channelData != null && (model.PriorityChannel1 != null && channelData.Any(l => l.ChNum.Equals(model.PriorityChannel1)))) ? channelData.FindIndex(l => l.ChNum.Equals(model.PriorityChannel1)) : 0xFFFF);
            result.P2CH = (ushort)((channelData != null && (model.PriorityChannel2 != null && channelData.Any(l => l.ChNum.Equals(model.PriorityChannel2)))) ? channelData.FindIndex(l => l.ChNum.Equals(model.PriorityChannel2)) : 0xFFFF);

            result.ScanMode = (byte)(model.ScanMode ?? 0);
            // A missing or empty channel list or Channels list returns early with no members. The
            // header fields above have already been set at that point.
            if (channelData == null || channelData.Count() == 0 || model.Channels == null || model.Channels.Count == 0)
            {
                result.ScanChannel_Num = (byte)0;
                return result;
            }
            // Members are the channels whose ChNum appears in Channels, skipping entries equal to
            // 0xFFFF, taken in channelData order. Each member is stored as its ChannelSheetIndex,
            // up to the length of ScanChannel.
            if (model.Channels != null && channelData.Any(l => model.Channels.Any(k => k != 0xFFFF && k.Equals(l.ChNum))))
            {
                List<ushort>? tempChannel = channelData.FindAll(l => model.Channels.Any(k => k != 0xFFFF && k.Equals(l.ChNum))).Select(l => (ushort)(l.ChannelSheetIndex ?? 0)).Take(result.ScanChannel.Length).ToList();
                tempChannel.CopyTo(result.ScanChannel, 0);
                result.ScanChannel_Num = (byte)(tempChannel == null ? 0 : tempChannel.Count());
            }
            else if (channelData != null && channelData.Count(l => (l.ChannelSheetIndex ?? 0) >= 3) > 0)
            {
                // Fallback when nothing in Channels matches: if any channel has a
                // ChannelSheetIndex of 3 or more, the list becomes the single index 3. Otherwise
                // ScanChannel_Num stays as the new object set it.
                List<ushort>? tempChannel = new List<ushort> { 3 };
                tempChannel.CopyTo(result.ScanChannel, 0);
                result.ScanChannel_Num = (byte)(tempChannel == null ? 0 : tempChannel.Count());
            }

            return result;
        }

        /// <summary>
        /// 从Quaravio模型中获取扫描信息
        /// </summary>
        public static HA1GDataModel.NewScanInfo GetNewScanDataBytesByModel(this ZentaRo.Model.Spec.HA1G_Scan model, List<HA1G_Channel>? channelData)
        {
            // Follows the same steps as GetScanDataBytesByModel but writes into the NewScanInfo
            // layout. Using Where instead of FindAll gives the same members in the same order.
            var result = new HA1GDataModel.NewScanInfo();
            if (!string.IsNullOrEmpty(model.ScanSheetName))
                Encoding.UTF8.GetBytes(model.ScanSheetName).Take(12).ToArray().CopyTo(result.Alias, 0);

            result.ScanChannelConfig |= (byte)((model.SpecifyTransmitChannel << 4 & 0xF0) ?? 0);
            result.ScanChannelConfig |= (byte)((model.ScanStayConditions & 0x0F) ?? 0);
            result.ScanHangConfig |= (byte)((model.HangTime << 4 & 0xF0) ?? 0);
            result.ScanHangConfig = (byte)((model.IsTalkback) ? (result.ScanHangConfig | 0x08) : (result.ScanHangConfig & ~0x08));

            result.TxChannel = (ushort)((channelData != null && (model.TransmitChannel != null && channelData.Any(l => l.ChNum.Equals(model.TransmitChannel)))) ? channelData.FindIndex(l => l.ChNum.Equals(model.TransmitChannel)) : ((channelData == null || channelData.Count() <= 3) ? 0 : 3));
            result.P1CH = (ushort)((channelData != null && (model.PriorityChannel1 != null && channelData.Any(l => l.ChNum.Equals(model.PriorityChannel1)))) ? channelData.FindIndex(l => l.ChNum.Equals(model.PriorityChannel1)) : 0xFFFF);
            result.P2CH = (ushort)((channelData != null && (model.PriorityChannel2 != null && channelData.Any(l => l.ChNum.Equals(model.PriorityChannel2)))) ? channelData.FindIndex(l => l.ChNum.Equals(model.PriorityChannel2)) : 0xFFFF);

            result.ScanMode = (byte)(model.ScanMode ?? 0);
            if (channelData == null || channelData.Count() == 0 || model.Channels == null || model.Channels.Count == 0)
            {
                result.ScanChannel_Num = (byte)0;
                return result;
            }
            if (model.Channels != null && channelData.Any(l => model.Channels.Any(k => k != 0xFFFF && k.Equals(l.ChNum))))
            {
                List<ushort>? tempChannel = channelData.Where(l => model.Channels.Any(k => k != 0xFFFF && k.Equals(l.ChNum))).Select(l => (ushort)(l.ChannelSheetIndex ?? 0)).Take(result.ScanChannel.Length).ToList();
                tempChannel.CopyTo(result.ScanChannel, 0);
                result.ScanChannel_Num = (byte)(tempChannel == null ? 0 : tempChannel.Count());
            }
            else if (channelData != null && channelData.Count(l => (l.ChannelSheetIndex ?? 0) >= 3) > 0)
            {
                List<ushort>? tempChannel = new List<ushort> { 3 };
                tempChannel.CopyTo(result.ScanChannel, 0);
                result.ScanChannel_Num = (byte)(tempChannel == null ? 0 : tempChannel.Count());
            }

            return result;
        }

        /// <summary>
        /// 从Quaravio模型中获取离频扫描信息
        /// </summary>
        public static HA1GDataModel.VFOScanInfo GetVFOScanDataByModel(this ZentaRo.Model.Spec.HA1G_VFOScan model)
        {
            // VFO scan settings carry no channel references. ScanHangConfig adds
            // ScanStartCondition in bit 2 (0x04), next to the hang time and the talkback flag.
            var result = new HA1GDataModel.VFOScanInfo();

            result.ScanConfig |= (byte)((model.SpecifyTransmitChannel << 4 & 0xF0) ?? 0);
            result.ScanConfig |= (byte)((model.ScanStayConditions & 0x0F) ?? 0);
            result.ScanHangConfig |= (byte)((model.HangTime << 4 & 0xF0) ?? 0);
            result.ScanHangConfig = (byte)((model.IsTalkback) ? (result.ScanHangConfig | 0x08) : (result.ScanHangConfig & ~0x08));
            result.ScanHangConfig |= (byte)((model.ScanStartCondition << 2 & 0x04) ?? 0);
            result.ScanMode = (byte)(model.ScanMode ?? 0);
            // Band edges are MHz values stored in Hz, and each missing edge defaults to 400 MHz.
            result.VHFFreq_Start = (uint)((model.VHFFreq_Start ?? 400) * 1000000);
            result.VHFFreq_End = (uint)((model.VHFFreq_End ?? 400) * 1000000);
            result.UHFFreq_Start = (uint)((model.UHFFreq_Start ?? 400) * 1000000);
            result.UHFFreq_End = (uint)((model.UHFFreq_End ?? 400) * 1000000);

            return result;
        }

        /// <summary>
        /// 从Quaravio模型中获取报警信息
        /// </summary>
        public static HA1GDataModel.AlarmInfo GetAlarmDataBytesByModel(this ZentaRo.Model.Spec.HA1G_Emer model, List<HA1G_Channel>? channelData)
        {
            // The alarm alias follows the same 12-byte UTF-8 truncation as the other names.
            var result = new HA1GDataModel.AlarmInfo();
            if (!string.IsNullOrEmpty(model.EmerSheetName))
                Encoding.UTF8.GetBytes(model.EmerSheetName).Take(12).ToArray().CopyTo(result.Alias, 0);

            // EmgTypeAndMode holds AlarmType in its high nibble and AlarmMode in its low nibble.
            result.EmgTypeAndMode |= (byte)((model.AlarmType << 4 & 0xF0) ?? 0);
            result.EmgTypeAndMode |= (byte)((model.AlarmMode & 0x0F) ?? 0);

            // The revert channel is its position in channelData, found by ChNum. It becomes 0xFFFF
            // when the channel is missing or cannot be found.
            result.EmgJumpChannel = (ushort)((channelData != null && (model.AlarmRevertCh != null && channelData.Any(l => l.ChNum.Equals(model.AlarmRevertCh)))) ? channelData.FindIndex(l => l.ChNum.Equals(model.AlarmRevertCh)) : 0xFFFF);

            // AlarmToneAndTxAndCTCMode layout: 0x80 local alarm tone, 0x40 background transmit,
            // bits 4 to 5 tone mode. The low nibble stays as the new object had it.
            result.AlarmToneAndTxAndCTCMode = (byte)((model.LocalAlarmTone == true) ? (result.AlarmToneAndTxAndCTCMode | 0x80) : (result.AlarmToneAndTxAndCTCMode & ~0x80));
            result.AlarmToneAndTxAndCTCMode |= (byte)((model.BackgroundTx << 6 & 0x40) ?? 0);
            result.AlarmToneAndTxAndCTCMode |= (byte)((model.AlarmToneMode << 4 & 0x30) ?? 0);

            // The duration and cycle, and the hot-mic time and interval, are each packed as a high
            // and a low nibble of one byte.
            result.EmgDurationAndCycle |= (byte)((model.AlarmDuration << 4 & 0xF0) ?? 0);
            result.EmgDurationAndCycle |= (byte)((model.AlarmCycle & 0x0F) ?? 0);

            result.HotMicAndTxInterval |= (byte)((model.AlarmMICTime << 4 & 0xF0) ?? 0);
            result.HotMicAndTxInterval |= (byte)((model.AlarmInterval & 0x0F) ?? 0);

            return result;
        }

        public static HA1GDataModel.DTMFComm GetDTMFCommDataBytesByModel(this ZentaRo.Model.Spec.HA1G_DTMFComm model)
        {
            // AutoResetAndCodeDelayTime holds AutoResetTime in its high nibble and CodeDelayTime
            // in its low nibble.
            var result = new HA1GDataModel.DTMFComm();

            result.AutoResetAndCodeDelayTime |= (byte)((model.AutoResetTime << 4 & 0xF0) ?? 0);
            result.AutoResetAndCodeDelayTime |= (byte)((model.CodeDelayTime & 0x0F) ?? 0);

            // StunAndAniAndSToneAndPTT layout: stun mode in bits 6 to 7, ANI 0x20, side tone 0x10,
            // PTT ID type in bits 2 to 3. Bits 0 to 1 stay as the new object had them.
            result.StunAndAniAndSToneAndPTT |= (byte)((model.StunMode << 6 & 0xC0) ?? 0);
            result.StunAndAniAndSToneAndPTT = (byte)((model.ShowAni) ? (result.StunAndAniAndSToneAndPTT | 0x20) : (result.StunAndAniAndSToneAndPTT & ~0x20));
            result.StunAndAniAndSToneAndPTT = (byte)((model.SideTone) ? (result.StunAndAniAndSToneAndPTT | 0x10) : (result.StunAndAniAndSToneAndPTT & ~0x10));
            result.StunAndAniAndSToneAndPTT |= (byte)((model.PTTIdType << 2 & 0x0C) ?? 0);

            // The three IDs are cut to 10 UTF-8 bytes and the BOT and EOT codes to 16. An empty or
            // null string leaves its buffer untouched.
            if (!string.IsNullOrEmpty(model.CallId))
                Encoding.UTF8.GetBytes(model.CallId).Take(10).ToArray().CopyTo(result.CallId, 0);
            if (!string.IsNullOrEmpty(model.StunId))
                Encoding.UTF8.GetBytes(model.StunId).Take(10).ToArray().CopyTo(result.StunId, 0);
            if (!string.IsNullOrEmpty(model.ReviveId))
                Encoding.UTF8.GetBytes(model.ReviveId).Take(10).ToArray().CopyTo(result.ReviveId, 0);
            if (!string.IsNullOrEmpty(model.BOT))
                Encoding.UTF8.GetBytes(model.BOT).Take(16).ToArray().CopyTo(result.BOT, 0);
            if (!string.IsNullOrEmpty(model.EOT))
                Encoding.UTF8.GetBytes(model.EOT).Take(16).ToArray().CopyTo(result.EOT, 0);

            return result;
        }

        public static HA1GDataModel.DTMFConfig GetDTMFDataBytesByModel(this ZentaRo.Model.Spec.HA1G_DTMF model)
        {
            // The DTMF list alias follows the same 12-byte UTF-8 truncation as the other names.
            var result = new HA1GDataModel.DTMFConfig();
            if (!string.IsNullOrEmpty(model.DTMFSheetName))
                Encoding.UTF8.GetBytes(model.DTMFSheetName).Take(12).ToArray().CopyTo(result.Alias, 0);

            // DTMFCodeLenAndSignaling and GroupAndIntermediateCode each pack two settings as a
            // high and a low nibble.
            result.DTMFCodeLenAndSignaling |= (byte)((model.DTMFCodeLength << 4 & 0xF0) ?? 0);
            result.DTMFCodeLenAndSignaling |= (byte)((model.DTMFSignaling & 0x0F) ?? 0);

            result.GroupAndIntermediateCode |= (byte)((model.GroupCode << 4 & 0xF0) ?? 0);
            result.GroupAndIntermediateCode |= (byte)((model.IntermediateCode & 0x0F) ?? 0);

            // Each of the ten fast-call strings is cut to 16 UTF-8 bytes, and an empty one leaves
            // its buffer untouched.
            if (!string.IsNullOrEmpty(model.FastCall1))
                Encoding.UTF8.GetBytes(model.FastCall1).Take(16).ToArray().CopyTo(result.FastCall1, 0);
            if (!string.IsNullOrEmpty(model.FastCall2))
                Encoding.UTF8.GetBytes(model.FastCall2).Take(16).ToArray().CopyTo(result.FastCall2, 0);
            if (!string.IsNullOrEmpty(model.FastCall3))
                Encoding.UTF8.GetBytes(model.FastCall3).Take(16).ToArray().CopyTo(result.FastCall3, 0);
            if (!string.IsNullOrEmpty(model.FastCall4))
                Encoding.UTF8.GetBytes(model.FastCall4).Take(16).ToArray().CopyTo(result.FastCall4, 0);
            if (!string.IsNullOrEmpty(model.FastCall5))
                Encoding.UTF8.GetBytes(model.FastCall5).Take(16).ToArray().CopyTo(result.FastCall5, 0);
            if (!string.IsNullOrEmpty(model.FastCall6))
                Encoding.UTF8.GetBytes(model.FastCall6).Take(16).ToArray().CopyTo(result.FastCall6, 0);
            if (!string.IsNullOrEmpty(model.FastCall7))
                Encoding.UTF8.GetBytes(model.FastCall7).Take(16).ToArray().CopyTo(result.FastCall7, 0);
            if (!string.IsNullOrEmpty(model.FastCall8))
                Encoding.UTF8.GetBytes(model.FastCall8).Take(16).ToArray().CopyTo(result.FastCall8, 0);
            if (!string.IsNullOrEmpty(model.FastCall9))
                Encoding.UTF8.GetBytes(model.FastCall9).Take(16).ToArray().CopyTo(result.FastCall9, 0);
            if (!string.IsNullOrEmpty(model.FastCall10))
                Encoding.UTF8.GetBytes(model.FastCall10).Take(16).ToArray().CopyTo(result.FastCall10, 0);

            // Pro holds the encoding switch in bit 1 and the decoding switch in bit 0. The other
            // bits stay as the new object had them.
            result.Pro = (byte)((model.IsEncodingEnable) ? (result.Pro | 0x02) : (result.Pro & ~0x02));
            result.Pro = (byte)((model.IsDecodingEnable) ? (result.Pro | 0x01) : (result.Pro & ~0x01));

            return result;
        }

        public static HA1GDataModel.FMInfo GetFMDataBytesByModel(this ZentaRo.Model.Spec.HA1G_FM model)
        {
            var result = new HA1GDataModel.FMInfo();
            if (!string.IsNullOrEmpty(model.FMSheetName))
                Encoding.UTF8.GetBytes(model.FMSheetName).Take(12).ToArray().CopyTo(result.Alias, 0);

            // The FM frequency is given in MHz and stored in Hz, so 87.5 becomes 87500000. The
            // uint cast drops any fraction of a hertz.
            result.RxFreq = (uint)(model.Frequency * 1000000);

            return result;
        }

        public static HA1GDataModel.NOAAInfo GetNOAADataBytesByModel(this ZentaRo.Model.Spec.HA1G_NOAA model)
        {
            var result = new HA1GDataModel.NOAAInfo();
            if (!string.IsNullOrEmpty(model.NOAASheetName))
                Encoding.UTF8.GetBytes(model.NOAASheetName).Take(12).ToArray().CopyTo(result.Alias, 0);

            // The NOAA frequency is converted from MHz to Hz the same way as FM entries, and the
            // uint cast drops any fraction of a hertz.
            result.RxFreq = (uint)(model.Frequency * 1000000);

            return result;
        }


        #endregion Model Convert Bytes

        public static HA1G_TunerModel GetHA1GFile(string path)
        {
            // Any failure returns null, so callers must check the result for null. Failures
            // include a missing file, malformed JSON, or an exception inside
            // CommUtil.ReadFromJson.
            try
            {
                HA1G_TunerModel result = new HA1G_TunerModel();
                // AddJsonFile treats the file as required, so a missing file throws when Build
                // runs. A relative path is resolved against the builder's default base path.
                IConfigurationRoot? config = new ConfigurationBuilder().AddJsonFile(path).Build();

                // Every property is read from a key with exactly its own name, so renaming a
                // property means changing its key string too.
                result.Power_Emission = CommUtil.ReadFromJson(config, "Power_Emission");
                result.Power_V1_Power1 = CommUtil.ReadFromJson(config, "Power_V1_Power1");
                result.Power_V1_Power2 = CommUtil.ReadFromJson(config, "Power_V1_Power2");
                result.Power_V1_Power3 = CommUtil.ReadFromJson(config, "Power_V1_Power3");
                result.Power_V1_Power4 = CommUtil.ReadFromJson(config, "Power_V1_Power4");
                result.Power_V1_Power5 = CommUtil.ReadFromJson(config, "Power_V1_Power5");
                result.Power_V1_Power6 = CommUtil.ReadFromJson(config, "Power_V1_Power6");
                result.Power_V1_Power7 = CommUtil.ReadFromJson(config, "Power_V1_Power7");
                result.Power_V1_Power8 = CommUtil.ReadFromJson(config, "Power_V1_Power8");
                result.Power_V1_Power9 = CommUtil.ReadFromJson(config, "Power_V1_Power9");
                result.Power_V1_Power10 = CommUtil.ReadFromJson(config, "Power_V1_Power10");
                result.Power_V1_Power11 = CommUtil.ReadFromJson(config, "Power_V1_Power11");
                result.Power_V1_Power12 = CommUtil.ReadFromJson(config, "Power_V1_Power12");
                result.Power_V1_Power13 = CommUtil.ReadFromJson(config, "Power_V1_Power13");
                result.Power_V1_Power14 = CommUtil.ReadFromJson(config, "Power_V1_Power14");
                result.Power_V1_Power15 = CommUtil.ReadFromJson(config, "Power_V1_Power15");
                result.Power_V2_Power1 = CommUtil.ReadFromJson(config, "Power_V2_Power1");
                result.Power_V2_Power2 = CommUtil.ReadFromJson(config, "Power_V2_Power2");
                result.Power_V2_Power3 = CommUtil.ReadFromJson(config, "Power_V2_Power3");
                result.Power_V2_Power4 = CommUtil.ReadFromJson(config, "Power_V2_Power4");
                result.Power_V2_Power5 = CommUtil.ReadFromJson(config, "Power_V2_Power5");
                result.Power_V2_Power6 = CommUtil.ReadFromJson(config, "Power_V2_Power6");
                result.Power_V2_Power7 = CommUtil.ReadFromJson(config, "Power_V2_Power7");
                result.Power_V2_Power8 = CommUtil.ReadFromJson(config, "Power_V2_Power8");
                result.Power_V2_Power9 = CommUtil.ReadFromJson(config, "Power_V2_Power9");
                result.Power_V2_Power10 = CommUtil.ReadFromJson(config, "Power_V2_Power10");
                result.Power_V2_Power11 = CommUtil.ReadFromJson(config, "Power_V2_Power11");
                result.Power_V2_Power12 = CommUtil.ReadFromJson(config, "Power_V2_Power12");
                result.Power_V2_Power13 = CommUtil.ReadFromJson(config, "Power_V2_Power13");
                result.Power_V2_Power14 = CommUtil.ReadFromJson(config, "Power_V2_Power14");
                result.Power_V2_Power15 = CommUtil.ReadFromJson(config, "Power_V2_Power15");
                result.Power_U1_Power1 = CommUtil.ReadFromJson(config, "Power_U1_Power1");
                result.Power_U1_Power2 = CommUtil.ReadFromJson(config, "Power_U1_Power2");
                result.Power_U1_Power3 = CommUtil.ReadFromJson(config, "Power_U1_Power3");
                result.Power_U1_Power4 = CommUtil.ReadFromJson(config, "Power_U1_Power4");
                result.Power_U1_Power5 = CommUtil.ReadFromJson(config, "Power_U1_Power5");
                result.Power_U1_Power6 = CommUtil.ReadFromJson(config, "Power_U1_Power6");
                result.Power_U1_Power7 = CommUtil.ReadFromJson(config, "Power_U1_Power7");
                result.Power_U1_Power8 = CommUtil.ReadFromJson(config, "Power_U1_Power8");
                result.Power_U1_Power9 = CommUtil.ReadFromJson(config, "Power_U1_Power9");
                result.Power_U1_Power10 = CommUtil.ReadFromJson(config, "Power_U1_Power10");
                result.Power_U1_Power11 = CommUtil.ReadFromJson(config, "Power_U1_Power11");
                result.Power_U1_Power12 = CommUtil.ReadFromJson(config, "Power_U1_Power12");
                result.Power_U1_Power13 = CommUtil.ReadFromJson(config, "Power_U1_Power13");
                result.Power_U1_Power14 = CommUtil.ReadFromJson(config, "Power_U1_Power14");
                result.Power_U1_Power15 = CommUtil.ReadFromJson(config, "Power_U1_Power15");
                result.Frequency_BandWidth = CommUtil.ReadFromJson(config, "Frequency_BandWidth");
                // The four *_Frequency values are cast to decimal. The other keys are assigned
                // straight from what ReadFromJson returns.
                result.V1_Frequency = (decimal)CommUtil.ReadFromJson(config, "V1_Frequency");
                result.V1_Narrow_MIC = CommUtil.ReadFromJson(config, "V1_Narrow_MIC");
                result.V1_Narrow_tx = CommUtil.ReadFromJson(config, "V1_Narrow_tx");
                result.V1_Narrow_CTC = CommUtil.ReadFromJson(config, "V1_Narrow_CTC");
                result.V1_Narrow_CDC = CommUtil.ReadFromJson(config, "V1_Narrow_CDC");
                result.V1_Wide_MIC = CommUtil.ReadFromJson(config, "V1_Wide_MIC");
                result.V1_Wide_tx = CommUtil.ReadFromJson(config, "V1_Wide_tx");
                result.V1_Wide_CTC = CommUtil.ReadFromJson(config, "V1_Wide_CTC");
                result.V1_Wide_CDC = CommUtil.ReadFromJson(config, "V1_Wide_CDC");
                result.V2_Frequency = (decimal)CommUtil.ReadFromJson(config, "V2_Frequency");
                result.V2_Narrow_MIC = CommUtil.ReadFromJson(config, "V2_Narrow_MIC");
                result.V2_Narrow_tx = CommUtil.ReadFromJson(config, "V2_Narrow_tx");
                result.V2_Narrow_CTC = CommUtil.ReadFromJson(config, "V2_Narrow_CTC");
                result.V2_Narrow_CDC = CommUtil.ReadFromJson(config, "V2_Narrow_CDC");
                result.V2_Wide_MIC = CommUtil.ReadFromJson(config, "V2_Wide_MIC");
                result.V2_Wide_tx = CommUtil.ReadFromJson(config, "V2_Wide_tx");
                result.V2_Wide_CTC = CommUtil.ReadFromJson(config, "V2_Wide_CTC");
                result.V2_Wide_CDC = CommUtil.ReadFromJson(config, "V2_Wide_CDC");
                result.U1_Frequency = (decimal)CommUtil.ReadFromJson(config, "U1_Frequency");
                result.U1_Narrow_MIC = CommUtil.ReadFromJson(config, "U1_Narrow_MIC");
                result.U1_Narrow_tx = CommUtil.ReadFromJson(config, "U1_Narrow_tx");
                result.U1_Narrow_CTC = CommUtil.ReadFromJson(config, "U1_Narrow_CTC");
                result.U1_Narrow_CDC = CommUtil.ReadFromJson(config, "U1_Narrow_CDC");
                result.U1_Wide_MIC = CommUtil.ReadFromJson(config, "U1_Wide_MIC");
                result.U1_Wide_tx = CommUtil.ReadFromJson(config, "U1_Wide_tx");
                result.U1_Wide_CTC = CommUtil.ReadFromJson(config, "U1_Wide_CTC");
                result.U1_Wide_CDC = CommUtil.ReadFromJson(config, "U1_Wide_CDC");
                result.VOX_Threshold = CommUtil.ReadFromJson(config, "VOX_Threshold");
                result.Tone_RxGain1 = CommUtil.ReadFromJson(config, "Tone_RxGain1");
                result.Tone_RxGain2 = CommUtil.ReadFromJson(config, "Tone_RxGain2");
                result.Tone_DACGain = CommUtil.ReadFromJson(config, "Tone_DACGain");
                result.Tone_ToneGain = CommUtil.ReadFromJson(config, "Tone_ToneGain");
                result.Tone_Reg = CommUtil.ReadFromJson(config, "Tone_Reg");
                result.Voltage = CommUtil.ReadFromJson(config, "Voltage");
                result.Level = CommUtil.ReadFromJson(config, "Level");
                // Four values are read for each frequency point, named NarrowOn, WideOn, NarrowOff
                // and WideOff, with the point written into the key.
                result.NarrowOn_V1_136000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_136000000");
                result.WideOn_V1_136000000 = CommUtil.ReadFromJson(config, "WideOn_V1_136000000");
                result.NarrowOff_V1_136000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_136000000");
                result.WideOff_V1_136000000 = CommUtil.ReadFromJson(config, "WideOff_V1_136000000");
                result.NarrowOn_V1_141000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_141000000");
                result.WideOn_V1_141000000 = CommUtil.ReadFromJson(config, "WideOn_V1_141000000");
                result.NarrowOff_V1_141000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_141000000");
                result.WideOff_V1_141000000 = CommUtil.ReadFromJson(config, "WideOff_V1_141000000");
                result.NarrowOn_V1_146000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_146000000");
                result.WideOn_V1_146000000 = CommUtil.ReadFromJson(config, "WideOn_V1_146000000");
                result.NarrowOff_V1_146000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_146000000");
                result.WideOff_V1_146000000 = CommUtil.ReadFromJson(config, "WideOff_V1_146000000");
                result.NarrowOn_V1_151000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_151000000");
                result.WideOn_V1_151000000 = CommUtil.ReadFromJson(config, "WideOn_V1_151000000");
                result.NarrowOff_V1_151000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_151000000");
                result.WideOff_V1_151000000 = CommUtil.ReadFromJson(config, "WideOff_V1_151000000");
                result.NarrowOn_V1_156000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_156000000");
                result.WideOn_V1_156000000 = CommUtil.ReadFromJson(config, "WideOn_V1_156000000");
                result.NarrowOff_V1_156000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_156000000");
                result.WideOff_V1_156000000 = CommUtil.ReadFromJson(config, "WideOff_V1_156000000");
                result.NarrowOn_V1_161000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_161000000");
                result.WideOn_V1_161000000 = CommUtil.ReadFromJson(config, "WideOn_V1_161000000");
                result.NarrowOff_V1_161000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_161000000");
                result.WideOff_V1_161000000 = CommUtil.ReadFromJson(config, "WideOff_V1_161000000");
                result.NarrowOn_V1_166000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_166000000");
                result.WideOn_V1_166000000 = CommUtil.ReadFromJson(config, "WideOn_V1_166000000");
                result.NarrowOff_V1_166000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_166000000");
                result.WideOff_V1_166000000 = CommUtil.ReadFromJson(config, "WideOff_V1_166000000");
                result.NarrowOn_V1_171000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_171000000");
                result.WideOn_V1_171000000 = CommUtil.ReadFromJson(config, "WideOn_V1_171000000");
                result.NarrowOff_V1_171000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_171000000");
                result.WideOff_V1_171000000 = CommUtil.ReadFromJson(config, "WideOff_V1_171000000");
                result.NarrowOn_V1_174000000 = CommUtil.ReadFromJson(config, "NarrowOn_V1_174000000");
                result.WideOn_V1_174000000 = CommUtil.ReadFromJson(config, "WideOn_V1_174000000");
                result.NarrowOff_V1_174000000 = CommUtil.ReadFromJson(config, "NarrowOff_V1_174000000");
                result.WideOff_V1_174000000 = CommUtil.ReadFromJson(config, "WideOff_V1_174000000");
                result.NarrowOn_V2_223500000 = CommUtil.ReadFromJson(config, "NarrowOn_V2_223500000");
                result.WideOn_V2_223500000 = CommUtil.ReadFromJson(config, "WideOn_V2_223500000");
                result.NarrowOff_V2_223500000 = CommUtil.ReadFromJson(config, "NarrowOff_V2_223500000");
                result.WideOff_V2_223500000 = CommUtil.ReadFromJson(config, "WideOff_V2_223500000");
                result.NarrowOn_U1_400000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_400000000");
                result.WideOn_U1_400000000 = CommUtil.ReadFromJson(config, "WideOn_U1_400000000");
                result.NarrowOff_U1_400000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_400000000");
                result.WideOff_U1_400000000 = CommUtil.ReadFromJson(config, "WideOff_U1_400000000");
                result.NarrowOn_U1_410000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_410000000");
                result.WideOn_U1_410000000 = CommUtil.ReadFromJson(config, "WideOn_U1_410000000");
                result.NarrowOff_U1_410000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_410000000");
                result.WideOff_U1_410000000 = CommUtil.ReadFromJson(config, "WideOff_U1_410000000");
                result.NarrowOn_U1_420000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_420000000");
                result.WideOn_U1_420000000 = CommUtil.ReadFromJson(config, "WideOn_U1_420000000");
                result.NarrowOff_U1_420000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_420000000");
                result.WideOff_U1_420000000 = CommUtil.ReadFromJson(config, "WideOff_U1_420000000");
                result.NarrowOn_U1_430000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_430000000");
                result.WideOn_U1_430000000 = CommUtil.ReadFromJson(config, "WideOn_U1_430000000");
                result.NarrowOff_U1_430000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_430000000");
                result.WideOff_U1_430000000 = CommUtil.ReadFromJson(config, "WideOff_U1_430000000");
                result.NarrowOn_U1_440000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_440000000");
                result.WideOn_U1_440000000 = CommUtil.ReadFromJson(config, "WideOn_U1_440000000");
                result.NarrowOff_U1_440000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_440000000");
                result.WideOff_U1_440000000 = CommUtil.ReadFromJson(config, "WideOff_U1_440000000");
                result.NarrowOn_U1_450000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_450000000");
                result.WideOn_U1_450000000 = CommUtil.ReadFromJson(config, "WideOn_U1_450000000");
                result.NarrowOff_U1_450000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_450000000");
                result.WideOff_U1_450000000 = CommUtil.ReadFromJson(config, "WideOff_U1_450000000");
                result.NarrowOn_U1_460000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_460000000");
                result.WideOn_U1_460000000 = CommUtil.ReadFromJson(config, "WideOn_U1_460000000");
                result.NarrowOff_U1_460000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_460000000");
                result.WideOff_U1_460000000 = CommUtil.ReadFromJson(config, "WideOff_U1_460000000");
                result.NarrowOn_U1_470000000 = CommUtil.ReadFromJson(config, "NarrowOn_U1_470000000");
                result.WideOn_U1_470000000 = CommUtil.ReadFromJson(config, "WideOn_U1_470000000");
                result.NarrowOff_U1_470000000 = CommUtil.ReadFromJson(config, "NarrowOff_U1_470000000");
                result.WideOff_U1_470000000 = CommUtil.ReadFromJson(config, "WideOff_U1_470000000");

                return result;
            }//try
            catch (Exception)
            {
                // Returning null discards any properties already read, so the caller never gets a
                // partly filled model.
                return null;
            }
        }

    }
}

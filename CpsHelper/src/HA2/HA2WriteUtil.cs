/*
 * Turns the radio's editing models into fixed-layout records for the HA2 device, one extension
 * method per record type. Each method starts from a new record, or, for the APRS simulation data,
 * from a record passed in. It then copies numbers across, packs several small values into one byte
 * with shifts and masks, converts megahertz frequencies to integer hertz, and cuts text to a fixed
 * number of UTF-8 or ASCII bytes. Channel numbers given in the settings, zone, scan and alarm
 * models are checked against the channel list, and a fallback takes their place when no channel
 * has that number. Several methods also write derived or corrected values back into the model they
 * were given, so callers see those changes afterwards.
 */
using CpsHelper.Spec.HA2.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static CpsHelper.Spec.HA2.Model.HA2DataModel;

namespace CpsHelper.Spec.HA2
{
    /// <summary>
    /// Stateless extension methods. They share no fields, so they can be called in any order,
    /// except that the APRS simulation method adds to an AprsData that already exists.
    /// </summary>
    public static class HA2WriteUtil
    {
        /// <summary>
        /// Builds the general settings record. The zone and channel lists are used only to check
        /// the power-on zone and channel for bands A, B and C. The method changes settingsData as
        /// it goes: IsKeyLock becomes false, and an out-of-range band zone becomes 4095. A caller
        /// that reuses settingsData afterwards sees these edits.
        /// </summary>
        public static SettingData GetSettingBytesByModel(this HA2_Settings settingsData, List<ZentaRo.Model.Spec.HA2_Zone> zoneData, List<HA2_Channel> channelData)
        {
            // Many steps below only OR bits into a field and never clear them. Those bits
            // therefore land on top of whatever value the new SettingData starts with.
            SettingData model = new SettingData();

            // The same read-password bytes fill both ReadPwd and WritePwd, so the two stored
            // passwords always match here. The power-on password is kept separately. A null
            // password is sent as an empty string.
            var rpwd = CommUtil.GetPwdByteByUTF8Str(settingsData.Pwd_Read ?? "", 8);
            rpwd.CopyTo(model.ReadPwd, 0);
            rpwd.CopyTo(model.WritePwd, 0);

            CommUtil.GetPwdByteByUTF8Str(settingsData.Pwd_PowerOn ?? "", 8).CopyTo(model.PowerOnPwd, 0);


            // The squelch level is stored as a whole byte, with no masking. A null level becomes
            // 0.
            model.SqlModeflag = (byte)(settingsData.SquelchLevel ?? 0);
            /*2-17，[7:4]:电池保护时间[3:0]:电池保护模式*/
            model.PowerSaving = (byte)(model.PowerSaving | (((settingsData.BatteryDelayTime ?? 0) << 4) & 0xf0));
            // Only the low four bits of BatteryMode are kept, so a value of 17 would be stored as
            // 1.
            model.PowerSaving = (byte)(model.PowerSaving | ((settingsData.BatteryMode ?? 0) & 0x0f));
            /*7-19 key */
            model.TK1_Short = (byte)(settingsData.ShortPress_TK ?? 0);
            // Each key action code, short press and long press alike, gets a whole byte. A null
            // code becomes 0.
            model.TK1_Long = (byte)(settingsData.LongPress_TK ?? 0);
            model.SK1_Short = (byte)(settingsData.ShortPress_SK1 ?? 0);
            model.SK1_Long = (byte)(settingsData.LongPress_SK1 ?? 0);
            model.SK2_Short = (byte)(settingsData.ShortPress_SK2 ?? 0);
            model.SK2_Long = (byte)(settingsData.LongPress_SK2 ?? 0);
            /*11-1a 热键长按时间*/
            model.Is_LongTime = (byte)(settingsData.PressTime ?? 0);
            /*键盘锁*/
            model.KeyBoardLock = (byte)(
                                (settingsData.IsChannelKnobLock ?? false) ? (model.KeyBoardLock | 0x80) : (model.KeyBoardLock & ~0x80)
                                );
            // The ternary form sets the bit when the flag is true and clears it when false, so
            // bits 7, 6 and 5 are fully decided whatever value they started with. A null flag
            // counts as false.
            model.KeyBoardLock = (byte)(
                                (settingsData.IsSideKeyLock ?? false) ? (model.KeyBoardLock | 0x40) : (model.KeyBoardLock & ~0x40)
                                );
            model.KeyBoardLock = (byte)(
                                (settingsData.IsPanelLock ?? false) ? (model.KeyBoardLock | 0x20) : (model.KeyBoardLock & ~0x20)
                                );
            // In C#, & binds tighter than |, so the mask applies only to the shifted mode. Only
            // bit 0 of KeyLockMode reaches bit 1 of the byte. Example: KeyLockMode 3 gives (3 <<
            // 1) & 0x02 = 0x02.
            model.KeyBoardLock = (byte)(model.KeyBoardLock | ((settingsData.KeyLockMode ?? 0) << 1) & 0x02);
            // IsKeyLock is forced to false on the caller's object just before it is read. Bit 0 of
            // KeyBoardLock is therefore always cleared by the next step.
            settingsData.IsKeyLock = false;
            model.KeyBoardLock = (byte)(
                                (settingsData.IsKeyLock ? (model.KeyBoardLock | 0x01) : (model.KeyBoardLock & ~0x01))
                                );
            /*功能开关1*/
            model.FuncSwitch1 = (byte)(
                                (settingsData.IsWx_Scan ? (model.FuncSwitch1 | 0x80) : (model.FuncSwitch1 & ~0x80))
                                );
            // FuncSwitch1 holds six flags, one per bit: bit 7 weather scan (the step above), bit 6
            // AGC, bit 5 RTC, bit 4 battery level display, bit 3 battery level report and bit 2
            // low-battery reminder.
            model.FuncSwitch1 = (byte)(
                                (settingsData.IsAGC ? (model.FuncSwitch1 | 0x40) : (model.FuncSwitch1 & ~0x40))
                                );
            model.FuncSwitch1 = (byte)(
                                (settingsData.IsRTC ? (model.FuncSwitch1 | 0x20) : (model.FuncSwitch1 & ~0x20))
                                );
            model.FuncSwitch1 = (byte)(
                                (settingsData.IsDisplayBatteryLevel ? (model.FuncSwitch1 | 0x10) : (model.FuncSwitch1 & ~0x10))
                                );
            model.FuncSwitch1 = (byte)(
                                (settingsData.IsBatterLevelReport ? (model.FuncSwitch1 | 0x08) : (model.FuncSwitch1 & ~0x08))
                                );
            model.FuncSwitch1 = (byte)(
                                (settingsData.IsLowBatteryReminder ? (model.FuncSwitch1 | 0x04) : (model.FuncSwitch1 & ~0x04))
                                );
            // StunMode fills bits 1-0 by OR only. Its higher bits are masked away, so they cannot
            // disturb the flag bits above.
            model.FuncSwitch1 = (byte)((model.FuncSwitch1 | (settingsData.StunMode & 0x03)));
            // FuncSwitch2 is laid out the same way: bit 7 voice prompts, bit 6 touch tone, bit 5
            // end-of-transmission tone, bit 4 VFO/channel switching.
            model.FuncSwitch2 = (byte)(
                                (settingsData.IsVoicePrompts ? (model.FuncSwitch2 | 0x80) : (model.FuncSwitch2 & ~0x80))
                                );
            model.FuncSwitch2 = (byte)(
                                (settingsData.IsTouchTone ? (model.FuncSwitch2 | 0x40) : (model.FuncSwitch2 & ~0x40))
                                );
            model.FuncSwitch2 = (byte)(
                                (settingsData.IsTransmissionEndTone ? (model.FuncSwitch2 | 0x20) : (model.FuncSwitch2 & ~0x20))
                                );
            model.FuncSwitch2 = (byte)(
                                (settingsData.IsSwitchVFO_Channel ? (model.FuncSwitch2 | 0x10) : (model.FuncSwitch2 & ~0x10))
                                );
            // This bit is inverted: bit 3 is set when IsScreenLight is false and cleared when it
            // is true.
            model.FuncSwitch2 = (byte)(
                                (!settingsData.IsScreenLight ? (model.FuncSwitch2 | 0x08) : (model.FuncSwitch2 & ~0x08))
                                );
            // Also inverted: bit 2 is set when FM reception is allowed and cleared when
            // IsProhibitFMReceive is true.
            model.FuncSwitch2 = (byte)(
                                (settingsData.IsProhibitFMReceive ? (model.FuncSwitch2 & ~0x04) : (model.FuncSwitch2 | 0x04))
                                );
            // The roger beep mode uses bits 1-0, so it is limited to values 0 to 3.
            model.FuncSwitch2 = (byte)(model.FuncSwitch2 | ((settingsData.RogerBeep ?? 0) & 0x03));
            // The power-on zone word splits into two parts. Bits 15-12 hold the band A power-on
            // mode and bits 11-0 hold the zone index. The shift runs before the mask, so
            // BandA_PowerOn 2 contributes 0x2000.
            model.Home1PwrupZone = (ushort)(model.Home1PwrupZone | ((settingsData.BandA_PowerOn ?? 0) << 12 & 0xf000));

            // A zone index that is not 4095 and is not below zoneData.Count is replaced by 4095 on
            // settingsData. A null zoneData forces 4095 for any index. A null index is left as it
            // is.
            if ((zoneData == null) || ((settingsData.BandA_SpecifyZone != null) && (settingsData.BandA_SpecifyZone != 4095) && (zoneData.Count <= settingsData.BandA_SpecifyZone)))
            {
                settingsData.BandA_SpecifyZone = 4095;
            }
            // 4095 is 0x0fff, which fills all twelve zone bits; it is the value the code uses for
            // no specific zone. A null index also yields 4095 here. Example: power-on mode 2 with
            // zone 5 gives 0x2005; with no zone it gives 0x2fff.
            model.Home1PwrupZone = (ushort)(model.Home1PwrupZone | ((settingsData.BandA_SpecifyZone ?? 4095) & 0x0fff));
            /*A段开机信道个数*/
            var chNum = 0;

            // The power-on channel is chosen in three steps. First, when a real zone and a channel
            // are given, that zone's list is used. Second, with zone 4095, the channel is used if
            // it exists in channelData. Otherwise the first channel in channelData is taken, or 0
            // if there is none. The zoneData.Count check is repeated here so the index below
            // cannot run past the list.
            if ((settingsData.BandA_SpecifyZone != 4095) && (settingsData.BandA_SpecifyChannel != null) && (zoneData != null) && (zoneData.Count > settingsData.BandA_SpecifyZone))
            {
                var curZone = zoneData[(int)settingsData.BandA_SpecifyZone];
                // The channel must be both a member of the zone's list and present in channelData.
                // Example: zone list {3, 7} and channel 7 present in channelData gives 7; channel
                // 9 falls through to the zone's first entry, 3.
                if ((curZone.AreaChannelList != null) && (curZone.AreaChannelList.Any(l => l.Equals(settingsData.BandA_SpecifyChannel)))
                    && (channelData != null) && (channelData.Any(l => l.ChNum.Equals(settingsData.BandA_SpecifyChannel))))
                {
                    chNum = (int)settingsData.BandA_SpecifyChannel;
                }
                else
                {
                    // A zone whose list is null or empty gives channel 0.
                    chNum = curZone.AreaChannelList?.FirstOrDefault() ?? 0;
                }
            }
            else if ((settingsData.BandA_SpecifyZone == 4095) && (channelData != null) && (channelData.Any(l => l.ChNum.Equals(settingsData.BandA_SpecifyChannel))))
            {
                // Reached only when no zone is chosen and the requested channel exists in
                // channelData. The ?? 0 can only apply to a null channel number, which Any
                // matched.
                chNum = settingsData.BandA_SpecifyChannel ?? 0;
            }
            else
            {
                // This branch also catches a zone given with a null channel. A null or empty
                // channelData gives 0.
                chNum = channelData?.FirstOrDefault()?.ChNum ?? 0;
            }
            // Negative channel numbers are clamped to 0 before the cast to ushort.
            model.Home1PwrupChnl = (ushort)(chNum < 0 ? 0 : chNum);
            model.RelayTailDelay = (byte)(settingsData.RelayTailDelayTime ?? 0);
            model.MICSpk = (byte)(settingsData.MIC ?? 0);
            // The AGC byte holds the gain in bits 7-5 (0-7) and the threshold in bits 4-0 (0-31).
            // Example: gain 3 with threshold 10 gives 0x60 | 0x0a = 0x6a.
            model.AGCSpk = (byte)(model.AGCSpk | ((settingsData.AGCGain ?? 0) << 5) & 0xe0);
            model.AGCSpk = (byte)(model.AGCSpk | ((settingsData.AGCThreshold ?? 0) & 0x1f));
            model.SceneMode = (byte)(settingsData.SceneMode ?? 0);

            model.AutoOFF = (byte)(settingsData.ShutDown_Auto ?? 0);
            model.MenuOutTime = (byte)(settingsData.MenuExitDelayTime ?? 0);
            // The VOX byte holds the threshold in the high nibble and the delay time in the low
            // nibble. Each is masked to four bits.
            model.VoxSetting = (byte)(model.VoxSetting | (((settingsData.Vox_Threshold ?? 0) << 4) & 0xf0));
            model.VoxSetting = (byte)(model.VoxSetting | ((settingsData.Vox_DelayTime ?? 0) & 0x0f));

            // The mask 0x8f keeps bit 7 and the low nibble and clears bits 6-4, which are then set
            // from BandSelection. Values 2 or 3 give 0x30, 1 gives 0x20, and anything else, null
            // included, gives 0x10.
            model.FunUISetting = (byte)(((settingsData.BandSelection == 2) || (settingsData.BandSelection == 3)) ? (model.FunUISetting & 0x8f | 0x30) :
                                       (settingsData.BandSelection == 1) ? (model.FunUISetting & 0x8f | 0x20) : (model.FunUISetting & 0x8f | 0x10));
            // Bit 2 is set only when BandSelection is 1 or 3. Example: BandSelection 3 leaves 0x30
            // | 0x04 = 0x34 in bits 6-2.
            model.FunUISetting = (byte)(model.FunUISetting | ((((settingsData.BandSelection == 1) || (settingsData.BandSelection == 3)) ? 1 : 0) << 2 & 0x0c));
            // The channel display mode fills bits 1-0.
            model.FunUISetting = (byte)(model.FunUISetting | ((settingsData.ChannelDisplay ?? 0) & 0x3));
            // Band B's power-on word has the same layout as band A's: mode in bits 15-12, zone in
            // bits 11-0.
            model.Home2PwrupZone = (ushort)(model.Home2PwrupZone | ((settingsData.BandB_PowerOn ?? 0) << 12 & 0xf000));

            // Same bounds check as band A, applied to BandB_SpecifyZone on the caller's object.
            if ((zoneData == null) || ((settingsData.BandB_SpecifyZone != null) && (settingsData.BandB_SpecifyZone != 4095) && (zoneData.Count <= settingsData.BandB_SpecifyZone)))
            {
                settingsData.BandB_SpecifyZone = 4095;
            }
            // A null band B zone falls back to 0 here, where band A falls back to 4095. With
            // zoneData present and a null zone, the zone bits are therefore 0 and the channel
            // comes from the final fallback below.
            model.Home2PwrupZone = (ushort)(model.Home2PwrupZone | ((settingsData.BandB_SpecifyZone ?? 0) & 0x0fff));
            /*B段开机信道个数*/
            var chNum1 = 0;
            // Same three-step channel choice as band A. A null zone fails the Count comparison,
            // because a lifted comparison with null is false.
            if ((settingsData.BandB_SpecifyZone != 4095) && (settingsData.BandB_SpecifyChannel != null) && (zoneData != null) && (zoneData.Count > settingsData.BandB_SpecifyZone))
            {
                var curZone = zoneData[(int)settingsData.BandB_SpecifyZone];
                if ((curZone.AreaChannelList != null) && curZone.AreaChannelList.Any(l => l.Equals(settingsData.BandB_SpecifyChannel)) && channelData != null && channelData.Any(l => l.ChNum.Equals(settingsData.BandB_SpecifyChannel)))
                {
                    // Both the zone's list and channelData contain the requested channel, so it is
                    // used as given.
                    chNum1 = (int)settingsData.BandB_SpecifyChannel;
                }
                else
                {
                    // Otherwise the first entry of the zone's list is used, or 0 if the list is
                    // null or empty.
                    chNum1 = curZone.AreaChannelList?.FirstOrDefault() ?? 0;
                }
            }
            else if ((settingsData.BandB_SpecifyZone == 4095) && (channelData != null) && (channelData.Any(l => l.ChNum.Equals(settingsData.BandB_SpecifyChannel))))
            {
                // With zone 4095, a requested channel that exists in channelData is kept.
                chNum1 = settingsData.BandB_SpecifyChannel ?? 0;
            }
            else
            {
                // Otherwise the number of the first channel in channelData is used, or 0 if there
                // is none.
                chNum1 = channelData?.FirstOrDefault()?.ChNum ?? 0;
            }
            // As for band A, a negative result becomes 0 before the cast.
            model.Home2PwrupChnl = (ushort)(chNum1 < 0 ? 0 : chNum1);

            // Band C uses the same word layout as bands A and B.
            model.Home3PwrupZone = (ushort)(model.Home3PwrupZone | ((settingsData.BandC_PowerOn ?? 0) << 12 & 0xf000));

            // The same out-of-range zone check, written back to BandC_SpecifyZone.
            if ((zoneData == null) || ((settingsData.BandC_SpecifyZone != null) && (settingsData.BandC_SpecifyZone != 4095) && (zoneData.Count <= settingsData.BandC_SpecifyZone)))
            {
                settingsData.BandC_SpecifyZone = 4095;
            }
            // As for band B, a null zone puts 0 into the zone bits.
            model.Home3PwrupZone = (ushort)(model.Home3PwrupZone | ((settingsData.BandC_SpecifyZone ?? 0) & 0x0fff));
            /*C段开机信道个数*/
            var chNum2 = 0;
            // The same three-step choice, repeated for band C.
            if ((settingsData.BandC_SpecifyZone != 4095) && (settingsData.BandC_SpecifyChannel != null) && (zoneData != null) && (zoneData.Count > settingsData.BandC_SpecifyZone))
            {
                var curZone = zoneData[(int)settingsData.BandC_SpecifyZone];
                if ((curZone.AreaChannelList != null) && curZone.AreaChannelList.Any(l => l.Equals(settingsData.BandC_SpecifyChannel)) && channelData != null && channelData.Any(l => l.ChNum.Equals(settingsData.BandC_SpecifyChannel)))
                {
                    chNum2 = (int)settingsData.BandC_SpecifyChannel;
                }
                else
                {
                    chNum2 = curZone.AreaChannelList?.FirstOrDefault() ?? 0;
                }
            }
            else if ((settingsData.BandC_SpecifyZone == 4095) && (channelData != null) && (channelData.Any(l => l.ChNum.Equals(settingsData.BandC_SpecifyChannel))))
            {
                chNum2 = settingsData.BandC_SpecifyChannel ?? 0;
            }
            else
            {
                chNum2 = channelData?.FirstOrDefault()?.ChNum ?? 0;
            }
            // A negative band C channel is clamped to 0.
            model.Home3PwrupChnl = (ushort)(chNum2 < 0 ? 0 : chNum2);

            // HomeChType keeps one bit per band: bit 0 for A, bit 1 for B, bit 2 for C. Only the
            // lowest bit of each value counts. Example: A=1, B=0, C=1 gives 0x05.
            model.HomeChType = (byte)(model.HomeChType | ((settingsData.BandA_ChannelType ?? 0) & 0x01));
            model.HomeChType = (byte)(model.HomeChType | ((settingsData.BandB_ChannelType ?? 0) << 1 & 0x02));
            model.HomeChType = (byte)(model.HomeChType | ((settingsData.BandC_ChannelType ?? 0) << 2 & 0x04));
            model.StepFre = (byte)(settingsData.FreStep ?? 0);
            model.Language = (byte)(settingsData.Language ?? 0);
            // The backlight byte holds the brightness in the high nibble and the timeout in the
            // low nibble.
            model.blLight = (byte)(model.blLight | (((settingsData.BacklightBrightness ?? 0) << 4) & 0xf0));
            model.blLight = (byte)(model.blLight | ((settingsData.BacklightTime ?? 0) & 0x0f));
            model.WXChannel = (byte)(settingsData.NOAAChannel ?? 0);
            model.CallTone = (byte)(settingsData.CallTone ?? 0);
            model.SpreadSpectrumMode = (byte)(settingsData.SpreadSpectrumMode ?? 0);
            model.SaleArea = (byte)(settingsData.Region ?? 0);
            // The tail-elimination value fills bits 7-1 and the on/off switch fills bit 0.
            // Example: value 3 with the switch on gives (3 << 1) | 1 = 0x07.
            model.TailElimination = (byte)(model.TailElimination | ((settingsData.TailElimination ?? 0) << 1) & 0xfe);
            model.TailElimination = (byte)((settingsData.TailEliminationSwitch ? (model.TailElimination | 0x01) : (model.TailElimination & ~0x01)));
            model.SingleTone = (byte)(settingsData.SingleTone ?? 0);

            // FuncSwitch3 starts with four flags: bit 7 noise reduction, bit 6 VOX, bit 5 global
            // audio off, bit 4 Bluetooth.
            model.FuncSwitch3 = (byte)(
                                (settingsData.IsNR ? (model.FuncSwitch3 | 0x80) : (model.FuncSwitch3 & ~0x80))
                                );
            model.FuncSwitch3 = (byte)(
                                (settingsData.IsVox ? (model.FuncSwitch3 | 0x40) : (model.FuncSwitch3 & ~0x40))
                                );
            model.FuncSwitch3 = (byte)(
                                (settingsData.IsGlobalAudioOff ? (model.FuncSwitch3 | 0x20) : (model.FuncSwitch3 & ~0x20))
                                );
            model.FuncSwitch3 = (byte)(
                                (settingsData.IsBlueTooth ? (model.FuncSwitch3 | 0x10) : (model.FuncSwitch3 & ~0x10))
                                );
            // Only the lowest bit of the Bluetooth mode reaches bit 3. Bit 2 below holds the
            // aviation receive flag.
            model.FuncSwitch3 = (byte)(model.FuncSwitch3 | ((settingsData.BlueToothBTMode ?? 0) << 3 & 0x08));
            model.FuncSwitch3 = (byte)(
                                (settingsData.AviationFreqRx ? (model.FuncSwitch3 | 0x04) : (model.FuncSwitch3 & ~0x04))
                                );
            // Only the lowest bit of the FM channel type reaches bit 1. Bit 0 below holds the
            // alias switch.
            model.FuncSwitch3 = (byte)(model.FuncSwitch3 | ((settingsData.FMCHType ?? 0) << 1 & 0x02));
            model.FuncSwitch3 = (byte)(
                                (settingsData.AliasSwitch ? (model.FuncSwitch3 | 0x01) : (model.FuncSwitch3 & ~0x01))
                                );
            // The scan, alarm and DTMF list selections are stored as whole bytes, with 0 when
            // null.
            model.ScanList = (byte)(settingsData.ScanList ?? 0);
            model.AlarmList = (byte)(settingsData.AlarmList ?? 0);
            model.DTMFList = (byte)(settingsData.DTMFList ?? 0);

            // The radio ID is stored high byte first. Example: 4660 (0x1234) becomes {0x12, 0x34}.
            // Bits above 16 are dropped.
            model.RadioId[0] = (byte)(settingsData.RadioId >> 8 & 0xff);
            model.RadioId[1] = (byte)(settingsData.RadioId & 0xff);
            model.GroupCallId = (ushort)(settingsData.GroupCallId ?? 0);
            model.AllCallId = (ushort)(settingsData.AllCallId ?? 0);
            // The limit is eight UTF-8 bytes, not eight characters. A character outside ASCII
            // takes two to four bytes, so it uses up the space faster. A null or empty name copies
            // nothing.
            Encoding.UTF8.GetBytes(settingsData.RadioName ?? "").Take(8).ToArray().CopyTo(model.RadioAlias, 0);
            model.PTTIDTxMode = (byte)(settingsData.PTTAliasTxMode ?? 0);
            model.BatteryDisplayMode = (byte)(settingsData.BatteryDisplayMode ?? 0);
            // The cloned transmit frequency is cast to uint as it stands. No megahertz-to-hertz
            // scaling is applied here, unlike the channel frequencies.
            model.TxFreqClone = (uint)(settingsData.TxFreqCloned ?? 0);
            // Each of the six CTCSS and six DCS slots below is stored as a 16-bit value, with 0
            // when null.
            model.CTC1 = (ushort)(settingsData.CTC1 ?? 0);
            model.CTC2 = (ushort)(settingsData.CTC2 ?? 0);
            model.CTC3 = (ushort)(settingsData.CTC3 ?? 0);
            model.CTC4 = (ushort)(settingsData.CTC4 ?? 0);
            model.CTC5 = (ushort)(settingsData.CTC5 ?? 0);
            model.CTC6 = (ushort)(settingsData.CTC6 ?? 0);
            model.DPL1 = (ushort)(settingsData.DPL1 ?? 0);
            model.DPL2 = (ushort)(settingsData.DPL2 ?? 0);
            model.DPL3 = (ushort)(settingsData.DPL3 ?? 0);
            model.DPL4 = (ushort)(settingsData.DPL4 ?? 0);
            model.DPL5 = (ushort)(settingsData.DPL5 ?? 0);
            model.DPL6 = (ushort)(settingsData.DPL6 ?? 0);
            model.FMChNum = (byte)(settingsData.FMChNum ?? 0);
            model.RadioAliasNum = (byte)(settingsData.RadioAliasIndex ?? 0);
            model.TimeZone = (byte)(settingsData.TimeZone ?? 0);

            // FuncSwitch4 uses bits 7, 6, 5 and 3. Bit 4 and bits 2-0 keep their starting value.
            // Comparing with == true makes a null flag count as false.
            model.FuncSwitch4 = (byte)(model.FuncSwitch4 | ((settingsData.BTInMic == true ? 1 : 0) << 7));
            model.FuncSwitch4 = (byte)(model.FuncSwitch4 | ((settingsData.BTInSpk == true ? 1 : 0) << 6));
            model.FuncSwitch4 = (byte)(model.FuncSwitch4 | ((settingsData.BTMode & 1) << 5));
            model.FuncSwitch4 = (byte)(model.FuncSwitch4 | (((settingsData.ScanLEDSwitch == true ? 1 : 0)) << 3));

            // The long-press actions for the up and down keys are stored as whole bytes.
            model.UpKey_Long = (byte)(settingsData.UpKey_Long ?? 0);
            model.DownKey_Long = (byte)(settingsData.DownKey_Long ?? 0);

            return model;
        }

        /// <summary>
        /// Builds a zone record: up to eight bytes of name plus its channel list, kept only where
        /// channels really exist. When none of the zone's channels exists, the zone is rebuilt
        /// around the first channel. The method rewrites model.AreaChannelList, and sometimes
        /// AreaChannelCount, on the caller's object.
        /// </summary>
        public static ZoneInfo GetZoneDataBytesByModel(this HA2_Zone model, List<HA2_Channel> channelData)
        {
            var info = new ZoneInfo();

            // A null or empty name copies nothing, so Alias keeps its starting bytes.
            if (!string.IsNullOrEmpty(model.AreaSheetName))
            {
                Encoding.UTF8.GetBytes(model.AreaSheetName).Take(8).ToArray().CopyTo(info.Alias, 0);
            }
            // This path is taken only when at least one number in the zone's list matches a
            // channel in channelData.
            if ((channelData != null) && (model.AreaChannelList != null) && (channelData.Any(l => model.AreaChannelList.Any(k => k.Equals(l.ChNum)))))
            {
                // Numbers with no matching channel are dropped. The original order and any
                // duplicates are kept. Example: list {1, 4, 9} with channels {1, 2, 4} becomes {1,
                // 4}, so ChannelNum is 2.
                model.AreaChannelList = model.AreaChannelList.FindAll(l => channelData.Any(k => k.ChNum.Equals(l)));
                var numList = model.AreaChannelList.Select(l => (ushort)l).ToArray();
                // CopyTo throws if Channel_Num is shorter than the filtered list, so the zone's
                // list must fit the record's array.
                numList.CopyTo(info.Channel_Num, 0);
                info.ChannelNum = (ushort)numList.Length;
            }
            else
            {
                // Fallback path: the zone holds one channel, the first in channelData, with count
                // 1. With no channels at all it holds channel 0 with count 0.
                model.AreaChannelCount = (channelData?.Count ?? 0) > 0 ? 1 : 0;
                model.AreaChannelList = new List<int>() { channelData?.FirstOrDefault()?.ChNum ?? 0 };

                info.ChannelNum = (ushort)model.AreaChannelCount;
                info.Channel_Num[0] = (ushort)model.AreaChannelList.First();
            }
            return info;
        }
        /// <summary>
        /// Builds a channel record: name, mode, power and bandwidth bits, frequencies in hertz,
        /// CTCSS/DCS tones and switch flags. It also writes ReciverValueType, LaunchValueType and
        /// IsScrambleEnable back into the model.
        /// </summary>
        public static ChannelInfo GetChDataBytesByModel(this HA2_Channel model)
        {
            var info = new ChannelInfo();

            // The channel name may take up to 14 UTF-8 bytes. An empty name leaves Alias
            // unchanged.
            if (!string.IsNullOrEmpty(model.ChannelSheetName))
            {
                Encoding.UTF8.GetBytes(model.ChannelSheetName).Take(14).ToArray().CopyTo(info.Alias, 0);
            }
            // The channel mode fills the high nibble of CHMode. The low nibble is not touched.
            info.CHMode = (byte)(info.CHMode | ((model.ChannelMode ?? 0) << 4 & 0xf0));

            // CHPro layout: bit 7 fixed power, bit 6 fixed bandwidth, bits 5-4 tail elimination,
            // bits 3-2 power level, bits 1-0 bandwidth.
            info.CHPro = (byte)((model.PowerFixed ? info.CHPro | 0x80 : info.CHPro & ~0x80));
            info.CHPro = (byte)((model.BandWidthFixed ? info.CHPro | 0x40 : info.CHPro & ~0x40));
            info.CHPro = (byte)(info.CHPro | ((model.TailElimination ?? 0) << 4) & 0x30);
            info.CHPro = (byte)(info.CHPro | ((model.ChannelPower ?? 0) << 2) & 0x0c);
            /*带宽0:25k,1:20k,2:12.5k*/
            info.CHPro = (byte)(info.CHPro | ((model.BandWidth ?? 0)) & 0x03);

            // Frequencies are given in megahertz and stored in hertz. A null frequency becomes 400
            // MHz. Example: 145.5 gives 145500000. Values must stay below about 4294.97 MHz to fit
            // a UInt32.
            info.RxFreq = (UInt32)((model.ReciverFre ?? 400) * 1000000);
            info.TxFreq = (UInt32)((model.LaunchFre ?? 400) * 1000000);

            // The tone text is sorted into four kinds. Null, empty or "0" gives 0 (no tone). Text
            // starting with D gives 2 if it ends with N, otherwise 3. Any other text gives 1.
            // Examples: "D023N" gives 2, "D023I" gives 3, "88.5" gives 1.
            model.ReciverValueType = !string.IsNullOrEmpty(model.ReciverValueIndex) && model.ReciverValueIndex.StartsWith('D') ?
                              (model.ReciverValueIndex.EndsWith('N') ? 2 : 3) :
                              (string.IsNullOrEmpty(model.ReciverValueIndex) || model.ReciverValueIndex == "0") ? 0 : 1;

            // The tone kind goes into bits 7-6 and the type code into bit 5. Bits 3-0 are filled
            // below with the high part of the tone value.
            info.RxCtdcssType = (byte)(info.RxCtdcssType | ((model.ReciverValueType ?? 0) << 6) & 0xc0);
            info.RxCtdcssType = (byte)(info.RxCtdcssType | ((model.ReciverTypeCode ?? 0) << 5) & 0x20);

            if (double.TryParse(model.ReciverValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", ""), out var rx))
            {
                // DCS codes (kind 2 or 3) are read as octal digits. For example, "D754N" gives
                // 754, which as octal is 492; a digit 8 or 9 makes Convert.ToInt32 throw
                // FormatException. CTCSS tones are stored in tenths of a hertz, so 88.5 becomes
                // 885.
                var rxctdcssValue = model.ReciverValueType > 1 ? Convert.ToInt32(rx.ToString(), 8) : Convert.ToInt32(rx * 10);
                // The value is split across two bytes: bits 11-8 go into the low nibble of the
                // type byte and bits 7-0 into the value byte. Example: 885 (0x375) with kind 1 and
                // code 0 gives type 0x43 and value 0x75.
                info.RxCtdcssType = (byte)(info.RxCtdcssType | ((rxctdcssValue >> 8) & 0x0f));
                info.RxCtdcssValue = (byte)(rxctdcssValue & 0xff);
            }

            info.RxSqlMode = (byte)(model.SquelchLevel ?? 0);

            // The transmit tone is sorted into the same kinds as the receive tone and the result
            // is written back into LaunchValueType.
            model.LaunchValueType = !string.IsNullOrEmpty(model.LaunchValueIndex) && model.LaunchValueIndex.StartsWith('D') ?
                         (model.LaunchValueIndex.EndsWith('N') ? 2 : 3) :
                         (string.IsNullOrEmpty(model.LaunchValueIndex) || model.LaunchValueIndex == "0") ? 0 : 1;
            info.TxCtdcssType = (byte)(info.TxCtdcssType | ((model.LaunchValueType ?? 0) << 6) & 0xc0);
            info.TxCtdcssType = (byte)(info.TxCtdcssType | ((model.LaunchTypeCode ?? 0) << 5) & 0x20);
            // The transmit tone is parsed and split exactly as the receive tone above.
            if (double.TryParse(model.LaunchValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", ""), out var tx))
            {
                var txctdcssValue = model.LaunchValueType > 1 ? Convert.ToInt32(tx.ToString(), 8) : Convert.ToInt32(tx * 10);
                info.TxCtdcssType = (byte)(info.TxCtdcssType | ((txctdcssValue >> 8) & 0x0f));
                info.TxCtdcssValue = (byte)(txctdcssValue & 0xff);
            }

            /*0:is_tx/1:nt_tx/2:tx_time*/
            info.TxPermit = (byte)(info.TxPermit | ((model.LaunchPermissions ?? 0) << 6) & 0xc0);
            /*TX_TIME从10开始，0代表不限制，不是倍数关系，表格可以输入半角“/”，超时用半角“T”表达, 比如"/","T10"*/
            info.TxPermit = (byte)(info.TxPermit | (model.LaunchTime ?? 0) & 0x3f);

            // ChannelSwitch layout: bit 7 VOX, bits 6-5 offline/reversal, bits 4-3 companding, bit
            // 2 scramble, bit 1 receive mute (set at the end).
            info.ChannelSwitch = (byte)(model.IsVoxEnable ? info.ChannelSwitch | 0x80 : info.ChannelSwitch & ~0x80);
            info.ChannelSwitch = (byte)(info.ChannelSwitch | ((model.IsOffline_ReversalEnable ?? 0) << 5) & 0x60);
            info.ChannelSwitch = (byte)(info.ChannelSwitch | ((model.IsCompandingEnable ?? 0) << 3) & 0x18);
            // Scrambling counts as on when a scramble frequency is given and is not 255. The
            // result overwrites the model's IsScrambleEnable.
            model.IsScrambleEnable = model.ScrambleFreq != null && model.ScrambleFreq != 255;
            info.ChannelSwitch = (byte)(model.IsScrambleEnable ? info.ChannelSwitch | 0x04 : info.ChannelSwitch & ~0x04);
            // When scrambling is off, the scramble frequency is stored as 0 whatever the model
            // holds.
            info.ScrambleFreq = (byte)(model.IsScrambleEnable ? (model.ScrambleFreq ?? 0) : 0);

            // The hertz values computed above are compared. Equal gives 0, receive below transmit
            // gives 1, and receive above gives 2.
            info.FreqDiffIndex = (byte)(info.RxFreq == info.TxFreq ? 0 : info.RxFreq < info.TxFreq ? 1 : 2);

            // ScanList holds the auto-scan flag in bit 7 and the scan list number in bits 6-0. A
            // null list number becomes 127.
            info.ScanList = (byte)((info.ScanList) | ((model.Auto_Scan ?? 0) << 7 & 0x80));
            info.ScanList = (byte)((info.ScanList) | ((model.Scan_System ?? 127) & 0x7f));
            // A null alarm system becomes 255. A null DTMF system below becomes 15, which fills
            // its four bits.
            info.AlarmSystem = (byte)(model.Emer_System ?? 255);
            // The PTT ID type takes bits 5-4 and the DTMF system takes bits 3-0.
            info.DTMFSignalSys = (byte)(info.DTMFSignalSys | ((model.PTTIdType ?? 0) << 4) & 0x30);
            info.DTMFSignalSys = (byte)(info.DTMFSignalSys | ((model.DTMF_System ?? 15) & 0x0f));
            // The offset is stored as a positive size in both directions, and FreqDiffIndex gives
            // the sign. Example: receive 145.5 MHz and transmit 146.1 MHz give 600000 with index
            // 1.
            info.FreqDiff = info.TxFreq >= info.RxFreq ? info.TxFreq - info.RxFreq : info.RxFreq - info.TxFreq;

            // Bit 1 is only ever ORed in, so it is set when ReceiveMuteMark is true and otherwise
            // keeps its starting value.
            info.ChannelSwitch |= (byte)((model.ReceiveMuteMark == true ? 1 : 0) << 1);
            return info;
        }

        /// <summary>
        /// Builds a scan-list record: name, stay and hang settings, transmit and priority channels,
        /// and the scan channels. Channel numbers not found in channelData are replaced: the
        /// transmit channel by the first channel, priority channels by 65535. Scan channels are
        /// filtered and sorted.
        /// </summary>
        public static ScanInfo GetScanDataBytesByModel(this HA2_Scan model, List<HA2_Channel> channelData)
        {
            var info = new ScanInfo();

            if (!string.IsNullOrEmpty(model.ScanSheetName))
            {
                Encoding.UTF8.GetBytes(model.ScanSheetName).Take(12).ToArray().CopyTo(info.Alias, 0);
            }

            //扫描配置
            info.ScanChannelConfig = (byte)(info.ScanChannelConfig | ((model.SpecifyTransmitChannel ?? 0) << 4) & 0xf0);
            // The specified-transmit-channel setting takes the high nibble of ScanChannelConfig
            // and the stay condition takes the low nibble.
            info.ScanChannelConfig = (byte)(info.ScanChannelConfig | ((model.ScanStayConditions ?? 0)) & 0x0f);
            /*搁置时间*/
            info.ScanHangConfig = (byte)(info.ScanHangConfig | ((model.HangTime ?? 0) << 4) & 0xf0);
            /*通话回应标志[3]*/
            info.ScanHangConfig = (byte)(model.IsTalkback ? info.ScanHangConfig | 0x08 : info.ScanHangConfig & ~0x08);

            //发射信道
            var txChNum = model.TransmitChannel != null && channelData != null && channelData.Any(l => l.ChNum.Equals(model.TransmitChannel)) ?
                                   model.TransmitChannel : channelData?.FirstOrDefault()?.ChNum ?? 0;
            // The transmit channel is kept only if it exists in channelData. Otherwise it becomes
            // the first channel's number, or 0 when there are no channels.
            info.TxChannel = (ushort)txChNum;
            //优先信道1
            var pri1 = model.PriorityChannel1 != null && channelData != null && channelData.Any(l => l.ChNum.Equals(model.PriorityChannel1)) ?
                                   model.PriorityChannel1 : (int?)65535;
            // A priority channel missing from channelData becomes 65535. A negative number is
            // raised to 0 before the cast.
            pri1 = (pri1 < 0) ? 0 : pri1;
            info.P1CH = (ushort)pri1;
            //优先信道2                 
            var pri2 = model.PriorityChannel2 != null && channelData != null && channelData.Any(l => l.ChNum.Equals(model.PriorityChannel2)) ?
                                   model.PriorityChannel2 : (int?)65535;
            pri2 = (pri2 < 0) ? 0 : pri2;
            // Priority channel 2 is checked in the same way as priority channel 1.
            info.P2CH = (ushort)pri2;
            //扫描方式
            info.ScanMode = (byte)(model.ScanMode ?? 0);

            // With no channels or no scan entries the record keeps zero scan channels. The header
            // fields set above are still returned.
            if (channelData == null || channelData.Count == 0 || model.Channels == null || model.Channels.Count == 0)
            {
                info.ScanChannel_Num = 0;
                return info;
            }
            else if ((model.Channels != null) && channelData.Any(l => model.Channels.Any(k => k != 65535 && k.Equals(l.ChNum))))
            {
                // The entries equal to 65535 and those with no matching channel are removed, and
                // the rest are sorted in ascending order. Example: {12, 65535, 3, 40} with
                // channels 3 and 12 gives {3, 12}. ScanChannel must be long enough for the result.
                var sChannelList = model.Channels.FindAll(l => l != 65535 && channelData.Any(k => k.ChNum.Equals(l))).Order().Select(l => (ushort)l).ToList();
                sChannelList.CopyTo(info.ScanChannel, 0);
                // The count is cast to byte, so it holds up to 255 entries.
                info.ScanChannel_Num = (byte)(sChannelList?.Count ?? 0);
            }
            else if (channelData != null)
            {
                //直接取信道索引第一个对应的信道号赋值
                if (channelData.Any(l => l.ChNum != null || l.ChNum != 65535))
                {
                    // When no listed entry matches a channel, the scan list becomes just the first
                    // channel's number, with a count of 1.
                    var sChannelList = new List<ushort>();
                    sChannelList.Add((ushort)(channelData?.FirstOrDefault()?.ChNum ?? 0));
                    sChannelList.CopyTo(info.ScanChannel, 0);
                    info.ScanChannel_Num = (byte)(sChannelList?.Count ?? 0);
                }
            }
            return info;

        }

        /// <summary>
        /// Builds the VFO scan record. It has no channel checks: scan and hang settings are packed,
        /// and the VHF and UHF range limits are converted to hertz.
        /// </summary>
        public static VFOScanInfo GetVFOScanDataByModel(this HA2_VFOScan model)
        {
            var info = new VFOScanInfo();
            //扫描配置,
            info.ScanConfig = (byte)(info.ScanConfig | ((model.SpecifyTransmitChannel ?? 0) << 4) & 0xf0);
            info.ScanConfig = (byte)(info.ScanConfig | ((model.ScanStayConditions ?? 0)) & 0x0f);

            // The hang time takes bits 7-4 of ScanHangConfig and the talkback flag takes bit 3.
            // The start condition below takes bit 2.
            info.ScanHangConfig = (byte)(info.ScanHangConfig | ((model.HangTime ?? 0) << 4) & 0xf0);
            info.ScanHangConfig = (byte)(model.IsTalkback ? info.ScanHangConfig | 0x08 : info.ScanHangConfig & ~0x08);
            /*启动扫描标志[2]*/
            info.ScanHangConfig = (byte)(info.ScanHangConfig | ((model.ScanStartCondition ?? 0) << 2) & 0x04);
            //扫描方式
            info.ScanMode = (byte)(model.ScanMode ?? 0);

            // Each range limit is given in megahertz and stored in hertz. A null limit becomes 400
            // MHz, so an empty range reads 400000000 at both ends.
            info.VHFFreq_Start = (UInt32)((model.VHFFreq_Start ?? 400) * 1000000);
            info.VHFFreq_End = (UInt32)((model.VHFFreq_End ?? 400) * 1000000);
            info.UHFFreq_Start = (UInt32)((model.UHFFreq_Start ?? 400) * 1000000);
            info.UHFFreq_End = (UInt32)((model.UHFFreq_End ?? 400) * 1000000);
     
            return info;

        }


        /// <summary>
        /// Builds an alarm record: name, type and mode nibbles, the jump channel and timing
        /// nibbles.
        /// </summary>
        public static AlarmInfo GetAlarmDataBytesByModel(this HA2_Emer model, List<HA2_Channel> channelData)
        {
            var info = new AlarmInfo();
            if (!string.IsNullOrEmpty(model.EmerSheetName))
            {
                Encoding.UTF8.GetBytes(model.EmerSheetName).Take(12).ToArray().CopyTo(info.Alias, 0);
            }
            // The alarm type takes the high nibble of EmgTypeAndMode and the alarm mode takes the
            // low nibble.
            info.EmgTypeAndMode = (byte)(info.EmgTypeAndMode | ((model.AlarmType ?? 0) << 4 & 0xf0));
            info.EmgTypeAndMode = (byte)(info.EmgTypeAndMode | ((model.AlarmMode ?? 0) & 0x0f));

            // The jump channel is used only when it exists in channelData. A negative number is
            // raised to 0.
            if (channelData != null && model.AlarmRevertCh != null && channelData.Any(l => l.ChNum.Equals(model.AlarmRevertCh)))
            {
                var revertCh = model.AlarmRevertCh != null && channelData.Any(l => l.ChNum.Equals(model.AlarmRevertCh)) ? model.AlarmRevertCh : 65535;
                revertCh = (revertCh < 0) ? 0 : revertCh;
                info.EmgJumpChannel = (ushort)revertCh;
            }
            else
            {
                // 65535 marks that no jump channel is set. It is used whenever channelData or
                // AlarmRevertCh is null or the channel is not found.
                info.EmgJumpChannel = 65535;
            }
            // This byte holds the local alarm tone in bit 7, background transmit in bit 6 and the
            // tone mode in bits 5-4. Bits 3-0 are not written.
            info.AlarmToneAndTxAndCTCMode = (byte)((model.LocalAlarmTone == true) ? (info.AlarmToneAndTxAndCTCMode | 0x80) : (info.AlarmToneAndTxAndCTCMode & ~0x80));
            info.AlarmToneAndTxAndCTCMode = (byte)(info.AlarmToneAndTxAndCTCMode | ((model.BackgroundTx ?? 0) << 6 & 0x40));
            info.AlarmToneAndTxAndCTCMode = (byte)(info.AlarmToneAndTxAndCTCMode | ((model.AlarmToneMode ?? 0) << 4 & 0x30));
            // The alarm duration takes the high nibble and the cycle count the low nibble. Below,
            // the hot-mic time and the transmit interval are packed the same way.
            info.EmgDurationAndCycle = (byte)(info.EmgDurationAndCycle | ((model.AlarmDuration ?? 0) << 4 & 0xf0));
            info.EmgDurationAndCycle = (byte)(info.EmgDurationAndCycle | ((model.AlarmCycle ?? 0) & 0x0f));
            info.HotMicAndTxInterval = (byte)(info.HotMicAndTxInterval | ((model.AlarmMICTime ?? 0) << 4 & 0xf0));
            info.HotMicAndTxInterval = (byte)(info.HotMicAndTxInterval | ((model.AlarmInterval ?? 0) & 0x0f));
            return info;
        }

        /// <summary>
        /// Builds the shared DTMF settings record: timing nibbles, stun, ANI, side tone and PTT ID
        /// bits, and five code strings of fixed length.
        /// </summary>
        public static DTMFComm GetDTMFCommDataBytesByModel(this HA2_DTMFComm model)
        {
            var info = new DTMFComm();

            // The auto-reset time takes the high nibble and the code delay time the low nibble.
            info.AutoResetAndCodeDelayTime = (byte)(info.AutoResetAndCodeDelayTime | ((model.AutoResetTime ?? 0) << 4) & 0xf0);
            info.AutoResetAndCodeDelayTime = (byte)(info.AutoResetAndCodeDelayTime | ((model.CodeDelayTime ?? 0) & 0x0f));

            // The stun mode takes bits 7-6, ANI display bit 5, side tone bit 4 and the PTT ID type
            // bits 3-2. Bits 1-0 are not written.
            info.StunAndAniAndSToneAndPTT = (byte)(info.StunAndAniAndSToneAndPTT | ((model.StunMode ?? 0) << 6) & 0xc0);
            info.StunAndAniAndSToneAndPTT = (byte)(model.ShowAni ? info.StunAndAniAndSToneAndPTT | 0x20 : info.StunAndAniAndSToneAndPTT & ~0x20);
            info.StunAndAniAndSToneAndPTT = (byte)(model.SideTone ? info.StunAndAniAndSToneAndPTT | 0x10 : info.StunAndAniAndSToneAndPTT & ~0x10);
            info.StunAndAniAndSToneAndPTT = (byte)(info.StunAndAniAndSToneAndPTT | ((model.PTTIdType ?? 0) << 2) & 0x0c);

            // Each ID code is cut to 10 UTF-8 bytes. A null or empty code copies nothing and
            // leaves the array's starting bytes.
            if (!string.IsNullOrEmpty(model.CallId))
            {
                Encoding.UTF8.GetBytes(model.CallId).Take(10).ToArray().CopyTo(info.CallId, 0);
            }
            if (!string.IsNullOrEmpty(model.StunId))
            {
                Encoding.UTF8.GetBytes(model.StunId).Take(10).ToArray().CopyTo(info.StunId, 0);
            }
            if (!string.IsNullOrEmpty(model.ReviveId))
            {
                Encoding.UTF8.GetBytes(model.ReviveId).Take(10).ToArray().CopyTo(info.ReviveId, 0);
            }
            // The beginning- and end-of-transmission codes may take up to 16 bytes each.
            if (!string.IsNullOrEmpty(model.BOT))
            {
                Encoding.UTF8.GetBytes(model.BOT).Take(16).ToArray().CopyTo(info.BOT, 0);
            }
            if (!string.IsNullOrEmpty(model.EOT))
            {
                Encoding.UTF8.GetBytes(model.EOT).Take(16).ToArray().CopyTo(info.EOT, 0);
            }
            return info;
        }

        /// <summary>
        /// Builds one DTMF entry: name, code length, signalling, group and intermediate codes, ten
        /// fast-call strings and the encode/decode flags.
        /// </summary>
        public static DTMFConfig GetDTMFDataBytesByModel(this HA2_DTMF model)
        {
            var info = new DTMFConfig();
            if (!string.IsNullOrEmpty(model.DTMFSheetName))
            {
                Encoding.UTF8.GetBytes(model.DTMFSheetName).Take(12).ToArray().CopyTo(info.Alias, 0);
            }

            // The code length takes the high nibble and the signalling type the low nibble. Below,
            // the group code and intermediate code share the next byte in the same way.
            info.DTMFCodeLenAndSignaling = (byte)(info.DTMFCodeLenAndSignaling | ((model.DTMFCodeLength ?? 0) << 4) & 0xf0);
            info.DTMFCodeLenAndSignaling = (byte)(info.DTMFCodeLenAndSignaling | ((model.DTMFSignaling ?? 0) & 0x0f));
            info.GroupAndIntermediateCode = (byte)(info.GroupAndIntermediateCode | ((model.GroupCode ?? 0) << 4) & 0xf0);
            info.GroupAndIntermediateCode = (byte)(info.GroupAndIntermediateCode | ((model.IntermediateCode ?? 0) & 0x0f));
            // Each of the ten fast-call strings is cut to 16 UTF-8 bytes. An empty one leaves its
            // array unchanged.
            if (!string.IsNullOrEmpty(model.FastCall1))
            {
                Encoding.UTF8.GetBytes(model.FastCall1).Take(16).ToArray().CopyTo(info.FastCall1, 0);
            }
            if (!string.IsNullOrEmpty(model.FastCall2))
            {
                Encoding.UTF8.GetBytes(model.FastCall2).Take(16).ToArray().CopyTo(info.FastCall2, 0);
            }
            if (!string.IsNullOrEmpty(model.FastCall3))
            {
                Encoding.UTF8.GetBytes(model.FastCall3).Take(16).ToArray().CopyTo(info.FastCall3, 0);
            }
            if (!string.IsNullOrEmpty(model.FastCall4))
            {
                Encoding.UTF8.GetBytes(model.FastCall4).Take(16).ToArray().CopyTo(info.FastCall4, 0);
            }
            if (!string.IsNullOrEmpty(model.FastCall5))
            {
                Encoding.UTF8.GetBytes(model.FastCall5).Take(16).ToArray().CopyTo(info.FastCall5, 0);
            }
            if (!string.IsNullOrEmpty(model.FastCall6))
            {
                Encoding.UTF8.GetBytes(model.FastCall6).Take(16).ToArray().CopyTo(info.FastCall6, 0);
            }
            if (!string.IsNullOrEmpty(model.FastCall7))
            {
                Encoding.UTF8.GetBytes(model.FastCall7).Take(16).ToArray().CopyTo(info.FastCall7, 0);
            }
            if (!string.IsNullOrEmpty(model.FastCall8))
            {
                Encoding.UTF8.GetBytes(model.FastCall8).Take(16).ToArray().CopyTo(info.FastCall8, 0);
            }
            if (!string.IsNullOrEmpty(model.FastCall9))
            {
                Encoding.UTF8.GetBytes(model.FastCall9).Take(16).ToArray().CopyTo(info.FastCall9, 0);
            }
            if (!string.IsNullOrEmpty(model.FastCall10))
            {
                Encoding.UTF8.GetBytes(model.FastCall10).Take(16).ToArray().CopyTo(info.FastCall10, 0);
            }

            // Only bits 1 (encoding) and 0 (decoding) of Pro are decided here. The other bits keep
            // their starting value.
            info.Pro = (byte)((model.IsEncodingEnable ? info.Pro | 0x02 : info.Pro & ~0x02));
            info.Pro = (byte)((model.IsDecodingEnable ? info.Pro | 0x01 : info.Pro & ~0x01));

            return info;
        }

        /// <summary>
        /// Builds an FM broadcast entry: up to 12 bytes of name and the receive frequency.
        /// </summary>
        public static FMInfo GetFMDataBytesByModel(this HA2_FM model)
        {
            var info = new FMInfo();
            if (!string.IsNullOrEmpty(model.FMSheetName))
            {
                Encoding.UTF8.GetBytes(model.FMSheetName).Take(12).ToArray().CopyTo(info.Alias, 0);
            }

            // The frequency is given in megahertz and stored in hertz. For example, 100.5 gives
            // 100500000. This field is not null-checked, unlike the channel frequencies.
            info.RxFreq = (uint)(model.Frequency * 1000000);
            return info;
        }

        /// <summary>
        /// Builds a weather-channel entry the same way as the FM entry: 12 bytes of name and a
        /// receive frequency in hertz.
        /// </summary>
        public static NOAAInfo GetNOAADataBytesByModel(this HA2_NOAA model)
        {
            var info = new NOAAInfo();
            if (!string.IsNullOrEmpty(model.NOAASheetName))
            {
                Encoding.UTF8.GetBytes(model.NOAASheetName).Take(12).ToArray().CopyTo(info.Alias, 0);
            }

            info.RxFreq = (uint)(model.Frequency * 1000000);
            return info;
        }

        /// <summary>
        /// Builds the APRS parameter record from scratch: flags, timing, fixed position, units and
        /// three smart-beaconing profiles. A null model returns a default record.
        /// </summary>
        public static AprsData GetAprsParaDataBytesByModel(this HA2_AprsParams model)
        {
            var info = new AprsData();
            if (model == null)
            {
                return info;
            }
            // Convert.ToByte throws for values outside 0 to 255. Any exception ends the fill at
            // that point, is logged, and the partly filled record is still returned.
            try
            {
                //APRS开关
                info.aprsPara.SysFlag_1 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_1, 1, 0, Convert.ToByte(model.AprsMode ?? false ? 1 : 0));
                //信标发射方式
                info.aprsPara.SysFlag_2 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_2, 3, 2, Convert.ToByte(model.BeaconTxMode ?? 0));
                //发射延时
                info.aprsPara.TX_DELAY = Convert.ToByte(model.TxDelay ?? 0);
                //手动发射间隔
                info.aprsPara.ManualInterval = Convert.ToByte(model.ManualInterval ?? 0);
                //自动发射间隔
                info.aprsPara.AutoInterval = Convert.ToByte(model.AutoInterval ?? 0);
                //关闭接收提醒开关
                info.aprsPara.SysFlag_2 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_2, 0, 0, Convert.ToByte(!model.Ringer ? 1 : 0));
                //APRS屏幕保持
                info.aprsPara.ScreenHold = Convert.ToByte(model.AprsScreenHold ?? 0);
                //我的位置
                info.aprsPara.SysFlag_2 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_2, 1, 1, Convert.ToByte(model.MyPosition_Gps));
                //位置纬度
                info.aprsPara.Latitude.N_S = Convert.ToByte(model.MyPosition_FixedLat ?? 0);
                // Each position text is turned into ASCII bytes as long as the array already in
                // the record. The array is then replaced with the new one.
                info.aprsPara.Latitude.Degree = CommUtil.GetAsciiBytesByStr(model.MyPosition_FixedLatDD ?? "", info.aprsPara.Latitude.Degree.Length);
                info.aprsPara.Latitude.Minute = CommUtil.GetAsciiBytesByStr(model.MyPosition_FixedLatMM1 ?? "", info.aprsPara.Latitude.Minute.Length);
                info.aprsPara.Latitude.Second = CommUtil.GetAsciiBytesByStr(model.MyPosition_FixedLatMM2 ?? "", info.aprsPara.Latitude.Second.Length);
                //位置经度
                info.aprsPara.Longitude.E_W = Convert.ToByte(model.MyPosition_FixedLon ?? 0);
                info.aprsPara.Longitude.Degree = CommUtil.GetAsciiBytesByStr(model.MyPosition_FixedLonDD ?? "", info.aprsPara.Longitude.Degree.Length);
                info.aprsPara.Longitude.Minute = CommUtil.GetAsciiBytesByStr(model.MyPosition_FixedLonMM1 ?? "", info.aprsPara.Longitude.Minute.Length);
                info.aprsPara.Longitude.Second = CommUtil.GetAsciiBytesByStr(model.MyPosition_FixedLonMM2 ?? "", info.aprsPara.Longitude.Second.Length);

                // SysFlag_3 holds units: position bit 0, distance bit 1, speed bits 3-2, altitude
                // bit 4, temperature bit 5, rain bit 6. Barometer and wind units go into SysFlag_4
                // instead.
                info.aprsPara.SysFlag_3 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_3, 0, 0, Convert.ToByte(model.AprsUnit_Position ?? 0));
                info.aprsPara.SysFlag_3 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_3, 1, 1, Convert.ToByte(model.AprsUnit_Distance ?? 0));
                info.aprsPara.SysFlag_3 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_3, 3, 2, Convert.ToByte(model.AprsUnit_Speed ?? 0));
                info.aprsPara.SysFlag_3 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_3, 4, 4, Convert.ToByte(model.AprsUnit_Altitude ?? 0));
                // The barometer unit takes bits 5-4 of SysFlag_4. The wind unit below takes bits
                // 7-6.
                info.aprsPara.SysFlag_4 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_4, 5, 4, Convert.ToByte(model.AprsUnit_Baro ?? 0));
                info.aprsPara.SysFlag_3 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_3, 5, 5, Convert.ToByte(model.AprsUnit_Temp ?? 0));
                info.aprsPara.SysFlag_3 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_3, 6, 6, Convert.ToByte(model.AprsUnit_Rain ?? 0));
                info.aprsPara.SysFlag_4 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_4, 7, 6, Convert.ToByte(model.AprsUnit_Wind ?? 0));

                // The smart-beaconing profile choice takes bits 7-6 of SysFlag_2. Bits 3-2 hold
                // the beacon mode, bit 1 GPS position and bit 0 the inverted ringer flag, all set
                // above.
                info.aprsPara.SysFlag_2 = DataConvertUtil.SetBits(info.aprsPara.SysFlag_2, 7, 6, Convert.ToByte(model.SmartBeaconing_Select ?? 0));

                // Profile 1 of three. Each profile copies seven values into the matching
                // smartBeaconing slot, and each value must fit in a byte.
                info.smartBeaconing[0].LowSpeed = Convert.ToByte(model.SmartBeaconing1_LowSpeed);
                info.smartBeaconing[0].HighSpeed = Convert.ToByte(model.SmartBeaconing1_HighSpeed);
                info.smartBeaconing[0].SlowRate = Convert.ToByte(model.SmartBeaconing1_SlowRate);
                info.smartBeaconing[0].FastRate = Convert.ToByte(model.SmartBeaconing1_FastRate);
                info.smartBeaconing[0].TurnAngle = Convert.ToByte(model.SmartBeaconing1_TurnAngle);
                info.smartBeaconing[0].TurnSlope = Convert.ToByte(model.SmartBeaconing1_TurnSlope);
                info.smartBeaconing[0].TurnTime = Convert.ToByte(model.SmartBeaconing1_TurnTime);
                // Profile 2 fills slot 1 with the same seven values.
                info.smartBeaconing[1].LowSpeed = Convert.ToByte(model.SmartBeaconing2_LowSpeed);
                info.smartBeaconing[1].HighSpeed = Convert.ToByte(model.SmartBeaconing2_HighSpeed);
                info.smartBeaconing[1].SlowRate = Convert.ToByte(model.SmartBeaconing2_SlowRate);
                info.smartBeaconing[1].FastRate = Convert.ToByte(model.SmartBeaconing2_FastRate);
                info.smartBeaconing[1].TurnAngle = Convert.ToByte(model.SmartBeaconing2_TurnAngle);
                info.smartBeaconing[1].TurnSlope = Convert.ToByte(model.SmartBeaconing2_TurnSlope);
                info.smartBeaconing[1].TurnTime = Convert.ToByte(model.SmartBeaconing2_TurnTime);
                // Profile 3 fills slot 2.
                info.smartBeaconing[2].LowSpeed = Convert.ToByte(model.SmartBeaconing3_LowSpeed);
                info.smartBeaconing[2].HighSpeed = Convert.ToByte(model.SmartBeaconing3_HighSpeed);
                info.smartBeaconing[2].SlowRate = Convert.ToByte(model.SmartBeaconing3_SlowRate);
                info.smartBeaconing[2].FastRate = Convert.ToByte(model.SmartBeaconing3_FastRate);
                info.smartBeaconing[2].TurnAngle = Convert.ToByte(model.SmartBeaconing3_TurnAngle);
                info.smartBeaconing[2].TurnSlope = Convert.ToByte(model.SmartBeaconing3_TurnSlope);
                info.smartBeaconing[2].TurnTime = Convert.ToByte(model.SmartBeaconing3_TurnTime);
            }
            catch (Exception e)
            {
                // The message records the failure, and the method carries on to return the record.
                LogsUtil.Error("H1NewWriteUtil_WriteAprsParam_Msg:" + e.Message + "  StackTrace:" + e.StackTrace);
            }

            return info;
        }

        /// <summary>
        /// Adds the simulation data to the AprsData passed in and returns that same object, not a
        /// copy. The fields covered are power, channel, callsign, symbol, texts, receive filters,
        /// digipeater paths and analog channel frequencies.
        /// </summary>
        public static AprsData GetAprsAnaChInfoDataBytesByModel(this HA2_AprsSimulate model, AprsData aprsData)
        {
            // A null model returns aprsData untouched.
            if (model == null)
            {
                return aprsData;
            }
            try
            {
                //仿真发射功率
                aprsData.aprsPara.SysFlag_1 = (byte)(aprsData.aprsPara.SysFlag_1 | ((model.AprsPower ?? 0) << 6) & 0xc0);
                //发射频率序号
                aprsData.aprsPara.AnaAprs_Channel = (byte)((model.AnaChannelList != null && model.AnaChannelList.Any(l => l.Status)) ?
                                                            model.AnaChannelList.FindIndex(l => l.Status) : 0);
                //仿真发射方式
                aprsData.aprsPara.SysFlag_1 = DataConvertUtil.SetBits(aprsData.aprsPara.SysFlag_1, 3, 2, Convert.ToByte(!model.AnaPttReportType ? 1 : 0));
                //本台呼号
                aprsData.aprsPara.CallSign.Sign = CommUtil.GetAsciiBytesByStr(model.AprsCommon_CallsignCode ?? "", 8);
                // The callsign is cut to 8 ASCII bytes and the SSID is a single byte. The byte
                // size check on the SSID is the same one that makes Convert.ToByte throw
                // elsewhere.
                aprsData.aprsPara.CallSign.Ssid = Convert.ToByte(model.AprsCommon_CallsignSsId ?? 0);
                //图标类型
                aprsData.aprsPara.FixSymbol = CommUtil.GetAsciiBytesByStr(model.MySymbol ?? "", aprsData.aprsPara.FixSymbol.Length);
                //位置注释类型
                aprsData.aprsPara.PosCommentType = Convert.ToByte(model.AprsCommon_PositionComment ?? 0);
                //状态文本
                if (!string.IsNullOrEmpty(model.BeaconStatusText))
                {
                    // Status and comment texts are replaced only when not empty. Otherwise
                    // aprsData keeps whatever text it already held.
                    aprsData.beaconStatusText = CommUtil.GetAsciiBytesByStr(model.BeaconStatusText, aprsData.beaconStatusText.Length);
                }
                //AprsComment
                if (!string.IsNullOrEmpty(model.CommentText))
                {
                    aprsData.beaconCommentText = CommUtil.GetAsciiBytesByStr(model.CommentText, aprsData.beaconCommentText.Length);
                }

                // SysFlag_5 has one receive-filter flag per bit, from Mic-E in bit 0 to messages
                // in bit 7. The ninth flag, other, goes into bit 0 of SysFlag_6.
                aprsData.aprsPara.SysFlag_5 = DataConvertUtil.SetBits(aprsData.aprsPara.SysFlag_5, 0, 0, Convert.ToByte(model.AprsFilter_MicE));
                aprsData.aprsPara.SysFlag_5 = DataConvertUtil.SetBits(aprsData.aprsPara.SysFlag_5, 1, 1, Convert.ToByte(model.AprsFilter_Position));
                aprsData.aprsPara.SysFlag_5 = DataConvertUtil.SetBits(aprsData.aprsPara.SysFlag_5, 2, 2, Convert.ToByte(model.AprsFilter_Weather));
                aprsData.aprsPara.SysFlag_5 = DataConvertUtil.SetBits(aprsData.aprsPara.SysFlag_5, 3, 3, Convert.ToByte(model.AprsFilter_Object));
                aprsData.aprsPara.SysFlag_5 = DataConvertUtil.SetBits(aprsData.aprsPara.SysFlag_5, 4, 4, Convert.ToByte(model.AprsFilter_Item));
                aprsData.aprsPara.SysFlag_5 = DataConvertUtil.SetBits(aprsData.aprsPara.SysFlag_5, 5, 5, Convert.ToByte(model.AprsFilter_Status));
                aprsData.aprsPara.SysFlag_5 = DataConvertUtil.SetBits(aprsData.aprsPara.SysFlag_5, 6, 6, Convert.ToByte(model.AprsFilter_NMEA));
                aprsData.aprsPara.SysFlag_5 = DataConvertUtil.SetBits(aprsData.aprsPara.SysFlag_5, 7, 7, Convert.ToByte(model.AprsFilter_Message));
                aprsData.aprsPara.SysFlag_6 = DataConvertUtil.SetBits(aprsData.aprsPara.SysFlag_6, 0, 0, Convert.ToByte(model.AprsFilter_Other));

                // SysFlag_6 holds the digipeater path choice in bits 7-4 and the APRS audio flag
                // in bit 3. A null audio flag counts as off.
                aprsData.aprsPara.SysFlag_6 = DataConvertUtil.SetBits(aprsData.aprsPara.SysFlag_6, 7, 4, Convert.ToByte(model.DigitalPath));
                aprsData.aprsPara.SysFlag_6 = DataConvertUtil.SetBits(aprsData.aprsPara.SysFlag_6, 3, 3, Convert.ToByte(model.APRSAudio == true ? 1 : 0));
                // Paths P1 to P4 have two hops each. Every callsign is stored as 8 ASCII bytes.
                aprsData.aprsPara.DIGI_PATH_P1[0].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_P1_1 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_P1[1].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_P1_2 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_P2[0].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_P2_1 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_P2[1].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_P2_2 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_P3[0].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_P3_1 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_P3[1].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_P3_2 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_P4[0].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_P4_1 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_P4[1].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_P4_2 ?? "", 8);

                // Paths F1 and F2 have eight hops each, filled in slot order.
                aprsData.aprsPara.DIGI_PATH_F1[0].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F1_1 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F1[1].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F1_2 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F1[2].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F1_3 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F1[3].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F1_4 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F1[4].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F1_5 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F1[5].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F1_6 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F1[6].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F1_7 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F1[7].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F1_8 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F2[0].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F2_1 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F2[1].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F2_2 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F2[2].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F2_3 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F2[3].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F2_4 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F2[4].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F2_5 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F2[5].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F2_6 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F2[6].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F2_7 ?? "", 8);
                aprsData.aprsPara.DIGI_PATH_F2[7].Sign = CommUtil.GetAsciiBytesByStr(model.DigitalPathCode_F2_8 ?? "", 8);

                // Each hop's SSID goes in the same slot as its callsign above. A null SSID becomes
                // 0.
                aprsData.aprsPara.DIGI_PATH_P1[0].Ssid = Convert.ToByte(model.DigitalPathSsId_P1_1 ?? 0);
                aprsData.aprsPara.DIGI_PATH_P1[1].Ssid = Convert.ToByte(model.DigitalPathSsId_P1_2 ?? 0);
                aprsData.aprsPara.DIGI_PATH_P2[0].Ssid = Convert.ToByte(model.DigitalPathSsId_P2_1 ?? 0);
                aprsData.aprsPara.DIGI_PATH_P2[1].Ssid = Convert.ToByte(model.DigitalPathSsId_P2_2 ?? 0);
                aprsData.aprsPara.DIGI_PATH_P3[0].Ssid = Convert.ToByte(model.DigitalPathSsId_P3_1 ?? 0);
                aprsData.aprsPara.DIGI_PATH_P3[1].Ssid = Convert.ToByte(model.DigitalPathSsId_P3_2 ?? 0);
                aprsData.aprsPara.DIGI_PATH_P4[0].Ssid = Convert.ToByte(model.DigitalPathSsId_P4_1 ?? 0);
                aprsData.aprsPara.DIGI_PATH_P4[1].Ssid = Convert.ToByte(model.DigitalPathSsId_P4_2 ?? 0);

                aprsData.aprsPara.DIGI_PATH_F1[0].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_1 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F1[1].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_2 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F1[2].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_3 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F1[3].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_4 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F1[4].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_5 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F1[5].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_6 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F1[6].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_7 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F1[7].Ssid = Convert.ToByte(model.DigitalPathSsId_F1_8 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F2[0].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_1 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F2[1].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_2 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F2[2].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_3 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F2[3].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_4 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F2[4].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_5 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F2[5].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_6 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F2[6].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_7 ?? 0);
                aprsData.aprsPara.DIGI_PATH_F2[7].Ssid = Convert.ToByte(model.DigitalPathSsId_F2_8 ?? 0);


                // Only entries whose Index is not 0 are written. They are packed from slot 0 in
                // list order, so their slots do not follow Index: entries with Index {0, 3, 5}
                // fill slots 0 and 1. More entries than chFreqData has slots throw, and the
                // exception is caught below.
                if (model.AnaChannelList != null && model.AnaChannelList.Any(l => l.Index != 0))
                {
                    var anaChannelListIndex = model.AnaChannelList.FindAll(l => l.Index != 0);
                    for (int i = 0; i < anaChannelListIndex.Count; i++)
                    {
                        HA2_AnaChannelItem? channelItem = anaChannelListIndex[i];

                        //频点
                        if (channelItem.ChannelFreq != null)
                        {
                            // The frequency is scaled by 100000 and stored as the four bytes of an
                            // int, in the machine's byte order. Example: 144.39 gives 14439000. A
                            // null frequency leaves the slot's previous bytes in place.
                            aprsData.chFreqData[i].ChannelFre = BitConverter.GetBytes((int)((decimal)channelItem.ChannelFreq * 100000));
                        }
                        //波段
                        aprsData.chFreqData[i].Band = Convert.ToByte(channelItem.Band);
                    }
                }
            }
            catch (Exception e)
            {
                // The failure is logged and the partly updated aprsData is still returned.
                LogsUtil.Error("H1NewWriteUtil_WriteAprsSimulat_Msg:" + e.Message + "  StackTrace:" + e.StackTrace);
            }


            return aprsData;
        }

        /// <summary>
        /// Builds a radio alias entry from up to 8 UTF-8 bytes of Alias. An empty alias leaves the
        /// array unchanged.
        /// </summary>
        public static RadioAliasInfo GetRadioAliasDataByModel(this HA2_RadioAlias model)
        {
            var info = new RadioAliasInfo();
            if (!string.IsNullOrEmpty(model.Alias))
            {
                Encoding.UTF8.GetBytes(model.Alias).Take(8).ToArray().CopyTo(info.RadioAlias, 0);
            }

            return info;
        }


        /// <summary>
        /// Builds the GPS settings record: the flag byte and timing fields, plus the reply text in
        /// ASCII. The bit packing must stay the same as in GetGPSSettingByModel below.
        /// </summary>
        public static GPSSettingData GetGPSSettingDataByModel(this HA2_GPSSetting model)
        {
            var info = new GPSSettingData();
            // GPSSettingFlag layout: bit 7 GPS on, bits 6-5 PTT report mode, bit 4 transmit
            // channel type, bit 3 altitude unit, bits 2-1 speed unit, bit 0 distance unit.
            info.GPSSetting.GPSSettingFlag = (byte)(model.GPSSwitch ? info.GPSSetting.GPSSettingFlag | 0x80 : info.GPSSetting.GPSSettingFlag & ~0x80);
            info.GPSSetting.GPSSettingFlag = (byte)(info.GPSSetting.GPSSettingFlag | ((model.PTTReportMode ?? 0) << 5 & 0x60));
            info.GPSSetting.GPSSettingFlag = (byte)(info.GPSSetting.GPSSettingFlag | ((model.TXCHType ?? 0) << 4 & 0x10));
            info.GPSSetting.GPSSettingFlag = (byte)(info.GPSSetting.GPSSettingFlag | ((model.AltitudeUnit ?? 0) << 3 & 0x08));
            info.GPSSetting.GPSSettingFlag = (byte)(info.GPSSetting.GPSSettingFlag | ((model.SpeedUnit ?? 0) << 1 & 0x06));
            info.GPSSetting.GPSSettingFlag = (byte)(info.GPSSetting.GPSSettingFlag | ((model.DistanceUnit ?? 0) & 0x01));
            info.GPSSetting.GPSMode = (byte)(model.GPSMode ?? 0);
            info.GPSSetting.SpecifyCh = (byte)(model.SpecifyCh ?? 0);
            info.GPSSetting.TxDelayTime = (byte)(model.TXDelayTime ?? 0);

            // The transmit type takes the high nibble of AutoTxInterval and the interval the low
            // nibble.
            info.GPSSetting.AutoTxInterval = (byte)(info.GPSSetting.AutoTxInterval | ((model.TxType ?? 0) << 4 & 0xf0));
            info.GPSSetting.AutoTxInterval = (byte)(info.GPSSetting.AutoTxInterval | ((model.AutoTXInterval ?? 0) & 0x0f));

            // The reply text is turned into ASCII bytes sized to the RelyText array already
            // present, then replaces it. A null text becomes an empty string.
            info.RelyText = CommUtil.GetAsciiBytesByStr(model.ReplyText ?? "", info.RelyText.Length);

            return info;
        }

        /// <summary>
        /// Builds only the GPSSetting part, with the same bit packing as GetGPSSettingDataByModel
        /// but without the reply text. A change to one layout must be made in both methods.
        /// </summary>
        public static GPSSetting GetGPSSettingByModel(this HA2_GPSSetting model)
        {
            var info = new GPSSetting();
            info.GPSSettingFlag = (byte)(model.GPSSwitch ? info.GPSSettingFlag | 0x80 : info.GPSSettingFlag & ~0x80);
            info.GPSSettingFlag = (byte)(info.GPSSettingFlag | ((model.PTTReportMode ?? 0) << 5 & 0x60));
            info.GPSSettingFlag = (byte)(info.GPSSettingFlag | ((model.TXCHType ?? 0) << 4 & 0x10));
            info.GPSSettingFlag = (byte)(info.GPSSettingFlag | ((model.AltitudeUnit ?? 0) << 3 & 0x08));
            info.GPSSettingFlag = (byte)(info.GPSSettingFlag | ((model.SpeedUnit ?? 0) << 1 & 0x06));
            info.GPSSettingFlag = (byte)(info.GPSSettingFlag | ((model.DistanceUnit ?? 0) & 0x01));
            info.GPSMode = (byte)(model.GPSMode ?? 0);
            info.SpecifyCh = (byte)(model.SpecifyCh ?? 0);
            info.TxDelayTime = (byte)(model.TXDelayTime ?? 0);
            info.AutoTxInterval = (byte)(info.AutoTxInterval | ((model.TxType ?? 0) << 4 & 0xf0));
            info.AutoTxInterval = (byte)(info.AutoTxInterval | ((model.AutoTXInterval ?? 0) & 0x0f));
            return info;

        }
    }
}

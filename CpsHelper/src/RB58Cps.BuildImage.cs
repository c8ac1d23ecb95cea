/*
 * Builds the RB58 memory image by writing the configuration objects held in RB58_Table into the
 * shared Allbytes array at fixed offsets. The blocks are, in order: header, parameters, reserved
 * area, settings, zones, channels, VFO channels, group-call channel, scan list, VFO scan,
 * emergency and NOAA. Each block is sliced out of Allbytes, edited in that copy through the
 * DataConvertUtil field and bit writers, and copied back to the same offset, so bytes the code
 * does not touch keep whatever Allbytes already held. Enabled channels and selected zones are
 * filtered once at the start and shared by the settings, zone, scan and emergency blocks. Those
 * blocks also rewrite dangling channel or zone references on the models themselves. Any exception
 * is logged and turned into a false result, and blocks already copied back stay written.
 */
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CpsHelper.Spec
{
    public partial class RB58Cps : CpsHelper.Abstract.ICps
    {
        /// <summary>
        /// Returns false without touching Allbytes when a required table entry is missing. Returns
        /// false after logging when any step throws. Returns true after InitFactoryData has run.
        /// Besides filling Allbytes it rewrites several model properties: band index, default zones
        /// and channels, channel types, scan and alarm channels, and tone value types. Callers
        /// therefore see the repaired values after the call.
        /// </summary>
        public bool GetAllInfor()
        {
            // Tone values CTC1–CTC6 are stored in tenths, so 88.5 × 10 becomes 885 in a two-byte
            // field.
            int rateCTC = 10;//单位0.1
            // Frequencies are multiplied by one million and stored as 32-bit integers, so 136.5
            // becomes 136500000. Convert.ToInt32 rounds to the nearest integer, so a
            // floating-point product such as 162549999.99999997 still yields 162550000. Any value
            // above about 2147.48 overflows Int32, and the method then ends in the catch.
            int rateFrequencyPoint = 1000000;//频率单位
            try
            {
                // All ten keys must be present, even if the stored value is null or of another
                // type. The `as` casts below turn such entries into null, and most blocks are then
                // skipped, leaving their bytes unchanged.
                if (RB58_Table == null || !RB58_Table.ContainsKey("RB58_ParaData") || !RB58_Table.ContainsKey("RB58_SettingsData") || !RB58_Table.ContainsKey("RB58_ZoneData") || !RB58_Table.ContainsKey("RB58_ChannelData") || !RB58_Table.ContainsKey("RB58_VFOChannelData") || !RB58_Table.ContainsKey("RB58_GroupCallChannelData") || !RB58_Table.ContainsKey("RB58_ScanData") || !RB58_Table.ContainsKey("RB58_VFOScanData") || !RB58_Table.ContainsKey("RB58_EmerData") || !RB58_Table.ContainsKey("RB58_NOAAData"))
                {
                    // Nothing has been written to Allbytes yet at this point.
                    return false;
                }
                #region 获取数据

                // A wrong type in the table gives null here, and the zone block is then skipped.
                RB58_ZoneList zoneSheetList = RB58_Table["RB58_ZoneData"] as RB58_ZoneList;
                RB58_ChannelList channelSheetList = RB58_Table["RB58_ChannelData"] as RB58_ChannelList;
                // Only channels whose ChannelStatus is true are written. The list keeps sheet
                // order and is never null: it falls back to an empty list when the table entry or
                // its inner list is missing. Positions in this list, not sheet indexes, fill the
                // channel index table below.
                var channelList = channelSheetList != null && channelSheetList.ChannelSheetList != null ? channelSheetList.ChannelSheetList.Any(l => l.ChannelStatus) ? channelSheetList.ChannelSheetList.FindAll(l => l.ChannelStatus) : new List<RB58_Channel>() : new List<RB58_Channel>();
                // Selected zones are those with ZoneSheeStatus true. Default-zone numbers in the
                // settings are compared with this list's Count and used as positions into it. Zone
                // 2 therefore means the third selected zone, not necessarily the zone whose
                // ZoneSheetIndex is 2.
                var zoneSelectedList = zoneSheetList != null && zoneSheetList.ZoneSheetList != null ? zoneSheetList.ZoneSheetList.Any(l => l.ZoneSheeStatus) ? zoneSheetList.ZoneSheetList.FindAll(l => l.ZoneSheeStatus) : new List<RB58_Zone>() : new List<RB58_Zone>();
                #endregion
                #region 头文件
                // The 14-byte header keeps its other bytes. Only the first four are replaced with
                // the ASCII signature before the slice goes back to offset 0.
                byte[] source_1 = Allbytes.Take(14).ToArray();
                byte[] changeData_1 = Encoding.ASCII.GetBytes("RCDB");
                DataConvertUtil.CopyModifyToTotal(source_1, changeData_1, 4, 0).CopyTo(Allbytes, 0);
                #endregion
                #region 参数设置数据
                // Parameter block, 68 bytes at offset 14. Machine code takes 0–31, firmware
                // version 32–33, serial number 34–49, start frequency 50–53, end frequency 54–57
                // and sale area byte 59. Bytes 58 and 60–67 keep their previous content.
                byte[] ART_ParaData = Allbytes.Skip(14).Take(68).ToArray();
                RB58_Para paraData = RB58_Table["RB58_ParaData"] as RB58_Para;
                if (paraData != null)
                {
                    #region  厂家机型号
                    byte[] byteMachineCode = System.Text.Encoding.ASCII.GetBytes(paraData.MachineCode);
                    ART_ParaData = DataConvertUtil.CopyModifyToTotal(ART_ParaData, byteMachineCode, 32, 0);
                    #endregion
                    #region  固件版本
                    // Every "V" and "." is removed before encoding, so "V1.2" becomes "12" and
                    // fills the two-byte field.
                    byte[] byteMachineVersion = System.Text.Encoding.ASCII.GetBytes(paraData.FirmwareVersion.Replace("V", "").Replace(".", ""));
                    ART_ParaData = DataConvertUtil.CopyModifyToTotal(ART_ParaData, byteMachineVersion, 2, 32);
                    #endregion
                    #region  SN号
                    // The serial number goes into the 16-byte field at 34, right after the
                    // version.
                    byte[] byteSNNo = System.Text.Encoding.ASCII.GetBytes(paraData.SerialNumber);
                    ART_ParaData = DataConvertUtil.CopyModifyToTotal(ART_ParaData, byteSNNo, 16, 34);
                    #endregion
                    #region  频率开始
                    // FrequencyStart 136.0 becomes 136000000 and is written as the four
                    // BitConverter bytes, which follow the host's byte order.
                    byte[] byteFrequencyStart = BitConverter.GetBytes(Convert.ToInt32(paraData.FrequencyStart * rateFrequencyPoint));
                    ART_ParaData = DataConvertUtil.CopyModifyToTotal(ART_ParaData, byteFrequencyStart, 4, 50);
                    #endregion
                    #region  频率结束
                    byte[] byteFrequencyEnd = BitConverter.GetBytes(Convert.ToInt32(paraData.FrequencyEnd * rateFrequencyPoint));
                    ART_ParaData = DataConvertUtil.CopyModifyToTotal(ART_ParaData, byteFrequencyEnd, 4, 54);
                    #endregion
                    #region  附加功能及销售地区
                    // SaleArea takes the whole of byte 59. Convert.ToByte throws for values
                    // outside 0–255, which ends the method with false; this holds for every
                    // Convert.ToByte below.
                    ART_ParaData[59] = DataConvertUtil.SetBits(ART_ParaData[59], 7, 0, Convert.ToByte(paraData.SaleArea));
                    #endregion
                    // Copied back only when the parameters object exists; otherwise the 68 bytes
                    // stay as read.
                    ART_ParaData.CopyTo(Allbytes, 14);
                }
                #endregion
                #region 预留区数据
                // The 10-byte area at 82 and the 20-byte area at 92 are zeroed on every run,
                // whatever the table holds.
                byte[] reserveRegion = new byte[10];
                reserveRegion.CopyTo(Allbytes, 14 + 68);
                byte[] zoneAInformation = new byte[20];
                zoneAInformation.CopyTo(Allbytes, 14 + 68 + 10);
                #endregion
                #region 收发设置
                // Settings block, 94 bytes starting at 112 (14 + 68 + 10 + 20). Offsets in this
                // region are relative to that start, and the block is copied back only when a
                // settings object exists.
                byte[] ART_SettingsData = Allbytes.Skip(14 + 68 + 10 + 20).Take(94).ToArray();
                RB58_Settings settingsData = RB58_Table["RB58_SettingsData"] as RB58_Settings;
                if (settingsData != null)
                {
                    #region 呼叫密码  OK
                    // UTF-8 encoding into an 8-byte field means a non-ASCII character takes
                    // several bytes, so fewer than eight such characters fit.
                    byte[] byteCallPassword = System.Text.Encoding.UTF8.GetBytes(settingsData.Password_ReadFrequency);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteCallPassword, 8, 0);
                    #endregion
                    #region 个呼密码  OK
                    // The same Password_ReadFrequency value is encoded again here, so the fields
                    // at 0 and 8 receive identical bytes.
                    byte[] byteIndividualCallPassword = System.Text.Encoding.UTF8.GetBytes(settingsData.Password_ReadFrequency);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteIndividualCallPassword, 8, 8);
                    #endregion
                    #region 静噪等级  OK
                    ART_SettingsData[16] = DataConvertUtil.SetBits(ART_SettingsData[16], 7, 0, Convert.ToByte(settingsData.SquelchLevel));
                    #endregion
                    #region 电源延迟时间
                    // Byte 17 is split into nibbles: bits 7–4 hold BatteryDelayTime and bits 3–0
                    // hold BatteryMode, so each has 16 possible codes.
                    ART_SettingsData[17] = DataConvertUtil.SetBits(ART_SettingsData[17], 7, 4, Convert.ToByte(settingsData.BatteryDelayTime));
                    #endregion
                    #region 省电模式
                    ART_SettingsData[17] = DataConvertUtil.SetBits(ART_SettingsData[17], 3, 0, Convert.ToByte(settingsData.BatteryMode));
                    #endregion
                    #region 短按SK1功能
                    // Bytes 20–23 each hold one whole key function: short SK1, long SK1, short
                    // SK2, long SK2.
                    ART_SettingsData[20] = DataConvertUtil.SetBits(ART_SettingsData[20], 7, 0, Convert.ToByte(settingsData.ShortPress_Sk1.Value));
                    #endregion
                    #region 长按SK1功能
                    ART_SettingsData[21] = DataConvertUtil.SetBits(ART_SettingsData[21], 7, 0, Convert.ToByte(settingsData.LongPress_Sk1.Value));
                    #endregion
                    #region 短按SK2功能
                    ART_SettingsData[22] = DataConvertUtil.SetBits(ART_SettingsData[22], 7, 0, Convert.ToByte(settingsData.ShortPress_Sk2.Value));
                    #endregion
                    #region 长按SK2功能
                    ART_SettingsData[23] = DataConvertUtil.SetBits(ART_SettingsData[23], 7, 0, Convert.ToByte(settingsData.LongPress_Sk2.Value));
                    #endregion
                    #region 语音功能选择
                    // Byte 26 is a flag byte: bit 7 voice prompts, bit 6 touch tone, bit 5
                    // transmission tone, bit 3 screen light, bit 2 roger beep. Bits 4, 1 and 0
                    // keep their old values.
                    ART_SettingsData[26] = DataConvertUtil.SetBits(ART_SettingsData[26], 7, 7, Convert.ToByte(settingsData.IsVoicePrompts));
                    #endregion
                    #region 键盘音选择
                    ART_SettingsData[26] = DataConvertUtil.SetBits(ART_SettingsData[26], 6, 6, Convert.ToByte(settingsData.IsTouchTone));
                    #endregion
                    #region 发射提示音
                    ART_SettingsData[26] = DataConvertUtil.SetBits(ART_SettingsData[26], 5, 5, Convert.ToByte(settingsData.IsTransmissionTone));
                    #endregion
                    #region 屏幕背光
                    // Inverted: the bit is 1 when IsScreenLight is false and 0 when it is true.
                    ART_SettingsData[26] = DataConvertUtil.SetBits(ART_SettingsData[26], 3, 3, Convert.ToByte(!settingsData.IsScreenLight));
                    #endregion
                    #region 门铃来电提示
                    ART_SettingsData[26] = DataConvertUtil.SetBits(ART_SettingsData[26], 2, 2, Convert.ToByte(settingsData.IsRogerBeep));
                    #endregion
                    #region NR开关
                    // Byte 27: bit 7 NR, bit 6 Vox, bit 4 Bluetooth, bit 3 audio output, bits 2–0
                    // clone mode. Bit 5 is left as read.
                    ART_SettingsData[27] = DataConvertUtil.SetBits(ART_SettingsData[27], 7, 7, Convert.ToByte(settingsData.IsNR));
                    #endregion
                    #region Vox开关
                    ART_SettingsData[27] = DataConvertUtil.SetBits(ART_SettingsData[27], 6, 6, Convert.ToByte(settingsData.IsVox));
                    #endregion
                    #region 蓝牙选择
                    ART_SettingsData[27] = DataConvertUtil.SetBits(ART_SettingsData[27], 4, 4, Convert.ToByte(settingsData.IsBlueTooth));
                    #endregion
                    #region 全局音频输出
                    // Also inverted: IsGlobalAudioOff true writes 0, so a set bit means audio is
                    // on.
                    ART_SettingsData[27] = DataConvertUtil.SetBits(ART_SettingsData[27], 3, 3, Convert.ToByte(!settingsData.IsGlobalAudioOff));
                    #endregion
                    #region 克隆模式
                    // Three bits, so clone modes 0–7 fit.
                    ART_SettingsData[27] = DataConvertUtil.SetBits(ART_SettingsData[27], 2, 0, Convert.ToByte(settingsData.CloneMode));
                    #endregion
                    #region MIC灵敏度
                    ART_SettingsData[29] = DataConvertUtil.SetBits(ART_SettingsData[29], 7, 0, Convert.ToByte(settingsData.MIC));
                    #endregion
                    #region 菜单退出延时
                    ART_SettingsData[33] = DataConvertUtil.SetBits(ART_SettingsData[33], 7, 0, Convert.ToByte(settingsData.MenuExitDelayTime));
                    #endregion
                    #region 单工关机时间
                    ART_SettingsData[34] = DataConvertUtil.SetBits(ART_SettingsData[34], 7, 0, Convert.ToByte(settingsData.AloneWorkTime));
                    #endregion
                    #region Vox触发门限、Vox延时时间
                    // Byte 35 packs the Vox threshold in the high nibble and the Vox delay in the
                    // low nibble.
                    ART_SettingsData[35] = DataConvertUtil.SetBits(ART_SettingsData[35], 7, 4, Convert.ToByte(settingsData.Vox_Threshold));
                    ART_SettingsData[35] = DataConvertUtil.SetBits(ART_SettingsData[35], 3, 0, Convert.ToByte(settingsData.Vox_DelayTime));
                    #endregion
                    #region BandSelection
                    // BandSelection sets bits 5 and 4 of byte 36, plus a band index in bits 3–2.
                    // Value 0 gives bit4=1, bit5=0, index 0. Value 2 sets both bits, index 0.
                    // Value 3 sets both bits, index 1. Any other value, such as 1, gives bit5=1,
                    // bit4=0, index 1.
                    if (settingsData.BandSelection == 0 || settingsData.BandSelection == 2)
                    {
                        ART_SettingsData[36] = DataConvertUtil.SetBits(ART_SettingsData[36], 4, 4, (byte)1);

                        if (settingsData.BandSelection == 2)
                        {
                            ART_SettingsData[36] = DataConvertUtil.SetBits(ART_SettingsData[36], 5, 5, (byte)1);
                        }
                        else
                        {
                            ART_SettingsData[36] = DataConvertUtil.SetBits(ART_SettingsData[36], 5, 5, Convert.ToByte(0));
                        }

                        // BandIndex is stored back on the settings model as well as written into
                        // bits 3–2 below.
                        settingsData.BandIndex = 0;
                    }
                    else
                    {
                        ART_SettingsData[36] = DataConvertUtil.SetBits(ART_SettingsData[36], 5, 5, Convert.ToByte(1));

                        if (settingsData.BandSelection == 3)
                        {
                            ART_SettingsData[36] = DataConvertUtil.SetBits(ART_SettingsData[36], 4, 4, (byte)1);
                        }
                        else
                        {
                            ART_SettingsData[36] = DataConvertUtil.SetBits(ART_SettingsData[36], 4, 4, Convert.ToByte(0));
                        }

                        settingsData.BandIndex = 1;
                    }
                    ART_SettingsData[36] = DataConvertUtil.SetBits(ART_SettingsData[36], 3, 2, Convert.ToByte(settingsData.BandIndex));
                    #endregion
                    #region 通道显示
                    // Bits 1–0 of byte 36 take ChannelDisplay, so codes 0–3 fit beside the band
                    // bits.
                    ART_SettingsData[36] = DataConvertUtil.SetBits(ART_SettingsData[36], 1, 0, Convert.ToByte(settingsData.ChannelDisplay));
                    #endregion
                    #region A段 默认区域
                    // The band A default zone goes into bytes 37–38, with 4095 (0xFFF) as the
                    // value the channel logic below tests for. A number not below the
                    // selected-zone count is replaced by 4095 on the model too. With three
                    // selected zones, 3 becomes 4095 while 2 stays.
                    if (settingsData.BandA_SpecifyZone != null)
                    {
                        settingsData.BandA_SpecifyZone = zoneSelectedList?.Count <= settingsData.BandA_SpecifyZone ? 4095 : settingsData.BandA_SpecifyZone;
                        // Array.Copy takes only the first two of the four BitConverter bytes. On a
                        // little-endian host these are the low bytes, so 4095 gives 0xFF then
                        // 0x0F.
                        Array.Copy(BitConverter.GetBytes(settingsData.BandA_SpecifyZone.Value), 0, ART_SettingsData, 37, 2);
                    }
                    else
                    {
                        settingsData.BandA_SpecifyZone = 4095;
                        Array.Copy(BitConverter.GetBytes(4095), 0, ART_SettingsData, 37, 2);
                    }
                    #endregion
                    #region A段 开机音量
                    // Bits 7–4 of byte 38 share that byte with the top of the zone value. This
                    // write must follow the zone copy, or the copy would wipe the volume.
                    ART_SettingsData[38] = DataConvertUtil.SetBits(ART_SettingsData[38], 7, 4, Convert.ToByte(settingsData.BandA_PowerOn));
                    #endregion
                    #region A段 默认信道
                    // Band A default channel, two bytes at 39. When a valid selected zone is set,
                    // the channel must be an enabled member of that zone; otherwise the first
                    // enabled member is used. If the zone has no enabled member, nothing is
                    // written and bytes 39–40 keep their old content.
                    if (settingsData.BandA_SpecifyChannel != null)
                    {
                        if (settingsData.BandA_SpecifyZone != 4095 && zoneSelectedList != null && zoneSelectedList.Count > settingsData.BandA_SpecifyZone)
                        {
                            var zoneItem = zoneSelectedList[settingsData.BandA_SpecifyZone.Value];
                            // The requested number must match a channel that is both enabled and
                            // listed in the zone's ZoneChannelList.
                            if (zoneItem.ZoneChannelList != null && zoneItem.ZoneChannelList.Count > 0 && channelList != null && channelList.Any(l => zoneItem.ZoneChannelList.Any(k => k.Equals(l.ChannelSheetIndex)) && l.ChannelSheetIndex.Equals(settingsData.BandA_SpecifyChannel)))
                            {
                                DataConvertUtil.CopyModifyToTotal(ART_SettingsData, DataConvertUtil.NumToDoubleBytes(settingsData.BandA_SpecifyChannel.Value, true), 2, 39);
                            }
                            else if (zoneItem.ZoneChannelList != null && zoneItem.ZoneChannelList.Count > 0 && channelList != null && channelList.Any(l => zoneItem.ZoneChannelList.Any(k => k.Equals(l.ChannelSheetIndex))))
                            {
                                // The fallback is the first zone member in channelList order, not
                                // the first entry of ZoneChannelList. With enabled channels
                                // ordered 4 then 9, a zone listing 9, 4 falls back to 4.
                                var lst = channelList.FindAll(l => zoneItem.ZoneChannelList.Any(k => k.Equals(l.ChannelSheetIndex)));
                                settingsData.BandA_SpecifyChannel = lst.First().ChannelSheetIndex;
                                DataConvertUtil.CopyModifyToTotal(ART_SettingsData, DataConvertUtil.NumToDoubleBytes(settingsData.BandA_SpecifyChannel.Value, true), 2, 39);
                            }
                        }
                        else if (channelList != null && channelList.Count > 0 && !channelList.Any(l => l.ChannelSheetIndex.Equals(settingsData.BandA_SpecifyChannel)))
                        {
                            settingsData.BandA_SpecifyChannel = channelList.First().ChannelSheetIndex;
                            DataConvertUtil.CopyModifyToTotal(ART_SettingsData, DataConvertUtil.NumToDoubleBytes(settingsData.BandA_SpecifyChannel.Value, true), 2, 39);
                        }
                        else
                        {
                            // Reached when the channel is enabled, or when there are no enabled
                            // channels at all; the requested number is written unchanged.
                            DataConvertUtil.CopyModifyToTotal(ART_SettingsData, DataConvertUtil.NumToDoubleBytes(settingsData.BandA_SpecifyChannel.Value, true), 2, 39);
                        }
                    }
                    else if (channelList != null && channelList.Count > 0)
                    {
                        settingsData.BandA_SpecifyChannel = channelList.First().ChannelSheetIndex;
                        DataConvertUtil.CopyModifyToTotal(ART_SettingsData, DataConvertUtil.NumToDoubleBytes(settingsData.BandA_SpecifyChannel.Value, true), 2, 39);
                    }
                    #endregion
                    #region B段 默认区域
                    // Band B uses the same layout at 41–42. Here the out-of-range replacement goes
                    // only into the local bandBZone, so BandB_SpecifyZone on the model keeps its
                    // original value.
                    if (settingsData.BandB_SpecifyZone != null)
                    {
                        int bandBZone = zoneSelectedList.Count <= settingsData.BandB_SpecifyZone ? 4095 : settingsData.BandB_SpecifyZone.Value;
                        Array.Copy(BitConverter.GetBytes(bandBZone), 0, ART_SettingsData, 41, 2);
                    }
                    else
                    {
                        Array.Copy(BitConverter.GetBytes(4095), 0, ART_SettingsData, 41, 2);
                    }
                    #endregion
                    #region B段 开机音量
                    // Must follow the zone bytes for the same reason as band A, since byte 42 is
                    // shared with the zone value.
                    ART_SettingsData[42] = DataConvertUtil.SetBits(ART_SettingsData[42], 7, 4, Convert.ToByte(settingsData.BandB_PowerOn));
                    #endregion
                    #region B段 默认信道
                    if (settingsData.BandB_SpecifyChannel != null)
                    {
                        // The model value is tested here. An out-of-range or null zone fails the
                        // Count comparison and takes the same no-zone path as 4095.
                        if (settingsData.BandB_SpecifyZone != 4095 && zoneSelectedList != null && zoneSelectedList.Count > settingsData.BandB_SpecifyZone)
                        {
                            var zoneItem = zoneSelectedList[settingsData.BandB_SpecifyZone.Value];
                            if (zoneItem.ZoneChannelList != null && zoneItem.ZoneChannelList.Count > 0 && channelList != null && channelList.Any(l => zoneItem.ZoneChannelList.Any(k => k.Equals(l.ChannelSheetIndex)) && l.ChannelSheetIndex.Equals(settingsData.BandB_SpecifyChannel)))
                            {
                                DataConvertUtil.CopyModifyToTotal(ART_SettingsData, DataConvertUtil.NumToDoubleBytes(settingsData.BandB_SpecifyChannel.Value, true), 2, 43);
                            }
                            else if (zoneItem.ZoneChannelList != null && zoneItem.ZoneChannelList.Count > 0 && channelList != null && channelList.Any(l => zoneItem.ZoneChannelList.Any(k => k.Equals(l.ChannelSheetIndex))))
                            {
                                // Same fallback as band A: the first enabled zone member in
                                // channelList order.
                                var lst = channelList.FindAll(l => zoneItem.ZoneChannelList.Any(k => k.Equals(l.ChannelSheetIndex)));
                                settingsData.BandB_SpecifyChannel = lst.First().ChannelSheetIndex;
                                DataConvertUtil.CopyModifyToTotal(ART_SettingsData, DataConvertUtil.NumToDoubleBytes(settingsData.BandB_SpecifyChannel.Value, true), 2, 43);
                            }
                        }
                        else if (channelList != null && channelList.Count > 0 && !channelList.Any(l => l.ChannelSheetIndex.Equals(settingsData.BandB_SpecifyChannel)))
                        {
                            // Same repair as band A when no zone applies: a channel that is not
                            // enabled becomes the first enabled channel.
                            settingsData.BandB_SpecifyChannel = channelList.First().ChannelSheetIndex;
                            DataConvertUtil.CopyModifyToTotal(ART_SettingsData, DataConvertUtil.NumToDoubleBytes(settingsData.BandB_SpecifyChannel.Value, true), 2, 43);
                        }
                        else
                        {
                            DataConvertUtil.CopyModifyToTotal(ART_SettingsData, DataConvertUtil.NumToDoubleBytes(settingsData.BandB_SpecifyChannel.Value, true), 2, 43);
                        }
                    }
                    else if (channelList != null && channelList.Count > 0)
                    {
                        settingsData.BandB_SpecifyChannel = channelList.First().ChannelSheetIndex;
                        DataConvertUtil.CopyModifyToTotal(ART_SettingsData, DataConvertUtil.NumToDoubleBytes(settingsData.BandB_SpecifyChannel.Value, true), 2, 43);
                    }
                    #endregion
                    #region 默认信道类型
                    // Both channel-type bits are forced to 0, and the models are updated to match
                    // whatever they held before.
                    settingsData.BandA_ChannelType = 0;
                    settingsData.BandB_ChannelType = 0;
                    ART_SettingsData[49] = DataConvertUtil.SetBits(ART_SettingsData[49], 0, 0, Convert.ToByte(settingsData.BandA_ChannelType));
                    ART_SettingsData[49] = DataConvertUtil.SetBits(ART_SettingsData[49], 1, 1, Convert.ToByte(settingsData.BandB_ChannelType));
                    #endregion
                    #region  步进

                    // The step value fills bytes 50–51 with the same two-byte form used for index
                    // fields.
                    byte[] byteStepIndex = DataConvertUtil.NumToDoubleBytes(settingsData.FreStep.Value, true);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteStepIndex, 2, 50);


                    #endregion
                    #region 背光亮度，背光时间
                    // Byte 52: backlight brightness in the high nibble, backlight time in the low
                    // nibble.
                    ART_SettingsData[52] = DataConvertUtil.SetBits(ART_SettingsData[52], 7, 4, Convert.ToByte(settingsData.BacklightBrightness));
                    ART_SettingsData[52] = DataConvertUtil.SetBits(ART_SettingsData[52], 3, 0, Convert.ToByte(settingsData.BacklightTime));
                    #endregion
                    #region 扰码模式
                    // Bytes 55, 56, 57 and 59 each take a whole value. Byte 58 changes only bit 0.
                    ART_SettingsData[55] = DataConvertUtil.SetBits(ART_SettingsData[55], 7, 0, Convert.ToByte(settingsData.SpreadSpectrumMode));
                    #endregion
                    #region 频率范围
                    ART_SettingsData[56] = DataConvertUtil.SetBits(ART_SettingsData[56], 7, 0, Convert.ToByte(settingsData.Region));
                    #endregion
                    #region 单音
                    ART_SettingsData[57] = DataConvertUtil.SetBits(ART_SettingsData[57], 7, 0, Convert.ToByte(settingsData.SingleTone));
                    #endregion
                    #region 耳机键盘锁
                    ART_SettingsData[58] = DataConvertUtil.SetBits(ART_SettingsData[58], 0, 0, Convert.ToByte(settingsData.IsHeadsetKeyboardLock));
                    #endregion
                    #region TOT、重发延时
                    ART_SettingsData[59] = DataConvertUtil.SetBits(ART_SettingsData[59], 7, 0, Convert.ToByte(settingsData.TOT_RekeyDelay));
                    #endregion
                    #region  CTC1
                    // CTC1–CTC6 take two bytes each at 60, 62 … 70, using the false flag of
                    // NumToDoubleBytes where index fields use true. A value of 67.0 becomes 670.
                    byte[] byteCTC1 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settingsData.CTC1 * rateCTC), false);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteCTC1, 2, 60);
                    #endregion
                    #region  CTC2
                    byte[] byteCTC2 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settingsData.CTC2 * rateCTC), false);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteCTC2, 2, 62);
                    #endregion
                    #region  CTC3
                    byte[] byteCTC3 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settingsData.CTC3 * rateCTC), false);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteCTC3, 2, 64);
                    #endregion
                    #region  CTC4
                    byte[] byteCTC4 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settingsData.CTC4 * rateCTC), false);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteCTC4, 2, 66);
                    #endregion
                    #region  CTC5
                    byte[] byteCTC5 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settingsData.CTC5 * rateCTC), false);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteCTC5, 2, 68);
                    #endregion
                    #region  CTC6
                    byte[] byteCTC6 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settingsData.CTC6 * rateCTC), false);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteCTC6, 2, 70);
                    #endregion
                    #region  DPL1
                    // The DPL value's decimal digits are read as an octal number: 23 becomes "23",
                    // parsed in base 8 as 19. A digit 8 or 9 makes Convert.ToInt32 throw
                    // FormatException, and the method returns false. DPL1–DPL6 fill 72–83.
                    byte[] byteDPL1 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settingsData.DPL1.ToString(), 8), false);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteDPL1, 2, 72);
                    #endregion
                    #region  DPL2
                    byte[] byteDPL2 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settingsData.DPL2.ToString(), 8), false);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteDPL2, 2, 74);
                    #endregion
                    #region  DPL3
                    byte[] byteDPL3 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settingsData.DPL3.ToString(), 8), false);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteDPL3, 2, 76);
                    #endregion
                    #region  DPL4
                    byte[] byteDPL4 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settingsData.DPL4.ToString(), 8), false);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteDPL4, 2, 78);
                    #endregion
                    #region  DPL5
                    byte[] byteDPL5 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settingsData.DPL5.ToString(), 8), false);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteDPL5, 2, 80);
                    #endregion
                    #region  DPL6
                    byte[] byteDPL6 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settingsData.DPL6.ToString(), 8), false);
                    ART_SettingsData = DataConvertUtil.CopyModifyToTotal(ART_SettingsData, byteDPL6, 2, 82);
                    #endregion
                    // 112 is the settings start computed above; this copy happens only when
                    // settings exist.
                    ART_SettingsData.CopyTo(Allbytes, 112);
                }
                #endregion

                #region 区域名称数据
                // Zone block, 1170 bytes at 206. Bytes 0–1 hold the selected count and 2–17 hold
                // eight index slots. From 18 comes one 144-byte record per zone, placed by its
                // ZoneSheetIndex, so indexes 0–7 fill the block exactly (18 + 8 × 144 = 1170).
                byte[] ART_ZoneData = Allbytes.Skip(206).Take(1170).ToArray();

                #region 区域
                if (zoneSheetList != null)
                {
                    // The count is of selected zones only, not of every zone in the sheet.
                    byte[] zoneCount = DataConvertUtil.NumToDoubleBytes(zoneSelectedList.Count, true);
                    ART_ZoneData = DataConvertUtil.CopyModifyToTotal(ART_ZoneData, zoneCount, 2, 0);
                    // Slots from the last sheet position down to the selected count get 0xFFFF to
                    // mark them unused. With 8 zones and 3 selected, slots 7 down to 3 at offsets
                    // 16 down to 8 are cleared.
                    for (int ii = zoneSheetList.ZoneSheetList.Count - 1; ii >= zoneSelectedList.Count; ii--)
                    {
                        byte[] zoneSheetIndex = new byte[] { 0xff, 0xff };
                        ART_ZoneData = DataConvertUtil.CopyModifyToTotal(ART_ZoneData, zoneSheetIndex, 2, ii * 2 + 2);
                    }
                    // Slots are packed in selection order, while records are placed by
                    // ZoneSheetIndex. A zone with index 5 sitting in slot 0 still writes its
                    // record at 18 + 5 × 144 = 738.
                    for (int ii = 0; ii < zoneSelectedList.Count; ii++)
                    {
                        byte[] zoneSheetIndex = DataConvertUtil.NumToDoubleBytes(zoneSelectedList[ii].ZoneSheetIndex, true);
                        ART_ZoneData = DataConvertUtil.CopyModifyToTotal(ART_ZoneData, zoneSheetIndex, 2, ii * 2 + 2);
                        // Record layout relative to 18 + startPoint: 12-byte name at 0, channel
                        // count at 14, then 64 two-byte channel slots from 16 to 143. Bytes 12–13
                        // are not written.
                        int startPoint = zoneSelectedList[ii].ZoneSheetIndex * 144;
                        byte[] zoneSheetName = System.Text.Encoding.UTF8.GetBytes(zoneSelectedList[ii].ZoneSheetName);
                        ART_ZoneData = DataConvertUtil.CopyModifyToTotal(ART_ZoneData, zoneSheetName, 12, 8 + 10 + startPoint);
                        // Members are enabled channels whose index is listed in ZoneChannelList,
                        // taken in channelList order rather than the zone's own order. Disabled or
                        // unknown numbers are dropped.
                        var channelSelectedList = zoneSelectedList[ii].ZoneChannelList != null && channelList != null && channelList.Any(l => zoneSelectedList[ii].ZoneChannelList.Any(k => k.Equals(l.ChannelSheetIndex))) ? channelList.FindAll(l => zoneSelectedList[ii].ZoneChannelList.Any(k => k.Equals(l.ChannelSheetIndex))) : new List<RB58_Channel>();
                        // The count includes every member even past 64, while only the first 64
                        // get slots below.
                        byte[] zoneChannelCount = DataConvertUtil.NumToDoubleBytes(channelSelectedList.Count, true);
                        ART_ZoneData = DataConvertUtil.CopyModifyToTotal(ART_ZoneData, zoneChannelCount, 2, 22 + 10 + startPoint);
                        // Unused slots are set to 0xFFFF so channel numbers left in the image do
                        // not remain in the zone.
                        for (int jj = 0; jj < 64; jj++)
                        {
                            if (jj < channelSelectedList.Count)
                            {
                                var zoneChannelIndex = DataConvertUtil.NumToDoubleBytes(channelSelectedList[jj].ChannelSheetIndex, true);
                                ART_ZoneData = DataConvertUtil.CopyModifyToTotal(ART_ZoneData, zoneChannelIndex, 2, jj * 2 + 24 + 10 + startPoint);
                            }
                            else
                            {
                                var zoneChannelIndex = new byte[] { 0xff, 0xff };
                                ART_ZoneData = DataConvertUtil.CopyModifyToTotal(ART_ZoneData, zoneChannelIndex, 2, jj * 2 + 24 + 10 + startPoint);
                            }
                        }
                    }

                }
                #endregion
                // Copied back even when zoneSheetList is null; the bytes are then unchanged.
                ART_ZoneData.CopyTo(Allbytes, 206);
                #endregion

                #region 信道数据
                // Channel block, 8450 bytes at 1376. Bytes 0–1 hold the enabled count, 2–513 hold
                // 256 index slots, and from 514 come 256 records of 31 bytes each (514 + 256 × 31
                // = 8450).
                byte[] ART_ChannelData = Allbytes.Skip(1376).Take(8450).ToArray();

                if (channelSheetList != null)
                {
                    byte[] channelCount = DataConvertUtil.NumToDoubleBytes(channelList.Count, true);
                    ART_ChannelData = DataConvertUtil.CopyModifyToTotal(ART_ChannelData, channelCount, 2, 0);
                    // Same unused-slot marking as the zone table: positions from the sheet size
                    // down to the enabled count get 0xFFFF.
                    for (int ii = channelSheetList.ChannelSheetList.Count - 1; ii >= channelList.Count(); ii--)
                    {
                        byte[] channelSheetIndex = new byte[] { 0xff, 0xff };
                        ART_ChannelData = DataConvertUtil.CopyModifyToTotal(ART_ChannelData, channelSheetIndex, 2, ii * 2 + 2);
                    }
                    for (int ii = 0; ii < channelList.Count(); ii++)
                    {
                        var ch = channelList[ii];
                        byte[] channelSheetIndex = DataConvertUtil.NumToDoubleBytes(ch.ChannelSheetIndex, true);
                        ART_ChannelData = DataConvertUtil.CopyModifyToTotal(ART_ChannelData, channelSheetIndex, 2, ii * 2 + 2);

                        // A record is placed by its ChannelSheetIndex when that is below 256, so
                        // channel 10 starts at 514 + 310 = 824. Larger indexes use the list
                        // position ii instead.
                        int startPoint = 0;
                        if (ch.ChannelSheetIndex < 256)
                        {
                            startPoint = 31 * ch.ChannelSheetIndex;
                        }
                        else
                        {
                            startPoint = 31 * ii;
                        }

                        byte[] channelSheetName = System.Text.Encoding.UTF8.GetBytes(ch.ChannelSheetName);
                        // Record layout relative to 514 + startPoint: name 0–11, flags 14, receive
                        // frequency 15–18, transmit frequency 19–22, receive tone 23–24, squelch
                        // 25, transmit tone 26–27, permission and time 28, options 29. Bytes 12–13
                        // and 30 are not written.
                        ART_ChannelData = DataConvertUtil.CopyModifyToTotal(ART_ChannelData, channelSheetName, 12, 514 + startPoint);
                        int bandWidth = 0;
                        // BandWidth 1 is stored as code 3 in bits 1–0; every other value is stored
                        // as 1.
                        if (ch.BandWidth == 1)
                        {
                            bandWidth = 3;
                        }
                        else
                        {
                            bandWidth = 1;
                        }
                        ART_ChannelData[528 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[528 + startPoint], 1, 0, Convert.ToByte(bandWidth));
                        // Power goes in bits 3–2 and tail elimination in bits 5–4 of the same flag
                        // byte.
                        ART_ChannelData[528 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[528 + startPoint], 3, 2, Convert.ToByte(ch.ChannelPower));
                        ART_ChannelData[528 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[528 + startPoint], 5, 4, Convert.ToByte(ch.TailElimination));
                        // Receive and transmit frequencies use the same million scaling as the
                        // parameter block: four bytes in host order.
                        byte[] rxFreForm = BitConverter.GetBytes(Convert.ToInt32(ch.ReciverFre * 1000000));
                        ART_ChannelData = DataConvertUtil.CopyModifyToTotal(ART_ChannelData, rxFreForm, 4, 529 + startPoint);
                        byte[] txFreForm = BitConverter.GetBytes(Convert.ToInt32(ch.LaunchFre * 1000000));
                        ART_ChannelData = DataConvertUtil.CopyModifyToTotal(ART_ChannelData, txFreForm, 4, 533 + startPoint);

                        // The code from SetValueIndex is split: bits 11–8 go into the low nibble
                        // of the first tone byte and bits 7–0 fill the second. A code of 0x2A5
                        // gives nibble 2 and byte 0xA5.
                        var rxCode = SetValueIndex(ch.ReciverValue, ch.ReciverValueIndex);
                        // The value type comes from the tone text. Null or "0" gives 0, text not
                        // starting with "D" gives 1, "D…N" gives 2, "D…I" gives 3, and any other
                        // "D" text gives 0. For example "D023N" yields 2. The result is stored on
                        // the model and in bits 7–6.
                        ch.ReciverValueType =
                            ch.ReciverValue == null || ch.ReciverValue == "0" ? 0 :
                            !ch.ReciverValue.StartsWith("D") ? 1 :
                            ch.ReciverValue.StartsWith("D") && ch.ReciverValue.EndsWith("N") ? 2 :
                            ch.ReciverValue.StartsWith("D") && ch.ReciverValue.EndsWith("I") ? 3 : 0;
                        ART_ChannelData[537 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[537 + startPoint], 3, 0, Convert.ToByte(rxCode >> 8 & 0xf));
                        // Bit 5 of the receive tone byte holds ReciverTypeCode, between the code
                        // nibble and the value type.
                        ART_ChannelData[537 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[537 + startPoint], 5, 5, Convert.ToByte(ch.ReciverTypeCode));
                        ART_ChannelData[537 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[537 + startPoint], 7, 6, Convert.ToByte(ch.ReciverValueType));
                        ART_ChannelData[538 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[538 + startPoint], 7, 0, (byte)(rxCode & 0xff));
                        ART_ChannelData[539 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[539 + startPoint], 7, 0, Convert.ToByte(ch.SquelchLevel));

                        // The transmit tone uses the same code split and value-type rules, written
                        // to record offsets 26–27.
                        var txCode = SetValueIndex(ch.LaunchValue, ch.LaunchValueIndex);
                        ch.LaunchValueType =
                            ch.LaunchValue == null || ch.LaunchValue == "0" ? 0 :
                            !ch.LaunchValue.StartsWith("D") ? 1 :
                            ch.LaunchValue.StartsWith("D") && ch.LaunchValue.EndsWith("N") ? 2 :
                            ch.LaunchValue.StartsWith("D") && ch.LaunchValue.EndsWith("I") ? 3 : 0;
                        ART_ChannelData[540 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[540 + startPoint], 3, 0, Convert.ToByte(((txCode >> 8) & 0xf)));
                        ART_ChannelData[540 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[540 + startPoint], 5, 5, Convert.ToByte(ch.LaunchTypeCode));
                        ART_ChannelData[540 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[540 + startPoint], 7, 6, Convert.ToByte(ch.LaunchValueType));
                        ART_ChannelData[541 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[541 + startPoint], 7, 0, Convert.ToByte(txCode & 0xff));
                        // Byte 28: permissions in bits 7–6 and LaunchTime in bits 5–0, so times
                        // 0–63 fit.
                        ART_ChannelData[542 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[542 + startPoint], 7, 6, Convert.ToByte(ch.LaunchPermissions));
                        ART_ChannelData[542 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[542 + startPoint], 5, 0, Convert.ToByte(ch.LaunchTime));
                        // Byte 29: bits 7–6 offline/reversal, bit 5 companding, bit 4 scramble
                        // enable, bits 3–0 scramble code.
                        ART_ChannelData[543 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[543 + startPoint], 7, 6, Convert.ToByte(ch.IsOffline_ReversalEnable));
                        ART_ChannelData[543 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[543 + startPoint], 5, 5, Convert.ToByte(ch.IsCompandingEnable));
                        ART_ChannelData[543 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[543 + startPoint], 4, 4, Convert.ToByte(ch.IsScrambleEnable));
                        ART_ChannelData[543 + startPoint] = DataConvertUtil.SetBits(ART_ChannelData[543 + startPoint], 3, 0, Convert.ToByte(ch.Scramble));
                    }
                }
                // Copied back even without a channel list; the block is then unchanged.
                ART_ChannelData.CopyTo(Allbytes, 1376);
                #endregion

                #region VFO信道数据
                // VFO block, 68 bytes at 9826. A count sits at 0–1 and two index slots at 2–5. Two
                // 31-byte records follow at 6 and 37, placed by selection position rather than
                // sheet index.
                byte[] ART_VFOChannelData = Allbytes.Skip(9826).Take(68).ToArray();

                RB58_ChannelList vfoChannelSheetList = RB58_Table["RB58_VFOChannelData"] as RB58_ChannelList;
                if (vfoChannelSheetList != null)
                {
                    // VFO channels have their own enabled filter instead of the shared
                    // channelList. A null ChannelSheetList makes Where throw, and the method ends
                    // with false.
                    var vfoChannelSelectedList = vfoChannelSheetList.ChannelSheetList.Where(x => x.ChannelStatus).ToList();
                    byte[] vfoSelectedChannelCount = DataConvertUtil.NumToDoubleBytes(vfoChannelSelectedList.Count, true);
                    ART_VFOChannelData = DataConvertUtil.CopyModifyToTotal(ART_VFOChannelData, vfoSelectedChannelCount, 2, 0);
                    for (int vii = vfoChannelSheetList.ChannelSheetList.Count - 1; vii >= vfoChannelSelectedList.Count; vii--)
                    {
                        byte[] vfoSheetIndex = new byte[] { 0xff, 0xff };
                        ART_VFOChannelData = DataConvertUtil.CopyModifyToTotal(ART_VFOChannelData, vfoSheetIndex, 2, vii * 2 + 2);
                    }
                    for (int vii = 0; vii < vfoChannelSelectedList.Count; vii++)
                    {
                        RB58_Channel vch = vfoChannelSelectedList[vii];
                        byte[] vfoSheetIndex = DataConvertUtil.NumToDoubleBytes(vch.ChannelSheetIndex, true);
                        ART_VFOChannelData = DataConvertUtil.CopyModifyToTotal(ART_VFOChannelData, vfoSheetIndex, 2, vii * 2 + 2);
                        // Record layout relative to 6 + nextStart matches a main channel record:
                        // name 0–11, flags 14, frequencies 15–22, receive tone 23–24, squelch 25,
                        // transmit tone 26–27, byte 28, options 29.
                        int nextStart = vii * 31;
                        byte[] vfoSheetName = System.Text.Encoding.UTF8.GetBytes(vch.ChannelSheetName);
                        ART_VFOChannelData = DataConvertUtil.CopyModifyToTotal(ART_VFOChannelData, vfoSheetName, 12, 6 + nextStart);
                        int bandWidth = 0;
                        if (vch.BandWidth == 1)
                        {
                            bandWidth = 3;
                        }
                        else
                        {
                            bandWidth = 1;
                        }
                        ART_VFOChannelData[10 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[10 + 10 + nextStart], 1, 0, Convert.ToByte(bandWidth));
                        ART_VFOChannelData[10 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[10 + 10 + nextStart], 3, 2, Convert.ToByte(vch.ChannelPower));
                        ART_VFOChannelData[10 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[10 + 10 + nextStart], 5, 4, Convert.ToByte(vch.TailElimination));
                        byte[] vrxFreForm = BitConverter.GetBytes(Convert.ToInt32(vch.ReciverFre * 1000000));
                        ART_VFOChannelData = DataConvertUtil.CopyModifyToTotal(ART_VFOChannelData, vrxFreForm, 4, 11 + 10 + nextStart);
                        byte[] vtxFreForm = BitConverter.GetBytes(Convert.ToInt32(vch.LaunchFre * 1000000));
                        ART_VFOChannelData = DataConvertUtil.CopyModifyToTotal(ART_VFOChannelData, vtxFreForm, 4, 15 + 10 + nextStart);

                        var vrxCode = SetValueIndex(vch.ReciverValue, vch.ReciverValueIndex);
                        // Unlike the main channel loop, null is not tested first here. A null
                        // ReciverValue reaches StartsWith, throws, and the method returns false.
                        vch.ReciverValueType =
                            vch.ReciverValue == "0" ? 0 :
                            !vch.ReciverValue.StartsWith("D") ? 1 :
                            vch.ReciverValue.StartsWith("D") && vch.ReciverValue.EndsWith("N") ? 2 :
                            vch.ReciverValue.StartsWith("D") && vch.ReciverValue.EndsWith("I") ? 3 : 0;
                        // The same tone-code split as the main record. The receive writes touch
                        // distinct bits or bytes, so their order here does not change the result.
                        ART_VFOChannelData[19 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[19 + 10 + nextStart], 3, 0, Convert.ToByte(vrxCode >> 8 & 0xf));
                        ART_VFOChannelData[20 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[20 + 10 + nextStart], 7, 0, (byte)(vrxCode & 0xff));
                        ART_VFOChannelData[19 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[19 + 10 + nextStart], 5, 5, Convert.ToByte(vch.ReciverTypeCode));
                        ART_VFOChannelData[19 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[19 + 10 + nextStart], 7, 6, Convert.ToByte(vch.ReciverValueType));
                        ART_VFOChannelData[21 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[21 + 10 + nextStart], 7, 0, Convert.ToByte(vch.SquelchLevel));


                        var vtxCode = SetValueIndex(vch.LaunchValue, vch.LaunchValueIndex);
                        // Same value-type rules for the transmit tone, again without a null test.
                        vch.LaunchValueType =
                            vch.LaunchValue == "0" ? 0 :
                            !vch.LaunchValue.StartsWith("D") ? 1 :
                            vch.LaunchValue.StartsWith("D") && vch.LaunchValue.EndsWith("N") ? 2 :
                            vch.LaunchValue.StartsWith("D") && vch.LaunchValue.EndsWith("I") ? 3 : 0;
                        ART_VFOChannelData[22 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[22 + 10 + nextStart], 3, 0, Convert.ToByte(vtxCode >> 8 & 0xf));
                        ART_VFOChannelData[22 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[22 + 10 + nextStart], 5, 5, Convert.ToByte(vch.LaunchTypeCode));
                        ART_VFOChannelData[22 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[22 + 10 + nextStart], 7, 6, Convert.ToByte(vch.LaunchValueType));
                        ART_VFOChannelData[23 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[23 + 10 + nextStart], 7, 0, Convert.ToByte(vtxCode & 0xff));
                        ART_VFOChannelData[24 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[24 + 10 + nextStart], 7, 6, Convert.ToByte(vch.LaunchPermissions));
                        ART_VFOChannelData[24 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[24 + 10 + nextStart], 5, 0, Convert.ToByte(vch.LaunchTime));
                        ART_VFOChannelData[25 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[25 + 10 + nextStart], 7, 6, Convert.ToByte(vch.IsOffline_ReversalEnable));
                        ART_VFOChannelData[25 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[25 + 10 + nextStart], 5, 5, Convert.ToByte(vch.IsCompandingEnable));
                        ART_VFOChannelData[25 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[25 + 10 + nextStart], 4, 4, Convert.ToByte(vch.IsScrambleEnable));
                        ART_VFOChannelData[25 + 10 + nextStart] = DataConvertUtil.SetBits(ART_VFOChannelData[25 + 10 + nextStart], 3, 0, Convert.ToByte(vch.Scramble));
                    }
                }
                // The VFO block is copied back in every case.
                ART_VFOChannelData.CopyTo(Allbytes, 9826);
                #endregion

                #region 群呼信道数据
                // Group-call block, 35 bytes at 9894: a count at 0–1, one index slot at 2–3 and a
                // single 31-byte record from offset 4.
                byte[] ART_GroupCallChannelData = Allbytes.Skip(9826 + 68).Take(35).ToArray();

                RB58_ChannelList groupCallChannelSheetList = RB58_Table["RB58_GroupCallChannelData"] as RB58_ChannelList;
                if (groupCallChannelSheetList != null)
                {
                    // The group-call list has its own enabled filter, like the VFO list.
                    var groupCallChannelSelectedList = groupCallChannelSheetList.ChannelSheetList.Where(x => x.ChannelStatus).ToList();
                    byte[] groupCallSelectedChannelCount = DataConvertUtil.NumToDoubleBytes(groupCallChannelSelectedList.Count, true);
                    ART_GroupCallChannelData = DataConvertUtil.CopyModifyToTotal(ART_GroupCallChannelData, groupCallSelectedChannelCount, 2, 0);
                    for (int gii = groupCallChannelSheetList.ChannelSheetList.Count - 1; gii >= groupCallChannelSelectedList.Count; gii--)
                    {
                        byte[] groupCallSheetIndex = new byte[] { 0xff, 0xff };
                        ART_GroupCallChannelData = DataConvertUtil.CopyModifyToTotal(ART_GroupCallChannelData, groupCallSheetIndex, 2, gii * 2 + 2);
                    }
                    byte[] type = new byte[] { 1, 0, 0, 0 };
                    ART_GroupCallChannelData = DataConvertUtil.CopyModifyToTotal(ART_GroupCallChannelData, type, 6, 0);
                    for (int gii = 0; gii < groupCallChannelSelectedList.Count; gii++)
                    {
                        var gch = groupCallChannelSelectedList[gii];
                        byte[] groupCallSheetIndex = DataConvertUtil.NumToDoubleBytes(gch.ChannelSheetIndex, true);
                        ART_GroupCallChannelData = DataConvertUtil.CopyModifyToTotal(ART_GroupCallChannelData, groupCallSheetIndex, 2, gii * 2 + 2);
                        // Record layout relative to 4 + nextStart matches a main channel record:
                        // name 0–11, flags 14, frequencies 15–22, tones 23–24 and 26–27, squelch
                        // 25, byte 28, options 29.
                        int nextStart = gii * 31;
                        byte[] groupedCallSheetName = System.Text.Encoding.UTF8.GetBytes(gch.ChannelSheetName);
                        ART_GroupCallChannelData = DataConvertUtil.CopyModifyToTotal(ART_GroupCallChannelData, groupedCallSheetName, 12, 4 + nextStart);
                        int bandWidth = 0;
                        if (gch.BandWidth == 1)
                        {
                            bandWidth = 3;
                        }
                        else
                        {
                            bandWidth = 1;
                        }
                        ART_GroupCallChannelData[10 + 8 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 8 + nextStart], 1, 0, Convert.ToByte(bandWidth));
                        ART_GroupCallChannelData[10 + 8 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 8 + nextStart], 3, 2, Convert.ToByte(gch.ChannelPower));
                        ART_GroupCallChannelData[10 + 8 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 8 + nextStart], 5, 4, Convert.ToByte(gch.TailElimination));
                        byte[] grxFrevm = BitConverter.GetBytes(Convert.ToInt32(gch.ReciverFre * 1000000));
                        ART_GroupCallChannelData = DataConvertUtil.CopyModifyToTotal(ART_GroupCallChannelData, grxFrevm, 4, 10 + 9 + nextStart);
                        byte[] gtxFreForm = BitConverter.GetBytes(Convert.ToInt32(gch.LaunchFre * 1000000));
                        ART_GroupCallChannelData = DataConvertUtil.CopyModifyToTotal(ART_GroupCallChannelData, gtxFreForm, 4, 10 + 13 + nextStart);
                        var grxCode = SetValueIndex(gch.ReciverValue, gch.ReciverValueIndex);
                        // Same value-type rules as the channel block; a null value throws here as
                        // well.
                        gch.ReciverValueType =
                            gch.ReciverValue == "0" ? 0 :
                            !gch.ReciverValue.StartsWith("D") ? 1 :
                            gch.ReciverValue.StartsWith("D") && gch.ReciverValue.EndsWith("N") ? 2 :
                            gch.ReciverValue.StartsWith("D") && gch.ReciverValue.EndsWith("I") ? 3 : 0;
                        ART_GroupCallChannelData[10 + 17 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 17 + nextStart], 3, 0, Convert.ToByte((grxCode >> 8) & 0xf));
                        ART_GroupCallChannelData[10 + 17 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 17 + nextStart], 5, 5, Convert.ToByte(gch.ReciverTypeCode));
                        ART_GroupCallChannelData[10 + 17 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 17 + nextStart], 7, 6, Convert.ToByte(gch.ReciverValueType));
                        ART_GroupCallChannelData[10 + 18 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 18 + nextStart], 7, 0, Convert.ToByte(grxCode & 0xff));
                        ART_GroupCallChannelData[10 + 19 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 19 + nextStart], 7, 0, Convert.ToByte(gch.SquelchLevel));
                        var gtxCode = SetValueIndex(gch.LaunchValue, gch.LaunchValueIndex);
                        gch.LaunchValueType =
                            gch.LaunchValue == "0" ? 0 :
                            !gch.LaunchValue.StartsWith("D") ? 1 :
                            gch.LaunchValue.StartsWith("D") && gch.LaunchValue.EndsWith("N") ? 2 :
                            gch.LaunchValue.StartsWith("D") && gch.LaunchValue.EndsWith("I") ? 3 : 0;
                        ART_GroupCallChannelData[10 + 20 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 20 + nextStart], 3, 0, Convert.ToByte((gtxCode >> 8) & 0xf));
                        ART_GroupCallChannelData[10 + 20 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 20 + nextStart], 5, 5, Convert.ToByte(gch.LaunchTypeCode));
                        ART_GroupCallChannelData[10 + 20 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 20 + nextStart], 7, 6, Convert.ToByte(gch.LaunchValueType));
                        ART_GroupCallChannelData[10 + 21 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 21 + nextStart], 7, 0, Convert.ToByte(gtxCode & 0xff));
                        ART_GroupCallChannelData[10 + 22 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 22 + nextStart], 7, 6, Convert.ToByte(gch.LaunchPermissions));
                        ART_GroupCallChannelData[10 + 22 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 22 + nextStart], 5, 0, Convert.ToByte(gch.LaunchTime));
                        ART_GroupCallChannelData[10 + 23 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 23 + nextStart], 7, 6, Convert.ToByte(gch.IsOffline_ReversalEnable));
                        ART_GroupCallChannelData[10 + 23 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 23 + nextStart], 5, 5, Convert.ToByte(gch.IsCompandingEnable));
                        ART_GroupCallChannelData[10 + 23 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 23 + nextStart], 4, 4, Convert.ToByte(gch.IsScrambleEnable));
                        ART_GroupCallChannelData[10 + 23 + nextStart] = DataConvertUtil.SetBits(ART_GroupCallChannelData[10 + 23 + nextStart], 3, 0, Convert.ToByte(gch.Scramble));
                    }
                }
                // The group-call block is copied back in every case.
                ART_GroupCallChannelData.CopyTo(Allbytes, 9826 + 68);
                #endregion

                #region 扫描数据
                // Scan block, 156 bytes at 9929, copied back only inside the null check below.
                // Layout: count 0–1, index 2–3, name 4–15, condition bytes 18–20, transmit channel
                // 21–22, priority channels 23–26, mode 27, and 64 channel slots 28–155.
                byte[] ART_ScanData = Allbytes.Skip(9826 + 68 + 35).Take(156).ToArray();
                RB58_Scan scanData = RB58_Table["RB58_ScanData"] as RB58_Scan;
                if (scanData != null)
                {
                    // Scan members are enabled channels listed in scanData.Channels, in
                    // channelList order. Disabled or unknown numbers are dropped.
                    var scanList = scanData.Channels != null && channelList != null && channelList.Any(l => scanData.Channels.Any(k => k.Equals(l.ChannelSheetIndex))) ? channelList.FindAll(l => scanData.Channels.Any(k => k.Equals(l.ChannelSheetIndex))) : new List<RB58_Channel>();
                    byte[] byteScanSheetCount = DataConvertUtil.NumToDoubleBytes(scanData.ScanSheetCount, true);
                    ART_ScanData = DataConvertUtil.CopyModifyToTotal(ART_ScanData, byteScanSheetCount, 2, 0);
                    byte[] byteScanSheetIndex = DataConvertUtil.NumToDoubleBytes(scanData.ScanSheetIndex, true);
                    ART_ScanData = DataConvertUtil.CopyModifyToTotal(ART_ScanData, byteScanSheetIndex, 2, 2);
                    byte[] byteScanSheetName = System.Text.Encoding.UTF8.GetBytes(scanData.ScanSheetName);
                    ART_ScanData = DataConvertUtil.CopyModifyToTotal(ART_ScanData, byteScanSheetName, 12, 4);
                    // Byte 18: stay conditions in the low nibble, the transmit-channel choice in
                    // the high nibble.
                    ART_ScanData[18] = DataConvertUtil.SetBits(ART_ScanData[18], 3, 0, Convert.ToByte(scanData.ScanStayConditions));
                    ART_ScanData[18] = DataConvertUtil.SetBits(ART_ScanData[18], 7, 4, Convert.ToByte(scanData.SpecifyTransmitChannel));
                    // Byte 19: talkback at bit 3 and hang time in bits 7–4; bits 2–0 keep their
                    // old values.
                    ART_ScanData[19] = DataConvertUtil.SetBits(ART_ScanData[19], 3, 3, Convert.ToByte(scanData.IsTalkback));
                    ART_ScanData[19] = DataConvertUtil.SetBits(ART_ScanData[19], 7, 4, Convert.ToByte(scanData.HangTime));
                    // Byte 20 holds the member count. Only 64 slots follow, so members past 64 are
                    // counted but not listed.
                    ART_ScanData[20] = DataConvertUtil.SetBits(ART_ScanData[20], 7, 0, Convert.ToByte(scanList.Count()));
                    // A transmit channel that is not enabled is replaced on the model by the first
                    // enabled channel. With no enabled channels it is written as it stands.
                    if (channelList != null && channelList.Count > 0 && !channelList.Any(l => l.ChannelSheetIndex.Equals(scanData.TransmitChannel)))
                    {
                        scanData.TransmitChannel = channelList.First().ChannelSheetIndex;
                    }
                    var byteTransmitChannel = DataConvertUtil.NumToDoubleBytes(scanData.TransmitChannel.Value, true);
                    ART_ScanData = DataConvertUtil.CopyModifyToTotal(ART_ScanData, byteTransmitChannel, 2, 21);
                    // 0xFFFF means no priority channel and is left alone. Any other value not
                    // among the enabled channels is reset to 0xFFFF on the model; with an empty
                    // enabled list, every value is reset.
                    if (channelList != null && scanData.PriorityChannel1 != 0xffff && !channelList.Any(l => l.ChannelSheetIndex.Equals(scanData.PriorityChannel1)))
                    {
                        scanData.PriorityChannel1 = 0xffff;
                    }
                    var bytePriorityChannel1 = DataConvertUtil.NumToDoubleBytes(scanData.PriorityChannel1.Value, true);
                    ART_ScanData = DataConvertUtil.CopyModifyToTotal(ART_ScanData, bytePriorityChannel1, 2, 23);
                    if (channelList != null && scanData.PriorityChannel2 != 0xffff && !channelList.Any(l => l.ChannelSheetIndex.Equals(scanData.PriorityChannel2)))
                    {
                        scanData.PriorityChannel2 = 0xffff;
                    }
                    var bytePriorityChannel2 = DataConvertUtil.NumToDoubleBytes(scanData.PriorityChannel2.Value, true);
                    ART_ScanData = DataConvertUtil.CopyModifyToTotal(ART_ScanData, bytePriorityChannel2, 2, 25);
                    ART_ScanData[27] = DataConvertUtil.SetBits(ART_ScanData[27], 7, 0, Convert.ToByte(scanData.ScanMode));
                    // Slots sit at 28 + 2 × i; unused ones get 0xFFFF.
                    for (int sii = 0; sii < 64; sii++)
                    {
                        if (sii < scanList.Count)
                        {
                            var scanSheetIndex = DataConvertUtil.NumToDoubleBytes(scanList[sii].ChannelSheetIndex, true);
                            ART_ScanData = DataConvertUtil.CopyModifyToTotal(ART_ScanData, scanSheetIndex, 2, sii * 2 + 28);
                        }
                        else
                        {
                            var scanSheetIndex = new byte[] { 0xff, 0xff };
                            ART_ScanData = DataConvertUtil.CopyModifyToTotal(ART_ScanData, scanSheetIndex, 2, sii * 2 + 28);
                        }
                    }
                    ART_ScanData.CopyTo(Allbytes, 9826 + 68 + 35);
                }
                #endregion

                #region VFO扫描数据
                // VFO scan block, 30 bytes (6 + 12 × 2) at 10085: count at 0–1, index slots from
                // 2, a fixed two-byte type at 4–5, and 12-byte records from 6.
                byte[] ART_VFOScanData = Allbytes.Skip(9826 + 68 + 35 + 156).Take(6 + 12 * 2).ToArray();

                RB58_VFOScanList vfoScanList = RB58_Table["RB58_VFOScanData"] as RB58_VFOScanList;
                if (vfoScanList != null)
                {
                    // Only entries whose ScanSheetIndex is 0 are taken, so every written index is
                    // 0 and the count is the number of such entries.
                    var vfoScanSelectedList = vfoScanList.VFOScanSheetList.Where(x => x.ScanSheetIndex == 0).ToList();
                    byte[] vfoSelectedScanCount = DataConvertUtil.NumToDoubleBytes(vfoScanSelectedList.Count, true);
                    ART_VFOScanData = DataConvertUtil.CopyModifyToTotal(ART_VFOScanData, vfoSelectedScanCount, 2, 0);

                    byte[] type = new byte[] { 1, 0 };
                    ART_VFOScanData = DataConvertUtil.CopyModifyToTotal(ART_VFOScanData, type, 2, 4);
                    for (int vsii = 0; vsii < vfoScanSelectedList.Count; vsii++)
                    {
                        // Record layout relative to 6 + nextStart. Byte 0: designated channel
                        // (high nibble) and scan conditions (low). Byte 1: hang time, talkback bit
                        // 3, start condition bit 2. Byte 2: scan mode. Bytes 3–6: start frequency.
                        // Bytes 7–10: end frequency. Byte 11 is not written.
                        int nextStart = vsii * 12;
                        byte[] vfoSheetIndex = DataConvertUtil.NumToDoubleBytes(vfoScanSelectedList[vsii].ScanSheetIndex, true);
                        ART_VFOScanData = DataConvertUtil.CopyModifyToTotal(ART_VFOScanData, vfoSheetIndex, 2, vsii * 2 + 2);
                        ART_VFOScanData[6 + nextStart] = DataConvertUtil.SetBits(ART_VFOScanData[6 + nextStart], 7, 4, Convert.ToByte(vfoScanSelectedList[vsii].DesignatedTransmissionChannel));
                        ART_VFOScanData[6 + nextStart] = DataConvertUtil.SetBits(ART_VFOScanData[6 + nextStart], 3, 0, Convert.ToByte(vfoScanSelectedList[vsii].ScanConditions));
                        ART_VFOScanData[7 + nextStart] = DataConvertUtil.SetBits(ART_VFOScanData[7 + nextStart], 7, 4, Convert.ToByte(vfoScanSelectedList[vsii].HangTime));
                        ART_VFOScanData[7 + nextStart] = DataConvertUtil.SetBits(ART_VFOScanData[7 + nextStart], 3, 3, Convert.ToByte(vfoScanSelectedList[vsii].IsTalkback));
                        ART_VFOScanData[7 + nextStart] = DataConvertUtil.SetBits(ART_VFOScanData[7 + nextStart], 2, 2, Convert.ToByte(vfoScanSelectedList[vsii].StartCondition));
                        ART_VFOScanData[8 + nextStart] = DataConvertUtil.SetBits(ART_VFOScanData[8 + nextStart], 7, 0, Convert.ToByte(vfoScanSelectedList[vsii].ScanMode));
                        // Uses rateFrequencyPoint, so 400.025 becomes 400025000.
                        byte[] vfoScanFrequencyStart = BitConverter.GetBytes(Convert.ToInt32(vfoScanSelectedList[vsii].FrequencyStart * rateFrequencyPoint));
                        ART_VFOScanData = DataConvertUtil.CopyModifyToTotal(ART_VFOScanData, vfoScanFrequencyStart, 4, 9 + nextStart);
                        byte[] vfoScanFrequencyEnd = BitConverter.GetBytes(Convert.ToInt32(vfoScanSelectedList[vsii].FrequencyEnd * rateFrequencyPoint));
                        ART_VFOScanData = DataConvertUtil.CopyModifyToTotal(ART_VFOScanData, vfoScanFrequencyEnd, 4, 13 + nextStart);
                    }
                }
                // The VFO scan block is copied back in every case.
                ART_VFOScanData.CopyTo(Allbytes, 9826 + 68 + 35 + 156);
                #endregion

                #region 告警数据
                // Emergency block, 34 bytes at 10115, right after the 30-byte VFO scan. Layout:
                // fixed type 0–3, name 4–15, revert channel 19–20, mode bits 21, timing nibbles
                // 22–23. Bytes 16–18 and 24–33 are not written.
                byte[] ART_EmerData = Allbytes.Skip(9826 + 68 + 35 + 156 + 30).Take(30 + 4).ToArray();
                RB58_Emer emerData = RB58_Table["RB58_EmerData"] as RB58_Emer;
                if (emerData != null)
                {
                    byte[] type = new byte[] { 1, 0, 0, 0 };
                    ART_EmerData = DataConvertUtil.CopyModifyToTotal(ART_EmerData, type, 4, 0);
                    byte[] byteEmerSheetName = System.Text.Encoding.UTF8.GetBytes(emerData.AlarmSheetName);
                    ART_EmerData = DataConvertUtil.CopyModifyToTotal(ART_EmerData, byteEmerSheetName, 12, 4);
                    // A revert channel that is not enabled is replaced on the model with the first
                    // enabled channel; with no enabled channels it is kept.
                    if (channelList != null && channelList.Count > 0 && !channelList.Any(l => l.ChannelSheetIndex.Equals(emerData.AlarmRevertCh)))
                    {
                        emerData.AlarmRevertCh = channelList.First().ChannelSheetIndex;
                    }
                    var byteEmerAlarmRevertCh = DataConvertUtil.NumToDoubleBytes(emerData.AlarmRevertCh.Value, true);
                    ART_EmerData = DataConvertUtil.CopyModifyToTotal(ART_EmerData, byteEmerAlarmRevertCh, 2, 19);
                    // Byte 21: bits 3–2 transmitting channel type, bit 1 tone mode, bit 0 alarm
                    // mode.
                    ART_EmerData[21] = DataConvertUtil.SetBits(ART_EmerData[21], 3, 2, Convert.ToByte(emerData.AlarmTransmittingChannelType));
                    ART_EmerData[21] = DataConvertUtil.SetBits(ART_EmerData[21], 1, 1, Convert.ToByte(emerData.AlarmToneMode));
                    ART_EmerData[21] = DataConvertUtil.SetBits(ART_EmerData[21], 0, 0, Convert.ToByte(emerData.AlarmMode));
                    // Byte 22 holds duration (high nibble) and cycle (low nibble); byte 23 holds
                    // MIC time (high) and interval (low).
                    ART_EmerData[22] = DataConvertUtil.SetBits(ART_EmerData[22], 7, 4, Convert.ToByte(emerData.AlarmDuration));
                    ART_EmerData[22] = DataConvertUtil.SetBits(ART_EmerData[22], 3, 0, Convert.ToByte(emerData.AlarmCycle));
                    ART_EmerData[23] = DataConvertUtil.SetBits(ART_EmerData[23], 7, 4, Convert.ToByte(emerData.AlarmMICTime));
                    ART_EmerData[23] = DataConvertUtil.SetBits(ART_EmerData[23], 3, 0, Convert.ToByte(emerData.AlarmInterval));
                }
                ART_EmerData.CopyTo(Allbytes, 9826 + 68 + 35 + 156 + 30);
                #endregion

                #region NOAA数据
                // NOAA block, 290 bytes at 10149: count 0–1, twelve index slots 2–25, then twelve
                // 22-byte records from 26 (26 + 12 × 22 = 290).
                byte[] ART_NOAAData = Allbytes.Skip(9826 + 68 + 35 + 156 + 30 + 30 + 4).Take(290).ToArray();

                // No null check here. A missing or mistyped entry makes the Count access throw,
                // and the method returns false after the earlier blocks are already in Allbytes.
                var NOAASheetList = RB58_Table["RB58_NOAAData"] as RB58_NOAAList;
                byte[] NOAACount = DataConvertUtil.NumToDoubleBytes(NOAASheetList.NOAASheetList.Count, true);
                ART_NOAAData = DataConvertUtil.CopyModifyToTotal(ART_NOAAData, NOAACount, 2, 0);
                // Every entry is written, with no enabled filter and no clearing of unused slots.
                // A record relative to 26 + nextStart holds the name at 0–11, frequency at 14–17
                // and weather monitoring at 18.
                for (int ii = 0; ii < NOAASheetList.NOAASheetList.Count; ii++)
                {
                    int nextStart = ii * 22;
                    var noaaSheetIndex = DataConvertUtil.NumToDoubleBytes(NOAASheetList.NOAASheetList[ii].NOAASheetIndex, true);
                    ART_NOAAData = DataConvertUtil.CopyModifyToTotal(ART_NOAAData, noaaSheetIndex, 2, ii * 2 + 2);
                    byte[] NOAASheetName = System.Text.Encoding.UTF8.GetBytes(NOAASheetList.NOAASheetList[ii].NOAASheetName);
                    ART_NOAAData = DataConvertUtil.CopyModifyToTotal(ART_NOAAData, NOAASheetName, 12, 26 + nextStart);
                    // Same million scaling, so 162.55 becomes 162550000.
                    byte[] byteFre = BitConverter.GetBytes(Convert.ToInt32(NOAASheetList.NOAASheetList[ii].Frequency * 1000000));
                    ART_NOAAData = DataConvertUtil.CopyModifyToTotal(ART_NOAAData, byteFre, 4, nextStart + 40);
                    ART_NOAAData[nextStart + 44] = DataConvertUtil.SetBits(ART_NOAAData[nextStart + 44], 7, 0, Convert.ToByte(NOAASheetList.NOAASheetList[ii].WeatherMonitoring));
                }
                ART_NOAAData.CopyTo(Allbytes, 9826 + 68 + 35 + 156 + 30 + 30 + 4);
                #endregion

                // Runs only after every block has been written without an exception.
                InitFactoryData();
            }
            catch (Exception ex)
            {
                // The exception text is logged at Info level. Blocks copied back before the
                // failure stay changed in Allbytes, as do model properties already rewritten.
                LogsUtil.Info(ex.ToString());
                return false;
            }

            return true;
        }
    }
}

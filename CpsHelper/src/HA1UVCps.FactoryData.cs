/*
 * Rebuilds the factory-default part of the Allbytes buffer from the defaults that
 * HA1UV.HA1UVReader.InitFactoryData returns for the stored region. The 0xBFC bytes starting at
 * 0xCCB4 are copied out once and cut into consecutive slices for settings, zones, channels, scan,
 * emergency, DTMF, FM and VFO scan. Each slice is patched from its default record and copied back
 * to the offset it was cut from, so bytes that no field touches keep their current values. A model
 * number read from the stored software version picks the smaller or larger zone and scan layouts,
 * and every destination from the channel block onward shifts with it. An exception is logged and
 * ends the method, leaving the slices already copied back in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using static System.Runtime.InteropServices.JavaScript.JSType;
using System.Data;

namespace CpsHelper.Spec
{
    public partial class HA1UVCps : Abstract.ICps
    {
        // 此方法将解析后或者刚刚打开的软件的数据进行初始化
        private void InitFactoryData()
        {
            // Scale from the decimal frequency values to the stored integers: a receive frequency
            // of 145.5 becomes 145,500,000. The channel and VFO-scan frequencies use it, while the
            // FM block multiplies by its own literal.
            int nFre = 1000000;
            // An exception anywhere below lands in the catch at the end. Examples are a null sheet
            // name, an empty list passed to First, or a scaled frequency beyond Int32. Slices
            // already copied back stay written and the rest are skipped.
            try
            {
                Hashtable factoryData = new Hashtable();

                #region Factory defaults and layout

                //尝试获取机型信息数据

                HA1UV_Settings _settings = HA1UV_Table["HA1UV_SettingsData"] as HA1UV_Settings;

                // Only the region is taken from the currently loaded settings, and region 1 is
                // requested when there are no settings or no region. The values written below come
                // from the returned hashtable, not from _settings.
                if (_settings == null || _settings.Region == null)
                {
                    factoryData = HA1UV.HA1UVReader.InitFactoryData(1);
                }
                else
                {
                    factoryData = HA1UV.HA1UVReader.InitFactoryData((int)_settings.Region);
                }

                // Layout selector, left at 2 when the version string is missing or cannot be
                // parsed. The values 0 and 1 select the compact zone layout, and 0 also selects
                // the compact scan layout.
                int modelNumber = 2;
                HA1UV_Para para = HA1UV_Table["HA1UV_ParaData"] as HA1UV_Para;
                if (para != null && !string.IsNullOrEmpty(para.SofawareVer) && para.SofawareVer.Length > 1 && para.SofawareVer.StartsWith("V"))
                {
                    // Drops the leading V and splits on dots. At least four numeric parts are
                    // needed, otherwise the default of 2 stays.
                    string[] verParts = para.SofawareVer.Substring(1).Split('.');
                    if (verParts.Length >= 4 &&
                        int.TryParse(verParts[0], out int verMajor) &&
                        int.TryParse(verParts[1], out int verMinor) &&
                        int.TryParse(verParts[2], out int verBuild) &&
                        int.TryParse(verParts[3], out int verRevision))
                    {
                        if (verMajor == 1 && verMinor == 1 && verBuild <= 10)
                        {
                            modelNumber = 0;
                        }
                        else if (verMajor == 1 && verMinor == 1 && verBuild < 13)
                        {
                            modelNumber = 1;
                        }
                    }
                }
                #endregion



                #region HA1UV_Settings
                // Each section below takes its length from the front of this copy and then drops
                // it. The sections must therefore stay in this order, and their lengths must add
                // up to the offsets their slices are copied back to.
                int SettingsNumber = 0xBFC;
                byte[] SettingsByetes = Allbytes.Skip(0x00CCB4).Take(SettingsNumber).ToArray();

                int channelByteNumber = 100;
                // The first 100 bytes are the settings block and go back to 0xCCB4. Since 0xCCB4 +
                // 100 = 0xCD18, that is where the zone block is written.
                byte[] _channelName = SettingsByetes.Take(channelByteNumber).ToArray();
                // Reassigned after every slice so that its front is always the next section.
                SettingsByetes = SettingsByetes.Skip(channelByteNumber).ToArray();

                // The settings come from the factory table, not from the loaded table. When the
                // factory table has none, the block is copied back unchanged.
                HA1UV_Settings settings = factoryData["HA1UV_SettingsData"] as HA1UV_Settings;
                if (settings != null)
                {
                    // Each SetBits call is passed the byte's current value. Fields written one
                    // after another into the same byte, here delay time and battery mode in byte
                    // 25, therefore build on each other.
                    _channelName[25] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[0x19], 7, 4, Convert.ToByte(settings.BatteryDelayTime));
                    _channelName[25] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[0x19], 3, 0, Convert.ToByte(settings.BatteryMode));

                    //按键
                    _channelName[0x1A] = (byte)settings.ShortPress_TK.GetValueOrDefault();
                    // A (byte) cast keeps only the low eight bits of a larger value. The
                    // Convert.ToByte calls around it throw OverflowException for anything outside
                    // 0 to 255.
                    _channelName[0x1B] = (byte)settings.LongPress_TK.GetValueOrDefault();
                    _channelName[0x1C] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[28], 7, 0, Convert.ToByte(settings.ShortPress_SK1));
                    _channelName[0x1D] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[29], 7, 0, Convert.ToByte(settings.LongPress_SK1));
                    _channelName[0x1E] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[30], 7, 0, Convert.ToByte(settings.ShortPress_SK2));
                    _channelName[0x1F] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[31], 7, 0, Convert.ToByte(settings.LongPress_SK2));

                    // Byte 33 holds three lock flags in bits 7, 6 and 5 and the lock mode in bit
                    // 1.
                    _channelName[33] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[33], 7, 7, Convert.ToByte(settings.IsChannelKnobLock));
                    _channelName[33] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[33], 6, 6, Convert.ToByte(settings.IsSideKeyLock));
                    _channelName[33] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[33], 5, 5, Convert.ToByte(settings.IsPanelLock));
                    _channelName[33] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[33], 0x01, 0x01, Convert.ToByte(settings.KeyLockMode));
                    _channelName[35] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[35], 7, 7, Convert.ToByte(settings.IsVoicePrompts));
                    _channelName[35] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[35], 6, 6, Convert.ToByte(settings.IsTouchTone));
                    _channelName[35] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[35], 5, 5, Convert.ToByte(settings.IsTransmissionEndTone));
                    _channelName[35] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[35], 2, 2, Convert.ToByte(settings.IsRogerBeep));

                    if (settings.BandA_SpecifyZone != null)
                    {
                        // BitConverter gives the int in the machine's byte order, and only its
                        // first two bytes are copied, into 36 and 37. A null zone leaves both
                        // bytes as they are.
                        Array.Copy(BitConverter.GetBytes((int)settings.BandA_SpecifyZone), 0, _channelName, 36, 2);
                    }
                    _channelName[37] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[37], 7, 4, Convert.ToByte(settings.BandA_PowerOn));

                    if (settings.BandA_SpecifyChannel != null)
                    {
                        // Two bytes at 38 and 39, left unchanged when the channel is null.
                        ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(_channelName, ZentaRo.Utils.DataConvertUtil.NumToDoubleBytes((int)settings.BandA_SpecifyChannel, true), 2, 38);
                    }
                    _channelName[0x43] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[67], 7, 0, Convert.ToByte(settings.MIC));
                    _channelName[0x47] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[71], 7, 0, Convert.ToByte(settings.MenuExitDelayTime));
                    _channelName[0x48] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[72], 7, 4, Convert.ToByte(settings.Vox_Threshold));
                    _channelName[0x48] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[72], 3, 0, Convert.ToByte(settings.Vox_DelayTime));

                    // BandSelection sets bits 5 and 4 of byte 73 and BandIndex. 0 gives bits 0,1
                    // and index 0; 2 gives 1,1 and index 0; 3 gives 1,1 and index 1; any other
                    // value gives 1,0 and index 1. BandIndex is also stored back on the settings
                    // object taken from the factory table.
                    if (settings.BandSelection == 0 || settings.BandSelection == 2)
                    {
                        _channelName[73] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[73], 4, 4, Convert.ToByte(1));
                        if (settings.BandSelection == 2)
                            _channelName[73] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[73], 5, 5, Convert.ToByte(1));
                        else
                        {
                            _channelName[73] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[73], 5, 5, Convert.ToByte(0));
                        }
                        settings.BandIndex = 0;
                    }
                    else
                    {
                        _channelName[73] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[73], 5, 5, Convert.ToByte(1));
                        if (settings.BandSelection == 3)
                            _channelName[73] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[73], 4, 4, Convert.ToByte(1));
                        else
                        {
                            _channelName[73] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[73], 4, 4, Convert.ToByte(0));
                        }
                        settings.BandIndex = 1;
                    }
                    // Depends on BandIndex being set above. It fills bits 3 and 2, and the channel
                    // display fills bits 1 and 0 of the same byte.
                    _channelName[0x49] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[73], 3, 2, Convert.ToByte(settings.BandIndex));
                    _channelName[0x49] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[73], 1, 0, Convert.ToByte(settings.ChannelDisplay));

                    if (settings.BandB_SpecifyZone != null)
                    {
                        Array.Copy(BitConverter.GetBytes((int)settings.BandB_SpecifyZone), 0, _channelName, 74, 2);
                    }

                    _channelName[75] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[75], 7, 4, Convert.ToByte(settings.BandB_PowerOn));

                    if (settings.BandB_SpecifyChannel != null)
                    {
                        ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(_channelName, ZentaRo.Utils.DataConvertUtil.NumToDoubleBytes((int)settings.BandB_SpecifyChannel, true), 2, 76);
                    }

                    // A null frequency step falls back to 2500, stored as two bytes at 82 and 83.
                    byte[] fre = ZentaRo.Utils.DataConvertUtil.NumToDoubleBytes(settings.FreStep == null ? 2500 : (int)settings.FreStep, true);
                    _channelName = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(_channelName, fre, 2, 82);
                    _channelName[0x55] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[85], 7, 4, Convert.ToByte(settings.BacklightBrightness));
                    _channelName[0x55] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[85], 3, 0, Convert.ToByte(settings.BacklightTime));
                    _channelName[0x58] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[88], 1, 1, Convert.ToByte(settings.BandB_ChannelType));
                    _channelName[0x58] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[88], 0, 0, Convert.ToByte(settings.BandA_ChannelType));
                    _channelName[0x59] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[89], 7, 0, Convert.ToByte(settings.SpreadSpectrumMode));
                    _channelName[0x5A] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[90], 7, 0, Convert.ToByte(settings.Region));
                    // Tail elimination takes bits 7 to 1 of byte 91, with null treated as 0, and
                    // its switch takes bit 0.
                    _channelName[91] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[91], 7, 0x01, Convert.ToByte(settings.TailElimination ?? 0));
                    _channelName[91] = ZentaRo.Utils.DataConvertUtil.SetBits(_channelName[91], 0, 0, Convert.ToByte(settings.TailEliminationSwitch.GetValueOrDefault() ? 1 : 0));
                    _channelName[0x5C] = (byte)settings.SingleTone.GetValueOrDefault();
                    _channelName[0x5D] = (byte)settings.ScanList.GetValueOrDefault();
                    _channelName[0x5E] = (byte)settings.BatteryDisplayMode.GetValueOrDefault();
                    _channelName[0x5F] = (byte)settings.TxOrRxDisplay.GetValueOrDefault();

                }

                // 将处理后的数据插入缓存
                _channelName.CopyTo(Allbytes, 0x00CCB4);
                #endregion

                // The zone block is one count byte followed by two fixed-size zone records. Model
                // 2 uses 144-byte records, a 16-byte header plus 64 two-byte channel slots, so 1 +
                // 2 × 144 = 289. Models 0 and 1 use 48-byte records with 16 slots, so 1 + 2 × 48 =
                // 97.
                int ZoneLength = 289;
                int OneZoneChannelByteNumber = 64;
                int OneZoneLength = 16 * 9;
                if (modelNumber < 2)
                {
                    ZoneLength = 97;
                    OneZoneChannelByteNumber = 16;
                    OneZoneLength = 16 * 3;
                }
                // Cut straight after the settings block, so the zone block starts at 0xCD18 for
                // every model.
                byte[] _zoneName = SettingsByetes.Take(ZoneLength).ToArray();
                SettingsByetes = SettingsByetes.Skip(ZoneLength).ToArray();
                List<HA1UV_Zone> zones = factoryData["HA1UV_ZoneData"] as List<HA1UV_Zone>;

                if (zones != null)
                {
                    // Byte 0 holds the number of default zones.
                    _zoneName[0] = ZentaRo.Utils.DataConvertUtil.SetBits(_zoneName[0], 7, 0, Convert.ToByte(zones.Count));
                    for (int i = 0; i < zones.Count; i++)
                    {
                        // Worked example for model 2, zone 1: offset 144, name at 145, channel
                        // count at 159 and 160, slot 0 at 161, and slot 3 at 3 × 2 + 17 + 144 =
                        // 167. The two bytes between the name field and the count are not touched.
                        int offset = i * OneZoneLength;
                        byte[] zonename = Encoding.UTF8.GetBytes(zones[i].ZoneSheetName);
                        // The name is UTF-8 encoded into a 12-byte field. A null name throws and
                        // ends the whole method through the catch.
                        _zoneName = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(_zoneName, zonename, 12, 1 + offset);
                        byte[] zount = ZentaRo.Utils.DataConvertUtil.NumToDoubleBytes(zones[i].ZoneChannelCount, true);
                        _zoneName = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(_zoneName, zount, 2, 15 + offset);
                        for (int j = 0; j < OneZoneChannelByteNumber; j++)
                        {
                            // Slots past the zone's own channel list are filled with 0xFFFF, so
                            // all slots of the record are rewritten.
                            if (j < zones[i].ZoneChannelList.Count)
                            {
                                byte[] ch = ZentaRo.Utils.DataConvertUtil.NumToDoubleBytes(zones[i].ZoneChannelList[j], true);
                                _zoneName = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(_zoneName, ch, 2, j * 2 + 17 + offset);
                            }
                            else
                            {
                                byte[] ch = new byte[] { 0xFF, 0xFF };
                                _zoneName = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(_zoneName, ch, 2, j * 2 + 17 + offset);
                            }
                        }
                    }
                }

                // 0xCD18 + 97 = 0xCD79 and 0xCD18 + 289 = 0xCE39, which are the two channel-block
                // destinations used below.
                _zoneName.CopyTo(Allbytes, 0x00CD18);


                #region HA1UV_Channel
                // The channel block is one count byte and 40-byte records. 0x849 = 2121 = 1 + 53 ×
                // 40, so it holds 53 records. Its length is the same for every model; only its
                // position moves.
                int ChannelByteNumber = 0x849;
                byte[] ChannelBytes = SettingsByetes.Take(ChannelByteNumber).ToArray();
                SettingsByetes = SettingsByetes.Skip(ChannelByteNumber).ToArray();

                List<HA1UV_Channel> PreData = factoryData["HA1UV_ChannelData"] as List<HA1UV_Channel>;
                if (PreData != null)
                {

                    ChannelBytes[0] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[0], 7, 0, Convert.ToByte(PreData.Count));
                    for (int i = 0; i < PreData.Count; i++)
                    {
                        HA1UV_Channel data = PreData[i];
                        // For channel 2 the offset is 80: the name starts at 81, the flag byte is
                        // 96 and the receive frequency fills 97 to 100.
                        int offset = i * 40;
                        byte[] ChannelSheetName = Encoding.UTF8.GetBytes(data.ChannelSheetName);
                        ChannelBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(ChannelBytes, ChannelSheetName, 12, 1 + offset);

                        ChannelBytes[16 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[16 + offset], 5, 4, Convert.ToByte(data.TailElimination));
                        ChannelBytes[16 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[16 + offset], 3, 2, Convert.ToByte(data.ChannelPower));
                        // Bandwidth 1 writes 3 into bits 1 and 0, and any other value writes 1.
                        ChannelBytes[16 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[16 + offset], 0x01, 0, Convert.ToByte(data.BandWidth == 1 ? 3 : 1));

                        // The decimal frequency is scaled by nFre and rounded by Convert.ToInt32
                        // to the nearest integer, ties to even, so 438.5 becomes 438,500,000. A
                        // value above 2147.483647 scales past Int32.MaxValue and throws
                        // OverflowException.
                        byte[] ReFre = BitConverter.GetBytes(Convert.ToInt32(data.ReciverFre * (decimal)nFre));


                        ChannelBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(ChannelBytes, ReFre, 4, 17 + offset);

                        // The transmit frequency uses the same scaling and range, written four
                        // bytes after the receive frequency.
                        byte[] LaunchFre = BitConverter.GetBytes(Convert.ToInt32(data.LaunchFre * (decimal)nFre));

                        ChannelBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(ChannelBytes, LaunchFre, 4, 21 + offset);
                        ChannelBytes[25 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[25 + offset], 7, 6, Convert.ToByte(data.ReciverValueType));

                        ChannelBytes[27 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[27 + offset], 7, 0, Convert.ToByte(data.SquelchLevel));

                        ChannelBytes[28 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[28 + offset], 7, 6, Convert.ToByte(data.LaunchValueType));
                        ChannelBytes[30 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[30 + offset], 7, 6, Convert.ToByte(data.LaunchPermissions));
                        ChannelBytes[30 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[30 + offset], 0x05, 0, Convert.ToByte(data.LaunchTime));

                        // Byte 31 packs four flags into separate bit ranges (4–3, 7, 5 and 6), so
                        // the order of these four calls does not change the result.
                        ChannelBytes[31 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[31 + offset], 0x04, 0x03, Convert.ToByte(data.IsOffline_ReversalEnable));
                        ChannelBytes[31 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[31 + offset], 7, 7, Convert.ToByte(data.IsVoxEnable));
                        ChannelBytes[31 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[31 + offset], 5, 5, Convert.ToByte(data.IsScrambleEnable));
                        ChannelBytes[31 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[31 + offset], 6, 6, Convert.ToByte(data.IsCompandingEnable));

                        ChannelBytes[33 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[33 + offset], 7, 7, Convert.ToByte(data.Auto_Scan));
                        ChannelBytes[33 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[33 + offset], 6, 0, Convert.ToByte(data.Scan_System));

                        ChannelBytes[34 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[34 + offset], 7, 0, Convert.ToByte(data.Emer_System));

                        ChannelBytes[35 + offset] = ZentaRo.Utils.DataConvertUtil.SetBits(ChannelBytes[35 + offset], 3, 0, Convert.ToByte(data.DTMF_System));
                    }
                }

                // The position follows the zone block size: 0xCD79 after the 97-byte block, 0xCE39
                // after the 289-byte one.
                ChannelBytes.CopyTo(Allbytes, modelNumber < 2 ? 0x00CD79 : 0x00CE39);
                #endregion


                #region HA1UV_ScanData

                // The scan block is a 24-byte header followed by two-byte channel slots from byte
                // 24. Models 1 and 2 have 100 slots, 24 + 200 = 0xE0 bytes; model 0 has 16 slots,
                // 24 + 32 = 0x38.
                int ScanDataMAXBytes = 0xE0;
                int ScanDataByteNumber = 0x64;
                if (modelNumber == 0)
                {
                    ScanDataMAXBytes = 0x38;
                    ScanDataByteNumber = 0x10;
                }
                byte[] ScanDataBytes = SettingsByetes.Take(ScanDataMAXBytes).ToArray();
                SettingsByetes = SettingsByetes.Skip(ScanDataMAXBytes).ToArray();
                List<HA1UV_Scan> BaseDatas = factoryData["HA1UV_ScanData"] as List<HA1UV_Scan>;
                if (BaseDatas != null)
                {
                    // Only the first scan entry is written. A non-null but empty list makes First
                    // throw, and the catch then skips all remaining blocks.
                    HA1UV_Scan data = BaseDatas.First();

                    byte[] ScanSheetName = Encoding.UTF8.GetBytes(data.ScanSheetName);
                    ScanDataBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(ScanDataBytes, ScanSheetName, 12, 0);


                    ScanDataBytes[0xE] = ZentaRo.Utils.DataConvertUtil.SetBits(ScanDataBytes[0xE], 3, 0, Convert.ToByte(data.ScanStayConditions));
                    ScanDataBytes[0xE] = ZentaRo.Utils.DataConvertUtil.SetBits(ScanDataBytes[0xE], 7, 4, Convert.ToByte(data.SpecifyTransmitChannel));

                    ScanDataBytes[0xF] = ZentaRo.Utils.DataConvertUtil.SetBits(ScanDataBytes[0xF], 7, 4, Convert.ToByte(data.HangTime));
                    ScanDataBytes[0xF] = ZentaRo.Utils.DataConvertUtil.SetBits(ScanDataBytes[0xF], 3, 3, Convert.ToByte(data.IsTalkback));

                    ScanDataBytes[0x10] = ZentaRo.Utils.DataConvertUtil.SetBits(ScanDataBytes[0x10], 7, 0, Convert.ToByte(data.ChannelsNum));
                    // A null transmit channel is stored as 0.
                    byte[] TransmitChannel = ZentaRo.Utils.DataConvertUtil.NumToDoubleBytes(data.TransmitChannel == null ? 0 : (int)data.TransmitChannel, true);
                    ScanDataBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(ScanDataBytes, TransmitChannel, 2, 0x11);

                    // A priority channel of 0 is stored as 0xFFFF. A null one fails that
                    // comparison, passes through GetValueOrDefault and is stored as 0.
                    byte[] Channel1 = ZentaRo.Utils.DataConvertUtil.NumToDoubleBytes(data.PriorityChannel1 == 0 ? 0xFFFF : data.PriorityChannel1.GetValueOrDefault(), true);
                    ScanDataBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(ScanDataBytes, Channel1, 2, 0x13);

                    byte[] Channel2 = ZentaRo.Utils.DataConvertUtil.NumToDoubleBytes(data.PriorityChannel2 == 0 ? 0xFFFF : data.PriorityChannel2.GetValueOrDefault(), true);
                    ScanDataBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(ScanDataBytes, Channel2, 2, 0x15);

                    ScanDataBytes[0x17] = ZentaRo.Utils.DataConvertUtil.SetBits(ScanDataBytes[0x17], 7, 0, Convert.ToByte(data.ScanMode));

                    for (int i = 0; i < ScanDataByteNumber; i++)
                    {
                        // A null channel list counts as empty, so every slot is then filled with
                        // 0xFFFF.
                        var count = data.Channels?.Count ?? 0;
                        if (i < count)
                        {
                            byte[] ch = ZentaRo.Utils.DataConvertUtil.NumToDoubleBytes(data.Channels[i], true);
                            ScanDataBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(ScanDataBytes, ch, 2, i * 2 + 24);
                        }
                        else
                        {
                            byte[] ch = new byte[] { 0xFF, 0xFF };
                            ScanDataBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(ScanDataBytes, ch, 2, i * 2 + 24);
                        }
                    }
                }

                // 0xCD79 + 0x849 = 0xD5C2 and 0xCE39 + 0x849 = 0xD682, the ends of the two
                // channel-block positions.
                ScanDataBytes.CopyTo(Allbytes, modelNumber < 2 ? 0x00D5C2 : 0x00D682);
                #endregion


                #region HA1UV_Emer

                // The emergency block is 0x1E bytes, and only the first emergency entry is written
                // into it.
                int EmerDataMAXBytes = 0x1E;
                byte[] EmerDataBytes = SettingsByetes.Take(EmerDataMAXBytes).ToArray();
                SettingsByetes = SettingsByetes.Skip(EmerDataMAXBytes).ToArray();
                List<HA1UV_Emer> EmerData = factoryData["HA1UV_EmerData"] as List<HA1UV_Emer>;
                if (EmerData != null)
                {
                    HA1UV_Emer data = EmerData.First();

                    //紧急对应表格行中的一条数据
                    byte[] EmerSheetName = Encoding.UTF8.GetBytes(data.EmerSheetName);
                    EmerDataBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(EmerDataBytes, EmerSheetName, 12, 0);

                    EmerDataBytes[0xE] = ZentaRo.Utils.DataConvertUtil.SetBits(EmerDataBytes[0xE], 7, 4, Convert.ToByte(data.AlarmType));
                    EmerDataBytes[0xE] = ZentaRo.Utils.DataConvertUtil.SetBits(EmerDataBytes[0xE], 3, 0, Convert.ToByte(data.AlarmMode));

                    //警热请求通道置0xFFFF
                    byte[] ch = ZentaRo.Utils.DataConvertUtil.NumToDoubleBytes(0xFFFF, true);
                    EmerDataBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(EmerDataBytes, ch, 2, 15);

                    EmerDataBytes[17] = ZentaRo.Utils.DataConvertUtil.SetBits(EmerDataBytes[17], 7, 7, Convert.ToByte(data.LocalAlarmTone));
                    EmerDataBytes[17] = ZentaRo.Utils.DataConvertUtil.SetBits(EmerDataBytes[17], 5, 4, Convert.ToByte(data.AlarmToneMode));
                    EmerDataBytes[18] = ZentaRo.Utils.DataConvertUtil.SetBits(EmerDataBytes[18], 7, 4, Convert.ToByte(data.AlarmDuration));
                    EmerDataBytes[18] = ZentaRo.Utils.DataConvertUtil.SetBits(EmerDataBytes[18], 3, 0, Convert.ToByte(data.AlarmCycle));
                    EmerDataBytes[19] = ZentaRo.Utils.DataConvertUtil.SetBits(EmerDataBytes[19], 3, 0, Convert.ToByte(data.AlarmInterval));
                    EmerDataBytes[19] = ZentaRo.Utils.DataConvertUtil.SetBits(EmerDataBytes[19], 7, 4, Convert.ToByte(data.AlarmMICTime));
                }

                // Base 0xD5E2 is 0xD5C2 + 0x20, and the addend brings it to the end of the scan
                // slice. Model 0 adds 0x18, giving 0xD5FA = 0xD5C2 + 0x38. Model 1 adds 0xC0,
                // giving 0xD6A2 = 0xD5C2 + 0xE0. Model 2 adds 0x180, giving 0xD762 = 0xD682 +
                // 0xE0. The DTMF, FM and VFO-scan destinations reuse the same addend.
                EmerDataBytes.CopyTo(Allbytes, 0x00D5E2 + (modelNumber > 0 ? (modelNumber < 2 ? 0xC0 : 0x180) : 0x18));
                #endregion

                #region HA1UV_DTMF

                // This DTMF settings block is 0x48 bytes. Only byte 1 changes, and its four fields
                // together fill bits 7 to 2.
                int DTMFListMAXBytes = 0x48;
                byte[] DTMFListBytes = SettingsByetes.Take(DTMFListMAXBytes).ToArray();
                SettingsByetes = SettingsByetes.Skip(DTMFListMAXBytes).ToArray();

                HA1UV_DTMFList DTMFData = factoryData["HA1UV_DTMFData"] as HA1UV_DTMFList;
                if (DTMFData != null)
                {

                    DTMFListBytes[1] = ZentaRo.Utils.DataConvertUtil.SetBits(DTMFListBytes[1], 4, 4, Convert.ToByte(DTMFData.IsSideToneEnable));
                    DTMFListBytes[1] = ZentaRo.Utils.DataConvertUtil.SetBits(DTMFListBytes[1], 3, 2, Convert.ToByte(DTMFData.PTTIDType));
                    DTMFListBytes[1] = ZentaRo.Utils.DataConvertUtil.SetBits(DTMFListBytes[1], 5, 5, Convert.ToByte(DTMFData.IsShowANIEnable));
                    DTMFListBytes[1] = ZentaRo.Utils.DataConvertUtil.SetBits(DTMFListBytes[1], 7, 6, Convert.ToByte(DTMFData.StunMode));

                }

                // 0xD600 = 0xD5E2 + 0x1E, straight after the emergency block, plus the model
                // addend.
                DTMFListBytes.CopyTo(Allbytes, 0x00D600 + (modelNumber > 0 ? (modelNumber < 2 ? 0xC0 : 0x180) : 0x18));




                #endregion



                #region HA1UV_DTMF
                // This 0xBE-byte code block is filled from the first sheet of the DTMF data read
                // above. It is copied back unchanged when that data or its sheet list is missing
                // or empty.
                int DTMFMAXBytes = 0xBE;
                byte[] DTMFBytes = SettingsByetes.Take(DTMFMAXBytes).ToArray();
                SettingsByetes = SettingsByetes.Skip(DTMFMAXBytes).ToArray();
                if (DTMFData != null && DTMFData.DTMFSheetList != null && DTMFData.DTMFSheetList.Count > 0)
                {
                    HA1UV_DTMF data = DTMFData.DTMFSheetList[0];

                    byte[] DTMFSheetName = Encoding.UTF8.GetBytes(data.DTMFSheetName);
                    DTMFBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(DTMFBytes, DTMFSheetName, 12, 0);

                    DTMFBytes[0xE] = ZentaRo.Utils.DataConvertUtil.SetBits(DTMFBytes[0xE], 7, 4, Convert.ToByte(data.DTMFCodeLength));
                    DTMFBytes[0xF] = ZentaRo.Utils.DataConvertUtil.SetBits(DTMFBytes[0xF], 7, 4, Convert.ToByte(data.GroupCode));

                    DTMFBytes[0x10] = ZentaRo.Utils.DataConvertUtil.SetBits(DTMFBytes[0x10], 1, 1, Convert.ToByte(data.IsEncodingEnable));
                    DTMFBytes[0x10] = ZentaRo.Utils.DataConvertUtil.SetBits(DTMFBytes[0x10], 0, 0, Convert.ToByte(data.IsDecodingEnable));
                }
                // 0xD648 = 0xD600 + 0x48.
                DTMFBytes.CopyTo(Allbytes, 0x00D648 + (modelNumber > 0 ? (modelNumber < 2 ? 0xC0 : 0x180) : 0x18));

                #endregion

                #region HA1UV_FM

                // The FM block is 0x16 bytes, and only the four-byte frequency at bytes 14 to 17
                // is written. It is scaled by a million like the channel frequencies.
                int FMMAXBytes = 0x16;
                byte[] FMBytes = SettingsByetes.Take(FMMAXBytes).ToArray();
                SettingsByetes = SettingsByetes.Skip(FMMAXBytes).ToArray();

                List<HA1UV_FM> FMData = factoryData["HA1UV_FMData"] as List<HA1UV_FM>;
                if (FMData != null && FMData.Count > 0)
                {

                    byte[] FM = BitConverter.GetBytes(Convert.ToInt32(FMData.First().Frequency * 1000000));

                    FMBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(FMBytes, FM, 0x04, 14);
                }

                // 0xD706 = 0xD648 + 0xBE.
                FMBytes.CopyTo(Allbytes, 0xD706 + (modelNumber > 0 ? (modelNumber < 2 ? 0xC0 : 0x180) : 0x18));

                #endregion

                // Model 0 has no VFO-scan block, so for it this slice is neither cut nor written.
                if (modelNumber > 0)
                {
                    #region HA1UV_129
                    // The VFO-scan block is 0x14 bytes: flags in bytes 0 to 2, VHF start frequency
                    // at 3 to 6 and end frequency at 7 to 10.
                    int OneBytes = 0x14;
                    byte[] OneDataBytes = SettingsByetes.Take(OneBytes).ToArray();
                    SettingsByetes = SettingsByetes.Skip(OneBytes).ToArray();


                    List<HA1UV_VFOScan> HA1UV_VFOScanDatas = factoryData["HA1UV_VFOScanData"] as List<HA1UV_VFOScan>;
                    if (HA1UV_VFOScanDatas != null && HA1UV_VFOScanDatas.Count > 0)
                    {
                        HA1UV_VFOScan data = HA1UV_VFOScanDatas.First();

                        OneDataBytes[0] = ZentaRo.Utils.DataConvertUtil.SetBits(OneDataBytes[0], 3, 0, Convert.ToByte(data.ScanStayConditions));
                        OneDataBytes[0] = ZentaRo.Utils.DataConvertUtil.SetBits(OneDataBytes[0], 7, 4, Convert.ToByte(data.SpecifyTransmitChannel));

                        OneDataBytes[1] = ZentaRo.Utils.DataConvertUtil.SetBits(OneDataBytes[1], 7, 4, Convert.ToByte(data.HangTime));
                        OneDataBytes[1] = ZentaRo.Utils.DataConvertUtil.SetBits(OneDataBytes[1], 3, 3, Convert.ToByte(data.IsTalkback));
                        OneDataBytes[1] = ZentaRo.Utils.DataConvertUtil.SetBits(OneDataBytes[1], 2, 2, Convert.ToByte(data.ScanStartCondition));

                        OneDataBytes[2] = (byte)data.ScanMode.GetValueOrDefault();

                        // A null frequency is stored as 0. Other values use the same nFre scaling
                        // and Int32 range as the channel frequencies.
                        byte[] VHFFreq_Start = BitConverter.GetBytes(Convert.ToInt32((data.VHFFreq_Start == null ? 0 : data.VHFFreq_Start) * nFre));
                        OneDataBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(OneDataBytes, VHFFreq_Start, 0x04, 3);

                        byte[] VHFFreq_End = BitConverter.GetBytes(Convert.ToInt32((data.VHFFreq_End == null ? 0 : data.VHFFreq_End) * nFre));
                        OneDataBytes = ZentaRo.Utils.DataConvertUtil.CopyModifyToTotal(OneDataBytes, VHFFreq_End, 0x04, 7);
                    }

                    // 0xD71C = 0xD706 + 0x16. Inside this branch the model is 1 or 2, so only the
                    // 0xC0 and 0x180 addends apply, giving 0xD7DC or 0xD89C.
                    OneDataBytes.CopyTo(Allbytes, 0xD71C + (modelNumber > 0 ? (modelNumber < 2 ? 0xC0 : 0x180) : 0xD8));


                    #endregion
                }
            }
            catch (Exception e)
            {
                // Only logs the exception text. The method then returns normally, and the caller
                // is not told that blocks were skipped.
                LogsUtil.Info(e.ToString());

            }
        }
    }
}

/*
 * Rebuilds the byte image Allbytes from the HA1UV model objects in HA1UV_Table, one section at a
 * time in rising address order: header, parameters, settings, zones, channels, scan lists, VFO
 * scans, emergency alarms, FM, DTMF and NOAA. Each section copies a fixed-length slice out of
 * Allbytes, patches fields at fixed offsets through DataConvertUtil, and copies the slice back to
 * the same offset, so bytes that are never patched keep their earlier values. A mode value
 * computed from the SofawareVer string picks the zone and scan layouts used later. The channel
 * list truncated in the channel section is the one that scan and emergency lookups then search.
 * Normalized values are also written back into the settings and channel models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Channels;
using Newtonsoft.Json;
using System.Reflection.PortableExecutable;
using CpsHelper.Abstract;
using ZentaRo.Utils;
using ZentaRo.Model;
using ZentaRo.Model.Spec;

namespace CpsHelper.Spec
{
    public partial class HA1UVCps : ICps
    {
        /// <summary>
        /// Returns true only after every section has run. Because each slice is copied back as soon
        /// as its section finishes, a false return from the catch block can leave Allbytes partly
        /// rebuilt, so callers cannot treat it as unchanged.
        /// </summary>
        public bool GetAllInfor()
        {
            try
            {
                // Scale factor for frequencies. A model value is multiplied by it and rounded by
                // Convert.ToInt32 into a 32-bit integer, so 136.5 becomes 136500000. A product
                // outside the Int32 range throws OverflowException, which ends the build in the
                // catch block.
                int constBaseUnit = 1000000;
                //#0000-0013
                if (HA1UV_Table == null ||
                    !HA1UV_Table.ContainsKey("HA1UV_ParaData") || !HA1UV_Table.ContainsKey("HA1UV_SettingsData") ||
                    !HA1UV_Table.ContainsKey("HA1UV_ZoneData") || !HA1UV_Table.ContainsKey("HA1UV_ChannelData") ||
                    !HA1UV_Table.ContainsKey("HA1UV_ScanData") || !HA1UV_Table.ContainsKey("HA1UV_EmerData") ||
                    !HA1UV_Table.ContainsKey("HA1UV_DTMFData") || !HA1UV_Table.ContainsKey("HA1UV_VFOScanData"))
                {
                    // Only these eight keys are checked up front. The FM and NOAA sections later
                    // read HA1UV_FMData and HA1UV_NOAAData directly.
                    return false;
                }
                // Header bytes 0..13: the ASCII tag RCDB goes into the first 4 bytes of the slice,
                // and the whole 14-byte slice is copied back to offset 0.
                byte[] blockA0_13 = Allbytes.Take(14).ToArray();
                byte[] tmp = System.Text.Encoding.ASCII.GetBytes("RCDB");
                DataConvertUtil.CopyModifyToTotal(blockA0_13, tmp, 4, 0).CopyTo(Allbytes, 0);
                //#0014-0081
                byte[] blockA14_81 = Allbytes.Skip(14).Take(68).ToArray();
                // The as-cast yields null when the entry is not an HA1UV_Para, and then the
                // parameter bytes 14..81 are not patched.
                HA1UV_Para? paraData = HA1UV_Table["HA1UV_ParaData"] as HA1UV_Para;
                if (paraData != null)
                {
                    // Slice-relative layout of bytes 14..81: machine code as a 32-byte field at 0,
                    // version as a 2-byte field at 32, serial as a 16-byte field at 34, start and
                    // end frequency as 4 bytes each at 50 and 54, and sale area as the whole of
                    // byte 59 (absolute 73). Each call passes a field width and a slice offset.
                    byte[] tempMachineCode = System.Text.Encoding.ASCII.GetBytes(paraData.MachineCode);
                    blockA14_81 = DataConvertUtil.CopyModifyToTotal(blockA14_81, tempMachineCode, 32, 0);
                    // Every V and every dot is removed before encoding, so a FirmwareVersion of
                    // V1.2 becomes the ASCII text 12 in the 2-byte field.
                    byte[] tempVer = System.Text.Encoding.ASCII.GetBytes(paraData.FirmwareVersion.Replace("V", "").Replace(".", ""));
                    blockA14_81 = DataConvertUtil.CopyModifyToTotal(blockA14_81, tempVer, 2, 32);
                    byte[] tempSerial = System.Text.Encoding.ASCII.GetBytes(paraData.SerialNumber);
                    blockA14_81 = DataConvertUtil.CopyModifyToTotal(blockA14_81, tempSerial, 16, 34);
                    // BitConverter emits the four bytes of the scaled integer in the platform's
                    // byte order, which is little-endian on common .NET targets.
                    byte[] tempFreStart = BitConverter.GetBytes(Convert.ToInt32(paraData.FrequencyStart * constBaseUnit));
                    blockA14_81 = DataConvertUtil.CopyModifyToTotal(blockA14_81, tempFreStart, 4, 50);
                    byte[] tempFreEnd = BitConverter.GetBytes(Convert.ToInt32(paraData.FrequencyEnd * constBaseUnit));
                    blockA14_81 = DataConvertUtil.CopyModifyToTotal(blockA14_81, tempFreEnd, 4, 54);
                    // Convert.ToByte throws for values above 255, and that aborts the whole build
                    // through the outer catch.
                    blockA14_81[59] = DataConvertUtil.SetBits(blockA14_81[59], 7, 0, Convert.ToByte(paraData.SaleArea));
                    // The parameter slice is copied back only inside the null check, so absent
                    // parameter data leaves bytes 14..81 as they were read.
                    blockA14_81.CopyTo(Allbytes, 14);
                }
                //#0082-0091
                int tailEliminationMode = 2;
                if (!string.IsNullOrEmpty(paraData.SofawareVer) && paraData.SofawareVer.Length > 1 && paraData.SofawareVer.StartsWith("V"))
                {
                    // Substring(1) drops the leading V. Only the first four parts are parsed, so
                    // any extra parts are ignored.
                    string[] ver = paraData.SofawareVer.Substring(1).Split('.');
                    if (ver.Length >= 4)
                    {
                        if (int.TryParse(ver[0], out int v1) &&
                            int.TryParse(ver[1], out int v2) &&
                            int.TryParse(ver[2], out int v3) &&
                            int.TryParse(ver[3], out int v4))
                        {
                            if (v1 == 1 && v2 <= 1 && v3 <= 10)
                            {
                                tailEliminationMode = 0;
                            }
                            else if (v1 == 1 && v2 == 1 && v3 < 13)
                            {
                                tailEliminationMode = 1;
                            }
                        }
                    }
                }
                // Bytes 82..91 are built from a fresh zeroed array rather than sliced from
                // Allbytes, so only byte 1 (absolute 83) can differ from zero: 0 for mode 0, 2 for
                // mode 1 and 3 for mode 2.
                byte[] blockA82_91 = new byte[10];
                if (tailEliminationMode == 1)
                {
                    blockA82_91[1] = 2;
                }
                else if (tailEliminationMode == 2)
                {
                    blockA82_91[1] = 3;
                }
                // This block is copied to absolute 82 whether or not parameter data was present.
                blockA82_91.CopyTo(Allbytes, 82);
                //#0092-0191
                List<HA1UV_Channel>? channelList = HA1UV_Table["HA1UV_ChannelData"] as List<HA1UV_Channel>;
                // Both lists are read before the settings block because band A and band B zone and
                // channel numbers are resolved against them. At this point they are not yet cut
                // down as they are in the zone and channel sections below.
                List<HA1UV_Zone>? zoneList = HA1UV_Table["HA1UV_ZoneData"] as List<HA1UV_Zone>;
                byte[] blockA92_191 = Allbytes.Skip(92).Take(100).ToArray();
                // Settings occupy absolute bytes 92..191. Every offset below is relative to this
                // 100-byte slice.
                HA1UV_Settings? settingsData = HA1UV_Table["HA1UV_SettingsData"] as HA1UV_Settings;
                if (settingsData != null)
                {
                    // Passwords are UTF-8 encoded into 8-byte fields at slice offsets 0, 8 and 16.
                    byte[] tempPwdVfo = System.Text.Encoding.UTF8.GetBytes(settingsData.Password_ReadFrequency);
                    blockA92_191 = DataConvertUtil.CopyModifyToTotal(blockA92_191, tempPwdVfo, 8, 0);
                    byte[] tempPwdVfo2 = System.Text.Encoding.UTF8.GetBytes(settingsData.Password_ReadFrequency);
                    blockA92_191 = DataConvertUtil.CopyModifyToTotal(blockA92_191, tempPwdVfo2, 8, 8);
                    byte[] tempPwdSet = System.Text.Encoding.UTF8.GetBytes(settingsData.Password_StartFrequency);
                    blockA92_191 = DataConvertUtil.CopyModifyToTotal(blockA92_191, tempPwdSet, 8, 16);
                    // Two 4-bit values share byte 25: BatteryDelayTime in bits 7..4 and
                    // BatteryMode in bits 3..0, as given by the bit-range arguments passed to
                    // SetBits.
                    blockA92_191[25] = DataConvertUtil.SetBits(blockA92_191[25], 7, 4, Convert.ToByte(settingsData.BatteryDelayTime));
                    blockA92_191[25] = DataConvertUtil.SetBits(blockA92_191[25], 3, 0, Convert.ToByte(settingsData.BatteryMode));
                    // Bytes 26..31 hold the short-press and long-press assignments for the keys
                    // TK, SK1 and SK2, one whole byte each.
                    blockA92_191[26] = DataConvertUtil.SetBits(blockA92_191[26], 7, 0, Convert.ToByte(settingsData.ShortPress_TK));
                    blockA92_191[27] = DataConvertUtil.SetBits(blockA92_191[27], 7, 0, Convert.ToByte(settingsData.LongPress_TK));
                    blockA92_191[28] = DataConvertUtil.SetBits(blockA92_191[28], 7, 0, Convert.ToByte(settingsData.ShortPress_SK1));
                    blockA92_191[29] = DataConvertUtil.SetBits(blockA92_191[29], 7, 0, Convert.ToByte(settingsData.LongPress_SK1));
                    blockA92_191[30] = DataConvertUtil.SetBits(blockA92_191[30], 7, 0, Convert.ToByte(settingsData.ShortPress_SK2));
                    blockA92_191[31] = DataConvertUtil.SetBits(blockA92_191[31], 7, 0, Convert.ToByte(settingsData.LongPress_SK2));
                    // Byte 33 packs single-bit lock flags into bits 7, 6, 5, 1 and 0. Bits 4..2
                    // keep the value that was read.
                    blockA92_191[33] = DataConvertUtil.SetBits(blockA92_191[33], 7, 7, Convert.ToByte(settingsData.IsChannelKnobLock));
                    blockA92_191[33] = DataConvertUtil.SetBits(blockA92_191[33], 6, 6, Convert.ToByte(settingsData.IsSideKeyLock));
                    blockA92_191[33] = DataConvertUtil.SetBits(blockA92_191[33], 5, 5, Convert.ToByte(settingsData.IsPanelLock));
                    blockA92_191[33] = DataConvertUtil.SetBits(blockA92_191[33], 1, 1, Convert.ToByte(settingsData.KeyLockMode));
                    blockA92_191[33] = DataConvertUtil.SetBits(blockA92_191[33], 0, 0, Convert.ToByte(settingsData.IsKeyLock));
                    blockA92_191[34] = DataConvertUtil.SetBits(blockA92_191[34], 1, 0, Convert.ToByte(settingsData.StunMode));
                    // Byte 35 holds the prompt and tone flags in bits 7, 6, 5 and 2.
                    blockA92_191[35] = DataConvertUtil.SetBits(blockA92_191[35], 7, 7, Convert.ToByte(settingsData.IsVoicePrompts));
                    blockA92_191[35] = DataConvertUtil.SetBits(blockA92_191[35], 6, 6, Convert.ToByte(settingsData.IsTouchTone));
                    blockA92_191[35] = DataConvertUtil.SetBits(blockA92_191[35], 5, 5, Convert.ToByte(settingsData.IsTransmissionEndTone));
                    blockA92_191[35] = DataConvertUtil.SetBits(blockA92_191[35], 2, 2, Convert.ToByte(settingsData.IsRogerBeep));
                    // Band A zone at slice offset 36. The stored number is kept only when a zone
                    // with that ZoneSheetIndex exists. Otherwise the model itself is overwritten
                    // with 4095 and that value is written, so both later code and the caller see
                    // the fallback. Only the first two bytes from BitConverter are copied.
                    if (settingsData.BandA_SpecifyZone != null && zoneList != null && zoneList != null && zoneList.Any(l => l.ZoneSheetIndex.Equals(settingsData?.BandA_SpecifyZone)))
                    {
                        Array.Copy(BitConverter.GetBytes(settingsData.BandA_SpecifyZone.Value), 0, blockA92_191, 36, 2);
                    }
                    else
                    {
                        settingsData.BandA_SpecifyZone = 4095;
                        Array.Copy(BitConverter.GetBytes(settingsData.BandA_SpecifyZone.Value), 0, blockA92_191, 36, 2);
                    }
                    // BandA_PowerOn goes into bits 7..4 of byte 37.
                    blockA92_191[37] = DataConvertUtil.SetBits(blockA92_191[37], 7, 4, Convert.ToByte(settingsData.BandA_PowerOn));
                    // The band A channel at offset 38 is resolved in one of two ways. With a real
                    // zone, the value is the position of BandA_SpecifyChannel among the
                    // channelList entries whose ChNum appears in that zone's ZoneChannelList, in
                    // channelList order. For example, a zone listing 5, 7 and 9 with channel 7
                    // selected yields 1. Every other case in this branch writes 0.
                    if (settingsData.BandA_SpecifyZone != 4095)
                    {
                        // Find cannot miss here, because reaching this point means the same
                        // ZoneSheetIndex test succeeded above and zoneList has not changed since.
                        HA1UV_Zone zoneItem = zoneList.Find(l => l.ZoneSheetIndex.Equals(settingsData.BandA_SpecifyZone));
                        if (zoneItem.ZoneChannelList != null && zoneItem.ZoneChannelList.Count > 0 && channelList != null)
                        {
                            // The zone lookup runs only when at least one channel has a ChNum
                            // above 2. Otherwise 0 is written.
                            if (channelList.Any(l => l.ChNum > 2))
                            {
                                if (channelList.Any(l => zoneItem.ZoneChannelList.Any(k => k.Equals(l.ChNum))))
                                {
                                    List<HA1UV_Channel> tmpChannelBandA = channelList.FindAll(l => zoneItem.ZoneChannelList.Any(k => k.Equals(l.ChNum)));

                                    if (tmpChannelBandA.Any(l => l.ChNum.Equals(settingsData.BandA_SpecifyChannel)))
                                    {
                                        DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(tmpChannelBandA.FindIndex(l => l.ChNum.Equals(settingsData.BandA_SpecifyChannel))), 2, 38);
                                    }
                                    else
                                    {
                                        DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(0), 2, 38);
                                    }
                                }
                                else
                                {
                                    if (zoneItem.ZoneChannelList == null || zoneItem.ZoneChannelList.Count == 0)
                                    {
                                        settingsData.BandA_SpecifyZone = 4095;
                                    }
                                    DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(0), 2, 38);
                                }
                            }
                            else
                            {
                                DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(0), 2, 38);
                            }
                        }
                        else
                        {
                            DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(0), 2, 38);
                        }
                    }
                    else
                    {
                        // Without a zone, the channel is matched by ChannelSheetIndex, and its
                        // list position is lowered by 3 when it is 3 or more. Position 5 writes 2,
                        // while positions 0..2 are written unchanged.
                        if (settingsData.BandA_SpecifyChannel != null && channelList != null && channelList.Any(l => l.ChannelSheetIndex.Equals(settingsData.BandA_SpecifyChannel)))
                        {
                            int recordIndex = channelList.FindIndex(l => l.ChannelSheetIndex.Equals(settingsData.BandA_SpecifyChannel));
                            DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(recordIndex >= 3 ? recordIndex - 3 : recordIndex), 2, 38);
                        }
                        else
                        {
                            DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(0), 2, 38);
                        }
                    }
                    // Bytes 67 and 71 take MIC and the menu exit delay as whole bytes. Byte 72
                    // takes the VOX threshold and VOX delay as its high and low nibbles.
                    blockA92_191[67] = DataConvertUtil.SetBits(blockA92_191[67], 7, 0, Convert.ToByte(settingsData.MIC));
                    blockA92_191[71] = DataConvertUtil.SetBits(blockA92_191[71], 7, 0, Convert.ToByte(settingsData.MenuExitDelayTime));
                    blockA92_191[72] = DataConvertUtil.SetBits(blockA92_191[72], 7, 4, Convert.ToByte(settingsData.Vox_Threshold));
                    blockA92_191[72] = DataConvertUtil.SetBits(blockA92_191[72], 3, 0, Convert.ToByte(settingsData.Vox_DelayTime));
                    // BandSelection sets bits 5 and 4 of byte 73 and also overwrites BandIndex in
                    // the model. A value of 0 gives bit4=1, bit5=0 and BandIndex 0. A value of 2
                    // gives both bits 1 and BandIndex 0. A value of 3 gives both bits 1 and
                    // BandIndex 1. Any other value, such as 1, gives bit5=1, bit4=0 and BandIndex
                    // 1.
                    if (settingsData.BandSelection == 0 || settingsData.BandSelection == 2)
                    {
                        blockA92_191[73] = DataConvertUtil.SetBits(blockA92_191[73], 4, 4, Convert.ToByte(1));
                        if (settingsData.BandSelection == 2)
                        {
                            blockA92_191[73] = DataConvertUtil.SetBits(blockA92_191[73], 5, 5, Convert.ToByte(1));
                        }
                        else
                        {
                            blockA92_191[73] = DataConvertUtil.SetBits(blockA92_191[73], 5, 5, Convert.ToByte(0));
                        }
                        settingsData.BandIndex = 0;
                    }
                    else
                    {
                        blockA92_191[73] = DataConvertUtil.SetBits(blockA92_191[73], 5, 5, Convert.ToByte(1));
                        if (settingsData.BandSelection == 3)
                        {
                            blockA92_191[73] = DataConvertUtil.SetBits(blockA92_191[73], 4, 4, Convert.ToByte(1));
                        }
                        else
                        {
                            blockA92_191[73] = DataConvertUtil.SetBits(blockA92_191[73], 4, 4, Convert.ToByte(0));
                        }
                        settingsData.BandIndex = 1;
                    }
                    // BandIndex must be assigned above before it is packed into bits 3..2.
                    // ChannelDisplay fills bits 1..0.
                    blockA92_191[73] = DataConvertUtil.SetBits(blockA92_191[73], 3, 2, Convert.ToByte(settingsData.BandIndex));
                    blockA92_191[73] = DataConvertUtil.SetBits(blockA92_191[73], 1, 0, Convert.ToByte(settingsData.ChannelDisplay));
                    // Band B repeats the band A logic at offsets 74 and 76, with the same 4095
                    // fallback written back into the model.
                    if (settingsData.BandB_SpecifyZone != null && zoneList != null && zoneList != null && zoneList.Any(l => l.ZoneSheetIndex.Equals(settingsData?.BandB_SpecifyZone)))
                    {
                        Array.Copy(BitConverter.GetBytes(settingsData.BandB_SpecifyZone.Value), 0, blockA92_191, 74, 2);
                    }
                    else
                    {
                        settingsData.BandB_SpecifyZone = 4095;
                        Array.Copy(BitConverter.GetBytes(settingsData.BandB_SpecifyZone.Value), 0, blockA92_191, 74, 2);
                    }
                    blockA92_191[75] = DataConvertUtil.SetBits(blockA92_191[75], 7, 4, Convert.ToByte(settingsData.BandB_PowerOn));
                    if (settingsData.BandB_SpecifyZone != 4095)
                    {
                        // The zone is found again by ZoneSheetIndex. A zone without channels, or
                        // one whose channels are absent from channelList, writes 0.
                        HA1UV_Zone zoneItem = zoneList.Find(l => l.ZoneSheetIndex.Equals(settingsData.BandB_SpecifyZone));
                        if (zoneItem.ZoneChannelList != null && zoneItem.ZoneChannelList.Count > 0 && channelList != null)
                        {
                            if (channelList.Any(l => l.ChNum > 2))
                            {
                                if (channelList.Any(l => zoneItem.ZoneChannelList.Any(k => k.Equals(l.ChNum))))
                                {
                                    List<HA1UV_Channel> tmpChannelBandB = channelList.FindAll(l => zoneItem.ZoneChannelList.Any(k => k.Equals(l.ChNum)));
                                    if (tmpChannelBandB.Any(l => l.ChNum.Equals(settingsData.BandB_SpecifyChannel)))
                                    {
                                        DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(tmpChannelBandB.FindIndex(l => l.ChNum.Equals(settingsData.BandB_SpecifyChannel))), 2, 76);
                                    }
                                    else
                                    {
                                        // When the selected channel is not in the zone, the
                                        // model's BandB_SpecifyChannel is moved to the first
                                        // channel of the filtered list. This matches the position
                                        // 0 written next.
                                        settingsData.BandB_SpecifyChannel = tmpChannelBandB.First().ChNum;
                                        DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(0), 2, 76);
                                    }
                                }
                                else
                                {
                                    if (zoneItem.ZoneChannelList == null || zoneItem.ZoneChannelList.Count == 0)
                                    {
                                        settingsData.BandB_SpecifyZone = 4095;
                                    }
                                    DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(0), 2, 76);
                                }
                            }
                            else
                            {
                                DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(0), 2, 76);
                            }
                        }
                        else
                        {
                            DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(0), 2, 76);
                        }
                    }
                    else
                    {
                        // This uses the same position shift as band A: a ChannelSheetIndex found
                        // at list position 4 writes 1.
                        if (settingsData.BandB_SpecifyChannel != null && channelList != null && channelList.Any(l => l.ChannelSheetIndex.Equals(settingsData.BandB_SpecifyChannel)))
                        {
                            int recordIndex = channelList.FindIndex(l => l.ChannelSheetIndex.Equals(settingsData.BandB_SpecifyChannel));
                            DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(recordIndex >= 3 ? recordIndex - 3 : recordIndex), 2, 76);
                        }
                        else
                        {
                            DataConvertUtil.CopyModifyToTotal(blockA92_191, DataConvertUtil.NumToDoubleBytes(0), 2, 76);
                        }
                    }
                    // FreStep is read with .Value, which throws InvalidOperationException when it
                    // is null and so ends the build with false.
                    byte[] tempFreStep = DataConvertUtil.NumToDoubleBytes(settingsData.FreStep.Value);
                    blockA92_191 = DataConvertUtil.CopyModifyToTotal(blockA92_191, tempFreStep, 2, 82);
                    // Bytes 85..90 hold the backlight brightness and time nibbles, then the NOAA
                    // channel, call tone, per-band channel-type bits 1 and 0, spread spectrum mode
                    // and region.
                    blockA92_191[85] = DataConvertUtil.SetBits(blockA92_191[85], 7, 4, Convert.ToByte(settingsData.BacklightBrightness));
                    blockA92_191[85] = DataConvertUtil.SetBits(blockA92_191[85], 3, 0, Convert.ToByte(settingsData.BacklightTime));
                    blockA92_191[86] = DataConvertUtil.SetBits(blockA92_191[86], 7, 0, Convert.ToByte(settingsData.NOAAChannel));
                    blockA92_191[87] = DataConvertUtil.SetBits(blockA92_191[87], 7, 0, Convert.ToByte(settingsData.CallTone));
                    blockA92_191[88] = DataConvertUtil.SetBits(blockA92_191[88], 1, 1, Convert.ToByte(settingsData.BandB_ChannelType));
                    blockA92_191[88] = DataConvertUtil.SetBits(blockA92_191[88], 0, 0, Convert.ToByte(settingsData.BandA_ChannelType));
                    blockA92_191[89] = DataConvertUtil.SetBits(blockA92_191[89], 7, 0, Convert.ToByte(settingsData.SpreadSpectrumMode));
                    blockA92_191[90] = DataConvertUtil.SetBits(blockA92_191[90], 7, 0, Convert.ToByte(settingsData.Region));
                    // Byte 91 packs TailElimination into bits 7..1 and the switch into bit 0. A
                    // null TailElimination becomes 0, and a null or false switch becomes 0.
                    blockA92_191[91] = DataConvertUtil.SetBits(blockA92_191[91], 7, 1, Convert.ToByte(settingsData.TailElimination.GetValueOrDefault()));
                    blockA92_191[91] = DataConvertUtil.SetBits(blockA92_191[91], 0, 0, Convert.ToByte(settingsData.TailEliminationSwitch == true ? 1 : 0));
                    // Bytes 92..95 (absolute 184..187) are cast directly instead of going through
                    // Convert.ToByte, and null values become 0 through GetValueOrDefault.
                    blockA92_191[92] = (byte)settingsData.SingleTone.GetValueOrDefault();
                    blockA92_191[93] = (byte)settingsData.ScanList.GetValueOrDefault();
                    blockA92_191[94] = (byte)settingsData.BatteryDisplayMode.GetValueOrDefault();
                    blockA92_191[95] = (byte)settingsData.TxOrRxDisplay.GetValueOrDefault();
                    // The settings slice is copied back only when settingsData is non-null, so a
                    // missing or mistyped entry leaves bytes 92..191 untouched.
                    blockA92_191.CopyTo(Allbytes, 92);
                }
                //#0192-3393
                byte[] blockA192_3393 = Allbytes.Skip(192).Take(3202).ToArray();
                // Zone section, absolute 192..3393 (3202 bytes). It holds a 2-byte count at 0, a
                // table of 2-byte ZoneSheetIndex entries from offset 2, and fixed-size zone
                // records from channelZoneStart. Records are placed by ZoneSheetIndex, not by list
                // position.
                if (zoneList != null)
                {
                    // The mode chooses the geometry. Modes 0 and 1 use 64 zones of 16 channels
                    // with a 48-byte record (16 header bytes plus 16 x 2); records start at 64*2+2
                    // = 130 and end at 130 + 64*48 = 3202. Mode 2 uses 16 zones of 64 channels
                    // with a 144-byte record (16 plus 64 x 2); records start at 34 and end at 34 +
                    // 16*144 = 2338.
                    int channelZoneIndex = 64;
                    int channelZoneCount = 16;
                    int channelZoneNameLength = 48;
                    if (tailEliminationMode == 2)
                    {
                        channelZoneIndex = 16;
                        channelZoneCount = 64;
                        channelZoneNameLength = 144;
                    }

                    int channelZoneStart = channelZoneIndex * 2 + 2;
                    // Zones beyond the slot count are dropped before the count is written, so the
                    // count never exceeds channelZoneIndex.
                    zoneList = zoneList.Take(channelZoneIndex).ToList();
                    byte[] tempIndexNum = DataConvertUtil.NumToDoubleBytes(zoneList.Count);
                    blockA192_3393 = DataConvertUtil.CopyModifyToTotal(blockA192_3393, tempIndexNum, 2, 0);

                    // Writes 0xFF 0xFF into index slots from channelZoneIndex down to
                    // zoneList.Count. The loop below then overwrites slots 0..Count-1 with real
                    // zones. With mode 2 and 3 zones, i runs from 16 down to 3 and writes offsets
                    // 34 down to 8.
                    for (int i = channelZoneIndex; i >= zoneList.Count; i--)
                    {
                        byte[] zoneNumb = { 0xFF, 0xFF };
                        blockA192_3393 = DataConvertUtil.CopyModifyToTotal(blockA192_3393, zoneNumb, 2, i * 2 + 2);
                    }

                    for (int i = 0; i < zoneList.Count; i++)
                    {
                        byte[] tempTransZoneIndex = DataConvertUtil.NumToDoubleBytes(zoneList[i].ZoneSheetIndex);
                        blockA192_3393 = DataConvertUtil.CopyModifyToTotal(blockA192_3393, tempTransZoneIndex, 2, i * 2 + 2);

                        //chanelzone name
                        int nameOfset = zoneList[i].ZoneSheetIndex * channelZoneNameLength;
                        // Each zone record has a 12-byte UTF-8 name at +0, a 2-byte channel count
                        // at +14 and channel references from +16. In mode 2, a zone with
                        // ZoneSheetIndex 2 starts at 34 + 2*144 = 322.
                        byte[] tempZoneName = System.Text.Encoding.UTF8.GetBytes(zoneList[i].ZoneSheetName);
                        blockA192_3393 = DataConvertUtil.CopyModifyToTotal(blockA192_3393, tempZoneName, 12, channelZoneStart + nameOfset);

                        //chanelzone channels
                        List<int> zoneChs = new List<int>();
                        // Zone channels are the ZoneChannelList entries that match some ChNum in
                        // channelList, kept in ZoneChannelList order. If none match, a single
                        // channel 3 is used when any channel has a ChannelSheetIndex of 3 or more;
                        // otherwise the zone gets no channels.
                        if (zoneList[i] != null && zoneList[i].ZoneChannelList != null && zoneList[i].ZoneChannelList.Count > 0 &&
                            zoneList[i].ZoneChannelList.Any(l => channelList.Any(k => k.ChNum.Equals(l))))
                        {
                            zoneChs = zoneList[i].ZoneChannelList.FindAll(l => channelList.Any(k => k.ChNum.Equals(l)));
                        }
                        else
                        {
                            if (channelList != null && channelList.Count(l => l.ChannelSheetIndex >= 3) > 0)
                            {
                                zoneChs = new List<int> { 3 };
                            }
                        }
                        // Every one of the channelZoneCount slots is written, real references
                        // first and 0xFF 0xFF after them, so references left in the earlier image
                        // do not survive in the record.
                        for (int j = 0; j < channelZoneCount; j++)
                        {
                            if (j < zoneChs.Count)
                            {
                                // The stored reference comes from the channel's position in
                                // channelList. Positions below 3 become 3; this includes -1 for a
                                // fallback channel 3 with no matching ChNum. Other positions are
                                // kept when some channel has ChannelSheetIndex 2 and raised by 1
                                // when none does. Example: position 6 with no sheet index 2 writes
                                // 7.
                                int idx = channelList.FindIndex(l => l.ChNum.Equals(zoneChs[j]));
                                byte[] tmpChsByte = DataConvertUtil.NumToDoubleBytes(idx < 3 ? 3 : channelList.Any(l => l.ChannelSheetIndex == 2) ? idx : idx + 1);
                                blockA192_3393 = DataConvertUtil.CopyModifyToTotal(blockA192_3393, tmpChsByte, 2, j * 2 + channelZoneStart + 16 + nameOfset);
                            }
                            else
                            {
                                byte[] zoneNumb = { 0xFF, 0xFF };
                                blockA192_3393 = DataConvertUtil.CopyModifyToTotal(blockA192_3393, zoneNumb, 2, j * 2 + channelZoneStart + 16 + nameOfset);
                            }
                        }
                        // The count at +14 is zoneChs.Count taken after filtering, so
                        // ZoneChannelList entries without a matching channel are not counted.
                        byte[] tmpChannelNumByte = DataConvertUtil.NumToDoubleBytes(zoneChs.Count);
                        blockA192_3393 = DataConvertUtil.CopyModifyToTotal(blockA192_3393, tmpChannelNumByte, 2, channelZoneStart + 14 + nameOfset);
                    }
                    // The zone slice is copied back only when zoneList is non-null, after every
                    // zone is written.
                    blockA192_3393.CopyTo(Allbytes, 192);
                }
                //#3394-46529
                byte[] blockA3394_46529 = Allbytes.Skip(3394).Take(43136).ToArray();
                // Channel section, absolute 3394..46529 (43136 bytes). It holds a count at 0, a
                // 2-byte index table from offset 2, and 40-byte records from 2056 placed by
                // ChannelSheetIndex. The sizes fit 1027 channels: 2 + 1027*2 = 2056 and 2056 +
                // 1027*40 = 43136.
                if (channelList != null)
                {
                    // Reassigning channelList here means the scan and emergency sections below
                    // search only these first 1027 channels, so the list positions written there
                    // refer to this truncated list.
                    channelList = channelList.Take(1027).ToList();
                    byte[] tempIndexNum = DataConvertUtil.NumToDoubleBytes(channelList.Count);
                    blockA3394_46529 = DataConvertUtil.CopyModifyToTotal(blockA3394_46529, tempIndexNum, 2, 0);

                    for (int i = channelList.Count - 1; i >= channelList.Count(); i--)
                    {
                        byte[] zoneNumb = { 0xFF, 0xFF };
                        blockA3394_46529 = DataConvertUtil.CopyModifyToTotal(blockA3394_46529, zoneNumb, 2, i * 2 + 2);
                    }

                    for (int i = 0; i < channelList.Count(); i++)
                    {
                        // Each channel has its own try block. An exception, for example from
                        // Convert.ToByte on an out-of-range field or from an octal parse that
                        // meets the digit 8 or 9, skips the rest of that channel. The bytes
                        // already written for it stay, and the loop goes on with the next channel.
                        try
                        {
                            int channelIndex = channelList[i].ChannelSheetIndex;
                            byte[] tempTransZoneIndex = DataConvertUtil.NumToDoubleBytes(channelIndex);
                            // Index table position: slot i when any channel has ChannelSheetIndex
                            // 2 or this channel's index is below 3; otherwise slot i+1. Example:
                            // with no sheet index 2, the channel at i=2 with sheet index 5 goes to
                            // offset (2+1)*2+2 = 8.
                            blockA3394_46529 = DataConvertUtil.CopyModifyToTotal(blockA3394_46529, tempTransZoneIndex, 2, channelList.Any(l => l.ChannelSheetIndex == 2) ? i * 2 + 2 : (channelIndex < 3) ? i * 2 + 2 : (i + 1) * 2 + 2);
                            int channelIndexOfset = 40 * channelIndex;
                            // Sheet index 1 also writes the value 2 into index slot 2 (offset 6)
                            // and the name VF0-2 into the record of sheet index 2, at 2056 + 2*40
                            // = 2136.
                            if (channelIndex == 1)
                            {
                                blockA3394_46529 = DataConvertUtil.CopyModifyToTotal(blockA3394_46529, DataConvertUtil.NumToDoubleBytes(2), 2, 6);
                                blockA3394_46529 = DataConvertUtil.CopyModifyToTotal(blockA3394_46529, System.Text.Encoding.UTF8.GetBytes("VF0-2"), 12, 2136);
                            }
                            // The record starts at 2056 + 40*ChannelSheetIndex. It holds the name
                            // at +0; bandwidth, power and tail elimination in bits 1..0, 3..2 and
                            // 5..4 of +15; receive and transmit frequency at +16 and +20; the
                            // receive tone at +24..+25; squelch at +26; and the transmit tone at
                            // +27..+28. Permission and time, option flags, scan, emergency and
                            // DTMF bytes follow at +29, +30, +32, +33 and +34.
                            byte[] tempZoneName = System.Text.Encoding.UTF8.GetBytes(channelList[i].ChannelSheetName);
                            blockA3394_46529 = DataConvertUtil.CopyModifyToTotal(blockA3394_46529, tempZoneName, 12, 2056 + channelIndexOfset);
                            blockA3394_46529[2071 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2071 + channelIndexOfset], 1, 0, Convert.ToByte(channelList[i].BandWidth));
                            blockA3394_46529[2071 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2071 + channelIndexOfset], 3, 2, Convert.ToByte(channelList[i].ChannelPower));
                            blockA3394_46529[2071 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2071 + channelIndexOfset], 5, 4, Convert.ToByte(channelList[i].TailElimination));
                            byte[] tempReciverFre = BitConverter.GetBytes(Convert.ToInt32(channelList[i].ReciverFre * constBaseUnit));
                            blockA3394_46529 = DataConvertUtil.CopyModifyToTotal(blockA3394_46529, tempReciverFre, 4, 2072 + channelIndexOfset);
                            byte[] tempLaunchFre = BitConverter.GetBytes(Convert.ToInt32(channelList[i].LaunchFre * constBaseUnit));
                            blockA3394_46529 = DataConvertUtil.CopyModifyToTotal(blockA3394_46529, tempLaunchFre, 4, 2076 + channelIndexOfset);
                            blockA3394_46529[2080 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2080 + channelIndexOfset], 5, 5, Convert.ToByte(channelList[i].ReciverTypeCode));
                            // ReciverValueType is derived from the text and written back into the
                            // model. Text starting with D and ending with N gives 2; text starting
                            // with D otherwise gives 3; null, empty or 0 gives 0; anything else
                            // gives 1. The type goes into bits 7..6 of byte +24, with
                            // ReciverTypeCode in bit 5.
                            channelList[i].ReciverValueType = !string.IsNullOrEmpty(channelList[i].ReciverValueIndex) && channelList[i].ReciverValueIndex.StartsWith("D") ? channelList[i].ReciverValueIndex.EndsWith("N") ? 2 : 3 : string.IsNullOrEmpty(channelList[i].ReciverValueIndex) || channelList[i].ReciverValueIndex == "0" ? 0 : 1;
                            blockA3394_46529[2080 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2080 + channelIndexOfset], 7, 6, Convert.ToByte(channelList[i].ReciverValueType));
                            if (Double.TryParse(channelList[i].ReciverValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", ""), out double tempReciver))
                            {
                                int tempReciverValue = channelList[i].ReciverValueType > 1 ? Convert.ToInt32(tempReciver.ToString(), 8) : Convert.ToInt32(tempReciver * 10);
                                blockA3394_46529[2080 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2080 + channelIndexOfset], 3, 0, (byte)((tempReciverValue >> 8) & 0x0f));
                                blockA3394_46529[2081 + channelIndexOfset] = (byte)(tempReciverValue & 0xff);
                            }
                            blockA3394_46529[2082 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2082 + channelIndexOfset], 7, 0, Convert.ToByte(channelList[i].SquelchLevel));
                            blockA3394_46529[2083 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2083 + channelIndexOfset], 5, 5, Convert.ToByte(channelList[i].LaunchTypeCode));
                            // The transmit tone uses the same classification, written back to
                            // LaunchValueType, and the same octal or times-ten encoding, at bytes
                            // +27 and +28.
                            channelList[i].LaunchValueType = !string.IsNullOrEmpty(channelList[i].LaunchValueIndex) && channelList[i].LaunchValueIndex.StartsWith("D") ? channelList[i].LaunchValueIndex.EndsWith("N") ? 2 : 3 : string.IsNullOrEmpty(channelList[i].LaunchValueIndex) || channelList[i].LaunchValueIndex == "0" ? 0 : 1;
                            blockA3394_46529[2083 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2083 + channelIndexOfset], 7, 6, Convert.ToByte(channelList[i].LaunchValueType));
                            if (Double.TryParse(channelList[i].LaunchValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", ""), out double tempLaunch))
                            {
                                int tempLaunchValue = channelList[i].LaunchValueType > 1 ? Convert.ToInt32(tempLaunch.ToString(), 8) : Convert.ToInt32(tempLaunch * 10);
                                blockA3394_46529[2083 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2083 + channelIndexOfset], 3, 0, (byte)((tempLaunchValue >> 8) & 0x0f));
                                blockA3394_46529[2084 + channelIndexOfset] = (byte)(tempLaunchValue & 0xff);
                            }
                            // Byte +29 holds LaunchPermissions in bits 7..6 and LaunchTime in bits
                            // 5..0, a 6-bit field covering 0..63.
                            blockA3394_46529[2085 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2085 + channelIndexOfset], 7, 6, Convert.ToByte(channelList[i].LaunchPermissions));
                            blockA3394_46529[2085 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2085 + channelIndexOfset], 5, 0, Convert.ToByte(channelList[i].LaunchTime));
                            // Byte +30 packs the VOX, companding and scramble flags into bits 7, 6
                            // and 5, and IsOffline_ReversalEnable into bits 4..3.
                            blockA3394_46529[2086 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2086 + channelIndexOfset], 7, 7, Convert.ToByte(channelList[i].IsVoxEnable));
                            blockA3394_46529[2086 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2086 + channelIndexOfset], 6, 6, Convert.ToByte(channelList[i].IsCompandingEnable));
                            blockA3394_46529[2086 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2086 + channelIndexOfset], 5, 5, Convert.ToByte(channelList[i].IsScrambleEnable));
                            blockA3394_46529[2086 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2086 + channelIndexOfset], 4, 3, Convert.ToByte(channelList[i].IsOffline_ReversalEnable));
                            // Byte +32 carries Auto_Scan in bit 7 and Scan_System in bits 6..0.
                            // Emer_System takes all of +33, and DTMF_System takes bits 3..0 of
                            // +34.
                            blockA3394_46529[2088 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2088 + channelIndexOfset], 7, 7, Convert.ToByte(channelList[i].Auto_Scan));
                            blockA3394_46529[2088 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2088 + channelIndexOfset], 6, 0, Convert.ToByte(channelList[i].Scan_System));
                            blockA3394_46529[2089 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2089 + channelIndexOfset], 7, 0, Convert.ToByte(channelList[i].Emer_System));
                            blockA3394_46529[2090 + channelIndexOfset] = DataConvertUtil.SetBits(blockA3394_46529[2090 + channelIndexOfset], 3, 0, Convert.ToByte(channelList[i].DTMF_System));
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }

                    // The channel slice is copied back after all channels, including any channel
                    // left half-written by a caught exception.
                    blockA3394_46529.CopyTo(Allbytes, 3394);
                }
                //#46530-50243
                int scanScanOfset = tailEliminationMode >= 1 ? 3618 : 3714;
                int scanChOfset = tailEliminationMode >= 1 ? 100 : 16;
                int scanNameOfset = tailEliminationMode >= 1 ? 34 : 130;
                byte[] blockA46530_50243 = Allbytes.Skip(46530).Take(scanScanOfset).ToArray();
                // At most 16 scan lists are written. Records are placed by ScanSheetIndex times
                // the record size, not by list position.
                List<HA1UV_Scan>? scanList = HA1UV_Table["HA1UV_ScanData"] as List<HA1UV_Scan>;
                if (scanList != null)
                {
                    List<HA1UV_Scan> scanSelectedList = scanList != null ? scanList.Take(16).ToList() : null;
                    if (scanSelectedList == null)
                    {
                        scanSelectedList = new List<HA1UV_Scan>();
                    }
                    byte[] tempIndexNum = DataConvertUtil.NumToDoubleBytes(scanSelectedList.Count);
                    blockA46530_50243 = DataConvertUtil.CopyModifyToTotal(blockA46530_50243, tempIndexNum, 2, 0);

                    // Marks index slots 1..16, at offsets 34 down to 4, with 0xFF 0xFF. The loop
                    // below overwrites the slots of real scans, including slot 0 at offset 2.
                    for (int i = 16; i > 0; i--)
                    {
                        byte[] zoneNumb = { 0xFF, 0xFF };
                        blockA46530_50243 = DataConvertUtil.CopyModifyToTotal(blockA46530_50243, zoneNumb, 2, i * 2 + 2);
                    }

                    // The counter is advanced at the end of the loop body instead of in the for
                    // header. The effect is the same.
                    for (int i = 0; i < scanSelectedList.Count;)
                    {
                        byte[] tempTransScanIndex = DataConvertUtil.NumToDoubleBytes(scanSelectedList[i].ScanSheetIndex);
                        blockA46530_50243 = DataConvertUtil.CopyModifyToTotal(blockA46530_50243, tempTransScanIndex, 2, i * 2 + 2);
                        //scan name
                        int nameOfset = scanSelectedList[i].ScanSheetIndex * (24 + scanChOfset * 2);
                        // The scan record starts at scanNameOfset + ScanSheetIndex * record size.
                        // It holds the name at +0; stay condition and transmit choice nibbles at
                        // +14; hang time nibble and talkback bit 3 at +15; the channel count at
                        // +16; the transmit channel at +17; priority channels at +19 and +21; the
                        // scan mode at +23; and channel slots from +24.
                        byte[] tempZoneName = System.Text.Encoding.UTF8.GetBytes(scanSelectedList[i].ScanSheetName);
                        blockA46530_50243 = DataConvertUtil.CopyModifyToTotal(blockA46530_50243, tempZoneName, 12, scanNameOfset + nameOfset);
                        blockA46530_50243[14 + scanNameOfset + nameOfset] = DataConvertUtil.SetBits(blockA46530_50243[14 + scanNameOfset + nameOfset], 3, 0, Convert.ToByte(scanSelectedList[i].ScanStayConditions));
                        blockA46530_50243[14 + scanNameOfset + nameOfset] = DataConvertUtil.SetBits(blockA46530_50243[14 + scanNameOfset + nameOfset], 7, 4, Convert.ToByte(scanSelectedList[i].SpecifyTransmitChannel));
                        blockA46530_50243[15 + scanNameOfset + nameOfset] = DataConvertUtil.SetBits(blockA46530_50243[15 + scanNameOfset + nameOfset], 7, 4, Convert.ToByte(scanSelectedList[i].HangTime));
                        blockA46530_50243[15 + scanNameOfset + nameOfset] = DataConvertUtil.SetBits(blockA46530_50243[15 + scanNameOfset + nameOfset], 3, 3, Convert.ToByte(scanSelectedList[i].IsTalkback));
                        // The transmit channel is the position, in the truncated channelList, of
                        // the channel whose ChNum matches. With no match it falls back to position
                        // 3 when the list has more than 3 channels, and to 0 otherwise.
                        int tranmitCh = channelList != null && scanSelectedList[i].TransmitChannel != null && channelList.Any(l => l.ChNum.Equals(scanSelectedList[i].TransmitChannel)) ? channelList.FindIndex(l => l.ChNum.Equals(scanSelectedList[i].TransmitChannel)) : channelList != null && channelList.Count > 3 ? 3 : 0;
                        byte[] tempTransmitChannel = DataConvertUtil.NumToDoubleBytes(tranmitCh);
                        blockA46530_50243 = DataConvertUtil.CopyModifyToTotal(blockA46530_50243, tempTransmitChannel, 2, 17 + scanNameOfset + nameOfset);
                        // An unmatched or null priority channel is written as 0xFFFF; a matched
                        // one is written as its position in channelList.
                        int priority1 = channelList != null && scanSelectedList[i].PriorityChannel1 != null && channelList.Any(l => l.ChNum.Equals(scanSelectedList[i].PriorityChannel1)) ? channelList.FindIndex(l => l.ChNum.Equals(scanSelectedList[i].PriorityChannel1)) : 0xFFFF;
                        byte[] tempPriCh1 = DataConvertUtil.NumToDoubleBytes(priority1 < 0 ? 3 : priority1);
                        blockA46530_50243 = DataConvertUtil.CopyModifyToTotal(blockA46530_50243, tempPriCh1, 2, 19 + scanNameOfset + nameOfset);
                        int priority2 = channelList != null && scanSelectedList[i].PriorityChannel2 != null && channelList.Any(l => l.ChNum.Equals(scanSelectedList[i].PriorityChannel2)) ? channelList.FindIndex(l => l.ChNum.Equals(scanSelectedList[i].PriorityChannel2)) : 0xFFFF;
                        byte[] tempPriCh2 = DataConvertUtil.NumToDoubleBytes(priority2 < 0 ? 3 : priority2);
                        blockA46530_50243 = DataConvertUtil.CopyModifyToTotal(blockA46530_50243, tempPriCh2, 2, 21 + scanNameOfset + nameOfset);
                        blockA46530_50243[23 + scanNameOfset + nameOfset] = DataConvertUtil.SetBits(blockA46530_50243[23 + scanNameOfset + nameOfset], 7, 0, Convert.ToByte(scanSelectedList[i].ScanMode));
                        // Scan members follow the zone rule: Channels entries that match a ChNum,
                        // or else a single channel 3 when any ChNum is 3 or more, or else none.
                        // The count goes into +16 as one byte.
                        List<int> scanChs = new List<int>();
                        if (scanSelectedList[i] != null && scanSelectedList[i].Channels != null && scanSelectedList[i].Channels.Count > 0 &&
                            scanSelectedList[i].Channels.Any(l => channelList.Any(k => k.ChNum.Equals(l))))
                        {
                            scanChs = scanSelectedList[i].Channels.FindAll(l => channelList.Any(k => k.ChNum.Equals(l)));
                        }
                        else
                        {
                            if (channelList != null && channelList.Count(l => l.ChNum >= 3) > 0)
                            {
                                scanChs = new List<int> { 3 };
                            }
                        }
                        blockA46530_50243[16 + scanNameOfset + nameOfset] = DataConvertUtil.SetBits(blockA46530_50243[16 + scanNameOfset + nameOfset], 7, 0, Convert.ToByte(scanChs.Count));

                        // All scanChOfset slots are written, and unused ones get 0xFF 0xFF.
                        for (int j = 0; j < scanChOfset; j++)
                        {
                            if (j < scanChs.Count)
                            {
                                int idx = channelList.FindIndex(l => l.ChNum.Equals(scanChs[j]));

                                // This uses the zone reference rule, except that the shift test
                                // looks for a ChNum of 2 instead of a ChannelSheetIndex of 2.
                                // Positions below 3 become 3; other positions stay or rise by 1.
                                byte[] tmpChsByte = DataConvertUtil.NumToDoubleBytes(idx < 3 ? 3 : channelList.Any(l => l.ChNum == 2) ? idx : idx + 1);
                                blockA46530_50243 = DataConvertUtil.CopyModifyToTotal(blockA46530_50243, tmpChsByte, 2, j * 2 + 24 + scanNameOfset + nameOfset);
                            }
                            else
                            {
                                byte[] zoneNumb = { 0xFF, 0xFF };
                                blockA46530_50243 = DataConvertUtil.CopyModifyToTotal(blockA46530_50243, zoneNumb, 2, j * 2 + 24 + scanNameOfset + nameOfset);
                            }
                        }

                        i++;
                    }
                    // The scan slice is copied back with the length chosen by the mode, so mode 0
                    // rewrites 96 more bytes than modes 1 and 2.
                    blockA46530_50243.CopyTo(Allbytes, 46530);
                }
                //#50244-50501
                if (tailEliminationMode >= 1)
                {
                    // VFO scans are written only in modes 1 and 2. The 68-byte slice starts at
                    // absolute 50148, with the count at 0, three index slots at 2, 4 and 6, and
                    // 20-byte records from 8. Since 8 + 3*20 = 68, it holds exactly three; a
                    // fourth entry indexes byte 68 and throws, which returns false from the outer
                    // catch.
                    byte[] blockA50244_50501_1 = Allbytes.Skip(50148).Take(68).ToArray();
                    List<HA1UV_VFOScan>? vfoScanList = HA1UV_Table["HA1UV_VFOScanData"] as List<HA1UV_VFOScan>;
                    if (vfoScanList != null)
                    {
                        blockA50244_50501_1 = DataConvertUtil.CopyModifyToTotal(blockA50244_50501_1, DataConvertUtil.NumToDoubleBytes(vfoScanList.Count), 2, 0);

                        // Sets the three slots at offsets 6, 4 and 2 to 0xFF 0xFF. The real
                        // entries, whose slot value is their list position i, then overwrite them.
                        for (int i = 3; i > 0; i--)
                        {
                            blockA50244_50501_1 = DataConvertUtil.CopyModifyToTotal(blockA50244_50501_1, new byte[] { 0xFF, 0xFF }, 2, (i - 1) * 2 + 2);
                        }
                        for (int i = 0; i < vfoScanList.Count; i++)
                        {
                            HA1UV_VFOScan modelNow = vfoScanList[i];
                            byte[] tempTransScanIndex = DataConvertUtil.NumToDoubleBytes(i);
                            blockA50244_50501_1 = DataConvertUtil.CopyModifyToTotal(blockA50244_50501_1, tempTransScanIndex, 2, i * 2 + 2);
                            // The VFO record holds stay condition and transmit choice nibbles at
                            // +8; hang time, talkback bit 3 and start condition bit 2 at +9; the
                            // scan mode at +10; and start and end frequency at +11 and +15 as
                            // scaled 32-bit integers.
                            int nameOfset = i * 20;

                            blockA50244_50501_1[8 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_1[8 + nameOfset], 3, 0, Convert.ToByte(modelNow.ScanStayConditions));
                            blockA50244_50501_1[8 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_1[8 + nameOfset], 7, 4, Convert.ToByte(modelNow.SpecifyTransmitChannel));
                            blockA50244_50501_1[9 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_1[9 + nameOfset], 7, 4, Convert.ToByte(modelNow.HangTime));
                            blockA50244_50501_1[9 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_1[9 + nameOfset], 3, 3, Convert.ToByte(modelNow.IsTalkback));
                            blockA50244_50501_1[9 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_1[9 + nameOfset], 2, 2, Convert.ToByte(modelNow.ScanStartCondition));
                            blockA50244_50501_1[10 + nameOfset] = (byte)modelNow.ScanMode.GetValueOrDefault();
                            byte[] temp = BitConverter.GetBytes(Convert.ToInt32(modelNow.VHFFreq_Start * constBaseUnit));
                            blockA50244_50501_1 = DataConvertUtil.CopyModifyToTotal(blockA50244_50501_1, temp, 4, 11 + nameOfset);
                            byte[] temp1 = BitConverter.GetBytes(Convert.ToInt32(modelNow.VHFFreq_End * constBaseUnit));
                            blockA50244_50501_1 = DataConvertUtil.CopyModifyToTotal(blockA50244_50501_1, temp1, 4, 15 + nameOfset);
                        }

                        blockA50244_50501_1.CopyTo(Allbytes, 50148);
                    }

                }
                // Emergency alarms, absolute 50244..50501 (258 bytes). The slice holds the count
                // at 0, up to 8 index slots at 2..16, and 30-byte records from 18 placed by
                // AlarmSheetIndex; 18 + 8*30 = 258.
                byte[] blockA50244_50501_2 = Allbytes.Skip(50244).Take(258).ToArray();
                List<HA1UV_Emer>? emerList = HA1UV_Table["HA1UV_EmerData"] as List<HA1UV_Emer>;
                if (emerList != null)
                {
                    // Only the first 8 entries are written. Index slots past the count are not
                    // rewritten and keep the bytes already in Allbytes.
                    List<HA1UV_Emer> emerSelectedList = emerList != null ? emerList.Take(8).ToList() : null;
                    byte[] tempIndexNum = DataConvertUtil.NumToDoubleBytes(emerSelectedList.Count);
                    blockA50244_50501_2 = DataConvertUtil.CopyModifyToTotal(blockA50244_50501_2, tempIndexNum, 2, 0);

                    for (int i = 0; i < emerSelectedList.Count();)
                    {
                        // Slot i receives AlarmSheetIndex, so slot order follows the list while
                        // record placement follows the index value.
                        byte[] tempTransAlarmIndex = DataConvertUtil.NumToDoubleBytes((int)emerSelectedList[i].AlarmSheetIndex);
                        blockA50244_50501_2 = DataConvertUtil.CopyModifyToTotal(blockA50244_50501_2, tempTransAlarmIndex, 2, i * 2 + 2);

                        //alarm name
                        int nameOfset = (int)emerSelectedList[i].AlarmSheetIndex * 30;
                        // The record holds the name at +0, type and mode nibbles at +14, and the
                        // revert channel at +15. Local tone bit 7 and tone mode bits 5..4 are at
                        // +17, duration and cycle nibbles at +18, and MIC time and interval
                        // nibbles at +19.
                        byte[] tempZoneName = System.Text.Encoding.UTF8.GetBytes(emerSelectedList[i].EmerSheetName);
                        blockA50244_50501_2 = DataConvertUtil.CopyModifyToTotal(blockA50244_50501_2, tempZoneName, 12, 18 + nameOfset);
                        blockA50244_50501_2[32 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_2[32 + nameOfset], 7, 4, Convert.ToByte(emerSelectedList[i].AlarmType));
                        blockA50244_50501_2[32 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_2[32 + nameOfset], 3, 0, Convert.ToByte(emerSelectedList[i].AlarmMode));
                        // The revert channel is the position of the matching ChNum in the
                        // truncated channelList. With no match, the 0xFFFF default is written as
                        // it is, because only negative values are replaced by 0.
                        int revertCh = channelList != null && emerSelectedList[i].AlarmRevertCh != null && channelList.Any(l => l.ChNum.Equals(emerSelectedList[i].AlarmRevertCh)) ? channelList.FindIndex(l => l.ChNum.Equals(emerSelectedList[i].AlarmRevertCh)) : 0xFFFF;
                        byte[] tempRevertCh = DataConvertUtil.NumToDoubleBytes(revertCh < 0 ? 0 : revertCh);
                        blockA50244_50501_2 = DataConvertUtil.CopyModifyToTotal(blockA50244_50501_2, tempRevertCh, 2, 33 + nameOfset);
                        blockA50244_50501_2[35 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_2[35 + nameOfset], 7, 7, Convert.ToByte(emerSelectedList[i].LocalAlarmTone));
                        blockA50244_50501_2[35 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_2[35 + nameOfset], 5, 4, Convert.ToByte(emerSelectedList[i].AlarmToneMode));
                        blockA50244_50501_2[36 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_2[36 + nameOfset], 7, 4, Convert.ToByte(emerSelectedList[i].AlarmDuration));
                        blockA50244_50501_2[36 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_2[36 + nameOfset], 3, 0, Convert.ToByte(emerSelectedList[i].AlarmCycle));
                        blockA50244_50501_2[37 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_2[37 + nameOfset], 7, 4, Convert.ToByte(emerSelectedList[i].AlarmMICTime));
                        blockA50244_50501_2[37 + nameOfset] = DataConvertUtil.SetBits(blockA50244_50501_2[37 + nameOfset], 3, 0, Convert.ToByte(emerSelectedList[i].AlarmInterval));

                        i++;
                    }
                    blockA50244_50501_2.CopyTo(Allbytes, 50244);
                }

                //#50502-51271
                byte[] blockA50502_51271 = Allbytes.Skip(50502).Take(770).ToArray();
                // FM entries arrive as a plain List of HA1UV_FM and are wrapped in an
                // HA1UV_FMList; any other value, including null, skips the section. The 770-byte
                // slice at 50502 holds the count at 0, 32 index slots from 2, and 22-byte records
                // from 80 placed by FMSheetIndex.
                HA1UV_FMList? fmList = HA1UV_Table["HA1UV_FMData"] is List<HA1UV_FM> fms ? new HA1UV_FMList { FMSheetList = fms } : null;
                if (fmList != null)
                {
                    byte[] tempFmIndex = DataConvertUtil.NumToDoubleBytes(fmList.FMSheetList.Count);
                    blockA50502_51271 = DataConvertUtil.CopyModifyToTotal(blockA50502_51271, tempFmIndex, 2, 0);
                    // Unused slots, from 31 down to the entry count, are set to 0xFF 0xFF.
                    for (int i = 31; i >= fmList.FMSheetList.Count; i--)
                    {
                        byte[] zoneNumb = { 0xFF, 0xFF };
                        blockA50502_51271 = DataConvertUtil.CopyModifyToTotal(blockA50502_51271, zoneNumb, 2, i * 2 + 2);
                    }
                    for (int i = 0; i < fmList.FMSheetList.Count; i++)
                    {
                        HA1UV_FM modelNow = fmList.FMSheetList[i];
                        // Slot i holds FMSheetIndex, and the record offset is FMSheetIndex * 22.
                        // Index 3, for example, puts the frequency at 80 + 66 = 146.
                        int nameOfset = modelNow.FMSheetIndex * 22;
                        byte[] tempTransAlarmIndex = DataConvertUtil.NumToDoubleBytes(modelNow.FMSheetIndex);
                        blockA50502_51271 = DataConvertUtil.CopyModifyToTotal(blockA50502_51271, tempTransAlarmIndex, 2, i * 2 + 2);
                        // Only the frequency is written, as 4 bytes at the start of the record.
                        // Rounding rather than truncation keeps 98.1 at 98100000.
                        byte[] temp = BitConverter.GetBytes(Convert.ToInt32(modelNow.Frequency * 1000000));
                        blockA50502_51271 = DataConvertUtil.CopyModifyToTotal(blockA50502_51271, temp, 4, 80 + nameOfset);
                    }
                    blockA50502_51271.CopyTo(Allbytes, 50502);
                }
                //#51272-52113
                byte[] blockA51272_52113 = Allbytes.Skip(51272).Take(842).ToArray();
                // DTMF, absolute 51272..52113 (842 bytes). Global settings occupy bytes 0..81,
                // followed by four 190-byte records from 82 placed by DTMFSheetIndex; 82 + 4*190 =
                // 842.
                HA1UV_DTMFList? dtmfData = HA1UV_Table["HA1UV_DTMFData"] as HA1UV_DTMFList;
                if (dtmfData != null)
                {
                    // At most four entries are taken, so the count written at 0 is always in the
                    // range 0..4.
                    List<HA1UV_DTMF> tmpDtmfData = dtmfData.DTMFSheetList.Take(4).ToList();
                    byte[] tempIndexNum = DataConvertUtil.NumToDoubleBytes(tmpDtmfData.Count > 4 ? 4 : tmpDtmfData.Count);
                    blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, tempIndexNum, 2, 0);
                    // Global fields: byte 10 holds the auto reset time and digit delay nibbles.
                    // Byte 11 holds stun mode in bits 7..6, the ANI and side tone flags in bits 5
                    // and 4, and the PTT ID type in bits 3..2. Call, stun and revive IDs are
                    // 10-byte fields at 12, 22 and 32; BOT and EOT are 16-byte fields at 42 and
                    // 58.
                    blockA51272_52113[10] = DataConvertUtil.SetBits(blockA51272_52113[10], 7, 4, Convert.ToByte(dtmfData.AutoResetTime));
                    blockA51272_52113[10] = DataConvertUtil.SetBits(blockA51272_52113[10], 3, 0, Convert.ToByte(dtmfData.DigitDelay));
                    blockA51272_52113[11] = DataConvertUtil.SetBits(blockA51272_52113[11], 7, 6, Convert.ToByte(dtmfData.StunMode));
                    blockA51272_52113[11] = DataConvertUtil.SetBits(blockA51272_52113[11], 5, 5, Convert.ToByte(dtmfData.IsShowANIEnable));
                    blockA51272_52113[11] = DataConvertUtil.SetBits(blockA51272_52113[11], 4, 4, Convert.ToByte(dtmfData.IsSideToneEnable));
                    blockA51272_52113[11] = DataConvertUtil.SetBits(blockA51272_52113[11], 3, 2, Convert.ToByte(dtmfData.PTTIDType));
                    byte[] callID = System.Text.Encoding.UTF8.GetBytes(dtmfData.CallID);
                    blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, callID, 10, 12);
                    byte[] stunID = System.Text.Encoding.UTF8.GetBytes(dtmfData.StunID);
                    blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, stunID, 10, 22);
                    byte[] reviveID = System.Text.Encoding.UTF8.GetBytes(dtmfData.ReviveID);
                    blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, reviveID, 10, 32);
                    byte[] BOT = System.Text.Encoding.UTF8.GetBytes(dtmfData.BOT);
                    blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, BOT, 16, 42);
                    byte[] EOT = System.Text.Encoding.UTF8.GetBytes(dtmfData.EOT);
                    blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, EOT, 16, 58);

                    // All four index slots are written each time: real entries get their
                    // DTMFSheetIndex and missing ones get 0xFFFF.
                    for (int i = 0; i < 4; i++)
                    {
                        if (tmpDtmfData.Count > i)
                        {
                            byte[] tempTransDTMFIndex = DataConvertUtil.NumToDoubleBytes(tmpDtmfData[i].DTMFSheetIndex);
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, tempTransDTMFIndex, 2, i * 2 + 2);
                            // The record holds the name at +0, code length in bits 7..4 of +14 and
                            // group code in bits 7..4 of +15. Ten 16-byte fast-call strings run
                            // from +16 to +175, and the encode and decode enable bits 1 and 0 sit
                            // at +176. Example: DTMFSheetIndex 1 puts the name at 82 + 190 = 272.
                            int dtmfNameOfset = tmpDtmfData[i].DTMFSheetIndex * 190;
                            byte[] tempDTMFname = System.Text.Encoding.UTF8.GetBytes(tmpDtmfData[i].DTMFSheetName);
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, tempDTMFname, 12, 82 + dtmfNameOfset);
                            blockA51272_52113[96 + dtmfNameOfset] = DataConvertUtil.SetBits(blockA51272_52113[96 + dtmfNameOfset], 7, 4, Convert.ToByte(tmpDtmfData[i].DTMFCodeLength));
                            blockA51272_52113[97 + dtmfNameOfset] = DataConvertUtil.SetBits(blockA51272_52113[97 + dtmfNameOfset], 7, 4, Convert.ToByte(tmpDtmfData[i].GroupCode));
                            byte[] fastCall1 = System.Text.Encoding.UTF8.GetBytes(tmpDtmfData[i].FastCall1);
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, fastCall1, 16, 98 + dtmfNameOfset);
                            byte[] fastCall2 = System.Text.Encoding.UTF8.GetBytes(tmpDtmfData[i].FastCall2);
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, fastCall2, 16, 114 + dtmfNameOfset);
                            byte[] fastCall3 = System.Text.Encoding.UTF8.GetBytes(tmpDtmfData[i].FastCall3);
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, fastCall3, 16, 130 + dtmfNameOfset);
                            byte[] fastCall4 = System.Text.Encoding.UTF8.GetBytes(tmpDtmfData[i].FastCall4);
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, fastCall4, 16, 146 + dtmfNameOfset);
                            byte[] fastCall5 = System.Text.Encoding.UTF8.GetBytes(tmpDtmfData[i].FastCall5);
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, fastCall5, 16, 162 + dtmfNameOfset);
                            byte[] fastCall6 = System.Text.Encoding.UTF8.GetBytes(tmpDtmfData[i].FastCall6);
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, fastCall6, 16, 178 + dtmfNameOfset);
                            byte[] fastCall7 = System.Text.Encoding.UTF8.GetBytes(tmpDtmfData[i].FastCall7);
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, fastCall7, 16, 194 + dtmfNameOfset);
                            byte[] fastCall8 = System.Text.Encoding.UTF8.GetBytes(tmpDtmfData[i].FastCall8);
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, fastCall8, 16, 210 + dtmfNameOfset);
                            byte[] fastCall9 = System.Text.Encoding.UTF8.GetBytes(tmpDtmfData[i].FastCall9);
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, fastCall9, 16, 226 + dtmfNameOfset);
                            byte[] fastCall10 = System.Text.Encoding.UTF8.GetBytes(tmpDtmfData[i].FastCall10);
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, fastCall10, 16, 242 + dtmfNameOfset);
                            blockA51272_52113[258 + dtmfNameOfset] = DataConvertUtil.SetBits(blockA51272_52113[258 + dtmfNameOfset], 1, 1, Convert.ToByte(tmpDtmfData[i].IsEncodingEnable));
                            blockA51272_52113[258 + dtmfNameOfset] = DataConvertUtil.SetBits(blockA51272_52113[258 + dtmfNameOfset], 0, 0, Convert.ToByte(tmpDtmfData[i].IsDecodingEnable));
                        }
                        else
                        {
                            blockA51272_52113 = DataConvertUtil.CopyModifyToTotal(blockA51272_52113, DataConvertUtil.NumToDoubleBytes(0xFFFF), 2, i * 2 + 2);
                        }
                    }

                    blockA51272_52113.CopyTo(Allbytes, 51272);
                }
                //#52114-52403
                byte[] blockA52114_52403 = Allbytes.Skip(52114).Take(290).ToArray();
                // NOAA entries are wrapped the same way as FM entries. The 290-byte slice at 52114
                // holds the count at 0, 12 index slots from 2, and 22-byte records from 26 placed
                // by NOAASheetIndex, each with a 12-byte name at +0 and a scaled frequency at +14;
                // 26 + 12*22 = 290.
                HA1UV_NOAAList? noaaList = HA1UV_Table["HA1UV_NOAAData"] is List<HA1UV_NOAA> noaas ? new HA1UV_NOAAList { NOAASheetList = noaas } : null;
                if (noaaList != null)
                {
                    byte[] tempIndexNum = DataConvertUtil.NumToDoubleBytes(noaaList.NOAASheetList.Count);
                    blockA52114_52403 = DataConvertUtil.CopyModifyToTotal(blockA52114_52403, tempIndexNum, 2, 0);
                    // Unused slots, from 11 down to the entry count, are set to 0xFF 0xFF.
                    for (int i = 11; i >= noaaList.NOAASheetList.Count; i--)
                    {
                        byte[] zoneNumb = { 0xFF, 0xFF };
                        blockA52114_52403 = DataConvertUtil.CopyModifyToTotal(blockA52114_52403, zoneNumb, 2, i * 2 + 2);
                    }
                    for (int i = 0; i < noaaList.NOAASheetList.Count; i++)
                    {
                        HA1UV_NOAA modelNow = noaaList.NOAASheetList[i];
                        // Record offset example: NOAASheetIndex 2 puts the name at 26 + 44 = 70
                        // and the frequency at 84.
                        int nameOfset = modelNow.NOAASheetIndex * 22;
                        byte[] tempTransAlarmIndex = DataConvertUtil.NumToDoubleBytes(modelNow.NOAASheetIndex);
                        blockA52114_52403 = DataConvertUtil.CopyModifyToTotal(blockA52114_52403, tempTransAlarmIndex, 2, i * 2 + 2);
                        byte[] tempNoaaName = System.Text.Encoding.UTF8.GetBytes(modelNow.NOAASheetName);
                        blockA52114_52403 = DataConvertUtil.CopyModifyToTotal(blockA52114_52403, tempNoaaName, 12, 26 + nameOfset);
                        byte[] temp = BitConverter.GetBytes(Convert.ToInt32(modelNow.Frequency * 1000000));
                        blockA52114_52403 = DataConvertUtil.CopyModifyToTotal(blockA52114_52403, temp, 4, 40 + nameOfset);
                    }
                    blockA52114_52403.CopyTo(Allbytes, 52114);
                }
            }
            catch (Exception e)
            {
                // Any exception, whether from a conversion, a null value read through .Value or an
                // out-of-range index, is logged and turned into false. Sections copied back before
                // the failure stay in Allbytes.
                LogsUtil.Info(e.ToString());
                return false;
            }
            return true;
        }
    }
}

/*
 * Rebuilds the factory-default region of the device image `Allbytes` from a JSON resource file. It
 * reads typed sections into a Hashtable and copies a 3963-byte window starting at offset 12487
 * into `HandSet`. It then slices that window front to back into consecutive blocks: settings,
 * zones, area channels, VFO channels, group-call channels, scan list, VFO scan and alarm. Each
 * block is packed from its section and copied back to its own offset, so the block lengths, their
 * order and the write-back offsets must stay in step. Any exception is logged and stops the rest,
 * leaving blocks already written in `Allbytes`.
 */
using CpsHelper.Abstract;
using CpsHelper.Spec.RB58;
using Newtonsoft.Json.Linq;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System.Buffers.Binary;
using System.Collections;
using System.Text;
using System.Threading.Channels;

namespace CpsHelper.Spec
{
    public partial class RB58Cps : ICps
    {


        /// <summary>
        /// 初始化出厂设置
        /// </summary>
        private void InitFactoryData()
        {
            int rateCTC = 10;
            // Scale from MHz to Hz for the VFO scan limits; the channel blocks multiply by the
            // same factor written as a literal.
            int rateFrequencyPoint = 1000000;
            try
            {
                // Each section is then pulled out with an `as` cast, so a missing or wrong-typed
                // key yields null rather than an exception; every block below checks for that null
                // before packing.
                Hashtable Table = RB58Reader.ReadJsonFile_RB58Cps(AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/RB58_出厂设置参数.json");
                // The sale area is read from `RB58_Table` rather than from the `Table` just
                // loaded. When it is null, the `?.` checks below fall back to the US channel
                // tables and to sale-area byte 1.
                RB58_Para SaleArea = RB58_Table["RB58_ParaData"] as RB58_Para;
                #region 基本设置
                // 0xF7B is 3963 bytes, covering offsets 12487 to 16449. The blocks carved out
                // below use 94+290+1242+64+33+152+26+30 = 1931 of them.
                int Hand_Len = 0xF7B;
                // `Skip`/`Take`/`ToArray` produce a new array, so edits to the slices do not reach
                // `Allbytes` until each slice is copied back with `CopyTo`.
                byte[] HandSet = Allbytes.Skip(12487).Take(Hand_Len).ToArray();
                int tzlen = 94;
                RB58_Settings settings = Table["RB58_SettingsData"] as RB58_Settings;
                // Each block is carved the same way: `Take` the block, then `Skip` it off
                // `HandSet`. Reordering or resizing one block shifts every later slice away from
                // its write-back offset.
                byte[] bytestemp = HandSet.Take(tzlen).ToArray();
                HandSet = HandSet.Skip(tzlen).ToArray();
                // With no settings section, the untouched copy is still written back at 12487,
                // which leaves those bytes as they were.
                if (settings != null)
                {
                    // Bytes 0 to 15 hold two 8-byte text fields, written at offsets 0 and 8 with a
                    // width of 8.
                    byte[] bytes1 = Encoding.UTF8.GetBytes(settings.Password_ReadFrequency);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytes1, 8, 0);
                    byte[] bytes2 = Encoding.UTF8.GetBytes(settings.Password_ReadFrequency);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytes2, 8, 8);
                    // `SetBits(b, high, low, v)` is called with the high bit first, so (7,4) is
                    // the upper nibble and (3,0) the lower. `Convert.ToByte` throws for values
                    // outside 0 to 255.
                    bytestemp[16] = DataConvertUtil.SetBits(bytestemp[16], 7, 0, Convert.ToByte(settings.SquelchLevel));
                    // Byte 17 packs two nibbles; for example, a delay of 3 and a mode of 2 give
                    // 0x32.
                    bytestemp[17] = DataConvertUtil.SetBits(bytestemp[17], 7, 4, Convert.ToByte(settings.BatteryDelayTime));
                    bytestemp[17] = DataConvertUtil.SetBits(bytestemp[17], 3, 0, Convert.ToByte(settings.BatteryMode));
                    bytestemp[20] = DataConvertUtil.SetBits(bytestemp[20], 7, 0, Convert.ToByte(settings.ShortPress_Sk1.Value));
                    bytestemp[21] = DataConvertUtil.SetBits(bytestemp[21], 7, 0, Convert.ToByte(settings.LongPress_Sk1.Value));
                    bytestemp[22] = DataConvertUtil.SetBits(bytestemp[22], 7, 0, Convert.ToByte(settings.ShortPress_Sk2.Value));
                    bytestemp[23] = DataConvertUtil.SetBits(bytestemp[23], 7, 0, Convert.ToByte(settings.LongPress_Sk2.Value));
                    // Byte 26 uses bits 7, 6, 5, 3 and 2 as flags, and `Convert.ToByte(bool)`
                    // gives 1 or 0; bits 4, 1 and 0 keep their previous value.
                    bytestemp[26] = DataConvertUtil.SetBits(bytestemp[26], 7, 7, Convert.ToByte(settings.IsVoicePrompts));
                    bytestemp[26] = DataConvertUtil.SetBits(bytestemp[26], 6, 6, Convert.ToByte(settings.IsTouchTone));
                    bytestemp[26] = DataConvertUtil.SetBits(bytestemp[26], 5, 5, Convert.ToByte(settings.IsTransmissionTone));
                    // The bit is stored inverted: screen light on writes 0 to bit 3.
                    bytestemp[26] = DataConvertUtil.SetBits(bytestemp[26], 3, 3, Convert.ToByte(!settings.IsScreenLight));
                    bytestemp[26] = DataConvertUtil.SetBits(bytestemp[26], 2, 2, Convert.ToByte(settings.IsRogerBeep));
                    bytestemp[27] = DataConvertUtil.SetBits(bytestemp[27], 7, 7, Convert.ToByte(settings.IsNR));
                    bytestemp[27] = DataConvertUtil.SetBits(bytestemp[27], 6, 6, Convert.ToByte(settings.IsVox));
                    bytestemp[27] = DataConvertUtil.SetBits(bytestemp[27], 4, 4, Convert.ToByte(settings.IsBlueTooth));
                    // Also inverted: global audio off writes 0 to bit 3, and audio on writes 1.
                    bytestemp[27] = DataConvertUtil.SetBits(bytestemp[27], 3, 3, Convert.ToByte(!settings.IsGlobalAudioOff));
                    // Bits 2 to 0 take the clone mode, so it fits only values 0 to 7.
                    bytestemp[27] = DataConvertUtil.SetBits(bytestemp[27], 2, 0, Convert.ToByte(settings.CloneMode));
                    bytestemp[29] = DataConvertUtil.SetBits(bytestemp[29], 7, 0, Convert.ToByte(settings.MIC));

                    // Bytes 18, 19, 24, 25, 28 and 30 to 32 are not written in this block and keep
                    // the bytes read from `Allbytes`.
                    bytestemp[33] = DataConvertUtil.SetBits(bytestemp[33], 7, 0, Convert.ToByte(settings.MenuExitDelayTime));
                    bytestemp[34] = DataConvertUtil.SetBits(bytestemp[34], 7, 0, Convert.ToByte(settings.AloneWorkTime));
                    bytestemp[35] = DataConvertUtil.SetBits(bytestemp[35], 7, 4, Convert.ToByte(settings.Vox_Threshold));
                    bytestemp[35] = DataConvertUtil.SetBits(bytestemp[35], 3, 0, Convert.ToByte(settings.Vox_DelayTime));
                    // Bits 4 and 5 of byte 36 follow the band selection. 0 sets bit 4 only, 1 sets
                    // bit 5 only, 2 and 3 set both, and any other value acts like 1. Selections 0
                    // and 2 choose band index 0; the rest choose 1.
                    if (settings.BandSelection == 0 || settings.BandSelection == 2)
                    {
                        bytestemp[36] = DataConvertUtil.SetBits(bytestemp[36], 4, 4, Convert.ToByte(1));
                        if (settings.BandSelection == 2)
                        {
                            bytestemp[36] = DataConvertUtil.SetBits(bytestemp[36], 5, 5, Convert.ToByte(1));
                        }
                        else
                        {
                            bytestemp[36] = DataConvertUtil.SetBits(bytestemp[36], 5, 5, Convert.ToByte(0));
                        }
                        // The chosen index is also stored back into the settings object, which the
                        // caller's copy of the section will then show.
                        settings.BandIndex = 0;
                    }
                    else
                    {
                        bytestemp[36] = DataConvertUtil.SetBits(bytestemp[36], 5, 5, Convert.ToByte(1));
                        if (settings.BandSelection == 3)
                        {
                            bytestemp[36] = DataConvertUtil.SetBits(bytestemp[36], 4, 4, Convert.ToByte(1));
                        }
                        else
                        {
                            bytestemp[36] = DataConvertUtil.SetBits(bytestemp[36], 4, 4, Convert.ToByte(0));
                        }
                        settings.BandIndex = 1;
                    }
                    // The band index from above lands in bits 3 to 2, and channel display in bits
                    // 1 to 0, completing byte 36.
                    bytestemp[36] = DataConvertUtil.SetBits(bytestemp[36], 3, 2, Convert.ToByte(settings.BandIndex));
                    bytestemp[36] = DataConvertUtil.SetBits(bytestemp[36], 1, 0, Convert.ToByte(settings.ChannelDisplay));
                    if (settings.BandA_SpecifyZone.HasValue)
                    {
                        // `BitConverter` emits the host byte order, least significant byte first
                        // on little-endian machines. Only the first two bytes are copied, into
                        // bytes 37 and 38.
                        Array.Copy(BitConverter.GetBytes(settings.BandA_SpecifyZone.Value), 0, bytestemp, 37, 2);
                    }
                    // This runs after the zone copy, so the power-on nibble replaces the upper
                    // four bits of byte 38 that the zone value just wrote. Keep this order if both
                    // stay in the same byte.
                    bytestemp[38] = DataConvertUtil.SetBits(bytestemp[38], 7, 4, Convert.ToByte(settings.BandA_PowerOn));
                    if (settings.BandA_SpecifyChannel.HasValue)
                    {
                        // The channel number is written as two bytes at 39 and 40 only when it has
                        // a value; otherwise those bytes keep their old content.
                        DataConvertUtil.CopyModifyToTotal(bytestemp, DataConvertUtil.NumToDoubleBytes(settings.BandA_SpecifyChannel.Value), 2, 39);
                    }
                    if (settings.BandB_SpecifyZone.HasValue)
                    {
                        // Band B mirrors band A four bytes later: zone at 41 to 42, power-on
                        // nibble in 42, channel at 43 to 44, with the same overlap on byte 42.
                        Array.Copy(BitConverter.GetBytes(settings.BandB_SpecifyZone.Value), 0, bytestemp, 41, 2);
                    }
                    bytestemp[42] = DataConvertUtil.SetBits(bytestemp[42], 7, 4, Convert.ToByte(settings.BandB_PowerOn));
                    if (settings.BandB_SpecifyChannel.HasValue)
                    {
                        DataConvertUtil.CopyModifyToTotal(bytestemp, DataConvertUtil.NumToDoubleBytes(settings.BandB_SpecifyChannel.Value), 2, 43);
                    }
                    // Byte 49 takes one channel-type bit per band, bit 2 for A and bit 1 for B.
                    bytestemp[49] = DataConvertUtil.SetBits(bytestemp[49], 2, 2, Convert.ToByte(settings.BandA_ChannelType));
                    bytestemp[49] = DataConvertUtil.SetBits(bytestemp[49], 1, 1, Convert.ToByte(settings.BandB_ChannelType));
                    // The step is cast to `int` before packing, so any fractional part is dropped,
                    // not rounded.
                    byte[] bytes3 = DataConvertUtil.NumToDoubleBytes((int)settings.FreStep);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytes3, 2, 50);
                    bytestemp[52] = DataConvertUtil.SetBits(bytestemp[52], 7, 4, Convert.ToByte(settings.BacklightBrightness));
                    bytestemp[52] = DataConvertUtil.SetBits(bytestemp[52], 3, 0, Convert.ToByte(settings.BacklightTime));
                    // A null spread-spectrum mode is written as 0.
                    bytestemp[55] = DataConvertUtil.SetBits(bytestemp[55], 7, 0, Convert.ToByte(settings.SpreadSpectrumMode ?? 0));
                    // A missing sale area defaults to 1, the same default that selects the US
                    // tables further down.
                    bytestemp[56] = DataConvertUtil.SetBits(bytestemp[56], 7, 0, Convert.ToByte(SaleArea?.SaleArea ?? 1));
                    bytestemp[57] = DataConvertUtil.SetBits(bytestemp[57], 7, 0, Convert.ToByte(settings.SingleTone));
                    bytestemp[58] = DataConvertUtil.SetBits(bytestemp[58], 0, 0, Convert.ToByte(settings.IsHeadsetKeyboardLock));
                    bytestemp[59] = DataConvertUtil.SetBits(bytestemp[59], 7, 0, Convert.ToByte(settings.TOT_RekeyDelay));
                    // Six CTCSS presets fill bytes 60 to 71, two bytes each, scaled by rateCTC. For
                    // example, 88.5 becomes 885.
                    byte[] bytesctc1 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settings.CTC1 * rateCTC), false);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytesctc1, 2, 60);
                    byte[] bytesctc2 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settings.CTC2 * rateCTC), false);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytesctc2, 2, 62);
                    byte[] bytesctc3 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settings.CTC3 * rateCTC), false);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytesctc3, 2, 64);
                    byte[] bytesctc4 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settings.CTC4 * rateCTC), false);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytesctc4, 2, 66);
                    byte[] bytesctc5 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settings.CTC5 * rateCTC), false);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytesctc5, 2, 68);
                    byte[] bytesctc6 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settings.CTC6 * rateCTC), false);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytesctc6, 2, 70);
                    // The DPL code's decimal digits are read as octal, so 23 becomes 19 (0x13). A
                    // digit 8 or 9 makes `Convert.ToInt32` throw, which ends the whole method in
                    // the catch.
                    byte[] bytesDPL1 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settings.DPL1.ToString(), 8), false);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytesDPL1, 2, 72);
                    byte[] bytesDPL2 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settings.DPL2.ToString(), 8), false);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytesDPL2, 2, 74);
                    byte[] bytesDPL3 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settings.DPL3.ToString(), 8), false);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytesDPL3, 2, 76);
                    byte[] bytesDPL4 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settings.DPL4.ToString(), 8), false);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytesDPL4, 2, 78);
                    byte[] bytesDPL5 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settings.DPL5.ToString(), 8), false);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytesDPL5, 2, 80);
                    byte[] bytesDPL6 = DataConvertUtil.NumToDoubleBytes(Convert.ToInt32(settings.DPL6.ToString(), 8), false);
                    bytestemp = DataConvertUtil.CopyModifyToTotal(bytestemp, bytesDPL6, 2, 82);
                }
                // The settings block is copied back before the zone block is built, so it is kept
                // even if a later block throws.
                bytestemp.CopyTo(Allbytes, 12487);

                // 290 bytes hold a two-byte zone count followed by 144-byte zone records starting
                // at offset 2, which leaves room for two records.
                int HandNameLen = 290;
                byte[] bytesHand = HandSet.Take(HandNameLen).ToArray();
                HandSet = HandSet.Skip(HandNameLen).ToArray();
                RB58_ZoneList zone = Table["RB58_ZoneData"] as RB58_ZoneList;
                if (zone != null)
                {
                    // Only zones whose status flag is true are packed, and the count written at
                    // offset 0 is the number of those enabled zones.
                    List<RB58_Zone> zonelist = zone?.ZoneSheetList?.Where((l) => l.ZoneSheeStatus)?.ToList() ?? new List<RB58_Zone>();
                    byte[] lenbytes = DataConvertUtil.NumToDoubleBytes(zonelist.Count);
                    bytesHand = DataConvertUtil.CopyModifyToTotal(bytesHand, lenbytes, 2, 0);

                    for (int i = 0; i < zonelist.Count; i++)
                    {
                        // Each zone record holds a 12-byte name at +2, a two-byte channel count at
                        // +16, and 64 two-byte channel numbers at +18 to +145.
                        int offset = i * 144;
                        byte[] bytes1 = Encoding.UTF8.GetBytes(zonelist[i].ZoneSheetName);
                        bytesHand = DataConvertUtil.CopyModifyToTotal(bytesHand, bytes1, 12, offset + 2);
                        byte[] bytes2 = DataConvertUtil.NumToDoubleBytes(zonelist[i].ZoneChannelList?.Count ?? 0);
                        bytesHand = DataConvertUtil.CopyModifyToTotal(bytesHand, bytes2, 2, offset + 16);
                        // All 64 slots are written: the zone's channels first, then 0xFF 0xFF in
                        // every unused slot.
                        for (int j = 0; j < 64; j++)
                        {
                            if (j < zonelist[i].ZoneChannelList.Count)
                            {
                                byte[] bytes3 = DataConvertUtil.NumToDoubleBytes(zonelist[i].ZoneChannelList[j]);
                                bytesHand = DataConvertUtil.CopyModifyToTotal(bytesHand, bytes3, 2, j * 2 + 18 + offset);
                            }
                            else
                            {
                                byte[] bytestemp2 = new byte[] { 0xFF, 0xFF };
                                bytesHand = DataConvertUtil.CopyModifyToTotal(bytesHand, bytestemp2, 2, j * 2 + 18 + offset);

                            }
                        }

                    }
                }

                // 12581 is 12487 + 94, the position right after the settings block.
                bytesHand.CopyTo(Allbytes, 12581);


                // 1242 bytes are a two-byte count plus forty 31-byte channel records starting at
                // offset 2.
                int ChannellEUNameLen = 1242;
                byte[] bytesChannellEUName = HandSet.Take(ChannellEUNameLen).ToArray();
                HandSet = HandSet.Skip(ChannellEUNameLen).ToArray();

                RB58_ChannelList sheetList = new RB58_ChannelList();
                // Sale area 2 takes the EU channel section; every other value, including a missing
                // sale area, takes the US one.
                if (SaleArea?.SaleArea == 2)
                    sheetList = Table["RB58_EUChannelData"] as RB58_ChannelList;
                else
                    sheetList = Table["RB58_USChannelData"] as RB58_ChannelList;

                // If the section or its list is null, the count is written as 0 and no records are
                // packed.
                List<RB58_Channel> ChannelEULis = sheetList?.ChannelSheetList?.Where((l) => l.ChannelStatus)?.ToList();
                byte[] bytesLen = DataConvertUtil.NumToDoubleBytes(ChannelEULis?.Count ?? 0);
                bytesChannellEUName = DataConvertUtil.CopyModifyToTotal(bytesChannellEUName, bytesLen, 2, 0);
                if (ChannelEULis != null)
                {
                    for (int i = 0; i < ChannelEULis.Count; i++)
                    {
                        RB58_Channel channel = ChannelEULis[i];
                        // Within a record starting at +2, the layout is: name at +2 to +13, flags
                        // at +16, receive frequency at +17, transmit frequency at +21, receive
                        // tone at +25 to +26, squelch at +27, transmit tone at +28 to +29, then
                        // +30 and +31. Bytes +14, +15 and the record's last byte are not written.
                        int offset = i * 31;
                        byte[] bytesName = Encoding.UTF8.GetBytes(channel.ChannelSheetName);
                        bytesChannellEUName = DataConvertUtil.CopyModifyToTotal(bytesChannellEUName, bytesName, 12, offset + 2);

                        int temp = 0;
                        // The two low bits of +16 are 0b11 when the bandwidth field is 1 and 0b01
                        // for any other value.
                        if (channel.BandWidth == 1)
                        {
                            temp = 0x03;
                        }
                        else
                        {
                            temp = 0x01;
                        }
                        bytesChannellEUName[16 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[16 + offset], 1, 0, Convert.ToByte(temp));
                        bytesChannellEUName[16 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[16 + offset], 3, 2, Convert.ToByte(channel.ChannelPower));
                        bytesChannellEUName[16 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[16 + offset], 5, 4, Convert.ToByte(channel.TailElimination));

                        // The frequency in MHz is scaled to Hz and rounded by `Convert.ToInt32`,
                        // so 462.5625 becomes 462562500. It is stored as four host-order bytes.
                        // Values above about 2147 MHz do not fit in Int32.
                        byte[] bytesfre2 = BitConverter.GetBytes(Convert.ToInt32(channel.ReciverFre * 1000000));
                        bytesChannellEUName = DataConvertUtil.CopyModifyToTotal(bytesChannellEUName, bytesfre2, 4, 17 + offset);
                        byte[] bytesfre3 = BitConverter.GetBytes(Convert.ToInt32(channel.LaunchFre * 1000000));
                        bytesChannellEUName = DataConvertUtil.CopyModifyToTotal(bytesChannellEUName, bytesfre3, 4, 21 + offset);

                        // `SetValueIndex` turns the tone text and its index into a number whose
                        // low 12 bits are stored; the tone type is classified separately from the
                        // text.
                        int ctcConvert = SetValueIndex(channel.ReciverValue, channel.ReciverValueIndex);
                        // Tone type: "0" gives 0; any text not starting with "D" gives 1; "D…N"
                        // gives 2; "D…I" gives 3; other "D" text falls back to 0. The result is
                        // also stored back into the channel.
                        if (channel.ReciverValue == "0")
                        {
                            channel.ReciverValueType = 0;
                        }
                        else if (!channel.ReciverValue.StartsWith("D"))
                        {
                            channel.ReciverValueType = 1;
                        }
                        else if (channel.ReciverValue.StartsWith("D") && channel.ReciverValue.EndsWith("N"))
                        {
                            channel.ReciverValueType = 2;
                        }
                        else if (channel.ReciverValue.StartsWith("D") && channel.ReciverValue.EndsWith("I"))
                        {
                            channel.ReciverValueType = 3;
                        }
                        else
                        {
                            channel.ReciverValueType = 0;
                        }
                        // The 12-bit tone value is split across two bytes. For example, 0x1A3 puts
                        // 1 in bits 3 to 0 of +25 and 0xA3 in +26. Anything above bit 11 is masked
                        // off.
                        bytesChannellEUName[25 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[25 + offset], 3, 0, Convert.ToByte((ctcConvert >> 8) & 0x0F));
                        bytesChannellEUName[25 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[25 + offset], 5, 5, Convert.ToByte(channel.ReciverTypeCode));
                        bytesChannellEUName[25 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[25 + offset], 7, 6, Convert.ToByte(channel.ReciverValueType));
                        bytesChannellEUName[26 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[26 + offset], 7, 0, (byte)(ctcConvert & 0xFF));

                        bytesChannellEUName[27 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[27 + offset], 7, 0, Convert.ToByte(channel.SquelchLevel));

                        // The transmit tone uses the same split and the same type rules, in bytes
                        // +28 and +29.
                        int txtConvert = SetValueIndex(channel.LaunchValue, channel.LaunchValueIndex);

                        bytesChannellEUName[28 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[28 + offset], 3, 0, Convert.ToByte((txtConvert >> 8) & 0x0F));
                        bytesChannellEUName[28 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[28 + offset], 5, 5, Convert.ToByte(channel.LaunchTypeCode));
                        if (channel.LaunchValue == "0")
                        {
                            channel.LaunchValueType = 0;
                        }
                        else if (!channel.LaunchValue.StartsWith("D"))
                        {
                            channel.LaunchValueType = 1;
                        }
                        else if (channel.LaunchValue.StartsWith("D") && channel.LaunchValue.EndsWith("N"))
                        {
                            channel.LaunchValueType = 2;
                        }
                        else if (channel.LaunchValue.StartsWith("D") && channel.LaunchValue.EndsWith("I"))
                        {
                            channel.LaunchValueType = 3;
                        }
                        else
                        {
                            channel.LaunchValueType = 0;
                        }
                        bytesChannellEUName[28 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[28 + offset], 7, 6, Convert.ToByte(channel.LaunchValueType));
                        bytesChannellEUName[29 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[29 + offset], 7, 0, (byte)(txtConvert & 0xFF));

                        // Byte +30 packs the transmit permission in bits 7 to 6 and the transmit
                        // time in bits 5 to 0, so the time fits only 0 to 63.
                        bytesChannellEUName[30 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[30 + offset], 7, 6, Convert.ToByte(channel.LaunchPermissions));
                        bytesChannellEUName[30 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[30 + offset], 5, 0, Convert.ToByte(channel.LaunchTime));

                        // Byte +31 carries a two-bit field in bits 7 to 6, flags in bits 5 and 4,
                        // and the scramble setting in bits 3 to 0.
                        bytesChannellEUName[31 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[31 + offset], 7, 6, Convert.ToByte(channel.IsOffline_ReversalEnable));
                        bytesChannellEUName[31 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[31 + offset], 5, 5, Convert.ToByte(channel.IsCompandingEnable));
                        bytesChannellEUName[31 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[31 + offset], 4, 4, Convert.ToByte(channel.IsScrambleEnable));
                        bytesChannellEUName[31 + offset] = DataConvertUtil.SetBits(bytesChannellEUName[31 + offset], 3, 0, Convert.ToByte(channel.Scramble));
                    }
                }
                // 12871 is 12581 + 290. The block is written back even when the channel list was
                // missing, which leaves the bytes unchanged.
                bytesChannellEUName.CopyTo(Allbytes, 12871);

                // 64 bytes are a two-byte count plus two 31-byte records, using the same record
                // layout as the area channels.
                int VFONameLen = 64;
                byte[] bytesVFOName = HandSet.Take(VFONameLen).ToArray();
                HandSet = HandSet.Skip(VFONameLen).ToArray();

                RB58_ChannelList vfo = Table["RB58_VFOChannelData"] as RB58_ChannelList;
                if (vfo != null)
                {
                    // Only enabled VFO entries are packed, and the count at offset 0 reflects
                    // those entries alone.
                    List<RB58_Channel> ChannelLis = vfo.ChannelSheetList.Where(x => x.ChannelStatus == true).ToList();
                    byte[] lenhand = DataConvertUtil.NumToDoubleBytes(ChannelLis.Count);
                    bytesVFOName = DataConvertUtil.CopyModifyToTotal(bytesVFOName, lenhand, 2, 0);
                    for (int i = 0; i < ChannelLis.Count; i++)
                    {
                        RB58_Channel channel = ChannelLis[i];
                        int offset = i * 31;
                        byte[] bytesName = Encoding.UTF8.GetBytes(channel.ChannelSheetName);
                        bytesVFOName = DataConvertUtil.CopyModifyToTotal(bytesVFOName, bytesName, 12, offset + 2);

                        int temp = 0;
                        if (channel.BandWidth == 1)
                        {
                            temp = 0x03;
                        }
                        else
                        {
                            temp = 0x01;
                        }
                        bytesVFOName[16 + offset] = DataConvertUtil.SetBits(bytesVFOName[16 + offset], 1, 0, Convert.ToByte(temp));
                        bytesVFOName[16 + offset] = DataConvertUtil.SetBits(bytesVFOName[16 + offset], 3, 2, Convert.ToByte(channel.ChannelPower));
                        bytesVFOName[16 + offset] = DataConvertUtil.SetBits(bytesVFOName[16 + offset], 5, 4, Convert.ToByte(channel.TailElimination));

                        byte[] bytesfre2 = BitConverter.GetBytes(Convert.ToInt32(channel.ReciverFre * 1000000));
                        bytesVFOName = DataConvertUtil.CopyModifyToTotal(bytesVFOName, bytesfre2, 4, 17 + offset);
                        byte[] bytesfre3 = BitConverter.GetBytes(Convert.ToInt32(channel.LaunchFre * 1000000));
                        bytesVFOName = DataConvertUtil.CopyModifyToTotal(bytesVFOName, bytesfre3, 4, 21 + offset);

                        int ctcConvert = SetValueIndex(channel.ReciverValue, channel.ReciverValueIndex);
                        if (channel.ReciverValue == "0")
                        {
                            channel.ReciverValueType = 0;
                        }
                        else if (!channel.ReciverValue.StartsWith("D"))
                        {
                            channel.ReciverValueType = 1;
                        }
                        else if (channel.ReciverValue.StartsWith("D") && channel.ReciverValue.EndsWith("N"))
                        {
                            channel.ReciverValueType = 2;

                        }
                        else if (channel.ReciverValue.StartsWith("D") && channel.ReciverValue.EndsWith("I"))
                        {
                            channel.ReciverValueType = 3;
                        }
                        else
                        {
                            channel.ReciverValueType = 0;
                        }
                        bytesVFOName[25 + offset] = DataConvertUtil.SetBits(bytesVFOName[25 + offset], 3, 0, Convert.ToByte((ctcConvert >> 8) & 0x0F));
                        bytesVFOName[25 + offset] = DataConvertUtil.SetBits(bytesVFOName[25 + offset], 5, 5, Convert.ToByte(channel.ReciverTypeCode));
                        bytesVFOName[25 + offset] = DataConvertUtil.SetBits(bytesVFOName[25 + offset], 7, 6, Convert.ToByte(channel.ReciverValueType));
                        bytesVFOName[26 + offset] = DataConvertUtil.SetBits(bytesVFOName[26 + offset], 7, 0, (byte)(ctcConvert & 0xFF));

                        bytesVFOName[27 + offset] = DataConvertUtil.SetBits(bytesVFOName[27 + offset], 7, 0, Convert.ToByte(channel.SquelchLevel));

                        int txtConvert = SetValueIndex(channel.LaunchValue, channel.LaunchValueIndex);

                        bytesVFOName[28 + offset] = DataConvertUtil.SetBits(bytesVFOName[28 + offset], 3, 0, Convert.ToByte((txtConvert >> 8) & 0x0F));
                        bytesVFOName[28 + offset] = DataConvertUtil.SetBits(bytesVFOName[28 + offset], 5, 5, Convert.ToByte(channel.LaunchTypeCode));
                        if (channel.LaunchValue == "0")
                        {
                            channel.LaunchValueType = 0;
                        }
                        else if (!channel.LaunchValue.StartsWith("D"))
                        {
                            channel.LaunchValueType = 1;
                        }
                        else if (channel.LaunchValue.StartsWith("D") && channel.LaunchValue.EndsWith("N"))
                        {
                            channel.LaunchValueType = 2;
                        }
                        else if (channel.LaunchValue.StartsWith("D") && channel.LaunchValue.EndsWith("I"))
                        {
                            channel.LaunchValueType = 3;
                        }
                        else
                        {
                            channel.LaunchValueType = 0;
                        }
                        bytesVFOName[28 + offset] = DataConvertUtil.SetBits(bytesVFOName[28 + offset], 7, 6, Convert.ToByte(channel.LaunchValueType));
                        bytesVFOName[29 + offset] = DataConvertUtil.SetBits(bytesVFOName[29 + offset], 7, 0, (byte)(txtConvert & 0xFF));

                        bytesVFOName[30 + offset] = DataConvertUtil.SetBits(bytesVFOName[30 + offset], 7, 6, Convert.ToByte(channel.LaunchPermissions));
                        bytesVFOName[30 + offset] = DataConvertUtil.SetBits(bytesVFOName[30 + offset], 5, 0, Convert.ToByte(channel.LaunchTime));

                        bytesVFOName[31 + offset] = DataConvertUtil.SetBits(bytesVFOName[31 + offset], 7, 6, Convert.ToByte(channel.IsOffline_ReversalEnable));
                        bytesVFOName[31 + offset] = DataConvertUtil.SetBits(bytesVFOName[31 + offset], 5, 5, Convert.ToByte(channel.IsCompandingEnable));
                        bytesVFOName[31 + offset] = DataConvertUtil.SetBits(bytesVFOName[31 + offset], 4, 4, Convert.ToByte(channel.IsScrambleEnable));
                        bytesVFOName[31 + offset] = DataConvertUtil.SetBits(bytesVFOName[31 + offset], 3, 0, Convert.ToByte(channel.Scramble));
                    }
                    // 14113 is 12871 + 1242.
                    bytesVFOName.CopyTo(Allbytes, 14113);
                }

                // 33 bytes are a two-byte count plus a single 31-byte record.
                int UServerNameLen = 33;
                byte[] bytesUServerName = HandSet.Take(UServerNameLen).ToArray();
                HandSet = HandSet.Skip(UServerNameLen).ToArray();
                RB58_ChannelList Group_UEUChannel = new RB58_ChannelList();
                // Sale area 2 picks the EU group-call section and anything else the US one,
                // matching the channel block choice.
                if (SaleArea?.SaleArea == 2)
                    Group_UEUChannel = Table["RB58_EUGroupCallChannelData"] as RB58_ChannelList;
                else
                    Group_UEUChannel = Table["RB58_USGroupCallChannelData"] as RB58_ChannelList;

                if (Group_UEUChannel != null)
                {
                    List<RB58_Channel> ChannelLis1 = Group_UEUChannel.ChannelSheetList.Where(x => x.ChannelStatus == true).ToList();
                    byte[] bytes1 = DataConvertUtil.NumToDoubleBytes(ChannelLis1.Count);
                    bytesUServerName = DataConvertUtil.CopyModifyToTotal(bytesUServerName, bytes1, 2, 0);
                    for (int i = 0; i < ChannelLis1.Count(); i++)
                    {
                        RB58_Channel channel = ChannelLis1[i];
                        int offset = i * 31;
                        byte[] bytesName = Encoding.UTF8.GetBytes(channel.ChannelSheetName);
                        bytesUServerName = DataConvertUtil.CopyModifyToTotal(bytesUServerName, bytesName, 12, offset + 2);

                        int temp = 0;
                        if (channel.BandWidth == 1)
                        {
                            temp = 0x03;
                        }
                        else
                        {
                            temp = 0x01;
                        }
                        bytesUServerName[16 + offset] = DataConvertUtil.SetBits(bytesUServerName[16 + offset], 1, 0, Convert.ToByte(temp));
                        bytesUServerName[16 + offset] = DataConvertUtil.SetBits(bytesUServerName[16 + offset], 3, 2, Convert.ToByte(channel.ChannelPower));
                        bytesUServerName[16 + offset] = DataConvertUtil.SetBits(bytesUServerName[16 + offset], 5, 4, Convert.ToByte(channel.TailElimination));

                        byte[] bytesfre2 = BitConverter.GetBytes(Convert.ToInt32(channel.ReciverFre * 1000000));
                        bytesUServerName = DataConvertUtil.CopyModifyToTotal(bytesUServerName, bytesfre2, 4, 17 + offset);
                        byte[] bytesfre3 = BitConverter.GetBytes(Convert.ToInt32(channel.LaunchFre * 1000000));
                        bytesUServerName = DataConvertUtil.CopyModifyToTotal(bytesUServerName, bytesfre3, 4, 21 + offset);

                        int ctcConvert = SetValueIndex(channel.ReciverValue, channel.ReciverValueIndex);
                        if (channel.ReciverValue == "0")
                        {
                            channel.ReciverValueType = 0;
                        }
                        else if (!channel.ReciverValue.StartsWith("D"))
                        {
                            channel.ReciverValueType = 1;
                        }
                        else if (channel.ReciverValue.StartsWith("D") && channel.ReciverValue.EndsWith("N"))
                        {
                            channel.ReciverValueType = 2;

                        }
                        else if (channel.ReciverValue.StartsWith("D") && channel.ReciverValue.EndsWith("I"))
                        {
                            channel.ReciverValueType = 3;
                        }
                        else
                        {
                            channel.ReciverValueType = 0;
                        }
                        bytesUServerName[25 + offset] = DataConvertUtil.SetBits(bytesUServerName[25 + offset], 3, 0, Convert.ToByte((ctcConvert >> 8) & 0x0F));
                        bytesUServerName[25 + offset] = DataConvertUtil.SetBits(bytesUServerName[25 + offset], 5, 5, Convert.ToByte(channel.ReciverTypeCode));
                        bytesUServerName[25 + offset] = DataConvertUtil.SetBits(bytesUServerName[25 + offset], 7, 6, Convert.ToByte(channel.ReciverValueType));
                        bytesUServerName[26 + offset] = DataConvertUtil.SetBits(bytesUServerName[26 + offset], 7, 0, (byte)(ctcConvert & 0xFF));

                        bytesUServerName[27 + offset] = DataConvertUtil.SetBits(bytesUServerName[27 + offset], 7, 0, Convert.ToByte(channel.SquelchLevel));

                        int txtConvert = SetValueIndex(channel.LaunchValue, channel.LaunchValueIndex);

                        bytesUServerName[28 + offset] = DataConvertUtil.SetBits(bytesUServerName[28 + offset], 3, 0, Convert.ToByte((txtConvert >> 8) & 0x0F));
                        bytesUServerName[28 + offset] = DataConvertUtil.SetBits(bytesUServerName[28 + offset], 5, 5, Convert.ToByte(channel.LaunchTypeCode));
                        if (channel.LaunchValue == "0")
                        {
                            channel.LaunchValueType = 0;
                        }
                        else if (!channel.LaunchValue.StartsWith("D"))
                        {
                            channel.LaunchValueType = 1;
                        }
                        else if (channel.LaunchValue.StartsWith("D") && channel.LaunchValue.EndsWith("N"))
                        {
                            channel.LaunchValueType = 2;
                        }
                        else if (channel.LaunchValue.StartsWith("D") && channel.LaunchValue.EndsWith("I"))
                        {
                            channel.LaunchValueType = 3;
                        }
                        else
                        {
                            channel.LaunchValueType = 0;
                        }
                        bytesUServerName[28 + offset] = DataConvertUtil.SetBits(bytesUServerName[28 + offset], 7, 6, Convert.ToByte(channel.LaunchValueType));
                        bytesUServerName[29 + offset] = DataConvertUtil.SetBits(bytesUServerName[29 + offset], 7, 0, (byte)(txtConvert & 0xFF));

                        bytesUServerName[30 + offset] = DataConvertUtil.SetBits(bytesUServerName[30 + offset], 7, 6, Convert.ToByte(channel.LaunchPermissions));
                        bytesUServerName[30 + offset] = DataConvertUtil.SetBits(bytesUServerName[30 + offset], 5, 0, Convert.ToByte(channel.LaunchTime));

                        bytesUServerName[31 + offset] = DataConvertUtil.SetBits(bytesUServerName[31 + offset], 7, 6, Convert.ToByte(channel.IsOffline_ReversalEnable));
                        bytesUServerName[31 + offset] = DataConvertUtil.SetBits(bytesUServerName[31 + offset], 5, 5, Convert.ToByte(channel.IsCompandingEnable));
                        bytesUServerName[31 + offset] = DataConvertUtil.SetBits(bytesUServerName[31 + offset], 4, 4, Convert.ToByte(channel.IsScrambleEnable));
                        bytesUServerName[31 + offset] = DataConvertUtil.SetBits(bytesUServerName[31 + offset], 3, 0, Convert.ToByte(channel.Scramble));
                    }
                    // 14177 is 14113 + 64.
                    bytesUServerName.CopyTo(Allbytes, 14177);
                }
                // 152 bytes hold the scan list: a 12-byte name at 0, settings in bytes 14 to 23,
                // and 64 two-byte channel slots from 24 to 151.
                int ScanNameLen = 152;
                byte[] bytesScanName = HandSet.Take(ScanNameLen).ToArray();

                HandSet = HandSet.Skip(ScanNameLen).ToArray();
                RB58_Scan scan = Table["RB58_ScanData"] as RB58_Scan;
                if (scan != null)
                {
                    byte[] bytes1 = Encoding.UTF8.GetBytes(scan.ScanSheetName);
                    bytesScanName = DataConvertUtil.CopyModifyToTotal(bytesScanName, bytes1, 12, 0);
                    // Byte 14 packs the stay condition in the low nibble and the specified
                    // transmit channel in the high nibble; byte 15 holds the talkback flag in bit
                    // 3 and the hang time in the high nibble.
                    bytesScanName[14] = DataConvertUtil.SetBits(bytesScanName[14], 3, 0, Convert.ToByte(scan.ScanStayConditions));
                    bytesScanName[14] = DataConvertUtil.SetBits(bytesScanName[14], 7, 4, Convert.ToByte(scan.SpecifyTransmitChannel));
                    bytesScanName[15] = DataConvertUtil.SetBits(bytesScanName[15], 3, 3, Convert.ToByte(scan.IsTalkback));
                    bytesScanName[15] = DataConvertUtil.SetBits(bytesScanName[15], 7, 4, Convert.ToByte(scan.HangTime));
                    bytesScanName[16] = DataConvertUtil.SetBits(bytesScanName[16], 7, 0, Convert.ToByte(scan.ChannelsNum));
                    // `.Value` on a null nullable throws `InvalidOperationException`, so the scan
                    // section must carry the transmit channel and both priority channels.
                    byte[] bytes2 = DataConvertUtil.NumToDoubleBytes(scan.TransmitChannel.Value);
                    bytesScanName = DataConvertUtil.CopyModifyToTotal(bytesScanName, bytes2, 2, 17);
                    byte[] bytes3 = DataConvertUtil.NumToDoubleBytes(scan.PriorityChannel1.Value);
                    bytesScanName = DataConvertUtil.CopyModifyToTotal(bytesScanName, bytes3, 2, 19);
                    byte[] bytes4 = DataConvertUtil.NumToDoubleBytes(scan.PriorityChannel2.Value);
                    bytesScanName = DataConvertUtil.CopyModifyToTotal(bytesScanName, bytes4, 2, 21);
                    bytesScanName[23] = DataConvertUtil.SetBits(bytesScanName[23], 7, 0, Convert.ToByte(scan.ScanMode));
                    // As with zones, the listed channels fill the first slots and every remaining
                    // slot up to 64 is set to 0xFF 0xFF.
                    for (int i = 0; i < 64; i++)
                    {
                        if (i < scan.Channels.Count)
                        {
                            byte[] bytes3_3 = DataConvertUtil.NumToDoubleBytes(scan.Channels[i]);
                            bytesScanName = DataConvertUtil.CopyModifyToTotal(bytesScanName, bytes3_3, 2, i * 2 + 24);
                        }
                        else
                        {
                            byte[] bytestemp2 = new byte[] { 0xFF, 0xFF };
                            bytesScanName = DataConvertUtil.CopyModifyToTotal(bytesScanName, bytestemp2, 2, i * 2 + 24);

                        }
                    }
                }
                // 14210 is 14177 + 33.
                bytesScanName.CopyTo(Allbytes, 14210);
                // 26 bytes are a two-byte count plus two 12-byte VFO scan records starting at
                // offset 2.
                int VFOScanNameLen = 26;
                byte[] bytesVFOScanName = HandSet.Take(VFOScanNameLen).ToArray();
                HandSet = HandSet.Skip(VFOScanNameLen).ToArray();

                RB58_VFOScanList vfoscan = Table["RB58_VFOScanData"] as RB58_VFOScanList;
                if (vfoscan != null)
                {
                    // Only VFO scan entries whose sheet index is 0 are packed, and the count at
                    // offset 0 is taken from that filtered list.
                    List<RB58_VFOScan> vfoscanlist = vfoscan.VFOScanSheetList.Where(x => x.ScanSheetIndex == 0).ToList();
                    byte[] lenbytes = DataConvertUtil.NumToDoubleBytes(vfoscanlist.Count);
                    bytesVFOScanName = DataConvertUtil.CopyModifyToTotal(bytesVFOScanName, lenbytes, 2, 0);
                    for (int i = 0; i < vfoscanlist.Count; i++)
                    {
                        // A record uses +2 (transmit channel and scan condition nibbles), +3 (hang
                        // time, talkback bit 3, start condition bit 2), +4 (scan mode), then start
                        // and end frequencies at +5 and +9. Its last byte is not written.
                        int offset = i * 12;
                        bytesVFOScanName[2 + offset] = DataConvertUtil.SetBits(bytesVFOScanName[2 + offset], 7, 4, Convert.ToByte(vfoscanlist[i].DesignatedTransmissionChannel));
                        bytesVFOScanName[2 + offset] = DataConvertUtil.SetBits(bytesVFOScanName[2 + offset], 3, 0, Convert.ToByte(vfoscanlist[i].ScanConditions));

                        bytesVFOScanName[3 + offset] = DataConvertUtil.SetBits(bytesVFOScanName[3 + offset], 7, 4, Convert.ToByte(vfoscanlist[i].HangTime));
                        bytesVFOScanName[3 + offset] = DataConvertUtil.SetBits(bytesVFOScanName[3 + offset], 3, 3, Convert.ToByte(vfoscanlist[i].IsTalkback));
                        bytesVFOScanName[3 + offset] = DataConvertUtil.SetBits(bytesVFOScanName[3 + offset], 2, 2, Convert.ToByte(vfoscanlist[i].StartCondition));

                        bytesVFOScanName[4 + offset] = DataConvertUtil.SetBits(bytesVFOScanName[4 + offset], 7, 0, Convert.ToByte(vfoscanlist[i].ScanMode));

                        // Start and end are scaled to Hz by `rateFrequencyPoint` and rounded, so
                        // 400.025 MHz becomes 400025000, written as four host-order bytes.
                        byte[] fre1 = BitConverter.GetBytes(Convert.ToInt32(vfoscanlist[i].FrequencyStart * rateFrequencyPoint));
                        bytesVFOScanName = DataConvertUtil.CopyModifyToTotal(bytesVFOScanName, fre1, 4, 5 + offset);

                        byte[] fre2 = BitConverter.GetBytes(Convert.ToInt32(vfoscanlist[i].FrequencyEnd * rateFrequencyPoint));
                        bytesVFOScanName = DataConvertUtil.CopyModifyToTotal(bytesVFOScanName, fre2, 4, 9 + offset);
                    }
                }

                // 14362 is 14210 + 152.
                bytesVFOScanName.CopyTo(Allbytes, 14362);
                #region EMR审批

                // 30 bytes hold the alarm settings: a 12-byte name at 0, a revert channel at 15 to
                // 16, and packed fields in bytes 17 to 19.
                int UAlarmNameLen = 30;
                byte[] bytesUAlarmName = HandSet.Take(UAlarmNameLen).ToArray();
                HandSet = HandSet.Skip(UAlarmNameLen).ToArray();
                RB58_Emer emer = Table["RB58_EmerData"] as RB58_Emer;
                if (emer != null)
                {
                    byte[] bytes1 = Encoding.UTF8.GetBytes(emer.AlarmSheetName);
                    bytesUAlarmName = DataConvertUtil.CopyModifyToTotal(bytesUAlarmName, bytes1, 12, 0);
                    // Bytes 12 to 14 are skipped; the revert channel goes to 15 to 16, and a null
                    // value throws as it does in the scan block.
                    byte[] bytes2 = DataConvertUtil.NumToDoubleBytes(emer.AlarmRevertCh.Value);
                    bytesUAlarmName = DataConvertUtil.CopyModifyToTotal(bytesUAlarmName, bytes2, 2, 15);
                    // Byte 17 packs the transmitting channel type in bits 3 to 2, tone mode in bit
                    // 1 and alarm mode in bit 0.
                    bytesUAlarmName[17] = DataConvertUtil.SetBits(bytesUAlarmName[17], 3, 2, Convert.ToByte(emer.AlarmTransmittingChannelType));
                    bytesUAlarmName[17] = DataConvertUtil.SetBits(bytesUAlarmName[17], 1, 1, Convert.ToByte(emer.AlarmToneMode));
                    bytesUAlarmName[17] = DataConvertUtil.SetBits(bytesUAlarmName[17], 0, 0, Convert.ToByte(emer.AlarmMode));
                    // Bytes 18 and 19 each hold two nibbles (duration and cycle, then microphone
                    // time and interval), so each value must fit in 0 to 15.
                    bytesUAlarmName[18] = DataConvertUtil.SetBits(bytesUAlarmName[18], 7, 4, Convert.ToByte(emer.AlarmDuration));
                    bytesUAlarmName[18] = DataConvertUtil.SetBits(bytesUAlarmName[18], 3, 0, Convert.ToByte(emer.AlarmCycle));

                    bytesUAlarmName[19] = DataConvertUtil.SetBits(bytesUAlarmName[19], 7, 4, Convert.ToByte(emer.AlarmMICTime));
                    bytesUAlarmName[19] = DataConvertUtil.SetBits(bytesUAlarmName[19], 3, 0, Convert.ToByte(emer.AlarmInterval));
                }

                // 14388 is 14362 + 26; this last block ends at 14417.
                bytesUAlarmName.CopyTo(Allbytes, 14388);
                #endregion
            }
            catch (Exception e)
            {
                // Any failure, such as a missing file, a bad cast value or a null `.Value`, is
                // only logged. Blocks copied back before the failure stay in `Allbytes`, and later
                // blocks keep their old bytes.
                LogsUtil.Info(e.ToString());
            }
        }
        #endregion

    }
}

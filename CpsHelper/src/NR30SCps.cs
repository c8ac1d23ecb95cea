/*
 * Converts between a radio's memory record, held in Allbytes after its first 8 bytes, and three
 * hashTable entries: a ChannelData list, a SettingData object and a ParaInfo object. Open and
 * InitFactoryDataByNewCps fill hashTable from JSON files, HandleReciverEvent decodes Allbytes into
 * it, and GetAllInfo encodes it back into Allbytes. The image and the table are the state these
 * methods share. RadioType is set by the constructors here and in the model subclasses. It decides
 * the channel count, which channels are marked fixed, the frequency range and whether byte 77 is
 * used. When a file is missing or decoding throws, SetTable fills in empty defaults for absent
 * keys.
 */
using CpsHelper.Comm;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace CpsHelper.Spec
{
    /// <summary>
    /// Base for the NR30, NR630 and NR630S classes, which change only RadioType and the handshake
    /// string.
    /// </summary>
    public class NR30SCps: MivaVik_ReadAndWrite
    {
        public NR30SCps() 
        {
            RadioType = "NR30S";
            // DataByteLen sizes the buffer that GetAllInfo builds and copies into Allbytes at
            // offset 8.
            DataByteLen = 864;
        }
        /// <summary>
        /// Loads a saved project file into hashTable and returns an already completed Task. Any
        /// exception is logged and reported as false rather than thrown.
        /// </summary>
        public override Task<bool> Open(string filePath)
        {
            try
            {
                hashTable = ReadJsonFile_Cps(filePath);
                // A missing file does not make this false, because ReadJsonFile_Cps then returns a
                // table holding only empty defaults.
                if (hashTable == null)
                {
                    return Task.FromResult(false);
                }
                else
                {
                    return Task.FromResult(true);
                }
            }
            catch (Exception ex)
            {
                ZentaRo.Utils.LogsUtil.Error(ex.ToString());
                return Task.FromResult(false);
            }
        }
        public override void InitFactoryDataByNewCps()
        {
            // Factory defaults come from a per-model JSON file under the application's base
            // directory, named from RadioType; GetFactoryCh reads the same file.
            var path = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/" + RadioType + "_出厂设置参数.json";
            hashTable = ReadJsonFile_Cps(path);
        }
        public override void HandleReciverEvent()
        {
            // Clear runs before the try, so hashTable must already exist. Anything decoded before
            // an exception stays in the table, and SetTable in the catch adds only the keys still
            // missing.
            hashTable.Clear();
            try
            {
                List<NR30S_Channel> ChannelData = new List<NR30S_Channel>();
                // The first 8 bytes of Allbytes are not part of the record. All offsets below are
                // relative to Allbytes[8], matching where GetAllInfo copies its buffer back.
                byte[] bytesTemp = Allbytes.Skip(8).ToArray();
                // Each channel is a 16-byte slot at i * 16. Bytes 0 to 12 hold channel fields,
                // while bytes 13 to 15 of several slots carry the settings read further down (45
                // to 47, 77, 93, 109, 111, 126 and so on).
                for (int i = 0; i < 30; i++)
                {
                    // NR630 and NR630S decode only slots 0 to 15, so their ChannelData has 16
                    // entries; other models get 30.
                    if ((RadioType == "NR630" || RadioType == "NR630S") && i > 15)
                    {
                        break;
                    }
                    NR30S_Channel nr30s_Channel = new NR30S_Channel();
                    nr30s_Channel.ChannelSheetIndex = i;
                    // ChannelSheetIndex is zero-based; Index is the one-based number as a string.
                    nr30s_Channel.Index = (i + 1).ToString();
                    double ReciverFre;
                    double LaunchFre;
                    // Frequencies are packed BCD, least significant byte first. The four bytes are
                    // printed as hex pairs from byte 3 down to byte 0, and the digits are read as
                    // a decimal number. E.g. bytes 50 62 25 46 give "46256250", which divided by
                    // 100000 is 462.5625. An erased slot (FF FF FF FF) gives hex letters, TryParse
                    // fails, and the channel is added with only its index set.
                    if (double.TryParse(bytesTemp[i * 16 + 3].ToString("x2").PadLeft(2, '0') + bytesTemp[i * 16 + 2].ToString("x2").PadLeft(2, '0') + bytesTemp[i * 16 + 1].ToString("x2").PadLeft(2, '0') + bytesTemp[i * 16 + 0].ToString("x2").PadLeft(2, '0'), out ReciverFre))
                    {
                        nr30s_Channel.ReciverFre = ReciverFre / 100000d;
                        nr30s_Channel.ReciverFreStr = string.Format("{0:F5}", nr30s_Channel.ReciverFre);
                        if (double.TryParse(bytesTemp[i * 16 + 7].ToString("x2").PadLeft(2, '0') + bytesTemp[i * 16 + 6].ToString("x2").PadLeft(2, '0') + bytesTemp[i * 16 + 5].ToString("x2").PadLeft(2, '0') + bytesTemp[i * 16 + 4].ToString("x2").PadLeft(2, '0'), out LaunchFre))
                        {
                            // Status is set only when both frequencies parse.
                            nr30s_Channel.Status = true;
                            nr30s_Channel.LaunchFre = LaunchFre / 100000d;
                            nr30s_Channel.LaunchFreStr = string.Format("{0:F5}", nr30s_Channel.LaunchFre);
                            byte byteReciver = bytesTemp[i * 16 + 9];
                            // The high tone byte picks the form. 40 to 167 is an "N"-suffixed
                            // digital code, 168 to 254 an "I"-suffixed one, 255 is no tone, and
                            // below 40 is an analog value in tenths. Digital codes put (high minus
                            // base) above the low byte and print the result in octal. E.g. high
                            // 41, low 0x13 gives 275, octal 423, so "D423N".
                            if (byteReciver >= 40 && byteReciver < 168)
                            {
                                nr30s_Channel.ReciverValueIndex = "D" + Convert.ToString((((int)byteReciver - 40) << 8) | bytesTemp[i * 16 + 8], 8).PadLeft(3, '0') + "N";
                            }
                            else if (byteReciver >= 168 && byteReciver != 255)
                            {
                                nr30s_Channel.ReciverValueIndex = "D" + Convert.ToString((((int)byteReciver - 168) << 8) | bytesTemp[i * 16 + 8], 8).PadLeft(3, '0') + "I";
                            }
                            else if (byteReciver == 255)
                            {
                                // 255 means no tone, stored as "0"; GetAllInfo turns 0 back into
                                // FF FF.
                                nr30s_Channel.ReciverValueIndex = "0";
                            }
                            else
                            {
                                // Below 40 the two bytes form a 16-bit value in tenths, e.g. high
                                // 0x03, low 0x75 is 885, which becomes "88.5".
                                nr30s_Channel.ReciverValueIndex = (((byteReciver << 8) | bytesTemp[i * 16 + 8]) / 10d).ToString();
                            }
                            // The transmit tone uses bytes 10 and 11 with the same rules as the
                            // receive tone.
                            byte byteLaunch = bytesTemp[i * 16 + 11];
                            if (byteLaunch >= 40 && byteLaunch < 168)
                            {
                                nr30s_Channel.LaunchValueIndex = "D" + Convert.ToString((((int)byteLaunch - 40) << 8) | bytesTemp[i * 16 + 10], 8).PadLeft(3, '0') + "N";
                            }
                            else if (byteLaunch >= 168 && byteLaunch != 255)
                            {
                                nr30s_Channel.LaunchValueIndex = "D" + Convert.ToString((((int)byteLaunch - 168) << 8) | bytesTemp[i * 16 + 10], 8).PadLeft(3, '0') + "I";
                            }
                            else if (byteLaunch == 255)
                            {
                                nr30s_Channel.LaunchValueIndex = "0";
                            }
                            else
                            {
                                nr30s_Channel.LaunchValueIndex = (((byteLaunch << 8) | bytesTemp[i * 16 + 10]) / 10d).ToString();
                            }
                            // Byte 12 is a bit field: bit 4 bandwidth, bit 3 busy lock, bits 6 and
                            // 7 audio, bits 0 to 2 scramble. GetAllInfo packs it with the same
                            // layout.
                            nr30s_Channel.BandWidth = (bytesTemp[i * 16 + 12] & 0x10) >> 4;
                            // On models other than NR630 and NR630S, channel indices 7 to 13 are
                            // marked as having fixed bandwidth and power. These flags are neither
                            // read from nor written to the image.
                            nr30s_Channel.BandWidthFixed = (!string.IsNullOrEmpty(RadioType) && (RadioType == "NR630" || RadioType == "NR630S")) == false && (i >= 7 && i < 14) ? true : false;
                            nr30s_Channel.PowerFixed = (!string.IsNullOrEmpty(RadioType) && (RadioType == "NR630" || RadioType == "NR630S")) == false && (i >= 7 && i < 14) ? true : false;
                            nr30s_Channel.Audio = (bytesTemp[i * 16 + 12] & 0xC0) >> 6;
                            nr30s_Channel.Scramble = bytesTemp[i * 16 + 12] & 0x07;
                            // Power sits in a separate table, one byte per channel starting at
                            // offset 816.
                            nr30s_Channel.ChannelPower = (int)bytesTemp[816 + i];
                            nr30s_Channel.BusyLock = Convert.ToBoolean((bytesTemp[i * 16 + 12] & 0x08) >> 3);
                            // Scan membership is a bitmap from offset 496, using bit i % 8 of byte
                            // 496 + i / 8; e.g. channel index 10 is bit 2 of byte 497.
                            nr30s_Channel.ScanAdd = (bytesTemp[496 + i / 8] >> (i - i / 8 * 8)) & 1;
                            ChannelData.Add(nr30s_Channel);
                        }
                        else
                        {
                            ChannelData.Add(nr30s_Channel);
                        }
                    }
                    else
                    {
                        ChannelData.Add(nr30s_Channel);
                    }
                }
                hashTable.Add("ChannelData", ChannelData);
                // SaleArea comes from RadioType, not from the image: NR30S 0, NR630S 1, NR30 2,
                // otherwise 3. The password is up to six ASCII bytes split over offsets 13 to 15
                // and 29 to 31, with 0xFF fill and NULs dropped. Byte 45 packs voice prompts (bits
                // 0 and 1), beep (bit 2), battery save (bit 3), battery mode (bit 4) and MIC gain
                // (bit 5). QtDisable is true when byte 126 is zero.
                var SettingData = new NR30S_Setting()
                {
                    SaleArea = RadioType == "NR30S" ? 0 : RadioType == "NR630S" ? 1 : (RadioType == "NR30" ? 2 : 3),
                    Password_ReadAndWrite = Encoding.ASCII.GetString(bytesTemp.Skip(13).Take(3).Concat(bytesTemp.Skip(29).Take(3)).Where(l => l != 0xFF).ToArray()).Replace("\0", ""),
                    SquelchLevel = bytesTemp[46],
                    BatteryMode = (bytesTemp[45] & 0x10) >> 4,
                    TimeOut = bytesTemp[47],
                    MICGain = (bytesTemp[45] & 0x20) >> 5,
                    VoicePrompts = bytesTemp[45] & 0x03,
                    WarnMode = (int)bytesTemp[109],
                    QTTailMode = (int)bytesTemp[127],
                    ChannelNum = (int)bytesTemp[671],
                    DisplaySet = (int)bytesTemp[205],
                    WxChannel = (int)bytesTemp[191],
                    MenuExit = (int)bytesTemp[206],
                    BatterySave = Convert.ToBoolean(bytesTemp[45] & 0x08),
                    Beep = Convert.ToBoolean(bytesTemp[45] & 0x04),
                    QtDisable = !Convert.ToBoolean(bytesTemp[126]),
                    TxToneEnable = Convert.ToBoolean(bytesTemp[806]),
                    KeyLock = Convert.ToBoolean(bytesTemp[190]),
                    ChannelLock = Convert.ToBoolean(bytesTemp[189]),
                    NoiseReduce = Convert.ToBoolean(bytesTemp[157] & 0x01),
                    CTDCSEnable = Convert.ToBoolean(bytesTemp[93] & 0x01),
                    WeatherWarn = Convert.ToBoolean(bytesTemp[173]),
                    Offline = Convert.ToBoolean(bytesTemp[175] & 0x01),
                    ResetTime = (int)bytesTemp[143],
                    GroupChannel = (int)bytesTemp[111],
                    PTTAck = Convert.ToBoolean(bytesTemp[142]),
                    VOXEnable = Convert.ToBoolean(bytesTemp[797]),
                    VoxLevel = (int)bytesTemp[798],
                    VoxDelayTime = (int)bytesTemp[799],
                    PF1_Short = (int)bytesTemp[808],
                    PF1_Long = (int)bytesTemp[809],
                    PF2_Short = (int)bytesTemp[810],
                    PF2_Long = (int)bytesTemp[811],
                };
                hashTable.Add("SettingData", SettingData);
                // The frequency range strings are fixed per model family rather than read.
                // FreqType is read from byte 77 only for NR630; other models get 2.
                var ParaInfo = new NR30S_Info()
                {
                    FrequencyStartStr = (RadioType == "NR30S" || RadioType== "NR30") ? "462.56250" : "400.00000",
                    FrequencyEndStr = (RadioType == "NR30S" || RadioType == "NR30") ? "467.72500" : "480.00000",
                    MachineCode = RadioType,
                    FreqType = RadioType == "NR630" ? bytesTemp[77] : 2
                };
                hashTable.Add("ParaInfo", ParaInfo);
                // GetFactoryCh runs after all three entries are in place, so it finds SettingData
                // already present. Its own errors are logged inside it and do not reach the catch
                // below.
                GetFactoryCh();
            }
            catch (Exception ex)
            {
                // On a short or malformed image the exception is swallowed and missing keys get
                // empty defaults, so ChannelData, SettingData and ParaInfo are all present
                // afterwards.
                SetTable(hashTable);
            }
        }
        /// <summary>
        /// Rebuilds the DataByteLen-byte record from hashTable and copies it into Allbytes at
        /// offset 8. It returns false if a required entry is missing or any step throws. The buffer
        /// starts zeroed and flag fields are ORed in, so any byte this method does not set goes out
        /// as zero, replacing what HandleReciverEvent read there.
        /// </summary>
        public override bool GetAllInfo()
        {
            try
            {
                if (hashTable == null || !hashTable.Contains("ChannelData") || !hashTable.Contains("SettingData"))
                {
                    return false;
                }
                var bytes = new byte[DataByteLen];
                var ChannelData = hashTable["ChannelData"] as List<NR30S_Channel>;
                if (ChannelData == null)
                {
                    return false;
                }
                // Slot i receives ChannelData[i], so list order decides where each channel lands.
                // Slots beyond the end of the list stay zero.
                for (int i = 0; i < ChannelData.Count; i++)
                {
                    var channel = ChannelData[i];
                    if (channel.ReciverFre != null)
                    {
                        // This is the inverse of the BCD decode. The frequency times 100000 is
                        // rounded and written as 8 decimal digits, and each digit pair is parsed
                        // as a hex byte, lowest pair first. E.g. 462.5625 gives "46256250" and
                        // bytes 50 62 25 46.
                        string hex1 = ((long)Math.Round((double)(channel.ReciverFre * 100000d))).ToString().PadLeft(8, '0');
                        bytes[i * 16] = Convert.ToByte(hex1.Substring(6, 2), 16);
                        bytes[i * 16 + 1] = Convert.ToByte(hex1.Substring(4, 2), 16);
                        bytes[i * 16 + 2] = Convert.ToByte(hex1.Substring(2, 2), 16);
                        bytes[i * 16 + 3] = Convert.ToByte(hex1.Substring(0, 2), 16);
                    }
                    else
                    {
                        // A null frequency is written as FF FF FF FF, which HandleReciverEvent
                        // fails to parse and so reads back as an empty channel.
                        bytes[i * 16] = (byte)0xff;
                        bytes[i * 16 + 1] = (byte)0xff;
                        bytes[i * 16 + 2] = (byte)0xff;
                        bytes[i * 16 + 3] = (byte)0xff;
                    }

                    if (channel.LaunchFre != null)
                    {
                        string hex2 = ((long)Math.Round((double)(channel.LaunchFre * 100000d))).ToString().PadLeft(8, '0');
                        bytes[i * 16 + 4] = Convert.ToByte(hex2.Substring(6, 2), 16);
                        bytes[i * 16 + 5] = Convert.ToByte(hex2.Substring(4, 2), 16);
                        bytes[i * 16 + 6] = Convert.ToByte(hex2.Substring(2, 2), 16);
                        bytes[i * 16 + 7] = Convert.ToByte(hex2.Substring(0, 2), 16);
                    }
                    else
                    {
                        bytes[i * 16 + 4] = (byte)0xff;
                        bytes[i * 16 + 5] = (byte)0xff;
                        bytes[i * 16 + 6] = (byte)0xff;
                        bytes[i * 16 + 7] = (byte)0xff;
                    }
                    // Digital tones reverse the octal decode. The text between "D" and the suffix
                    // is read as octal; its low 8 bits go to byte 8, and byte 9 gets 40 (N) or 168
                    // (I) plus the upper bits. E.g. "D423N" gives 275, so bytes 0x13 and 41.
                    if (!string.IsNullOrEmpty(channel.ReciverValueIndex) && channel.ReciverValueIndex.StartsWith("D") && channel.ReciverValueIndex.EndsWith("N"))
                    {
                        var Index = channel.ReciverValueIndex.Substring(1, channel.ReciverValueIndex.Length - 2);
                        int Index_Num;
                        // If the middle part is not an integer, bytes 8 and 9 are left zero.
                        if (int.TryParse(Index, out Index_Num))
                        {
                            var value1 = Convert.ToInt32(Index, 8);
                            bytes[i * 16 + 8] = (byte)value1;
                            bytes[i * 16 + 9] = (byte)(40 + (value1 >> 8));
                        }
                    }
                    else if (!string.IsNullOrEmpty(channel.ReciverValueIndex) && channel.ReciverValueIndex.StartsWith("D") && channel.ReciverValueIndex.EndsWith("I"))
                    {
                        var Index = channel.ReciverValueIndex.Substring(1, channel.ReciverValueIndex.Length - 2);
                        int Index_Num;
                        if (int.TryParse(Index, out Index_Num))
                        {
                            var value1 = Convert.ToInt32(Index, 8);
                            bytes[i * 16 + 8] = (byte)value1;
                            bytes[i * 16 + 9] = (byte)(168 + (value1 >> 8));
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(channel.ReciverValueIndex) && double.TryParse(channel.ReciverValueIndex,out var value1))
                    {
                        int value2 = (int)(value1 * 10.0);
                        if (value2 == 0) { value2 = 0x00FFFF; }
                        bytes[i * 16 + 8] = (byte)(value2 & 0x00FF);
                        bytes[i * 16 + 9] = (byte)((value2 >> 8) & 0x00FF);
                    }
                    else
                    {
                        // Empty or unparsable text is also written as no tone.
                        bytes[i * 16 + 8] = (byte)0xff;
                        bytes[i * 16 + 9] = (byte)0xff;
                    }

                    // The transmit tone uses bytes 10 and 11 with the same encoding as the receive
                    // tone.
                    if (!string.IsNullOrEmpty(channel.LaunchValueIndex) && channel.LaunchValueIndex.StartsWith("D") && channel.LaunchValueIndex.EndsWith("N"))
                    {
                        var Index = channel.LaunchValueIndex.Substring(1, channel.LaunchValueIndex.Length - 2);
                        int Index_Num;
                        if (int.TryParse(Index, out Index_Num))
                        {
                            var value1 = Convert.ToInt32(Index, 8);
                            bytes[i * 16 + 10] = (byte)value1;
                            bytes[i * 16 + 11] = (byte)(40 + (value1 >> 8));
                        }
                    }
                    else if (!string.IsNullOrEmpty(channel.LaunchValueIndex) && channel.LaunchValueIndex.StartsWith("D") && channel.LaunchValueIndex.EndsWith("I"))
                    {
                        var Index = channel.LaunchValueIndex.Substring(1, channel.LaunchValueIndex.Length - 2);
                        int Index_Num;
                        if (int.TryParse(Index, out Index_Num))
                        {
                            var value1 = Convert.ToInt32(Index, 8);
                            bytes[i * 16 + 10] = (byte)value1;
                            bytes[i * 16 + 11] = (byte)(168 + (value1 >> 8));
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(channel.LaunchValueIndex) && double.TryParse(channel.LaunchValueIndex, out var value2))
                    {
                        int value3 = (int)(value2 * 10.0);
                        if (value3 == 0) { value3 = 0x00FFFF; }
                        bytes[i * 16 + 10] = (byte)(value3 & 0x00FF);
                        bytes[i * 16 + 11] = (byte)((value3 >> 8) & 0x00FF);
                    }
                    else
                    {
                        bytes[i * 16 + 10] = 0xFF;
                        bytes[i * 16 + 11] = 0xFF;
                    }
                    // Null channel fields fall back to defaults: bandwidth 1, power 2, audio 0,
                    // scramble 7, scan on. Each value is ORed into a zeroed byte at the bit
                    // positions HandleReciverEvent reads.
                    bytes[i * 16 + 12] |= (byte)((channel.BandWidth ?? 1) << 4);
                    bytes[816 + i] |= (byte)((channel.ChannelPower ?? 2) & 0x03);
                    bytes[i * 16 + 12] |= (byte)(((channel.Audio ?? 0) & 0x03) << 6);
                    bytes[i * 16 + 12] |= (byte)((channel.BusyLock ? 1 : 0) << 3);
                    bytes[i * 16 + 12] |= (byte)((channel.Scramble ?? 7) & 0x07);
                    // Sets bit i % 8 of byte 496 + i / 8. The OR keeps bits already set by earlier
                    // channels that share the byte.
                    bytes[496 + i / 8] |= (byte)(((channel.ScanAdd ?? 1) & 0x01) << (i - i / 8 * 8));
                }
                // Channel slots are already written to the local buffer, but a false return here
                // still comes before Allbytes is touched.
                var SettingData = hashTable["SettingData"] as NR30S_Setting;
                if (SettingData == null)
                {
                    return false;
                }
                // Both password fields start as 0xFF, so unused positions read back as empty. The
                // first three ASCII bytes go to 13 to 15 and the next three to 29 to 31; anything
                // past six is dropped. E.g. "12" fills 13 and 14 and leaves 15 as 0xFF.
                Array.Copy(new byte[] { 0xff, 0xff, 0xff }, 0, bytes, 13, 3);
                Array.Copy(new byte[] { 0xff, 0xff, 0xff }, 0, bytes, 29, 3);
                if (!string.IsNullOrEmpty(SettingData.Password_ReadAndWrite))
                {
                    byte[] pass = Encoding.ASCII.GetBytes(SettingData.Password_ReadAndWrite);
                    Array.Copy(pass, 0, bytes, 13, pass.Length > 3 ? 3 : pass.Length);
                    if (pass.Length > 3)
                    {
                        Array.Copy(pass, 3, bytes, 29, Math.Min(pass.Length - 3, 3));
                    }
                }
                // Null settings take the defaults after ??. Fields packed into byte 45 and the
                // other flag bytes are ORed into the zeroed buffer using the layout
                // HandleReciverEvent reads.
                bytes[46] = (byte)(SettingData.SquelchLevel ?? 5);
                bytes[45] |= (byte)((SettingData.BatteryMode ?? 0) << 4);
                bytes[47] = (byte)(SettingData.TimeOut ?? 3);
                bytes[45] |= (byte)((SettingData.MICGain ?? 1) << 5);
                bytes[45] |= (byte)((SettingData.VoicePrompts ?? 0) & 0x03);
                bytes[109] = (byte)(SettingData.WarnMode ?? 0);
                bytes[127] = (byte)(SettingData.QTTailMode ?? 1);
                bytes[671] = (byte)(SettingData.ChannelNum ?? 0);
                bytes[205] = (byte)(SettingData.DisplaySet ?? 0);
                bytes[191] = (byte)(SettingData.WxChannel ?? 0);
                bytes[206] = (byte)(SettingData.MenuExit ?? 0);
                bytes[45] |= (byte)((SettingData.BatterySave ? 1 : 0) << 3);
                bytes[45] |= (byte)((SettingData.Beep ? 1 : 0) << 2);
                // Stored inverted: the byte is 1 when QtDisable is false.
                bytes[126] |= (byte)(!SettingData.QtDisable ? 1 : 0);
                bytes[806] |= (byte)(SettingData.TxToneEnable ? 1 : 0);
                bytes[190] = (byte)(SettingData.KeyLock ? 1 : 0);
                bytes[189] = (byte)(SettingData.ChannelLock ? 1 : 0);
                bytes[157] |= (byte)(SettingData.NoiseReduce ? 1 : 0);
                bytes[93] |= (byte)(SettingData.CTDCSEnable ? 1 : 0);
                bytes[173] = (byte)(SettingData.WeatherWarn ? 1 : 0);
                bytes[175] |= (byte)(SettingData.Offline ? 1 : 0);
                bytes[143] = (byte)(SettingData.ResetTime ?? 0x0F);
                bytes[111] = (byte)(SettingData.GroupChannel ?? 0x00);
                bytes[142] = (byte)(SettingData.PTTAck ? 1 : 0);
                bytes[797] = (byte)(SettingData.VOXEnable ? 1 : 0);
                bytes[798] = (byte)(SettingData.VoxLevel ?? 1);
                bytes[799] = (byte)(SettingData.VoxDelayTime ?? 4);
                bytes[808] = (byte)(SettingData.PF1_Short ?? 20);
                bytes[809] = (byte)(SettingData.PF1_Long ?? 20);
                bytes[810] = (byte)(SettingData.PF2_Short ?? 82);
                bytes[811] = (byte)(SettingData.PF2_Long ?? 8);
                // If ParaInfo is absent or of another type, the cast gives null and the ?. and ??
                // write FreqType 2. Byte 77 is written only for NR630, the same model for which
                // HandleReciverEvent reads it.
                var ParaInfo = hashTable["ParaInfo"] as NR30S_Info;
                if(RadioType == "NR630")
                {
                    bytes[77] = (byte)(ParaInfo?.FreqType ?? 2);
                }
                // Allbytes changes only here, after every field is encoded. Allbytes[8] through
                // Allbytes[8 + DataByteLen - 1] are overwritten.
                Array.Copy(bytes, 0, Allbytes, 8, bytes.Length);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        
        /// <summary>
        /// Builds a fresh table from a JSON project file. It records RadioType and lets
        /// CommUtil.GetItem fill ParaInfo, SettingData and ChannelData from the parsed object. A
        /// missing file, or any exception such as a root that is not a JSON object, yields a table
        /// with empty defaults instead; exceptions are also logged.
        /// </summary>
        public Hashtable ReadJsonFile_Cps(string filePath)
        {
            Hashtable hashtable = new Hashtable();
            try
            {
                if (File.Exists(filePath))
                {
                    var jsonString = new JObject();
                    using (StreamReader sr = File.OpenText(filePath))
                    {
                        using (JsonTextReader reader = new JsonTextReader(sr))
                        {
                            jsonString = (JObject)JToken.ReadFrom(reader);
                        }
                    }
                    hashtable.Add("RadioType", RadioType);
                    hashtable = CommUtil.GetItem<NR30S_Info>(hashtable, "ParaInfo", jsonString);
                    hashtable = CommUtil.GetItem<NR30S_Setting>(hashtable, "SettingData", jsonString);
                    hashtable = CommUtil.GetItem<List<NR30S_Channel>>(hashtable, "ChannelData", jsonString);
                    // For NR630 only, the loaded settings and channels are also stored under the
                    // factory keys via TryDeepClone.
                    if (RadioType == "NR630")
                    {
                        hashtable.Add("FactorySettingData", hashtable["SettingData"].TryDeepClone());
                        hashtable.Add("FactoryChannelData", hashtable["ChannelData"].TryDeepClone());
                    }
                    return hashtable;
                }
                else
                {
                    SetTable(hashtable);
                    return hashtable;
                }
            }
            catch (Exception ex)
            {
                ZentaRo.Utils.LogsUtil.Error(ex.ToString());
                SetTable(hashtable);
                return hashtable;
            }
        }

        /// <summary>
        /// Adds empty defaults only for keys that are absent and leaves existing entries untouched,
        /// so it can complete a partly filled table.
        /// </summary>
        private void SetTable(Hashtable table)
        {
            if (!table.Contains("ChannelData"))
            {
                table.Add("ChannelData", new List<NR30S_Channel>());
            }
            if (!table.Contains("SettingData"))
            {
                table.Add("SettingData", new NR30S_Setting());
            }
            if (!table.Contains("ParaInfo"))
            {
                table.Add("ParaInfo", new NR30S_Info());
            }
        }
        /// <summary>
        /// Handshake string for NR30S; each model subclass overrides it with its own.
        /// </summary>
        public override string GetShakeHandStr()
        {
            return "50484f4752b3a3";
        }
        /// <summary>
        /// Loads the model's factory JSON and stores its channels and settings in hashTable as
        /// FactoryChannelData and FactorySettingData, replacing earlier factory entries. A missing
        /// file, or an object without ChannelData, changes nothing. Errors are logged, not thrown.
        /// </summary>
        private void GetFactoryCh()
        {
            var path = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/" + RadioType + "_出厂设置参数.json";
            try
            {
                if (File.Exists(path))
                {
                    var jsonString = new JObject();
                    using (StreamReader sr = File.OpenText(path))
                    {
                        using (JsonTextReader reader = new JsonTextReader(sr))
                        {
                            jsonString = (JObject)JToken.ReadFrom(reader);
                        }
                    }
                    if (jsonString.ContainsKey("ChannelData"))
                    {
                        var ChannelData = jsonString["ChannelData"];
                        if (ChannelData != null)
                        {
                            // Hashtable.Add throws on an existing key, hence the separate replace
                            // branch.
                            if (!hashTable.ContainsKey("FactoryChannelData"))
                            {
                                hashTable.Add("FactoryChannelData", ChannelData.ToObject<List<NR30S_Channel>>());
                            }
                            else
                            {
                                hashTable["FactoryChannelData"] = ChannelData.ToObject<List<NR30S_Channel>>();
                            }
                        }
                        var SettingData = jsonString["SettingData"];
                        if (SettingData != null)
                        {
                            var SettingData1 = SettingData.ToObject<NR30S_Setting>();
                            // HandleReciverEvent adds SettingData before calling this method, so
                            // on that path the indexer branch runs, which adds or replaces
                            // FactorySettingData.
                            if (!hashTable.ContainsKey("SettingData"))
                            {
                                hashTable.Add("FactorySettingData", SettingData1);
                            }
                            else
                            {
                                hashTable["FactorySettingData"] = SettingData1;
                            }
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                ZentaRo.Utils.LogsUtil.Error(ex.ToString());
            }
        }
    }
}

/*
 * Converts between the radio's binary memory image and a keyed table of channel, setting and info
 * objects. Open and InitFactoryDataByNewCps fill the table from a JSON file through
 * ReadJsonFile_Cps. HandleReciverEvent decodes Allbytes, after its 8-byte prefix, into the table.
 * GetAllInfo encodes the table into a 1276-byte block and copies it back into Allbytes at offset
 * 8. Both hashTable and Allbytes are shared base-class state, so the decode and encode paths
 * always work on whatever the last load or read left there; SetTable fills in defaults for any key
 * missing after a failure.
 */
using CpsHelper.Comm;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;

namespace CpsHelper.Spec
{
    /// <summary>
    /// RB26H 系列CPS
    /// </summary>
    public class RB26HCps : MivaVik_ReadAndWrite
    {
        /// <summary>
        /// RadioType starts as RB26H, and the constructor never sets RB626H. The RB626H branches
        /// below apply only if RadioType is changed to that value after construction.
        /// </summary>
        public RB26HCps()
        {
            RadioType = "RB26H";
            DataByteLen = 1184;
        }


        /// <summary>
        /// The work runs synchronously and is wrapped in a completed task. Any exception is logged
        /// and reported as false instead of being thrown.
        /// </summary>
        public override Task<bool> Open(String filePath)
        {
            try
            {
                hashTable = ReadJsonFile_Cps(filePath);
                if (hashTable == null) return Task.FromResult(false);
                return Task.FromResult(true);
            }
            catch (Exception e)
            {
                LogsUtil.Error(e.ToString());
                return Task.FromResult(false);
            }
        }

        public override void InitFactoryDataByNewCps()
        {
            // The path is built from the application base directory and RadioType, so each model
            // reads its own factory file. If the file is missing, ReadJsonFile_Cps returns a table
            // of defaults.
            String newcpsPath = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/" +
                                RadioType + "_出厂设置参数.json";
            hashTable = ReadJsonFile_Cps(newcpsPath);
        }

        /// <summary>
        /// 处理数据包 发给上位机解析成为界面可识别的数据格式
        /// </summary>
        public override void HandleReciverEvent()
        {
            // The table is cleared first so the keys below can be added without duplicate-key
            // exceptions.
            hashTable.Clear();
            try
            {
                List<RB26H_Channel> hlChannels = new List<RB26H_Channel>();
                // The first 8 bytes of Allbytes are a prefix. Every offset below is relative to
                // the data that follows it.
                byte[] bytes = Allbytes.Skip(8).ToArray();
                // Each channel is a 16-byte record at i * 16. There are 30 channels, or 16 when
                // RadioType is RB626H.
                for (int i = 0; i < 30; i++)
                {
                    if (RadioType=="RB626H" && i>15)
                    {
                        break;
                    }
                    RB26H_Channel hlChannel = new RB26H_Channel();
                    hlChannel.ChannelSheetIndex = i;
                    hlChannel.Index = (i + 1).ToString();
                    // Each frequency is four BCD bytes, least significant first. The bytes are
                    // printed as hex, highest byte first, and then parsed as a decimal number.
                    // Example: bytes 50 62 25 46 give "46256250", which becomes 462.5625 after
                    // dividing by 100000. A byte with a hex letter, such as 0xFF, makes the parse
                    // fail.
                    if (!double.TryParse(
                            $"{bytes[i * 16 + 3]:x2}".PadLeft(2, '0') +
                            $"{bytes[i * 16 + 2]:x2}".PadLeft(2, '0') +
                            $"{bytes[i * 16 + 1]:x2}".PadLeft(2, '0') +
                            $"{bytes[i * 16 + 0]:x2}".PadLeft(2, '0'), out var reciver))
                    {
                        // The channel is still added, with only its index set, so list positions
                        // stay aligned with channel numbers.
                        hlChannels.Add(hlChannel);
                        continue;
                    }

                    hlChannel.ReciverFre = reciver / 100000.0;
                    hlChannel.ReciverFreStr = string.Format("{0:F5}", hlChannel.ReciverFre);

                    if (!double.TryParse(
                            $"{bytes[i * 16 + 7]:x2}".PadLeft(2, '0') +
                            $"{bytes[i * 16 + 6]:x2}".PadLeft(2, '0') +
                            $"{bytes[i * 16 + 5]:x2}".PadLeft(2, '0') +
                            $"{bytes[i * 16 + 4]:x2}".PadLeft(2, '0'), out var launch))
                    {
                        hlChannels.Add(hlChannel);
                        continue;
                    }

                    // Status becomes true only when both the receive and transmit frequencies
                    // decode.
                    hlChannel.Status = true;
                    hlChannel.LaunchFre = launch / 100000.0;
                    hlChannel.LaunchFreStr = string.Format("{0:F5}", hlChannel.LaunchFre);
                    // The tone's high byte selects the format. Values 40–167 give a digital code
                    // with an "N" suffix, and 168–254 give one with an "I" suffix. In both, the
                    // high byte minus its base is joined with the low byte and printed in octal.
                    // Example: high 40 and low 19 give "D023N".
                    var tempByte = bytes[i * 16 + 9];
                    if (tempByte >= 40 && tempByte < 168)
                    {
                        hlChannel.ReciverValueIndex = "D" +
                                                      Convert
                                                          .ToString(((tempByte - 40) << 8) |
                                                                    bytes[i * 16 + 8], 8)
                                                          .PadLeft(3, '0') + "N";
                    }
                    else if (tempByte >= 168 && tempByte != 255)
                    {
                        hlChannel.ReciverValueIndex = "D" +
                                                      Convert
                                                          .ToString(((tempByte - 168) << 8) |
                                                                    bytes[i * 16 + 8], 8)
                                                          .PadLeft(3, '0') + "I";
                    }
                    else if (tempByte == 0xFF)
                    {
                        // A high byte of 0xFF means no tone and becomes "0". GetAllInfo writes "0"
                        // back as 0xFFFF.
                        hlChannel.ReciverValueIndex = "0";
                    }
                    else
                    {
                        // Below 40, the two bytes form a tone value in tenths. Example: high 0x03
                        // and low 0x54 give 852, shown as "85.2".
                        hlChannel.ReciverValueIndex = (((tempByte << 8) | bytes[i * 16 + 8]) / 10.0).ToString();
                    }

                    // The transmit tone uses the same scheme in bytes 10 (low) and 11 (high).
                    tempByte = bytes[i * 16 + 11];
                    if (tempByte >= 40 && tempByte < 168)
                    {
                        hlChannel.LaunchValueIndex = "D" +
                                                     Convert
                                                         .ToString(((tempByte - 40) << 8) |
                                                                   bytes[i * 16 + 10], 8)
                                                         .PadLeft(3, '0') + "N";
                    }
                    else if (tempByte >= 168 && tempByte != 255)
                    {
                        hlChannel.LaunchValueIndex = "D" +
                                                     Convert
                                                         .ToString(((tempByte - 168) << 8) |
                                                                   bytes[i * 16 + 10], 8)
                                                         .PadLeft(3, '0') + "I";
                    }
                    else if (tempByte == 0xFF)
                    {
                        hlChannel.LaunchValueIndex = "0";
                    }
                    else
                    {
                        hlChannel.LaunchValueIndex = (((tempByte << 8) | bytes[i * 16 + 10]) / 10.0).ToString();
                    }

                    // Byte 12 of each record packs bit fields: bits 0–2 hold Scramble, bit 3
                    // BusyLock, bit 4 BandWidth and bits 6–7 Audio.
                    hlChannel.BandWidth = (bytes[i * 16 + 12] >> 4) & 0x01;
                    if (!string.IsNullOrEmpty(RadioType) || RadioType!="RB626H")
                    {
                        // Channels at zero-based indexes 7 through 13, which are channels 8 to 14,
                        // are flagged as having a fixed bandwidth.
                        hlChannel.BandWidthFixed = i is >= 7 and < 14;
                    }
                    if (!string.IsNullOrEmpty(RadioType) || RadioType != "RB626H")
                    {
                        // Channel power is stored in a separate per-channel table starting at
                        // offset 816, not inside the 16-byte record.
                        hlChannel.ChannelPower = bytes[816 + i];
                    }
                    hlChannel.PowerFixed = i is >= 7 and < 14;
                    hlChannel.Scramble = bytes[i * 16 + 12] & 0x07;
                    hlChannel.Audio = (bytes[i * 16 + 12] & 0xC0) >> 6;
                    hlChannel.BusyLock = Convert.ToBoolean((bytes[i * 16 + 12] & 0x08) >> 3);
                    // The scan list is a 32-bit bitmap at offsets 496–499, with byte i / 8 and bit
                    // i % 8. Example: channel index 10 reads bit 2 of byte 497.
                    hlChannel.ScanAdd = (bytes[496 + (i < 8 ? 0 : i < 16 ? 1 : i < 24 ? 2 : 3)] >>
                                          (i - (i < 8 ? 0 : i < 16 ? 8 : i < 24 ? 16 : 24))) & 0x01;
                    // Any nonzero byte in the table at offset 1024 reads as true.
                    hlChannel.Spec = Convert.ToBoolean(bytes[1024 + i]);
                    // Each channel has a 4-byte code at 1056 + i * 4. It is kept as a hex string
                    // without spaces, and GetAllInfo parses it back.
                    hlChannel.Code = DataConvertUtil
                                     .ByteToHexStr(
                                         bytes.Skip(1056 + i * 4).Take(4)
                                             .ToArray())
                                     .Replace(" ", "");
                    hlChannels.Add(hlChannel);
                }

                hashTable.Add("ChannelData", hlChannels);

                RB26H_Setting hlSeting = new RB26H_Setting();
                // SaleArea is taken from RadioType, not from the image.
                hlSeting.SaleArea = RadioType == "RB626H" ? 1 : 0;
                // The password is up to six ASCII characters, split across two 3-byte fields at 13
                // and 29. The 0xFF a write pads it with and NUL padding are removed.
                hlSeting.Password_ReadAndWrite = Encoding.ASCII.GetString(bytes.Skip(13).Take(3)
                    .Concat(bytes.Skip(29).Take(3)).Where(l => l != 0xFF).ToArray()).Replace("\0", "");
                hlSeting.SquelchLevel = bytes[46];
                // Byte 45 packs several settings: bits 0–1 hold VoicePrompts, bit 2 Beep, bit 3
                // BatterySave, bit 4 BatteryMode and bit 5 MICGain.
                hlSeting.BatteryMode = ((bytes[45]) & 0x10) >> 4;
                hlSeting.TimeOut = bytes[47];
                hlSeting.MICGain = ((bytes[45]) & 0x20) >> 5;
                hlSeting.VoicePrompts = ((bytes[45]) & 0x03);
                hlSeting.WarnMode = bytes[109];
                hlSeting.QTTailMode = bytes[127];
                // STE is true when bit 0 of byte 126 is clear. RemoveCTDCS, read below, is true
                // when the whole of byte 126 is nonzero. GetAllInfo writes byte 126 from STE
                // alone.
                hlSeting.STE = !Convert.ToBoolean(bytes[126] & 0x01);
                hlSeting.QtDisable = Convert.ToBoolean(bytes[93] & 0x01);
                hlSeting.ChannelNum = bytes[205];
                hlSeting.WxChannel = bytes[221];
                hlSeting.BatterySave = Convert.ToBoolean(bytes[45] & 0x08);
                hlSeting.TxToneEnable = bytes[806] == 1;
                hlSeting.Beep = Convert.ToBoolean(bytes[45] & 0x04);
                hlSeting.RemoveCTDCS = Convert.ToBoolean((bytes[126]));
                hlSeting.Roger = Convert.ToBoolean(bytes[190]);
                hlSeting.WeatherWarn = Convert.ToBoolean(bytes[222]);
                hlSeting.VoxLevel = bytes[798];
                hlSeting.VoxDelayTime = bytes[799];
                hlSeting.Sk1_Long = bytes[809];
                hlSeting.SK2_Long = bytes[811];
                hashTable.Add("SettingData", hlSeting);

                RB26H_Info hlInfo = new RB26H_Info();
                // The frequency range and MachineCode are fixed strings chosen by RadioType and
                // are not read from the image.
                hlInfo.FrequencyStartStr = RadioType == "RB26H" ? "462.56250" : "400.00000";
                hlInfo.FrequencyEndStr = RadioType == "RB26H" ? "467.72500" : "480.00000";
                hlInfo.MachineCode = RadioType;
                hashTable.Add("ParaInfo", hlInfo);
            }
            catch (Exception)
            {
                // After a decode error, SetTable adds defaults only for keys not yet added, so any
                // entries decoded before the failure stay in the table.
                SetTable(hashTable);
                return;
            }
        }

        /// <summary>
        /// 组织数据包 (发给对讲机)
        /// </summary>
        public override Boolean GetAllInfo()
        {
            try
            {
                // Encoding needs both ChannelData and SettingData, as loaded from JSON or decoded
                // from the radio. Without them, Allbytes is left unchanged.
                if (hashTable == null || !hashTable.Contains("ChannelData") || !hashTable.Contains("SettingData"))
                {
                    return false;
                }

                // The new array starts at zero, which lets the bit fields below be combined with
                // OR. Any byte not written stays 0.
                byte[] bytes = new byte[1276];
                List<RB26H_Channel>? hlChannels = hashTable["ChannelData"] as List<RB26H_Channel>;
                // RB26H needs at least 30 channels and RB626H at least 16. Every entry in the list
                // is encoded, so extra entries are written into the following record slots.
                if (RadioType == "RB26H")
                {
                    if (hlChannels == null || hlChannels.Count < 30) return false;
                }
                if (RadioType == "RB626H")
                {
                    if (hlChannels == null || hlChannels.Count < 16) return false;
                }
                for (int i = 0; i < hlChannels.Count; i++)
                {
                    RB26H_Channel channel = hlChannels[i];

                    if (channel.ReciverFre != null)
                    {
                        // This reverses the BCD decode. Example: 462.5625 × 100000 gives
                        // "46256250". Its pairs are read as hex, so the bytes become 0x50, 0x62,
                        // 0x25 and 0x46, least significant first.
                        var reciver = Math.Round((double)channel.ReciverFre * 100000).ToString().PadLeft(8, '0');
                        bytes[i * 16 + 0] = Convert.ToByte(reciver.Substring(6, 2), 16);
                        bytes[i * 16 + 1] = Convert.ToByte(reciver.Substring(4, 2), 16);
                        bytes[i * 16 + 2] = Convert.ToByte(reciver.Substring(2, 2), 16);
                        bytes[i * 16 + 3] = Convert.ToByte(reciver.Substring(0, 2), 16);
                    }
                    else
                    {
                        // A missing frequency is written as four 0xFF bytes, which
                        // HandleReciverEvent fails to parse and so leaves the channel without
                        // frequencies.
                        bytes[i * 16 + 0] = 0XFF;
                        bytes[i * 16 + 1] = 0XFF;
                        bytes[i * 16 + 2] = 0XFF;
                        bytes[i * 16 + 3] = 0XFF;
                    }

                    if (channel.LaunchFre != null)
                    {
                        var transmit = Math.Round((double)channel.LaunchFre * 100000).ToString().PadLeft(8, '0');
                        bytes[i * 16 + 4] = Convert.ToByte(transmit.Substring(6, 2), 16);
                        bytes[i * 16 + 5] = Convert.ToByte(transmit.Substring(4, 2), 16);
                        bytes[i * 16 + 6] = Convert.ToByte(transmit.Substring(2, 2), 16);
                        bytes[i * 16 + 7] = Convert.ToByte(transmit.Substring(0, 2), 16);
                    }
                    else
                    {
                        bytes[i * 16 + 4] = 0XFF;
                        bytes[i * 16 + 5] = 0XFF;
                        bytes[i * 16 + 6] = 0XFF;
                        bytes[i * 16 + 7] = 0XFF;
                    }

                    // "D023N" is parsed as octal 023, which is 19. The low byte becomes 19 and the
                    // high byte becomes 40 + (19 >> 8) = 40, mirroring the decode.
                    if (!string.IsNullOrEmpty(channel.ReciverValueIndex) &&
                        channel.ReciverValueIndex.StartsWith("D") &&
                        channel.ReciverValueIndex.EndsWith("N"))
                    {
                        string ch_temp =
                            channel.ReciverValueIndex.Substring(1, channel.ReciverValueIndex.Length - 2);
                        // The int.TryParse call only checks that the digits form a number. When it
                        // fails, bytes 8 and 9 stay 0.
                        if (int.TryParse(ch_temp, out int dig))
                        {
                            int num = Convert.ToInt32(ch_temp, 8);
                            bytes[i * 16 + 8] = (byte)(num);
                            bytes[i * 16 + 9] = (byte)(40 + (num >> 8));
                        }
                    }
                    else if (!string.IsNullOrEmpty(channel.ReciverValueIndex) &&
                             channel.ReciverValueIndex.StartsWith("D") &&
                             channel.ReciverValueIndex.EndsWith("I"))
                    {
                        string ch_temp =
                            channel.ReciverValueIndex.Substring(1, channel.ReciverValueIndex.Length - 2);
                        if (int.TryParse(ch_temp, out int dig))
                        {
                            int num = Convert.ToInt32(ch_temp, 8);
                            bytes[i * 16 + 8] = (byte)(num);
                            // Codes with an "I" suffix use base 168 for the high byte instead of
                            // 40.
                            bytes[i * 16 + 9] = (byte)(168 + (num >> 8));
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(channel.ReciverValueIndex))
                        {
                            // A tone in tenths is scaled by 10. Example: "85.2" gives 852, written
                            // as low 0x54 and high 0x03. A value of zero is written as 0xFFFF,
                            // which is the no-tone marker.
                            if (double.TryParse(channel.ReciverValueIndex, out double dig))
                            {
                                int num = (int)(dig * 10.0);
                                if (num == 0)
                                {
                                    num = 0xFFFF;
                                }

                                bytes[i * 16 + 8] = (byte)(num & 0xFF);
                                bytes[i * 16 + 9] = (byte)((num >> 8) & 0xFF);
                            }
                            else
                            {
                                // A tone string that cannot be parsed, or an empty one, is stored
                                // as 0xFFFF (no tone).
                                bytes[i * 16 + 8] = 0xFF;
                                bytes[i * 16 + 9] = 0xFF;
                            }
                        }
                        else
                        {
                            bytes[i * 16 + 8] = 0xFF;
                            bytes[i * 16 + 9] = 0xFF;
                        }
                    }

                    // The transmit tone uses the same encoding in bytes 10 and 11.
                    if (!string.IsNullOrEmpty(channel.LaunchValueIndex) &&
                        channel.LaunchValueIndex.StartsWith("D") &&
                        channel.LaunchValueIndex.EndsWith("N"))
                    {
                        string ch_temp =
                            channel.LaunchValueIndex.Substring(1, channel.LaunchValueIndex.Length - 2);
                        if (int.TryParse(ch_temp, out int dig))
                        {
                            int num = Convert.ToInt32(ch_temp, 8);
                            bytes[i * 16 + 10] = (byte)(num);
                            bytes[i * 16 + 11] = (byte)(40 + (num >> 8));
                        }
                    }
                    else if (!string.IsNullOrEmpty(channel.LaunchValueIndex) &&
                             channel.LaunchValueIndex.StartsWith("D") &&
                             channel.LaunchValueIndex.EndsWith("I"))
                    {
                        string ch_temp =
                            channel.LaunchValueIndex.Substring(1, channel.LaunchValueIndex.Length - 2);
                        if (int.TryParse(ch_temp, out int dig))
                        {
                            int num = Convert.ToInt32(ch_temp, 8);
                            bytes[i * 16 + 10] = (byte)(num);
                            bytes[i * 16 + 11] = (byte)(168 + (num >> 8));
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(channel.LaunchValueIndex))
                        {
                            if (double.TryParse(channel.LaunchValueIndex, out double dig))
                            {
                                int num = (int)(dig * 10.0);
                                if (num == 0)
                                {
                                    num = 0xFFFF;
                                }

                                bytes[i * 16 + 10] = (byte)(num & 0xFF);
                                bytes[i * 16 + 11] = (byte)((num >> 8) & 0xFF);
                            }
                            else
                            {
                                bytes[i * 16 + 10] = 0xFF;
                                bytes[i * 16 + 11] = 0xFF;
                            }
                        }
                        else
                        {
                            bytes[i * 16 + 10] = 0xFF;
                            bytes[i * 16 + 11] = 0xFF;
                        }
                    }

                    // These bit fields are masked into the byte-12 layout that HandleReciverEvent
                    // reads. Null values count as 0.
                    bytes[i * 16 + 12] |= (byte)(((channel.BandWidth ?? 0) & 0x01) << 4);
                    bytes[(816 + i)] |= (byte)(channel.ChannelPower ?? 0);
                    bytes[i * 16 + 12] |= (byte)(((channel.Audio ?? 0) << 6) & (0xC0));
                    bytes[i * 16 + 12] |= (byte)((channel.Scramble ?? 0) & 0x07);
                    bytes[i * 16 + 12] |= (byte)((channel.BusyLock ? 1 : 0) << 3);
                    // Sets bit i % 8 of byte 496 + i / 8 in the scan bitmap.
                    bytes[496 + (i < 8 ? 0 : i < 16 ? 1 : i < 24 ? 2 : 3)] |= (byte)(((channel.ScanAdd ?? 0) & 0x01) <<
                                                                                     (i - (i < 8 ? 0 : i < 16 ? 8 : i < 24 ? 16 : 24)));
                    bytes[1024 + i] = (byte)(channel.Spec ? 0x01 : 0x00);

                    // The code is padded on the right to 8 hex digits, and at most 4 bytes are
                    // copied. Example: "12AB" is written as 12 AB 00 00.
                    byte[] bs = DataConvertUtil.HexStrTobyte((channel.Code ?? "").PadRight(8, '0'));
                    Array.Copy(bs, 0, bytes, 1056 + i * 4, bs.Length > 4 ? 4 : bs.Length);
                }

                RB26H_Setting? setting = hashTable["SettingData"] as RB26H_Setting;
                if (setting == null) return false;
                // Both password fields default to 0xFF, and the decode step strips these bytes.
                // Example: "12" fills offsets 13 and 14, and offset 15 stays 0xFF.
                Array.Copy(new byte[] { 0xFF, 0xFF, 0xFF }, 0, bytes, 13, 3);
                Array.Copy(new byte[] { 0xFF, 0xFF, 0xFF }, 0, bytes, 29, 3);
                // Only a password made of digits is written. The first three characters go to
                // offset 13 and the next three to 29; characters beyond the sixth are not written.
                if (!string.IsNullOrEmpty(setting.Password_ReadAndWrite) &&
                    Regex.IsMatch(setting.Password_ReadAndWrite, @"^\d+$"))
                {
                    byte[] passwordBytes =
                        Encoding.ASCII.GetBytes(setting.Password_ReadAndWrite);
                    Array.Copy(passwordBytes, 0, bytes, 13, passwordBytes.Length > 3 ? 3 : passwordBytes.Length);
                    if (passwordBytes.Length > 3)
                    {
                        Array.Copy(passwordBytes, 3, bytes, 29, Math.Min(passwordBytes.Length - 3, 3));
                    }
                }

                // Packs byte 45 with the same bit positions that HandleReciverEvent reads.
                bytes[45] |= (byte)(((setting.BatteryMode ?? 0) & 0x01) << 4);
                bytes[45] |= (byte)(((setting.MICGain ?? 0) & 0x01) << 5);
                bytes[45] |= (byte)((setting.VoicePrompts ?? 0) & 0x03);
                bytes[45] |= (byte)((setting.BatterySave ? 1 : 0) << 3);
                bytes[45] |= (byte)((setting.Beep ? 1 : 0) << 2);
                bytes[46] = (byte)(setting.SquelchLevel ?? 0);
                bytes[47] = (byte)(setting.TimeOut ?? 0);
                bytes[109] = (byte)(setting.WarnMode ?? 0);
                bytes[127] = (byte)(setting.QTTailMode ?? 0);
                bytes[205] = (byte)(setting.ChannelNum ?? 0);
                bytes[221] = (byte)(setting.WxChannel ?? 0);
                // STE is stored inverted: a 1 means STE is off.
                bytes[126] = (byte)(!setting.STE ? 1 : 0);
                bytes[806] = (byte)(setting.TxToneEnable ? 1 : 0);
                bytes[93] = (byte)(setting.QtDisable ? 1 : 0);
                bytes[190] = (byte)(setting.Roger ? 1 : 0);
                bytes[222] = (byte)(setting.WeatherWarn ? 1 : 0);
                bytes[798] = (byte)(setting.VoxLevel ?? 0);
                bytes[799] = (byte)(setting.VoxDelayTime ?? 0);
                bytes[809] = (byte)(setting.Sk1_Long ?? 0);
                bytes[811] = (byte)(setting.SK2_Long ?? 0);
                if (RadioType == "RB626H")
                {
                    // RB626H images carry 0x02 at offset 77. Other models leave that byte at 0.
                    bytes[77] = 0x02;
                }

                // The encoded block overwrites Allbytes starting after its 8-byte prefix. If
                // Allbytes is shorter than 1284 bytes, the copy throws, and the catch returns
                // false.
                Array.Copy(bytes, 0, Allbytes, 8, bytes.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public Hashtable ReadJsonFile_Cps(String filePath)
        {
            // In every path shown, this method returns a table and never null.
            Hashtable table = new Hashtable();
            try
            {
                if (File.Exists(filePath))
                {
                    JObject jsonObject = new JObject();
                    using (StreamReader fileReader = File.OpenText(filePath))
                    {
                        using (JsonTextReader jsonReader = new JsonTextReader(fileReader))
                        {
                            // The root of the JSON must be an object. Any other root makes the
                            // cast throw, and the catch then logs the error and returns defaults.
                            jsonObject = (JObject)JToken.ReadFrom(jsonReader);
                        }
                    }

                    // RadioType is added first, and each section is then merged from the JSON
                    // object under its own key.
                    table.Add("RadioType", RadioType);
                    table = CommUtil.GetItem<RB26H_Info>(table, "ParaInfo", jsonObject);
                    table = CommUtil.GetItem<RB26H_Setting>(table, "SettingData", jsonObject);
                    table = CommUtil.GetItem<List<RB26H_Channel>>(table, "ChannelData", jsonObject);
                    // Deep-cloned copies of the channels and settings are kept as factory values,
                    // so later edits to ChannelData or SettingData do not change them.
                    table.Add("FactotryChannelData", table["ChannelData"].TryDeepClone());
                    table.Add("FactotrySettingData", table["SettingData"].TryDeepClone());
                    return table;
                }

                // If the file is missing, the table holds only defaults from SetTable.
                SetTable(table);
                return table;
            }
            catch (Exception e)
            {
                LogsUtil.Error(e.ToString());
                SetTable(table);
                return table;
            }
        }

        private void SetTable(Hashtable table)
        {
            // Only missing keys are added, so existing entries are never replaced.
            if (!table.Contains("RadioType"))
            {
                table.Add("RadioType", RadioType);
            }
            if (!table.Contains("ParaInfo"))
            {
                // The default for ParaInfo is an empty list of RB26H_Info, not a single info
                // object.
                table.Add("ParaInfo", new List<RB26H_Info>());
            }
            if (!table.Contains("ChannelData"))
            {
                table.Add("ChannelData", new List<RB26H_Channel>());
            }
            if (!table.Contains("SettingData"))
            {
                table.Add("SettingData", new RB26H_Setting());
            }
        }

        public override string GetShakeHandStr()
        {
            // Returns a fixed handshake string written as hex text.
            return "50484f475226A7";
        }

        public override void InitSerialOperationStream()
        {
            // The serial helper is created only once. Later calls keep the existing object with
            // its baud rate of 115200 and its handshake and feedback callbacks.
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
                serial.BaudRate = 115200;
                serial.ConnectFunc = HandShakeConnectEvent;
                serial.ReciverFeedbackFunc = HandleReciverFeedbackEvent;
            }
        }
    }
}

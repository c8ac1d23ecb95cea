/*
 * Reads and writes the RT97 radio's 832-byte memory image, which sits 8 bytes into Allbytes.
 * HandleReciverEvent decodes that image into a hashtable holding a channel list, a settings object
 * and an info object. GetAllInfo rebuilds the image from the same three entries and copies it
 * back. Open and InitFactoryDataByNewCps fill the same table from JSON files, and SetTable
 * supplies empty defaults for missing entries. Frequencies and analog tones are stored as BCD
 * digits, low pair first, and digital codes mark the second tone byte's high nibble.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CpsHelper.Comm;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;

namespace CpsHelper.Spec;

/// <summary>
/// 小车载台
/// </summary>
public class RT97Cps : MivaVik_ReadAndWrite
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public RT97Cps()
    {
        // The 832 matches the size of the buffer that GetAllInfo builds and copies back into
        // Allbytes.
        RadioType = "RT97";
        DataByteLen = 832;
        ReadBytesCount = 16;
    }
    

    /// <summary>
    /// 打开文档
    /// </summary>
    public override Task<bool> Open(string filePath)
    {
        try
        {

            // The loaded table replaces the current one wholesale; ReadJsonFile_Cps catches its
            // own errors and hands back a table completed with defaults.
            hashTable = ReadJsonFile_Cps(filePath);
            if (hashTable == null)
            {
                return Task.FromResult(false);
            }
            return Task.FromResult(true);
        }
        catch (Exception ex)
        {
            LogsUtil.Error(ex.ToString());
            return Task.FromResult(false);
        }
    }
    /// <summary>
    /// 读取默认出厂的参数
    /// </summary>
    public override void InitFactoryDataByNewCps()
    {
        // The file name is derived from RadioType, so it resolves to the RT97 factory-settings
        // JSON under the application's base directory.
        string filePath = AppDomain.CurrentDomain.BaseDirectory + $"/Assets/Resource/FactoryData/{RadioType}_出厂设置参数.json";
        hashTable = ReadJsonFile_Cps(filePath);
    }
    /// <summary>
    /// 处理接收到的数据
    /// </summary>
    public override void HandleReciverEvent()
    {
        // Emptied first so entries from a previous document do not survive a read; if decoding
        // throws part way, the catch fills in any keys still missing with empty defaults.
        hashTable.Clear();
        try
        {
            List<RT97_Channel> channelList = new List<RT97_Channel>();
            // After skipping the first 8 bytes, offset 0 is the header block and channels 1 to 16
            // occupy offsets 16 to 271. The texts are at 768 and 784, the enable and scan bitmaps
            // start at 800, and the settings bytes run from 816 to 822.
            byte[] channelAllBytes = Allbytes.Skip(8).ToArray();
            for (int i = 1; i <= 16; i++)
            {
                // Channel i comes from offset i*16, e.g. channel 3 from bytes 48 to 63;
                // GetCHByBytes never returns null, so without an exception the list gets all 16
                // entries, empty ones included.
                RT97_Channel channel = GetCHByBytes(i, channelAllBytes.Skip(i * 16).Take(16).ToArray());
                if (channel != null)
                {
                    channelList.Add(channel);
                }
            }
            hashTable.Add("ChannelData", channelList);
            // These offsets mirror those written in GetAllInfo; 0xFF padding and NUL characters
            // are stripped from each 16-byte text.
            RT97_Setting setting = new RT97_Setting()
            {
                RelayTailDelay = channelAllBytes[822],
                TransitFunction = Convert.ToBoolean(channelAllBytes[817] & 64),
                SquelchLevel = channelAllBytes[820],
                KeyLock = (channelAllBytes[817] & 16) >> 4,
                TailToneEliminate = Convert.ToBoolean(channelAllBytes[816] & 1),
                EmbeddedText_1 = CommUtil.GetStringByGB2312En(channelAllBytes.Skip(768).Take(16).Where(l => l != 0xFF).ToArray()).Replace("\0", ""),
                EmbeddedText_2 = CommUtil.GetStringByGB2312En(channelAllBytes.Skip(784).Take(16).Where(l => l != 0xFF).ToArray()).Replace("\0", ""),
            };
            hashTable.Add("SettingData", setting);
            // The frequency type lives in bits 4 to 6 of header byte 5, e.g. 0x23 gives (0x23 &
            // 0x70) >> 4 = 2.
            RT97_Info info = new RT97_Info()
            {
                FreqType = (channelAllBytes[5] & 0x70) >> 4,
                MachineCode = RadioType
            };
            hashTable.Add("ParaInfo", info);
        }
        catch (Exception)
        {
            SetTable(hashTable);
        }
    }

    /// <summary>
    /// 重新组合成原始的写入数据
    /// </summary>
    /// <returns></returns>
    public override bool GetAllInfo()
    {
        try
        {
            // ParaInfo is not required; without it info is null and the header carries frequency
            // type 0.
            if (hashTable == null || !hashTable.Contains("ChannelData") || !hashTable.Contains("SettingData"))
            {
                return false;
            }
            // Built fresh, so every byte not assigned below starts at 0, including channel bytes
            // 12, 13 and 15, the bitmaps and the settings bytes that later get bits ORed in.
            byte[] newChannelBytes = new byte[832];
            RT97_Info info = hashTable["ParaInfo"] as RT97_Info;
            List<RT97_Channel> channelList = hashTable["ChannelData"] as List<RT97_Channel>;
            if (channelList == null)
            {
                return false;
            }
            // Index 0 is the header block and 1 to 16 are channels taken by list position, not by
            // their Index; slots beyond the list's count are written as all 0xFF, and list entries
            // past the sixteenth are not written.
            for (int i = 0; i <= 16; i++)
            {
                byte[] chBytes = new byte[16];
                if (i == 0 || i > channelList.Count)
                {
                    Array.Fill<byte>(chBytes, 0xFF);
                    if (i == 0)
                    {
                        // Bytes 0 to 4 get the fixed ASCII tag, and byte 5 holds 0x03 plus the
                        // frequency type in bits 4 to 6, the inverse of the read in
                        // HandleReciverEvent.
                        CommUtil.GetAsciiBytesByStr("P3118", 5).CopyTo(chBytes, 0);
                        chBytes[5] = 0x03;
                        // If info is null the frequency type is taken as 0, and only the low
                        // bits 0x03 stay.
                        chBytes[5] |= (byte)(((info?.FreqType ?? 0) << 4) & (0x70));
                    }
                    Array.Copy(chBytes, 0, newChannelBytes, i * 16, chBytes.Length);
                    continue;
                }
                RT97_Channel channel = channelList[i - 1];
                #region 0、处理接收频率
                if (channel.ReciverFre != null)
                {
                    // The MHz value is scaled to 10 Hz units and its eight decimal digits packed
                    // two per byte as BCD, least significant pair first: 438.5 becomes 43850000
                    // and bytes 00 00 85 43.
                    string tempStr = ((int)Math.Round((double)channel.ReciverFre * 100000, 0)).ToString().PadLeft(8, '0');
                    newChannelBytes[(i * 16) + 00] = Convert.ToByte(tempStr.Substring(6, 2), 16);
                    newChannelBytes[(i * 16) + 01] = Convert.ToByte(tempStr.Substring(4, 2), 16);
                    newChannelBytes[(i * 16) + 02] = Convert.ToByte(tempStr.Substring(2, 2), 16);
                    newChannelBytes[(i * 16) + 03] = Convert.ToByte(tempStr.Substring(0, 2), 16);
                }
                else
                {
                    newChannelBytes[(i * 16) + 00] = 0xFF;
                    newChannelBytes[(i * 16) + 01] = 0xFF;
                    newChannelBytes[(i * 16) + 02] = 0xFF;
                    newChannelBytes[(i * 16) + 03] = 0xFF;
                }
                #endregion
                #region 1、处理发射频率
                if (channel.LaunchFre != null)
                {
                    // Same BCD packing as the receive frequency, placed in bytes 4 to 7.
                    string tempStr = ((int)Math.Round((double)channel.LaunchFre * 100000, 0)).ToString().PadLeft(8, '0');
                    newChannelBytes[(i * 16) + 4] = Convert.ToByte(tempStr.Substring(6, 2), 16);
                    newChannelBytes[(i * 16) + 5] = Convert.ToByte(tempStr.Substring(4, 2), 16);
                    newChannelBytes[(i * 16) + 6] = Convert.ToByte(tempStr.Substring(2, 2), 16);
                    newChannelBytes[(i * 16) + 7] = Convert.ToByte(tempStr.Substring(0, 2), 16);
                }
                else
                {
                    newChannelBytes[(i * 16) + 4] = 0xFF;
                    newChannelBytes[(i * 16) + 5] = 0xFF;
                    newChannelBytes[(i * 16) + 6] = 0xFF;
                    newChannelBytes[(i * 16) + 7] = 0xFF;
                }
                #endregion
                #region 2、接收亚音
                // Digital codes look like D023N or D023I: the middle digits are padded to three,
                // the last two go into byte 8 and the first into the low nibble of byte 9, whose
                // high nibble is 8 for N and C for I, so D023N gives 0x23 and 0x80.
                if (!string.IsNullOrEmpty(channel.ReciverValueIndex) && channel.ReciverValueIndex.StartsWith("D") && channel.ReciverValueIndex.EndsWith("N"))
                {
                    string tempStr = channel.ReciverValueIndex.Substring(1, channel.ReciverValueIndex.Length - 2).PadLeft(3, '0');
                    newChannelBytes[(i * 16) + 8] = Convert.ToByte(tempStr.Substring(tempStr.Length - 2), 16);
                    newChannelBytes[(i * 16) + 9] = Convert.ToByte("8" + tempStr.Substring(tempStr.Length - 3, 1), 16);
                }
                else if (!string.IsNullOrEmpty(channel.ReciverValueIndex) && channel.ReciverValueIndex.StartsWith("D") && channel.ReciverValueIndex.EndsWith("I"))
                {
                    string tempStr = channel.ReciverValueIndex.Substring(1, channel.ReciverValueIndex.Length - 2).PadLeft(3, '0');
                    newChannelBytes[(i * 16) + 8] = Convert.ToByte(tempStr.Substring(tempStr.Length - 2), 16);
                    newChannelBytes[(i * 16) + 9] = Convert.ToByte("C" + tempStr.Substring(tempStr.Length - 3, 1), 16);
                }
                else
                {
                    // Anything else is taken as an analog tone stored as tenths in four BCD
                    // digits, low pair in byte 8: 88.5 becomes 0885, giving 0x85 and 0x08. Null,
                    // empty, unparsable or zero values write 0xFF 0xFF, which reads back as "0".
                    if (!string.IsNullOrEmpty(channel.ReciverValueIndex) && double.TryParse(channel.ReciverValueIndex, out double val) && val != 0)
                    {
                        int tempInt = (int)(val * 10);
                        // A nonzero tone below 0.1 truncates to 0 and is replaced by 65535 before
                        // its digits are taken.
                        if (tempInt == 0)
                        {
                            tempInt = 65535;
                        }

                        string tempStr = tempInt.ToString().PadLeft(4, '0');
                        newChannelBytes[(i * 16) + 8] = Convert.ToByte(tempStr.Substring(tempStr.Length - 2), 16);
                        newChannelBytes[(i * 16) + 9] = Convert.ToByte(tempStr.Substring(tempStr.Length - 4, 2), 16);
                    }
                    else
                    {
                        newChannelBytes[(i * 16) + 8] = 0xFF;
                        newChannelBytes[(i * 16) + 9] = 0xFF;
                    }
                }
                #endregion
                #region 3、发射亚音处理
                // Transmit tone uses the same encoding as the receive tone, in bytes 10 and 11.
                if (!string.IsNullOrEmpty(channel.LaunchValueIndex) && channel.LaunchValueIndex.StartsWith("D") && channel.LaunchValueIndex.EndsWith("N"))
                {
                    string tempStr = channel.LaunchValueIndex.Substring(1, channel.LaunchValueIndex.Length - 2).PadLeft(3, '0');
                    newChannelBytes[(i * 16) + 10] = Convert.ToByte(tempStr.Substring(tempStr.Length - 2), 16);
                    newChannelBytes[(i * 16) + 11] = Convert.ToByte("8" + tempStr.Substring(tempStr.Length - 3, 1), 16);
                }
                else if (!string.IsNullOrEmpty(channel.LaunchValueIndex) && channel.LaunchValueIndex.StartsWith("D") && channel.LaunchValueIndex.EndsWith("I"))
                {
                    string tempStr = channel.LaunchValueIndex.Substring(1, channel.LaunchValueIndex.Length - 2).PadLeft(3, '0');
                    newChannelBytes[(i * 16) + 10] = Convert.ToByte(tempStr.Substring(tempStr.Length - 2), 16);
                    newChannelBytes[(i * 16) + 11] = Convert.ToByte("C" + tempStr.Substring(tempStr.Length - 3, 1), 16);
                }
                else
                {
                    if (!string.IsNullOrEmpty(channel.LaunchValueIndex) && double.TryParse(channel.LaunchValueIndex, out double val) && val != 0)
                    {
                        int tempInt = (int)(val * 10);
                        if (tempInt == 0)
                        {
                            tempInt = 65535;
                        }

                        string tempStr = tempInt.ToString().PadLeft(4, '0');
                        newChannelBytes[(i * 16) + 10] = Convert.ToByte(tempStr.Substring(tempStr.Length - 2), 16);
                        newChannelBytes[(i * 16) + 11] = Convert.ToByte(tempStr.Substring(tempStr.Length - 4, 2), 16);
                    }
                    else
                    {
                        newChannelBytes[(i * 16) + 10] = 0xFF;
                        newChannelBytes[(i * 16) + 11] = 0xFF;
                    }
                }
                #endregion
                #region 4、其它
                // Byte 14 is rebuilt from zero: bit 3 is bandwidth and bit 4 is power, each
                // defaulting to 1 when null and keeping only its lowest bit.
                newChannelBytes[(i * 16) + 14] = 0x00;
                newChannelBytes[(i * 16) + 14] |= (byte)(((channel.BandWidth ?? 1) & 0x01) << 3);
                newChannelBytes[(i * 16) + 14] |= (byte)(((channel.ChannelPower ?? 1) & 0x01) << 4);

                // Only channels with a receive frequency are marked valid and scanned; channel i
                // sets bit (i-1)%8 of byte 800 or 801 and of 802 or 803, e.g. channel 10 sets bit
                // 1 of bytes 801 and 803.
                if (channel.ReciverFre != null)
                {
                    newChannelBytes[(800 + (i - 1) / 8)] |= (byte)(1 << ((i - 1) % 8)); //信道有效
                    newChannelBytes[(802 + (i - 1) / 8)] |= (byte)(1 << ((i - 1) % 8)); //信道扫描
                }
                #endregion
            }
            // A missing or mistyped settings object ends the write with false after the channel
            // bytes were built, leaving Allbytes unchanged.
            RT97_Setting setting = hashTable["SettingData"] as RT97_Setting;
            if (setting == null)
            {
                return false;
            }
            newChannelBytes[(822)] = (byte)(setting.RelayTailDelay ?? 0);
            newChannelBytes[(820)] = (byte)(setting.SquelchLevel ?? 0);

            // The bits are ORed into bytes that start at 0, so only these flag bits can end up set
            // in 816 and 817.
            newChannelBytes[(817)] |= (byte)(((setting.TransitFunction) ? 1 : 0) << 6);
            newChannelBytes[(817)] |= (byte)(((setting.KeyLock ?? 0) & 1) << 4);
            newChannelBytes[(816)] |= (byte)(((setting.TailToneEliminate) ? 1 : 0));
            //处理内部文字显示
            byte[] embeddedText_1 = CommUtil.GetBytesByGB2312En(setting.EmbeddedText_1, 16);
            // Each text is requested from CommUtil with length 16; a null result leaves that area
            // as zeros.
            if (embeddedText_1 != null)
            {
                Array.Copy(embeddedText_1, 0, newChannelBytes, 768, embeddedText_1.Length);
            }
            byte[] embeddedText_2 = CommUtil.GetBytesByGB2312En(setting.EmbeddedText_2, 16);
            if (embeddedText_2 != null)
            {
                Array.Copy(embeddedText_2, 0, newChannelBytes, 784, embeddedText_2.Length);
            }
            // Allbytes changes only here, at offset 8, matching the Skip(8) used when reading.
            Array.Copy(newChannelBytes, 0, Allbytes, 8, newChannelBytes.Length);
            return true;
        }
        catch (Exception ex)
        {
            // Any exception, such as a tone string whose digits are not hex, ends the write with
            // false and leaves Allbytes as it was.
            return false;
        }

    }
    /// <summary>
    /// 读取json文件（需要支持读其他系列cps的json文件内容）
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public Hashtable ReadJsonFile_Cps(string filePath)
    {
        // When the file exists, RadioType is added first and then each section is taken from the
        // JSON under its key. A missing file or any exception instead returns the table completed
        // with SetTable defaults.
        Hashtable table = new Hashtable();
        try
        {
            if (File.Exists(filePath))
            {
                JObject jo = new JObject();
                using (StreamReader sr = File.OpenText(filePath))
                {
                    using (JsonTextReader reader = new JsonTextReader(sr))
                    {
                        jo = (JObject)JToken.ReadFrom(reader);
                    }
                }
                table.Add("RadioType", RadioType);
                table = CommUtil.GetItem<RT97_Info>(table, "ParaInfo", jo);
                table = CommUtil.GetItem<RT97_Setting>(table, "SettingData", jo);
                table = CommUtil.GetItem<List<RT97_Channel>>(table, "ChannelData", jo);
                return table;
            }
            SetTable(table);
            return table;
        }
        catch (Exception ex)
        {
            LogsUtil.Error(ex.ToString());
            SetTable(table);
            return table;
        }
    }
    /// <summary>
    /// 设置table表
    /// </summary>
    /// <param name="table"></param>
    private void SetTable(Hashtable table)
    {
        // Adds only absent keys, so entries already decoded or loaded are kept.
        if (!table.Contains("ChannelData"))
        {
            table.Add("ChannelData", new List<RT97_Channel>());
        }
        if (!table.Contains("SettingData"))
        {
            table.Add("SettingData", new RT97_Setting());
        }
        if (!table.Contains("ParaInfo"))
        {
            table.Add("ParaInfo", new RT97_Info());
        }
    }
    /// <summary>
    /// 获取握手信息
    /// </summary>
    /// <returns></returns>
    public override string GetShakeHandStr()
    {
        // Fixed handshake string for this model, written as hex digits.
        return "50524f4752414d";
    }


    /// <summary>
    /// 通过16个字节组合成一个通道信息
    /// </summary>
    /// <param name="index"></param>
    /// <param name="bytes"></param>
    /// <returns></returns>
    private RT97_Channel GetCHByBytes(int index, byte[] bytes)
    {
        // ChannelSheetIndex is zero-based, while Index is the one-based channel number as text.
        RT97_Channel channel = new RT97_Channel();
        channel.ChannelSheetIndex = (index - 1);
        channel.Index = $"{index}";
        #region 0、处理接收频率
        // The four bytes are printed as hex, high byte first, and parsed as a decimal number,
        // which reads the BCD back: 43 85 00 00 gives 43850000 and 438.5. Bytes holding hex
        // letters, such as erased 0xFF, fail the parse and return a channel with no frequencies.
        if (!double.TryParse(bytes[3].ToString("x2").PadLeft(2, '0') + bytes[2].ToString("x2").PadLeft(2, '0') + bytes[1].ToString("x2").PadLeft(2, '0') + bytes[0].ToString("x2").PadLeft(2, '0'), out double receFre))
        {
            return channel;
        }
        channel.ReciverFre = receFre / 100000;
        channel.ReciverFreStr = string.Format("{0:F5}", channel.ReciverFre);
        #endregion
        #region 1、处理发射频率
        if (!double.TryParse(bytes[7].ToString("x2").PadLeft(2, '0') + bytes[6].ToString("x2").PadLeft(2, '0') + bytes[5].ToString("x2").PadLeft(2, '0') + bytes[4].ToString("x2").PadLeft(2, '0'), out double sendFre))
        {
            return channel;
        }
        // Status is set only when both frequencies decode.
        channel.Status = true;
        channel.LaunchFre = sendFre / 100000;
        channel.LaunchFreStr = string.Format("{0:F5}", channel.LaunchFre);
        #endregion
        #region 2、取亚音一和亚音二
        int reciverVal = bytes[9];
        if (reciverVal >= 0x80 && reciverVal < 0xC0)
        {
            channel.ReciverValueIndex = $"D{(reciverVal - 0x80).ToString("x")}" + bytes[8].ToString("x2").PadLeft(2, '0') + "N";
        }
        else if (reciverVal >= 0xC0 && reciverVal != 0xFF)
        {
            channel.ReciverValueIndex = $"D{(reciverVal - 0xC0).ToString("x")}" + bytes[8].ToString("x2").PadLeft(2, '0') + "I";
        }
        else if (reciverVal == 0xFF)
        {
            //这里如果我给出"无"的话,通过通道图表形式去读取的时候,会出现bug.暂时先这样
            channel.ReciverValueIndex = $"0";
        }
        else
        {
            // A byte 9 such as 0x0A prints a hex letter, so the parse fails and the tone reads as
            // "0".
            if (double.TryParse(reciverVal.ToString("x") + bytes[8].ToString("x2").PadLeft(2, '0'), out var chVal))
            {
                channel.ReciverValueIndex = $"{chVal / 10}";
            }
            else
            {
                channel.ReciverValueIndex = "0";
            }
        }
        // Transmit tone decoding works as above, from bytes 10 and 11.
        int launchVal = bytes[11];
        if (launchVal >= 0x80 && launchVal < 0xC0)
        {
            channel.LaunchValueIndex = $"D{(launchVal - 0x80).ToString("x")}" + bytes[10].ToString("x2").PadLeft(2, '0') + "N";
        }
        else if (launchVal >= 0xC0 && launchVal != 0xFF)
        {
            channel.LaunchValueIndex = $"D{(launchVal - 0xC0).ToString("x")}" + bytes[10].ToString("x2").PadLeft(2, '0') + "I";
        }
        else if (((byte)launchVal) == 0xFF)
        {
            channel.LaunchValueIndex = "0";
        }
        else
        {
            if (double.TryParse(launchVal.ToString("x") + bytes[10].ToString("x2").PadLeft(2, '0'), out var chVal))
            {
                channel.LaunchValueIndex = $"{chVal / 10}";
            }
            else
            {
                channel.LaunchValueIndex = "0";
            }
        }
        #endregion

        #region 3、处理其它信息
        // Inverse of the byte 14 packing in GetAllInfo: bit 3 is bandwidth and bit 4 is power.
        channel.BandWidth = (bytes[14] & 0x08) >> 3;
        channel.ChannelPower = (bytes[14] & 0x10) >> 4;
        #endregion
        return channel;
    }
}

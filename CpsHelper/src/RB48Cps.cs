/*
 * Converts RB48 radio configuration between a 352-byte memory image and a Hashtable holding a
 * channel list and a settings object, and fills that Hashtable from JSON files. HandleReciverEvent
 * decodes the bytes after the first 8 of the inherited Allbytes buffer into 22 channel records and
 * one settings record, stored under "RB48Plus_ChannelData" and "RB48Plus_SettingData". GetAllInfo
 * encodes the same two entries back into Allbytes at offset 8. Open and InitFactoryDataByNewCps
 * load the shared hashTable from a user file or a factory file through ReadJsonFile_Cps, and
 * SetTable adds defaults for any key that is missing. The image is 22 records of 16 bytes: offsets
 * 0 to 12 hold channel fields, and offsets 13 to 15 of several records hold the global settings
 * and the busy-lock bitmap.
 */
using CpsHelper.Comm;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using ZentaRo.Utils;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
namespace CpsHelper.Spec
{
    public class RB48Cps : MivaVik_ReadAndWrite
    {
        public RB48Cps():base()
        {
            RadioType = "RB48";
            // 352 is 22 channel records of 16 bytes each, and it is also the size of the encode
            // buffer in GetAllInfo.
            DataByteLen = 352;
        }

        public override Task<bool> Open(string filePath)
        {
            try
            {
                // ReadJsonFile_Cps logs its own failures and still returns a table filled with
                // defaults, so the false branch here only covers a null result or an exception
                // raised outside that method.
                hashTable = ReadJsonFile_Cps(filePath);
                if (hashTable == null)
                    return Task.FromResult(false);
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
            // The factory file name is built from RadioType at call time plus a fixed suffix.
            string path = AppDomain.CurrentDomain.BaseDirectory + @"/Assets/Resource/FactoryData/" + RadioType + "_出厂设置参数.json";
            hashTable = ReadJsonFile_Cps(path);
        }

        public override void HandleReciverEvent()
        {
            // Clearing the table first also removes the RadioType key added by ReadJsonFile_Cps,
            // and only the catch path adds default keys back.
            hashTable.Clear();
            try
            {
                var ChannelList = new List<RB48Plus_Channel>();
                // GetAllInfo writes back at this same offset 8, so every index below is relative
                // to it.
                var bytes = Allbytes.Skip(8).ToArray();

                for (int i = 0; i < 22; i++)
                {
                    var channel = new RB48Plus_Channel();
                    channel.ChannelSheetIndex = i;
                    channel.Index = (i + 1).ToString();

                    // The four frequency bytes are packed decimal, least significant byte first,
                    // read as hex digits. For example, bytes 00 25 62 46 give "46622500", which
                    // divided by 100000 is 466.22500.
                    string str1 = bytes[i * 16 + 3].ToString("x2").PadLeft(2, '0') + bytes[i * 16 + 2].ToString("x2").PadLeft(2, '0') + bytes[i * 16 + 1].ToString("x2").PadLeft(2, '0') + bytes[i * 16 + 0].ToString("x2").PadLeft(2, '0');
                    // A byte containing a hex digit A to F, such as an erased 0xFF, fails the
                    // decimal parse. The channel is then kept with only its index, and Status
                    // stays unset.
                    if(!double.TryParse(str1,out var result1))
                    {
                        ChannelList.Add(channel);
                        continue;
                    }
                    channel.ReciverFre = result1 / 100000;
                    channel.ReciverFreStr = string.Format("{0:F5}", channel.ReciverFre);

                    string str2 = bytes[i * 16 + 7].ToString("x2").PadLeft(2, '0') + bytes[i * 16 + 6].ToString("x2").PadLeft(2, '0') + bytes[i * 16 + 5].ToString("x2").PadLeft(2, '0') + bytes[i * 16 + 4].ToString("x2").PadLeft(2, '0');
                    if (!double.TryParse(str2, out var result2))
                    {
                        ChannelList.Add(channel);
                        continue;
                    }
                    // Status becomes true only after both the receive and the transmit frequency
                    // parse.
                    channel.Status = true;
                    channel.LaunchFre = result2 / 100000;
                    channel.LaunchFreStr = string.Format("{0:F5}", channel.LaunchFre);

                    // Offsets 9 and 11 are not read here; GetAllInfo writes copies of offsets 8
                    // and 10 into them.
                    channel.ReciverValue = bytes[i * 16 + 8];
                    channel.LaunchValue = bytes[i * 16 + 10];

                    // Byte 12 packs flags: bit 4 is bandwidth, bit 5 is power, and bits 6 and 7
                    // are the audio value.
                    channel.BandWidth = (bytes[i * 16 + 12] & 0b00010000) >> 4;
                    // Bandwidth and power are marked fixed for every channel on RB648, and for
                    // channels 8 to 14 (i from 7 to 13) on other types.
                    channel.BandWidthFixed = (!string.IsNullOrWhiteSpace(RadioType) && RadioType == "RB648") || (i >= 7 && i < 14);

                    channel.ChannelPower = (bytes[i * 16 + 12] & 0b00100000) >> 5;
                    channel.PowerFixed = (!string.IsNullOrWhiteSpace(RadioType) && RadioType == "RB648") || (i >= 7 && i < 14);

                    channel.Audio = (bytes[i * 16 + 12] & 0b11000000) >> 6;

                    // Busy-lock is one bit per channel, starting at byte 173. For example, channel
                    // i = 10 uses byte 174, bit 2.
                    channel.BusyLock = Convert.ToBoolean((bytes[173 + i / 8] >> i % 8) & 0b1);

                    ChannelList.Add(channel);
                }
                hashTable.Add("RB48Plus_ChannelData", ChannelList);

                // The settings bytes all fall at offsets 13 to 15 of a record, which the channel
                // fields do not use. Byte 45 packs voice prompts in bits 0 and 1, beep in bit 2,
                // battery save in bit 3 and battery mode in bit 4. The password joins bytes 13 to
                // 15 and 29 to 31 and drops any 0xFF padding.
                var setting = new RB48Plus_Setting()
                {
                    SaleArea = !string.IsNullOrWhiteSpace(RadioType) && RadioType == "RB648" ? 1 : 0,
                    Password_ReadAndWrite = Encoding.ASCII.GetString(bytes.Skip(13).Take(3).Concat(bytes.Skip(29).Take(3)).Where(l => l != 0xFF).ToArray()).Replace("\0", ""),
                    SquelchLevel = bytes[46],
                    BatteryMode = (bytes[45] & 0b00010000) >> 4,
                    TimeOut = bytes[47],
                    VoicePrompts = bytes[45] & 0b11,
                    ChannelNum = bytes[111],
                    DisplaySet = bytes[127],
                    WxChannel = bytes[141],
                    CallTone = bytes[110],
                    KeyLockMode = bytes[189],

                    BatterySave = Convert.ToBoolean((bytes[45] & 0b00001000)),
                    Beep = Convert.ToBoolean((bytes[45] & 0b00000100)),
                    Vibration = Convert.ToBoolean(bytes[125]),
                    KeyLock = Convert.ToBoolean(bytes[158]),
                    Scan = Convert.ToBoolean(bytes[126]),
                    Roger = Convert.ToBoolean(bytes[143]),
                    WeatherWarn = Convert.ToBoolean(bytes[142]),

                    VoxLevel = bytes[62],
                    VoxDelayTime = bytes[63],
                };
                hashTable.Add("RB48Plus_SettingData", setting);
            }
            catch (Exception e)
            {
                // An error fills in only the keys not yet added. A failure inside the channel loop
                // leaves an empty channel list, while a failure while building the settings keeps
                // the decoded channels next to a default settings object.
                SetTable(hashTable);
            }
        }

        public override bool GetAllInfo()
        {
            try
            {
                if (hashTable == null || !hashTable.Contains("RB48Plus_ChannelData") || !hashTable.Contains("RB48Plus_SettingData"))
                    return false;

                // The buffer starts as all zeros, so the bit fields below are OR-ed in without
                // being cleared first.
                var bytes = new byte[DataByteLen];

                var ChannelList = hashTable["RB48Plus_ChannelData"] as List<RB48Plus_Channel>;
                // A missing list, or one shorter than the 22 channel records, is not written.
                if (ChannelList == null || ChannelList.Count < 22)
                    return false;

                // The loop runs over the whole list, but the buffer holds 22 records. An index
                // past that throws, and the catch turns the throw into false.
                for (int i = 0; i < ChannelList.Count; i++)
                {
                    var channel = ChannelList[i];

                    if (channel.ReciverFre != null)
                    {
                        // This is the inverse of the decode: 466.225 becomes "46622500", and each
                        // digit pair is parsed as hex, giving 0x00, 0x25, 0x62 and 0x46 at offsets
                        // 0 to 3.
                        string str1 = Math.Round(channel.ReciverFre.GetValueOrDefault() * 100000).ToString().PadLeft(8, '0');
                        bytes[i * 16 + 0] = Convert.ToByte(str1.Substring(6, 2), 16);
                        bytes[i * 16 + 1] = Convert.ToByte(str1.Substring(4, 2), 16);
                        bytes[i * 16 + 2] = Convert.ToByte(str1.Substring(2, 2), 16);
                        bytes[i * 16 + 3] = Convert.ToByte(str1.Substring(0, 2), 16);
                    }
                    else
                    {
                        // 0xFF fails the decimal parse on read, so a null frequency comes back as
                        // an empty channel.
                        bytes[i * 16 + 0] = 0xff;
                        bytes[i * 16 + 1] = 0xff;
                        bytes[i * 16 + 2] = 0xff;
                        bytes[i * 16 + 3] = 0xff;
                    }
                    if (channel.LaunchFre != null)
                    {
                        string str2 = Math.Round(channel.LaunchFre.GetValueOrDefault() * 100000).ToString().PadLeft(8, '0');
                        bytes[i * 16 + 4] = Convert.ToByte(str2.Substring(6, 2), 16);
                        bytes[i * 16 + 5] = Convert.ToByte(str2.Substring(4, 2), 16);
                        bytes[i * 16 + 6] = Convert.ToByte(str2.Substring(2, 2), 16);
                        bytes[i * 16 + 7] = Convert.ToByte(str2.Substring(0, 2), 16);
                    }
                    else
                    {
                        bytes[i * 16 + 4] = 0xff;
                        bytes[i * 16 + 5] = 0xff;
                        bytes[i * 16 + 6] = 0xff;
                        bytes[i * 16 + 7] = 0xff;
                    }
                    // Each value is written twice, to offsets 8 and 9 and to offsets 10 and 11;
                    // the decoder reads only 8 and 10.
                    bytes[i * 16 + 8] = (byte)(channel.ReciverValue.GetValueOrDefault() & 0xff);
                    bytes[i * 16 + 9] = (byte)(channel.ReciverValue.GetValueOrDefault() & 0xff);
                    bytes[i * 16 + 10] = (byte)(channel.LaunchValue.GetValueOrDefault() & 0xff);
                    bytes[i * 16 + 11] = (byte)(channel.LaunchValue.GetValueOrDefault() & 0xff);

                    bytes[i * 16 + 12] |= (byte)((channel.BandWidth.GetValueOrDefault() & 0b00000001) << 4);
                    bytes[i * 16 + 12] |= (byte)((channel.ChannelPower.GetValueOrDefault() & 0b00000001) << 5);
                    // The masks keep each field within its bits. For example, Audio 3 gives 0xC0,
                    // and Audio 5 gives 0x140 masked down to 0x40.
                    bytes[i * 16 + 12] |= (byte)((channel.Audio.GetValueOrDefault() << 6) & 0b11000000);

                    // Only 22 channels exist, so the bitmap uses bytes 173 to 175.
                    bytes[173 + i / 8] |= (byte)((channel.BusyLock == true ? 1 : 0) << i % 8);
                }
                var setting = hashTable["RB48Plus_SettingData"] as RB48Plus_Setting;

                if (setting == null)
                    return false;

                // Both password halves are first set to 0xFF, which the decoder filters out. A
                // password that is empty or not all digits therefore reads back as empty.
                Array.Copy(new byte[] { 255, 255, 255 }, 0, bytes, 13, 3);
                Array.Copy(new byte[] { 255, 255, 255 }, 0, bytes, 29, 3);

                // For example, "12" puts '1' and '2' at bytes 13 and 14 and leaves byte 15 as
                // 0xFF, so it decodes back to "12".
                if (!string.IsNullOrEmpty(setting.Password_ReadAndWrite) && Regex.IsMatch(setting.Password_ReadAndWrite, @"^\d+$"))
                {
                    var passwordBytes = Encoding.ASCII.GetBytes(setting.Password_ReadAndWrite);
                    // The password is split into two parts: the first 3 ASCII digits go to bytes
                    // 13..15 and the next 3 go to 29..31; digits beyond the sixth are not written.
                    // On read, the two halves are joined and NUL bytes are removed.
                    Array.Copy(passwordBytes, 0, bytes, 13, passwordBytes.Length > 3 ? 3 : passwordBytes.Length);
                    if (passwordBytes.Length > 3)
                        Array.Copy(passwordBytes, 3, bytes, 29, Math.Min(passwordBytes.Length - 3, 3));
                }

                bytes[46] = (byte)setting.SquelchLevel.GetValueOrDefault();
                // Byte 45 collects five fields through OR, in the same bit layout that
                // HandleReciverEvent reads.
                bytes[45] |= (byte)((setting.BatteryMode.GetValueOrDefault() & 1) << 4);
                bytes[47] = (byte)setting.TimeOut.GetValueOrDefault();
                bytes[45] |= (byte)((setting.VoicePrompts.GetValueOrDefault()) & 0b11);
                bytes[111] = (byte)setting.ChannelNum.GetValueOrDefault();
                bytes[127] = (byte)setting.DisplaySet.GetValueOrDefault();
                bytes[141] = (byte)setting.WxChannel.GetValueOrDefault();
                bytes[110] = (byte)setting.CallTone.GetValueOrDefault();
                bytes[189] = (byte)setting.KeyLockMode.GetValueOrDefault();
                bytes[45] |= (byte)((setting.BatterySave == true ? 1 : 0) << 3);
                bytes[45] |= (byte)((setting.Beep == true ? 1 : 0) << 2);
                bytes[125] = (byte)(setting.Vibration == true ? 1 : 0);
                bytes[158] = (byte)(setting.KeyLock == true ? 1 : 0);
                bytes[126] = (byte)(setting.Scan == true ? 1 : 0);
                bytes[143] = (byte)(setting.Roger == true ? 1 : 0);
                bytes[142] = (byte)(setting.WeatherWarn == true ? 1 : 0);

                bytes[62] = (byte)setting.VoxLevel.GetValueOrDefault();
                bytes[63] = (byte)setting.VoxDelayTime.GetValueOrDefault();

                // If Allbytes is shorter than 8 + 352 bytes, Array.Copy throws and the method
                // returns false.
                Array.Copy(bytes, 0, Allbytes, 8, bytes.Length);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// 读取对讲机文件
        /// </summary>
        public Hashtable ReadJsonFile_Cps(string filePath)
        {
            Hashtable table = new Hashtable();
            try
            {
                if (File.Exists(filePath))
                {
                    JObject jsonObj = new JObject();
                    using (StreamReader reader = File.OpenText(filePath))
                    {
                        using (JsonTextReader jsonReader = new JsonTextReader(reader))
                        {
                            // The cast throws when the JSON root is not an object, and that error
                            // ends in the catch below with a table of defaults.
                            jsonObj = (JObject)JToken.ReadFrom(jsonReader);
                        }
                    }
                    // RadioType is added before the JSON items, so it stays in the table even if a
                    // later step throws and SetTable fills in the rest.
                    table.Add("RadioType", RadioType);
                    // Each GetItem call receives the table and returns the table used from then
                    // on.
                    table = CommUtil.GetItem<RB48Plus_Setting>(table, "RB48Plus_SettingData", jsonObj);
                    table = CommUtil.GetItem<List<RB48Plus_Channel>>(table, "RB48Plus_ChannelData", jsonObj);
                    return table;
                }
                else
                {
                    // A missing file gives a table of defaults rather than null, so callers always
                    // receive a table.
                    SetTable(table);
                    return table;
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                SetTable(table);
                return table;
            }
        }
        public void SetTable(Hashtable table)
        {
            // Only missing keys are added, and existing entries are left as they are. The default
            // channel list is empty, so GetAllInfo rejects it because it has fewer than 22
            // channels.
            if (!table.Contains("RadioType"))
            {
                table.Add("RadioType", RadioType);
            }
            if (!table.Contains("RB48Plus_ChannelData"))
            {
                table.Add("RB48Plus_ChannelData", new List<RB48Plus_Channel>());
            }
            if (!table.Contains("RB48Plus_SettingData"))
            {
                table.Add("RB48Plus_SettingData", new RB48Plus_Setting());
            }
        }

        public override string GetShakeHandStr()
        {
            // The handshake is a constant hex-digit string. It does not depend on RadioType or on
            // any state.
            return "50484f47525b17";
        }
    }
}

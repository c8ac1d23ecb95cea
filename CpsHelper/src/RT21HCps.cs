/*
 * Converts between the radio's raw memory image in Allbytes and a Hashtable of channel, setting
 * and info objects, and fills that table from JSON files. HandleReciverEvent decodes the image
 * into the "ChannelData", "SettingData" and "ParaInfo" entries. GetAllInfo encodes the same
 * entries into a fresh buffer and copies it back into Allbytes at the same offset 8, so the two
 * must keep one byte layout: 16 channels of 12 bytes, settings from byte 192, and a password area
 * at 204. Open and InitFactoryDataByNewCps load the table from JSON through ReadJsonFile_Cps, and
 * SetTable supplies defaults for missing keys. IsPMR picks the region-specific factory file, sale
 * area, frequency range and machine code.
 */
using CpsHelper.Comm;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace CpsHelper.Spec
{
    public class RT21HCps : MivaVik_ReadAndWrite
    {
        /// <summary>
        /// Chooses between the PMR and FRS variants: factory file name, SaleArea 1 or 0, the
        /// frequency range strings and the machine code all follow it.
        /// </summary>
        public bool IsPMR;
        public RT21HCps()
        {
            RadioType = "RT21H";
            // 216 is the size GetAllInfo encodes: 16 channels × 12 bytes = 192, then settings at
            // 192–200 and the 12-byte password area at 204–215.
            DataByteLen = 216;
            // Used as the per-channel stride by both decode and encode, so it must stay equal to
            // the 12-byte channel record.
            ReadBytesCount = 12;
            WriteBytesCount = 12;
        }
        /// <summary>
        /// Returns false only when the read gives null or throws; a missing file still yields true,
        /// because ReadJsonFile_Cps then returns the SetTable defaults.
        /// </summary>
        public override Task<bool> Open(string filePath)
        {
            try
            {
                hashTable = ReadJsonFile_Cps(filePath);
                if (hashTable == null)
                {
                    return Task.FromResult(false);
                }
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
            // The PMR variant loads its own factory file, while FRS uses the RadioType name.
            var FactoryPath = AppDomain.CurrentDomain.BaseDirectory + @"/Assets/Resource/FactoryData/" + (IsPMR ? "RT21HPMR" : RadioType) + "_出厂设置参数.json";
            hashTable = ReadJsonFile_Cps(FactoryPath);
            // The type checks skip the overrides when the JSON lacked a section and SetTable put
            // in its RB26H default types instead.
            if (hashTable.ContainsKey("SettingData") && hashTable["SettingData"] is RB48Plus_Setting)
            {
                var setting = hashTable["SettingData"] as RB48Plus_Setting;
                setting.SaleArea = IsPMR ? 1 : 0;
            }
            if (hashTable.ContainsKey("ParaInfo") && hashTable["ParaInfo"] is RB26H_Info)
            {
                var para = hashTable["ParaInfo"] as RB26H_Info;
                para.FrequencyStartStr = IsPMR ? "446.00625" : "462.56250";
                para.FrequencyEndStr = IsPMR ? "446.19375" : "462.72500";
                para.MachineCode = IsPMR ? "RT21H PMR" : "RT21H FRS";
            }
        }
        public override void HandleReciverEvent()
        {
            // Clearing first lets the Add calls below run without duplicate-key errors on a
            // repeated read.
            hashTable.Clear();
            try
            {
                #region 通道数据
                var ChannelDatas = new List<NR30S_Channel>();
                var bytes = Allbytes.AsSpan();
                // The channel data begins 8 bytes into Allbytes; GetAllInfo copies back to the
                // same offset.
                var span = bytes[8..];
                for (int i = 0; i < 16; i++)
                {
                    var channel = new NR30S_Channel();
                    channel.ChannelSheetIndex = i;
                    channel.Index = (i + 1).ToString();
                    int allLen = ReadBytesCount;//一个通道数据字节长度
                    int allPad = 2;
                    var lenByte = span.Slice(i * allLen, allLen);
                    // Frequencies are 3 bytes little-endian, with the top byte forced to 2.
                    // Example: bytes 7A D0 C1 give 0x02C1D07A = 46256250, shown as 462.56250.
                    int rx = allPad << (8 * 3) | lenByte[2] << (8 * 2) | lenByte[1] << (8 * 1) | lenByte[0];
                    channel.ReciverFre = (double)(rx) / (double)100000;
                    channel.ReciverFreStr = $"{channel.ReciverFre:F5}";
                    int tx = allPad << (8 * 3) | lenByte[5] << (8 * 2) | lenByte[4] << (8 * 1) | lenByte[3];
                    channel.LaunchFre = (double)(tx) / (double)100000;
                    channel.LaunchFreStr = $"{channel.LaunchFre:F5}";
                    channel.Status = true;//信道状态 该机设为常开
                    // Byte 7 selects the tone format: high nibble 0x8 or 0xC is a 12-bit code with
                    // byte 6, 0xFF/0xFF is off, anything else is BCD.
                    var power = lenByte[7];
                    if ((power & 0xF0) == 0x80)
                    {
                        // The 12-bit code is shown in octal, padded to three digits. Example: byte
                        // 7 = 0x80, byte 6 = 0x13 gives 19, octal "23", so "D023N".
                        channel.ReciverValueIndex = "D" + (Convert.ToString(((power & 0x0f) << 8 | lenByte[6]), 8)).PadLeft(3, '0') + "N";
                    }
                    else if ((power & 0xF0) == 0xC0)
                    {
                        channel.ReciverValueIndex = "D" + (Convert.ToString(((power & 0x0f) << 8 | lenByte[6]), 8)).PadLeft(3, '0') + "I";
                    }
                    else if (power == 0xFF && lenByte[6] == 0XFF)
                    {
                        channel.ReciverValueIndex = "0";
                    }
                    else
                    {
                        // BCD digits with one decimal. Example: byte 7 = 0x08, byte 6 = 0x85 gives
                        // "08" + "8" + "." + "5" = "088.5".
                        channel.ReciverValueIndex = $"{power:x2}" + $"{((lenByte[6] & 0xF0) >> 4):x}" + "." + $"{(lenByte[6] & 0x0F):x}";
                    }
                    var powerone = lenByte[9];
                    if ((powerone & 0xF0) == 0x80)
                    {
                        channel.LaunchValueIndex = "D" + (Convert.ToString(((powerone & 0x0f) << 8 | lenByte[8]), 8)).PadLeft(3, '0') + "N";
                    }
                    else if ((powerone & 0xF0) == 0xC0)
                    {
                        channel.LaunchValueIndex = "D" + (Convert.ToString(((powerone & 0x0f) << 8 | lenByte[8]), 8)).PadLeft(3, '0') + "I";
                    }
                    else if (powerone == 0xFF)
                    {
                        channel.LaunchValueIndex = "0";
                    }
                    else
                    {
                        channel.LaunchValueIndex = $"{powerone:x2}" + $"{((lenByte[8] & 0xF0) >> 4):x}" + "." + $"{(lenByte[8] & 0x0F):x}";
                    }
                    // Bit 0 is stored inverted: a clear bit means BusyLock is true. Bits 5–7 below
                    // are inverted the same way, and GetAllInfo writes them back inverted.
                    channel.BusyLock = Convert.ToBoolean(lenByte[10] & 1) == false;
                    channel.SweepFreq = (lenByte[10] >> 1) & 0x01;
                    channel.BandWidth = (lenByte[10] >> 2) & 0x01;
                    channel.ChannelPower = (lenByte[10] >> 3) & 0x01;
                    channel.ScanAdd = (lenByte[10] >> 4) & 0x01;
                    channel.ScrambleEnable = Convert.ToBoolean(lenByte[10] & 0x20) == false;
                    channel.Companding = Convert.ToBoolean(lenByte[10] & 0x40) == false;
                    channel.SpecCode = Convert.ToBoolean(lenByte[10] & 0x80) == false;
                    channel.Scramble = lenByte[11];
                    ChannelDatas.Add(channel);
                }
                hashTable.Add("ChannelData", ChannelDatas);
                #endregion
                #region 设置参数
                var setting = new RB48Plus_Setting();
                setting.SaleArea = IsPMR ? 1 : 0;
                // Reads 6 bytes at 204, drops the 0xFF filler that GetAllInfo writes and removes
                // NULs, so an unset password becomes an empty string.
                setting.Password_ReadAndWrite = Encoding.ASCII.GetString(span.Slice(204, 6).ToArray().Where(l => l != 0xff).ToArray()).Replace("\0", "");
                setting.VoxSwitch = Convert.ToBoolean(span[192] & 0x01);
                setting.BatterySave = Convert.ToBoolean(span[192] & 0x02);
                setting.VoicePrompts = (span[192] & 0x04) >> 2;
                setting.LowBatteryWarning = Convert.ToBoolean(span[192] & 0x10);
                setting.Roger = Convert.ToBoolean(span[192] & 0x20);
                setting.ScanMode = (span[192] & 0x40) >> 6;
                setting.SweepFreq = Convert.ToBoolean(span[192] & 0x80);
                setting.SquelchLevel = span[193];
                setting.TimeOut = span[194];
                setting.VoxDelayTime = span[195];
                setting.VoxLevel = span[196];
                setting.MICGain = span[197];
                setting.PriorityChannel = span[198];
                // Byte 199 holds two 4-bit key functions, SK1 in the low nibble and SK2 in the
                // high one.
                setting.Sk1_Long = span[199] & 0x0F;
                setting.SK2_Long = (span[199] & 0xF0) >> 4;
                setting.SpecCode = (span[200] & 0x01);
                setting.Beep = Convert.ToBoolean(span[200] & 0x02);
                setting.QtDisable = Convert.ToBoolean(span[200] & 0x04);
                hashTable.Add("SettingData", setting);
                #endregion
                #region 参数信息
                var paraInfo = new RB26H_Info();
                // ParaInfo is not read from the device; it is rebuilt from IsPMR with the same
                // values InitFactoryDataByNewCps uses.
                var frequencyRange = !IsPMR ? 0 : 1;
                paraInfo.FrequencyStartStr = frequencyRange == 0 ? "462.56250" : "446.00625";
                paraInfo.FrequencyEndStr = frequencyRange == 0 ? "462.72500" : "446.19375";
                paraInfo.MachineCode = IsPMR ? "RT21H PMR" : "RT21H FRS";
                hashTable.Add("ParaInfo", paraInfo);
                #endregion
            }
            catch (Exception)
            {
                // Entries added before the failure stay in the table, and SetTable adds defaults
                // only for the keys still missing.
                SetTable(hashTable);
            }
        }

        public override bool GetAllInfo()
        {
            try
            {
                // ParaInfo is not needed for encoding, so only these two keys are required.
                if (hashTable == null || !hashTable.Contains("ChannelData") || !hashTable.Contains("SettingData"))
                {
                    return false;
                }
                // The new buffer starts zeroed, so bytes left unwritten (201–203, or a tone whose
                // digits fail to parse) go to the device as 0.
                byte[] bytes = new byte[DataByteLen];
                var ChannelDatas = hashTable["ChannelData"] as List<NR30S_Channel>;
                // Only the first 16 channels are encoded; any extra entries are ignored.
                if (ChannelDatas == null || ChannelDatas.Count < 16)
                {
                    return false;
                }
                var allLen = ReadBytesCount;
                for (int i = 0; i < 16; i++)
                {
                    var channel = ChannelDatas[i];
                    if (channel.ReciverFre != null)
                    {
                        // Only the low 3 bytes are written; the fixed top byte 2 is restored by
                        // HandleReciverEvent. Example: 462.5625 gives 46256250, written as 7A D0
                        // C1.
                        var fm = (int)(channel.ReciverFre * 100000);
                        //接收频率
                        bytes[i * allLen] = (byte)(fm & 0xff);
                        bytes[i * allLen + 1] = (byte)((fm >> 8) & 0xff);
                        bytes[i * allLen + 2] = (byte)((fm >> 16) & 0xff);
                    }
                    else
                    {
                        // A null frequency is written as 0xFF in all three bytes.
                        bytes[i * allLen] = 0xFF;
                        bytes[i * allLen + 1] = 0xFF;
                        bytes[i * allLen + 2] = 0xFF;
                    }

                    if (channel.LaunchFre != null)
                    {
                        //发射频率
                        var am = (int)(channel.LaunchFre * 100000);
                        bytes[i * allLen + 3] = (byte)(am & 0xff);
                        bytes[i * allLen + 4] = (byte)((am >> 8) & 0xff);
                        bytes[i * allLen + 5] = (byte)((am >> 16) & 0xff);
                    }
                    else
                    {
                        bytes[i * allLen + 3] = 0xFF;
                        bytes[i * allLen + 4] = 0xFF;
                        bytes[i * allLen + 5] = 0xFF;
                    }

                    //接收亚音
                    if (!string.IsNullOrEmpty(channel.ReciverValueIndex) && channel.ReciverValueIndex.StartsWith("D") && channel.ReciverValueIndex.EndsWith("N"))
                    {
                        var str = channel.ReciverValueIndex[1..^1];
                        // TryParse only rejects non-numeric text here; octal digits are parsed
                        // next, and a digit 8 or 9 (e.g. "D089N") makes Convert throw, so the
                        // outer catch returns false.
                        if (int.TryParse(str, out int n))
                        {
                            var v = Convert.ToInt32(str, 8);
                            bytes[i * allLen + 6] = (byte)(v);
                            // & binds tighter than |, so this is 0x80 | ((v >> 8) & 0x0F).
                            // Example: "D023N" gives v = 19, byte 6 = 0x13, byte 7 = 0x80.
                            bytes[i * allLen + 7] = (byte)(0x80 | (v >> 8) & 0x0f);
                        }
                    }
                    else if (!string.IsNullOrEmpty(channel.ReciverValueIndex) && channel.ReciverValueIndex.StartsWith("D") && channel.ReciverValueIndex.EndsWith("I"))
                    {
                        var str = channel.ReciverValueIndex[1..^1];
                        if (int.TryParse(str, out int n))
                        {
                            var v = Convert.ToInt32(str, 8);
                            bytes[i * allLen + 6] = (byte)(v & 0xff);
                            bytes[i * allLen + 7] = (byte)(0xC0 + ((v >> 8) & 0x0f));
                        }
                    }
                    else if (!string.IsNullOrEmpty(channel.ReciverValueIndex) && decimal.TryParse(channel.ReciverValueIndex, out decimal m) && m != 0)
                    {
                        // Packs the value × 10 as four BCD digits. Example: 254.1 gives 2541, so
                        // byte 6 = 0x41 and byte 7 = 0x25, which decodes back to "254.1".
                        var val = (int)Math.Round(m * 10, 0);
                        var j = val % 100;
                        bytes[i * allLen + 6] = (byte)(j / 10 * 16 + j % 10);
                        var k = val / 100 % 100;
                        bytes[i * allLen + 7] = (byte)(k / 10 * 16 + k % 10);
                    }
                    else
                    {
                        bytes[i * allLen + 6] = 0xFF;
                        bytes[i * allLen + 7] = 0xFF;
                    }
                    //发射亚音
                    if (!string.IsNullOrEmpty(channel.LaunchValueIndex) && channel.LaunchValueIndex.StartsWith("D") && channel.LaunchValueIndex.EndsWith("N"))
                    {
                        var str = channel.LaunchValueIndex[1..^1];
                        if (int.TryParse(str, out int n))
                        {
                            var v = Convert.ToInt32(str, 8);
                            bytes[i * allLen + 8] = (byte)(v);
                            bytes[i * allLen + 9] = (byte)(0x80 | (v >> 8) & 0x0f);
                        }
                    }
                    else if (!string.IsNullOrEmpty(channel.LaunchValueIndex) && channel.LaunchValueIndex.StartsWith("D") && channel.LaunchValueIndex.EndsWith("I"))
                    {
                        var str = channel.LaunchValueIndex[1..^1];
                        if (int.TryParse(str, out int n))
                        {
                            var v = Convert.ToInt32(str, 8);
                            bytes[i * allLen + 8] = (byte)(v);
                            bytes[i * allLen + 9] = (byte)(0xC0 + ((v >> 8) & 0x0f));
                        }
                    }
                    else if (!string.IsNullOrEmpty(channel.LaunchValueIndex) && decimal.TryParse(channel.LaunchValueIndex, out decimal m) && m != 0)
                    {
                        var val = (int)Math.Round(m * 10, 0);
                        var j = val % 100;
                        bytes[i * allLen + 8] = (byte)(j / 10 * 16 + j % 10);
                        var k = val / 100 % 100;
                        bytes[i * allLen + 9] = (byte)(k / 10 * 16 + k % 10);
                    }
                    else
                    {
                        bytes[i * allLen + 8] = 0xFF;
                        bytes[i * allLen + 9] = 0xFF;
                    }
                    // Mirrors the decode of byte 10: bits 0, 5, 6 and 7 are set when their flag is
                    // false, and bits 1–4 take the low bit of each int field.
                    bytes[i * allLen + 10] = (byte)((channel.BusyLock ? 0 : 1) | ((channel.SweepFreq & 0x01) << 1) | ((channel.BandWidth & 0x01) << 2) | ((channel.ChannelPower & 0x01) << 3) | ((channel.ScanAdd & 0x01) << 4) | (channel.ScrambleEnable ? 0 : 0x20) | (channel.Companding ? 0 : 0x40) | (channel.SpecCode ? 0 : 0x80));
                    bytes[i * allLen + 11] = (byte)channel.Scramble;
                }
                // An RB26H_Setting left by SetTable fails this cast, so encoding stops with false.
                var setting = hashTable["SettingData"] as RB48Plus_Setting;
                if (setting == null) { return false; }
                bytes[192] = (byte)(((setting.VoxSwitch ? 1 : 0)) | (setting.BatterySave ? 2 : 0) | ((setting.VoicePrompts & 0x01) << 2) | (setting.LowBatteryWarning ? 0x10 : 0) | (setting.Roger ? 0x20 : 0) | ((setting.ScanMode & 0x01) << 6) | (setting.SweepFreq ? 0x80 : 0));
                bytes[193] = (byte)setting.SquelchLevel;
                bytes[194] = (byte)setting.TimeOut;
                bytes[195] = (byte)setting.VoxDelayTime;
                bytes[196] = (byte)setting.VoxLevel;
                bytes[197] = (byte)setting.MICGain;
                bytes[198] = (byte)setting.PriorityChannel;
                bytes[199] = (byte)((setting.Sk1_Long & 0x0F) | ((setting.SK2_Long & 0x0F) << 4));
                // Bits 3–7 are always written as 1; decoding reads only bits 0–2 of this byte.
                bytes[200] = (byte)((setting.SpecCode & 0x01) | 0xf8 | (setting.Beep ? 2 : 0) | (setting.QtDisable ? 4 : 0));
                var span = bytes.AsSpan(204, 12);
                // All 12 bytes start as 0xFF, so a password shorter than 6 characters keeps 0xFF
                // filler, which decoding strips again. Longer passwords are cut to 6 bytes.
                span.Fill(0xFF);
                var passNBytes = Encoding.ASCII.GetBytes(setting.Password_ReadAndWrite);
                var count = Math.Min(passNBytes.Length, 6);
                passNBytes.AsSpan()[0..count].CopyTo(span);
                // Allbytes must hold at least 8 + 216 bytes; otherwise Array.Copy throws and the
                // method returns false.
                Array.Copy(bytes, 0, Allbytes, 8, bytes.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 解析Json文件数据到缓存类
        /// </summary>
        /// <param name="filePath"></param>
        public Hashtable ReadJsonFile_Cps(string filePath)
        {
            // Whether the file is found, missing or unreadable, the table is returned, never null.
            Hashtable table = new Hashtable();
            try
            {
                if (File.Exists(filePath))
                {
                    JObject jsonObject = new JObject();
                    using (StreamReader sr = File.OpenText(filePath))
                    {
                        using (JsonTextReader reader = new JsonTextReader(sr))
                        {
                            jsonObject = (JObject)JToken.ReadFrom(reader);
                        }
                    }
                    // RadioType is added before the sections so the table carries the model name
                    // even if a section is absent.
                    table.Add("RadioType", RadioType);
                    //信息
                    table = CommUtil.GetItem<RB26H_Info>(table, "ParaInfo", jsonObject);
                    //设置参数
                    table = CommUtil.GetItem<RB48Plus_Setting>(table, "SettingData", jsonObject);
                    //通道数据
                    table = CommUtil.GetItem<List<NR30S_Channel>>(table, "ChannelData", jsonObject);
                    return table;
                }
                else
                {
                    // A missing file gives a table of default entries only.
                    SetTable(table);
                }
                return table;
            }
            catch (Exception ex)
            {
                // Read or parse errors are logged, and the partly filled table is completed with
                // defaults.
                LogsUtil.Error(ex.ToString());
                SetTable(table);
                return table;
            }
        }

        /// <summary>
        /// Adds only the keys that are absent, so loaded entries are never replaced. The defaults
        /// are RB26H types, which the type checks in InitFactoryDataByNewCps skip and the casts in
        /// GetAllInfo turn into null.
        /// </summary>
        private void SetTable(Hashtable table)
        {
            //信息
            if (!table.Contains("RadioType"))
            {
                table.Add("RadioType", RadioType);
            }
            //信息
            if (!table.Contains("ParaInfo"))
            {
                table.Add("ParaInfo", new List<RB26H_Info>());
            }
            //通道数据
            if (!table.Contains("ChannelData"))
            {
                table.Add("ChannelData", new List<RB26H_Channel>());
            }
            //设置参数
            if (!table.Contains("SettingData"))
            {
                table.Add("SettingData", new RB26H_Setting());
            }
        }

        public override string GetShakeHandStr()
        {
            // The handshake is returned as hex text, two characters per byte.
            return "025432313047414d";// "0X02, 0X54, 0X32, 0X31, 0X30,0X47, 0X41, 0X4D"
        }

        public override async Task SendFailStr()
        {
            // The 100 ms wait comes between this send and ClosePort.
            serial.DataSend("62");
            await Task.Delay(100);
            ClosePort();
        }
        /// <summary>
        /// The Spec argument is ignored; the name depends only on IsPMR.
        /// </summary>
        public override string GetSpecName(string Spec)
        {
            return IsPMR ? "RT21H PMR" : "RT21H FRS";
        }


    }
    /// <summary>
    /// Only sets IsPMR, after the base constructor has run, so every PMR-specific branch above
    /// follows from this one field.
    /// </summary>
    public class RT21HPMRCps : RT21HCps
    {
        public RT21HPMRCps()
        {
            IsPMR = true;
        }
       
    }
}

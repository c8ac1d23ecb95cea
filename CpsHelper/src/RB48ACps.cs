/*
 * Converts between this radio model's raw memory image and the channel and setting objects the
 * editor works with. HandleReciverEvent reads the shared MivaVik_ReadAndWrite.Allbytes past an
 * 8-byte header. It decodes 22 sixteen-byte channel records, a scan bitmap and settings packed
 * into the records' spare tail bytes, and stores a channel list and a settings object in the
 * shared hashTable under two fixed keys. GetAllInfo reverses this with the same offsets and
 * encodings and writes the result back into Allbytes at offset 8. Both table entries must exist
 * before GetAllInfo can succeed, and the two methods must change together whenever a layout detail
 * changes.
 */
using CpsHelper.Comm;
using ZentaRo.Model.Spec;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CpsHelper.Spec
{
    /// <summary>
    ///  RB48A
    /// </summary>
    public class RB48ACps : RB48Cps
    {
        /// <summary>
        /// Sets the model name checked by the RB648A tests below and DataByteLen, the size of the
        /// buffer GetAllInfo fills and copies back into Allbytes.
        /// </summary>
        public RB48ACps()
        {
            RadioType = "RB48A";
            DataByteLen = 800;
        }

        public override void HandleReciverEvent()
        {
            // The table is emptied first, so entries from an earlier read never survive into this
            // one.
            MivaVik_ReadAndWrite.hashTable.Clear();
            try
            {
                List<RB48Plus_Channel> list = new();

                // The first 8 bytes of Allbytes are a header. All offsets below are relative to
                // the byte after it, matching the offset 8 that GetAllInfo writes back to.
                byte[] data = MivaVik_ReadAndWrite.Allbytes.Skip(8).ToArray();

                // Each channel takes 16 bytes: receive frequency 0-3, transmit frequency 4-7,
                // receive tone 8-9, transmit tone 10-11, flags 12. Bytes 13-15 carry settings.
                for (int i = 0; i < 22; i++)
                {
                    var rb48plus = new RB48Plus_Channel();
                    rb48plus.ChannelSheetIndex = i;
                    rb48plus.Index = (i + 1).ToString();
                    // The frequency is BCD, least significant byte first. Printing bytes 3,2,1,0
                    // as hex gives the decimal digits, e.g. 46 34 50 00 becomes "46345000". An
                    // erased slot reads "ffffffff", which fails the parse, so the channel is kept
                    // with only its index.
                    if (!double.TryParse(data[i * 16 + 3].ToString("x2").PadLeft(2, '0') + data[i * 16 + 2].ToString("x2").PadLeft(2, '0') + data[i * 16 + 1].ToString("x2").PadLeft(2, '0') + data[i * 16].ToString("x2").PadLeft(2, '0'), out double ReciverFre))
                    {
                        // Empty channels are still added, so the list always has 22 entries in
                        // slot order; GetAllInfo rejects fewer.
                        list.Add(rb48plus);
                        continue;
                    }
                    // The digits count units of 10 Hz at MHz scale: 46345000 / 100000 = 463.45000.
                    rb48plus.ReciverFre = ReciverFre / 100000;
                    rb48plus.ReciverFreStr = $"{rb48plus.ReciverFre:F5}";

                    // If only the transmit frequency is unreadable, the channel keeps its receive
                    // frequency but Status stays unset and no tone or flag is decoded.
                    if (!double.TryParse(data[i * 16 + 7].ToString("x2").PadLeft(2, '0') + data[i * 16 + 6].ToString("x2").PadLeft(2, '0') + data[i * 16 + 5].ToString("x2").PadLeft(2, '0') + data[i * 16 + 4].ToString("x2").PadLeft(2, '0'), out double LaunchFre))
                    {
                        list.Add(rb48plus);
                        continue;
                    }
                    var ReciverValueIndex_h = data[i * 16 + 9];
                    if (ReciverValueIndex_h >= 40 && ReciverValueIndex_h < 0xa8)
                    {
                        // Digital code: the offset high byte and the low byte form a number shown
                        // in octal, e.g. high 40, low 0x13 gives 19, so "D023N".
                        rb48plus.ReciverValueIndex = "D" + Convert.ToString(((ReciverValueIndex_h - 40) << 8 | data[i * 16 + 8]), 8).PadLeft(3, '0') + "N";
                    }
                    else if (ReciverValueIndex_h >= 0xa8 && ReciverValueIndex_h != 0xff)
                    {
                        rb48plus.ReciverValueIndex = "D" + Convert.ToString(((ReciverValueIndex_h - 168) << 8 | data[i * 16 + 8]), 8).PadLeft(3, '0') + "I";
                    }
                    else if (ReciverValueIndex_h == 0xff)
                    {
                        // "0" stands for no tone; GetAllInfo writes it back as 0xFFFF.
                        rb48plus.ReciverValueIndex = "0";
                    }
                    else
                    {
                        // Analog tone in tenths, e.g. high 0x02, low 0x9B gives 667, so "66.7".
                        rb48plus.ReciverValueIndex = (((ReciverValueIndex_h << 8) | data[i * 16 + 8]) / 10d).ToString();
                    }
                    // The transmit tone uses the same four cases on bytes 10-11.
                    var LaunchValueIndex_h = data[i * 16 + 11];
                    if (LaunchValueIndex_h >= 40 && LaunchValueIndex_h < 0xa8)
                    {
                        rb48plus.LaunchValueIndex = "D" + Convert.ToString(((LaunchValueIndex_h - 40) << 8 | data[i * 16 + 10]), 8).PadLeft(3, '0') + "N";
                    }
                    else if (LaunchValueIndex_h >= 0xa8 && LaunchValueIndex_h != 0xff)
                    {
                        rb48plus.LaunchValueIndex = "D" + Convert.ToString(((LaunchValueIndex_h - 168) << 8 | data[i * 16 + 10]), 8).PadLeft(3, '0') + "I";
                    }
                    else if (LaunchValueIndex_h == 0xff)
                    {
                        rb48plus.LaunchValueIndex = "0";
                    }
                    else
                    {
                        rb48plus.LaunchValueIndex = (((LaunchValueIndex_h << 8) | data[i * 16 + 10]) / 10d).ToString();
                    }
                    // Status is set only when both frequencies parsed.
                    rb48plus.Status = true;
                    rb48plus.LaunchFre = LaunchFre / 100000;
                    rb48plus.LaunchFreStr = $"{rb48plus.LaunchFre:F5}";
                    // Flag byte 12: bit 4 bandwidth, bit 5 power, bits 6-7 audio, bit 3 busy lock,
                    // bits 0-2 scramble.
                    rb48plus.BandWidth = (data[i * 16 + 12] & 0x10) >> 4;
                    // The lock applies to every channel on an RB648A, or to zero-based slots 7 to
                    // 13 otherwise. PowerFixed below uses the same test.
                    rb48plus.BandWidthFixed = (!string.IsNullOrWhiteSpace(RadioType) && RadioType == "RB648A") || (i >= 7 && i < 14);
                    rb48plus.ChannelPower = (data[i * 16 + 12] & 0x20) >> 5;
                    rb48plus.PowerFixed = (!string.IsNullOrWhiteSpace(RadioType) && RadioType == "RB648A") || (i >= 7 && i < 14);
                    rb48plus.Audio = (data[i * 16 + 12] & 0xC0) >> 6;
                    rb48plus.BusyLock = Convert.ToBoolean(data[i * 16 + 12] & 8);
                    rb48plus.Scramble = data[i * 16 + 12] & 7;
                    // Scan membership is a bitmap starting at offset 496, one bit per channel,
                    // e.g. channel index 10 is byte 497, bit 2.
                    rb48plus.ScanAdd = (data[496 + i / 8] >> (i % 8)) & 0x1;
                    list.Add(rb48plus);

                }
                MivaVik_ReadAndWrite.hashTable.Add("RB48Plus_ChannelData", list);

                // Every setting offset falls in bytes 13-15 of some channel record, e.g. 45-47 in
                // record 2 and 205-206 in record 12. The password joins bytes 13-15 and 29-31,
                // drops 0xFF filler and strips NULs. SaleArea is 1 only when RadioType is RB648A.
                RB48Plus_Setting setting = new RB48Plus_Setting()
                {
                    SaleArea = string.IsNullOrWhiteSpace(RadioType) || RadioType != "RB648A" ? 0 : 1,
                    Password_ReadAndWrite = Encoding.ASCII.GetString(data.Skip(13).Take(3).Concat(data.Skip(29).Take(3)).Where(l => l != 0xFF).ToArray()).Replace("\0", ""),
                    SquelchLevel = data[46],
                    BatteryMode = (data[45] & 0x10) >> 4,
                    TimeOut = data[47],
                    VoicePrompts = data[45] & 3,
                    MICGain = (data[45] & 0x20) >> 5,
                    ChannelNum = data[110],
                    QTTailMode = data[127],
                    WxChannel = data[111],
                    AlarmMode = data[109],
                    KeyLockMode = data[189],
                    BatterySave = Convert.ToBoolean(data[45] & 8),
                    Beep = Convert.ToBoolean(data[45] & 4),
                    Vibration = Convert.ToBoolean(data[141]),
                    ChannelHide = Convert.ToBoolean(data[142]),
                    Roger = Convert.ToBoolean(data[158]),
                    QtDisable = !Convert.ToBoolean(data[126]),
                    TxToneEnable = Convert.ToBoolean(data[159]),
                    WeatherWarn = Convert.ToBoolean(data[93]),
                    ReduceNoise = Convert.ToBoolean(data[157]),
                    VoxSwitch = Convert.ToBoolean(data[61]),
                    VoxLevel = data[62],
                    VoxDelayTime = data[63],
                    Sk1_Long = data[205],
                    SK2_Long = data[206],
                };
                MivaVik_ReadAndWrite.hashTable.Add("RB48Plus_SettingData", setting);
            }
            catch (Exception ex)
            {
                // On any exception the table, holding whatever was added before the failure, is
                // passed to SetTable.
                SetTable(MivaVik_ReadAndWrite.hashTable);
            }
        }

        /// <summary>
        /// Returns false, leaving Allbytes untouched, when either table entry is missing or the
        /// wrong type, when there are fewer than 22 channels, or when any encoding step throws.
        /// </summary>
        public override bool GetAllInfo()
        {
            try
            {

                if (MivaVik_ReadAndWrite.hashTable == null || !MivaVik_ReadAndWrite.hashTable.Contains("RB48Plus_ChannelData") || !MivaVik_ReadAndWrite.hashTable.Contains("RB48Plus_SettingData"))
                {
                    return false;
                }
                // The buffer starts zeroed. Flag bits and the scan bitmap are ORed onto it, and
                // bytes not written stay 0.
                byte[] data = new byte[DataByteLen];

                var list = MivaVik_ReadAndWrite.hashTable["RB48Plus_ChannelData"] as List<RB48Plus_Channel>;
                if (list == null || list.Count < 22)
                {
                    return false;
                }

                for (int i = 0; i < list.Count; i++)
                {
                    var item = list[i];
                    if (item.ReciverFre != null)
                    {
                        // Encodes back to BCD: the frequency times 100000 is written as 8 decimal
                        // digits, and each digit pair is parsed as hex, e.g. 462.5625 gives
                        // "46256250", so bytes 0x50 0x62 0x25 0x46.
                        string Rtmp = Math.Round(item.ReciverFre.Value * 100000).ToString().PadLeft(8, '0');
                        data[i * 16] = Convert.ToByte(Rtmp.Substring(6, 2), 16);
                        data[i * 16 + 1] = Convert.ToByte(Rtmp.Substring(4, 2), 16);
                        data[i * 16 + 2] = Convert.ToByte(Rtmp.Substring(2, 2), 16);
                        data[i * 16 + 3] = Convert.ToByte(Rtmp.Substring(0, 2), 16);
                    }
                    else
                    {
                        // A missing frequency is written as FF FF FF FF, the erased pattern the
                        // reader treats as an empty channel.
                        data[i * 16] = 255;
                        data[i * 16 + 1] = 255;
                        data[i * 16 + 2] = 255;
                        data[i * 16 + 3] = 255;
                    }

                    if (item.LaunchFre != null)
                    {
                        string Ltmp = Math.Round(item.LaunchFre.Value * 100000).ToString().PadLeft(8, '0');
                        data[i * 16 + 4] = Convert.ToByte(Ltmp.Substring(6, 2), 16);
                        data[i * 16 + 5] = Convert.ToByte(Ltmp.Substring(4, 2), 16);
                        data[i * 16 + 6] = Convert.ToByte(Ltmp.Substring(2, 2), 16);
                        data[i * 16 + 7] = Convert.ToByte(Ltmp.Substring(0, 2), 16);
                    }
                    else
                    {
                        data[i * 16 + 4] = 255;
                        data[i * 16 + 5] = 255;
                        data[i * 16 + 6] = 255;
                        data[i * 16 + 7] = 255;
                    }

                    // Reverses the tone decoding. For "D023N" the middle "023" is read as octal
                    // 19, giving a low byte of 19 and a high byte of 40 plus the upper bits.
                    if (!string.IsNullOrEmpty(item.ReciverValueIndex) && item.ReciverValueIndex.StartsWith('D') && item.ReciverValueIndex.EndsWith('N'))
                    {
                        string v = item.ReciverValueIndex.Substring(1, item.ReciverValueIndex.Length - 2);
                        // This check accepts decimal digits, so an 8 or 9 passes it and then makes
                        // the octal conversion throw, and the whole method returns false. A
                        // non-numeric middle leaves both bytes at 0.
                        if (int.TryParse(v, out int result))
                        {
                            int v2 = Convert.ToInt32(v, 8);
                            data[i * 16 + 8] = (byte)(v2);
                            data[i * 16 + 9] = (byte)((40 + (v2 >> 8)));
                        }
                    }
                    else if (!string.IsNullOrEmpty(item.ReciverValueIndex) && item.ReciverValueIndex.StartsWith('D') && item.ReciverValueIndex.EndsWith('I'))
                    {
                        string v = item.ReciverValueIndex.Substring(1, item.ReciverValueIndex.Length - 2);
                        if (int.TryParse(v, out int result))
                        {
                            int v2 = Convert.ToInt32(v, 8);
                            data[i * 16 + 8] = (byte)(v2);
                            data[i * 16 + 9] = (byte)((168 + (v2 >> 8)));
                        }
                    }
                    else if (!string.IsNullOrEmpty(item.ReciverValueIndex) && double.TryParse(item.ReciverValueIndex, out double dv))
                    {
                        // Analog tones are stored in tenths, e.g. "66.7" gives 667, so low 0x9B
                        // and high 0x02. Zero is stored as 0xFFFF, which reads back as "0".
                        int tmp = (int)(dv * 10);
                        if (tmp == 0)
                        {
                            tmp = 0xffff;
                        }
                        data[i * 16 + 8] = (byte)(tmp & 0xff);
                        data[i * 16 + 9] = (byte)((tmp >> 8) & 0xff);
                    }
                    else
                    {
                        // Empty or unparseable tone text is also written as 0xFFFF.
                        data[i * 16 + 8] = 255;
                        data[i * 16 + 9] = 255;
                    }

                    // Transmit tone, same rules as the receive tone, into bytes 10-11.
                    if (!string.IsNullOrEmpty(item.LaunchValueIndex) && item.LaunchValueIndex.StartsWith('D') && item.LaunchValueIndex.EndsWith('N'))
                    {
                        string v = item.LaunchValueIndex.Substring(1, item.LaunchValueIndex.Length - 2);
                        if (int.TryParse(v, out int result))
                        {
                            int v2 = Convert.ToInt32(v, 8);
                            data[i * 16 + 10] = (byte)(v2);
                            data[i * 16 + 11] = (byte)((40 + (v2 >> 8)));
                        }
                    }
                    else if (!string.IsNullOrEmpty(item.LaunchValueIndex) && item.LaunchValueIndex.StartsWith('D') && item.LaunchValueIndex.EndsWith('I'))
                    {
                        string v = item.LaunchValueIndex.Substring(1, item.LaunchValueIndex.Length - 2);
                        if (int.TryParse(v, out int result))
                        {
                            int v2 = Convert.ToInt32(v, 8);
                            data[i * 16 + 10] = (byte)(v2);
                            data[i * 16 + 11] = (byte)((168 + (v2 >> 8)));
                        }
                    }
                    else if (!string.IsNullOrEmpty(item.LaunchValueIndex) && double.TryParse(item.LaunchValueIndex, out double dv))
                    {
                        int tmp = (int)(dv * 10);
                        if (tmp == 0)
                        {
                            tmp = 0xffff;
                        }
                        data[i * 16 + 10] = (byte)(tmp & 0xff);
                        data[i * 16 + 11] = (byte)((tmp >> 8) & 0xff);
                    }
                    else
                    {
                        data[i * 16 + 10] = 255;
                        data[i * 16 + 11] = 255;
                    }

                    // Rebuilds the flag byte with the bit positions HandleReciverEvent reads. Null
                    // values count as 0.
                    data[i * 16 + 12] |= (byte)(((item.BandWidth ?? 0) & 1) << 4);
                    data[i * 16 + 12] |= (byte)(((item.ChannelPower ?? 0) & 1) << 5);
                    data[i * 16 + 12] |= (byte)((((item.Audio ?? 0) << 6)) & 0xc0);
                    data[i * 16 + 12] |= (byte)((item.BusyLock ? 1 : 0) << 3);
                    data[i * 16 + 12] |= (byte)(((item.Scramble ?? 0)) & 7);
                    // Sets this channel's bit in the scan bitmap at 496 + i / 8.
                    data[496 + i / 8] |= (byte)((item.ScanAdd ?? 0) << (i % 8));
                }

                var setting = MivaVik_ReadAndWrite.hashTable["RB48Plus_SettingData"] as RB48Plus_Setting;
                if (setting == null)
                {
                    return false;
                }
                // The password is split in two: up to 3 characters at 13-15 and the next 3 at 29-31,
                // the tail bytes of the first two channel records. Both areas are reset to 0xFF so
                // an empty or non-digit password leaves them blank.
                Array.Copy(new byte[] { 255, 255, 255 }, 0, data, 13, 3);
                Array.Copy(new byte[] { 255, 255, 255 }, 0, data, 29, 3);
                // Only an all-digit password is written; at most 6 characters are stored and the
                // rest are dropped.
                if (!string.IsNullOrEmpty(setting.Password_ReadAndWrite) && System.Text.RegularExpressions.Regex.IsMatch(setting.Password_ReadAndWrite, "^\\d+$"))
                {
                    var val = Encoding.ASCII.GetBytes(setting.Password_ReadAndWrite);
                    Array.Copy(val, 0, data, 13, val.Length > 3 ? 3 : val.Length);
                    if (val.Length > 3)
                    {
                        Array.Copy(val, 3, data, 29, Math.Min(val.Length - 3, 3));
                    }
                }
                // Settings are written after the channel loop, which never touches record bytes
                // 13-15, so the two do not overwrite each other.
                data[46] = (byte)(setting.SquelchLevel ?? 0);
                // Byte 45 packs several settings as bits: 0-1 voice prompts, 2 beep, 3 battery
                // save, 4 battery mode, 5 MIC gain.
                data[45] |= (byte)(((setting.BatteryMode ?? 0) & 1) << 4);
                data[47] = (byte)(setting.TimeOut ?? 0);
                data[45] |= (byte)((setting.VoicePrompts ?? 0) & 3);
                data[45] |= (byte)(((setting.MICGain ?? 0) << 5) & 0x20);
                data[110] = (byte)(setting.ChannelNum ?? 0);
                data[127] = (byte)(setting.QTTailMode ?? 0);
                data[111] = (byte)(setting.WxChannel ?? 0);
                data[109] = (byte)(setting.AlarmMode ?? 0);
                data[189] = (byte)(setting.KeyLockMode ?? 0);
                data[45] |= (byte)((setting.BatterySave ? 1 : 0) << 3);
                data[45] |= (byte)((setting.Beep ? 1 : 0) << 2);
                data[141] = (byte)(setting.Vibration ? 1 : 0);
                data[142] = (byte)(setting.ChannelHide ? 1 : 0);
                data[158] = (byte)(setting.Roger ? 1 : 0);
                data[159] = (byte)(setting.TxToneEnable ? 1 : 0);
                // Stored inverted, matching the negation used when reading byte 126.
                data[126] = (byte)(setting.QtDisable ? 0 : 1);
                data[93] = (byte)(setting.WeatherWarn ? 1 : 0);
                data[157] = (byte)(setting.ReduceNoise ? 1 : 0);
                data[61] = (byte)(setting.VoxSwitch ? 1 : 0);
                data[62] = (byte)(setting.VoxLevel ?? 0);
                data[63] = (byte)(setting.VoxDelayTime ?? 0);
                data[205] = (byte)(setting.Sk1_Long ?? 0);
                data[206] = (byte)(setting.SK2_Long ?? 0);
                // Copies all DataByteLen bytes into Allbytes just past the 8-byte header, where
                // HandleReciverEvent reads them.
                Array.Copy(data, 0, MivaVik_ReadAndWrite.Allbytes, 8, data.Length);

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Overrides the handshake string with a fixed hex-digit constant for this model.
        /// </summary>
        public override string GetShakeHandStr()
        {
            return "50484f47524849";
        }
    }
}

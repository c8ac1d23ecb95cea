/*
 * Converts the RB626H radio's memory image to editable objects and back. HandleReciverEvent reads
 * the bytes after the first 8 of the shared MivaVik_ReadAndWrite.Allbytes. It decodes 16 channels,
 * the general settings and the frequency info into the shared MivaVik_ReadAndWrite.hashTable, then
 * loads factory defaults from a JSON file. GetAllInfo works the other way: it builds a fresh byte
 * image from the ChannelData, SettingData and ParaInfo entries and copies it back into Allbytes at
 * offset 8. Both methods use the same offsets, so a layout change must be made in both.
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
using System.Text.RegularExpressions;

namespace CpsHelper.Spec
{
    /// <summary>
    /// RB626H的码片
    /// </summary>
    public class RB626HCps : RB26HCps
    {
        /// <summary>
        /// The type name set here decides later branches: it picks the factory JSON file, sets
        /// SaleArea, selects the non-RB26H frequency range and makes GetAllInfo require 16
        /// channels.
        /// </summary>
        public RB626HCps()
        {
            RadioType = "RB626H";
            DataByteLen = 1184;
        }

        /// <summary>握手串</summary>
        public override string GetShakeHandStr()
        {
            return "50484F47526668";
        }

        /// <summary>
        /// The shared table is cleared first, so keys from an earlier read do not survive. If
        /// decoding throws, SetTable fills in the keys not yet added, so the keys callers look up
        /// still exist after a failed decode.
        /// </summary>
        public override void HandleReciverEvent()
        {
            MivaVik_ReadAndWrite.hashTable.Clear();
            try
            {
                List<RB26H_Channel> ChannelData = new List<RB26H_Channel>();
                // Offsets from here on are relative to this copy, which starts 8 bytes into
                // Allbytes. GetAllInfo writes back at the same 8-byte offset.
                byte[] ChannelByte = MivaVik_ReadAndWrite.Allbytes.Skip(8).ToArray();

                // Each channel takes 16 bytes: receive frequency at 0-3, transmit frequency at
                // 4-7, receive tone at 8-9, transmit tone at 10-11 and a flag byte at 12.
                for (int i = 0; i < 16; i++)
                {
                    RB26H_Channel channelInfo = new RB26H_Channel();
                    channelInfo.ChannelSheetIndex = i;
                    channelInfo.Index = ((i + 1)).ToString();

                    // Frequencies are stored as little-endian BCD: bytes 3, 2, 1 and 0, printed as
                    // hex digits, form a decimal number in units of 10 Hz. Example: bytes 00 25 56
                    // 46 give "46562500", which becomes 465.62500 after the division below. An
                    // erased slot (FF FF FF FF) gives "ffffffff", which does not parse, so the
                    // channel is added without frequencies and without Status set to true.
                    if (!double.TryParse(ChannelByte[i * 16 + 3].ToString("x2").PadLeft(2, '0') + ChannelByte[i * 16 + 2].ToString("x2").PadLeft(2, '0') + ChannelByte[i * 16 + 1].ToString("x2").PadLeft(2, '0') + ChannelByte[i * 16 + 0].ToString("x2").PadLeft(2, '0')
                           , out double chFre))
                    {
                        ChannelData.Add(channelInfo);
                        continue;
                    }

                    channelInfo.ReciverFre = chFre / 100000;
                    channelInfo.ReciverFreStr = string.Format("{0:F5}", channelInfo.ReciverFre);
                    if (!double.TryParse(ChannelByte[i * 16 + 7].ToString("x2").PadLeft(2, '0') + ChannelByte[i * 16 + 6].ToString("x2").PadLeft(2, '0') + ChannelByte[i * 16 + 5].ToString("x2").PadLeft(2, '0') + ChannelByte[i * 16 + 4].ToString("x2").PadLeft(2, '0')
                                , out double chLaunchFre))
                    {
                        ChannelData.Add(channelInfo);
                        continue;
                    }

                    channelInfo.Status = true;
                    channelInfo.LaunchFre = chLaunchFre / 100000;
                    channelInfo.LaunchFreStr = string.Format("{0:F5}", channelInfo.LaunchFre);

                    byte byte_ReciverToneByte = ChannelByte[i * 16 + 9];
                    // The tone high byte selects the kind. 0x28 to 0xA7 is a normal DCS code, and
                    // 0xA8 and above (except 0xFF) is an inverted one. 0xFF means no tone, and
                    // anything lower is a CTCSS value in tenths.
                    if (byte_ReciverToneByte >= 0x28 && byte_ReciverToneByte < 0xa8)
                    {
                        // The DCS code is the high byte minus 0x28, shifted above the low byte and
                        // printed in octal. Example: high 0x28 and low 0x13 give 19, octal "23",
                        // shown as "D023N".
                        channelInfo.ReciverValueIndex = "D" + Convert.ToString((byte_ReciverToneByte - 0x28) << 8 | ChannelByte[i * 16 + 8], 8).PadLeft(3, '0') + "N";
                    }
                    else if (byte_ReciverToneByte >= 0xa8 && byte_ReciverToneByte != 0xff)
                    {
                        channelInfo.ReciverValueIndex = "D" + Convert.ToString((byte_ReciverToneByte - 0xa8) << 8 | ChannelByte[i * 16 + 8], 8).PadLeft(3, '0') + "I";
                    }
                    else if (byte_ReciverToneByte == 0xff)
                    {
                        // "0" marks no tone; GetAllInfo turns it back into FF FF.
                        channelInfo.ReciverValueIndex = "0";
                    }
                    else
                    {
                        // Example: high 0x02 and low 0x6F give 623, shown as "62.3".
                        channelInfo.ReciverValueIndex = ((byte_ReciverToneByte << 8 | ChannelByte[i * 16 + 8]) * 1.0 / 10).ToString();
                    }

                    // The transmit tone at bytes 10-11 uses the same four cases as the receive
                    // tone.
                    byte byte_LaunchToneData = ChannelByte[i * 16 + 11];
                    if (byte_LaunchToneData >= 0x28 && byte_LaunchToneData < 0xa8)
                    {
                        channelInfo.LaunchValueIndex = "D" + Convert.ToString((byte_LaunchToneData - 0x28) << 8 | ChannelByte[i * 16 + 10], 8).PadLeft(3, '0') + "N";
                    }
                    else if (byte_LaunchToneData >= 0xa8 && byte_LaunchToneData != 0xff)
                    {
                        channelInfo.LaunchValueIndex = "D" + Convert.ToString((byte_LaunchToneData - 0xa8) << 8 | ChannelByte[i * 16 + 10], 8).PadLeft(3, '0') + "I";
                    }
                    else if (byte_LaunchToneData == 0xff)
                    {
                        channelInfo.LaunchValueIndex = "0";
                    }
                    else
                    {
                        channelInfo.LaunchValueIndex = ((byte_LaunchToneData << 8 | ChannelByte[i * 16 + 10]) * 1.0 / 10).ToString();
                    }

                    // The flag byte at 12 packs scramble in bits 0-2, busy lock in bit 3,
                    // bandwidth in bit 4 and audio in bits 6-7. GetAllInfo packs the same bits.
                    channelInfo.BandWidth = (ChannelByte[i * 16 + 12] >> 4) & 0x01;

                    if (!string.IsNullOrEmpty(RadioType) || RadioType != "RB626H")
                    {
                        // Channel indexes 7 to 13 (shown as 8 to 14) get fixed bandwidth here and
                        // fixed power below.
                        channelInfo.BandWidthFixed = i >= 0x07 & i < 0x0E;
                    }

                    if (!string.IsNullOrEmpty(RadioType) || RadioType != "RB626H")
                    {
                        // Power is kept outside the 16-byte channel records, one byte per channel
                        // starting at offset 816.
                        channelInfo.ChannelPower = ChannelByte[816 + i];
                    }

                    channelInfo.PowerFixed = i >= 0x07 & i < 0x0E;
                    channelInfo.Scramble = ChannelByte[i * 16 + 12] & 0x07;
                    channelInfo.Audio = (ChannelByte[i * 16 + 12] & 0xc0) >> 6;
                    channelInfo.BusyLock = Convert.ToBoolean((ChannelByte[i * 16 + 12] & 0x08) >> 3);
                    // Scan membership is a bitmap starting at offset 496, one bit per channel.
                    // Example: channel index 10 reads bit 2 of byte 497.
                    channelInfo.ScanAdd = (ChannelByte[496 + (i < 8 ? 0 : i < 16 ? 1 : i < 24 ? 2 : 3)] >> (i - (i < 8 ? 0 : i < 16 ? 8 : i < 24 ? 16 : 24))) & 0x01;
                    if (i < 8)
                    {
                        var index = i;
                        // The Spec flags form another bitmap: channels 0-7 in byte 173 and
                        // channels 8-15 in byte 174.
                        channelInfo.Spec = Convert.ToBoolean(ChannelByte[173] & (1 << index));
                    }
                    else
                    {
                        var index = i - 8;
                        channelInfo.Spec = Convert.ToBoolean(ChannelByte[174] & (1 << index));
                    }
                    // Each channel's code is 4 bytes starting at offset 1024 + 4 × index, kept as
                    // DataConvertUtil's hex text with spaces removed.
                    channelInfo.Code = DataConvertUtil.ByteToHexStr(ChannelByte.Skip(1024 + i * 4).Take(4).ToArray()).Replace(" ", "");

                    ChannelData.Add(channelInfo);
                }

                MivaVik_ReadAndWrite.hashTable.Add("ChannelData", ChannelData);

                // The password is up to six ASCII characters split across bytes 13-15 and 29-31,
                // with 0xFF and NUL bytes dropped. Byte 45 packs voice prompts in bits 0-1, beep
                // in bit 2, battery save in bit 3, battery mode in bit 4 and MIC gain in bit 5.
                // STE is the inverse of bit 0 of byte 126, while RemoveCTDCS is true when that
                // whole byte is non-zero; GetAllInfo writes only the STE bit back. SaleArea comes
                // from RadioType, not from the bytes.
                RB26H_Setting Setting = new RB26H_Setting
                {
                    SaleArea = RadioType == "RB626H" ? 1 : 0,
                    Password_ReadAndWrite = Encoding.ASCII.GetString(ChannelByte.Skip(13).Take(3).Concat(ChannelByte.Skip(29).Take(3)).Where(l => l != 0xFF).ToArray()).Replace("\0", ""),
                    SquelchLevel = ChannelByte[46],
                    BatteryMode = (ChannelByte[45] & 0x10) >> 4,
                    TimeOut = ChannelByte[47],
                    MICGain = (ChannelByte[45] & 0x20) >> 5,
                    VoicePrompts = ChannelByte[45] & 0x03,
                    WarnMode = ChannelByte[109],
                    QTTailMode = ChannelByte[127],
                    STE = !Convert.ToBoolean(ChannelByte[126] & 0x01),
                    QtDisable = Convert.ToBoolean(ChannelByte[93] & 0x01),
                    ChannelNum = ChannelByte[205],
                    WxChannel = ChannelByte[221],
                    BatterySave = Convert.ToBoolean(ChannelByte[45] & 0x08),
                    TxToneEnable = ChannelByte[0x0326] == 1,
                    Beep = Convert.ToBoolean(ChannelByte[45] & 0x4),
                    RemoveCTDCS = Convert.ToBoolean(ChannelByte[126]),
                    Roger = Convert.ToBoolean(ChannelByte[190]),
                    WeatherWarn = Convert.ToBoolean(ChannelByte[222]),
                    VoxLevel = ChannelByte[798],
                    VoxDelayTime = ChannelByte[799],
                    Sk1_Long = ChannelByte[809],
                    SK2_Long = ChannelByte[811]
                };

                MivaVik_ReadAndWrite.hashTable.Add("SettingData", Setting);

                // The frequency range is fixed by RadioType rather than read from the radio; only
                // FreqType comes from the bytes, at offset 77.
                RB26H_Info info = new RB26H_Info
                {
                    FrequencyStartStr = RadioType == "RB26H" ? "462.56250" : "400.00000",
                    FrequencyEndStr = RadioType == "RB26H" ? "467.72500" : "480.00000",
                    MachineCode = this.RadioType,
                    FreqType = ChannelByte[77],
                };

                MivaVik_ReadAndWrite.hashTable.Add("ParaInfo", info);

                // Factory data is loaded after decoding, beside the settings just decoded (as
                // NR30S keeps it, under FactorySettingData).
                GetFactoryCh();

            }
            catch (Exception)
            {
                // Keys added before the failure are kept, and SetTable only adds the ones still
                // missing.
                SetTable(MivaVik_ReadAndWrite.hashTable);
            }
        }

        /// <summary>
        /// ParaInfo defaults to an empty list, not an RB26H_Info, so GetAllInfo then finds no info
        /// and writes FreqType 2. An empty ChannelData makes GetAllInfo return false for RB626H.
        /// </summary>
        private void SetTable(Hashtable table)
        {
            if (!table.Contains("RadioType")) { table.Add("RadioType", RadioType); }
            if (!table.Contains("ParaInfo")) { table.Add("ParaInfo", new List<RB26H_Info>()); }
            if (!table.Contains("ChannelData")) { table.Add("ChannelData", new List<RB26H_Channel>()); }
            if (!table.Contains("FactotryChannelData")) { table.Add("FactotryChannelData", new List<RB26H_Channel>()); }
            if (!table.Contains("SettingData")) { table.Add("SettingData", new RB26H_Setting()); }
        }


        /// <summary>
        /// Returns false without touching Allbytes when keys are missing, the channel list is
        /// short, the settings are absent or anything throws; only a complete build reaches the
        /// final copy.
        /// </summary>
        public override bool GetAllInfo()
        {
            try
            {
                if (MivaVik_ReadAndWrite.hashTable == null ||
                    !MivaVik_ReadAndWrite.hashTable.Contains("ChannelData") ||
                    !MivaVik_ReadAndWrite.hashTable.Contains("SettingData"))
                {
                    return false;
                }

                // The image starts all zero and fields are OR-ed or assigned into it. Any byte in
                // this range that the code below does not set is written back as zero rather than
                // kept from the read.
                byte[] ba = new byte[1276];
                var ChannelData = MivaVik_ReadAndWrite.hashTable["ChannelData"] as List<RB26H_Channel>;

                if (RadioType == "RB626H")
                {
                    // For other types, a null ChannelData is not caught here; it throws in the
                    // loop, and the catch returns false.
                    if (ChannelData == null || ChannelData.Count < 16)
                    {
                        return false;
                    }
                }
                for (int i = 0; i < ChannelData.Count; i++)
                {
                    var ch = ChannelData[i];


                    if (ch.ReciverFre.HasValue)
                    {
                        // This reverses the BCD decoding: 465.625 becomes "46562500", and each
                        // 2-digit slice is parsed as hex. So byte 0 gets 0x00, byte 1 gets 0x25,
                        // byte 2 gets 0x56 and byte 3 gets 0x46.
                        var str = Math.Round((ch.ReciverFre ?? 0) * 100000).ToString().PadLeft(8, '0');
                        ba[i * 16 + 0] = Convert.ToByte(str.Substring(6, 2), 16);
                        ba[i * 16 + 1] = Convert.ToByte(str.Substring(4, 2), 16);
                        ba[i * 16 + 2] = Convert.ToByte(str.Substring(2, 2), 16);
                        ba[i * 16 + 3] = Convert.ToByte(str.Substring(0, 2), 16);
                    }
                    else
                    {
                        // A channel without a receive frequency is written as erased, which
                        // decoding treats as an empty slot.
                        ba[i * 16 + 0] = 0xff;
                        ba[i * 16 + 1] = 0xff;
                        ba[i * 16 + 2] = 0xff;
                        ba[i * 16 + 3] = 0xff;
                    }

                    if (ch.LaunchFre.HasValue)
                    {
                        var str = Math.Round((ch.LaunchFre ?? 0) * 100000).ToString().PadLeft(8, '0');
                        ba[i * 16 + 4] = Convert.ToByte(str.Substring(6, 2), 16);
                        ba[i * 16 + 5] = Convert.ToByte(str.Substring(4, 2), 16);
                        ba[i * 16 + 6] = Convert.ToByte(str.Substring(2, 2), 16);
                        ba[i * 16 + 7] = Convert.ToByte(str.Substring(0, 2), 16);
                    }
                    else
                    {
                        ba[i * 16 + 4] = 0xff;
                        ba[i * 16 + 5] = 0xff;
                        ba[i * 16 + 6] = 0xff;
                        ba[i * 16 + 7] = 0xff;
                    }

                    // The text between "D" and the suffix must be all digits; otherwise the two
                    // tone bytes stay zero. Convert.ToInt32 in base 8 then throws on an 8 or 9,
                    // and the catch makes the whole method return false. Example: "D023N" gives
                    // 19, so the low byte is 0x13 and the high byte is 0x28.
                    if (!string.IsNullOrEmpty(ch.ReciverValueIndex) && ch.ReciverValueIndex.StartsWith("D") && ch.ReciverValueIndex.EndsWith("N"))
                    {
                        var strNum = ch.ReciverValueIndex.Substring(1, ch.ReciverValueIndex.Length - 2);
                        if (int.TryParse(strNum, out int iNum))
                        {
                            var num = Convert.ToInt32(strNum, 8);
                            ba[i * 16 + 8] = (byte)num;
                            ba[i * 16 + 9] = (byte)(0x28 + ((num) >> 8));
                        }
                    }
                    else if (!string.IsNullOrEmpty(ch.ReciverValueIndex) && ch.ReciverValueIndex.StartsWith("D") && ch.ReciverValueIndex.EndsWith("I"))
                    {
                        var strNum = ch.ReciverValueIndex.Substring(1, ch.ReciverValueIndex.Length - 2);
                        if (int.TryParse(strNum, out int iNum))
                        {
                            var num = Convert.ToInt32(strNum, 8);
                            ba[i * 16 + 8] = (byte)num;
                            // Inverted codes use base 0xA8 in the high byte.
                            ba[i * 16 + 9] = (byte)(0xa8 + ((num) >> 8));
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(ch.ReciverValueIndex) && double.TryParse(ch.ReciverValueIndex, out double val))
                        {
                            // CTCSS text is stored in tenths: "62.3" gives 623, so the low byte is
                            // 0x6F and the high byte is 0x02. A value of 0, including the "0" used
                            // for no tone, becomes 65535, so both bytes are 0xFF. Text that does
                            // not parse also writes FF FF.
                            var num = (int)(val * 10);
                            if (num == 0) { num = 65535; }
                            ba[i * 16 + 8] = (byte)((num) & 0xff);
                            ba[i * 16 + 9] = (byte)((num >> 8) & 0xff);
                        }
                        else
                        {
                            ba[i * 16 + 8] = 0xff;
                            ba[i * 16 + 9] = 0xff;
                        }
                    }

                    // The transmit tone follows the same rules, into bytes 10-11.
                    if (!string.IsNullOrEmpty(ch.LaunchValueIndex) && ch.LaunchValueIndex.StartsWith("D") && ch.LaunchValueIndex.EndsWith("N"))
                    {
                        var strNum = ch.LaunchValueIndex.Substring(1, ch.LaunchValueIndex.Length - 2);
                        if (int.TryParse(strNum, out int iNum))
                        {
                            var num = Convert.ToInt32(strNum, 8);
                            ba[i * 16 + 10] = (byte)num;
                            ba[i * 16 + 11] = (byte)(0x28 + ((num) >> 8));
                        }
                    }
                    else if (!string.IsNullOrEmpty(ch.LaunchValueIndex) && ch.LaunchValueIndex.StartsWith("D") && ch.LaunchValueIndex.EndsWith("I"))
                    {
                        var strNum = ch.LaunchValueIndex.Substring(1, ch.LaunchValueIndex.Length - 2);
                        if (int.TryParse(strNum, out int iNum))
                        {
                            var num = Convert.ToInt32(strNum, 8);
                            ba[i * 16 + 10] = (byte)num;
                            ba[i * 16 + 11] = (byte)(0xa8 + ((num) >> 8));
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(ch.LaunchValueIndex) && double.TryParse(ch.LaunchValueIndex, out double val))
                        {
                            var num = (int)(val * 10);
                            if (num == 0) { num = 65535; }
                            ba[i * 16 + 10] = (byte)((num) & 0xff);
                            ba[i * 16 + 11] = (byte)((num >> 8) & 0xff);
                        }
                        else
                        {
                            ba[i * 16 + 10] = 0xff;
                            ba[i * 16 + 11] = 0xff;
                        }
                    }


                    ba[i * 16 + 12] |= (byte)(((ch.BandWidth ?? 0) & 0x01) << 4);
                    ba[816 + i] |= (byte)(ch.ChannelPower ?? 0);
                    ba[i * 16 + 12] |= (byte)(((ch.Audio ?? 0) << 6) & 0xc0);
                    ba[i * 16 + 12] |= (byte)((ch.Scramble ?? 0) & 0x07);
                    ba[i * 16 + 12] |= (byte)(Convert.ToInt32(ch.BusyLock) << 3);
                    // Scan and Spec bits go back into the bitmaps they were read from. Because the
                    // image starts at zero, a false flag leaves its bit clear.
                    ba[496 + (i < 8 ? 0 : i < 16 ? 1 : i < 24 ? 2 : 3)] |= (byte)(((ch.ScanAdd ?? 0) & 0x01) << (i - (i < 8 ? 0 : i < 16 ? 8 : i < 24 ? 16 : 24)));
                    if (i < 8)
                    {
                        int index = i;
                        ba[173] |= (byte)(Convert.ToInt32(ch.Spec) << index);
                    }
                    else
                    {
                        int index = i - 8;
                        ba[174] |= (byte)(Convert.ToInt32(ch.Spec) << index);
                    }

                    // A code shorter than 8 characters is padded on the right with '0' before
                    // conversion, and at most 4 converted bytes are copied into the channel's
                    // slot.
                    byte[] codeBytes = DataConvertUtil.HexStrTobyte((ch.Code ?? "").PadRight(8, '0'));

                    Array.Copy(codeBytes, 0, ba, 1024 + i * 4, codeBytes.Length > 4 ? 4 : codeBytes.Length);
                }

                // A SettingData entry of another type also reads as null here and makes the method
                // return false.
                RB26H_Setting setttings = MivaVik_ReadAndWrite.hashTable["SettingData"] as RB26H_Setting;

                if (setttings == null)
                {
                    return false;
                }
                // Both password fields default to 0xFF. Only an all-digit password replaces them:
                // the first 3 bytes go to 0x0D and the next 3 to 0x1D.
                Array.Copy(new byte[3] { 0xff, 0xff, 0xff }, 0, ba, 0x0D, 3);
                Array.Copy(new byte[3] { 0xff, 0xff, 0xff }, 0, ba, 0x1D, 3);
                if (!string.IsNullOrEmpty(setttings.Password_ReadAndWrite) && Regex.IsMatch(setttings.Password_ReadAndWrite, @"^\d+$"))
                {
                    var pwdBytes = Encoding.ASCII.GetBytes(setttings.Password_ReadAndWrite);
                    Array.Copy(pwdBytes, 0, ba, 0x0D, pwdBytes.Length > 3 ? 3 : pwdBytes.Length);
                    if (pwdBytes.Length > 3)
                    {
                        // Characters beyond the sixth are not written.
                        Array.Copy(pwdBytes, 3, ba, 0x1D, Math.Min(pwdBytes.Length - 3, 3));
                    }
                }

                // These offsets are the decode offsets written in hex: 0x2D is 45, 0x7E is 126,
                // 0x31E is 798, 0x326 is 806.
                ba[0x2D] |= (byte)(((setttings.BatteryMode ?? 0) & 0x01) << 4);
                ba[0x2D] |= (byte)(((setttings.MICGain ?? 0) & 0x01) << 5);
                ba[0x2D] |= (byte)((setttings.VoicePrompts ?? 0) & 0x03);
                ba[0x2D] |= (byte)((Convert.ToInt32(setttings.BatterySave)) << 3);
                ba[0x2D] |= (byte)((Convert.ToInt32(setttings.Beep)) << 2);

                ba[0x2E] = (byte)(setttings.SquelchLevel ?? 0);
                ba[0x2F] = (byte)(setttings.TimeOut ?? 0);
                ba[0x6D] = (byte)(setttings.WarnMode ?? 0);
                ba[0x7F] = (byte)(setttings.QTTailMode ?? 0x00);
                ba[0xCD] = (byte)(setttings.ChannelNum ?? 0x00);
                ba[0xDD] = (byte)(setttings.WxChannel ?? 0x00);

                // STE is stored inverted, matching the decode: STE true writes 0 to this byte.
                ba[0x7E] = (byte)((Convert.ToInt32(!setttings.STE)) << 0);
                ba[0x0326] = (byte)((Convert.ToInt32(setttings.TxToneEnable)));
                ba[0x5D] = (byte)((Convert.ToInt32(setttings.QtDisable)) << 0);
                ba[0xbe] = (byte)((Convert.ToInt32(setttings.Roger)) << 0);
                ba[0xDE] = (byte)((Convert.ToInt32(setttings.WeatherWarn)) << 0);
                ba[0x031E] = (byte)((setttings.VoxLevel ?? 0));
                ba[0x031F] = (byte)((setttings.VoxDelayTime ?? 0));
                ba[0x0329] = (byte)((setttings.Sk1_Long ?? 0));
                ba[0x032B] = (byte)((setttings.SK2_Long ?? 0));

                // If ParaInfo is not an RB26H_Info, such as the empty list SetTable puts there,
                // FreqType falls back to 2.
                var info = MivaVik_ReadAndWrite.hashTable["ParaInfo"] as RB26H_Info;
                ba[0x4d] = (byte)((info?.FreqType ?? 2));

                // Allbytes must hold at least 8 + 1276 bytes; otherwise the copy throws and the
                // method returns false.
                Array.Copy(ba, 0, MivaVik_ReadAndWrite.Allbytes, 8, ba.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>获取出厂设置参数</summary>
        private void GetFactoryCh()
        {
            // The file name is built from RadioType, so each type needs its own JSON file, and a
            // missing file adds nothing to the table.
            var path = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/" + RadioType + "_出厂设置参数.json";
            try
            {
                if (File.Exists(path))
                {
                    JObject jsonObj = new JObject();
                    using (StreamReader file = File.OpenText(path))
                    using (JsonTextReader reader = new JsonTextReader(file))
                    {
                        jsonObj = (JObject)JToken.ReadFrom(reader);
                    }

                    if (jsonObj.ContainsKey("ChannelData"))
                    {
                        var ChannelData = jsonObj["ChannelData"];
                        if (ChannelData != null)
                        {
                            if (!MivaVik_ReadAndWrite.hashTable.ContainsKey("FactotryChannelData"))
                            {
                                MivaVik_ReadAndWrite.hashTable.Add("FactotryChannelData", ChannelData.ToObject<List<RB26H_Channel>>());
                            }
                            else
                            {
                                MivaVik_ReadAndWrite.hashTable["FactotryChannelData"] = ChannelData.ToObject<List<RB26H_Channel>>();
                            }
                        }

                        // SettingData is only read inside the ChannelData check, so a file without
                        // ChannelData loads no factory settings either.
                        var SettingData = jsonObj["SettingData"];
                        if (SettingData != null)
                        {
                            if (!MivaVik_ReadAndWrite.hashTable.ContainsKey("FactorySettingData"))
                            {
                                MivaVik_ReadAndWrite.hashTable.Add("FactorySettingData", SettingData.ToObject<RB26H_Setting>());
                            }
                            else
                            {
                                MivaVik_ReadAndWrite.hashTable["FactorySettingData"] = SettingData.ToObject<RB26H_Setting>();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Read and conversion errors are only logged; the decoded entries already in the
                // table are kept.
                LogsUtil.Error(ex.ToString());
            }
        }
    }
}

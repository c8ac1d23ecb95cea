/*
 * Converts between one radio model's 320-byte memory image and the editor's hashtable of band
 * info, settings and channel list. A new project fills the table from the virtual This* factories,
 * Open fills it from a saved JSON file, and HandleReciverEvent decodes it from Allbytes after a
 * read. GetAllInfo runs the other way, encoding the table back into Allbytes before a write. The
 * table and Allbytes are the state this class shares with the base read-and-write class. The
 * static helpers hold the frequency, tone and password encodings that both directions use.
 */
using CpsHelper.Comm;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CpsHelper.Spec
{
    /// <summary>
    /// RT68 on the classic clone protocol (MivaVik_ReadAndWrite), also the base of RT668Cps, which
    /// swaps in its own info, settings and factory channel plan through the This* members.
    /// Memory (320 bytes, 32-byte read pages, 16-byte write pages):
    /// 16 channel records of 16 bytes from 0: receive and transmit frequency (4 bytes each, 8 BCD
    /// digits of 10 Hz, low byte first, FF = empty), receive and transmit tone (2 bytes each: BCD
    /// tenths for CTCSS, 0x80/0xC0 + 12-bit octal code for DCS N/I, FFFF = off), one flag byte
    /// (bit 0 busy lock, 1 bandwidth, 2 power, 3 scan add, 4 scramble, 5 compander, 6 spec code,
    /// each bit holding the page's 0/1 value) and 3 spare bytes; then the settings from 256: read
    /// and write password (3 bytes, 6 hex digits, FF = none), menu password (3 bytes, same form),
    /// squelch, scan mode, TOT, voice prompts, VOX level, VOX delay, a flag byte (bit 0 battery
    /// save, bit 1 beep) and the band type.
    /// </summary>
    public class RT68Cps : MivaVik_ReadAndWrite
    {
        /// <summary>
        /// Sixteen records of 16 bytes fill exactly the first 256 bytes, which is why SettingOffset
        /// is 256. Changing either count means moving SettingOffset and DataByteLen with it.
        /// </summary>
        private const int ChannelCount = 16;
        private const int ChannelLen = 16;
        private const int SettingOffset = 256;

        public RT68Cps() : base()
        {
            RadioType = "RT68";
            // HandleReciverEvent decodes this many bytes, and GetAllInfo builds and copies an
            // image of this same length.
            DataByteLen = 320;
        }

        public override string GetShakeHandStr()
        {
            // "PHOGR" and the model code 68 68.
            return "50484f47526868";
        }

        #region STATIC

        /// <summary>
        /// Reads a saved file into a table of the model's types.
        /// </summary>
        protected virtual Hashtable ThisTable(JObject jsonObjectStream)
        {
            // These are the same keys that InitFactoryDataByNewCps and HandleReciverEvent set and
            // GetAllInfo reads. A loaded file therefore goes through the same encoder as a fresh
            // project or a read image.
            var hashtable = new Hashtable();
            hashtable = CommUtil.GetItem<RT68_Info>(hashtable, "ParaInfo", jsonObjectStream);
            hashtable = CommUtil.GetItem<RT68_Settings>(hashtable, "SettingsData", jsonObjectStream);
            hashtable = CommUtil.GetItem<List<RT68_Channel>>(hashtable, "ChannelData", jsonObjectStream);
            return hashtable;
        }

        protected virtual RT68_Info ThisInfo()
        {
            return new RT68_Info();
        }

        protected virtual RT68_Settings ThisSettings()
        {
            return new RT68_Settings();
        }

        /// <summary>
        /// The factory channel plan: sixteen empty channels, numbered 0–15.
        /// </summary>
        protected virtual List<RT68_Channel> ThisChannels()
        {
            var ret = new List<RT68_Channel>();
            for (int i = 0; i < ChannelCount; i++)
            {
                // ChNum and ChannelSheetIndex are zero-based and choose the record slot in
                // GetAllInfo. Index is the one-based label, so slot 0 shows as "1".
                ret.Add(new RT68_Channel() { ChannelSheetIndex = i, ChNum = i, Index = $"{i + 1}" });
            }
            return ret;
        }

        #endregion

        public override void InitFactoryDataByNewCps()
        {
            // Replaces the whole table, so any channels or settings edited before this call are
            // dropped.
            hashTable = new Hashtable
            {
                { "RadioType", RadioType },
                { "ParaInfo", ThisInfo() },
                { "SettingsData", ThisSettings() },
                { "ChannelData", ThisChannels() }
            };
        }

        public override Task<bool> Open(string filePath)
        {
            try
            {
                // A missing file returns false and leaves the current table in place. A read or
                // parse error does the same after the catch logs it.
                if (!File.Exists(filePath))
                {
                    return Task.FromResult(false);
                }
                JObject jsonObj;
                using (StreamReader reader = File.OpenText(filePath))
                using (JsonTextReader jsonReader = new JsonTextReader(reader))
                {
                    jsonObj = (JObject)JToken.ReadFrom(jsonReader);
                }
                var table = ThisTable(jsonObj);
                // Any radio type stored in the file is overwritten with this instance's, so the
                // table names the model that will encode it.
                table["RadioType"] = RadioType;
                hashTable = table;
                return Task.FromResult(true);
            }
            catch (Exception e)
            {
                LogsUtil.Error(e.ToString());
                return Task.FromResult(false);
            }
        }

        public override void HandleReciverEvent()
        {
            try
            {
                // The memory starts at index 8 of Allbytes, the same offset GetAllInfo copies back
                // to. The first eight bytes are not decoded.
                var bytes = Allbytes.Skip(8).Take(DataByteLen).ToArray();
                var table = new Hashtable { { "RadioType", RadioType } };

                var channels = new List<RT68_Channel>();
                for (int i = 0; i < ChannelCount; i++)
                {
                    int b = i * ChannelLen;
                    var channel = new RT68_Channel() { ChannelSheetIndex = i, ChNum = i, Index = $"{i + 1}" };
                    var rx = GetFre(bytes, b);
                    var tx = GetFre(bytes, b + 4);
                    // Only the receive frequency decides whether the slot is in use. An erased
                    // transmit frequency falls back to the receive one. A record of BCD zeros is
                    // not erased, so it reads as an active channel at 0.00000.
                    if (rx != null)
                    {
                        channel.Status = true;
                        channel.ReciverFre = rx;
                        channel.ReciverFreStr = $"{rx:F5}";
                        channel.LaunchFre = tx ?? rx;
                        channel.LaunchFreStr = $"{channel.LaunchFre:F5}";
                        // Both tone fields get the same display text: "" for off, "88.5" for
                        // CTCSS, "D023N" for DCS.
                        channel.ReciverValueIndex = channel.ReciverValueIndexStr = GetTone(bytes[b + 8], bytes[b + 9]);
                        channel.LaunchValueIndex = channel.LaunchValueIndexStr = GetTone(bytes[b + 10], bytes[b + 11]);
                        // Flags are decoded only for used channels, so an empty slot keeps the
                        // defaults of a new RT68_Channel.
                        var flag = bytes[b + 12];
                        channel.BusyLock = flag & 0x01;
                        channel.BandWidth = (flag >> 1) & 0x01;
                        channel.ChannelPower = (flag >> 2) & 0x01;
                        channel.ScanAdd = (flag >> 3) & 0x01;
                        channel.Scramble = (flag >> 4) & 0x01;
                        channel.Companding = (flag >> 5) & 0x01;
                        channel.SpecCode = (flag >> 6) & 0x01;
                    }
                    channels.Add(channel);
                }
                table.Add("ChannelData", channels);

                var setting = ThisSettings();
                // The read/write password is kept as raw hex even when erased, so it reads
                // "FFFFFF". An erased menu password becomes "". SetPwd writes FF FF FF for both
                // forms.
                setting.ReadOrWritePwd = DataConvertUtil.ByteToHexStr(bytes.Skip(SettingOffset).Take(3).ToArray()).Replace(" ", "").ToUpper();
                var menuPwd = bytes.Skip(SettingOffset + 3).Take(3).ToArray();
                setting.ModifyPassword = menuPwd.All(l => l == 0xFF) ? "" : DataConvertUtil.ByteToHexStr(menuPwd).Replace(" ", "").ToUpper();
                setting.SquelchLevel = bytes[SettingOffset + 6];
                setting.ScanMode = bytes[SettingOffset + 7];
                setting.TOT = bytes[SettingOffset + 8];
                setting.VoicePrompts = bytes[SettingOffset + 9];
                setting.VoxLevel = bytes[SettingOffset + 10];
                setting.VoxDelayTime = bytes[SettingOffset + 11];
                // Bit 0 of the flag byte is battery save and bit 1 is beep. The other bits are
                // ignored here, and GetAllInfo writes them as 0.
                setting.BatterySave = (bytes[SettingOffset + 12] & 0x01) != 0;
                setting.IsBeep = (bytes[SettingOffset + 12] & 0x02) != 0;
                table.Add("SettingsData", setting);

                var info = ThisInfo();
                // An erased band byte keeps the model's default band.
                if (info.FreqList.Any(l => l.Id == bytes[SettingOffset + 13]))
                {
                    info.FreqType = info.FreqTypeValue = bytes[SettingOffset + 13];
                }
                table.Add("ParaInfo", info);
                hashTable = table;
            }
            catch (Exception e)
            {
                LogsUtil.Error(e.ToString());
            }
        }

        public override bool GetAllInfo()
        {
            try
            {
                // The pattern checks need exactly a List<RT68_Channel> and an RT68_Settings.
                // Anything else returns false before Allbytes is touched.
                if (hashTable == null || !(hashTable["ChannelData"] is List<RT68_Channel> channels) || !(hashTable["SettingsData"] is RT68_Settings setting))
                {
                    return false;
                }
                // Starting from all FF keeps unused slots, each record's three spare bytes and
                // everything after the band byte erased.
                var bytes = Enumerable.Repeat((byte)0xFF, DataByteLen).ToArray();
                foreach (var channel in channels)
                {
                    // The slot comes from ChNum, then ChannelSheetIndex. Out-of-range slots and
                    // channels with no receive frequency are skipped. If two channels share a
                    // slot, the later one in the list wins.
                    var i = channel.ChNum ?? channel.ChannelSheetIndex ?? -1;
                    if (i < 0 || i >= ChannelCount || channel.ReciverFre == null) continue;
                    int b = i * ChannelLen;
                    SetFre(bytes, b, channel.ReciverFre.Value);
                    SetFre(bytes, b + 4, (channel.LaunchFre ?? channel.ReciverFre).Value);
                    SetTone(bytes, b + 8, channel.ReciverValueIndex);
                    SetTone(bytes, b + 10, channel.LaunchValueIndex);
                    // A null flag is written as 1, so a channel whose flags are all null gets
                    // 0x7F.
                    bytes[b + 12] = (byte)(((channel.BusyLock ?? 1) & 0x01)
                        | ((channel.BandWidth ?? 1) & 0x01) << 1
                        | ((channel.ChannelPower ?? 1) & 0x01) << 2
                        | ((channel.ScanAdd ?? 1) & 0x01) << 3
                        | ((channel.Scramble ?? 1) & 0x01) << 4
                        | ((channel.Companding ?? 1) & 0x01) << 5
                        | ((channel.SpecCode ?? 1) & 0x01) << 6);
                }

                SetPwd(bytes, SettingOffset, setting.ReadOrWritePwd);
                SetPwd(bytes, SettingOffset + 3, setting.ModifyPassword);
                // Null setting values are written as 0.
                bytes[SettingOffset + 6] = (byte)(setting.SquelchLevel ?? 0);
                bytes[SettingOffset + 7] = (byte)(setting.ScanMode ?? 0);
                bytes[SettingOffset + 8] = (byte)(setting.TOT ?? 0);
                bytes[SettingOffset + 9] = (byte)(setting.VoicePrompts ?? 0);
                bytes[SettingOffset + 10] = (byte)(setting.VoxLevel ?? 0);
                bytes[SettingOffset + 11] = (byte)(setting.VoxDelayTime ?? 0);
                bytes[SettingOffset + 12] = (byte)((setting.BatterySave ? 0x01 : 0) | (setting.IsBeep ? 0x02 : 0));
                // The band byte falls back to 1 when ParaInfo is missing, has another type, or has
                // a null FreqType.
                bytes[SettingOffset + 13] = (byte)((hashTable["ParaInfo"] as RT68_Info)?.FreqType ?? 1);

                // Allbytes must hold at least 8 + 320 bytes. Only that range is overwritten, and
                // the leading eight bytes are kept.
                Array.Copy(bytes, 0, Allbytes, 8, bytes.Length);
                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Error(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 8 BCD digits of 10 Hz, low byte first: 00 25 46 46 is 464.62500. Anything that is not
        /// BCD (an erased FF record) is an empty channel.
        /// </summary>
        private static double? GetFre(byte[] bytes, int offset)
        {
            // Each BCD byte prints in hex as two decimal digits, read from byte 3 down to byte 0.
            // An erased FF byte prints as "ff", fails the digit test and marks the channel empty.
            var str = bytes[offset + 3].ToString("x2") + bytes[offset + 2].ToString("x2") + bytes[offset + 1].ToString("x2") + bytes[offset].ToString("x2");
            if (!str.All(char.IsDigit))
            {
                return null;
            }
            // Dividing by 100000 turns the count of 10 Hz steps into MHz, so "14652000" gives
            // 146.52.
            return double.Parse(str, CultureInfo.InvariantCulture) / 100000;
        }

        private static void SetFre(byte[] bytes, int offset, double fre)
        {
            // Example: 146.52 becomes "14652000", stored low pair first as 00 20 65 14. Parsing
            // each pair as hex keeps the decimal digits as BCD nibbles.
            var str = Math.Round(fre * 100000).ToString(CultureInfo.InvariantCulture).PadLeft(8, '0');
            bytes[offset] = Convert.ToByte(str.Substring(6, 2), 16);
            bytes[offset + 1] = Convert.ToByte(str.Substring(4, 2), 16);
            bytes[offset + 2] = Convert.ToByte(str.Substring(2, 2), 16);
            bytes[offset + 3] = Convert.ToByte(str.Substring(0, 2), 16);
        }

        /// <summary>
        /// CTCSS as BCD tenths (08 85 is 88.5), DCS as 0x80 (N) or 0xC0 (I) plus a 12-bit code
        /// shown in octal, FFFF as off (the empty string the pages use for off).
        /// </summary>
        private static string GetTone(byte low, byte high)
        {
            if (low == 0xFF && high == 0xFF)
            {
                return "";
            }
            // Twelve bits of code take the low nibble of the high byte plus the low byte. Example:
            // low 0x13, high 0x80 gives 19, which is octal "23", padded and marked "D023N".
            var code = (high & 0x0F) << 8 | low;
            if ((high & 0xF0) == 0x80)
            {
                return "D" + Convert.ToString(code, 8).PadLeft(3, '0') + "N";
            }
            if ((high & 0xF0) == 0xC0)
            {
                return "D" + Convert.ToString(code, 8).PadLeft(3, '0') + "I";
            }
            // Each nibble is one decimal digit of tenths. Example: low 0x50, high 0x12 gives 1250,
            // shown as "125.0". A high nibble of 8 or C is taken as DCS first.
            var tenths = (high >> 4) * 1000 + (high & 0x0F) * 100 + (low >> 4) * 10 + (low & 0x0F);
            return (tenths / 10m).ToString("0.0", CultureInfo.InvariantCulture);
        }

        private static void SetTone(byte[] bytes, int offset, string tone)
        {
            // The slot is cleared to FFFF first. A null, empty, "0" or unparseable tone therefore
            // leaves the tone off.
            bytes[offset] = 0xFF;
            bytes[offset + 1] = 0xFF;
            if (string.IsNullOrEmpty(tone) || tone == "0")
            {
                return;
            }
            if (tone.StartsWith("D") && tone.Length > 2)
            {
                // The slice drops the leading D and the trailing N or I. Example: "D023I" gives
                // octal 23 = 19, so the bytes are 0x13, 0xC0.
                var code = Convert.ToInt32(tone[1..^1], 8);
                bytes[offset] = (byte)(code & 0xFF);
                bytes[offset + 1] = (byte)((tone.EndsWith("I") ? 0xC0 : 0x80) | (code >> 8) & 0x0F);
            }
            else if (decimal.TryParse(tone, NumberStyles.Number, CultureInfo.InvariantCulture, out var value))
            {
                // Example: "123.0" gives 1230 tenths, so j is 30 and k is 12. The bytes become
                // 0x30, 0x12.
                var tenths = (int)Math.Round(value * 10);
                var j = tenths % 100;
                var k = tenths / 100 % 100;
                bytes[offset] = (byte)(j / 10 * 16 + j % 10);
                bytes[offset + 1] = (byte)(k / 10 * 16 + k % 10);
            }
        }

        /// <summary>
        /// Six hex digits in 3 bytes; an empty password stays FF FF FF.
        /// </summary>
        private static void SetPwd(byte[] bytes, int offset, string pwd)
        {
            if (string.IsNullOrEmpty(pwd))
            {
                return;
            }
            // Short passwords are padded with F and long ones cut to six characters, so "1234" is
            // stored as 12 34 FF. A non-hex character makes Convert.ToByte throw, and GetAllInfo
            // then logs it and returns false.
            var hex = pwd.PadRight(6, 'F').Substring(0, 6);
            for (int i = 0; i < 3; i++)
            {
                bytes[offset + i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
        }
    }
}

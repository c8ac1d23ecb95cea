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
    /// RA89 on the MV clone protocol. The radio memory (DataByteLen bytes, at Allbytes[8..]) is
    /// mapped to the tables the RA89 pages use: "RA89_ChannelData" (204 channels, then the two
    /// VFOs), "RA89_SettingData", "RA89_DtmfData", "RA89_ToneData", "RA89_RadioData" and
    /// "RA89_BandData". Each field is declared once in BuildLayout, and reading and writing both
    /// walk that one list.
    /// Memory map (offsets into radio memory):
    /// 0x0000 206 channel records of 21 bytes (RA89_channel.RawData): RX 0..3 and TX 4..7 as
    ///        uint32 LE in 10 Hz, decode/encode tone as two 12-bit values in 8..10, 11 bandwidth |
    ///        power &lt;&lt; 2 | busy lock &lt;&lt; 4 | optional signal &lt;&lt; 6, 12 DTMF PTT ID | 5-tone
    ///        PTT ID &lt;&lt; 2 | step &lt;&lt; 4, 13 kept as read, 14 flags (decode DCS inverted, encode
    ///        DCS inverted, TX off, reverse, talk off, name on, scrambler in bits 6-7), 15..20 the
    ///        VFO offset as the Channel page keeps it;
    /// 0x1100 204 names of 10 bytes; 0x1900 channel enable bits; 0x1920 scan bits (bit i%8 of
    ///        byte i/8); 0x1940 one byte per setting (SettingFields); 0x1980 the two intro lines;
    /// 0x19A0 FM radio; 0x1A10 the three bands; 0x1A40 DTMF; 0x1C50 2-tone; 0x1D60 5-tone.
    /// Text is ASCII padded with 0xFF.
    /// </summary>
    public class RA89Cps : MivaVik_ReadAndWrite
    {
        public const int NormalChannelCount = 204;
        public const int VfoCount = 2;
        public const int ChannelRecordLen = 21;
        public const int NameLen = 10;
        public const int DtmfCodeLen = 24;
        public const int Tone2ChCount = 16;
        public const int Tone5ChCount = 16;
        public const int Tone5RxChCount = 8;
        public const int RadioChannelCount = 24;
        public const int BandCount = 3;

        /// <summary>
        /// Settings held one byte each from 0x1940, in this order. A bool is 0 or 1.
        /// </summary>
        private static readonly string[] SettingFields =
        {
            "RightBand", "LeftBand", "LeftMemoryMode", "RightMemoryMode", "RadioEnable", "RadioVfo", "LeftChannel",
            "RightChannel", "PowerOn", "KeyLockStatus", "MainFre", "RemoteStun", "RemoteKill", "WideNarrowMenu",
            "RadioChannel", "ScanEnabled", "ScanType", "PriorityChannel", "ReturnTimeA", "ReturnChannel",
            "ReturnTimeB", "ScanReceiveResumeTime", "ScanTransmitResumeTime", "SquelchLevel", "TxChannelSelect",
            "IntroScreen", "Beep", "TOT", "EndToneElim", "LanguageSel", "TxTone", "LedMode", "ScanReturnType",
            "DisplayMode", "Tone5SelectCh", "EliminateSquelchTailWhenNoCTCorDCSSignaling", "Tone2SelectCh",
            "DTMFSelectCh", "Light", "DualWait", "KeyLock", "RadioDualWait", "SwAudio", "VoxLevel", "VoxDelay",
            "VoxSw", "KeyMode", "SaveMode", "RadioMoni", "P1Short", "P1Long", "P2Short", "P2Long",
        };

        private static readonly string[] DtmfFields =
        {
            "SendTime", "Separator", "SideToneEnable", "FirstDigitTime", "GroupCall", "DecodeResponse",
            "AutoResetTime", "AniEnable", "SideToneChannel", "PttIdType",
        };

        private static readonly string[] Tone2Fields =
        {
            "Tone2DecodeFormat", "Tone2FirstTime", "Tone2SecondTime", "Tone2LongTime", "Tone2IntervalTime",
            "Tone2AutoResetTime", "Tone2SideToneEnable",
        };

        private static readonly string[] Tone5Fields =
        {
            "Tone5PttIdType", "Tone5ToneLength", "Tone5Standard", "Tone5GroupCall", "Tone5RepeatTone",
            "Tone5Separator", "Tone5FirstDigitTime", "Tone5AutoResetTime", "Tone5SideToneEnable",
        };

        public RA89Cps()
        {
            RadioType = "RA89";
            DataByteLen = 0x2060;
        }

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
            hashTable = new Hashtable();
            SetTable(hashTable);
        }

        /// <summary>
        /// Decodes Allbytes into new tables. If decoding throws partway, SetTable adds only the keys
        /// still missing.
        /// </summary>
        public override void HandleReciverEvent()
        {
            hashTable.Clear();
            try
            {
                var channels = NewChannels();
                var setting = new RA89_Setting();
                var dtmf = new RA89_Dtmf();
                var tone = new RA89_Tone();
                var radio = new RA89_Radio();
                var band = new RA89_Band();
                PadLists(setting, dtmf, tone, radio, band);
                for (int i = 0; i < channels.Count; i++)
                {
                    Array.Copy(Allbytes, 8 + i * ChannelRecordLen, channels[i].RawData, 0, ChannelRecordLen);
                    if (i < NormalChannelCount)
                    {
                        Array.Copy(Allbytes, 8 + 0x1100 + i * NameLen, channels[i].NameExtData, 0, NameLen);
                    }
                }
                foreach (var field in BuildLayout(channels, setting, dtmf, tone, radio, band))
                {
                    field.Decode(Allbytes);
                }
                // VFO rows are always in use; the Channel page only lets enabled rows be edited.
                for (int i = NormalChannelCount; i < channels.Count; i++)
                {
                    channels[i].ChannelEnable = true;
                }
                setting.ChannelEnable = channels.Take(NormalChannelCount).Select(c => c.ChannelEnable).ToList();
                setting.ChannelScanEnable = channels.Take(NormalChannelCount).Select(c => c.ChannelScanEnable).ToList();

                hashTable.Add("RA89_ChannelData", channels);
                hashTable.Add("RA89_SettingData", setting);
                hashTable.Add("RA89_DtmfData", dtmf);
                hashTable.Add("RA89_ToneData", tone);
                hashTable.Add("RA89_RadioData", radio);
                hashTable.Add("RA89_BandData", band);
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                SetTable(hashTable);
            }
        }

        /// <summary>
        /// Encodes the tables back into Allbytes from offset 8. Each channel record starts from its
        /// RawData, so bytes no field covers (byte 13, the VFO offset) go back as the pages left
        /// them; RawData then holds what was written. Returns false when a table is missing.
        /// </summary>
        public override bool GetAllInfo()
        {
            try
            {
                if (hashTable == null || !hashTable.Contains("RA89_ChannelData") || !hashTable.Contains("RA89_SettingData"))
                {
                    return false;
                }
                SetTable(hashTable);
                var channels = hashTable["RA89_ChannelData"] as List<RA89_channel>;
                var setting = hashTable["RA89_SettingData"] as RA89_Setting;
                var dtmf = hashTable["RA89_DtmfData"] as RA89_Dtmf;
                var tone = hashTable["RA89_ToneData"] as RA89_Tone;
                var radio = hashTable["RA89_RadioData"] as RA89_Radio;
                var band = hashTable["RA89_BandData"] as RA89_Band;
                if (channels == null || setting == null || dtmf == null || tone == null || radio == null || band == null)
                {
                    return false;
                }
                while (channels.Count < NormalChannelCount + VfoCount)
                {
                    channels.Add(new RA89_channel());
                }
                PadLists(setting, dtmf, tone, radio, band);
                // Allbytes is shared by every MV model, so it may still be sized for a smaller one.
                if (Allbytes == null || Allbytes.Length < 8 + DataByteLen)
                {
                    Allbytes = new byte[DataByteLen + 100];
                }

                byte[] memory = new byte[8 + DataByteLen];
                for (int i = 0; i < NormalChannelCount + VfoCount; i++)
                {
                    channels[i].RawData ??= new byte[ChannelRecordLen];
                    Array.Copy(channels[i].RawData, 0, memory, 8 + i * ChannelRecordLen, Math.Min(ChannelRecordLen, channels[i].RawData.Length));
                }
                foreach (var field in BuildLayout(channels, setting, dtmf, tone, radio, band))
                {
                    field.Encode(memory);
                }
                for (int i = 0; i < NormalChannelCount + VfoCount; i++)
                {
                    channels[i].RawData = memory.Skip(8 + i * ChannelRecordLen).Take(ChannelRecordLen).ToArray();
                    if (i < NormalChannelCount)
                    {
                        channels[i].NameExtData = memory.Skip(8 + 0x1100 + i * NameLen).Take(NameLen).ToArray();
                    }
                }
                setting.ChannelEnable = channels.Take(NormalChannelCount).Select(c => c.ChannelEnable).ToList();
                setting.ChannelScanEnable = channels.Take(NormalChannelCount).Select(c => c.ChannelScanEnable).ToList();

                Array.Copy(memory, 8, Allbytes, 8, DataByteLen);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                return false;
            }
        }

        private static List<RA89_channel> NewChannels()
        {
            return Enumerable.Range(0, NormalChannelCount + VfoCount).Select(_ => new RA89_channel()).ToList();
        }

        /// <summary>
        /// Brings every list to the length the memory map holds, so each index the layout touches
        /// exists. Longer lists are left as they are.
        /// </summary>
        private static void PadLists(RA89_Setting setting, RA89_Dtmf dtmf, RA89_Tone tone, RA89_Radio radio, RA89_Band band)
        {
            dtmf.NormalizeGroups();
            Pad(tone.Tone2EncodeA, Tone2ChCount, 0);
            Pad(tone.Tone2EncodeB, Tone2ChCount, 0);
            Pad(tone.Tone2EncodeName, Tone2ChCount, string.Empty);
            Pad(tone.Tone2EncodeNameLength, Tone2ChCount, 0);
            Pad(tone.Tone2Enable, Tone2ChCount, false);
            Pad(tone.Tone5TargetId, Tone5ChCount, string.Empty);
            Pad(tone.Tone5TargetIdLength, Tone5ChCount, 0);
            Pad(tone.Tone5Data, Tone5ChCount, string.Empty);
            Pad(tone.Tone5DataLength, Tone5ChCount, 0);
            Pad(tone.Tone5DataType, Tone5ChCount, 0);
            Pad(tone.Tone5Name, Tone5ChCount, string.Empty);
            Pad(tone.Tone5NameLength, Tone5ChCount, 0);
            Pad(tone.Tone5Enable, Tone5ChCount, false);
            Pad(tone.Tone5RxEnable, Tone5RxChCount, false);
            Pad(tone.Tone5RxFunction, Tone5RxChCount, 0);
            Pad(tone.Tone5RxDecodeResponse, Tone5RxChCount, 0);
            Pad(tone.Tone5RxId, Tone5RxChCount, string.Empty);
            Pad(tone.Tone5RxIdLength, Tone5RxChCount, 0);
            Pad(tone.Tone5RxName, Tone5RxChCount, string.Empty);
            Pad(tone.Tone5RxNameLength, Tone5RxChCount, 0);
            Pad(radio.ChannelFrequencies, RadioChannelCount, 0L);
            Pad(radio.ChannelEnable, RadioChannelCount, false);
            while (band.BandRanges.Count < BandCount)
            {
                band.BandRanges.Add(new RA89_BandRange());
            }
        }

        private static void Pad<T>(List<T> list, int count, T value)
        {
            while (list.Count < count)
            {
                list.Add(value);
            }
        }

        #region 字段表
        /// <summary>
        /// One field of the memory map: Decode reads it from an image into the models, Encode
        /// writes it from the models into an image. Addresses are radio memory offsets; the image
        /// has the 8-byte header in front.
        /// </summary>
        private sealed class Field
        {
            public Action<byte[]> Decode;
            public Action<byte[]> Encode;
        }

        /// <summary>
        /// Unsigned little-endian number of len bytes (1 to 4).
        /// </summary>
        private static Field Num(int addr, int len, Func<long> get, Action<long> set)
        {
            return new Field
            {
                Decode = b =>
                {
                    long v = 0;
                    for (int i = len - 1; i >= 0; i--) v = (v << 8) | b[8 + addr + i];
                    set(v);
                },
                Encode = b =>
                {
                    long v = get();
                    for (int i = 0; i < len; i++, v >>= 8) b[8 + addr + i] = (byte)(v & 0xFF);
                }
            };
        }

        /// <summary>
        /// width bits at shift in the byte at addr; the other bits of the byte are kept.
        /// </summary>
        private static Field Bits(int addr, int shift, int width, Func<int> get, Action<int> set)
        {
            int mask = ((1 << width) - 1) << shift;
            return new Field
            {
                Decode = b => set((b[8 + addr] & mask) >> shift),
                Encode = b => b[8 + addr] = (byte)((b[8 + addr] & ~mask) | ((get() << shift) & mask))
            };
        }

        private static Field Flag(int addr, int shift, Func<bool> get, Action<bool> set)
        {
            return Bits(addr, shift, 1, () => get() ? 1 : 0, v => set(v != 0));
        }

        /// <summary>
        /// ASCII text in len bytes, padded with 0xFF; reading stops at the first 0xFF or 0x00.
        /// </summary>
        private static Field Text(int addr, int len, Func<string> get, Action<string> set)
        {
            return new Field
            {
                Decode = b => set(Encoding.ASCII.GetString(b.Skip(8 + addr).Take(len).TakeWhile(c => c != 0xFF && c != 0x00).ToArray())),
                Encode = b =>
                {
                    byte[] text = Encoding.ASCII.GetBytes(get() ?? string.Empty);
                    for (int i = 0; i < len; i++) b[8 + addr + i] = i < text.Length ? text[i] : (byte)0xFF;
                }
            };
        }

        /// <summary>
        /// One byte per named property of model, from addr on (bool as 0/1, int as the value).
        /// </summary>
        private static IEnumerable<Field> Bytes(object model, int addr, string[] names)
        {
            for (int i = 0; i < names.Length; i++)
            {
                var p = model.GetType().GetProperty(names[i]);
                if (p.PropertyType == typeof(bool))
                    yield return Flag(addr + i, 0, () => (bool)p.GetValue(model), v => p.SetValue(model, v));
                else
                    yield return Num(addr + i, 1, () => Convert.ToInt64(p.GetValue(model)), v => p.SetValue(model, (int)v));
            }
        }

        private static List<Field> BuildLayout(List<RA89_channel> channels, RA89_Setting s, RA89_Dtmf d, RA89_Tone t, RA89_Radio r, RA89_Band band)
        {
            var f = new List<Field>();
            for (int i = 0; i < NormalChannelCount + VfoCount; i++)
            {
                var c = channels[i];
                int a = i * ChannelRecordLen;
                f.Add(Num(a, 4, () => c.RxFrequency, v => c.RxFrequency = v));
                f.Add(Num(a + 4, 4, () => c.TxFrequency, v => c.TxFrequency = v));
                f.Add(Num(a + 8, 1, () => c.DecodeToneRaw & 0xFF, v => c.DecodeToneRaw = (c.DecodeToneRaw & 0xF00) | (int)v));
                f.Add(Bits(a + 9, 0, 4, () => (c.DecodeToneRaw >> 8) & 0x0F, v => c.DecodeToneRaw = (c.DecodeToneRaw & 0x0FF) | (v << 8)));
                f.Add(Bits(a + 9, 4, 4, () => c.EncodeToneRaw & 0x0F, v => c.EncodeToneRaw = (c.EncodeToneRaw & 0xFF0) | v));
                f.Add(Num(a + 10, 1, () => (c.EncodeToneRaw >> 4) & 0xFF, v => c.EncodeToneRaw = (c.EncodeToneRaw & 0x00F) | ((int)v << 4)));
                f.Add(Bits(a + 11, 0, 2, () => c.Bandwidth, v => c.Bandwidth = v));
                f.Add(Bits(a + 11, 2, 2, () => c.Power, v => c.Power = v));
                f.Add(Bits(a + 11, 4, 2, () => c.BusyLock, v => c.BusyLock = v));
                f.Add(Bits(a + 11, 6, 2, () => c.OptionalSignal, v => c.OptionalSignal = v));
                f.Add(Bits(a + 12, 0, 2, () => c.DtmfPttId, v => c.DtmfPttId = v));
                f.Add(Bits(a + 12, 2, 2, () => c.FiveTonePttId, v => c.FiveTonePttId = v));
                f.Add(Bits(a + 12, 4, 3, () => c.Step, v => c.Step = v));
                f.Add(Bits(a + 14, 0, 1, () => c.DecodeDcsDirection, v => c.DecodeDcsDirection = v));
                f.Add(Bits(a + 14, 1, 1, () => c.EncodeDcsDirection, v => c.EncodeDcsDirection = v));
                f.Add(Flag(a + 14, 2, () => c.TxDisabled, v => c.TxDisabled = v));
                f.Add(Flag(a + 14, 3, () => c.Rev, v => c.Rev = v));
                f.Add(Flag(a + 14, 4, () => c.TalkOff, v => c.TalkOff = v));
                f.Add(Flag(a + 14, 5, () => c.NameEnabled, v => c.NameEnabled = v));
                f.Add(Bits(a + 14, 6, 2, () => c.Scrambler, v => c.Scrambler = v));
                if (i < NormalChannelCount)
                {
                    f.Add(Text(0x1100 + i * NameLen, NameLen, () => c.Name, v => c.Name = v));
                    f.Add(Flag(0x1900 + i / 8, i % 8, () => c.ChannelEnable, v => c.ChannelEnable = v));
                    f.Add(Flag(0x1920 + i / 8, i % 8, () => c.ChannelScanEnable, v => c.ChannelScanEnable = v));
                }
            }
            f.AddRange(Bytes(s, 0x1940, SettingFields));
            f.Add(Text(0x1980, 16, () => s.IntroScreenLine1, v => s.IntroScreenLine1 = v));
            f.Add(Text(0x1990, 16, () => s.IntroScreenLine2, v => s.IntroScreenLine2 = v));

            // FM radio: VFO, 24 channels (uint32 LE, 10 Hz), enable bits.
            f.Add(Num(0x19A0, 4, () => r.VfoFrequency, v => r.VfoFrequency = v));
            for (int i = 0; i < RadioChannelCount; i++)
            {
                int n = i;
                f.Add(Num(0x19A4 + n * 4, 4, () => r.ChannelFrequencies[n], v => r.ChannelFrequencies[n] = v));
                f.Add(Flag(0x1A04 + n / 8, n % 8, () => r.ChannelEnable[n], v => r.ChannelEnable[n] = v));
            }
            // Bands: RX upper, RX lower, TX upper, TX lower (uint32 LE, 10 Hz).
            for (int i = 0; i < BandCount; i++)
            {
                var b = band.BandRanges[i];
                int a = 0x1A10 + i * 16;
                f.Add(Num(a, 4, () => b.RxUpper, v => b.RxUpper = v));
                f.Add(Num(a + 4, 4, () => b.RxLower, v => b.RxLower = v));
                f.Add(Num(a + 8, 4, () => b.TxUpper, v => b.TxUpper = v));
                f.Add(Num(a + 12, 4, () => b.TxLower, v => b.TxLower = v));
            }

            // DTMF: 16 codes of 24 characters, their types and enable bytes, settings, ids.
            for (int i = 0; i < RA89_Dtmf.GroupCount; i++)
            {
                int n = i;
                f.Add(Text(0x1A40 + n * DtmfCodeLen, DtmfCodeLen, () => d.Code[n], v => d.Code[n] = v));
                f.Add(Num(0x1BC0 + n, 1, () => d.Type[n], v => d.Type[n] = (int)v));
                f.Add(Flag(0x1BD0 + n, 0, () => d.Enable[n], v => d.Enable[n] = v));
            }
            f.AddRange(Bytes(d, 0x1BE0, DtmfFields));
            f.Add(Text(0x1BF0, 8, () => d.OwnId, v => d.OwnId = v));
            f.Add(Text(0x1BF8, 24, () => d.PttIdBegin, v => d.PttIdBegin = v));
            f.Add(Text(0x1C10, 24, () => d.PttIdEnd, v => d.PttIdEnd = v));
            f.Add(Text(0x1C28, 16, () => d.StunCode, v => d.StunCode = v));
            f.Add(Text(0x1C38, 16, () => d.KillCode, v => d.KillCode = v));

            // 2-tone: 16 records of 16 bytes (A, B in 0.1 Hz as uint16 LE, enable, name length,
            // name), then the four decode tones and the settings.
            for (int i = 0; i < Tone2ChCount; i++)
            {
                int n = i, a = 0x1C50 + i * 16;
                f.Add(Num(a, 2, () => t.Tone2EncodeA[n], v => t.Tone2EncodeA[n] = (int)v));
                f.Add(Num(a + 2, 2, () => t.Tone2EncodeB[n], v => t.Tone2EncodeB[n] = (int)v));
                f.Add(Flag(a + 4, 0, () => t.Tone2Enable[n], v => t.Tone2Enable[n] = v));
                f.Add(Num(a + 5, 1, () => t.Tone2EncodeNameLength[n], v => t.Tone2EncodeNameLength[n] = (int)v));
                f.Add(Text(a + 6, 6, () => t.Tone2EncodeName[n], v => t.Tone2EncodeName[n] = v));
            }
            f.Add(Num(0x1D50, 2, () => t.Tone2RxA, v => t.Tone2RxA = (int)v));
            f.Add(Num(0x1D52, 2, () => t.Tone2RxB, v => t.Tone2RxB = (int)v));
            f.Add(Num(0x1D54, 2, () => t.Tone2RxC, v => t.Tone2RxC = (int)v));
            f.Add(Num(0x1D56, 2, () => t.Tone2RxD, v => t.Tone2RxD = (int)v));
            f.AddRange(Bytes(t, 0x1D58, Tone2Fields));

            // 5-tone encode: 16 records of 32 bytes.
            for (int i = 0; i < Tone5ChCount; i++)
            {
                int n = i, a = 0x1D60 + i * 32;
                f.Add(Flag(a, 0, () => t.Tone5Enable[n], v => t.Tone5Enable[n] = v));
                f.Add(Num(a + 1, 1, () => t.Tone5TargetIdLength[n], v => t.Tone5TargetIdLength[n] = (int)v));
                f.Add(Text(a + 2, 8, () => t.Tone5TargetId[n], v => t.Tone5TargetId[n] = v));
                f.Add(Num(a + 10, 1, () => t.Tone5DataLength[n], v => t.Tone5DataLength[n] = (int)v));
                f.Add(Text(a + 11, 8, () => t.Tone5Data[n], v => t.Tone5Data[n] = v));
                f.Add(Num(a + 19, 1, () => t.Tone5DataType[n], v => t.Tone5DataType[n] = (int)v));
                f.Add(Num(a + 20, 1, () => t.Tone5NameLength[n], v => t.Tone5NameLength[n] = (int)v));
                f.Add(Text(a + 21, 6, () => t.Tone5Name[n], v => t.Tone5Name[n] = v));
            }
            // 5-tone decode: 8 records of 24 bytes.
            for (int i = 0; i < Tone5RxChCount; i++)
            {
                int n = i, a = 0x1F60 + i * 24;
                f.Add(Flag(a, 0, () => t.Tone5RxEnable[n], v => t.Tone5RxEnable[n] = v));
                f.Add(Num(a + 1, 1, () => t.Tone5RxFunction[n], v => t.Tone5RxFunction[n] = (int)v));
                f.Add(Num(a + 2, 1, () => t.Tone5RxDecodeResponse[n], v => t.Tone5RxDecodeResponse[n] = (int)v));
                f.Add(Num(a + 3, 1, () => t.Tone5RxIdLength[n], v => t.Tone5RxIdLength[n] = (int)v));
                f.Add(Text(a + 4, 12, () => t.Tone5RxId[n], v => t.Tone5RxId[n] = v));
                f.Add(Num(a + 16, 1, () => t.Tone5RxNameLength[n], v => t.Tone5RxNameLength[n] = (int)v));
                f.Add(Text(a + 17, 6, () => t.Tone5RxName[n], v => t.Tone5RxName[n] = v));
            }
            f.Add(Text(0x2020, 8, () => t.Tone5OwnId, v => t.Tone5OwnId = v));
            f.Add(Text(0x2028, 8, () => t.Tone5PttIdBegin, v => t.Tone5PttIdBegin = v));
            f.Add(Text(0x2030, 8, () => t.Tone5PttIdEnd, v => t.Tone5PttIdEnd = v));
            f.AddRange(Bytes(t, 0x2038, Tone5Fields));
            return f;
        }
        #endregion

        #region CPS写读配置文件方法
        /// <summary>
        /// Always returns a table; a missing file or a parse error gives empty defaults through
        /// SetTable. The loaded file carries this instance's RadioType, whatever the file holds.
        /// </summary>
        public Hashtable? ReadJsonFile_Cps(string filePath)
        {
            Hashtable hashTable = new Hashtable();
            try
            {
                if (File.Exists(filePath))
                {
                    JObject hashTable_Value = new JObject();
                    using (StreamReader file = File.OpenText(filePath))
                    using (JsonTextReader reader = new JsonTextReader(file))
                    {
                        hashTable_Value = (JObject)JToken.ReadFrom(reader);
                    }

                    hashTable.Add("RadioType", RadioType);

                    hashTable = CommUtil.GetItem<List<RA89_channel>>(hashTable, "RA89_ChannelData", hashTable_Value);
                    hashTable = CommUtil.GetItem<RA89_Setting>(hashTable, "RA89_SettingData", hashTable_Value);
                    hashTable = CommUtil.GetItem<RA89_Dtmf>(hashTable, "RA89_DtmfData", hashTable_Value);
                    hashTable = CommUtil.GetItem<RA89_Tone>(hashTable, "RA89_ToneData", hashTable_Value);
                    hashTable = CommUtil.GetItem<RA89_Radio>(hashTable, "RA89_RadioData", hashTable_Value);
                    // BandRanges starts with three entries; Replace keeps the file's three instead of
                    // adding them after the defaults.
                    if (hashTable_Value["RA89_BandData"] is JObject bandData)
                    {
                        hashTable["RA89_BandData"] = bandData.ToObject<RA89_Band>(JsonSerializer.Create(new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace }));
                    }
                }
                SetTable(hashTable);
                return hashTable;
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                SetTable(hashTable);
                return hashTable;
            }
        }

        /// <summary>
        /// Adds only the keys that are missing, so entries already present are kept. A new channel
        /// table has 204 disabled channels and the two VFOs.
        /// </summary>
        private void SetTable(Hashtable table)
        {
            if (!table.Contains("RadioType"))
            {
                table.Add("RadioType", RadioType);
            }
            if (!table.Contains("RA89_ChannelData"))
            {
                var channels = NewChannels();
                for (int i = NormalChannelCount; i < channels.Count; i++)
                {
                    channels[i].ChannelEnable = true;
                }
                table.Add("RA89_ChannelData", channels);
            }
            if (!table.Contains("RA89_SettingData"))
            {
                table.Add("RA89_SettingData", new RA89_Setting());
            }
            if (!table.Contains("RA89_DtmfData"))
            {
                table.Add("RA89_DtmfData", new RA89_Dtmf());
            }
            if (!table.Contains("RA89_ToneData"))
            {
                table.Add("RA89_ToneData", new RA89_Tone());
            }
            if (!table.Contains("RA89_RadioData"))
            {
                table.Add("RA89_RadioData", new RA89_Radio());
            }
            if (!table.Contains("RA89_BandData"))
            {
                table.Add("RA89_BandData", new RA89_Band());
            }
        }
        #endregion

        /// <summary>
        /// "PHOGR" and the model bytes 89 89.
        /// </summary>
        public override string GetShakeHandStr()
        {
            return "50484f47528989";
        }

        /// <summary>
        /// The RA89 image is about eight times the older MV models', so it runs at 115200 like
        /// RB26H.
        /// </summary>
        public override void InitSerialOperationStream()
        {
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

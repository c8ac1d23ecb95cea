/*
 * Converts an RT97P radio's memory image to and from an in-memory table of 8 channels plus
 * parameter info, and loads that table from a JSON file. HandleReciverEvent decodes the channel
 * area of Allbytes, which starts at offset 8, into the "ChannelData" and "ParaInfo" entries of
 * hashTable. GetAllInfo encodes those entries back into the same area. Each frequency takes 4 BCD
 * bytes, least significant pair first, and 0xFF marks an empty one. SetTable fills in defaults for
 * any missing key after a failure, for a new file, or when no file exists.
 */
using CpsHelper.Comm;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;

namespace CpsHelper.Spec
{
    public class RT97PCps : MivaVik_ReadAndWrite
    {
        public RT97PCps()
        {
            RadioType = "RT97P";
            // 128 bytes is 8 channels of 16 bytes each; GetAllInfo allocates a buffer of this size
            // and copies it into Allbytes at offset 8.
            DataByteLen = 128;
        }

        public override void HandleReciverEvent()
        {
            hashTable.Clear();
            try
            {
                List<RT97P_Channel> cHs = new List<RT97P_Channel>();
                // Channel i occupies bytes i*16 to i*16+15 of this slice.
                byte[] channelBytes = Allbytes.Skip(8).ToArray();
                for (int i = 0; i < 8; i++)
                {
                    RT97P_Channel rT97P_Channel = GetCHByBytes(i, channelBytes.Skip(i * 16).Take(16).ToArray());
                    if (rT97P_Channel != null)
                    {
                        cHs.Add(rT97P_Channel);
                    }
                }
                hashTable.Add("ChannelData", cHs);

                RT97_Info para = new RT97_Info();

                // 定义解析模式 0 230模式 1 446 模式
                para.FreqType = channelBytes[15];
                para.MachineCode = RadioType;

                // The value read from byte 15 is always replaced here: 0 when any channel receives
                // below 400, otherwise 1. A null ReciverFre compares false, so channels at 435.5
                // and null give 1.
                if (cHs.Any(x => x.ReciverFre < 400))
                {
                    para.FreqType = 0;
                }
                else
                {
                    para.FreqType = 1;
                }
                hashTable.Add("ParaInfo", para);
            }
            catch (Exception)
            {
                // SetTable adds only the keys still missing, so a ChannelData list added before
                // the failure is kept and ParaInfo gets the default with FreqType 1.
                SetTable(hashTable);
            }
        }

        /// <summary>
        /// Starts from an empty table so that SetTable supplies both keys with defaults.
        /// </summary>
        public override void InitFactoryDataByNewCps()
        {
            hashTable = new Hashtable();
            SetTable(hashTable);
        }

        /// <summary>
        /// Returns false when a key is missing, the list is null or any step throws, for example
        /// with fewer than 8 channels or UnknowBytes shorter than 2; ParaInfo must be present but
        /// is not written.
        /// </summary>
        public override bool GetAllInfo()
        {
            try
            {
                if (hashTable == null || !hashTable.Contains("ChannelData") || !hashTable.Contains("ParaInfo"))
                {
                    return false;
                }

                byte[] channelBytes = new byte[DataByteLen];
                List<RT97P_Channel> cHs = (List<RT97P_Channel>)hashTable["ChannelData"];
                if (cHs == null)
                {
                    return false;
                }
                for (int i = 0; i < 8; i++)
                {
                    RT97P_Channel cH = cHs[i];
                    // 接收频率
                    if (cH.ReciverFre != null)
                    {
                        // Encodes the frequency as BCD: 446.00625 becomes 44600625, then
                        // "44600625", and each digit pair is parsed as hex, giving bytes 0x25,
                        // 0x06, 0x60, 0x44 in that order.
                        string recivefre = (Math.Round((double)cH.ReciverFre * 100000, MidpointRounding.AwayFromZero)).ToString("0").PadLeft(8, '0');
                        channelBytes[i * 16 + 0] = Convert.ToByte(recivefre.Substring(6, 2), 16);
                        channelBytes[i * 16 + 1] = Convert.ToByte(recivefre.Substring(4, 2), 16);
                        channelBytes[i * 16 + 2] = Convert.ToByte(recivefre.Substring(2, 2), 16);
                        channelBytes[i * 16 + 3] = Convert.ToByte(recivefre.Substring(0, 2), 16);
                    }
                    else
                    {
                        // An unset frequency is written as 0xFF; GetCHByBytes cannot parse
                        // "ffffffff" as a number and leaves the frequency null, so empty slots
                        // survive a round trip.
                        channelBytes[i * 16 + 0] = 0xff;
                        channelBytes[i * 16 + 1] = 0xff;
                        channelBytes[i * 16 + 2] = 0xff;
                        channelBytes[i * 16 + 3] = 0xff;
                    }
                    // 发射频率
                    if (cH.LaunchFre != null)
                    {
                        string launchfre = (Math.Round((double)cH.LaunchFre * 100000, MidpointRounding.AwayFromZero)).ToString("0").PadLeft(8, '0');
                        channelBytes[i * 16 + 4] = Convert.ToByte(launchfre.Substring(6, 2), 16);
                        channelBytes[i * 16 + 5] = Convert.ToByte(launchfre.Substring(4, 2), 16);
                        channelBytes[i * 16 + 6] = Convert.ToByte(launchfre.Substring(2, 2), 16);
                        channelBytes[i * 16 + 7] = Convert.ToByte(launchfre.Substring(0, 2), 16);
                    }
                    else
                    {
                        channelBytes[i * 16 + 4] = 0xff;
                        channelBytes[i * 16 + 5] = 0xff;
                        channelBytes[i * 16 + 6] = 0xff;
                        channelBytes[i * 16 + 7] = 0xff;
                    }
                    channelBytes[i * 16 + 8] = (byte)(cH.ReciverValueIndex ?? 0);
                    // Byte 9 is derived from the index rather than stored: above 132 gives 2, 52
                    // to 132 gives 1, and anything else gives 0. A null index compares false and
                    // gives 0; index 60 gives 1.
                    channelBytes[i * 16 + 9] = (byte)((cH.ReciverValueIndex > 132) ? 2 : ((cH.ReciverValueIndex > 51) ? 1 : 0));
                    channelBytes[i * 16 + 10] = (byte)(cH.LaunchValueIndex ?? 0);
                    channelBytes[i * 16 + 11] = (byte)((cH.LaunchValueIndex > 132) ? 2 : ((cH.LaunchValueIndex > 51) ? 1 : 0));
                    // 模拟讯道类型
                    channelBytes[i * 16 + 13] = (byte)(cH.CHType ?? 0);
                    // 发射信道状态
                    channelBytes[i * 16 + 13] |= (byte)((cH.FMMode & 0x01) << 3);
                    // Byte 13 holds CHType in its low bits, FMMode in bit 3, BandWidth in bit 4
                    // and ChannelPower in bit 5; each flag is masked to one bit.
                    channelBytes[i * 16 + 13] |= (byte)(((cH.ChannelPower ?? 0) & 0x01) << 5);
                    channelBytes[i * 16 + 13] |= (byte)(((cH.BandWidth ?? 0) & 0x01) << 4);
                    // 颜色跨
                    channelBytes[i * 16 + 12] = (byte)(cH.TxColor ?? 0);
                    // The low nibble holds TxColor and the high nibble RxColor: Tx 3 with Rx 5
                    // gives 0x53.
                    channelBytes[i * 16 + 12] |= (byte)(((cH.RxColor ?? 0) & 0x0f) << 4);
                    // Bytes 14 and 15 are written back exactly as GetCHByBytes captured them.
                    channelBytes[i * 16 + 14] = cH.UnknowBytes[0];
                    channelBytes[i * 16 + 15] = cH.UnknowBytes[1];
                }

                // Only bytes 8 to 135 of Allbytes change; bytes 0 to 7 keep their current values.
                Array.Copy(channelBytes, 0, Allbytes, 8, channelBytes.Length);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds defaults only for keys that are absent: 8 empty channels numbered "1" to "8" with
        /// sheet indexes 0 to 7, and ParaInfo with FreqType 1. Existing entries are left untouched.
        /// </summary>
        private void SetTable(Hashtable table)
        {
            if (!table.Contains("ChannelData"))
            {
                List<RT97P_Channel> cHs = new List<RT97P_Channel>();
                for (int i = 0; i < 8; i++)
                {
                    cHs.Add(new RT97P_Channel() { Index = $"{i + 1}", ChannelSheetIndex = i });
                }
                table.Add("ChannelData", cHs);
            }
            if (!table.Contains("ParaInfo"))
            {
            table.Add("ParaInfo", new RT97_Info { MachineCode = "RT97P", FreqType = 1 });
            }
        }

        /// <summary>
        /// Decodes one 16-byte record and never returns null; the index fields are set first, so an
        /// early return still yields a numbered channel with Status false.
        /// </summary>
        private RT97P_Channel GetCHByBytes(int index, byte[] bytes)
        {
            RT97P_Channel channel = new RT97P_Channel();
            channel.ChannelSheetIndex = (index);
            channel.Index = $"{index + 1}";
            // Bytes 3 down to 0 are printed as hex pairs and parsed as a decimal number: bytes 25
            // 06 60 44 give "44600625", which divided by 100000 is 446.00625. A byte containing a
            // hex letter, such as 0xFF, makes the parse fail.
            if (!double.TryParse((bytes[3].ToString("x2").PadLeft(2, '0') + bytes[2].ToString("x2").PadLeft(2, '0') + bytes[1].ToString("x2").PadLeft(2, '0') + bytes[0].ToString("x2").PadLeft(2, '0')), out var reciverfre))
            {
                return channel;
            }
            channel.ReciverFre = reciverfre / 100000.0;
            channel.ReciverFreStr = $"{channel.ReciverFre:F5}";
            // If the receive frequency parses but the transmit frequency does not, the channel
            // keeps its receive value, Status stays false and the remaining fields stay unset.
            if (!double.TryParse((bytes[7].ToString("x2").PadLeft(2, '0') + bytes[6].ToString("x2").PadLeft(2, '0') + bytes[5].ToString("x2").PadLeft(2, '0') + bytes[4].ToString("x2").PadLeft(2, '0')), out var launchfre))
            {
                return channel;
            }
            channel.Status = true;
            channel.LaunchFre = launchfre / 100000.0;
            channel.LaunchFreStr = $"{channel.LaunchFre:F5}";
            // Bytes 9 and 11 are not read here because GetAllInfo recomputes them from these
            // indexes.
            channel.ReciverValueIndex = (bytes[8]);
            channel.LaunchValueIndex = (bytes[10]);
            channel.BandWidth = (bytes[13] & 0x10) >> 4;
            channel.ChannelPower = (bytes[13] & 0x20) >> 5;
            channel.FMMode = (bytes[13] & 0x08) >> 3;
            // Only the two low bits of byte 13 go into CHType.
            channel.CHType = (bytes[13] & 0x03);
            channel.RxColor = (bytes[12] & 0xf0) >> 4;
            channel.TxColor = bytes[12] & 0x0f;
            channel.UnknowBytes = bytes.Skip(14).Take(2).ToArray();
            return channel;
        }

        /// <summary>
        /// Replaces hashTable with the file's table; the work runs synchronously and the result is
        /// returned as an already completed task.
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

        /// <summary>
        /// A missing file yields the default table. An existing file is parsed as a JSON object,
        /// and ParaInfo and ChannelData are taken from it through CommUtil.GetItem. On an exception
        /// the error is logged, anything already added is kept and the missing keys get defaults.
        /// </summary>
        public Hashtable ReadJsonFile_Cps(string filePath)
        {
            Hashtable hashtable = new Hashtable();
            try
            {
                if (File.Exists(filePath))
                {
                    JObject o = new JObject();
                    using (StreamReader file = File.OpenText(filePath))
                    {
                        using (JsonTextReader reader = new JsonTextReader(file))
                        {
                            o = (JObject)JToken.ReadFrom(reader);
                        }
                    }


                    hashtable.Add("RadioType", RadioType);
                    hashtable = CommUtil.GetItem<RT97_Info>(hashtable, "ParaInfo", o);
                    hashtable = CommUtil.GetItem<List<RT97P_Channel>>(hashtable, "ChannelData", o);

                    return hashtable;
                }
                else
                {
                    SetTable(hashtable);
                    return hashtable;
                }
            }
            catch (Exception e)
            {
                LogsUtil.Error(e.ToString());
                SetTable(hashtable);
                return hashtable;
            }
        }
        /// <summary>
        /// Returns a constant string of hex digit pairs that does not depend on any channel or
        /// parameter state.
        /// </summary>
        public override string GetShakeHandStr()
        {
            return "50484f4856494d";
        }

    }
}

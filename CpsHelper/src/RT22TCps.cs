/*
 * Converts between a radio's raw memory image in the inherited Allbytes and model objects kept
 * under fixed keys in the inherited hashTable, and saves or loads that table as JSON.
 * HandleReciverEvent decodes the parameter block, the setting block and up to 22 channel slots,
 * skipping slots marked reserved. GetAllInfo encodes the same three entries back into Allbytes,
 * with EncodeChannelToBytes and EncodeTone reversing the per-channel BCD frequency and tone
 * coding. hashTable must hold ParaInfo, RT22T_Setting and RT22T_ChannelData before GetAllInfo
 * runs. Three reference channel lists are refilled from a factory JSON file after each decode or
 * Open, and are dropped when saving.
 */
using System.Collections;
using System.Text;
using CpsHelper.Comm;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;

namespace CpsHelper.Spec
{
    public class RT22TCps : MivaVik_ReadAndWrite_New
    {
        public RT22TCps() 
        {
            this.RadioType = "RT22T";
            // HandleReciverEvent rejects any image shorter than this; the highest byte this class
            // reads or writes is 934, the last scan-mask byte.
            this.DataByteLen = 1008;
        }

        /// <inheritdoc/>
        public override string GetShakeHandStr()
        {
            return "0050524F4752414D00";
        }

        /// <inheritdoc/>
        public override void HandleReciverEvent()
        {
            
            // A missing or short image returns early, so hashTable keeps whatever it held before.
            if (Allbytes == null || Allbytes.Length < DataByteLen)
            {
                return;
            }
            
            //清空
            hashTable.Clear();

            //开机信息和 AES密码        0~127字节
            var paraData = ByteFieldHelper.FromByteArray<RT22T_Para>(Allbytes.Take(128).ToArray());
            // SaleArea 2 is split into Region 0 plus CHType 1, and any other value passes through
            // as Region with CHType 0. GetAllInfo folds them back, e.g. 2 → (0, 1) → 2 and 1 → (1,
            // 0) → 1.
            paraData.Region = paraData.SaleArea == 2 ? 0 : paraData.SaleArea;
            paraData.CHType = paraData.SaleArea == 2? 1 : 0;
            hashTable.Add("ParaInfo", paraData);

            //RT22T_Setting         832~903字节
            var settingBytes = Allbytes.Skip(832).Take(72).ToArray();
            RT22T_Setting settingData = ByteFieldHelper.FromByteArray<RT22T_Setting>(settingBytes);
            // Only byte 1 of the setting block decides HomeType: 2 or more means true, and
            // GetAllInfo writes it back as 2 or 0. HomeChNum reads as 0 whenever HomeType is
            // false.
            settingData.HomeType = settingBytes[1] > 1;
            settingData.HomeChNum = settingData.HomeType ? settingData.HomeChNum : 0;
            hashTable.Add("RT22T_Setting", settingData);

            //通道数据
            //预留位掩码
            byte[] rev_Bytes = Allbytes.Skip(928).Take(3).ToArray();
            //扫描加减掩码
            byte[] scadd_Bytes = Allbytes.Skip(932).Take(3).ToArray();

            // Channel i's bit in both masks is bit i%8 of mask byte 2 - i/8, so the byte order is
            // reversed: channel 0 is byte 2 bit 0, channel 9 is byte 1 bit 1, channel 21 is byte 0
            // bit 5. A set bit in the reserved mask marks the slot empty and skips it.
            List<RT22T_Channel> channelsData = new List<RT22T_Channel>();
            for (int channelIndex = 0; channelIndex < 22; channelIndex++)
            {
                if ((rev_Bytes[2 - channelIndex / 8] >> channelIndex % 8 & 1) != 1) 
                {
                    // Slot i occupies 16 bytes from 128 + i*16, e.g. slot 3 is bytes 176 to 191.
                    var cacheBytes = Allbytes.Skip(128 + channelIndex * 16).Take(16).ToArray();
                    // ChannelSheetIndex is the position in the list, not the slot number, so it
                    // trails channelIndex once an earlier slot was skipped.
                    RT22T_Channel chData = new RT22T_Channel() 
                    {
                        ChannelSheetIndex = channelsData.Count,
                    };

                    // A frequency is eight BCD digits: the four bytes are printed as hex pairs,
                    // joined and parsed as decimal. Erased bytes give "ffffffff", which fails to
                    // parse, so the channel is kept with no frequency, tones or flags.
                    if (!double.TryParse(cacheBytes[0].ToString("x2").PadLeft(2, '0') + cacheBytes[1].ToString("x2").PadLeft(2, '0') + cacheBytes[2].ToString("x2").PadLeft(2, '0') + cacheBytes[3].ToString("x2").PadLeft(2, '0'), out double reciverFreValue)) 
                    {
                        channelsData.Add(chData);
                        continue;
                    }
                    // Dividing by 100000 gives five decimals: 46256250 → 462.5625, shown as
                    // "462.56250".
                    chData.ReciverFre = reciverFreValue / 100000;
                    chData.ReciverFreStr = string.Format("{0:F5}",chData.ReciverFre);
                    // A failed transmit parse keeps the receive frequency but leaves tones and
                    // byte 12 fields unset.
                    if (!double.TryParse(cacheBytes[4].ToString("x2").PadLeft(2, '0') + cacheBytes[5].ToString("x2").PadLeft(2, '0') + cacheBytes[6].ToString("x2").PadLeft(2, '0') + cacheBytes[7].ToString("x2").PadLeft(2, '0'), out double laucherFreValue)) 
                    {
                        channelsData.Add(chData);
                        continue;
                    }
                    chData.LaunchFre = laucherFreValue / 100000;
                    chData.LaunchFreStr = string.Format("{0:F5}", chData.LaunchFre);

                    // The top two bits of byte 8 select the tone kind: 10 is digital "N", 11 is
                    // digital "I", anything else is a BCD CTCSS tone. Example: 0x80 0x23 → code
                    // 0x23 → "D023N"; 0xC0 0x23 → "D023I".
                    if ((cacheBytes[8] & 0b11000000)  == 128)
                    {
                        chData.ReciverValue = "D" + ((cacheBytes[8] & 0b01111111) << 8 | cacheBytes[9]).ToString("x2").PadLeft(3, '0') + "N";
                        chData.ReciverValueStr = chData.ReciverValue;
                    }
                    else if ((cacheBytes[8] & 0b11000000) == 192)
                    {
                        chData.ReciverValue = "D" + ((cacheBytes[8] & 0b00111111) << 8 | cacheBytes[9]).ToString("x2").PadLeft(3, '0') + "I";
                        chData.ReciverValueStr = chData.ReciverValue;
                    }
                    else
                    {
                        // CTCSS is four BCD digits in tenths: 0x08 0x85 → "0885" → 885 → 88.5.
                        // 0x00 0x00 gives "0", which EncodeTone writes back as off. A byte with a
                        // hex digit above 9 fails the parse and leaves the tone unset.
                        if (int.TryParse(cacheBytes[8].ToString("x2")+ cacheBytes[9].ToString("x2").PadLeft(2, '0'), out int receiverCtcc))
                        {
                            chData.ReciverValue = (receiverCtcc/10.0d).ToString();
                            chData.ReciverValueStr = (receiverCtcc / 10.0d).ToString("F1");
                        }
                        
                    }

                    // The transmit tone in bytes 10 and 11 uses the same coding as the receive
                    // tone.
                    if ((cacheBytes[10] & 0b11000000) == 128)
                    {
                        chData.LaunchValue = "D" + ((cacheBytes[10] & 0b01111111) << 8 | cacheBytes[11]).ToString("x2").PadLeft(3, '0') + "N";
                        chData.LaunchValueStr = chData.LaunchValue;
                    }
                    else if ((cacheBytes[10] & 0b11000000) == 192)
                    {
                        chData.LaunchValue = "D" + ((cacheBytes[10] & 0b00111111) << 8 | cacheBytes[11]).ToString("x2").PadLeft(3, '0') + "I";
                        chData.LaunchValueStr = chData.LaunchValue;
                    }
                    else
                    {
                        if (int.TryParse(cacheBytes[10].ToString("x2") + cacheBytes[11].ToString("x2").PadLeft(2, '0'), out int LaunherCtcc))
                        {
                            chData.LaunchValue = (LaunherCtcc / 10.0d).ToString();
                            chData.LaunchValueStr = (LaunherCtcc / 10.0d).ToString("F1");
                        }
                    }

                    // Byte 12 packs power in bits 7-6, bandwidth in bits 5-4 and Rev2 in bits 3-0,
                    // e.g. 0x95 → power 2, bandwidth 1, Rev2 5.
                    chData.ChannelPower = cacheBytes[12] >> 6;
                    chData.BandWidth = (cacheBytes[12] & 0x30) >> 4;
                    // ScanAdd is true when its mask bit is 0, the opposite sense to a set bit.
                    chData.ScanAdd = ((scadd_Bytes[2 - channelIndex / 8] >> (channelIndex % 8) & 1) == 0);
                    chData.Rev2 = cacheBytes[12] & 0x0f;
                    // Bytes 13 to 15 are kept as read so EncodeChannelToBytes writes them back
                    // unchanged.
                    chData.Rev1 = cacheBytes.Skip(13).Take(3).ToArray();
                    channelsData.Add(chData);
                }
            }
            hashTable.Add("RT22T_ChannelData", channelsData);

            // hashTable was cleared above, so the reference channel lists have to be reloaded from
            // the factory file.
            SetUSOrUSCHData();
        }

        /// <inheritdoc/>
        public override bool GetAllInfo()
        {
            try
            {
                // Without all three entries nothing is written. ReadJsonFile_Cps's defaults for a
                // missing file have no ParaInfo, so they end here with false.
                if (!hashTable.ContainsKey("ParaInfo") || !hashTable.ContainsKey("RT22T_Setting") || !hashTable.ContainsKey("RT22T_ChannelData"))
                {
                    return false;
                }

                //开机信息和 AES密码      0~127字节
                if (hashTable["ParaInfo"] is RT22T_Para paraData)
                {
                    // Blocks are copied into the existing Allbytes, so bytes no model covers keep
                    // their previous values. A null or too short Allbytes throws and ends in the
                    // catch with false.
                    paraData.SaleArea = (paraData.Region == 0 && paraData.CHType == 1) ? 2 : paraData.Region;
                    var paraDataBytes = ByteFieldHelper.ToByteArrayByModel(paraData);
                    Array.Copy(paraDataBytes, 0, Allbytes, 0, paraDataBytes.Length);
                }

                //RT22T_Setting    832~903
                if (hashTable["RT22T_Setting"] is RT22T_Setting settingData)
                {
                    var settingDataBytes = ByteFieldHelper.ToByteArrayByModel(settingData);
                    // Byte 1 is set from HomeType after serialising, overriding whatever the
                    // model's own bytes held there.
                    settingDataBytes[1] = (byte)(settingData.HomeType ? 2 : 0);
                    // The 8-byte password field starts as 0xFF, and the UTF-8 bytes of
                    // ReadOrWritePwd overwrite its start, cut at 8 bytes: "1234" → 31 32 33 34 FF
                    // FF FF FF. Null or empty leaves all 0xFF.
                    byte[] adminPwdBytes = Enumerable.Repeat((byte)0xff, 8).ToArray();
                    if (!string.IsNullOrEmpty(settingData.ReadOrWritePwd))
                    {
                        byte[] ReadOrWritePwdBytes = Encoding.UTF8.GetBytes(settingData.ReadOrWritePwd);
                        Array.Copy(ReadOrWritePwdBytes, 0, adminPwdBytes, 0, Math.Min(ReadOrWritePwdBytes.Length, 8));
                    }

                    adminPwdBytes.CopyTo(settingDataBytes, 40); //RT22T_Setting的40偏移量处设置管理员密码
                    Array.Copy(settingDataBytes, 0, Allbytes, 832, settingDataBytes.Length);
                }

                //RT22T_ChannelData     128~479字节
                if (hashTable["RT22T_ChannelData"] is List<RT22T_Channel> channelsData)
                {
                    // Both masks start all ones, so slots past the list's count stay reserved.
                    // Each listed channel clears its reserved bit, and clears its scan bit only
                    // when ScanAdd is true, matching the decode; channel 9 with ScanAdd ANDs byte
                    // 1 of both masks with 0xFD.
                    byte[] revBytes = new byte[] { 0xff, 0xff, 0xff };
                    byte[] scanBytes = new byte[] { 0xff, 0xff, 0xff };
                    // Channels go in list order into slots 0 onward, whatever slot they were read
                    // from. The list must hold at most 22, the number of slots; from the 25th the
                    // mask index 2 - i/8 goes negative and throws.
                    for (int channelIndex = 0; channelIndex < channelsData.Count; channelIndex++)
                    {
                        var writeBytes = EncodeChannelToBytes(channelsData[channelIndex], channelIndex);
                        System.Array.Copy(writeBytes, 0, Allbytes, 128 + channelIndex * 16, writeBytes.Length);
                        revBytes[2 - channelIndex / 8] &= (byte)~(1 << channelIndex % 8);
                        scanBytes[2 - channelIndex / 8] &= (byte)~((channelsData[channelIndex].ScanAdd ? 1 : 0) << channelIndex % 8);
                    }

                    Array.Copy(revBytes, 0, Allbytes, 928, revBytes.Length);
                    Array.Copy(scanBytes, 0, Allbytes, 932, scanBytes.Length);
                }

                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Error("GetAllInfo error:" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 将频道数据编码为16字节数组
        /// </summary>
        public byte[] EncodeChannelToBytes(RT22T_Channel channel, int channelIndex)
        {
            // Bytes not set below stay zero, and byte 12 is built by OR-ing onto that zero.
            byte[] byteArray = new byte[16];

            // 接收频率
            if (channel.ReciverFre == null || channel.ReciverFre == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    byteArray[i] = 0xFF;
                }
            }
            else
            {
                // This is the reverse of the BCD decode. 462.5625 becomes 46256250, padded to 8
                // digits, and each pair of digits is read as hex to give 0x46 0x25 0x62 0x50. A
                // null frequency is written as erased bytes by the branch above.
                long reciverFre_Value = (long)(Math.Round((channel.ReciverFre ?? 0) * 100000));
                // Only frequencies below 1000 fit here; the loop uses just the first eight digits
                // of the string.
                var reciverFreStr = reciverFre_Value.ToString("D8");
                for (int i = 0; i < 4; i++)
                {
                    byteArray[i] = Convert.ToByte(reciverFreStr.Substring(i * 2, 2), 16);
                }
            }

            // 发射频率
            if (channel.LaunchFre == null || channel.LaunchFre == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    byteArray[4 + i] = 0xFF;
                }
            }
            else
            {
                // The transmit frequency uses the same coding: 146.52 → 14652000 → 0x14 0x65 0x20
                // 0x00.
                long launherFre_Value = (long)(Math.Round((channel.LaunchFre ?? 0) * 100000));
                var launherFreStr = launherFre_Value.ToString("D8");
                for (int i = 0; i < 4; i++)
                {
                    byteArray[4 + i] = Convert.ToByte(launherFreStr.Substring(i * 2, 2), 16);
                }
            }

            // 接收/发射亚音/数字亚音
            EncodeTone(channel.ReciverValue, out byteArray[8], out byteArray[9]);
            EncodeTone(channel.LaunchValue, out byteArray[10], out byteArray[11]);

            //信道设置字节
            byteArray[12] |= (byte)(((channel.ChannelPower & 0x03) << 6) | (channel.BandWidth & 0x03) << 4).Value;
    
            //预留2
            byteArray[12] |= (byte)channel.Rev2;

            //预留1
            if(channel.Rev1 == null)
            {
                // A missing Rev1 becomes three 0xFF bytes, and it is stored on the channel object
                // itself. Rev1 may hold at most three bytes, or CopyTo throws.
                channel.Rev1 = new byte[3] { 0xff, 0xff, 0xff };
            }
            channel.Rev1.CopyTo(byteArray, 13);

            return byteArray;
        }

        /// <summary>
        /// 亚音/数字亚音编码
        /// </summary>
        private void EncodeTone(string toneValue, out byte byte1, out byte byte2)
        {
            // Empty, "0" and "OFF" give 0x00 0x00, which HandleReciverEvent reads back as CTCSS
            // "0".
            byte1 = 0x00;
            byte2 = 0x00;

            if (string.IsNullOrWhiteSpace(toneValue) || toneValue == "0" || toneValue == "OFF") return;

            if (toneValue.StartsWith("D", StringComparison.OrdinalIgnoreCase))
            {
                // The text between the first and last character is read as hex: "D023N" → 0x023 →
                // 0x00 0x23. The N suffix then sets 0x80, giving 0x80 0x23, the bytes that decode
                // to "D023N". A string shorter than two characters makes Substring throw.
                int numValue = Convert.ToInt32(toneValue.Substring(1, toneValue.Length - 2), 16);
                byte1 = (byte)((numValue >> 8) & 0xFF);
                byte2 = (byte)(numValue & 0xFF);

                if (toneValue.EndsWith("N", StringComparison.OrdinalIgnoreCase))
                {
                    byte1 |= 0x80;
                }
                else if (toneValue.EndsWith("I", StringComparison.OrdinalIgnoreCase))
                {
                    byte1 |= 0xC0;
                }
            }
            else
            {
                // Text that is neither "D…" nor a number leaves 0x00 0x00. A decimal tone goes to
                // tenths and then BCD: 88.5 → 885 → "0885" → 0x08 0x85.
                if (double.TryParse(toneValue, out double toneNumValue))
                {
                    int b10 = (int)Math.Round(toneNumValue * 10);
                    string b10Str = b10.ToString("D4"); // 四位BCD码，如0945
                    byte1 = Convert.ToByte(b10Str.Substring(0, 2), 16);
                    byte2 = Convert.ToByte(b10Str.Substring(2, 2), 16);
                }
            }
        }

        public override List<RadioDataRange> GetRadioDataRanges()
        {
            // These ranges match the offsets used above: 0x80 is 128 and 352 is 22 × 16 in 16-byte
            // packets. 0x340 is 832, 0x3A0 is 928 and 0x3A4 is 932. The first two ranges together
            // cover bytes 0 to 96.
            return new List<RadioDataRange>()
            {
                new RadioDataRange { DataType = 0, DataStartAddress = 0x00, DataLen = 46, PacketLen = 46 }, //开机信息
                new RadioDataRange { DataType = 1, DataStartAddress = 0x2E, DataLen = 51, PacketLen = 51 }, //AES密码
                new RadioDataRange { DataType = 2, DataStartAddress = 0x80, DataLen = 352, PacketLen = 16 }, //信道数据 22个
                new RadioDataRange { DataType = 3, DataStartAddress = 0x340, DataLen = 72, PacketLen = 72 }, //Setting
                new RadioDataRange { DataType = 4, DataStartAddress = 0x3A0, DataLen = 3, PacketLen = 3 }, //通道预留部分 3个字节按位表示22个信道
                new RadioDataRange { DataType = 5, DataStartAddress = 0x3A4, DataLen = 3, PacketLen = 3 },  //扫描加减部分 3个字节按位表示22个信道
            };
        }

        /// <inheritdoc/>
        public override void InitFactoryDataByNewCps()
        {
            // Replaces the whole table with the factory file's content; if the file is missing, it
            // gets SetTable's defaults instead.
            string factoryFilePath = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/RT22T_出厂设置参数.json";
            hashTable = ReadJsonFile_Cps(factoryFilePath);
        }

        /// <inheritdoc/>
        public override bool Save(string filePath)
        {
            try
            {
                // The copy is shallow, so removing keys leaves the live table intact. The three
                // reference lists are dropped because Open refills them from the factory file.
                Hashtable tbl_copy = new Hashtable(hashTable);
                if (!tbl_copy.ContainsKey("RadioType"))
                {
                    tbl_copy.Add("RadioType", this.RadioType);
                }
                else
                {
                    tbl_copy["RadioType"] = this.RadioType;
                }

                if (tbl_copy.ContainsKey("RT22T_EUChannelData")) { tbl_copy.Remove("RT22T_EUChannelData"); }
                if (tbl_copy.ContainsKey("RT22T_US_22ChannelData")) { tbl_copy.Remove("RT22T_US_22ChannelData"); }
                if (tbl_copy.ContainsKey("RT22T_US_16ChannelData")) { tbl_copy.Remove("RT22T_US_16ChannelData"); }

                // Any write or serialisation exception is logged and reported as false.
                File.WriteAllText(filePath, JsonUtil.ToJson(tbl_copy, false));
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                return false;
            }
        }

        /// <inheritdoc/>
        public async override Task<bool> Open(string filePath)
        {
            try 
            {
                // The loaded table replaces the current one even when the file was missing or
                // partly read. SetUSOrUSCHData then overwrites its reference lists, and the task
                // completes synchronously.
                hashTable = ReadJsonFile_Cps(filePath);
                if(hashTable == null) 
                {
                    return await Task.FromResult(false);
                }

                SetUSOrUSCHData();
                return await Task.FromResult(true);
            }
            catch(Exception ex) 
            {
                LogsUtil.Error(ex.ToString());
                return await Task.FromResult(false);
            }
        }

        public Hashtable ReadJsonFile_Cps(string filePath)
        {
            Hashtable table = new Hashtable();
            try
            {
                // The JSON root must be an object; otherwise the cast throws and the catch below
                // runs. Each GetItem call returns the table used for the next one.
                if (File.Exists(filePath))
                {
                    var content = new JObject();
                    using (StreamReader sr = File.OpenText(filePath))
                    {
                        using (JsonTextReader reader = new JsonTextReader(sr))
                        {
                            content = (JObject)JToken.ReadFrom(reader);
                        }
                    }
                    // An existing file returns without SetTable, so keys the file lacks stay
                    // absent.
                    table.Add("RadioType", this.RadioType);
                    table = table.GetItem<RT22T_Para>("ParaInfo", content);
                    table = table.GetItem<RT22T_Setting>("RT22T_Setting", content);
                    table = table.GetItem<List<RT22T_Channel>>("RT22T_ChannelData", content);
                    table = table.GetItem<List<RT22T_Channel>>("RT22T_EUChannelData", content);
                    table = table.GetItem<List<RT22T_Channel>>("RT22T_US_22ChannelData", content);
                    table = table.GetItem<List<RT22T_Channel>>("RT22T_US_16ChannelData", content);
                    return table;
                }

                // A missing file yields only defaults, with no ParaInfo entry.
                SetTable(table);
                return table;
            }
            catch (Exception ex)
            {

                LogsUtil.Error(ex.ToString());
                // After an error, whatever was added before the failure is kept and the missing
                // defaults are filled in.
                SetTable(table);
                return table;
            }
        }

        /// <summary>
        /// 从出厂数据设置EU、US频表数据
        /// </summary>
        private void SetUSOrUSCHData()
        {
            if (hashTable == null)
            {
                return;
            }

            // The factory file is read again on every call. Each of the three lists is copied only
            // if present, replacing the current entry, and the list objects are shared with the
            // factory table rather than copied.
            string factoryFilePath = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/RT22T_出厂设置参数.json";
            var factoryDataHashTable = ReadJsonFile_Cps(factoryFilePath);
            if (factoryDataHashTable != null && factoryDataHashTable.ContainsKey("RT22T_EUChannelData"))
            {
                hashTable["RT22T_EUChannelData"] = factoryDataHashTable["RT22T_EUChannelData"];
            }

            if (factoryDataHashTable != null && factoryDataHashTable.ContainsKey("RT22T_US_22ChannelData"))
            {
                hashTable["RT22T_US_22ChannelData"] = factoryDataHashTable["RT22T_US_22ChannelData"];
            }

            if (factoryDataHashTable != null && factoryDataHashTable.ContainsKey("RT22T_US_16ChannelData"))
            {
                hashTable["RT22T_US_16ChannelData"] = factoryDataHashTable["RT22T_US_16ChannelData"];
            }
        }

        private void SetTable(Hashtable table)
        {
            // Only missing keys are added. ParaInfo never gets a default.
            if (!table.Contains("RadioType"))
            {
                table.Add("RadioType", this.RadioType);

            }
            if (!table.Contains("RT22T_Setting"))
            {
                table.Add("RT22T_Setting", new RT22T_Setting());
            }

            if (!table.Contains("RT22T_ChannelData"))
            {
                table.Add("RT22T_ChannelData", new List<RT22T_Channel>());
            }

            if (!table.Contains("RT22T_EUChannelData"))
            {
                table.Add("RT22T_EUChannelData", new List<RT22T_Channel>());
            }

            if (!table.Contains("RT22T_US_22ChannelData"))
            {
                table.Add("RT22T_US_22ChannelData", new List<RT22T_Channel>());
            }

            if (!table.Contains("RT22T_US_16ChannelData"))
            {
                table.Add("RT22T_US_16ChannelData", new List<RT22T_Channel>());
            }
        }

        /// <inheritdoc/>
        public override string GetSpecName(string Spec)
        {
            // The name is cut at the first dash: ModelName "ABC-1" gives "ABC", a name with no
            // dash comes back whole, and a null name gives Spec.
            if (hashTable != null && hashTable.ContainsKey("ParaInfo"))
            {
                if (hashTable["ParaInfo"] is not RT22T_Para para)
                {
                    return Spec;
                }

                return para.ModelName?.Split("-")?.First() ?? Spec;
            }
            else
            {
                return Spec;
            }
        }
    }
}

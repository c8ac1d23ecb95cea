/*
 * Static helpers for the NR40 data buffers: they gather received chunks until a page is complete,
 * convert between bitmaps and counts or index lists, filter alias bytes, compare arrays, toggle
 * checkbox bits, load a JSON configuration into a Hashtable, decrypt with Rijndael and split
 * read-back bytes into addressed records. In the bitmaps handled here a clear bit marks an entry
 * in use and a set bit an unused one. The helpers keep no state of their own; IsGetAllByte keeps
 * its partial data in the model passed to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Input;
using ZentaRo.Model.Spec.NR40.List;
using NR40_Channel = ZentaRo.Model.Spec.NR40_Channel;
using NR40_Zone = ZentaRo.Model.Spec.NR40_Zone;
using ZentaRo.Model.Spec.NR40.Menu;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;
using static ZentaRo.Utils.CommUtil;
using ZentaRo.Utils;
using CpsHelper.Spec.NR40.Model;
using static CpsHelper.Spec.NR40.Model.NR40NewDataModel;

namespace CpsHelper.Spec.NR40
{
    public static class NR40CpsUtil
    {
        /// <summary>
        /// Returns false while the bytes received so far are fewer than CurrentStepPageLen and
        /// keeps them in CurrentStepBuffer; returns true once a page is available. For example,
        /// with a page length of 100, a 60-byte chunk is stored and gives false, then a 50-byte
        /// chunk is appended and buffer becomes the joined 110 bytes with true.
        /// </summary>
        public static bool IsGetAllByte(ref NR40CpsModel NR40ConfigModel, ref byte[] buffer)
        {
            // The first short chunk is kept as is; the later branches can only be reached with
            // CurrentStepBuffer already set.
            if (buffer.Length < NR40ConfigModel.CurrentStepPageLen && NR40ConfigModel.CurrentStepBuffer == null)
            {
                NR40ConfigModel.CurrentStepBuffer = buffer;
                return false;
            }
            else if (buffer.Length < NR40ConfigModel.CurrentStepPageLen && buffer.Length + NR40ConfigModel.CurrentStepBuffer.Length < NR40ConfigModel.CurrentStepPageLen)
            {
                byte[] buffer_new = new byte[buffer.Length + NR40ConfigModel.CurrentStepBuffer.Length];
                Array.Copy(NR40ConfigModel.CurrentStepBuffer, buffer_new, NR40ConfigModel.CurrentStepBuffer.Length);
                Array.Copy(buffer, 0, buffer_new, NR40ConfigModel.CurrentStepBuffer.Length, buffer.Length);
                NR40ConfigModel.CurrentStepBuffer = buffer_new;
                return false;
            }
            else if (buffer.Length < NR40ConfigModel.CurrentStepPageLen)
            {
                byte[] buffer_new = new byte[buffer.Length + NR40ConfigModel.CurrentStepBuffer.Length];
                Array.Copy(NR40ConfigModel.CurrentStepBuffer, buffer_new, NR40ConfigModel.CurrentStepBuffer.Length);
                Array.Copy(buffer, 0, buffer_new, NR40ConfigModel.CurrentStepBuffer.Length, buffer.Length);
                NR40ConfigModel.CurrentStepBuffer = buffer_new;
                buffer = buffer_new;
            }
            // A chunk already at least CurrentStepPageLen long passes straight through without
            // touching CurrentStepBuffer.
            return true;
        }

        /// <summary>
        /// 获取整个信道数（跳过其中位为1的数据）
        /// </summary>
        /// <param name="bufferAry"></param>
        /// <returns></returns>
        public static int GetRealCount(byte[] bufferAry)
        {
            int returnInt = 0;
            // Every byte gives eight tests against BIT0, one after each right shift, so each clear
            // bit found adds one.
            for (int i = 0; i < bufferAry.Length; i++)
            {
                byte AryDat = bufferAry[i];
                for (int ii = 0; ii < 8; ii++)
                {
                    if ((AryDat & BIT0) == 0)
                        returnInt++;
                    AryDat >>= 1;
                }
            }
            return returnInt;
        }

        /// <summary>
        /// Lists the index of each clear bit found the same way as GetRealCount, as byte index * 8
        /// + shift count; a clear bit found after 3 shifts in byte 2 gives 19.
        /// </summary>
        public static List<int> GetChannelNumList(byte[] bufferAry)
        {
            List<int> returnList = new List<int>();
            for (int i = 0; i < bufferAry.Length; i++)
            {
                byte AryDat = bufferAry[i];
                for (int ii = 0; ii < 8; ii++)
                {
                    if ((AryDat & BIT0) == 0)
                        returnList.Add(i * 8 + ii);
                    AryDat >>= 1;
                }
            }
            return returnList;
        }

        /// <summary>
        /// 由于原代码是位为0表示真实存在，这里要取反
        /// </summary>
        /// <param name="bufferAry"></param>
        /// <returns></returns>
        public static byte[] SetRealCount(byte[] bufferAry, int len)
        {
            for (int i = 0; i < bufferAry.Length; i++)
            {

                for (int ii = 0; ii < 8; ii++)
                {
                    if (len > i * 8 + ii)
                    {
                        // XOR with 0xFF inverts the single-bit mask so the AND clears only that
                        // position.
                        byte num = (byte)(BitAry[ii] ^ 0xFF);
                        bufferAry[i] = (byte)((byte)(bufferAry[i] & num) & 255);
                    }
                    else
                        bufferAry[i] = (byte)(bufferAry[i] | BitAry[ii]);
                }
            }
            return bufferAry;
        }

        /// <summary>
        /// 由于原代码是位为0表示真实存在，这里要取反
        /// </summary>
        /// <param name="bufferAry"></param>
        /// <returns></returns>
        public static byte[] SetChannelNum(byte[] bufferAry, List<int> list)
        {
            for (int i = 0; i < bufferAry.Length; i++)
            {
                for (int ii = 0; ii < 8; ii++)
                {
                    if (list != null && list.Any((int l) => l.Equals(i * 8 + ii)))
                    {
                        byte num = (byte)(BitAry[ii] ^ 0xFF);
                        bufferAry[i] = (byte)((byte)(bufferAry[i] & num) & 255);
                    }
                    else
                        bufferAry[i] = (byte)(bufferAry[i] | BitAry[ii]);
                }
            }
            return bufferAry;
        }

        /// <summary>
        /// 根据信道数设置 位为1的为未使用，0为使用中
        /// </summary>
        /// <param name="bufferAry"></param>
        /// <param name="valueList"></param>
        /// <returns></returns>
        public static byte[] SetScanAddCount(byte[] bufferAry, List<int?> valueList)
        {
            for (int i = 0; i < bufferAry.Length; i++)
            {
                for (int ii = 0; ii < 8; ii++)
                {
                    int num = i * 8 + ii;
                    if (valueList != null && valueList.Count > num && valueList[num].HasValue && valueList[num] == 1)
                    {
                        byte num2 = (byte)(BitAry[ii] ^ 0xFF);
                        bufferAry[i] = (byte)((byte)(bufferAry[i] & num2) & 255);
                    }
                    else
                        bufferAry[i] = (byte)(bufferAry[i] | BitAry[ii]);
                }
            }
            return bufferAry;
        }


        /// <summary>
        /// Copies the leading run of readable bytes and stops at the first byte that fits neither
        /// form, so whatever follows it is dropped.
        /// </summary>
        public static byte[] Get_ValidAliasStr(byte[] NameAlias)
        {
            int i = 0;
            List<byte> datLst = new List<byte>();
            while (i < NameAlias.Count())
            {
                // A byte from 0x20 to 0x7F is kept alone.
                if (NameAlias[i] >= 0x20 && NameAlias[i] <= 0x7F)   //0x20-0x7F 中英文
                {
                    datLst.Add(NameAlias[i]);
                    i++;
                }
                else if (i != 15 && NameAlias[i] > 0x80 && NameAlias[i] < 0xFF && NameAlias[i + 1] >= 0x40 && NameAlias[i + 1] < 0xFF)
                {
                    datLst.Add(NameAlias[i]);
                    datLst.Add(NameAlias[i + 1]);
                    i += 2;
                }
                else
                    break;
            }
            return datLst.ToArray();
        }

        /// <summary>
        /// 新的写频数据最小长度
        /// </summary>
        public static int GetNewDataLen(NR40CpsModel model)
        {
            return model.CommHeadNewPageLen +
                                 model.ModeInfoNewPageLen +
                                 model.VerInfoNewPageLen +
                                 model.GroupNumberInfoNewPageLen +
                                 model.CommSettingNewPageLen +
                                 model.ZoneDataNewPageLen() +
                                 model.ChannelDataNewPageLen +
                                 model.VFOChannelDataNewPageLen +
                                 model.ScanDataNewPageLen() +
                                 model.EmergencyDataNewPageLen() +
                                 model.WorkAloneNewPageLen +
                                 model.RadioIDDataNewPageLen() +
                                 model.ConcatDataNewPageLen() +
                                 model.RxGroupListDataNewPageLen() +
                                 model.BasicDMRNewPageLen +
                                 model.EncryptListDataNewPageLen() +
                                 model.QuickTextDataNewPageLen() +
                                 model.OneTouchCallNewPageLen();
        }

        /// <summary>
        /// 比较文件是否相等 
        /// bool值 相等是true ； 不相等是false
        /// </summary>
        /// <param name="source"></param>
        /// <param name="input"></param>
        public static bool JudgeArrayDataIsSame(byte[] source, byte[] input)
        {
            int num = Information.UBound(source, 1);
            for (int sourceNum = 0; sourceNum <= num; sourceNum++)
            {
                if (source[sourceNum] != input[sourceNum])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Dir_FLAG 0 means a ticked box sets the AndBit bits and an unticked one clears them; any
        /// other Dir_FLAG reverses this. For example, InputData 0x0F with AndBit 0x04, unticked and
        /// Dir_FLAG 0, gives 0x0B.
        /// </summary>
        public static byte GetDataFromCheckboxWithByte(bool check, byte InputData, byte AndBit, int Dir_FLAG)
        {
            if (check)
            {
                if (Dir_FLAG == 0)
                {
                    InputData |= AndBit;
                }
                else
                {
                    InputData = (byte)(InputData & ~AndBit);
                }
            }
            else if (Dir_FLAG == 0)
            {
                InputData = (byte)(InputData & ~AndBit);
            }
            else
            {
                InputData |= AndBit;
            }

            return InputData;
        }


        #region Json文件的读取处理

        /// <summary>
        /// Parses the whole file into a JObject and then stores each known section under its key
        /// through GetItem; any exception, from opening or parsing the file, the cast to JObject or
        /// a GetItem call, returns null instead of a partial table.
        /// </summary>
        public static Hashtable ReadJsonFile_NR40Cps(string path)
        {
            try
            {
                JObject jObject = new JObject();
                using (StreamReader reader = File.OpenText(path))
                {
                    using (JsonTextReader jsonTextReader = new JsonTextReader(reader))
                    {
                        jObject = (JObject)JToken.ReadFrom(jsonTextReader);
                    }
                }

                Hashtable dic = new Hashtable();

                try
                {
                    // Each GetItem result replaces dic, so every call builds on the table returned
                    // by the one before it.
                    dic = GetItem<NR40_RedioInfo>(dic, "NR40_RedioInfo", jObject);
                    dic = GetItem<NR40_SetRadio>(dic, "NR40_SetRadio", jObject);
                    dic = GetItem<NR40_FuncCtrl>(dic, "NR40_FuncCtrl", jObject);
                    dic = GetItem<NR40_KeyOpt>(dic, "NR40_KeyOpt", jObject);
                    dic = GetItem<List<NR40_OneTouchCall>>(dic, "NR40_OneTouchCall", jObject);
                    dic = GetItem<NR40_MicVox>(dic, "NR40_MicVox", jObject);
                    dic = GetItem<NR40_MenuData>(dic, "NR40_MenuData", jObject);
                    dic = GetItem<NR40_SetUI>(dic, "NR40_SetUI", jObject);
                    dic = GetItem<NR40_IndicateUI>(dic, "NR40_IndicateUI", jObject);
                    dic = GetItem<NR40_CommSetOther>(dic, "NR40_CommSetOther", jObject);
                    dic = GetItem<NR40_AprsParams>(dic, "NR40_AprsParams", jObject);
                    dic = GetItem<NR40_AprsDigit>(dic, "NR40_AprsDigit", jObject);
                    dic = GetItem<NR40_AprsSimulate>(dic, "NR40_AprsSimulate", jObject);
                    dic = GetItem<List<NR40_Zone>>(dic, "NR40_ZoneList", jObject);
                    dic = GetItem<List<NR40_Channel>>(dic, "NR40_ChannelList", jObject);
                    dic = GetItem<NR40_DMRSetting>(dic, "NR40_DMRSetting", jObject);
                    dic = GetItem<List<NR40_EncryptInfo>>(dic, "NR40_EncryptInfoList", jObject);
                    dic = GetItem<List<NR40_RxGroups>>(dic, "NR40_RxGroupsList", jObject);
                    dic = GetItem<NR40_TalkAlias>(dic, "NR40_TalkAlias", jObject);
                    dic = GetItem<NR40_Recode>(dic, "NR40_Recode", jObject);
                    dic = GetItem<NR40_Radio>(dic, "NR40_Radio", jObject);
                    dic = GetItem<List<NR40_DTMFSystem>>(dic, "NR40_DTMFSystemList", jObject);
                    dic = GetItem<List<NR40_DTMFContact>>(dic, "NR40_DTMFContactList", jObject);
                    dic = GetItem<List<NR40_Scan>>(dic, "NR40_ScanList", jObject);
                    dic = GetItem<NR40_SingleWorker>(dic, "NR40_SingleWorker", jObject);
                    dic = GetItem<NR40_Invert>(dic, "NR40_Invert", jObject);
                    dic = GetItem<List<NR40_DigitalSystem>>(dic, "NR40_DigitalSystemList", jObject);
                    dic = GetItem<List<NR40_QuickText>>(dic, "NR40_QuickTextList", jObject);
                    dic = GetItem<List<NR40_DMRContact>>(dic, "NR40_DMRContact", jObject);
                    dic = GetItem<NR40_PowerOption>(dic, "NR40_PowerOption", jObject);
                    dic = GetItem<List<NR40_RadioID>>(dic, "NR40_RadioIDList", jObject);
                    dic = GetItem<List<NR40_5ToneInfo>>(dic, "NR40_Tone5List", jObject);
                    dic = GetItem<List<NR40_2ToneSystem>>(dic, "NR40_Tone2SysList", jObject);
                    dic = GetItem<List<NR40_Roam>>(dic, "NR40_RoamList", jObject);
                    dic = GetItem<StGroupNumberInfo>(dic, "NR40_NewTotalNumInfo", jObject);
                }
                catch (Exception)
                {
                    return null;
                }
                return dic;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Key is cut to at most 32 characters and its UTF-8 bytes become the key, so their byte
        /// count must be a length Rijndael accepts (16, 24 or 32) or setting Key throws. ECB uses
        /// no IV and PKCS7 padding is removed from the result.
        /// </summary>
        public static byte[] Decrypt(byte[] array, string key)
        {
            if (key.Length > 32)
                key = key.Substring(0, 32);

            byte[] bytes = Encoding.UTF8.GetBytes(key);
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            rijndaelManaged.Key = bytes;
            rijndaelManaged.Mode = CipherMode.ECB;
            rijndaelManaged.Padding = PaddingMode.PKCS7;
            return rijndaelManaged.CreateDecryptor().TransformFinalBlock(array, 0, array.Length);
        }

        /// <summary>
        /// 回读后对字节序列的拆分
        /// </summary>
        /// <param name="matrix"></param>
        /// <param name="Length"></param>
        /// <returns></returns>
        public static List<DataStructure> ConvertBytesToDataStructureArray(byte[] matrix, int Length)
        {
            List<DataStructure> dataStructures;
            if (matrix != null)
            {
                List<DataStructure> dataStructures1 = new List<DataStructure>();
                using (BinaryReader binaryReader = new BinaryReader(new MemoryStream(matrix)))
                {
                    // Each record is a 4-byte address, a 4-byte length and Length data bytes; the
                    // count rounds down, so with Length 32 a 130-byte matrix yields 3 records and
                    // its last 10 bytes are ignored.
                    int num = matrix.Length / (Length + 8);
                    for (int i = 0; i < num; i++)
                    {
                        // BitConverter reads in the machine's byte order.
                        uint addr = BitConverter.ToUInt32(binaryReader.ReadBytes(4), 0);
                        uint dataLenght = BitConverter.ToUInt32(binaryReader.ReadBytes(4), 0);
                        DataStructure dataStructure = new DataStructure()
                        {
                            Addr = addr,
                            DataLenght = dataLenght,
                            Data = binaryReader.ReadBytes(Length)
                        };
                        dataStructures1.Add(dataStructure);
                    }
                    dataStructures = dataStructures1;
                }
            }
            else
            {
                // A null matrix returns null, not an empty list.
                dataStructures = null;
            }
            return dataStructures;
        }

    }

}

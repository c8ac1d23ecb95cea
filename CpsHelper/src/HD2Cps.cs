/*
 * Reads a radio's configuration memory over a serial port into a keyed settings table and writes
 * that table back. A full read copies each received section into DataByteArray at an offset looked
 * up from the section name, and HandleReciverEvent then parses the whole buffer into hashTable.
 * Writing checks that the required keys exist and converts the table into per-section byte arrays
 * sent in 1024-byte blocks. A separate path reads or writes only the address-book contacts: it
 * reads a 4-byte count first, then the records, and two flags tell the receive handler which
 * result to parse. Settings can also be loaded from JSON files or saved to a binary image built
 * from the same table.
 */
using CpsHelper.Comm;
using CpsHelper.Spec.HD2;
using CpsHelper.Spec.HD2.Enum;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using static ZentaRo.Utils.SerialOperationStreamUtil;
using ZentaRo.Model.Enum;

namespace CpsHelper.Spec
{
    /// <summary>
    /// Handles the HD2 family. CurrentRadioType (HD2, RT81S or RB48D) decides which sections are
    /// skipped, the progress totals and which extra keys GetAllInfor requires.
    /// </summary>
    public class HD2Cps : RDTP_RRCP_ReadAndWrite
    {
        public HD2Cps()
        {
            CurrentRadioType = "HD2";
        }

        public override async Task<bool> StartHandshake(string pwd)
        {
            // Clears CurrentPageByte before the handshake. The model string is passed with its two
            // trailing spaces exactly as written.
            CurrentPageByte = null;
            return  await StartHandshakeByRadio(pwd, "HD2  ");

        }

        /// <summary>
        /// Buffer for the assembled read. ReadCurrentTypeHandle copies sections into it, and
        /// HandleReciverEvent parses it after a full read. The contact read reallocates it to the
        /// contact byte length.
        /// </summary>
        private byte[] DataByteArray;
        /// <summary>
        /// Sections that RT81S and RB48D skip, matched by enum on read and by integer key on write.
        /// </summary>
        private NewCloneTypeEnum[] ExcludedItems = new NewCloneTypeEnum[]
        {
            NewCloneTypeEnum.vfoChData,
            NewCloneTypeEnum.radioIdList,
            NewCloneTypeEnum.fMData,
            NewCloneTypeEnum.vfoScanData,
            NewCloneTypeEnum.dTMFData,
        };

        public override async Task Read(string com)
        {
            if (serial.SerialOpen(com))
            {

                try
                {
                    // Contact count stored after a full read only when parsing did not provide
                    // one. It equals the upper bound that the contact read accepts.
                    int uSeridAddrBookListCount = 500000;
                    // Total progress steps per model: 84236 for RB48D, 61127 for RT81S, 650000
                    // otherwise.
                    AllStepsLen = CurrentRadioType == "RB48D" ? 84236 : CurrentRadioType=="RT81S"? 61127 :650000;

                    // Same 1065300-byte size as the write and bin-file images, so any section
                    // offset from NewFileAddrReadEnum must fit within it.
                    DataByteArray = new byte[1065300];
                    // Starts from every section value and filters it: RT81S drops the excluded
                    // items, RB48D also drops roamData, and any other type drops only roamData.
                    List<NewCloneTypeEnum> list = Enum.GetValues(typeof(NewCloneTypeEnum)).Cast<NewCloneTypeEnum>().ToList();
                    if (CurrentRadioType == "RT81S")
                    {
                        list = list.FindAll(l => !ExcludedItems.Contains(l));
                    }else if (CurrentRadioType == "RB48D")
                    {
                        list = list.FindAll(l => !ExcludedItems.Contains(l)&&l!= NewCloneTypeEnum.roamData );
                    }
                    else
                    {
                        list = list.FindAll(l => l != NewCloneTypeEnum.roamData);
                    }

                    // Errors and completion both send the finish command. Each section that
                    // arrives is placed into DataByteArray by ReadCurrentTypeHandle.
                    ReadOrWriteErrorHandle = SendFinishHandle;
                    ReadOrWriteCurrentTypeHandle = ReadCurrentTypeHandle;
                    ReadOrWriteFinishHandle = SendFinishHandle;
                    await ReadAllBytes(list);
                    // Added only if not already present, so a count produced by parsing is kept.
                    if (!hashTable.ContainsKey("HD2_AddrBookContactCount"))
                    {
                        hashTable.Add("HD2_AddrBookContactCount" , uSeridAddrBookListCount);
                    }

                    ClosePort();

                }
                catch (Exception e)
                {
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    ClosePort();
                }
            }
            else
            {

                UpdateProgress?.Invoke("Fail", 0, 0);
                ClosePort();
            }
        }

        public override async Task Write(string com)
        {
            if (serial.SerialOpen(com))
            {
                try
                {
                    // Resets the packet counter so numbering for this write starts at zero.
                    serial.packageIndex = 0;
                    Allbytes = new byte[1065300];
                    // A provisional total; it is replaced by the real byte sum before sending
                    // starts.
                    AllStepsLen = CurrentRadioType == "RB48D" ? 84236 : 650000;
                    // Unused positions in the image stay 0xFF.
                    Array.Fill(Allbytes, (byte)0xff);
                    InitFactoryData();

                    // GetAllInfor both validates hashTable and fills MemoryDictionary. False means
                    // a required key was missing or conversion threw, and this is reported as Fail
                    // with progress 1 of 1.
                    if (GetAllInfor())
                    {
                        ReadOrWriteErrorHandle = SendFinishHandle;
                        if (!string.IsNullOrEmpty(CurrentRadioType))
                        {
                            if (CurrentRadioType == "RB48D" || CurrentRadioType == "RT81S")
                            {
                                // MemoryDictionary keys are section numbers, so each excluded enum
                                // is compared by its integer value.
                                MemoryDictionary = MemoryDictionary.Where(l => !ExcludedItems.Any(k => (int)k == l.Key)).ToDictionary(k=>k.Key,k=>k.Value);
                            }
                        }
                        // Progress now counts the bytes actually sent; for example, sections of
                        // 2048 and 100 bytes give 2148.
                        AllStepsLen = MemoryDictionary.Sum(l => l.Value.Length);

                        // Sends every section in blocks of 1024 bytes, then sends the finish
                        // command.
                        await WriteDataByOperationType(MemoryDictionary, 1024);
                        await SendFinishHandle();

                    }
                    else
                    {
                        UpdateProgress?.Invoke("Fail",1,1);

                    }

                }
                catch (Exception e)
                {
                    UpdateProgress?.Invoke("Fail", 0, 0);
                }
                finally
                {
                    ClosePort();
                }
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
            }

        }

        /// <summary>
        /// Section number for the address-book contacts, used by the count read, the contact read
        /// and the contact write.
        /// </summary>
        private int AddrBookContactType = 31;

        /// <summary>
        /// While true, HandleReciverEvent parses Allbytes as contact records instead of as a full
        /// codeplug.
        /// </summary>
        private bool IsReadAddrBookContact = false;

        /// <summary>
        /// While true, HandleReciverEvent parses nothing, because the count is taken directly from
        /// Allbytes by ReadAddrBookContactCount.
        /// </summary>
        private bool IsReadAddrBookContactCount = false;

        /// <summary>
        /// Reads one block of the contact section and takes its first 4 bytes as an Int32 in
        /// BitConverter's native byte order. For example, 0A 00 00 00 gives 10 on a little-endian
        /// machine. All-0xFF bytes mean no count was stored and give 0. A failed read or an
        /// exception also gives 0, and the flag is cleared on both paths.
        /// </summary>
        public async Task<int> ReadAddrBookContactCount()
        {
            int count = 0;
            try
            {
                IsReadAddrBookContactCount = true;
                var isok = await ReadItemBytes(AddrBookContactType, 1);
                IsReadAddrBookContactCount = false;
                if (!isok)
                {
                    return 0;
                }
                var bytesCount = Allbytes.Take(4).ToArray();
                if (bytesCount.All(b => b == 255))
                {
                    count = 0;
                }
                else
                {
                    count = BitConverter.ToInt32(bytesCount, 0);
                }

            }
            catch (Exception e)
            {
                IsReadAddrBookContactCount = false;
                LogsUtil.Error($"ReadAddrBookContactCount:{e.ToString()} ");

            }
            return count;
        }

        public override async Task ReadDataByTypeNum(string Com, int type)
        {
            if (serial.SerialOpen(Com))
            {

                try
                {
                    // Upper bound while the count is read: 4 header bytes plus 500000 records of
                    // 68 bytes, which is 34000004.
                    AllStepsLen = 4 + 500000 * 68;
                    Allbytes = null;
                    int count = await ReadAddrBookContactCount();
                    // A count of 0 or above 500000 means there is nothing to read; it is reported
                    // as Success and the port is closed.
                    if (count == 0 || count > 500000)
                    {
                        UpdateProgress?.Invoke("Success", 1, 1);
                        ClosePort();
                        return;
                    }

                    // Actual length is the 4-byte header plus 68 bytes per contact; for example,
                    // 10 contacts give 684 bytes.
                    AllStepsLen = 4 + count * 68;

                    Allbytes = null;
                    IsReadAddrBookContact = true;
                    // Sized to the exact contact length for this read.
                    DataByteArray = new byte[AllStepsLen];

                    ReadOrWriteErrorHandle = SendFinishHandle;
                    ReadOrWriteFinishHandle = SendFinishHandle;

                    //建立下载通道
                    var result = await ReadItemBytes(AddrBookContactType, AllStepsLen % 1024 == 0 ?  AllStepsLen / 1024 : AllStepsLen / 1024 +1);
                    // The block count passed to ReadItemBytes is the ceiling of AllStepsLen /
                    // 1024; for example, 684 bytes gives 1 block and 2052 gives 3. The flag is
                    // cleared once the read returns.
                    IsReadAddrBookContact = false;
                    if (result)
                    {
                        UpdateProgress?.Invoke("Success", 1, 1);
                    }
                    ClosePort();

                }
                catch (Exception ex)
                {
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    ClosePort();

                }
                finally
                {
                    IsReadAddrBookContact = false;
                    ClosePort();
                }
            }
        }

        public override async Task WriteDataByTypeNum(string Com, byte[] bytes)
        {
            if (serial.SerialOpen(Com))
            {
                try
                {
                    // A null array returns before anything is sent, and the finally block still
                    // closes the port.
                    if (bytes == null)
                    {
                        return;
                    }
                    AllStepsLen = bytes.Length;
                    // Sets write status here because this path does not go through Write.
                    serial.serialStatus = SerialStatus.WRITE;
                    ReadOrWriteErrorHandle = SendFinishHandle;
                    // Only the contact section is sent, under key 31.
                    var tmp = new Dictionary<int, byte[]> { { AddrBookContactType, bytes } };
                    await WriteByOperationType(tmp, 1024);
                    await SendFinishHandle();
                    ClosePort();
                }
                catch (Exception ex)
                {
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    ClosePort();
                }
                finally
                {
                    ClosePort();
                }

            }
        }

        /// <summary>
        /// 每读完一次  得到当前codeplug 类型及字节数据
        /// </summary>
        public async Task ReadCurrentTypeHandle(int type, string typeName, byte[] bytes)
        {
            // Null sections are ignored and leave DataByteArray unchanged.
            if (bytes == null) { return; }
            int startAddr = 0;
            try
            {
                // The offset is the NewFileAddrReadEnum value whose name matches typeName,
                // ignoring case. An unknown name is logged and leaves startAddr at 0.
                startAddr = (int)Enum.Parse(typeof(NewFileAddrReadEnum), typeName, ignoreCase: true);
            }
            catch (Exception e)
            {
                LogsUtil.Error("HA2-NewHandleReciverFeedbackEvent下NewFileAddrReadEnum枚举值不包含" + typeName + " ");
            }
            if (typeName == "outFactotyData")
            {
                var len = bytes.Length;
            }
            Array.Copy(bytes, 0, DataByteArray, startAddr, bytes.Length);
        }

        public async Task SendFinishHandle()
        {
            // Sends command 0x6f with zero address and length, then blocks for 100 ms before
            // returning.
            serial.DataSend(GetStepReadStr(0x6f, 0, 0));
            Task.Delay(100).Wait();
        }

        public override void InitFactoryDataByNewCps()
        {
            // Loads the factory defaults from the JSON file under the application base directory,
            // then sets RadioType to the current model.
            hashTable = GetHA2FactoryData();
            if (!hashTable.ContainsKey("RadioType"))
            {
                hashTable.Add("RadioType" , CurrentRadioType);
            }
            else
            {
                hashTable["RadioType"] = CurrentRadioType;

            }
        }

        private Hashtable GetHA2FactoryData()
        {

            return HD2ReadUtil.ReadJsonFile_HD2Cps(AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/HD2_出厂设置参数.json");
        }

        /// <summary>
        /// An empty path returns false without touching hashTable. A loaded file always has its
        /// RadioType overwritten with the current model.
        /// </summary>
        public override async Task<bool> Open(string filePath)
        {
            try
            {
                if (!string.IsNullOrEmpty(filePath))
                {
                    hashTable = HD2ReadUtil.ReadJsonFile_HD2Cps(filePath);
                    if (!hashTable.ContainsKey("RadioType"))
                    {
                        hashTable.Add("RadioType", CurrentRadioType);
                    }
                    else
                    {
                        hashTable["RadioType"] = CurrentRadioType;

                    }
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        public override bool GenerateBinFile(string filePath)
        {

            try
            {
                // Writes the whole 1065300-byte Allbytes image only when CreateBinFile succeeds.
                if (CreateBinFile())
                {
                    using FileStream fsWrite = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write);
                    //开始写入
                    fsWrite.Write(Allbytes, 0, Allbytes.Length);
                    fsWrite.Close();

                    return true;
                }
                else
                {
                    return false;
                }


            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        public override bool ReadJsonFile(string filePath)
        {
            try
            {
                // A null result leaves hashTable unchanged. Otherwise any earlier commissioning
                // entry is replaced.
                var tuner_read_list = HD2ReadUtil.ReadTunerJsonFileByFilePath(filePath);
                if (tuner_read_list == null) return false;
                if (hashTable.ContainsKey("HD2_CommissioningData"))
                {
                    hashTable.Remove("HD2_CommissioningData");
                }
                hashTable.Add("HD2_CommissioningData",tuner_read_list);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }


        private bool CreateBinFile()
        {
            try
            {
                // Builds a fresh image filled with 0xFF before validating the table.
                Allbytes = new byte[1065300];
                Array.Fill(Allbytes, (byte)0xff);
                InitFactoryData();
                //加载写频数据
                if (GetAllInfor())
                {
                    // Places the ASCII bytes RCDB at offset 0 of the image.
                    byte[] bytearry = Encoding.ASCII.GetBytes("RCDB");
                    Array.Copy(bytearry, 0, Allbytes, 0, bytearry.Length);
                    if (hashTable.ContainsKey("HD2_NOAAData"))
                    {
                        if (hashTable["HD2_NOAAData"] is List<HD2_NOAA> noaaList)
                        {
                            // Scales a deep clone so the stored list keeps its original units. For
                            // example, a Frequency of 162.4 becomes 162400000 in the image, which
                            // is copied to offset 636490.
                            var tmpList = noaaList.TryDeepClone();
                            tmpList.ForEach(l => l.Frequency = l.Frequency * 1000000);
                            var noaa_Allbytes = tmpList.ToByteArrayFromList();
                            if (noaa_Allbytes != null)
                            {
                                Array.Copy(noaa_Allbytes, 0, Allbytes, 636490, noaa_Allbytes.Length);
                            }
                        }
                    }
                    return true;
                }
                return false;

            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;

            }


        }


        private void InitFactoryData()
        {
        }



        public override async Task HandleReciverEvent()
        {
            try
            {
                // Chooses the parse by flag: contact records are merged from Allbytes, a count
                // read parses nothing, and any other read replaces hashTable with the parsed
                // DataByteArray.
                if (IsReadAddrBookContact)
                {
                    HD2ReadUtil.GetAddrBookContacts(hashTable, Allbytes);
                }
                else if (IsReadAddrBookContactCount)
                {

                }
                else
                {
                    hashTable = HD2ReadUtil.GetDataByReadBytes(DataByteArray, CurrentRadioType);
                    if (!hashTable.ContainsKey("RadioType"))
                    {
                        hashTable.Add("RadioType", CurrentRadioType);
                    }
                    else
                    {
                        hashTable["RadioType"] = CurrentRadioType;

                    }
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }



        }

        public override async Task HandleReciverFeedbackEvent(byte[] e)
        {
            try
            {
                await StepHandleReciverFeedbackEvent(e);
            }
            catch (Exception ex)
            {
                // Any failure marks the session finished and resets its status so no further
                // feedback is processed as part of it.
                serial.IsFinish = true;
                serial.serialStatus = SerialStatus.NONE;
                UpdateProgress?.Invoke("Fail", 0, 0);
                LogsUtil.Info(ex.ToString());
            }
           await Task.CompletedTask;
        }

        /// <summary>
        /// Requires 16 common keys. HD2 needs 5 more, covering radio IDs, VFO scan, FM and the two
        /// DTMF entries, and RT81S needs RT81S_RoamData. MemoryDictionary is built only when all
        /// required keys are present, and any exception returns false.
        /// </summary>
        public bool GetAllInfor()
        {
            try
            {
                if (!hashTable.ContainsKey("HD2_ParaData"))
                {
                    return false;
                }
                if (!hashTable.ContainsKey("HD2_SettingData"))
                {
                    return false;
                }
                if (!hashTable.ContainsKey("HD2_ZoneData"))
                {
                    return false;
                }
                if (!hashTable.ContainsKey("HD2_ChannelData"))
                {
                    return false;
                }
                if (!hashTable.ContainsKey("HD2_ScanData"))
                {
                    return false;
                }

                if (!hashTable.ContainsKey("HD2_DMRSettingData"))
                {
                    return false;
                }
                if (!hashTable.ContainsKey("HD2_FavoriteContactData"))
                {
                    return false;
                }
                if (!hashTable.ContainsKey("HD2_RXGroupData"))
                {
                    return false;
                }
                if (!hashTable.ContainsKey("HD2_EncryptNormalData"))
                {
                    return false;
                }

                if (!hashTable.ContainsKey("HD2_EncryptEnhancedData"))
                {
                    return false;
                }

                if (!hashTable.ContainsKey("HD2_EncryptARC4Data"))
                {
                    return false;
                }

                if (!hashTable.ContainsKey("HD2_EncryptAES128Data"))
                {
                    return false;
                }
                if (!hashTable.ContainsKey("HD2_EncryptAES256Data"))
                {
                    return false;
                }

                if (!hashTable.ContainsKey("HD2_QuickTextData"))
                {
                    return false;
                }

                if (!hashTable.ContainsKey("HD2_AlarmData"))
                {
                    return false;
                }

                if (!hashTable.ContainsKey("HD2_OneTouchCallData"))
                {
                    return false;
                }

                if (CurrentRadioType == "HD2")
                {
                    if (!hashTable.ContainsKey("HD2_RadioIdData"))
                    {
                        return false;
                    }
                    if (!hashTable.ContainsKey("HD2_VFOScanData"))
                    {
                        return false;
                    }
                    if (!hashTable.ContainsKey("HD2_FMData"))
                    {
                        return false;
                    }
                    if (!hashTable.ContainsKey("HD2_DTMFSetting"))
                    {
                        return false;
                    }
                    if (!hashTable.ContainsKey("HD2_DTMFData"))
                    {
                        return false;
                    }

                   
                }

                if (CurrentRadioType == "RT81S" && !hashTable.ContainsKey("RT81S_RoamData"))
                {
                    return false;
                }

                MemoryDictionary = HD2WriteUtil.GetWriteBytesByData(hashTable, CurrentRadioType);


            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns a fixed display name and ignores the argument.
        /// </summary>
        public override string GetSpecName(string Spec)
        {
            return "Mivazo HD2";
        }
    }
}

/*
 * Converts between the radio's raw memory image and the typed settings models kept in the static
 * shared hashtable. On a read, Read opens the serial port and registers ReadCurrentTypeHandle as
 * the per-block callback before calling ReadAllBytes; that callback copies each block into
 * DataByteArray, which HandleReciverEvent then slices at fixed offsets into models, scaling hertz
 * to megahertz and turning tone codes into display strings. On a write, Allbytes is filled with
 * 0xFF, InitFactoryData lays down a factory-default copy, and GetAllInfor validates the hashtable
 * models and serializes them back at the same offsets. Write sends selected slices by block
 * number, while CreateBinFile adds a header and extra blocks for a file; Open and ReadJsonFile
 * only load models from JSON into the hashtable.
 */
using CpsHelper.Comm;
using CpsHelper.Spec.SYVENEX5;
using CpsHelper.Spec.SYVENEX5.Enum;
using ZentaRo.Model.Enum;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.Comm;
using ZentaRo.Utils;
using System.Collections;
using System.Text;

namespace CpsHelper.Spec
{
    /// <summary>
    /// Reads and writes the SYVENEX5 memory image. Settings are kept as models in the shared
    /// hashtable, and each block sits at a fixed byte offset.
    /// </summary>
    public class SYVENEX5Cps : RDTP_RRCP_ReadAndWrite
    {
        /// <summary>
        /// Receive buffer for a read, allocated fresh at 16066 bytes on every Read call. Each
        /// incoming block is copied in at its enum-derived offset, and HandleReciverEvent later
        /// slices it at the same offsets. It is null until Read has run.
        /// </summary>
        private byte[] DataByteArray;

        /// <summary>
        /// The radio type is the enum member's name, so it matches the name text of
        /// RadioTypeEnum.SYVENEX5.
        /// </summary>
        public SYVENEX5Cps()
        {
            CurrentRadioType = RadioTypeEnum.SYVENEX5.ToString();
        }

        /// <summary>
        /// Clears CurrentPageByte before the handshake starts, and passes an empty string as the
        /// second argument to StartHandshakeByRadio.
        /// </summary>
        public override async Task<bool> StartHandshake(string pwd)
        {
            CurrentPageByte = null;
            return await StartHandshakeByRadio(pwd, "");
        }

        /// <summary>
        /// Handles only the transfer into DataByteArray; turning those bytes into models is left to
        /// HandleReciverEvent. A port that will not open, or any exception, reports "Fail" with
        /// zero progress and then closes the port.
        /// </summary>
        public override async Task Read(string com)
        {
            var serialOpenSuc = serial.SerialOpen(com);
            if (serialOpenSuc)
            {
                try
                {
                    // AllStepsLen is set to the same 16066 as the buffer, and the buffer is large
                    // enough for the highest read slice, the alarm block that ends at 10067 + 34 =
                    // 10101.
                    DataByteArray = new byte[16066];
                    AllStepsLen = 16066;
                    // The full list of NewCloneTypeEnum values is passed to ReadAllBytes.
                    var enumArr = Enum.GetValues(typeof(NewCloneTypeEnum)).Cast<NewCloneTypeEnum>().ToList();
                    // The error and finish handlers are the same SendFinishHandle, so both paths
                    // send the same closing step to the radio.
                    ReadOrWriteErrorHandle = SendFinishHandle;
                    ReadOrWriteCurrentTypeHandle = ReadCurrentTypeHandle;
                    ReadOrWriteFinishHandle = SendFinishHandle;
                    await ReadAllBytes(enumArr);
                    // The port is closed on the success path as well; the catch block below closes
                    // it again after reporting failure.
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

        /// <summary>
        /// Builds the image in Allbytes and sends it as numbered blocks. If the port will not open,
        /// only "Fail" is reported. If GetAllInfor rejects the data, "Fail" is reported with 1,1
        /// and nothing is sent.
        /// </summary>
        public override async Task Write(string com)
        {
            var serialOpenSuc = serial.SerialOpen(com);
            if (serialOpenSuc)
            {
                try
                {
                    // The package counter and the serial status are reset to the write state
                    // before any block goes out, so a previous operation's counters do not carry
                    // over.
                    serial.packageIndex = 0;
                    serial.serialStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialStatus.写;
                    // 14434 bytes is enough for the highest slice sent below, block 17, which ends
                    // at 12183 + 2000 = 14183.
                    Allbytes = new byte[14434];
                    AllStepsLen = 11981;
                    // The 0xFF fill means any byte that no model or default overwrites is sent as
                    // 0xFF.
                    Allbytes.AsSpan().Fill(0xFF);
                    // InitFactoryData must run before GetAllInfor. It fills the 12183-and-up
                    // region that block 17 sends, and it reads SaleArea from the ParaData model
                    // already in the hashtable.
                    InitFactoryData();
                    // GetAllInfor returns false when any of its seven required hashtable keys is
                    // missing or serialization throws. In that case no block is written.
                    var getSuccess = GetAllInfor();
                    if (getSuccess)
                    {
                        ReadOrWriteErrorHandle = SendFinishHandle;
                        // Each key is a block number and each value is a copy of the Allbytes
                        // slice at that block's fixed offset. For example, block 8 covers bytes
                        // 1363 through 9812 (8450 bytes), the channel table, which is the same
                        // range HandleReciverEvent reads channels from.
                        var dic = new Dictionary<int, byte[]>();
                        dic.Add(3, Allbytes.Skip(14).Take(68).ToArray());
                        dic.Add(6, Allbytes.Skip(116).Take(77).ToArray());
                        dic.Add(7, Allbytes.Skip(193).Take(1170).ToArray());
                        dic.Add(8, Allbytes.Skip(1363).Take(8450).ToArray());
                        dic.Add(11, Allbytes.Skip(9881).Take(156).ToArray());
                        dic.Add(12, Allbytes.Skip(10037).Take(30).ToArray());
                        dic.Add(13, Allbytes.Skip(10067).Take(34).ToArray());
                        // Block 17 carries the factory-default region built by InitFactoryData:
                        // settings at 12183, then zones, channels, scans, VFO, alarms and NOAA up
                        // to the 2000-byte limit.
                        dic.Add(17, Allbytes.Skip(12183).Take(2000).ToArray());
                        // The slices are handed to WriteByOperationType together with 1024. The
                        // closing step is sent only after that call completes.
                        await WriteByOperationType(dic, 1024);
                        await SendFinishHandle();
                        ClosePort();
                    }
                    else
                    {
                        UpdateProgress?.Invoke("Fail", 1, 1);
                        ClosePort();
                    }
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
            }
        }

        /// <summary>
        /// The block name is parsed case-insensitively as NewFileAddrReadEnum, and its numeric
        /// value is used as the byte offset into DataByteArray. For example, a name whose enum
        /// value is 116 lands at DataByteArray[116]. An unknown name, or a block that would run
        /// past the 16066-byte buffer, throws. That error is logged and the block is dropped while
        /// the read continues.
        /// </summary>
        public async Task ReadCurrentTypeHandle(int type, string typeName, byte[] bytes)
        {
            var typeAdrr = 0;
            try
            {
                typeAdrr = (int)Enum.Parse(typeof(NewFileAddrReadEnum), typeName, true);
                Array.Copy(bytes, 0, DataByteArray, typeAdrr, bytes.Length);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"HA2-NewHandleReciverFeedbackEvent下NewFileAddrReadEnum枚举值不包含{typeName} ");
            }
        }

        /// <summary>
        /// Sends step 111 with zero arguments, built by GetStepReadStr. It then blocks the calling
        /// thread for 100 ms with Wait rather than awaiting, so the method returns only after the
        /// pause.
        /// </summary>
        public async Task SendFinishHandle()
        {
            this.serial.DataSend(this.GetStepReadStr(111, 0, 0));
            Task.Delay(100).Wait();
        }

        /// <summary>
        /// Replaces the whole shared hashtable with the factory JSON contents, so any models loaded
        /// before are discarded.
        /// </summary>
        public override void InitFactoryDataByNewCps()
        {
            hashTable = GetHA2FactoryData();
        }

        private Hashtable GetHA2FactoryData()
        {
            // The path is built from the application base directory. InitFactoryData calls this
            // method again to get its own copy of the factory models.
            return SYVENEX5ReadUtil.ReadJsonFile_SYVENEX5Cps(AppDomain.CurrentDomain.BaseDirectory + $"/Assets/Resource/FactoryData/SYVENEX5_出厂设置参数.json");
        }
        /// <summary>
        /// 打开文件
        /// </summary>
        public override async Task<bool> Open(string filePath)
        {
            try
            {
                // An empty or null path returns false and leaves the hashtable untouched.
                // Otherwise the shared hashtable is replaced wholesale by the file's contents, and
                // any exception is logged and returns false.
                if (!string.IsNullOrEmpty(filePath))
                {
                    CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable = SYVENEX5ReadUtil.ReadJsonFile_SYVENEX5Cps(filePath);
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (System.Exception Expr_1B)
            {
                LogsUtil.Info(Expr_1B.ToString());
                return false;
            }
        }

        public override bool GenerateBinFile(string filePath)
        {
            try
            {
                // The image is built in Allbytes (18200 bytes) before the file is opened, so a
                // failed build never touches the file.
                var createFile = CreateBinFile();
                if (createFile)
                {
                    // OpenOrCreate writes from the start of an existing file without truncating
                    // it, so only the first Allbytes.Length bytes of that file are replaced.
                    using (FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        fs.Write(Allbytes, 0, Allbytes.Length);
                        fs.Close();
                    }

                    return true;
                }

            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());

            }
            // Returns false both when CreateBinFile fails and when opening or writing the file
            // throws.
            return false;
        }
        /// <summary>
        /// 读取json文件
        /// </summary>
        public override bool ReadJsonFile(string filePath)
        {
            try
            {
                // A null model returns false and leaves the hashtable as it was.
                var model = CpsHelper.Spec.SYVENEX5.SYVENEX5ReadUtil.ReadTunerJsonFileByFilePath(filePath);
                if(model== null)
                {
                    return false;
                }
                // Hashtable.Add throws on an existing key, so any previous tuner model is removed
                // first. This makes the call a replace rather than a failure.
                if (CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey(SendOrWriteConstEnum.SYVENEX5_CommissioningData.ToString()))
                {
                    CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.Remove(SendOrWriteConstEnum.SYVENEX5_CommissioningData.ToString());
                }
                CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.Add(SendOrWriteConstEnum.SYVENEX5_CommissioningData.ToString(), model);
                return true;

            }
            catch (System.Exception Expr_1B)
            {
                LogsUtil.Info(Expr_1B.ToString());
                return false;
            }
        }
        /// <summary>
        /// 创建bin文件
        /// </summary>
        private bool CreateBinFile()
        {
            try
            {
                // This buffer is larger than the 14434 used by Write because the tuner block is
                // placed at 16066, past everything the radio transfer covers.
                Allbytes = new byte[18200];
                Allbytes.AsSpan().Fill(0xFF);
                InitFactoryData();
                // The header, NOAA table, tuner block and zeroed range below are added only after
                // GetAllInfor has succeeded. A failed GetAllInfor returns false with no header
                // written.
                var getSuccess = GetAllInfor();
                if (getSuccess)
                {
                    // The four ASCII letters "RCDB" occupy bytes 0 to 3. The first model block, at
                    // 14, leaves bytes 4 to 13 as 0xFF.
                    var name = Encoding.ASCII.GetBytes("RCDB");
                    Array.Copy(name, 0, Allbytes, 0, name.Length);
                    if (CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey(SendOrWriteConstEnum.SYVENEX5_NOAAData.ToString()))
                    {
                        var noaData = CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable[SendOrWriteConstEnum.SYVENEX5_NOAAData.ToString()] as List<SYVENEX5_NOAA>;
                        if (noaData != null)
                        {
                            // The hashtable NOAA list is deep-cloned so that scaling to hertz does
                            // not change the models the caller still holds in megahertz. A stored
                            // 162 becomes 162000000 in the clone only.
                            var detailLst = noaData.TryDeepClone();
                            detailLst.ForEach(l => { l.Frequency = l.Frequency * 1000000; });
                            var buf = ByteFieldHelper.ToByteArrayFromList(detailLst);
                            if (buf != null)
                            {
                                // This copy of the NOAA table goes at 10101, right after the alarm
                                // block. It is separate from the factory NOAA copy at 13754.
                                Array.Copy(buf, 0, Allbytes, 10101, buf.Length);
                            }
                        }
                    }
                    if (CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey(SendOrWriteConstEnum.SYVENEX5_CommissioningData.ToString()))
                    {
                        // A missing or wrongly typed tuner entry yields null from the as-cast, and
                        // a null result from ToByteArrayByModel is skipped.
                        var commissionModel = CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable[SendOrWriteConstEnum.SYVENEX5_CommissioningData.ToString()] as SYVENEX5_TunerModel;
                        var buf = ByteFieldHelper.ToByteArrayByModel<SYVENEX5_TunerModel>(commissionModel);
                        if (buf != null)
                        {
                            Array.Copy(buf, 0, Allbytes, 16066, buf.Length);
                        }
                    }
                    // A new byte array is zero-filled, so this overwrites the 0xFF fill with 62
                    // zero bytes from 11161 through 11222.
                    var bitSetting = new byte[62];
                    Array.Copy(bitSetting, 0, Allbytes, 11161, bitSetting.Length);
                    return true;

                }

            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());

            }
            return false;
        }

        /// <summary>
        /// Fills the factory-default region of Allbytes, from 12183 upward, from a fresh load of
        /// the factory JSON. Models taken straight from that load are adjusted in place, while
        /// channel and NOAA lists are deep-cloned before scaling. Any exception is only logged, so
        /// whatever was copied before it stays and the remaining bytes keep their 0xFF fill.
        /// </summary>
        private void InitFactoryData()
        {
            try
            {
                var factoryData = GetHA2FactoryData();
                // The Hashtable indexer yields null for a missing key, so paraData is null when no
                // ParaData model is loaded. In that case the US channel list is used below.
                SYVENEX5_Para paraData = RDTP_RRCP_ReadAndWrite.hashTable[SendOrWriteConstEnum.SYVENEX5_ParaData.ToString()] as SYVENEX5_Para;
                // 出厂设置写数据
                if (factoryData.ContainsKey(SendOrWriteConstEnum.SYVENEX5_SettingData.ToString()))
                {
                    var settingData = factoryData[SendOrWriteConstEnum.SYVENEX5_SettingData.ToString()] as SYVENEX5_Setting;
                    if (settingData != null)
                    {
                        settingData.Pwd_Write = settingData.Pwd_Read;
                        // BandSelection 2 becomes index 3 and every other value passes through
                        // unchanged. BandIndex is 1 for selections 1 and 3, so selection 3 gives
                        // (3,1) and selection 2 gives (3,0).
                        settingData.BandSelectionIndex = settingData.BandSelection == 2 ? 3 : settingData.BandSelection;
                        settingData.BandIndex = settingData.BandSelection == 3 || settingData.BandSelection == 1 ? 1 : 0;
                        // A null zone becomes 0xfff, and any value is masked to its low 12 bits,
                        // so 0x1005 is stored as 0x005.
                        settingData.BandA_SpecifyZone = (settingData.BandA_SpecifyZone ?? 0xfff) & 0xfff;
                        settingData.BandA_ChannelType = 0;
                        settingData.BandB_ChannelType = 0;
                    }
                    var settingBuf = ByteFieldHelper.ToByteArrayByModel(settingData);
                    if (settingBuf != null)
                    {
                        Array.Copy(settingBuf, 0, Allbytes, 12183, settingBuf.Length);
                    }
                }
                if (factoryData.ContainsKey(SendOrWriteConstEnum.SYVENEX5_ZoneData.ToString()))
                {
                    var zoneData = factoryData[SendOrWriteConstEnum.SYVENEX5_ZoneData.ToString()] as List<SYVENEX5_Zone>;
                    if (zoneData != null)
                    {
                        // Only the first two zones are serialized, with 0x120 as the second
                        // argument to ToByteArrayFromList.
                        var dataLst = zoneData.Take(2).ToList();
                        var zoneBuf = ByteFieldHelper.ToByteArrayFromList(dataLst, 0x120);
                        //数据长度
                        Allbytes[12260] = (byte)zoneData.Count;
                        if (zoneBuf != null)
                        {
                            Array.Copy(zoneBuf, 0, Allbytes, 12262, zoneBuf.Length);
                        }
                    }

                }
                if (factoryData.ContainsKey(SendOrWriteConstEnum.SYVENEX5_ChannelData.ToString()))
                {
                    // The US channel list is the default, and it is swapped for the EU list only
                    // when paraData exists with SaleArea 2.
                    var chData = factoryData[SendOrWriteConstEnum.SYVENEX5_USChannelData.ToString()] as List<SYVENEX5_Channel>;
                    if (paraData != null)
                    {
                        if (paraData.SaleArea == 2)
                        {
                            chData = factoryData[SendOrWriteConstEnum.SYVENEX5_EUChannelData.ToString()] as List<SYVENEX5_Channel>;
                        }
                    }
                    if (chData != null)
                    {
                        // The clone keeps the factory models in megahertz while the copy is scaled
                        // to hertz, so 145.5 becomes 145500000.
                        var list = chData.ToList().TryDeepClone();
                        list.ForEach(l =>
                        {
                            l.ReciverFre = l.ReciverFre * 1000000;
                            l.LaunchFre = l.LaunchFre * 1000000;
                            //接收类型
                            l.ReciverValueType = string.IsNullOrEmpty(l.ReciverValueIndex) || !l.ReciverValueIndex.StartsWith("D") ? string.IsNullOrEmpty(l.ReciverValueIndex) || l.ReciverValueIndex == "0" ? 0 : 1 : l.ReciverValueIndex.EndsWith("N") ? 2 : 3;
                            //发射类型
                            l.LaunchValueType = string.IsNullOrEmpty(l.LaunchValueIndex) || !l.LaunchValueIndex.StartsWith("D") ? string.IsNullOrEmpty(l.LaunchValueIndex) || l.LaunchValueIndex == "0" ? 0 : 1 : l.LaunchValueIndex.EndsWith("N") ? 2 : 3;
                            //松静噪
                            if (double.TryParse((l.ReciverValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "")) ?? "", out var v1))
                            {
                                l.RxValue = l.ReciverValueType > 1 ? Convert.ToInt32((v1.ToString()), 8) : Convert.ToInt32(v1 * 10);
                            }
                            if (double.TryParse((l.LaunchValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "")) ?? "", out var v2))
                            {
                                l.TxValue = l.LaunchValueType > 1 ? Convert.ToInt32((v2.ToString()), 8) : Convert.ToInt32(v2 * 10);
                            }
                        });
                        // Channel numbers are rewritten to list positions, 0 to n-1, regardless of
                        // what the JSON held.
                        for (int i = 0; i < list.Count; i++)
                        {
                            list[i].ChNum = i;
                        }
                        var buf = ByteFieldHelper.ToByteArrayFromList<SYVENEX5_Channel>(list, 930);
                        // The count byte at 12550 precedes the channel records at 12552, and 930
                        // is passed as the second argument to ToByteArrayFromList.
                        Allbytes[12550] = (byte)list.Count;
                        if (buf != null)
                        {
                            Array.Copy(buf, 0, Allbytes, 12552, buf.Length);
                        }
                    }
                }
                if (factoryData.ContainsKey(SendOrWriteConstEnum.SYVENEX5_ScanData.ToString()))
                {
                    var scanData = factoryData[SendOrWriteConstEnum.SYVENEX5_ScanData.ToString()] as List<SYVENEX5_Scan>;
                    if (scanData != null)
                    {
                        if (paraData != null)
                        {
                            if (paraData.SaleArea == 2)
                            {
                                // For SaleArea 2, each scan list is cut to its first 16 channels
                                // and ChannelsNum is set to the new count. A scan with 20 channels
                                // ends with 16.
                                scanData.ForEach(l =>
                                {
                                    l.Channels = l.Channels.Take(16).ToList();
                                    l.ChannelsNum = l.Channels.Count;
                                });
                            }
                        }
                        var buf = ByteFieldHelper.ToByteArrayFromList(scanData, 152);
                        if (buf != null)
                        {
                            Array.Copy(buf, 0, Allbytes, 13546, buf.Length);
                        }
                    }
                }
                if (factoryData.ContainsKey(SendOrWriteConstEnum.SYVENEX5_VFOScanData.ToString()))
                {
                    var vfoData = factoryData[SendOrWriteConstEnum.SYVENEX5_VFOScanData.ToString()] as List<SYVENEX5_VFOScan>;
                    if (vfoData != null)
                    {
                        var buf = ByteFieldHelper.ToByteArrayFromList(vfoData, 24);
                        //需要置为1才能读到
                        Allbytes[13698] = Convert.ToByte(1);
                        if (buf != null)
                        {
                            Array.Copy(buf, 0, Allbytes, 13700, buf.Length);
                        }
                    }
                }
                if (factoryData.ContainsKey(SendOrWriteConstEnum.SYVENEX5_EmerData.ToString()))
                {
                    // This entry holds the alarm list despite the local name. The alarm records go
                    // at 13724.
                    var vfoData = factoryData[SendOrWriteConstEnum.SYVENEX5_EmerData.ToString()] as List<SYVENEX5_Alarm>;
                    if (vfoData != null)
                    {
                        var buf = ByteFieldHelper.ToByteArrayFromList(vfoData, 30);
                        if (buf != null)
                        {
                            Array.Copy(buf, 0, Allbytes, 13724, buf.Length);
                        }
                    }
                }
                if (factoryData.ContainsKey(SendOrWriteConstEnum.SYVENEX5_NOAAData.ToString()))
                {
                    var model = factoryData[SendOrWriteConstEnum.SYVENEX5_NOAAData.ToString()] as List<SYVENEX5_NOAA>;
                    if (model != null)
                    {
                        // The factory NOAA list is cloned and scaled to hertz, as in
                        // CreateBinFile, but placed at 13754 with 264 as the second argument.
                        var detailLst = model.TryDeepClone();
                        detailLst.ForEach(l => { l.Frequency = l.Frequency * 1000000; });
                        var buf = ByteFieldHelper.ToByteArrayFromList(detailLst, 264);
                        if (buf != null)
                        {
                            Array.Copy(buf, 0, Allbytes, 13754, buf.Length);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }

        /// <summary>
        /// Turns DataByteArray into models and rebuilds the shared hashtable from them, using the
        /// same offsets that GetAllInfor writes to. The table is cleared first, so an exception
        /// partway leaves it holding only the entries added before the failure; the exception is
        /// logged and not rethrown.
        /// </summary>
        public override async Task HandleReciverEvent()
        {
            try
            {
                // 清空哈希表
                CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.Clear();
                // The parameter block is read as 78 bytes from offset 14, while Write sends 68
                // bytes from the same offset as block 3.
                var syveNex5_参数设置 = DataByteArray.Skip(14).Take(78).ToArray();
                {
                    var data = ByteFieldHelper.FromByteArray<SYVENEX5_Para>(syveNex5_参数设置);

                    // Fixed-width string fields come back padded with NUL characters, which are
                    // stripped here for display and for GetSpecName.
                    data.MachineCode = data.MachineCode?.Replace("\0", "");
                    // The range is shown and written back (GetAllInfor) in megahertz.
                    data.FrequencyStart = data.Freq_Start / 1000000;
                    data.FrequencyEnd = data.Freq_End / 1000000;
                    //V1.37
                    data.HardwareVersionStr = $"V" +
                        DataConvertUtil.BytesToStr(data.HardwareVersion, 0, 1) + "." +
                        DataConvertUtil.BytesToStr(data.HardwareVersion, 1, 1);

                    data.SoftwareVersion = $"V{Convert.ToInt32(data.SoftwareVer[0])}.{Convert.ToInt32(data.SoftwareVer[1]).ToString().PadLeft(2, '0')}.{Convert.ToInt32(data.SoftwareVer[2]).ToString().PadLeft(2, '0')}.{Convert.ToInt32(data.SoftwareVer[3]).ToString().PadLeft(3, '0')}";
                    CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.Add(SendOrWriteConstEnum.SYVENEX5_ParaData.ToString(), data);
                }
                var syveNex5_设置 = DataByteArray.Skip(116).Take(77).ToArray();
                {
                    var data = ByteFieldHelper.FromByteArray<SYVENEX5_Setting>(syveNex5_设置);

                    if (data != null)
                    {
                        // The NUL padding is stripped from the password, and a null password
                        // becomes an empty string.
                        data.Pwd_Read = data.Pwd_Read?.Replace("\0", "") ?? "";
                        // This undoes the mapping in GetAllInfor. Index 3 with band 0 gives
                        // selection 2, index 3 with band 1 gives 3, index 2 gives 1, and anything
                        // else gives 0. Writing selection 1 stores (2,1), which reads back as 1.
                        if (data.BandSelectionIndex == 3 && data.BandIndex == 0)
                        {
                            data.BandSelection = 2;
                        }
                        else if (data.BandSelectionIndex == 3 && data.BandIndex == 1)
                        {
                            data.BandSelection = 3;
                        }
                        else if (data.BandSelectionIndex == 2)
                        {
                            data.BandSelection = 1;
                        }
                        else
                        {
                            data.BandSelection = 0;
                        }
                        data.PTTIDStr = $"{data.PTTID}";
                    }

                    // The setting model is stored even when deserialization returned null.
                    // GetAllInfor then finds the key, but its as-cast yields null and the setting
                    // block is skipped.
                    CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.Add(SendOrWriteConstEnum.SYVENEX5_SettingData.ToString(), data);
                }
                var syveNex5_区域 = DataByteArray.Skip(193).Take(1170).ToArray();
                {
                    var list = ByteFieldHelper.ToListFromByteArray<SYVENEX5_Zone>(syveNex5_区域);
                    for (int i = 0; i < list.Count; i++)
                    {
                        var it = list[i];
                        it.AreaSheetIndex = i;
                        // Each zone's fixed-size channel array is cut to its stored count, so a
                        // count of 3 keeps the first three entries and a null count leaves an
                        // empty list.
                        it.AreaChannelList = it.AreaChannelList.Take(it.AreaChannelCount ?? 0).ToList();
                    }
                    CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.Add(SendOrWriteConstEnum.SYVENEX5_ZoneData.ToString(), list);
                }

                // 信道数据
                List<SYVENEX5_Channel> chData = null;
                List<SYVENEX5_Scan> scanData = null;
                List<SYVENEX5_VFOScan> vfoData = null;
                List<SYVENEX5_Alarm> alarmData = null;

                {
                    var syveNex5_信道 = DataByteArray.Skip(1363).Take(8450).ToArray();
                    chData = ByteFieldHelper.ToListFromByteArray<SYVENEX5_Channel>(syveNex5_信道);
                }

                {
                    var syveNex5_扫描 = DataByteArray.Skip(9881).Take(156).ToArray();
                    scanData = ByteFieldHelper.ToListFromByteArray<SYVENEX5_Scan>(syveNex5_扫描);
                    for (int i = 0; i < scanData.Count; i++)
                    {
                        var it = scanData[i];
                        it.ScanSheetIndex = i;
                        // Each scan's channel array is cut to ChannelsNum, the same way zones are
                        // trimmed.
                        it.Channels = it.Channels.Take(it.ChannelsNum).ToList();
                    }
                }
                {

                    var syveNex5_VFO = DataByteArray.Skip(10037).Take(30).ToArray();
                    vfoData = ByteFieldHelper.ToListFromByteArray<SYVENEX5_VFOScan>(syveNex5_VFO);
                    for (int i = 0; i < vfoData.Count; i++)
                    {
                        var it = vfoData[i];
                        it.ScanSheetIndex = i;
                        // The VFO limits are scaled from hertz to megahertz and formatted with
                        // five decimals, so 144000000 shows as "144.00000". GetAllInfor multiplies
                        // a clone back up on write.
                        it.VHFFreq_Start = it.VHFFreq_Start / 1000000;
                        it.VHFFreq_StartStr = string.Format("{0:F5}", it.VHFFreq_Start);
                        it.VHFFreq_End = it.VHFFreq_End / 1000000;
                        it.VHFFreq_EndStr = string.Format("{0:F5}", it.VHFFreq_End);
                    }
                }

                {
                    var syveNex5_警报 = DataByteArray.Skip(10067).Take(34).ToArray();
                    alarmData = ByteFieldHelper.ToListFromByteArray<SYVENEX5_Alarm>(syveNex5_警报);
                    for (int i = 0; i < alarmData.Count; i++)
                    {
                        alarmData[i].AlarmSheetIndex = i;
                    }
                }

                // Channels are post-processed only after the scan, VFO and alarm lists have been
                // built, and all four lists are added to the table together below.
                for (int i = 0; i < chData.Count; i++)
                {
                    var it = chData[i];
                    it.ChannelSheetIndex = i;
                    // Frequencies are stored in the model in megahertz; the write path multiplies
                    // a deep clone back to hertz.
                    it.ReciverFre = it.ReciverFre / 1000000;
                    it.LaunchFre = it.LaunchFre / 1000000;
                    it.ReciverFreStr = string.Format("{0:F5}", it.ReciverFre);
                    it.LaunchFreStr = string.Format("{0:F5}", it.LaunchFre);
                    // The int pattern matches only when a value is present, so a null RxValue
                    // leaves ReciverValueIndex as it was.
                    switch (it.RxValue)
                    {
                        case int rx:
                            {
                                // This is the inverse of the write encoding. Type 0 shows "0",
                                // type 1 shows the value divided by 10 (885 becomes "88.5"), and
                                // types 2 and 3 show "D" plus three octal digits plus "N" or "I"
                                // (19 becomes "D023N").
                                it.ReciverValueIndex = 0 == it.ReciverValueType
                                ? "0"
                                : it.ReciverValueType == 1 ? (Convert.ToDecimal(rx) / 10).ToString() : "D" + Convert.ToString(rx, 8).PadLeft(3, '0') + (it.ReciverValueType == 2 ? "N" : "I");
                                break;
                            }
                    }
                    switch (it.TxValue)
                    {
                        case int tx:
                            {
                                it.LaunchValueIndex = 0 == it.LaunchValueType
                                    ? "0"
                                    : it.LaunchValueType == 1 ? (Convert.ToDecimal(tx) / 10).ToString() : "D" + Convert.ToString(tx, 8).PadLeft(3, '0') + (it.LaunchValueType == 2 ? "N" : "I");
                                break;
                            }
                    }

                    // A disabled scramble is shown as 0xff. GetAllInfor treats 0xff as disabled
                    // and stores 0 with the flag cleared.
                    it.ScrambleFreq = it.IsScrambleEnable ? it.ScrambleFreq : 0xff;
                }
                // If anything above throws, none of these four keys are added, and GetAllInfor
                // then returns false because it needs all of them.
                CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.Add(SendOrWriteConstEnum.SYVENEX5_ChannelData.ToString(), chData);
                CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.Add(SendOrWriteConstEnum.SYVENEX5_ScanData.ToString(), scanData);
                CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.Add(SendOrWriteConstEnum.SYVENEX5_VFOScanData.ToString(), vfoData);
                CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.Add(SendOrWriteConstEnum.SYVENEX5_EmerData.ToString(), alarmData);
            }
            catch (System.Exception Expr_1B)
            {
                LogsUtil.Info(Expr_1B.ToString());
            }
        }

        /// <summary>
        /// Forwards each received packet to StepHandleReciverFeedbackEvent. Any exception ends the
        /// operation: it marks the serial transfer finished, resets the status to None, reports
        /// "Fail" and logs the error.
        /// </summary>
        public override async Task HandleReciverFeedbackEvent(byte[] e)
        {
            try
            {
                await StepHandleReciverFeedbackEvent(e);
            }
            catch (Exception exc)
            {
                serial.IsFinish = true;
                //读取失败
                serial.serialStatus = SerialOperationStreamUtil.SerialStatus.None;
                UpdateProgress?.Invoke("Fail", 0, 0);
                LogsUtil.Info(exc.ToString());
            }
            await Task.CompletedTask;
        }
        #region  获取所有信息
        /// <summary>
        /// Serializes the seven required hashtable models into Allbytes at the read offsets,
        /// repairing channel references along the way. Parameter, zone, setting, scan and alarm
        /// models are changed in place, while channel and VFO lists are deep-cloned before scaling
        /// so the table keeps megahertz values. It returns false if a key is missing or any step
        /// throws, in which case Allbytes may already be partly written.
        /// </summary>
        public bool GetAllInfor()
        {
            try
            {
                if (!RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey(SendOrWriteConstEnum.SYVENEX5_ParaData.ToString())
                    || !RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey(SendOrWriteConstEnum.SYVENEX5_SettingData.ToString())
                    || !RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey(SendOrWriteConstEnum.SYVENEX5_ZoneData.ToString())
                    || !RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey(SendOrWriteConstEnum.SYVENEX5_ChannelData.ToString())
                    || !RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey(SendOrWriteConstEnum.SYVENEX5_ScanData.ToString())
                    || !RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey(SendOrWriteConstEnum.SYVENEX5_VFOScanData.ToString())
                    || !RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey(SendOrWriteConstEnum.SYVENEX5_EmerData.ToString()))
                {
                    // A missing key returns false before any byte of Allbytes is touched.
                    return false;
                }
                //Para参数设置
                {
                    SYVENEX5_Para model = RDTP_RRCP_ReadAndWrite.hashTable[SendOrWriteConstEnum.SYVENEX5_ParaData.ToString()] as SYVENEX5_Para;
                    if (model != null)
                    {
                        // The megahertz fields shown to the user are multiplied into the hertz
                        // fields that are serialized, so 136 becomes 136000000.
                        model.Freq_Start = model.FrequencyStart * 1000000;
                        model.Freq_End = model.FrequencyEnd * 1000000;
                        if (model.HardwareVersion == null)
                        {
                            model.HardwareVersion = new byte[2];
                        }
                        if (!string.IsNullOrEmpty(model.HardwareVersionStr))
                        {
                            // "V" and "." are removed and the remaining characters are copied as
                            // ASCII, at most two of them. "V1.3" becomes the bytes '1' and '3',
                            // and "V1.37" is cut to '1' and '3' as well.
                            var hardVerionStr = Encoding.ASCII.GetBytes(model.HardwareVersionStr.Replace("V", "").Replace(".", ""));

                            Array.Copy(hardVerionStr, 0, model.HardwareVersion, 0, hardVerionStr.Length >= 2 ? 2 : hardVerionStr.Length);
                        }
                        var buf = ByteFieldHelper.ToByteArrayByModel<SYVENEX5_Para>(model);
                        if (buf != null)
                        {
                            Array.Copy(buf, 0, Allbytes, 14, buf.Length);
                        }
                    }
                }
                //信道数据
                List<SYVENEX5_Channel> chData = RDTP_RRCP_ReadAndWrite.hashTable[SendOrWriteConstEnum.SYVENEX5_ChannelData.ToString()] as List<SYVENEX5_Channel>;
                //Zone区域设置
                var zoneData = RDTP_RRCP_ReadAndWrite.hashTable[SendOrWriteConstEnum.SYVENEX5_ZoneData.ToString()] as List<SYVENEX5_Zone>;
                {
                    // Zones, settings, scans and alarms are all checked against the ChNum values
                    // in chData, which is fetched first for that reason.
                    if (zoneData != null)
                    {
                        int index = 0;
                        foreach (var it in zoneData)
                        {
                            it.AreaNum = index;
                            // A zone keeps only the channel numbers that exist in chData, so [2,
                            // 7, 40] with channels 0 to 9 becomes [2, 7] with a count of 2. When
                            // none match, the zone gets the first channel alone. When chData is
                            // empty, the zone is left unchanged.
                            if (chData != null && it.AreaChannelList != null && chData.Any(l => it.AreaChannelList.Any(k => k.Equals(l.ChNum))))
                            {
                                var lst = it.AreaChannelList.FindAll(k => chData.Any(l => l.ChNum.Equals(k)));
                                it.AreaChannelCount = lst.Count;
                                it.AreaChannelList = lst;
                            }
                            else if (chData != null && chData.Any())
                            {
                                it.AreaChannelCount = 1;
                                it.AreaChannelList = new List<int> { chData.First().ChNum ?? 0 };
                            }
                            index++;
                        }
                        var buf = ByteFieldHelper.ToByteArrayFromList(zoneData);
                        if (buf != null)
                        {
                            Array.Copy(buf, 0, Allbytes, 193, buf.Length);
                        }
                    }
                }

                //基本设置
                SYVENEX5_Setting settingsData = RDTP_RRCP_ReadAndWrite.hashTable[SendOrWriteConstEnum.SYVENEX5_SettingData.ToString()] as SYVENEX5_Setting;
                if (settingsData != null)
                {
                    // The write password is always set equal to the read password before
                    // serializing.
                    settingsData.Pwd_Write = settingsData.Pwd_Read;
                    // Selection 1 maps to index 2, selections 2 and 3 map to index 3, and any
                    // other value maps to index 1. BandIndex is 1 for selections 1 and 3, and
                    // HandleReciverEvent reverses this mapping.
                    settingsData.BandSelectionIndex = settingsData.BandSelection == 1 ? 2 : settingsData.BandSelection == 2 || settingsData.BandSelection == 3 ? 3 : 1;
                    settingsData.BandIndex = settingsData.BandSelection == 1 || settingsData.BandSelection == 3 ? 1 : 0;
                    settingsData.BandA_SpecifyZone = (settingsData.BandA_SpecifyZone ?? 0xfff) & 0xfff;
                    settingsData.BandA_ChannelType = 0;
                    settingsData.BandB_ChannelType = 0;

                    // With no zones, or a zone index at or past the zone count, the zone is set to
                    // 0xfff. The checks below treat 0xfff as no zone and validate the channel
                    // against the full channel list instead.
                    if (zoneData == null || (settingsData.BandA_SpecifyZone != 0xfff && zoneData != null && zoneData.Count <= (settingsData.BandA_SpecifyZone ?? 0)))
                    {
                        settingsData.BandA_SpecifyZone = 0xfff;
                    }
                    if (settingsData.BandA_SpecifyZone != 0xfff && zoneData != null && zoneData.Count > (settingsData.BandA_SpecifyZone ?? 0))
                    {
                        // When the zone is valid, its channel must be one of that zone's channels.
                        // Otherwise the first channel in the zone is used, or 0 if the zone is
                        // empty, so zone 1 holding [4, 5] with channel 9 gives 4. A null channel
                        // list resets the zone to 0xfff instead.
                        var areaChannelsLst = zoneData[settingsData.BandA_SpecifyZone ?? 0].AreaChannelList;
                        if (areaChannelsLst == null)
                        {
                            settingsData.BandA_SpecifyZone = 0xfff;
                        }
                        else
                        {
                            if (!areaChannelsLst.Any(l => l.Equals(settingsData.BandA_SpecifyChannel)) || settingsData.BandA_SpecifyChannel == null)
                            {
                                settingsData.BandA_SpecifyChannel = areaChannelsLst?.FirstOrDefault() ?? 0;
                            }
                        }
                    }
                    // This runs after the zone checks, so a zone that was just reset to 0xfff
                    // still has its channel checked here against chData, falling back to the first
                    // ChNum or 0.
                    if (settingsData.BandA_SpecifyChannel != null && settingsData.BandA_SpecifyZone == 0xfff && chData != null && !chData.Any(l => l.ChNum.Equals(settingsData.BandA_SpecifyChannel)))
                    {
                        settingsData.BandA_SpecifyChannel = chData.FirstOrDefault()?.ChNum ?? 0;
                    }
                    // Band B goes through the same zone and channel checks as band A.
                    if (zoneData == null || (settingsData.BandB_SpecifyZone != 0xfff && zoneData != null && zoneData.Count <= (settingsData.BandB_SpecifyZone ?? 0)))
                    {
                        settingsData.BandB_SpecifyZone = 0xfff;
                    }
                    if (settingsData.BandB_SpecifyZone != 0xfff && zoneData != null && zoneData.Count > (settingsData.BandB_SpecifyZone ?? 0))
                    {
                        var areaChannelsLst = zoneData[settingsData.BandB_SpecifyZone ?? 0].AreaChannelList;
                        if (areaChannelsLst == null)
                        {
                            settingsData.BandB_SpecifyZone = 0xfff;
                        }
                        else
                        {
                            if (!areaChannelsLst.Any(l => l.Equals(settingsData.BandB_SpecifyChannel)) || settingsData.BandB_SpecifyChannel == null)
                            {
                                settingsData.BandB_SpecifyChannel = areaChannelsLst?.FirstOrDefault() ?? 0;
                            }
                        }
                    }
                    if (settingsData.BandB_SpecifyChannel != null && settingsData.BandB_SpecifyZone == 0xfff && chData != null && !chData.Any(l => l.ChNum.Equals(settingsData.BandB_SpecifyChannel)))
                    {
                        settingsData.BandB_SpecifyChannel = chData.FirstOrDefault()?.ChNum ?? 0;
                    }
                    var buf = ByteFieldHelper.ToByteArrayByModel<SYVENEX5_Setting>(settingsData);
                    if (buf != null)
                    {
                        Array.Copy(buf, 0, Allbytes, 116, buf.Length);
                    }
                }


                //信道数据
                if (chData != null)
                {
                    // The clone keeps the table's megahertz values and the IsScrambleEnable flags
                    // unchanged while the copy is encoded.
                    var list = chData.ToList().TryDeepClone();
                    list.ForEach(l =>
                    {
                        l.ReciverFre = l.ReciverFre * 1000000;
                        l.LaunchFre = l.LaunchFre * 1000000;
                        //接收类型
                        l.ReciverValueType = string.IsNullOrEmpty(l.ReciverValueIndex) || !l.ReciverValueIndex.StartsWith("D") ? string.IsNullOrEmpty(l.ReciverValueIndex) || l.ReciverValueIndex == "0" ? 0 : 1 : l.ReciverValueIndex.EndsWith("N") ? 2 : 3;
                        //发射类型
                        l.LaunchValueType = string.IsNullOrEmpty(l.LaunchValueIndex) || !l.LaunchValueIndex.StartsWith("D") ? string.IsNullOrEmpty(l.LaunchValueIndex) || l.LaunchValueIndex == "0" ? 0 : 1 : l.LaunchValueIndex.EndsWith("N") ? 2 : 3;
                        //松静噪
                        if (double.TryParse((l.ReciverValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "")) ?? "", out var v1))
                        {
                            l.RxValue = l.ReciverValueType > 1 ? Convert.ToInt32((v1.ToString()), 8) : Convert.ToInt32(v1 * 10);
                        }
                        if (double.TryParse((l.LaunchValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "")) ?? "", out var v2))
                        {
                            l.TxValue = l.LaunchValueType > 1 ? Convert.ToInt32((v2.ToString()), 8) : Convert.ToInt32(v2 * 10);
                        }

                        // 0xff, the value HandleReciverEvent shows for a disabled scramble, is
                        // stored as 0 with the flag cleared. Any other value keeps its number and
                        // sets the flag.
                        if (l.ScrambleFreq == 0xff)
                        {
                            l.IsScrambleEnable = false;
                            l.ScrambleFreq = 0;
                        }
                        else
                        {
                            l.IsScrambleEnable = true;
                        }
                    });
                    // The channel list is serialized with 0x00 as defineValue rather than the
                    // default.
                    var buf = ByteFieldHelper.ToByteArrayFromList(list, defineValue: 0x00);
                    if (buf != null)
                    {
                        Array.Copy(buf, 0, Allbytes, 1363, buf.Length);
                    }
                }


                //扫描设置
                var scanData = RDTP_RRCP_ReadAndWrite.hashTable[SendOrWriteConstEnum.SYVENEX5_ScanData.ToString()] as List<SYVENEX5_Scan>;
                if (scanData != null)
                {
                    foreach (var it in scanData)
                    {
                        var model = it;
                        // A scan's transmit channel that is missing or unknown falls back to the
                        // first ChNum, or 0. Invalid priority channels become 0xffff instead.
                        if (chData == null || !it.TransmitChannel.HasValue || !chData.Any(l => l.ChNum.Equals(model.TransmitChannel)))
                        {
                            model.TransmitChannel = chData?.FirstOrDefault()?.ChNum ?? 0;
                        }
                        if (chData == null || !it.PriorityChannel1.HasValue || !chData.Any(l => l.ChNum.Equals(model.PriorityChannel1)))
                        {
                            model.PriorityChannel1 = 0xffff;
                        }
                        if (chData == null || !it.PriorityChannel2.HasValue || !chData.Any(l => l.ChNum.Equals(model.PriorityChannel2)))
                        {
                            model.PriorityChannel2 = 0xffff;
                        }
                        // The scan channel lists are filtered the same way as zone lists: channels
                        // that do not exist are dropped, and if none remain the first channel is
                        // used alone.
                        if (chData != null && model.Channels != null && chData.Any(l => model.Channels.Any(k => k.Equals(l.ChNum))))
                        {
                            var lst = model.Channels.FindAll(k => chData.Any(l => l.ChNum.Equals(k)));
                            model.ChannelsNum = lst.Count;
                            model.Channels = lst;
                        }
                        else if (chData != null && chData.Any())
                        {
                            model.ChannelsNum = 1;
                            model.Channels = new List<int> { chData.First().ChNum ?? 0 };
                        }
                    }
                    var buf = ByteFieldHelper.ToByteArrayFromList(scanData);
                    if (buf != null)
                    {
                        Array.Copy(buf, 0, Allbytes, 9881, buf.Length);
                    }
                }

                var vfoData = RDTP_RRCP_ReadAndWrite.hashTable[SendOrWriteConstEnum.SYVENEX5_VFOScanData.ToString()] as List<SYVENEX5_VFOScan>;
                if (vfoData != null)
                {
                    // The VFO limits are scaled back to hertz on a clone, so the table keeps the
                    // megahertz values HandleReciverEvent produced.
                    var list = vfoData.TryDeepClone();
                    list.ForEach(l =>
                    {
                        l.VHFFreq_Start = l.VHFFreq_Start * 1000000;
                        l.VHFFreq_End = l.VHFFreq_End * 1000000;
                    });
                    var buf = ByteFieldHelper.ToByteArrayFromList(list);
                    if (buf != null)
                    {
                        Array.Copy(buf, 0, Allbytes, 10037, buf.Length);
                    }
                }
                var alarmData = RDTP_RRCP_ReadAndWrite.hashTable[SendOrWriteConstEnum.SYVENEX5_EmerData.ToString()] as List<SYVENEX5_Alarm>;
                if (alarmData != null)
                {
                    foreach (var it in alarmData)
                    {
                        var model = it;
                        // An alarm revert channel that is missing or unknown is set to 0xff.
                        if (chData == null || !it.AlarmRevertCh.HasValue || !chData.Any(l => l.ChNum.Equals(model.AlarmRevertCh)))
                        {
                            model.AlarmRevertCh = 0xff;
                        }
                    }
                    var buf = ByteFieldHelper.ToByteArrayFromList(alarmData);
                    if (buf != null)
                    {
                        Array.Copy(buf, 0, Allbytes, 10067, buf.Length);
                    }
                }




            }
            catch (Exception e)
            {
                // Models already changed in place keep their changes, and any blocks already
                // copied into Allbytes stay there.
                LogsUtil.Info(e.ToString());
                return false;
            }

            return true;
        }

        #endregion
        /// <summary>
        /// Returns the machine code from the loaded parameter model. The passed-in Spec is returned
        /// when there is no such model. If the model exists but its MachineCode is null, null is
        /// returned.
        /// </summary>
        public override string GetSpecName(string Spec)
        {
            if (CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable != null && CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey(SendOrWriteConstEnum.SYVENEX5_ParaData.ToString()))
            {
                var data = CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable[SendOrWriteConstEnum.SYVENEX5_ParaData.ToString()] as SYVENEX5_Para;
                if (data == null)
                {
                    return Spec;
                }
                return data.MachineCode;
            }
            else
            {
                return Spec;
            }
        }



    }



}

/*
 * Moves RB58F radio configuration between the serial link, a byte image laid out by
 * NewFileAddrReadEnum, and JSON files. Models are kept under fixed keys in the base class's shared
 * static hashTable. On a read, Read requests every block type except the factory one,
 * ReadCurrentTypeHandle copies each reply into DataByteArray at its named offset, and
 * HandleReciverEvent decodes those offsets into parameter, settings, channel, scan and alarm
 * models. Write and CreateBinFile go the other way: Allbytes is filled with 0xFF, InitFactoryData
 * lays the factory-default regions from the factory JSON, and GetAllInfor serializes the models
 * from hashTable. HandleReciverEvent divides channel frequencies by 1,000,000 and turns tone codes
 * into display strings, and the write paths reverse both before serializing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Threading.Tasks;
using CpsHelper.Spec.RB58;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Enum;
using ZentaRo.Model.Spec;
using ZentaRo.Model.Spec.RB58;
using ZentaRo.Utils;
using System.Linq;
using System.Text;
using ZentaRo.Model;
using System.Collections.Concurrent;

namespace CpsHelper.Spec
{
    /// <summary>
    /// Works on the base class's static hashTable, so whatever Open, InitFactoryDataByNewCps or
    /// HandleReciverEvent last placed there is what GetAllInfor serializes on the next write or bin
    /// build.
    /// </summary>
    public class RB58FCps : CpsHelper.Comm.RDTP_RRCP_ReadAndWrite
    {

        #region 基础属性变量

        /// <summary>
        /// 总数据0xFF处理后的
        /// </summary>
        byte[] DataByteArray;

        #endregion

        public RB58FCps()
        {
            CurrentRadioType = "RB58F";
            CurrentRadioTypeArys = new string[] { "RB658P" };
        }

        /// <summary>
        /// 握手
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public override async Task<bool> StartHandshake(string pwd)
        {
            CurrentPageByte = null;
            return await StartHandshakeByRadio(pwd, "RB58F");
        }

        /// <summary>
        /// 读电台数据
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public override async Task Read(string com)
        {
            // Each failure path reports "Fail" with zeros to UpdateProgress and closes the port,
            // so callers learn of a failed read through that callback rather than through an
            // exception.
            if (serial.SerialOpen(com))
            {
                try
                {
                    AllStepsLen = 0;
                    // AllStepsLen is the step total that progress is counted against for a full
                    // read; Write sets its own total.
                    AllStepsLen = 9210;
                    // DataByteArray is created only here, so HandleReciverEvent needs a Read to
                    // have run first. Its 16530 bytes match Write's Allbytes, so every
                    // NewFileAddrReadEnum offset fits inside it.
                    DataByteArray = new byte[16530];
                    // All block types except outFactoryData are requested, radioVer included, so
                    // this read does not fetch the factory region from the radio.
                    List<NewCloneTypeEnum> NewCloneall = Enum.GetValues(typeof(NewCloneTypeEnum)).Cast<NewCloneTypeEnum>().Where(l=>l!=NewCloneTypeEnum.outFactoryData).ToList();
                    ReadOrWriteErrorHandle = () => SendFinishHandle();
                    // Each received block reaches ReadCurrentTypeHandle with its type name, which
                    // is looked up in NewFileAddrReadEnum to find its destination offset, so
                    // members of the two enums must keep matching names.
                    ReadOrWriteCurrentTypeHandle = ReadCurrentTypeHandle;
                    ReadOrWriteFinishHandle = () => SendFinishHandle();
                    // The port is closed once ReadAllBytes completes; turning the raw image into
                    // models is left to HandleReciverEvent.
                    await ReadAllBytes(NewCloneall);
                    ClosePort();
                }
                catch (Exception)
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
        /// 写电台数据
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public override async Task Write(string com)
        {
            // 步数修改，与写入的对应
            if (serial.SerialOpen(com))
            {
                try
                {
                    serial.packageIndex = 0;
                    Allbytes = new byte[16530];
                    AllStepsLen = 5524;
                    // Because the image starts as all 0xFF, any byte inside a sent slice that the
                    // serializers below leave unwritten goes to the radio as 0xFF.
                    new Span<byte>(Allbytes).Fill(0xFF);
                    // InitFactoryData must run before GetAllInfor: it fills the outFactory regions
                    // sent by the last dictionary entry, and GetAllInfor then fills the user
                    // blocks. Errors inside InitFactoryData are swallowed, so the write continues
                    // even if the factory regions stay partly 0xFF.
                    InitFactoryData();
                    // GetAllInfor returns false when hashTable lacks any of the five model keys.
                    // The radio then receives no data, and progress reports Fail with 1, 1.
                    if (GetAllInfor())
                    {
                        ReadOrWriteErrorHandle = () => SendFinishHandle();
                        // Each entry maps a block's type to its slice at its file offset. Every
                        // length must equal the size the radio expects for the block. The first
                        // five entries are views over Allbytes, while the last three are copied
                        // out with ToArray. Both forms work here only because nothing touches
                        // Allbytes after this point.
                        Dictionary<int, Memory<byte>> collection = new Dictionary<int, Memory<byte>>
                        {
                            {(int)NewCloneTypeEnum.radioInfo,new Memory<byte>( Allbytes).Slice((int)NewFileAddrReadEnum.radioInfo,68)},
                            {(int)NewCloneTypeEnum.settingData,new Memory<byte>( Allbytes).Slice((int)NewFileAddrReadEnum.settingData,94)},
                            {(int)NewCloneTypeEnum.chData,new Memory<byte>( Allbytes).Slice((int)NewFileAddrReadEnum.chData,1196)},
                            {(int)NewCloneTypeEnum.groupchData,new Memory<byte>( Allbytes).Slice((int)NewFileAddrReadEnum.groupchData,35)},
                            {(int)NewCloneTypeEnum.scanData,new Memory<byte>( Allbytes).Slice((int)NewFileAddrReadEnum.scanData,156)},
                            {(int)NewCloneTypeEnum.alarmData,new Memory<byte>( Allbytes).Slice((int)NewFileAddrReadEnum.alarmData,34).ToArray()},
                            {(int)NewCloneTypeEnum.nOAAData,new Memory<byte>( Allbytes).Slice((int)NewFileAddrReadEnum.nOAAData,290).ToArray()},
                            {(int)NewCloneTypeEnum.outFactoryData,new Memory<byte>( Allbytes).Slice((int)NewFileAddrReadEnum.outFactoryData,3979).ToArray()} };

                        // The finish command (step 111) goes out only after every slice has been
                        // awaited, and then the port is released.
                        await WriteDataByOperationType(collection, 1024);
                        SendFinishHandle();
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
                    // An exception during preparation or transfer reports Fail and closes the port
                    // without sending the finish command.
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    ClosePort();
                }
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
            }

        }

        #region 枚举和指令集合

        /// <summary>
        /// Block type codes used on the link. Each member name must also exist in
        /// NewFileAddrReadEnum, because ReadCurrentTypeHandle maps a received block's name to its
        /// image offset.
        /// </summary>
        public enum NewCloneTypeEnum
        {
            /// <summary>
            /// 机型信息
            /// </summary>
            radioInfo = 3,
            /// <summary>
            /// 读写固件版本号
            /// </summary>
            radioVer = 4,
            /// <summary>
            /// 设置内容
            /// </summary>
            settingData = 6,
            /// <summary>
            /// 信道数据
            /// </summary>
            chData = 8,
            /// <summary>
            /// 组呼
            /// </summary>
            groupchData = 10,
            /// <summary>
            /// 扫描表
            /// </summary>
            scanData = 11,
            /// <summary>
            /// 报警
            /// </summary>
            alarmData = 13,
            /// <summary>
            /// NOAA
            /// </summary>
            nOAAData = 16,
            /// <summary>
            /// 出厂设置
            /// </summary>
            outFactoryData = 17
        }


        /// <summary>
        /// Byte offsets of each block in the image. Adjacent offsets set block sizes: radioInfo 14
        /// + 68 = 82 (radioVer), groupchData 9894 + 35 = 9929 (scanData), alarmData 10115 + 34 =
        /// 10149 (nOAAData) and outFactoryData 12487 + 3979 = 16466 (tuner), matching Write's slice
        /// lengths. In the factory region, outFactoryZone 12581 + 290 = 12871 (outFactoryChannel),
        /// and 12871 + 2 + 1240 = 14113 (outFactoryVFOChannel). Moving one offset changes how much
        /// its neighbour can hold.
        /// </summary>
        public enum NewFileAddrReadEnum
        {
            /// <summary>
            /// 机型信息
            /// </summary>
            radioInfo = 14,
            /// <summary>
            /// 读写固件版本号
            /// </summary>
            radioVer = 82,
            /// <summary>
            /// 设置内容
            /// </summary>
            settingData = 112,
            /// <summary>
            /// 信道数据
            /// </summary>
            chData = 1376,
            /// <summary>
            /// 组呼数据
            /// </summary>
            groupchData = 9894,
            /// <summary>
            /// 扫描表
            /// </summary>
            scanData = 9929,
            /// <summary>
            /// 报警数据
            /// </summary>
            alarmData = 10115,
            /// <summary>
            /// NOAA
            /// </summary>
            nOAAData = 10149,
            /// <summary>
            /// 出厂设置
            /// </summary>
            outFactoryData = 12487,
            /// <summary>
            /// 出厂设置域名
            /// </summary>
            outFactoryZone = 12581,
            /// <summary>
            /// 出厂设置信道
            /// </summary>
            outFactoryChannel = 12871,
            /// <summary>
            /// 出厂设置VFO信道
            /// </summary>
            outFactoryVFOChannel = 14113,
            /// <summary>
            /// 出厂设置组呼信道
            /// </summary>
            outFactoryGroupChannel = 14177,
            /// <summary>
            /// 出厂扫描表
            /// </summary>
            outFactoryScan = 14210,
            /// <summary>
            /// 出厂设置VFO域名
            /// </summary>
            outFactoryVFOScan = 14362,
            /// <summary>
            /// 出厂设置报警
            /// </summary>
            outFactoryAlarm = 14388,
            /// <summary>
            /// 微调
            /// </summary>
            tuner = 16466

        }

        #endregion

        /// <summary>
        /// Copies one received block into DataByteArray at the offset named by typeName, matched
        /// case-insensitively, and ignores a null block. For an unknown name the failure is only
        /// logged and offset stays 0, so the block lands at the start of the image. Array.Copy
        /// throws if offset plus length passes 16530, for example a chData block longer than 15154
        /// bytes. The method contains no awaits, so it completes synchronously.
        /// </summary>
        public async Task ReadCurrentTypeHandle(int type, string typeName, byte[] bytes)
        {
            if (bytes == null)
            {
                return;
            }
            int offset = 0;
            try
            {
                offset = (int)Enum.Parse(typeof(NewFileAddrReadEnum), typeName, true);
            }
            catch (Exception)
            {
                LogsUtil.Error($"RB58F-NewHandleReciverFeedbackEvent下NewFileAddrReadEnum枚举值不包含{typeName} ");
            }
            Array.Copy(bytes, 0, DataByteArray, offset, bytes.Length);
        }
        /// <summary>
        /// Sends the step-111 command with zero arguments, then blocks the calling thread for 100
        /// ms, so the returned Task is already complete when the method returns.
        /// </summary>
        public async Task SendFinishHandle()
        {
            serial.DataSend(GetStepReadStr(111, 0, 0));
            Task.Delay(100).Wait();
        }

        #region 解析通讯返回数据

        /// <summary>
        /// Every radio reply goes through StepHandleReciverFeedbackEvent. Any exception there marks
        /// the session over by setting IsFinish and returning the serial status to IDLE. It then
        /// reports Fail and logs the exception instead of rethrowing it.
        /// </summary>
        public override async Task HandleReciverFeedbackEvent(byte[] e)
        {
            try
            {
                await StepHandleReciverFeedbackEvent(e);
            }
            catch (Exception ex)
            {
                serial.IsFinish = true;
                serial.serialStatus = SerialOperationStreamUtil.SerialStatus.IDLE;
                UpdateProgress?.Invoke("Fail", 0, 0);
                LogsUtil.Info(ex.ToString());
            }

            await Task.CompletedTask;
        }

        /// <summary>
        /// Rebuilds hashTable from the raw image in DataByteArray, decoding each block at the same
        /// offset Write uses for it. The table is cleared first, which drops entries from Open or
        /// an earlier read, RB58_CommissioningData included. Afterwards it holds all five keys
        /// GetAllInfor requires, so a read followed by a write needs no file.
        /// </summary>
        public override async Task HandleReciverEvent()
        {
            hashTable.Clear();
            // The 78 bytes from offset 14 cover the 68-byte radioInfo block and the first 10 bytes
            // of radioVer at 82, all decoded together into RB58_Para.
            byte[] bug = DataByteArray.ToList().Skip(14).Take(78).ToArray();
            RB58_Para psData = ByteFieldHelper.FromByteArray<RB58_Para>(bug);
            // MachineCode arrives padded with NUL characters; removing them leaves only the text.
            psData.MachineCode = psData.MachineCode?.Replace("\0", "");
            // Four raw bytes become a dotted version whose last three fields are zero-padded to 2,
            // 2 and 3 digits: bytes 1, 2, 3, 4 give V1.02.03.004.
            psData.SoftwareVersion = $@"V{Convert.ToInt32(psData.SoftwareVer[0])}.{Convert.ToInt32(psData.SoftwareVer[1]).ToString().PadLeft(2, '0')}.{Convert.ToInt32(psData.SoftwareVer[2]).ToString().PadLeft(2, '0')}.{Convert.ToInt32(psData.SoftwareVer[3]).ToString().PadLeft(3, '0')}";
            // Each firmware byte becomes a one-character string, the reverse of the split
            // GetAllInfor performs on a string such as V0.9.
            psData.FirmwareVersion = "V" + CommUtil.GetAsciiStrByBytes(new byte[] { psData.FirmwareVersionBytes[0] }) + "." + CommUtil.GetAsciiStrByBytes(new byte[] { psData.FirmwareVersionBytes[1] });
            hashTable.Add("RB58_ParaData", psData);

            byte[] data = DataByteArray.ToList().Skip(112).Take(77).ToArray();
            RB58_Settings setData = ByteFieldHelper.FromByteArray<RB58_Settings>(data);
            // Regular and group channels are cut from their own offsets, chData at 1376 and
            // groupchData at 9894. dataType 0 or 1 picks the layout, the same values GetAllInfor
            // passes when serializing these lists. Take stops at the array end, so the 8450 bytes
            // requested from 9894 yield only the remaining 6636.
            List<RB58_Channel> ch_Data = ByteFieldHelper.ToListFromByteArray<RB58_Channel>(DataByteArray.ToList().Skip(1376).Take(8450).ToArray(), dataType: 0);
            List<RB58_Channel> groupChData = ByteFieldHelper.ToListFromByteArray<RB58_Channel>(DataByteArray.ToList().Skip(9894).Take(8450).ToArray(),dataType: 1);
            if (setData!=null)
            {
                // NULs are removed and a null password becomes empty; the write password is then
                // copied from the read password, so both fields hold the same value.
                setData.Password_ReadFrequency = setData.Password_ReadFrequency?.Replace("\0", "")??"";
                setData.Password_WriteFrequency = setData.Password_ReadFrequency;
                // Folds the radio's two band fields into one BandSelection: index 3 with band 0
                // gives 2, index 3 with band 1 gives 3, index 2 gives 1, and anything else, nulls
                // included, gives 0. GetAllInfor does not map this back; it writes
                // BandSelectionIndex 1 and BandIndex 0 whatever BandSelection holds.
                if (setData.BandSelectionIndex != null && setData.BandIndex != null && setData.BandSelectionIndex == 3 && setData.BandIndex == 0)
                {
                    setData.BandSelection = 2;
                }
                else if (setData.BandSelectionIndex != null && setData.BandIndex != null && setData.BandSelectionIndex == 3 && setData.BandIndex == 1)
                {
                    setData.BandSelection = 3;
                }
                else if (setData.BandSelectionIndex != null && setData.BandSelectionIndex == 2)
                {
                    setData.BandSelection = 1;
                }
                else
                {
                    setData.BandSelection = 0;
                }
            }
            // Finds the regular channel whose receive frequency equals the first group channel's
            // and stores its ChannelSheetIndex as GroupChannel. Both lists still hold raw
            // frequencies here, because the division by 1,000,000 comes later. With no match,
            // GroupChannel keeps its decoded value.
            if (groupChData != null && ch_Data != null && groupChData.Count > 0 && ch_Data.Count > 0
                && ch_Data.Any(l=>l.ReciverFre==groupChData.First().ReciverFre))
            {
                setData.GroupChannel = ch_Data.First(l => l.ReciverFre == groupChData.First().ReciverFre).ChannelSheetIndex;
            }
            hashTable.Add("RB58_SettingData", setData);
            byte[] datas = DataByteArray.ToList().Skip(9929).Take(156).ToArray();
            // The scan block is 156 bytes at 9929, the same length Write sends for scanData.
            List<RB58_Scan> scanData = ByteFieldHelper.ToListFromByteArray<RB58_Scan>(datas);
            for (int i = 0; i < scanData.Count; i++)
            {
                RB58_Scan model = scanData[i];
                // Scan and alarm sheet indexes are set from list position, starting at 0.
                model.ScanSheetIndex = i;
                // Entries past ChannelsNum are dropped, and a null count leaves the list empty.
                model.Channels = model.Channels.Take(model.ChannelsNum ?? 0).ToList();
            }

            byte[] alarmdata = DataByteArray.ToList().Skip(10115).Take(34).ToArray();
            List<RB58_Emer> alarmData = ByteFieldHelper.ToListFromByteArray<RB58_Emer>(alarmdata);
            for (int i = 0; i < alarmData.Count; i++)
            {
                alarmData[i].AlarmSheetIndex = i;
            }

            // Only the first 16 channels (sale area 2) or 22 (any other area) are converted for
            // display, capped by the decoded count. Later channels keep their raw frequencies and
            // tone fields, but every channel gets its ChannelSheetIndex. For example, sale area 2
            // with 30 decoded channels converts indexes 0 to 15.
            int rtCount = psData.SaleArea == 2 ? 16 : 22;
            rtCount = Math.Min(rtCount, ch_Data.Count);
            for (int i = 0; i < ch_Data.Count; i++)
            {
                ch_Data[i].ChannelSheetIndex = i;
            }
            for (int i = 0; i < rtCount; i++)
            {
                RB58_Channel model = ch_Data[i];
                // Frequencies are divided by 1,000,000 and formatted with five decimals, so
                // 462562500 becomes 462.5625 and the string 462.56250.
                model.ReciverFre = model.ReciverFre / 1000000;
                model.LaunchFre = model.LaunchFre / 1000000;
                model.ReciverFreStr = $"{model.ReciverFre:F5}";
                model.LaunchFreStr = $"{model.LaunchFre:F5}";
                if (model.RxValue != null)
                {
                    int conventVal = (int)model.RxValue;
                    // Tone value by type: 0 shows "0"; 1 shows the value divided by 10, so 885
                    // gives 88.5; 2 and any other type show the value in octal, padded to three
                    // digits, between D and N or I, so 19 gives D023N for type 2 and D023I
                    // otherwise.
                    model.ReciverValueIndexValue = (model.ReciverValueType == 0 ? "0" : (model.ReciverValueType == 1 ? (Convert.ToDecimal(conventVal) / 10).ToString() : (model.ReciverValueType == 2 ? ("D" + Convert.ToString(conventVal, 8).PadLeft(3, '0') + "N") : ("D" + Convert.ToString(conventVal, 8).PadLeft(3, '0') + "I"))));
                }
                if (model.TxValue != null)
                {
                    int txConventVal = (int)model.TxValue;
                    // The transmit tone uses the same mapping as the receive tone.
                    model.LaunchValueIndexValue = (model.LaunchValueType == 0 ? "0" : (model.LaunchValueType == 1 ? (Convert.ToDecimal(txConventVal) / 10).ToString() : (model.LaunchValueType == 2 ? ("D" + Convert.ToString(txConventVal, 8).PadLeft(3, '0') + "N") : ("D" + Convert.ToString(txConventVal, 8).PadLeft(3, '0') + "I"))));
                }
                // A disabled scramble is shown as 0xFF; GetAllInfor turns 0xFF back into
                // IsScrambleEnable false and Scramble 0.
                model.Scramble = !model.IsScrambleEnable ? 0xFF : model.Scramble;
            }
            hashTable.Add("RB58_ChannelData", ch_Data);
            hashTable.Add("RB58_ScanData", scanData);
            hashTable.Add("RB58_EmerData", alarmData);
            // Adds the US and EU default channel lists from the factory JSON. An unreadable file
            // still provides both keys, holding empty lists, through the fallback in
            // ReadJsonFile_RB58Cps.
            var facSetData = ReadJsonFile_RB58Cps(GetFactoryFilePath());
            if (facSetData != null && facSetData.ContainsKey("RB58_USChannelData"))
            {
                hashTable.Add("RB58_USChannelData", facSetData["RB58_USChannelData"]);
            }
            if (facSetData != null && facSetData.ContainsKey("RB58_EUChannelData"))
            {
                hashTable.Add("RB58_EUChannelData", facSetData["RB58_EUChannelData"]);
            }
        }


        #endregion

        #region 出厂设置参数

        /// <summary>
        /// Replaces the whole shared hashTable with the factory JSON contents, discarding any
        /// decoded or opened data.
        /// </summary>
        public override void InitFactoryDataByNewCps()
        {
            hashTable = ReadJsonFile_RB58Cps(GetFactoryFilePath());
        }

        /// <summary>
        /// 出厂设置参数
        /// </summary>
        private void InitFactoryData()
        {
            // All steps run inside one try whose catch ignores the exception, so a failure skips
            // the remaining steps. Regions not yet written keep the 0xFF fill, and the caller
            // still goes on to GetAllInfor.
            try
            {
                // This local table shadows the shared hashTable. Factory values come from the JSON
                // file, while psData comes from the shared table, so sale-area choices follow the
                // radio or file currently loaded.
                Hashtable hashTable = ReadJsonFile_RB58Cps(GetFactoryFilePath());
                RB58_Para psData = CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable["RB58_ParaData"] as RB58_Para;
                // Group channel number used when the factory settings are absent.
                int? groupCh = 1;
                //base
                if (hashTable.ContainsKey("RB58_SettingData") && hashTable["RB58_SettingData"] is RB58_Settings settingsData)
                {
                    settingsData.Password_WriteFrequency = settingsData.Password_WriteFrequency;
                    settingsData.BandSelectionIndex = 1;
                    settingsData.BandIndex = 0;
                    settingsData.BandA_SpecifyZone = 4095;
                    settingsData.BandA_ChannelType = 0;//固定全部信道
                    settingsData.BandB_ChannelType = 0;//固定全部信道
                    settingsData.ShortPress_Sk1 = psData != null && psData.SaleArea == 1 ? 1 : 0;
                    groupCh = settingsData.GroupChannel;
                    byte[] setBytes = ByteFieldHelper.ToByteArrayByModel<RB58_Settings>(settingsData);
                    if (setBytes != null)
                    {
                        Array.Copy(setBytes, 0, Allbytes, (int)NewFileAddrReadEnum.outFactoryData, setBytes.Length);
                    }
                }

                // Writes a 290-byte block at outFactoryZone, a two-byte count of zero followed by
                // 0xFF, filling exactly the span up to outFactoryChannel.
                byte[] NOAAFre = new byte[290];
                byte[] NOAAFreCount = BitConverter.GetBytes((UInt16)0);
                Array.Fill(NOAAFre, (byte)0xff);
                //先写入NOAA的数量
                Array.Copy(NOAAFreCount, 0, NOAAFre, 0, NOAAFreCount.Length);
                if (NOAAFre != null)
                {
                    Array.Copy(NOAAFre, 0, Allbytes, (int)NewFileAddrReadEnum.outFactoryZone, NOAAFre.Length);
                }

                // Runs when the factory file has RB58_ChannelData, but the list used is
                // RB58_USChannelData, or RB58_EUChannelData when the sale area is 2.
                if (hashTable.ContainsKey("RB58_ChannelData"))
                {
                    List<RB58_Channel> chData = hashTable["RB58_USChannelData"] as List<RB58_Channel>;
                    if (psData != null && psData.SaleArea == 2)
                    {
                        chData = hashTable["RB58_EUChannelData"] as List<RB58_Channel>;
                    }
                    if (chData != null)
                    {
                        // Cloned so that scaling and tone conversion leave the factory lists
                        // unchanged; the lambda reverses the display conversion in
                        // HandleReciverEvent.
                        List<RB58_Channel> newSetDefChData = DeepClonerExtensions.TryDeepClone<List<RB58_Channel>>(chData.ToList());
                        newSetDefChData.ForEach(l =>
                        {
                            l.ReciverFre = l.ReciverFre * 1000000;
                            l.LaunchFre = l.LaunchFre * 1000000;
                            // Tone type comes from the display string: D…N gives 2, any other D
                            // string gives 3, empty or "0" gives 0, and anything else gives 1.
                            l.ReciverValueType = !string.IsNullOrEmpty(l.ReciverValueIndexValue) && l.ReciverValueIndexValue.StartsWith("D") ? (l.ReciverValueIndexValue.EndsWith("N") ? 2 : 3) : ((string.IsNullOrEmpty(l.ReciverValueIndexValue) || l.ReciverValueIndexValue == "0") ? 0 : 1);
                            l.LaunchValueType = !string.IsNullOrEmpty(l.LaunchValueIndexValue) && l.LaunchValueIndexValue.StartsWith("D") ? (l.LaunchValueIndexValue.EndsWith("N") ? 2 : 3) : ((string.IsNullOrEmpty(l.LaunchValueIndexValue) || l.LaunchValueIndexValue == "0") ? 0 : 1);
                            // Letters and spaces are removed before parsing. D023N parses as 23,
                            // and because its type is above 1 those digits are read as octal,
                            // giving 19; 88.5 with type 1 gives 885.
                            if (double.TryParse(l.ReciverValueIndexValue?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "") ?? "", out double vReRet))
                            {
                                l.RxValue = Convert.ToInt32((l.ReciverValueType > 1) ? Convert.ToInt32(vReRet.ToString(), 8) : (vReRet * 10));
                            }
                            if (double.TryParse(l.LaunchValueIndexValue?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "") ?? "", out var vTxRet))
                            {
                                l.TxValue = Convert.ToInt32((l.LaunchValueType > 1) ? Convert.ToInt32(vTxRet.ToString(), 8) : (vTxRet * 10));
                            }
                            l.IsScrambleEnable = l.Scramble != 0xFF;
                            l.Scramble = l.Scramble == 0xFF ? 0 : l.Scramble;
                        });

                        // Regular channels exclude those flagged IsGroupCh. Their two-byte count
                        // goes at outFactoryChannel and the channel data right after it; 1240
                        // equals the 1242 bytes up to outFactoryVFOChannel minus the count.
                        List<RB58_Channel> ch_Data = newSetDefChData.FindAll(l => !l.IsGroupCh);

                        //write
                        byte[] bytesch_Data = ByteFieldHelper.ToByteArrayFromList<RB58_Channel>(ch_Data, 1240);
                        byte[] FafultChLength = System.BitConverter.GetBytes((UInt16)ch_Data.Count);
                        Array.Copy(FafultChLength, 0, Allbytes, (int)NewFileAddrReadEnum.outFactoryChannel, FafultChLength.Length);
                        if (bytesch_Data != null)
                        {
                            Array.Copy(bytesch_Data, 0, Allbytes, (int)(NewFileAddrReadEnum.outFactoryChannel + 2), bytesch_Data.Length);
                        }

                        // The factory group channel list holds the channels whose
                        // ChannelSheetIndex equals GroupChannel (1 if unset), cloned and
                        // renumbered from 0. Count and data go at outFactoryGroupChannel, and 2 +
                        // 31 bytes end exactly at outFactoryScan, 14210.
                        List<RB58_Channel> ChVFO = DeepClonerExtensions.TryDeepClone<List<RB58_Channel>>(newSetDefChData.FindAll(l => l.ChannelSheetIndex == (groupCh ?? 1)));
                        for (int i = 0; i < ChVFO.Count; i++)
                        {
                            ChVFO[i].ChannelSheetIndex = i;
                        }

                        byte[] bytesch_DataVFO = ByteFieldHelper.ToByteArrayFromList<RB58_Channel>(ChVFO, 31);
                        byte[] FafultChVFOLen = System.BitConverter.GetBytes((UInt16)ChVFO.Count);
                        Array.Copy(FafultChVFOLen, 0, Allbytes, (int)NewFileAddrReadEnum.outFactoryGroupChannel, FafultChVFOLen.Length);
                        if (bytesch_DataVFO != null)
                        {
                            Array.Copy(bytesch_DataVFO, 0, Allbytes, (int)(NewFileAddrReadEnum.outFactoryGroupChannel + 2), bytesch_DataVFO.Length);
                        }
                    }
                }

                // The 64-byte VFO channel region, from outFactoryVFOChannel to
                // outFactoryGroupChannel, is written as an empty list: a zero count followed by
                // 0xFF.
                byte[] OutFChCount = new byte[64];
                byte[] OutFChCountData = System.BitConverter.GetBytes((UInt16)0);
                Array.Fill(OutFChCount, (byte)0xff);
                //先写数量
                Array.Copy(OutFChCountData, 0, OutFChCount, 0, OutFChCountData.Length);
                if (OutFChCount != null)
                {
                    Array.Copy(OutFChCount, 0, Allbytes, (int)NewFileAddrReadEnum.outFactoryVFOChannel, OutFChCount.Length);
                }

                // For sale area 2, each factory scan keeps at most 16 channels and ChannelsNum is
                // set to the new length. The list then goes into the 152 bytes from outFactoryScan
                // up to outFactoryVFOScan.
                if (hashTable.ContainsKey("RB58_ScanData"))
                {
                    List<RB58_Scan> scanData = hashTable["RB58_ScanData"] as List<RB58_Scan>;
                    if (scanData != null)
                    {
                        if (psData != null && psData.SaleArea == 2)
                        {
                            scanData.ForEach(l =>
                            {
                                l.Channels = l.Channels.Take(16).ToList();
                                l.ChannelsNum = l.Channels.Count;
                            });
                        }
                        List<RB58_Scan> writeScanData = scanData;
                        byte[] bytesScanData = ByteFieldHelper.ToByteArrayFromList<RB58_Scan>(writeScanData, 152);
                        if (bytesScanData != null)
                        {
                            Array.Copy(bytesScanData, 0, Allbytes, (int)NewFileAddrReadEnum.outFactoryScan, bytesScanData.Length);
                        }
                    }
                }

                // The 26-byte VFO scan region, ending at outFactoryAlarm, is likewise written as
                // an empty list.
                byte[] WcScanData = new byte[26];
                byte[] WcScanCount = System.BitConverter.GetBytes((UInt16)0);
                Array.Fill(WcScanData, (byte)0xff);
                Array.Copy(WcScanCount, 0, WcScanData, 0, WcScanCount.Length);
                if (WcScanData != null)
                {
                    Array.Copy(WcScanData, 0, Allbytes, (int)NewFileAddrReadEnum.outFactoryVFOScan, WcScanData.Length);
                }

                if (hashTable.ContainsKey("RB58_EmerData"))
                {
                    List<RB58_Emer> emerData = hashTable["RB58_EmerData"] as List<RB58_Emer>;
                    if (emerData != null)
                    {
                        List<RB58_Emer> writeEmerData = emerData;
                        // Factory alarms go at outFactoryAlarm; 14388 + 30 leaves the remaining
                        // space up to tuner at 16466 as 0xFF.
                        byte[] bytesEmerData = ByteFieldHelper.ToByteArrayFromList<RB58_Emer>(writeEmerData, 30);
                        if (bytesEmerData != null)
                        {
                            Array.Copy(bytesEmerData, 0, Allbytes, (int)NewFileAddrReadEnum.outFactoryAlarm, bytesEmerData.Length);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 创建bin文件

        /// <summary>
        /// Path of the factory JSON under the application base directory. The file is read again by
        /// every method that needs it.
        /// </summary>
        private string GetFactoryFilePath()
        {
            return AppDomain.CurrentDomain.BaseDirectory + @"/Assets/Resource/FactoryData/RB58F_出厂设置参数.json";
        }

        /// <summary>
        /// Serializes the models in the shared hashTable into Allbytes at their block offsets and
        /// returns true. If any of the five model keys is missing it returns false before writing
        /// anything. Parameters, settings, scans and alarms are adjusted in place in the table,
        /// while channels and NOAA entries are scaled on clones. Allbytes must already be
        /// allocated, as Write and CreateBinFile do.
        /// </summary>
        public bool GetAllInfor()
        {
            if (!hashTable.ContainsKey("RB58_ParaData") || !hashTable.ContainsKey("RB58_SettingData") || !hashTable.ContainsKey("RB58_ChannelData") || !hashTable.ContainsKey("RB58_ScanData") || !hashTable.ContainsKey("RB58_EmerData"))
            {
                return false;
            }
            RB58_Para psData = hashTable["RB58_ParaData"] as RB58_Para;
            if (psData != null)
            {
                // The scaled values go to Freq_Start and Freq_End, so FrequencyStart and
                // FrequencyEnd keep their display values; 400 becomes 400000000.
                psData.Freq_Start = psData.FrequencyStart * 1000000;
                psData.Freq_End = psData.FrequencyEnd * 1000000;

                if (psData.FirmwareVersionBytes == null)
                {
                    psData.FirmwareVersionBytes = new byte[2];
                }
                // A string such as V0.9 splits into 0 and 9, each stored as one ASCII byte, and a
                // missing part falls back to 1 or 0. A string of one character or fewer leaves the
                // bytes unchanged, or all zero if the array was just created.
                if (!string.IsNullOrEmpty(psData.FirmwareVersion) && psData.FirmwareVersion.Length > 1)
                {
                    //示例 V0.9
                    var verList = psData.FirmwareVersion?.Replace("V", "").Split('.') ?? new string[2] { "1", "0" };
                    psData.FirmwareVersionBytes[0] = CommUtil.GetAsciiBytesByStr(verList.ElementAtOrDefault(0) ?? "1", 1)[0];
                    psData.FirmwareVersionBytes[1] = CommUtil.GetAsciiBytesByStr(verList.ElementAtOrDefault(1) ?? "0", 1)[0];
                }
                byte[] bytepsData = ByteFieldHelper.ToByteArrayByModel<RB58_Para>(psData);
                if (bytepsData != null)
                {
                    Array.Copy(bytepsData, 0, Allbytes, 14, bytepsData.Length);
                }
            }
            List<RB58_Channel> chData = hashTable["RB58_ChannelData"] as List<RB58_Channel>;
            RB58_Settings settingsData = hashTable["RB58_SettingData"] as RB58_Settings;
            if (settingsData != null)
            {
                // Band fields are forced to fixed values and both zones to 4095 whatever
                // BandSelection holds; the write password is taken from the read password.
                settingsData.Password_WriteFrequency = settingsData.Password_ReadFrequency;
                settingsData.BandSelectionIndex = 1;
                settingsData.BandIndex = 0;
                settingsData.BandA_SpecifyZone = 4095;
                settingsData.BandB_SpecifyZone = 4095;
                settingsData.BandA_ChannelType = 0; //固定全部信道
                settingsData.BandB_ChannelType = 0; //固定全部信道
                // A specified channel that no longer exists falls back to the first channel's
                // index, or 0 for an empty list. If there is no channel list, nothing changes.
                if (chData != null && !(settingsData.BandA_SpecifyChannel != null && chData.Any(l => l.ChannelSheetIndex.Equals(settingsData.BandA_SpecifyChannel))))
                {
                    settingsData.BandA_SpecifyChannel = chData?.FirstOrDefault()?.ChannelSheetIndex ?? 0;
                }
                if (chData != null && !(settingsData.BandB_SpecifyChannel != null && chData.Any(l => l.ChannelSheetIndex.Equals(settingsData.BandB_SpecifyChannel))))
                {
                    settingsData.BandB_SpecifyChannel = chData?.FirstOrDefault()?.ChannelSheetIndex ?? 0;
                }
                byte[] setBytes = ByteFieldHelper.ToByteArrayByModel<RB58_Settings>(settingsData);
                if (setBytes != null)
                {
                    Array.Copy(setBytes, 0, Allbytes, (int)NewFileAddrReadEnum.settingData, setBytes.Length);
                }
            }

            if (chData != null)
            {
                // Channels are cloned before scaling so the table keeps display values; the
                // conversion is the same one worked through in InitFactoryData.
                List<RB58_Channel> newSetDefChData = DeepClonerExtensions.TryDeepClone<List<RB58_Channel>>(chData);
                newSetDefChData.ForEach(l =>
                {
                    l.ReciverFre = l.ReciverFre * 1000000;
                    l.LaunchFre = l.LaunchFre * 1000000;
                    l.ReciverValueType = !string.IsNullOrEmpty(l.ReciverValueIndexValue) && l.ReciverValueIndexValue.StartsWith("D") ? (l.ReciverValueIndexValue.EndsWith("N") ? 2 : 3) : ((string.IsNullOrEmpty(l.ReciverValueIndexValue) || l.ReciverValueIndexValue == "0") ? 0 : 1);
                    l.LaunchValueType = !string.IsNullOrEmpty(l.LaunchValueIndexValue) && l.LaunchValueIndexValue.StartsWith("D") ? (l.LaunchValueIndexValue.EndsWith("N") ? 2 : 3) : ((string.IsNullOrEmpty(l.LaunchValueIndexValue) || l.LaunchValueIndexValue == "0") ? 0 : 1);
                    if (double.TryParse(l.ReciverValueIndexValue?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "") ?? "", out double vReRet))
                    {
                        l.RxValue = Convert.ToInt32((l.ReciverValueType > 1) ? Convert.ToInt32(vReRet.ToString(), 8) : (vReRet * 10));
                    }
                    if (double.TryParse(l.LaunchValueIndexValue?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "") ?? "", out var vTxRet))
                    {
                        l.TxValue = Convert.ToInt32((l.LaunchValueType > 1) ? Convert.ToInt32(vTxRet.ToString(), 8) : (vTxRet * 10));
                    }
                    l.IsScrambleEnable = l.Scramble != 0xFF;
                    l.Scramble = l.Scramble == 0xFF ? 0 : l.Scramble;
                });

                // The group block holds the channels whose index equals GroupChannel (1 when
                // settings or the value is null), renumbered from 0 and serialized with layout 1
                // at groupchData, the layout HandleReciverEvent reads there.
                int? groupCh = settingsData?.GroupChannel ?? 1;
                List<RB58_Channel> ChVFO = DeepClonerExtensions.TryDeepClone<List<RB58_Channel>>(newSetDefChData.FindAll(l => l.ChannelSheetIndex == groupCh));
                for (int i = 0; i < ChVFO.Count; i++)
                {
                    ChVFO[i].ChannelSheetIndex = i;
                }
                byte[] bytesch_DataVFO = ByteFieldHelper.ToByteArrayFromList<RB58_Channel>(ChVFO, null, 1);
                if (bytesch_DataVFO != null)
                {
                    Array.Copy(bytesch_DataVFO, 0, Allbytes, (int)NewFileAddrReadEnum.groupchData, bytesch_DataVFO.Length);
                }

                // Regular channels exclude IsGroupCh entries and use layout 0 at chData.
                byte[] bytesch_DataNoGroupCh = ByteFieldHelper.ToByteArrayFromList<RB58_Channel>(newSetDefChData.FindAll(l => !l.IsGroupCh), null, 0);
                if (bytesch_DataNoGroupCh != null)
                {
                    Array.Copy(bytesch_DataNoGroupCh, 0, Allbytes, (int)NewFileAddrReadEnum.chData, bytesch_DataNoGroupCh.Length);
                }

            }


            List<RB58_Scan> scanData = hashTable["RB58_ScanData"] as List<RB58_Scan>;
            if (scanData != null)
            {
                foreach (var model in scanData)
                {
                    // Scan references are checked against existing channel indexes. A missing
                    // transmit channel falls back to the first channel or 0, and a missing
                    // priority channel becomes 0xFFFF. Channels that no longer exist are removed;
                    // if none remain and channels exist, the first channel becomes the only
                    // member. For example, Channels [2, 9] with channels 0 to 5 present becomes
                    // [2] with ChannelsNum 1.
                    model.TransmitChannel = (chData != null && model.TransmitChannel != null && chData.Any(l => l.ChannelSheetIndex.Equals(model.TransmitChannel))) ? model.TransmitChannel : chData?.FirstOrDefault()?.ChannelSheetIndex ?? 0;
                    model.PriorityChannel1 = (chData != null && model.PriorityChannel1 != null && chData.Any(l => l.ChannelSheetIndex.Equals(model.PriorityChannel1))) ? model.PriorityChannel1 : 0xFFFF;
                    model.PriorityChannel2 = (chData != null && model.PriorityChannel2 != null && chData.Any(l => l.ChannelSheetIndex.Equals(model.PriorityChannel2))) ? model.PriorityChannel2 : 0xFFFF;
                    if (chData != null && model.Channels != null && chData.Any(l => model.Channels.Any(k => k.Equals(l.ChannelSheetIndex))))
                    {
                        List<int> tempselctchs = model.Channels.FindAll(k => chData.Any(l => l.ChannelSheetIndex.Equals(k)));
                        model.ChannelsNum = tempselctchs.Count;
                        model.Channels = tempselctchs;
                    }
                    else if (chData != null && chData.Any())
                    {
                        model.ChannelsNum = 1;
                        model.Channels = new List<int>() { chData.First().ChannelSheetIndex };
                    }
                }
                byte[] bytescanData = ByteFieldHelper.ToByteArrayFromList<RB58_Scan>(scanData);
                if (bytescanData != null)
                {
                    Array.Copy(bytescanData, 0, Allbytes, (int)NewFileAddrReadEnum.scanData, bytescanData.Length);
                }
            }
            List<RB58_Emer> emerData = hashTable["RB58_EmerData"] as List<RB58_Emer>;
            if (emerData != null)
            {
                foreach (var model in emerData)
                {
                    // An alarm whose revert channel does not exist gets 255.
                    model.AlarmRevertCh = (chData != null && model.AlarmRevertCh != null && chData.Any(l => l.ChannelSheetIndex.Equals(model.AlarmRevertCh))) ? model.AlarmRevertCh : 255;
                }
                byte[] byteemerData = ByteFieldHelper.ToByteArrayFromList<RB58_Emer>(emerData);
                if (byteemerData != null)
                {
                    Array.Copy(byteemerData, 0, Allbytes, (int)NewFileAddrReadEnum.alarmData, byteemerData.Length);
                }
            }

            // NOAA entries come from the factory JSON rather than the shared table and are
            // multiplied by 1,000,000 on a clone before going to nOAAData.
            var facSetData = ReadJsonFile_RB58Cps(GetFactoryFilePath());
            if (facSetData.ContainsKey("RB58_NOAAData"))
            {
                List<RB58_NOAA> noaaData = facSetData["RB58_NOAAData"] as List<RB58_NOAA>;
                if (noaaData != null)
                {
                    var wNoaaData = DeepClonerExtensions.TryDeepClone<List<RB58_NOAA>>(noaaData);
                    wNoaaData.ForEach(l => l.Frequency *= 1000000);
                    var noaaBytes = ByteFieldHelper.ToByteArrayFromList(wNoaaData);
                    if (noaaBytes != null)
                        Array.Copy(noaaBytes, 0, Allbytes, (int)NewFileAddrReadEnum.nOAAData, noaaBytes.Length);
                }
            }

            return true;
        }
        /// <summary>
        /// Loads a saved JSON file into the shared hashTable. ReadJsonFile_RB58Cps catches its own
        /// errors and returns default models, so an unreadable file still returns true with empty
        /// data.
        /// </summary>
        public override Task<bool> Open(string filePath)
        {
            try
            {
                hashTable = ReadJsonFile_RB58Cps(filePath);
                if (hashTable == null)
                {
                    return Task.FromResult(false);
                }
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Loads a tuner file through RB58Reader and stores it under RB58_CommissioningData,
        /// replacing any earlier one, for CreateBinFile to place at the tuner offset. Returns false
        /// when the reader yields null or throws.
        /// </summary>
        public override bool ReadJsonFile(string filePath)
        {
            try
            {
                RB58_TunerModel item = RB58Reader.GetRB58File(filePath);
                if (item == null)
                {
                    return false;
                }
                if (hashTable.ContainsKey("RB58_CommissioningData"))
                {
                    hashTable.Remove("RB58_CommissioningData");
                }
                hashTable.Add("RB58_CommissioningData", item);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Builds a file image instead of a radio transfer: 18514 bytes, of which the 2048 from
        /// tuner offset 16466 on give the tuner block more room than Write's 16530-byte image. The
        /// same factory and model passes fill it, then RCDB is stamped into bytes 0 to 3, ahead of
        /// radioInfo at 14. The image is left in Allbytes; false means the models were incomplete
        /// or an exception was logged.
        /// </summary>
        public override bool CreateBinFile()
        {
            try
            {
                Allbytes = new byte[18514];
                new Span<byte>(Allbytes).Fill(0xFF);
                InitFactoryData();
                if (GetAllInfor())
                {
                    byte[] rcdbBytes = Encoding.ASCII.GetBytes("RCDB");
                    Array.Copy(rcdbBytes, 0, Allbytes, 0, rcdbBytes.Length);

                    if (hashTable.ContainsKey("RB58_CommissioningData"))
                    {
                        // The tuner block is added only when a tuner file was loaded; otherwise
                        // that region stays 0xFF.
                        byte[] tunerBytes = ByteFieldHelper.ToByteArrayByModel(hashTable["RB58_CommissioningData"] as RB58_TunerModel);
                        if (tunerBytes != null)
                            Array.Copy(tunerBytes, 0, Allbytes, (int)NewFileAddrReadEnum.tuner, tunerBytes.Length);
                    }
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

        /// <summary>
        /// Parses the file's root JSON object and lets CommUtil.GetItem add each of the eight known
        /// keys with its model type. Any exception, such as a missing file or a root that is not an
        /// object, discards partial results. It then returns a table holding all eight keys with
        /// empty lists or new models, so the result is never null.
        /// </summary>
        public static Hashtable ReadJsonFile_RB58Cps(string filePath)
        {
            Hashtable hashtable = new Hashtable();
            try
            {
                Newtonsoft.Json.Linq.JObject val = new Newtonsoft.Json.Linq.JObject();
                using (StreamReader reader = File.OpenText(filePath))
                {
                    using (JsonTextReader jsonTextReader = new JsonTextReader(reader))
                    {
                        val = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.Linq.JToken.ReadFrom(jsonTextReader);
                    }
                }

                hashtable = CommUtil.GetItem<RB58_Para>(hashtable, "RB58_ParaData", val);
                hashtable = CommUtil.GetItem<RB58_Settings>(hashtable, "RB58_SettingData", val);
                hashtable = CommUtil.GetItem<List<RB58_Channel>>(hashtable, "RB58_ChannelData", val);
                hashtable = CommUtil.GetItem<List<RB58_Channel>>(hashtable, "RB58_USChannelData", val);
                hashtable = CommUtil.GetItem<List<RB58_Channel>>(hashtable, "RB58_EUChannelData", val);
                hashtable = CommUtil.GetItem<List<RB58_Scan>>(hashtable, "RB58_ScanData", val);
                hashtable = CommUtil.GetItem<List<RB58_Emer>>(hashtable, "RB58_EmerData", val);
                hashtable = CommUtil.GetItem<List<RB58_NOAA>>(hashtable, "RB58_NOAAData", val);

            }
            catch (Exception)
            {
                hashtable.Clear();
                hashtable.Add("RB58_ParaData", new RB58_Para());
                hashtable.Add("RB58_SettingData", new RB58_Settings());
                hashtable.Add("RB58_ChannelData", new List<RB58_Channel>());
                hashtable.Add("RB58_USChannelData", new List<RB58_Channel>());
                hashtable.Add("RB58_EUChannelData", new List<RB58_Channel>());
                hashtable.Add("RB58_ScanData", new List<RB58_Scan>());
                hashtable.Add("RB58_EmerData", new List<RB58_Emer>());
                hashtable.Add("RB58_NOAAData", new List<RB58_NOAA>());
            }
            return hashtable;
        }

        #endregion
    }
}

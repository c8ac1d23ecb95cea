/*
 * Runs serial-port programming sessions for a radio whose handshake reply must carry the encoded
 * "H1": handshake, reading and writing the settings image, the contact book, images, font or audio
 * data, APRS symbols and firmware, plus JSON save and open and binary export. Each public
 * operation opens the port, sets serial.serialStatus and the step fields of the static
 * h1ConfigModel, and sends a first request. It then polls the status, page and finish fields that
 * the registered callbacks and the read/write utilities work on, reports through UpdateProgress
 * and closes the port. The buffers, H1_Table, h1ConfigModel and NewCurrSetInfo are static and
 * shared by every instance.
 */
using CpsHelper.Abstract;
using CpsHelper.Spec.H1;
using CpsHelper.Spec.H1.Enum;
using CpsHelper.Spec.H1.Model;
using static CpsHelper.Spec.H1.Model.H1DataModel;
using static CpsHelper.Spec.H1.Model.H1NewDataModel;
using StContactDMR = CpsHelper.Spec.H1.Model.H1DataModel.StContactDMR;
using StGroupNumberInfo = CpsHelper.Spec.H1.Model.H1NewDataModel.StGroupNumberInfo;
using CpsHelper.Spec.H1.Util;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec.H1.List;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace CpsHelper.Spec
{
    /// <summary>
    /// Implements ICps for this radio. Instance fields hold the serial stream and the legacy
    /// contact lists, while the static fields carry data from a read, through the Hashtable the UI
    /// edits, into a later write or file.
    /// </summary>
    public class H1Cps : ICps
    {
        /// <summary>
        /// Built once by InitSerial or InitSerialFirmwareStream. Every port method dereferences it
        /// without a null check, so one of those initialisers must run before Handshake, Read,
        /// Write or any transfer.
        /// </summary>
        public SerialOperationStreamUtil serial;

        /// <summary>
        /// Static receive image shared by all instances. The constructor, ReadDataByTypeNum and
        /// ReadPowerOnImage allocate it when it is null, and the feedback handler passes it by ref
        /// to the read utilities. HandleReciverEvent parses it into the settings struct and then
        /// sets it to null, so the next read needs a fresh allocation.
        /// </summary>
        public static byte[] DataByteArray;//接收releDMS数据集合

        /// <summary>
        /// Serialized settings for the write in progress. Write builds it from the settings struct,
        /// and the feedback handler passes it to the write utility with each reply. Most exit paths
        /// of Write set it back to null.
        /// </summary>
        public static byte[] WriteDataByteArray;//写频数据

        public NewCloneTypeEnum CurrentStep;

        /// <summary>
        /// Static key/value store that the UI reads and edits. Reads rebuild it from the device
        /// image, and GetAllInfor turns it back into the settings struct for Write and
        /// GenerateBinFile. Save and Open move it to and from JSON, and the contact list lives
        /// under the key H1_DMRContact.
        /// </summary>
        public static Hashtable H1_Table = new Hashtable();//跨域数据共享HashTable

        public List<StContactDMR> ContactDmrList;//数字联系人的list

        /// <summary>
        /// Legacy-protocol settings struct, filled from DataByteArray after a read and from
        /// H1_Table by GetAllInfor before a write.
        /// </summary>
        public ProgramData CurrSetInfo;//初始化一个结构体

        /// <summary>
        /// New-protocol settings struct. Open seeds its group-number totals and menu layout, and
        /// HandleReciverEvent replaces it after a read. GetAllInfor rebuilds it from H1_Table
        /// before Write and GenerateBinFile serialize it.
        /// </summary>
        public static NewProgramData NewCurrSetInfo;//初始化一个新的结构体

        public List<StContactDMR> BookContaceDataList;//数字联系人的list

        /// <summary>
        /// Static protocol model holding the protocol flag, the command builders, and the step,
        /// page index, page count and buffers that the request builders and feedback utilities
        /// share. Read swaps in a new instance, so state set earlier, such as totals loaded by
        /// Open, is dropped.
        /// </summary>
        public static H1CpsModel h1ConfigModel = new H1CpsModel();

        /// <summary>
        /// Set by HandleConnectEvent when the reply marks a rejected password. Handshake clears it
        /// before waiting and turns it into the "Handle_IsErrorPwd" message.
        /// </summary>
        public bool IsErrorPwd { get; set; }

        public string orderTitle = "RDTP";

        /// <summary>
        /// 进度更新
        /// </summary>
        public Func<string, int, int, Task> UpdateProgress { get; set; }

        /// <summary>
        /// Setting IsNewProtocol on the static model affects every instance. The receive buffer is
        /// allocated only when missing, sized to the marshalled new-protocol struct plus one byte,
        /// so a buffer left by an earlier instance is reused.
        /// </summary>
        public H1Cps()
        {
            h1ConfigModel.IsNewProtocol = true;
            if (DataByteArray == null || DataByteArray.Length == 0)
            {
                DataByteArray = new byte[Marshal.SizeOf(h1ConfigModel.IsNewProtocol ? (object)new NewProgramData() : new ProgramData()) + 1];
            }
        }

        /// <summary>
        /// Both operation and download initialisers build the same stream through InitSerial.
        /// </summary>
        public void InitSerialOperationStream()
        {
            InitSerial();
        }

        public void InitSerialDownloadStream()
        {
            InitSerial();
        }

        /// <summary>
        /// Builds the stream only when none exists, using the firmware connect handler, which
        /// accepts any reply. If InitSerial ran first, the existing stream keeps its own baud rate
        /// and handshake parser.
        /// </summary>
        public void InitSerialFirmwareStream(int BaudRate = 115200)
        {
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
                serial.BaudRate = BaudRate;
                serial.ConnectFunc = FirmwareHandleConnectEvent;
                serial.ReciverFeedbackFunc = HandleReciverFeedbackEvent;
            }
        }

        /// <summary>
        /// Opens the named port on the existing stream, so serial must already be built.
        /// </summary>
        public bool OpenPort(string port)
        {
            if (serial.SerialOpen(port))
                return true;
            else return false;
        }

        /// <summary>
        /// Handshake reply parser registered by InitSerial. A reply shorter than 8+2+1+1+8+4 = 24
        /// bytes sets no status, and so does one without 0 and 1 at offsets 14 and 15. In either
        /// case the 等待响应 state stays, H1_HandShakeDone times out and Handshake resends.
        /// </summary>
        private async Task HandleConnectEvent(byte[] buffer)
        {
            if (buffer.Length >= (8 + 2 + 1 + 1 + 8 + 4))
            {
                if (buffer[14] == 0 && buffer[15] == 1)
                {
                    // A 1 at offset 20 marks a rejected password. Any other value there starts the
                    // model bytes, which must equal the encoded "H1" over its full length for
                    // 握手成功.
                    if (buffer != null && buffer[20] != 1)
                    {
                        byte[] typeStr = DataConvertUtil.ASCIItoHEXByte("H1");
                        byte[] id = buffer.Skip(20).Take(typeStr.Length).ToArray();

                        //握手成功
                        if (id.SequenceEqual(typeStr))
                            serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.握手成功;
                        else
                            serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.握手失败;
                    }
                    else
                    {
                        IsErrorPwd = true;
                        serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.握手失败;
                    }
                }
            }

            await Task.CompletedTask;
        }


        /// <summary>
        /// Any reply at all counts as a successful handshake on the firmware link.
        /// </summary>
        private async Task FirmwareHandleConnectEvent(byte[] buffer)
        {
            serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.握手成功;
            await Task.CompletedTask;
        }

        /// <summary>
        /// Null-safe. It sets the status to 写频完成 before closing. Most operations call it in a
        /// branch and again in their finally block, so it runs more than once per operation.
        /// </summary>
        public void ClosePort()
        {
            if (serial != null)
            {
                serial.serialStatus = SerialOperationStreamUtil.SerialStatus.写频完成;
                serial.SerialClose();
            }
        }

        /// <summary>
        /// Opens the port, sends the handshake and waits, retrying while the wait fails. A silent
        /// radio costs one send plus 10 resends, each followed by a wait of about one second, so
        /// about 11 seconds. A 握手失败 status stops the retries at once.
        /// </summary>
        public async Task<ReturnResult> Handshake(string com, string strPwd = "00")
        {
            try
            {
                if (serial.SerialOpen(com))
                {
                    //配置握手指令
                    string handShakeStr = h1ConfigModel.IsNewProtocol ? h1ConfigModel.GetNewHandShakeStr(strPwd) : h1ConfigModel.HandShakeStr;
                    // The status pair is set before the first send because H1_HandShakeDone only
                    // keeps waiting while neither result status is present. The new-protocol
                    // command is built from strPwd, while the legacy one is fixed.
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.起始握手;
                    serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.等待响应;
                    serial.DataSend(handShakeStr);
                    //等待判断握手
                    int handMaxNum = 0;
                    IsErrorPwd = false;
                    var handCheck = await H1_HandShakeDone();
                    while (!handCheck && handMaxNum < 10)
                    {
                        if (serial.serialFeedbackStatus == SerialOperationStreamUtil.SerialFeedbackStatus.握手失败)
                        {
                            break;
                        }
                        serial.DataSend(handShakeStr);
                        handCheck = await H1_HandShakeDone();
                        handMaxNum++;
                    }
                    //关闭串口
                    ClosePort();
                    // IsErrorPwd is checked first, so a rejected password reports
                    // "Handle_IsErrorPwd" with Success false rather than the plain "Fail".
                    return new ReturnResult() { Success = handCheck, Msg = IsErrorPwd ? "Handle_IsErrorPwd" : handCheck ? "Success" : "Fail" };
                }
                else
                {
                    //关闭串口
                    ClosePort();
                    return new ReturnResult() { Success = false, Msg = "Fail" };
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error($"握手异常:{ex.ToString()}");
                //关闭串口
                ClosePort();
                return new ReturnResult() { Success = false, Msg = "Fail" };
            }
            finally
            {
                ClosePort();
            }
        }

        /// <summary>
        /// Firmware-link handshake: one send and one wait of about a second, with no retries. When
        /// the port does not open it returns false at once, though the finally block still calls
        /// ClosePort.
        /// </summary>
        public async Task<bool> DownFirawareHandshake(string com, string strPwd = "00")
        {
            try
            {
                if (serial.SerialOpen(com))
                {
                    //配置握手指令
                    string handShakeStr = h1ConfigModel.FlashDown_StartLinkStr;
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.起始握手;
                    serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.等待响应;
                    serial.DataSend(handShakeStr);
                    //等待判断握手 

                    var handCheck = await H1_HandShakeDone();
                    if (handCheck)
                    {
                        ClosePort();
                        return true;
                    }
                    else
                    {
                        ClosePort();
                        return false;

                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error($"握手异常:{ex.ToString()}");
                //关闭串口
                ClosePort();
                return false;
            }
            finally
            {
                ClosePort();
            }
        }

        /// <summary>
        /// Polls every 100 ms. dOut starts at 1 and is checked after each delay, so the wait ends
        /// after ten delays (dOut 2 through 11), about one second. Only 握手成功 returns true, and both
        /// a timeout and 握手失败 return false.
        /// </summary>
        async Task<bool> H1_HandShakeDone()
        {
            int dOut = 1;
            while (serial.serialFeedbackStatus != SerialOperationStreamUtil.SerialFeedbackStatus.握手成功 && serial.serialFeedbackStatus != SerialOperationStreamUtil.SerialFeedbackStatus.握手失败)
            {
                dOut++;
                await Task.Delay(100);
                if (dOut > 10)
                    return false;
            }
            if (serial.serialFeedbackStatus == SerialOperationStreamUtil.SerialFeedbackStatus.握手失败)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 读取设备参数
        /// </summary>
        /// <returns></returns>
        public async Task Read(string com)
        {
            // Reads the full settings image. The static model is first replaced by a fresh
            // new-protocol instance, which discards totals or buffers left by Open or an earlier
            // transfer. NewRead runs synchronously and blocks this call until every section is
            // read or one fails.
            try
            {
                if (serial.SerialOpen(com))
                {
                    // 初始化默认新协议
                    h1ConfigModel = new H1CpsModel()
                    {
                        IsNewProtocol = true
                    };
                    // Progress starts from zero. NewRead moves it past the header sections once
                    // the totals are known.
                    serial.packageIndex = 0;
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.收取信息;
                    if (h1ConfigModel.IsNewProtocol)
                    {
                        //新协议获取所有信息
                        NewRead();
                    }
                    else
                    {
                        //发送读取数据指令
                        h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.ReadRadioType;
                        h1ConfigModel.CurrentStepPageLen = h1ConfigModel.ReadRadioTypeLen;
                        h1ConfigModel.CurrentStepPageIndex = 0;
                        h1ConfigModel.CurrentStepNum = 14;
                        string packageInfoStr = h1ConfigModel.ReadRadioTypeStr;
                        serial.DataSend(packageInfoStr);
                        int i = 0;
                        // Legacy path: polls once per second until the status becomes Null. i
                        // passes 6000 after 6001 polls, about 100 minutes, and the read is then
                        // reported as failed.
                        while (serial.serialStatus != SerialOperationStreamUtil.SerialStatus.Null)
                        {
                            UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                            if (i > 6000)
                            {
                                UpdateProgress?.Invoke("Fail", 0, 0);
                                ClosePort();
                                return;
                            }
                            await Task.Delay(1000);
                            i++;
                        }
                        // The received image is parsed into the struct and H1_Table only after the
                        // status has reached Null.
                        HandleReciverEvent();
                        UpdateProgress?.Invoke("Success", 1, 1);
                        serial.IsFinish = false;
                        UpdateProgress?.Invoke("Analyzing", 1, 1);
                        ClosePort();
                    }
                }
            }
            catch (Exception ex)
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
                LogsUtil.Error("H1_Read:" + ex.ToString());
            }
            finally
            {
                ClosePort();
            }
        }


        /// <summary>
        /// 新协议读频命令
        /// </summary>

        public void NewRead()
        {
            //逐步读取联系人信息
            var cloneTypeEnumList = Enum.GetValues(typeof(NewCloneTypeEnum)).Cast<NewCloneTypeEnum>().Skip(2).Take(22);
            // Reads sections one at a time in the enum's ascending value order, skipping its first
            // two values and taking the next 22. Each ReadByOperationNum call blocks until its
            // pages arrive. ContactBookList is left out here and read separately by
            // ReadDataByTypeNum.
            foreach (var item in cloneTypeEnumList)
            {
                // When CommSettingInfo comes up, CurrentStepAllBuffer still holds the bytes
                // collected for the preceding step, parsed from offset 0 as the group-number
                // totals, so that step must precede it in the enum. NewToalNum sizes the remaining
                // sections from those totals. Progress then jumps past the four header sections
                // already read.
                if (item == NewCloneTypeEnum.CommSettingInfo)
                {
                    // 第一个读操作 获取总数定义段大小
                    StGroupNumberInfo newTotalNumInfo = CommUtil.ByteArrayToStruct<StGroupNumberInfo>(h1ConfigModel.CurrentStepAllBuffer, 0);
                    // 初始化H1GetInfo.cs新结构体长度定义
                    h1ConfigModel.NewToalNum(newTotalNumInfo, serial.serialStatus == SerialOperationStreamUtil.SerialStatus.收取信息);
                    // 初始化总帧数
                    serial.packageIndex = h1ConfigModel.CommHeadNewPageLen + h1ConfigModel.RadioInfoNewPageLen + h1ConfigModel.RadioVersionNewPageLen + h1ConfigModel.TotalNumNewPageLen;
                    // The total frame count for the whole image is computed from the model now
                    // that the section sizes are set.
                    serial.totalpackage = H1CpsUtil.GetNewDataLen(h1ConfigModel);
                }
                if (item != NewCloneTypeEnum.ContactBookList)
                {
                    var result = ReadByOperationNum(item);
                    if (!result)
                    {
                        // On failure ReadByOperationNum has already sent the end command, reported
                        // Fail and closed the port, so nothing more is done here.
                        return;
                    }
                }

            }
            //发送结束读频指令
            h1ConfigModel.CurrentStepBuffer = null;
            h1ConfigModel.CurrentStepAllBuffer = null;
            // The status goes to Null before the end command, so the feedback handler ignores any
            // reply to it; it only acts in 收取信息 and 写频进度.
            serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Null;
            serial.DataSend(h1ConfigModel.GetNewReadStr(111, 0, 0));
            // Parsing runs here, synchronously, before Success and Analyzing are reported.
            HandleReciverEvent();
            UpdateProgress?.Invoke("Success", 1, 1);
            serial.IsFinish = false;
            UpdateProgress?.Invoke("Analyzing", 1, 1);
            ClosePort();
        }
        /// <summary>
        /// 数据发送
        /// </summary>
        /// <param name="action"></param>
        public void DataSend(Action action)
        {
            // Runs the action up to six times (i from 0 to 5), waiting 500 ms after each run and
            // stopping as soon as serial.IsFinish is true. It blocks the caller for at most about
            // three seconds.
            for (int i = 0; i <= 5; i++)
            {
                action();
                Task.Delay(500).Wait();
                if (serial.IsFinish)
                    break;
            }
        }

        /// <summary>
        /// 写频
        /// </summary>
        /// <returns></returns>
        public async Task Write(string com)
        {
            // Writes the settings edited in H1_Table. GetAllInfor must succeed before anything is
            // sent. The first section then goes out, and a once-per-second loop watches
            // serial.packageIndex for progress, resending the current page while it stalls.
            try
            {
                if (serial.SerialOpen(com))
                {
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.写频进度;
                    if (GetAllInfor())
                    {
                        try
                        {
                            // 新协议
                            if (h1ConfigModel.IsNewProtocol)
                            {
                                /* 写入分2步：
                                    * 1、先发送基本信息（型号、固件版本、版本）使频率表能正确；
                                    * 2、再依次发送其他信息
                                    */
                                WriteDataByteArray = CommUtil.StructureToByteArray(NewCurrSetInfo);
                                if (WriteDataByteArray != null)
                                {
                                    // 第一步：写入设备基本信息
                                    h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.WriteReadRadioType;
                                    // These step fields are set before sending because the reply
                                    // handler receives this same model by ref.
                                    h1ConfigModel.CurrentStep = NewCloneTypeEnum.RadioVersion;
                                    h1ConfigModel.CurrentStepPageLen = 5;
                                    h1ConfigModel.CurrentStepPageIndex = 0;
                                    h1ConfigModel.CurrentStepPageCount = 1;
                                    h1ConfigModel.ReadByteNum = h1ConfigModel.RadioVersionNewPageLen;
                                    serial.totalpackage = H1CpsUtil.GetNewDataLen(h1ConfigModel);
                                    // Page 0 of a one-page step carries the RadioVersionNewPageLen
                                    // bytes found at offset 82 of the serialized struct. Spaces
                                    // are stripped from the command string before it is sent.
                                    serial.DataSend(h1ConfigModel.GetNewWirteStr((int)h1ConfigModel.CurrentStep, 0, 1, WriteDataByteArray.Skip(82).Take(h1ConfigModel.RadioVersionNewPageLen).ToArray()).Replace(" ", ""));
                                }
                                else
                                {
                                    UpdateProgress?.Invoke("Fail", 0, 0);
                                    ClosePort();
                                    return;
                                }
                            }
                            else
                            {
                                WriteDataByteArray = CommUtil.StructureToByteArray(CurrSetInfo);
                                //发送写获取总数据指令 
                                h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.WriteReadRadioType;
                                h1ConfigModel.CurrentStepPageLen = 5;
                                serial.DataSend(h1ConfigModel.WriteTotalNumStr(WriteDataByteArray).Replace(" ", ""));
                            }
                            // pageIndex remembers the last packageIndex seen, and pageIndexNum
                            // counts one-second ticks without change. While the transfer is
                            // stalled, each tick resends the current 1024-byte page. Once five
                            // resends pass without movement and packageIndex has not reached
                            // totalpackage, the write fails. Page index 3, for example, resends
                            // bytes 3072 to 4095 of CurrentStepAllBuffer.
                            int i = 0, pageIndex = 0, pageIndexNum = 0;
                            while (serial.serialStatus != SerialOperationStreamUtil.SerialStatus.写频成功 && serial.serialStatus != SerialOperationStreamUtil.SerialStatus.写频失败)
                            {
                                if (pageIndex != serial.packageIndex)
                                {
                                    pageIndexNum = 0;
                                    pageIndex = serial.packageIndex;
                                }
                                else
                                {
                                    if (pageIndexNum >= 5 && serial.packageIndex != serial.totalpackage)
                                    {
                                        WriteDataByteArray = null;
                                        UpdateProgress?.Invoke("Fail", 0, 0);
                                        ClosePort();
                                        return;
                                    }
                                    if (h1ConfigModel.CurrentStepAllBuffer != null)
                                    {
                                        var dataBuffer = h1ConfigModel.CurrentStepAllBuffer.Skip(h1ConfigModel.CurrentStepPageIndex * 1024).Take(1024).ToArray();
                                        serial.DataSend(h1ConfigModel.GetNewWirteStr((int)h1ConfigModel.CurrentStep, h1ConfigModel.CurrentStepPageIndex, h1ConfigModel.CurrentStepPageCount, dataBuffer));
                                    }
                                    pageIndexNum++;
                                }
                                UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                                // Overall cap: i passes 2000 after 2001 ticks, about 33 minutes.
                                if (i > 2000)
                                {
                                    h1ConfigModel.CurrentStepAllBuffer = null;
                                    WriteDataByteArray = null;
                                    UpdateProgress?.Invoke("Fail", 0, 0);
                                    ClosePort();
                                    return;
                                }
                                await Task.Delay(1000);
                                i++;
                            }

                            // Both outcomes clear the shared buffers so the next operation starts
                            // without stale data.
                            if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.写频失败)
                            {
                                h1ConfigModel.CurrentStepAllBuffer = null;
                                WriteDataByteArray = null;
                                UpdateProgress?.Invoke("Fail", 1, 1);
                                serial.IsFinish = false;
                                ClosePort();
                            }
                            else
                            {
                                h1ConfigModel.CurrentStepAllBuffer = null;
                                WriteDataByteArray = null;
                                UpdateProgress?.Invoke("Success", 1, 1);
                                serial.IsFinish = false;
                                ClosePort();
                            }
                        }
                        catch (Exception ex)
                        {
                            h1ConfigModel.CurrentStepAllBuffer = null;
                            UpdateProgress?.Invoke("Fail", 1, 1);
                            serial.IsFinish = false;
                            UpdateProgress?.Invoke("Analyzing", 1, 1);
                            ClosePort();
                            WriteDataByteArray = null;
                            LogsUtil.Error(ex.StackTrace);
                        }
                    }
                    else
                    {
                        // GetAllInfor returned false, so nothing is sent to the radio.
                        h1ConfigModel.CurrentStepAllBuffer = null;
                        UpdateProgress?.Invoke("Fail", 1, 1);
                        ClosePort();
                        return;
                    }
                }
                else
                {
                    h1ConfigModel.CurrentStepAllBuffer = null;
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    ClosePort();
                    return;
                }
            }
            catch (Exception ex)
            {
                UpdateProgress?.Invoke("Fail", 1, 1);
                serial.IsFinish = false;
                LogsUtil.Error("H1_Write" + ex.ToString());
            }
            finally
            {
                ClosePort();
            }
        }

        /// <summary>
        /// 读取接收数据 处理
        /// </summary>
        public void HandleReciverEvent()
        {
            // Turns the received image into data for the UI. H1_Table.Clear empties the old
            // instance, so any other holder of that reference sees it emptied, before the field is
            // replaced by the table built from the struct. DataByteArray is released after
            // parsing. Exceptions are logged and swallowed, which can leave H1_Table cleared.
            try
            {
                if (h1ConfigModel.IsNewProtocol)
                {
                    NewCurrSetInfo = CommUtil.ByteArrayToStruct<NewProgramData>(DataByteArray, 0);
                    H1_Table.Clear();
                    DataByteArray = null;
                    H1_Table = H1NewReadUtil.GetDataByByteAry(NewCurrSetInfo);
                    h1ConfigModel.CurrentStepBuffer = null;
                    h1ConfigModel.CurrentStepAllBuffer = null;
                }
                else
                {
                    // The legacy utility fills H1_Table in place through ref and also works with
                    // ContactDmrList.
                    CurrSetInfo = CommUtil.ByteArrayToStruct<ProgramData>(DataByteArray, 0);
                    H1_Table.Clear();
                    DataByteArray = null;
                    H1ReadUtil.GetDataByByteAry(h1ConfigModel, ContactDmrList, ref CurrSetInfo, ref H1_Table);
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                return;
            }
        }

        /// <summary>
        /// 反馈的数据
        /// </summary>
        /// <param name="e"></param>
        private async Task HandleReciverFeedbackEvent(byte[] e)
        {
            // Feedback callback registered on the stream. It copies the incoming buffer, then
            // dispatches by protocol and serial status. In the new protocol any status other than
            // 收取信息 or 写频进度 is ignored, which is why the read methods set Null before sending their
            // end command.
            try
            {
                byte[] buffer = e.ToArray();
                if (h1ConfigModel.IsNewProtocol)
                {
                    if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.收取信息)
                    {
                        H1NewReadUtil.NewHandleReciverFeedbackEvent(buffer, ref h1ConfigModel, ref serial, ref DataByteArray);
                        buffer = null;
                    }
                    else if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.写频进度)
                    {
                        // 固件写入
                        if ((int)h1ConfigModel.CurrentGetInfoStep >= 86)
                        {
                            // CurrentGetInfoStep values of 86 and up send replies to firmware
                            // flashing, and lower values go to the settings write utility.
                            H1ReadUtil.FlashFirmware(buffer, ref h1ConfigModel, ref serial);
                        }
                        else
                        {
                            // The write path pauses 20 ms, blocking this callback, before handing
                            // the reply to the write utility.
                            Task.Delay(20).Wait();
                            H1NewWriteUtil.HandleReciverFeedbackEvent(buffer, ref serial, WriteDataByteArray, ref h1ConfigModel);
                        }
                    }
                }
                else
                    H1ReadUtil.HandleReciverFeedbackEvent(buffer, ref h1ConfigModel, ref serial, ref DataByteArray, ref ContactDmrList, ref WriteDataByteArray, ref BookContaceDataList);
            }
            catch (Exception ex)
            {
                // Any exception here ends the operation. IsFinish lets ReadByOperationNum stop
                // waiting, the Null status ends the legacy read loop, and Fail is reported before
                // the port is closed.
                serial.IsFinish = true;
                serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Null;
                UpdateProgress?.Invoke("Fail", 0, 0);
                ClosePort();
                LogsUtil.Info(ex.ToString());
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// 获取UI界面所有信息
        /// </summary>
        /// <returns></returns>
        public bool GetAllInfor()
        {
            // Collects H1_Table into the settings struct for the active protocol. Only the
            // new-protocol utility can clear IsSuccess, so the legacy branch always returns true.
            bool IsSuccess = true;
            if (h1ConfigModel.IsNewProtocol)
            {
                NewCurrSetInfo = H1NewWriteUtil.GetAllInfo(NewCurrSetInfo, H1_Table, ref h1ConfigModel, ref IsSuccess);
            }
            else
            {
                // The legacy utility fills a freshly created ContactDmrList, so contacts from an
                // earlier call do not carry over.
                ContactDmrList = new List<StContactDMR>();
                CurrSetInfo = H1WriteUtil.GetAllInfo(CurrSetInfo, H1_Table, ref ContactDmrList);
            }
            return IsSuccess;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        public bool Save(string filePath)
        {
            // Saves H1_Table as JSON, adding RadioType "H1" when the key is missing. It returns
            // false for an empty path or a null table, and when writing throws.
            try
            {
                if (!string.IsNullOrEmpty(filePath) && H1_Table != null)
                {
                    if (!H1_Table.ContainsKey("RadioType"))
                        H1_Table.Add("RadioType", "H1");
                    File.WriteAllText(filePath, JsonUtil.ToJson(H1_Table, false));
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Loads H1_Table from a JSON file and, in the new protocol, builds a fresh NewCurrSetInfo.
        /// It runs synchronously and returns an already finished Task. False means the file gave no
        /// table or something threw, for example when the stored totals cannot be cast to
        /// StGroupNumberInfo.
        /// </summary>
        public Task<bool> Open(string filePath)
        {
            try
            {
                H1_Table = H1CpsUtil.ReadJsonFile_H1Cps(filePath);
                if (H1_Table == null)
                    return Task.FromResult(false);
                if (h1ConfigModel.IsNewProtocol)
                {
                    NewCurrSetInfo = new NewProgramData();
                    // Without this key the new struct keeps its default totals and menus, and
                    // NewTotalNumInfo keeps its previous value.
                    if (H1_Table.ContainsKey("H1_NewTotalNumInfo"))
                    {
                        var regData = H1_Table["H1_NewTotalNumInfo"];
                        // A null value under the key falls back to StGroupNumberInfo(1).
                        h1ConfigModel.NewTotalNumInfo = regData != null ? (StGroupNumberInfo)H1_Table["H1_NewTotalNumInfo"] : new StGroupNumberInfo(1);
                        NewCurrSetInfo.GroupNumberInfo = h1ConfigModel.NewTotalNumInfo;
                        // 转换菜单格式
                        NewCurrSetInfo.MenuCovert = MenuUtil.WriteMenuData(NewCurrSetInfo.MenuCovert, ZentaRo.Model.Spec.H1.Menu.H1_DigitalMenu.NewDigitalMenuData());
                        // Menu conversion runs four times, for digital, common, analog and then
                        // setting menus. Each call takes the result of the previous one.
                        NewCurrSetInfo.MenuCovert = MenuUtil.WriteMenuData(NewCurrSetInfo.MenuCovert, ZentaRo.Model.Spec.H1.Menu.H1_CommonMenu.NewCommonMenuData());
                        NewCurrSetInfo.MenuCovert = MenuUtil.WriteMenuData(NewCurrSetInfo.MenuCovert, ZentaRo.Model.Spec.H1.Menu.H1_AnalogMenu.NewAnalogMenuData());
                        NewCurrSetInfo.MenuCovert = MenuUtil.WriteMenuData(NewCurrSetInfo.MenuCovert, ZentaRo.Model.Spec.H1.Menu.H1_SettingMenu.NewSettingMenuData());
                    }
                }
                else
                    CurrSetInfo = new ProgramData();
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Writes the new-protocol struct, refreshed from H1_Table by GetAllInfor, to filePath as
        /// raw marshalled bytes. It returns false when GetAllInfor fails or the write throws.
        /// </summary>
        public bool GenerateBinFile(string filePath)
        {
            try
            {
                if (GetAllInfor())
                {
                    byte[] bytes = CommUtil.StructureToByteArray(NewCurrSetInfo);
                    using (FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        fs.Write(bytes, 0, bytes.Length);
                        fs.Close();
                    }
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                return false;
            }
        }

        public bool ReadJsonFile(string filePath)
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// async void, so callers cannot await it, and Open runs synchronously anyway. When the
        /// factory-settings JSON under Assets/Resource/FactoryData in the application folder
        /// exists, it replaces H1_Table.
        /// </summary>
        public async void InitFactoryDataByNewCps()
        {
            var factoryDataPath = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/H1_出厂设置参数.json";
            if (File.Exists(factoryDataPath))
            {
                await Open(factoryDataPath);
            }
        }

        /// <summary>
        /// 读频
        /// </summary>
        /// <returns></returns>
        public async void ReadDataByTypeNum(string com, int type)
        {
            // Reads only the contact list; type 1 is the only value handled. Any other type opens
            // the port and closes it again in finally. async void, so the caller cannot await it,
            // and ReadByOperationNum blocks while pages arrive.
            try
            {
                if (serial.SerialOpen(com))
                {
                    // A one-entry ContactBookData gives the marshalled size of the whole book. Its
                    // ContactInfoList length is the capacity passed to SetConBookListLen to size
                    // the read.
                    ContactBookData contactBook = new ContactBookData(1);
                    int totalSize = Marshal.SizeOf(contactBook);
                    // An existing buffer that is already large enough is reused; only a missing or
                    // smaller one is replaced.
                    if (DataByteArray == null || DataByteArray.Length < totalSize)
                        DataByteArray = new byte[totalSize + 1];
                    serial.packageIndex = 0;
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.收取信息;
                    if (type == 1)
                    {
                        h1ConfigModel.SetConBookListLen(contactBook.ContactInfoList.Length);
                        var buffer = new byte[h1ConfigModel.ContactBookListNewPageLen];
                        serial.totalpackage = h1ConfigModel.ContactBookListNewPageLen;
                        if (ReadByOperationNum(NewCloneTypeEnum.ContactBookList))
                        {
                            // 联系人索引
                            var contactList = H1NewReadUtil.GetContactList(CommUtil.ByteArrayToStruct<ContactBookData>(DataByteArray.Skip(6 * 1024 * 1024).Take(totalSize).ToArray(), 0));
                            // The book is parsed from offset 6 * 1024 * 1024 = 6,291,456 of
                            // DataByteArray. Removing the key first lets Add replace the list
                            // without throwing on a duplicate key.
                            if (H1_Table.ContainsKey("H1_DMRContact"))
                                H1_Table.Remove("H1_DMRContact");
                            H1_Table.Add("H1_DMRContact", contactList);

                            // As in NewRead, the status goes to Null before the end command so the
                            // feedback handler ignores the reply.
                            serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Null;
                            serial.DataSend(h1ConfigModel.GetNewReadStr(111, 0, 0));

                            DataByteArray = null;
                            UpdateProgress?.Invoke("Success", 1, 1);
                            serial.IsFinish = false;
                            UpdateProgress?.Invoke("Analyzing", 1, 1);
                            ClosePort();
                        }
                        else
                        {
                            DataByteArray = null;
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            serial.DataSend(h1ConfigModel.GetNewReadStr(111, 0, 0));
                            ClosePort();
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                DataByteArray = null;
                LogsUtil.Error("H1CPS Read " + ex.ToString());
                UpdateProgress?.Invoke("Fail", 0, 0);
                ClosePort();
            }
            finally
            {
                ClosePort();
            }
        }


        /// <summary>
        /// 写频
        /// </summary>
        /// <returns></returns>
        public async void WriteDataByTypeNum(string com)
        {
            try
            {
                if (serial.SerialOpen(com))
                {
                    //读取本地数据对应关系
                    var regDataList = H1_Table["H1_DMRContact"] as List<H1_DMRContact>;

                    // 联系人索引取值赋值
                    regDataList = regDataList.OrderBy(l => l.ContactID).ToList();
                    // Writes the contact list stored under H1_DMRContact, sorted by ContactID, as
                    // the contact-book section. If the key is missing or holds another type, the
                    // list is null, OrderBy throws and the catch reports Fail. Every step, page
                    // and buffer field is set before the first send because the reply handler
                    // works from this model.
                    h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.ReadRadioType;
                    serial.packageIndex = 0;
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.写频进度;
                    ContactBookData contactBook = new ContactBookData(1);
                    contactBook = H1NewWriteUtil.WriteContactList(contactBook, regDataList);
                    // Here the section length comes from the actual contact count, not from the
                    // capacity used when reading.
                    h1ConfigModel.SetConBookListLen(regDataList.Count);
                    serial.totalpackage = h1ConfigModel.ContactBookListNewPageLen;
                    h1ConfigModel.CurrentStepAllBuffer = CommUtil.StructureToByteArray(contactBook);
                    h1ConfigModel.CurrentStep = NewCloneTypeEnum.ContactBookList;
                    h1ConfigModel.CurrentStepPageLen = 5;
                    h1ConfigModel.CurrentStepPageIndex = 0;
                    // Page count is the length divided by 1024, rounded up: 2,500 bytes give 2
                    // full pages plus 452 bytes, so 3 pages. The first send carries at most 1024
                    // bytes, or the whole section when it is shorter. A 700-byte section, for
                    // example, goes in one page.
                    h1ConfigModel.CurrentStepPageCount = h1ConfigModel.ContactBookListNewPageLen / 1024;
                    if (h1ConfigModel.ContactBookListNewPageLen % 1024 > 0)
                        h1ConfigModel.CurrentStepPageCount += 1;
                    h1ConfigModel.ReadByteNum = h1ConfigModel.ContactBookListNewPageLen > 1024 ? 1024 : h1ConfigModel.ContactBookListNewPageLen;
                    var dataBuffer = h1ConfigModel.CurrentStepAllBuffer.Take(h1ConfigModel.ReadByteNum).ToArray();
                    serial.DataSend(h1ConfigModel.GetNewWirteStr((int)h1ConfigModel.CurrentStep, h1ConfigModel.CurrentStepPageIndex, h1ConfigModel.CurrentStepPageCount, dataBuffer));

                    // Polls every 500 ms, and pageIndexNum counts ticks since packageIndex last
                    // changed. While stalled, the current page is resent on every tenth tick,
                    // about every 5 seconds. After more than 50 stalled ticks, about 25 seconds,
                    // the write fails unless packageIndex has reached totalpackage.
                    int i = 0, pageIndex = 0, pageIndexNum = 0;
                    while (serial.serialStatus != SerialOperationStreamUtil.SerialStatus.写频成功 && serial.serialStatus != SerialOperationStreamUtil.SerialStatus.写频失败)
                    {
                        if (pageIndex != serial.packageIndex)
                        {
                            pageIndexNum = 0;
                            pageIndex = serial.packageIndex;
                        }
                        else
                        {
                            if (pageIndexNum > 50 && serial.packageIndex != serial.totalpackage)
                            {
                                LogsUtil.Error("-------------------结束写频操作中断-------------------");
                                UpdateProgress?.Invoke("Fail", 0, 0);
                                ClosePort();
                                return;
                            }
                            if (pageIndexNum != 0)
                            {
                                if (pageIndexNum % 10 == 0)
                                {
                                    serial.DataSend(h1ConfigModel.GetNewWirteStr((int)h1ConfigModel.CurrentStep, h1ConfigModel.CurrentStepPageIndex, h1ConfigModel.CurrentStepPageCount, h1ConfigModel.CurrentStepAllBuffer.Skip(h1ConfigModel.CurrentStepPageIndex * 1024).Take(1024).ToArray()));
                                }
                            }
                        }
                        pageIndexNum++;
                        UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                        // Overall cap: i passes 600000 only after about 300,000 seconds of 500 ms
                        // ticks.
                        if (i > 600000)
                        {
                            LogsUtil.Error("-------------------结束写频操作超时-------------------");
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            ClosePort();
                            return;
                        }
                        await Task.Delay(500);
                        i++;
                    }
                    if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.写频失败)
                    {
                        LogsUtil.Error("-------------------结束写频操作失败-------------------");
                        UpdateProgress?.Invoke("Fail", 1, 1);
                        serial.IsFinish = false;
                        UpdateProgress?.Invoke("Analyzing", 1, 1);
                        ClosePort();
                    }
                    else
                    {
                        LogsUtil.Info("-------------------结束写频操作成功-------------------");
                        UpdateProgress?.Invoke("Success", 1, 1);
                        serial.IsFinish = false;
                        UpdateProgress?.Invoke("Analyzing", 1, 1);
                        ClosePort();
                    }
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error("-------------------结束写频操作错误-------------------");
                LogsUtil.Error("H1CPS Write " + ex.ToString());
                UpdateProgress?.Invoke("Fail", 0, 0);
                ClosePort();
            }
            finally
            {
                ClosePort();
            }
        }

        /// <summary>
        /// 根据操作指令读取设备数据
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool ReadByOperationNum(NewCloneTypeEnum item)
        {
            // Reads one section page by page and blocks the calling thread while waiting.
            // ChannelList takes two pages and every other section one. Each page gets up to five
            // sends, and each send waits up to 40 × 50 ms = 2 s for serial.IsFinish. A silent
            // radio therefore costs about 10 seconds per page before the read is abandoned.
            h1ConfigModel.CurrentStepPageCount = 1;
            h1ConfigModel.CurrentStepAllBuffer = null;
            int idNum = 0;
            try
            {
                // The request number comes from matching the section's enum name in
                // NewFileAddrReadEnum. If there is no match the error is logged and CurrentStepNum
                // stays 0.
                idNum = (int)Enum.Parse(typeof(NewFileAddrReadEnum), item.ToString());
            }
            catch (Exception)
            {
                LogsUtil.Error("H1NewReadUtil-NewHandleReciverFeedbackEvent下NewFileAddrReadEnum枚举值不包含" + h1ConfigModel.CurrentStep.ToString() + " ");
            }
            h1ConfigModel.CurrentStepNum = idNum;
            if (item == NewCloneTypeEnum.ChannelList)
                h1ConfigModel.CurrentStepPageCount = 2;
            for (int pageIndex = 0; pageIndex < h1ConfigModel.CurrentStepPageCount; pageIndex++)
            {
                // Progress is reported only for sections whose value exceeds 5. It shows 1/1 once
                // packageIndex passes totalpackage, and replaces a negative index with 0 and a
                // negative total with 1.
                if ((int)item > 5)
                {
                    if (serial.packageIndex > serial.totalpackage)
                        UpdateProgress?.Invoke("Progress", 1, 1);
                    else
                        UpdateProgress?.Invoke("Progress", serial.packageIndex < 0 ? 0 : serial.packageIndex, serial.totalpackage < 0 ? 1 : serial.totalpackage);
                }
                // IsFinish and the page fields are reset before each page because the wait below
                // treats IsFinish as this page's completion, and the reply handler reads these
                // fields.
                serial.IsFinish = false;
                h1ConfigModel.CurrentStep = item;
                h1ConfigModel.CurrentStepPageIndex = pageIndex;
                h1ConfigModel.CurrentStepPageLen = 0;
                h1ConfigModel.CurrentStepBuffer = null;
                var packageInfoStr = h1ConfigModel.GetNewReadStr((int)item, pageIndex, 2);
                for (int i = 0; i < 5; i++)
                {
                    h1ConfigModel.CurrentStepBuffer = null;
                    serial.DataSend(packageInfoStr);
                    for (int j = 0; !serial.IsFinish && j < 40; j++)
                    {
                        // 读取设备数据超时40*50=2s
                        Task.Delay(50).Wait();
                    }
                    if (serial.IsFinish)
                    {
                        break;
                    }
                }
                // After five unanswered sends the end command is sent, Fail is reported and the
                // port is closed before returning false.
                if (!serial.IsFinish)
                {
                    LogsUtil.Info("-------------------结束读频操作-------------------");
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    serial.DataSend(h1ConfigModel.GetNewReadStr(111, 0, 0));
                    ClosePort();
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// 写频
        /// </summary>
        /// <param name="com">COM口名称</param>
        /// <param name="filePath">BMP、WAV字库名称</param>
        /// <param name="stepCode">刷入字库代码1：BMP 2：WAV</param>
        /// <returns></returns>
        public async Task WriteBytebaseData(string com, string filePath, int stepCode)
        {
            // Sends a whole file to the radio. stepCode 98 selects BytebaseData and 97 selects
            // AudioData; with any other code except 96, CurrentStep keeps its previous value. Code
            // 96 hands the file to the APRS symbol writer instead. Nothing is sent when the path
            // is empty or the file is missing.
            try
            {
                if (serial.SerialOpen(com))
                {
                    h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.ReadRadioType;
                    if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath) && stepCode != 96)
                    {
                        h1ConfigModel.CurrentStepAllBuffer = File.ReadAllBytes(filePath);
                        if (h1ConfigModel.CurrentStepAllBuffer != null)
                        {
                            serial.serialStatus = SerialOperationStreamUtil.SerialStatus.写频进度;
                            if (stepCode == 98)
                                h1ConfigModel.CurrentStep = NewCloneTypeEnum.BytebaseData;
                            else if (stepCode == 97)
                                h1ConfigModel.CurrentStep = NewCloneTypeEnum.AudioData;
                            h1ConfigModel.ReadByteNum = 1024;
                            serial.totalpackage = h1ConfigModel.CurrentStepAllBuffer.Length;
                            // The file is split into 1024-byte pages, rounded up: 10,500 bytes
                            // give 10 full pages plus 260 bytes, so 11 pages. totalpackage holds
                            // the byte length, not the page count.
                            h1ConfigModel.CurrentStepPageCount = h1ConfigModel.CurrentStepAllBuffer.Length / h1ConfigModel.ReadByteNum;
                            if (h1ConfigModel.CurrentStepAllBuffer.Length % h1ConfigModel.ReadByteNum > 0)
                                h1ConfigModel.CurrentStepPageCount += 1;
                            h1ConfigModel.CurrentStepPageIndex = 0;
                            var buffer = h1ConfigModel.GetNewWirteFontStr1((int)h1ConfigModel.CurrentStep, h1ConfigModel.CurrentStepPageIndex, h1ConfigModel.CurrentStepPageCount, h1ConfigModel.CurrentStepAllBuffer.Take(h1ConfigModel.ReadByteNum).ToArray());
                            // This first page goes out as a byte array through DataSendByte, built
                            // by GetNewWirteFontStr1, rather than as a command string.
                            serial.DataSendByte(buffer);
                            int i = 0;
                            // This loop ends on success, on failure, or after about 6000 seconds.
                            while (serial.serialStatus != SerialOperationStreamUtil.SerialStatus.写频成功 && serial.serialStatus != SerialOperationStreamUtil.SerialStatus.写频失败)
                            {
                                UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                                if (i > 6000)
                                {
                                    UpdateProgress?.Invoke("Fail", 0, 0);
                                    ClosePort();
                                    return;
                                }
                                await Task.Delay(1000);
                                i++;
                            }

                            // On failure the file buffer is released before Fail is reported.
                            if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.写频失败)
                            {
                                h1ConfigModel.CurrentStepAllBuffer = null;
                                UpdateProgress?.Invoke("Fail", 0, 0);
                                ClosePort();
                                return;
                            }
                            UpdateProgress?.Invoke("Success", 1, 1);
                            serial.IsFinish = false;
                            h1ConfigModel.CurrentStepAllBuffer = null;
                            UpdateProgress?.Invoke("Analyzing", 1, 1);
                            ClosePort();
                        }
                    }
                    else if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath) && stepCode == 96)
                        await WriteAprsSymbolDataCore(filePath, serial);
                }
            }
            catch (Exception ex)
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
                ClosePort();
                LogsUtil.Error("H1_WriteBytebaseData: " + ex.ToString());
            }
            finally
            {
                ClosePort();
            }
        }


        /// <summary>
        /// 处理信标/APRS图标数据
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="serial"></param>
        public async void WriteAprsSymbolData(string filePath, SerialOperationStreamUtil serial)
        {
            // async void wrapper for callers that do not await. WriteAprsSymbolDataCore catches
            // its own exceptions.
            await WriteAprsSymbolDataCore(filePath, serial);
        }

        /// <summary>
        /// Writes a symbol file as the BeaconAprsSymBolData section in 1024-byte pages, after
        /// checking that the embedded symbol resources load. The serial parameter hides the field
        /// here: sends and status checks use the parameter, while ClosePort acts on the field.
        /// DataByteArray and CurrentStepAllBuffer refer to the same file array.
        /// </summary>
        private async Task WriteAprsSymbolDataCore(string filePath, SerialOperationStreamUtil serial)
        {
            try
            {
                var BeaconAPRSSymbols = EmbededUtil.GetH1SymbolRes();
                if (BeaconAPRSSymbols == null || BeaconAPRSSymbols.Count == 0)
                {
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    ClosePort();
                    return;
                }
                h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.ReadRadioType;
                DataByteArray = File.ReadAllBytes(filePath);
                h1ConfigModel.CurrentStepAllBuffer = DataByteArray;
                serial.totalpackage = DataByteArray.Length;
                serial.serialStatus = SerialOperationStreamUtil.SerialStatus.写频进度;
                h1ConfigModel.ReadByteNum = 1024;
                h1ConfigModel.CurrentStepPageCount = h1ConfigModel.CurrentStepAllBuffer.Length / h1ConfigModel.ReadByteNum;
                if (h1ConfigModel.CurrentStepAllBuffer.Length % h1ConfigModel.ReadByteNum > 0)
                    h1ConfigModel.CurrentStepPageCount += 1;
                h1ConfigModel.CurrentStepPageIndex = 0;
                h1ConfigModel.CurrentStep = NewCloneTypeEnum.BeaconAprsSymBolData;
                serial.DataSend(h1ConfigModel.GetNewWirteStr((int)h1ConfigModel.CurrentStep, 0, h1ConfigModel.CurrentStepPageCount, h1ConfigModel.CurrentStepAllBuffer.Take(1024).ToArray()).Replace(" ", ""));
                int i = 0;
                // Waits only for 写频成功, polling once a second. After 401 polls, about 400 seconds,
                // Fail is reported.
                while (serial.serialStatus != SerialOperationStreamUtil.SerialStatus.写频成功)
                {
                    UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                    if (i > 400)
                    {
                        UpdateProgress?.Invoke("Fail", 0, 0);
                        ClosePort();
                        DataByteArray = null;
                        return;
                    }
                    await Task.Delay(1000);
                    i++;
                }
                UpdateProgress?.Invoke("Success", 1, 1);
                serial.IsFinish = false;
                DataByteArray = null;
                h1ConfigModel.CurrentStepAllBuffer = null;
                UpdateProgress?.Invoke("Analyzing", 1, 1);
                ClosePort();
            }
            catch (Exception ex)
            {
                DataByteArray = null;
                LogsUtil.Error("H1_WriteAprsSymbolData: " + ex.ToString());
            }
        }

        /// <summary>
        /// 写开机画面
        /// </summary>
        /// <param name="com"></param>
        /// <param name="imgType"></param>
        /// <param name="imageBuffer"></param>
        public async void WritePowerOnImage(string com, int imgType, byte[] imageBuffer)
        {
            // Writes an image buffer. imgType 95 selects PowerOnImage and 99 selects BootImage,
            // and other values keep the previous CurrentStep. A null buffer only closes the port.
            // The finally block releases the shared buffers on every path.
            try
            {
                if (serial.SerialOpen(com))
                {
                    if (imageBuffer != null)
                    {
                        h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.ReadRadioType;
                        serial.serialStatus = SerialOperationStreamUtil.SerialStatus.写频进度;
                        if (imgType == 95)
                            h1ConfigModel.CurrentStep = NewCloneTypeEnum.PowerOnImage;
                        else if (imgType == 99)
                            h1ConfigModel.CurrentStep = NewCloneTypeEnum.BootImage;
                        h1ConfigModel.ReadByteNum = 1024;
                        serial.totalpackage = imageBuffer.Length;
                        // Pages are 1024 bytes, rounded up, so an image of 40,960 bytes is exactly
                        // 40 pages.
                        h1ConfigModel.CurrentStepPageCount = imageBuffer.Length / h1ConfigModel.ReadByteNum;
                        if (imageBuffer.Length % h1ConfigModel.ReadByteNum > 0)
                            h1ConfigModel.CurrentStepPageCount += 1;
                        h1ConfigModel.CurrentStepPageIndex = 0;
                        h1ConfigModel.CurrentStepAllBuffer = imageBuffer;
                        serial.DataSend(h1ConfigModel.GetNewWirteStr((int)h1ConfigModel.CurrentStep, 0, h1ConfigModel.CurrentStepPageCount, imageBuffer.Take(1024).ToArray()).Replace(" ", ""));
                        int i = 0;
                        // Waits only for 写频成功, giving up after 31 one-second polls, about 31
                        // seconds, with Fail.
                        while (serial.serialStatus != SerialOperationStreamUtil.SerialStatus.写频成功)
                        {
                            UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                            if (i > 30)
                            {
                                UpdateProgress?.Invoke("Fail", 0, 0);
                                ClosePort();
                                return;
                            }
                            await Task.Delay(1000);
                            i++;
                        }
                        UpdateProgress?.Invoke("Success", 1, 1);
                        serial.IsFinish = false;
                        UpdateProgress?.Invoke("Analyzing", 1, 1);
                    }
                    ClosePort();
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Error("h1_WritePowerOnImage:" + ex.ToString());
            }
            finally
            {
                h1ConfigModel.CurrentStepAllBuffer = null;
                h1ConfigModel.CurrentStepBuffer = null;
                imageBuffer = null;
                ClosePort();
            }
        }

        /// <summary>
        /// 读开机画面
        /// </summary>
        /// <param name="com"></param>
        /// <param name="imgType"></param>
        public byte[] ReadPowerOnImage(string com, int imgType)
        {
            // Reads an image section synchronously and returns 40 × 1024 = 40,960 bytes of
            // DataByteArray. The slice starts at offset 57,702,400 for imgType 95 and at
            // 57,743,360 for 99, exactly 40,960 bytes further on.
            var array = new byte[1024 * 40];
            try
            {
                if (serial.SerialOpen(com))
                {
                    if (DataByteArray == null || DataByteArray.Length == 0)
                        DataByteArray = new byte[Marshal.SizeOf(h1ConfigModel.IsNewProtocol ? (object)new NewProgramData() : new ProgramData()) + 1];
                    if (imgType == 95)
                    {
                        serial.totalpackage = h1ConfigModel.PowerOnImageNewPageLen;
                        var readBool = this.ReadByOperationNum(NewCloneTypeEnum.PowerOnImage);
                        if (!readBool)
                            return null;
                        return DataByteArray.Skip(57702400).Take(1024 * 40).ToArray();
                    }
                    else if (imgType == 99)
                    {
                        serial.totalpackage = h1ConfigModel.BootImageNewPageLen;
                        var readBool = this.ReadByOperationNum(NewCloneTypeEnum.BootImage);
                        if (!readBool)
                            return null;
                        return DataByteArray.Skip(57743360).Take(1024 * 40).ToArray();
                    }
                }
            }
            catch (Exception)
            {
            }
            // Returns null for any other type, when the port cannot open, when the read fails, or
            // on an exception.
            return null;
        }

        /// <summary>
        /// Opens the port and hands both callbacks to the stream, leaving the port open in status
        /// 写频进度. Nothing is sent here.
        /// </summary>
        public void GotoDownload(string com, Func<Task> deviceIsReady, Func<string, Task> deviceFeedbackk)
        {
            if (serial.SerialOpen(com))
            {
                serial.packageIndex = 0;
                serial.serialStatus = SerialOperationStreamUtil.SerialStatus.写频进度;
                serial.DeviceIsReadyUpdate = deviceIsReady;
                serial.DeviceFeedback = deviceFeedbackk;
            }
        }


        /// <summary>
        /// Flashes firmware: the file is decrypted with the model's key and regrouped into
        /// HexDataList, then a radio-type request starts the exchange and a loop watches
        /// CurrentStepPageIndex. DownloadProgress receives percentages while running, -1 on
        /// failure, and 101 when the page loop ended without an abort.
        /// </summary>
        public async void DownFirmware(string com, string filePath, Func<int, Task> DownloadProgress)
        {
            try
            {
                if (serial.SerialOpen(com))
                {
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        byte[] content;
                        using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            content = new byte[fs.Length];
                            fs.Read(content, 0, (int)fs.Length);
                        }
                        // ConvertBytesToDataStructureArray regroups the decrypted bytes using
                        // FlashDownLoad_McuPageNum. The Count of the resulting HexDataList is the
                        // progress denominator below.
                        if (content != null)
                        {
                            // 解密固件数据
                            var decode_buffer = H1CpsUtil.Decrypt(content, h1ConfigModel.FlashDownLoad_EncryptKey);
                            // 重组固件数据
                            h1ConfigModel.HexDataList = H1CpsUtil.ConvertBytesToDataStructureArray(decode_buffer, h1ConfigModel.FlashDownLoad_McuPageNum);
                        }
                    }
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.写频进度;
                    h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.FlashRadioTypeInfo;
                    h1ConfigModel.CurrentStepPageLen = h1ConfigModel.FlashRadioTypeInfoLen;
                    h1ConfigModel.CurrentStepPageIndex = 0;
                    serial.DataSend(h1ConfigModel.FlashRadioTypeInfoStr);
                    // pageIndexNum counts one-second ticks in which CurrentStepPageIndex did not
                    // advance. After five such ticks, the next tick aborts with -1. readBool
                    // records the abort so 101 is not reported later.
                    int i = 0, pageIndex = 0, pageIndexNum = 0;
                    var readBool = false;
                    while (serial.serialStatus != SerialOperationStreamUtil.SerialStatus.写频成功)
                    {
                        if (h1ConfigModel.CurrentStepPageIndex > pageIndex)
                        {
                            pageIndexNum = 0;
                            pageIndex = h1ConfigModel.CurrentStepPageIndex;
                        }
                        else if (h1ConfigModel.CurrentStepPageIndex == pageIndex && pageIndexNum < 5)
                        {
                            pageIndexNum++;
                        }
                        else if (pageIndexNum >= 5)
                        {
                            readBool = true;
                            LogsUtil.Info("-------------------结束写频操作-------------------");
                            DownloadProgress?.Invoke(-1);
                            break;
                        }

                        // The percentage uses long arithmetic so the multiplication cannot
                        // overflow int. For page index 49 of 200 pages it gives (49 + 1) × 100 /
                        // 200 = 25.
                        DownloadProgress?.Invoke((int)((h1ConfigModel.CurrentStepPageIndex + 1L) * 100L / h1ConfigModel.HexDataList.Count));
                        // Overall cap: i passes 300 after about 301 seconds, which aborts with -1.
                        if (i > 300)
                        {
                            readBool = true;
                            LogsUtil.Info("-------------------结束写频操作-------------------");
                            DownloadProgress?.Invoke(-1);
                            break;
                        }
                        await Task.Delay(1000);
                        i++;
                    }
                    // The end-program step runs after both success and abort. It is sent once and
                    // resent on the fourth tick (i == 3). The wait gives up after about six
                    // seconds without failing the operation.
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.写频进度;
                    h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.FlashDownLoad_ProgramEnd;
                    h1ConfigModel.CurrentStepPageLen = h1ConfigModel.FlashDownLoad_ProgramEndLen;
                    serial.DataSend(h1ConfigModel.FlashDownLoad_ProgramEndStr);
                    i = 0;
                    while (serial.serialStatus != SerialOperationStreamUtil.SerialStatus.写频成功)
                    {
                        if (i == 3)
                        {
                            serial.DataSend(h1ConfigModel.FlashDownLoad_ProgramEndStr);
                        }
                        if (i > 5)
                        {
                            break;
                        }

                        await Task.Delay(1000);
                        i++;
                    }
                    // 101 is reported only when neither the stall check nor the time cap aborted
                    // the page loop.
                    if (!readBool)
                        DownloadProgress?.Invoke(101);
                    h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.ReadRadioType;
                    ClosePort();
                }
                else
                    DownloadProgress?.Invoke(-1);
            }
            catch (Exception ex)
            {
                LogsUtil.Error("H1_DownFirmware: " + ex.ToString());
                DownloadProgress?.Invoke(-1);
                h1ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.ReadRadioType;
                ClosePort();
            }
            finally
            {
                ClosePort();
            }
        }

        /// <summary>
        /// 初始化串口
        /// </summary>
        private void InitSerial()
        {
            // Builds the operation stream once, with the new or legacy baud rate chosen from the
            // static model at that moment, the handshake parser and the shared feedback handler. A
            // stream that already exists, even one built by InitSerialFirmwareStream, is kept
            // unchanged.
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
                serial.BaudRate = h1ConfigModel.IsNewProtocol ? h1ConfigModel.NewBaudRate : h1ConfigModel.BaudRate;
                serial.ConnectFunc = HandleConnectEvent;
                serial.ReciverFeedbackFunc = HandleReciverFeedbackEvent;
            }
        }
    }
}

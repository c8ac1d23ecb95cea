using System.Collections;
using System.Runtime.InteropServices;
using CpsHelper.Abstract;
using ZentaRo.Model.Common;
using ZentaRo.Utils;
using static ZentaRo.Utils.SerialOperationStreamUtil;

namespace CpsHelper.Comm
{
    /// <summary>
    /// Base of the radios that speak the RDTP framing:
    /// "RDTP" 01 00×7 | LEN (2, low first) | type, code, page index (2), page count (2), data |
    /// CRC16 over all before it | FF.
    /// Two transfer modes: the whole image in type-0x01 pages (ReadAllBytes/WriteAllBytes) and one
    /// item type per request (ReadAllBytes(list)/ReadItemBytes/WriteDataByOperationType).
    /// Replies are handled by StepHandleReciverFeedbackEvent: 00 01 handshake, TT 03 page data,
    /// TT 01 write acknowledgement with the page index in the data.
    /// </summary>
    public class RDTP_RRCP_ReadAndWrite : ICps
    {
        /// <summary>
        /// The decoded tables of the radio; shared with the pages.
        /// </summary>
        public static Hashtable hashTable = new Hashtable();

        /// <summary>
        /// The memory image read from or written to the radio.
        /// </summary>
        public static byte[] Allbytes = new byte[0];

        public SerialOperationStreamUtil serial;

        /// <summary>
        /// The model name sent in the handshake and expected back.
        /// </summary>
        public string CurrentRadioType { get; set; } = "";

        /// <summary>
        /// Further model names the radio may answer the handshake with.
        /// </summary>
        public string[] CurrentRadioTypeArys { get; set; } = new string[0];

        /// <summary>
        /// The reply frame collected so far; replies arrive in pieces.
        /// </summary>
        public byte[] CurrentPageByte { get; set; }

        /// <summary>
        /// Bytes per image page on read (page index × PageLength is where a page lands).
        /// </summary>
        public int PageLength { get; set; } = 250;

        /// <summary>
        /// Total bytes of the transfer, for progress.
        /// </summary>
        public int AllStepsLen { get; set; }

        /// <summary>
        /// The item bytes to write, keyed by item type.
        /// </summary>
        public Dictionary<int, Memory<byte>> MemoryDictionary { get; set; } = new Dictionary<int, Memory<byte>>();

        public Func<string, int, int, Task> UpdateProgress { get; set; }

        /// <summary>
        /// Called when a transfer fails (e.g. to send the end command).
        /// </summary>
        public Func<Task> ReadOrWriteErrorHandle { get; set; }

        /// <summary>
        /// Called with each item read: its type, its enum name and its bytes.
        /// </summary>
        public Func<int, string, byte[], Task> ReadOrWriteCurrentTypeHandle { get; set; }

        /// <summary>
        /// Called when all items are read.
        /// </summary>
        public Func<Task> ReadOrWriteFinishHandle { get; set; }

        public bool IsErrorPwd { get; set; }

        /// <summary>
        /// Type and data of the last page received, set by the reply handler.
        /// </summary>
        private int stepType;
        private byte[] stepData;

        public RDTP_RRCP_ReadAndWrite()
        {
        }

        #region 串口
        public void InitSerialOperationStream()
        {
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
                serial.BaudRate = 115200;
                serial.ConnectFunc = HandleReciverFeedbackEvent;
                serial.ReciverFeedbackFunc = HandleReciverFeedbackEvent;
            }
        }

        /// <summary>
        /// Like InitSerialOperationStream, but after the handshake replies are passed on as text
        /// (firmware download menu).
        /// </summary>
        public void InitSerialDownloadStream()
        {
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
                serial.BaudRate = 115200;
                serial.ConnectFunc = HandleReciverFeedbackEvent;
                serial.ReciverFeedbackFunc = HandleReciverReadyDownloadEvent;
            }
        }

        public bool OpenPort(string port)
        {
            return serial.SerialOpen(port);
        }

        public void ClosePort()
        {
            if (serial != null)
            {
                serial.serialStatus = SerialStatus.Idle;
                serial.SerialClose();
            }
        }

        public void GotoDownload(string com, Func<Task> deviceIsReady, Func<string, Task> deviceFeedback)
        {
            try
            {
                if (serial.SerialOpen(com))
                {
                    serial.packageIndex = 0;
                    serial.serialStatus = SerialStatus.Write;
                    serial.DeviceIsReadyUpdate = deviceIsReady;
                    serial.DeviceFeedback = deviceFeedback;
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }

        private async Task HandleReciverReadyDownloadEvent(byte[] e)
        {
            try
            {
                // A handshake sent under a read/write status (HA1G) is answered here too.
                if (serial.serialFeedbackStatus == SerialFeedbackStatus.Handshake)
                {
                    await HandleReciverFeedbackEvent(e);
                    return;
                }
                string readyInfo = DataConvertUtil.BytesToStr(e, 0, e.Length);
                if (readyInfo.Contains("4========================================================"))
                {
                    await Task.Delay(500);
                }
                serial.DeviceFeedback?.Invoke(readyInfo);
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }

        public void SendData(string text)
        {
            try
            {
                serial.SendText(text);
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }
        #endregion

        #region 帧
        /// <summary>
        /// Read (or command) frame: type, code, 00 00 01 00, page index.
        /// </summary>
        public string GetStepReadStr(int dataType, int pageIndex, int dataCode = 2)
        {
            var head = $"{DataConvertUtil.ASCIItoHEX("RDTP")}01000000000000000800{Convert.ToString(dataType, 16).PadLeft(2, '0')}{Convert.ToString(dataCode, 16).PadLeft(2, '0')}00000100{CommUtil.GetPackageNum(pageIndex, 2)}";
            return head + CRCUtil.CalculateCRC16(head, (short)(head.Length / 2), 2) + "FF";
        }

        /// <summary>
        /// Write frame: type, 00, page index, page count, data; LEN is data + 6.
        /// </summary>
        public string GetStepWirteStr(int dataType, int pageIndex, int pageCount, byte[] dataBuffer)
        {
            var head = $"{DataConvertUtil.ASCIItoHEX("RDTP")}0100000000000000{CommUtil.GetPackageNum((dataBuffer?.Length ?? 0) + 6, 2)}{Convert.ToString(dataType, 16).PadLeft(2, '0')}00{CommUtil.GetPackageNum(pageIndex, 2)}{CommUtil.GetPackageNum(pageCount, 2)}{DataConvertUtil.ByteToHexStr(dataBuffer).Replace(" ", "")}";
            return head + CRCUtil.CalculateCRC16(head, (short)(head.Length / 2), 2) + "FF";
        }
        #endregion

        #region 握手
        public virtual async Task<ReturnResult> Handshake(string com, string pwd = "00")
        {
            try
            {
                if (serial.SerialOpen(com))
                {
                    IsErrorPwd = false;
                    bool success = false;
                    for (int i = 0; i < 3 && !success && !IsErrorPwd; i++)
                    {
                        success = await StartHandshake(pwd);
                    }
                    ClosePort();
                    return new ReturnResult { Success = success, Msg = IsErrorPwd ? "Handle_IsErrorPwd" : success ? "Success" : "Fail" };
                }
                return new ReturnResult { Success = false, Msg = "Fail" };
            }
            catch (Exception e)
            {
                LogsUtil.Info("握手异常:" + e.ToString());
                ClosePort();
                return new ReturnResult { Success = false, Msg = "Fail" };
            }
        }

        public virtual async Task<bool> StartHandshake(string pwd)
        {
            CurrentPageByte = null;
            return await StartHandshakeByRadio(pwd, CurrentRadioType);
        }

        /// <summary>
        /// Handshake payload: 00 00 00 00 01 00, the name in 32 bytes, the password (at most 9
        /// bytes: 00 read / 01 write and 8 characters).
        /// </summary>
        public async Task<bool> StartHandshakeByRadio(string pwd, string radioName)
        {
            string payload = "000000000100" + DataConvertUtil.ASCIItoHEX(radioName ?? "").PadRight(64, '0')
                + (!string.IsNullOrEmpty(pwd) && pwd.Length > 18 ? pwd.Substring(0, 18) : pwd);
            string head = DataConvertUtil.ASCIItoHEX("RDTP") + "0100000000000000" + CommUtil.GetPackageNum(payload.Length / 2, 2) + payload;
            CurrentPageByte = null;
            serial.serialStatus = SerialStatus.HandShake;
            serial.serialFeedbackStatus = SerialFeedbackStatus.Handshake;
            serial.DataSend(head + CRCUtil.CalculateCRC16(head, (short)(head.Length / 2), 2) + "FF");
            return await HandShakeDone();
        }

        /// <summary>
        /// Waits up to about 1 s for the handshake reply.
        /// </summary>
        public async Task<bool> HandShakeDone()
        {
            for (int i = 0; i < 10; i++)
            {
                if (serial.serialFeedbackStatus == SerialFeedbackStatus.Success)
                {
                    return true;
                }
                if (serial.serialFeedbackStatus == SerialFeedbackStatus.Fail)
                {
                    return false;
                }
                await Task.Delay(100);
            }
            return serial.serialFeedbackStatus == SerialFeedbackStatus.Success;
        }
        #endregion

        #region 接收
        public virtual async Task HandleReciverFeedbackEvent(byte[] e)
        {
            await StepHandleReciverFeedbackEvent(e);
        }

        /// <summary>
        /// Collects the pieces of a reply until the frame is whole and its CRC holds, then acts
        /// on type and code.
        /// </summary>
        public async Task StepHandleReciverFeedbackEvent(byte[] e)
        {
            CurrentPageByte = CurrentPageByte == null ? e.ToArray() : CurrentPageByte.Concat(e).ToArray();
            if (!CommUtil.RDTP_PageDataCrc16Ver(CurrentPageByte, 0xFF))
            {
                return;
            }
            byte[] frame = CurrentPageByte;
            CurrentPageByte = null;
            int dataLen = frame[12] + frame[13] * 256 - 6;
            byte[] data = frame.Skip(20).Take(dataLen).ToArray();
            if (frame[14] == 0x00 && frame[15] == 0x01)
            {
                // 握手回复：01 = 密码错误，否则为机型名
                if (data.Length > 0 && data[0] == 0x01)
                {
                    IsErrorPwd = true;
                    serial.serialFeedbackStatus = SerialFeedbackStatus.Fail;
                }
                else
                {
                    string name = CommUtil.GetAsciiStrByBytes(data).Trim();
                    bool known = name == (CurrentRadioType ?? "").Trim() || (CurrentRadioTypeArys ?? new string[0]).Any(l => l.Trim() == name);
                    serial.serialFeedbackStatus = known ? SerialFeedbackStatus.Success : SerialFeedbackStatus.Fail;
                }
            }
            else if (frame[15] == 0x03)
            {
                // 数据页
                stepType = frame[14];
                serial.packageIndex = frame[16] + frame[17] * 256;
                serial.totalpackage = frame[18] + frame[19] * 256;
                stepData = data;
                serial.IsFinish = true;
            }
            else if (frame[15] == 0x01 && data.Length >= 2)
            {
                // 写入应答：数据为已写入的页号
                if (frame[14] == stepType && data[0] + data[1] * 256 == serial.packageIndex)
                {
                    serial.IsFinish = true;
                }
            }
            await Task.CompletedTask;
        }
        #endregion

        #region 读
        /// <summary>
        /// Sends frame until a reply sets IsFinish: tries × (waits × 50 ms).
        /// </summary>
        private async Task<bool> SendAndWait(string frame, int tries, int waits)
        {
            for (int i = 0; i < tries; i++)
            {
                CurrentPageByte = null;
                serial.DataSend(frame);
                for (int j = 0; j < waits && !serial.IsFinish; j++)
                {
                    await Task.Delay(50);
                }
                if (serial.IsFinish)
                {
                    serial.IsFinish = false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads all pages of one item (type 0x01 is the whole image); at most maxPages pages.
        /// </summary>
        private async Task<byte[]> ReadStepPages(int type, int maxPages, Func<int, Task> progress)
        {
            var bytes = new List<byte>();
            int pageIndex = 0;
            int pageCount = 1;
            stepType = type;
            serial.IsFinish = false;
            do
            {
                stepData = null;
                if (!await SendAndWait(GetStepReadStr(type, pageIndex, 2), 5, 40) || stepData == null || stepType != type)
                {
                    return null;
                }
                pageCount = serial.totalpackage;
                bytes.AddRange(stepData);
                pageIndex++;
                await progress(bytes.Count);
            } while (pageIndex < pageCount && pageIndex < maxPages);
            return bytes.ToArray();
        }

        private async Task ReadFail()
        {
            if (ReadOrWriteErrorHandle != null)
            {
                await ReadOrWriteErrorHandle();
            }
            UpdateProgress?.Invoke("Fail", 0, 0);
        }

        /// <summary>
        /// Reads the whole image in type-0x01 pages into Allbytes (page i at i × PageLength),
        /// then decodes it with HandleReciverEvent.
        /// </summary>
        public async Task<bool> ReadAllBytes()
        {
            serial.serialStatus = SerialStatus.Read;
            serial.IsFinish = false;
            int pageIndex = 0;
            int pageCount = 1;
            do
            {
                stepData = null;
                stepType = 0x01;
                if (!await SendAndWait(GetStepReadStr(0x01, pageIndex, 2), 5, 20) || stepData == null)
                {
                    await ReadFail();
                    return false;
                }
                pageCount = serial.totalpackage;
                int offset = pageIndex * PageLength;
                if (offset < Allbytes.Length)
                {
                    Array.Copy(stepData, 0, Allbytes, offset, Math.Min(stepData.Length, Allbytes.Length - offset));
                }
                pageIndex++;
                UpdateProgress?.Invoke("Progress", pageIndex, pageCount);
            } while (pageIndex < pageCount);
            UpdateProgress?.Invoke("Analyzing", 1, 1);
            await HandleReciverEvent();
            UpdateProgress?.Invoke("Success", 1, 1);
            return true;
        }

        /// <summary>
        /// Reads each item of the list; each item's bytes go to ReadOrWriteCurrentTypeHandle, then
        /// HandleReciverEvent decodes them.
        /// </summary>
        public async Task<bool> ReadAllBytes<T>(List<T> types) where T : struct, Enum
        {
            serial.serialStatus = SerialStatus.Read;
            int done = 0;
            foreach (var item in types)
            {
                int type = Convert.ToInt32(item);
                var bytes = await ReadStepPages(type, int.MaxValue, n => UpdateProgress?.Invoke("Progress", done + n, AllStepsLen) ?? Task.CompletedTask);
                if (bytes == null)
                {
                    await ReadFail();
                    return false;
                }
                done += bytes.Length;
                if (ReadOrWriteCurrentTypeHandle != null)
                {
                    await ReadOrWriteCurrentTypeHandle(type, item.ToString(), bytes);
                }
            }
            if (ReadOrWriteFinishHandle != null)
            {
                await ReadOrWriteFinishHandle();
            }
            UpdateProgress?.Invoke("Analyzing", 1, 1);
            await HandleReciverEvent();
            UpdateProgress?.Invoke("Success", 1, 1);
            return true;
        }

        /// <summary>
        /// Copies an item read into image at the address its name has in addressEnum (0 when the
        /// name is not there); an item longer than its room is cut at the image end.
        /// </summary>
        public static void CopyItemToImage(Type addressEnum, string typeName, byte[] bytes, byte[] image)
        {
            if (bytes == null) { return; }
            int address = 0;
            try
            {
                address = (int)Enum.Parse(addressEnum, typeName, ignoreCase: true);
            }
            catch (Exception e)
            {
                LogsUtil.Error($"{addressEnum.FullName}枚举值不包含{typeName} ");
            }
            Array.Copy(bytes, 0, image, address, Math.Min(bytes.Length, image.Length - address));
        }

        /// <summary>
        /// Reads at most pageCount pages of one item into Allbytes and calls HandleReciverEvent.
        /// </summary>
        public async Task<bool> ReadItemBytes(int type, int pageCount)
        {
            serial.serialStatus = SerialStatus.Read;
            var bytes = await ReadStepPages(type, pageCount, n => UpdateProgress?.Invoke("Progress", n, AllStepsLen) ?? Task.CompletedTask);
            if (bytes == null)
            {
                await ReadFail();
                return false;
            }
            Allbytes = bytes;
            await HandleReciverEvent();
            return true;
        }
        #endregion

        #region 写
        /// <summary>
        /// Writes one page and waits for its acknowledgement: about 3 s, resent every 600 ms.
        /// </summary>
        private async Task<bool> WritePage(int type, int pageIndex, int pageCount, byte[] data)
        {
            stepType = type;
            serial.packageIndex = pageIndex;
            serial.IsFinish = false;
            return await SendAndWait(GetStepWirteStr(type, pageIndex, pageCount, data), 5, 12);
        }

        /// <summary>
        /// Writes Allbytes in type-0x01 pages of pageSize bytes.
        /// </summary>
        public async Task<bool> WriteAllBytes(int pageSize)
        {
            serial.serialStatus = SerialStatus.Write;
            int pageCount = (int)Math.Ceiling((double)Allbytes.Length / pageSize);
            for (int i = 0; i < pageCount; i++)
            {
                UpdateProgress?.Invoke("Progress", i, pageCount);
                if (!await WritePage(0x01, i, pageCount, Allbytes.Skip(i * pageSize).Take(pageSize).ToArray()))
                {
                    LogsUtil.Error(CurrentRadioType + "写频失败超时");
                    await ReadFail();
                    ClosePort();
                    return false;
                }
            }
            UpdateProgress?.Invoke("Success", 1, 1);
            ClosePort();
            return true;
        }

        /// <summary>
        /// Writes each item (type → bytes) in pages of pageSize bytes.
        /// </summary>
        public async Task<bool> WriteDataByOperationType(Dictionary<int, Memory<byte>> items, int pageSize)
        {
            return await WriteByOperationType(items.ToDictionary(l => l.Key, l => l.Value.ToArray()), pageSize);
        }

        public async Task<bool> WriteByOperationType(Dictionary<int, byte[]> items, int pageSize)
        {
            serial.serialStatus = SerialStatus.Write;
            int done = 0;
            foreach (var item in items)
            {
                byte[] bytes = item.Value ?? new byte[0];
                int pageCount = Math.Max(1, (int)Math.Ceiling((double)bytes.Length / pageSize));
                for (int i = 0; i < pageCount; i++)
                {
                    byte[] page = bytes.Skip(i * pageSize).Take(pageSize).ToArray();
                    if (!await WritePage(item.Key, i, pageCount, page))
                    {
                        LogsUtil.Error(CurrentRadioType + "写频失败超时:" + item.Key);
                        await ReadFail();
                        return false;
                    }
                    done += page.Length;
                    UpdateProgress?.Invoke("Progress", done, AllStepsLen);
                }
            }
            UpdateProgress?.Invoke("Success", 1, 1);
            return true;
        }

        /// <summary>
        /// Writes the members of data named by the operations, each as the item of that type.
        /// A member the struct lacks is skipped.
        /// </summary>
        public async Task<bool> WriteByOperationType<TEnum, TStruct>(List<TEnum> operations, TStruct data, int pageSize) where TEnum : struct, Enum
        {
            var items = new Dictionary<int, byte[]>();
            var fields = typeof(TStruct).GetFields();
            foreach (var op in operations)
            {
                var value = CommUtil.GetFieldValueByName(data, fields, op.ToString());
                if (value != null)
                {
                    items[Convert.ToInt32(op)] = value as byte[] ?? CommUtil.StructureToByteArray(value);
                }
            }
            return await WriteByOperationType(items, pageSize);
        }
        #endregion

        #region 默认实现
        public virtual async Task Read(string com)
        {
            if (serial.SerialOpen(com))
            {
                await ReadAllBytes();
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
            }
            ClosePort();
        }

        public virtual async Task Write(string com)
        {
            if (serial.SerialOpen(com))
            {
                await WriteAllBytes(PageLength);
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
            }
        }

        public virtual async Task HandleReciverEvent()
        {
            await Task.CompletedTask;
        }

        public virtual void InitFactoryDataByNewCps()
        {
        }

        public virtual bool Save(string filePath)
        {
            try
            {
                hashTable["RadioType"] = CurrentRadioType;
                File.WriteAllText(filePath, JsonUtil.ToJson(hashTable, false));
                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        public virtual Task<bool> Open(string filePath)
        {
            return Task.FromResult(false);
        }

        public virtual bool CreateBinFile()
        {
            return false;
        }

        public virtual bool GenerateBinFile(string filePath)
        {
            try
            {
                if (CreateBinFile())
                {
                    File.WriteAllBytes(filePath, Allbytes);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        public virtual bool ReadJsonFile(string filePath)
        {
            return false;
        }

        public virtual string GetSpecName(string spec)
        {
            return spec;
        }

        public virtual Task ReadDataByTypeNum(string Com, int ItemType)
        {
            return Task.CompletedTask;
        }

        public virtual Task WriteDataByTypeNum(string Com, byte[] bytes)
        {
            return Task.CompletedTask;
        }
        #endregion
    }
}

/*
 * Drives a radio's data exchange over a serial port at 115200 baud: a password handshake, a read
 * of the device's memory ranges into the shared Allbytes buffer, and a write of that buffer back
 * in checksummed packets. Each operation opens the port, sets serial.serialStatus and
 * CurrentSendType, then sends frames through SendPageData. SendPageData polls serial.IsFinish
 * while HandShakeConnectEvent and HandleReciverFeedbackEvent gather reply bytes in
 * CurrentPageBytes and decide when a reply is complete. Subclasses supply the handshake string,
 * the memory ranges and the data to write through virtual hooks, whose base versions do nothing or
 * fail. InitSerialOperationStream must run first, since every operation uses serial directly.
 */
using System;
using System.Threading.Tasks;
using System.Collections;
using ZentaRo.Model.Common;
using ZentaRo.Utils;
using System.Linq;
using System.Collections.Generic;

namespace CpsHelper.Comm;

/// <summary>
/// 读写新规范
/// </summary>
public class MivaVik_ReadAndWrite_New : Abstract.ICps
{
    #region 变量
    /// <summary>
    /// Created and wired to this class's reply handlers by InitSerialOperationStream; it stays null
    /// until then, and Handshake, Read, Write and OpenPort use it without a null check.
    /// </summary>
    public SerialOperationStreamUtil serial;
    /// <summary>
    /// Receives a status word and two counts: "Fail" with 0, 0; "Progress" with the bytes requested
    /// so far and the total of all range lengths; and "Success" with 1, 1.
    /// </summary>
    public Func<string, int, int, Task> UpdateProgress { get; set; }

    /// <summary>
    /// 读取到的所有数据
    /// </summary>
    public static byte[] Allbytes { get; set; }

    /// <summary>
    /// 读取数据的字节数
    /// </summary>
    public int ReadBytesCount = 128;

    /// <summary>
    /// 写一页的字节数
    /// </summary>
    public int WriteBytesCount = 16;

    /// <summary>
    /// Allbytes is allocated 100 bytes larger than this, and GenerateBinFile writes exactly this
    /// many bytes starting at offset 8.
    /// </summary>
    public int DataByteLen { get; set; }  //数据的长度
    /// <summary>
    /// 0 for the handshake or INFORMATION request, 1 for the password or a read packet, and 2 for a
    /// write packet; the reply handlers accept a reply only when it matches the current value.
    /// </summary>
    public int CurrentSendType { get; set; } //当前发送的是握手，还是解密或在是写指令
    /// <summary>
    /// Reply bytes gathered so far for the frame in flight; SendPageData clears it before each
    /// attempt, so fragments from a timed-out attempt are dropped.
    /// </summary>
    public byte[] CurrentPageBytes { get; set; }
    /// <summary>
    /// Static, so every instance shares the same table; Save stores RadioType in it before writing
    /// it out as JSON.
    /// </summary>
    public static Hashtable hashTable = new Hashtable();
    public string RadioType { get; set; }
    /// <summary>
    /// Reset at the start of Handshake and set by HandShakeConnectEvent when the password reply is
    /// rejected, so Handshake can report Handle_IsErrorPwd instead of Fail.
    /// </summary>
    public bool IsErrorPwd { get; set; }

    /// <summary>
    /// The range being read or written; HandleReciverFeedbackEvent uses it with serial.packageIndex
    /// to place incoming packet data in Allbytes.
    /// </summary>
    private RadioDataRange CurrentItem { get; set; }
    #endregion

    #region 握手
    /// <summary>
    /// 握手连接
    /// </summary>
    public virtual async Task<ReturnResult> Handshake(string com, string pwd)
    {
        IsErrorPwd = false;
        try
        {
            // The finally block closes the port whatever the outcome, so Read and Write each open
            // it again.
            var isConnect = serial.SerialOpen(com);
            if (isConnect)
            {
                // HandShakeConnectEvent fails any reply that arrives while the status is anything
                // other than Connect.
                serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Connect;
                CurrentSendType = 0; //先发送握手类型
                // The string overload returns the result set by HandShakeConnectEvent, not just
                // whether an answer arrived.
                var Success = await SendPageData(GetShakeHandStr());
                if (!Success)
                {
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    await SendFailStr();
                    return new ReturnResult() { Success = false, Msg = "Fail" };
                }
                CurrentSendType = 1;
                // A null or empty password is replaced by a fixed default before it is sent after
                // the 01 prefix.
                pwd = string.IsNullOrEmpty(pwd) ? "ffffffffffffffff" : pwd;
                Success = await SendPageData("01" + pwd);
                if (!Success)
                {
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    await SendFailStr();
                    return new ReturnResult() { Success = false, Msg = IsErrorPwd ? "Handle_IsErrorPwd" : "Fail" };
                }
            }
            if (!isConnect)
            {
                return new ReturnResult() { Success = false, Msg = "Fail" };
            }
            return new ReturnResult() { Success = true, Msg = "Success" };
        }
        catch (Exception)
        {
            return new ReturnResult() { Success = false, Msg = "Fail" };
        }
        finally
        {
            serial.SerialClose();
        }
    }
    #endregion

    #region 读取、写入

    /// <summary>
    /// 快速读取
    /// </summary>
    /// <param name="com"></param>
    /// <returns></returns>
    public virtual async Task Read(string com)
    {
        await Task.Delay(100);
        if (!serial.SerialOpen(com))
        {
            LogsUtil.Error("端口异常");
            UpdateProgress?.Invoke("Fail", 0, 0);
            return;
        }
        try
        {
            serial.IsFinish = false;
            serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Read;
            // A fresh buffer for every read, so data left from an earlier read or write is
            // discarded.
            Allbytes = new byte[DataByteLen + 100];//存储读取到的数据
            CurrentSendType = 0; //先发送握手类型
            CurrentPageBytes = null;
            var sendAirCmd = (byte)0x02;
            // The INFORMATION request is command byte 0x02 followed by the ASCII text, 12 bytes in
            // all.
            var readAirInfoBytes = (byte[])[
                sendAirCmd,
                        .. System.Text.Encoding.ASCII.GetBytes("INFORMATION"),
            ];
            var Success = await SendPageData(readAirInfoBytes);
            if (!Success)
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
                await SendFailStr();
                return;
            }
            var ranges = GetRadioDataRanges();
            // The total is counted in data bytes, not packets, matching the sumOk counter passed
            // with each Progress call.
            serial.totalpackage = ranges != null ? ranges.Sum(l => l.DataLen) : 0;
            int sumOk = 0;
            foreach (var item in ranges)
            {
                CurrentItem = item;
                serial.packageIndex = 0;
                // Ceiling division: a range of 300 bytes with 128-byte packets gives (300 + 127) /
                // 128 = 3 requests.
                int endTime = (item.DataLen + item.PacketLen - 1) / item.PacketLen;
                for (int i = 0; i < endTime; i++)
                {
                    // The reply handler reads packageIndex to work out where in Allbytes this
                    // packet's data belongs, so it must be set before sending.
                    serial.packageIndex = i;
                    sumOk += item.PacketLen;
                    var addr = item.DataStartAddress + i * item.PacketLen;//需要读取的数据的起始地址
                    // Read request: 0x04 0x52, a three-byte big-endian address, then a two-byte
                    // big-endian length. For address 0x012345 and length 128 that is 04 52 01 23
                    // 45 00 80.
                    var readDataBytes = new byte[] { 0x04, 0x52,
                            (byte)(addr >> 16), (byte)(addr >> 8),(byte)addr,
                            (byte)(item.PacketLen>>8),(byte)item.PacketLen
                        };
                    CurrentSendType = 1;
                    CurrentPageBytes = null;
                    // The byte overload of SendPageData does not clear IsFinish itself, so it is
                    // cleared here; otherwise a flag left from the previous packet would end the
                    // wait at once.
                    serial.IsFinish = false;
                    Success = await SendPageData(readDataBytes);
                    if (!Success)
                    {
                        UpdateProgress?.Invoke("Fail", 0, 0);
                        await SendFailStr();
                        UpdateProgress?.Invoke("Fail", 0, 0);
                        return;
                    }
                    UpdateProgress?.Invoke("Progress", sumOk, serial.totalpackage);
                    serial.IsFinish = false;
                }
            }
            // Hook for subclasses to decode Allbytes once every range has been read; the base
            // version does nothing.
            HandleReciverEvent();
            serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Default;

            UpdateProgress?.Invoke("Success", 1, 1);
            // The closing frame is sent on success as well as on failure, and it also closes the
            // port.
            await SendFailStr();
        }
        catch (Exception ex)
        {
            UpdateProgress?.Invoke("Fail", 0, 0);
            await SendFailStr();
            LogsUtil.Error(ex.ToString());
        }
        finally
        {
            ClosePort();
        }
    }

    /// <summary>
    /// 快速写入
    /// </summary>
    /// <param name="com"></param>
    /// <returns></returns>
    public virtual async Task Write(string com)
    {
        // If the port fails to open, the else branch logs and reports Fail without sending
        // anything.
        if (serial.SerialOpen(com))
            try
            {
                await Task.Delay(100);
                // An existing buffer that is large enough, such as one filled by Read, is kept;
                // otherwise the write starts from zeros.
                if (Allbytes == null || Allbytes.Length < DataByteLen)
                    Allbytes = new byte[DataByteLen + 100];
                // Subclasses fill Allbytes here; the base GetAllInfo returns false, so the base
                // class never writes.
                if (!GetAllInfo())
                {
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    ClosePort();
                    return;
                }
                serial.IsFinish = false;
                serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Write;
                CurrentSendType = 0; //先发送握手类型
                CurrentPageBytes = null;
                var sendAirCmd = (byte)0x02;
                var readAirInfoBytes = (byte[])[
                    sendAirCmd,
                            .. System.Text.Encoding.ASCII.GetBytes("INFORMATION"),
                ];
                // In Write state the INFORMATION reply only ends the wait and is not copied, so
                // Allbytes keeps the data about to be written.
                var Success = await SendPageData(readAirInfoBytes);
                if (!Success)
                {
                    UpdateProgress?.Invoke("Fail", 0, 0);
                    await SendFailStr();
                    return;
                }
                var ranges = GetRadioDataRanges();
                serial.totalpackage = ranges != null ? ranges.Sum(l => l.DataLen) : 0;
                int sumOk = 0;
                foreach (var item in ranges)
                {
                    CurrentItem = item;
                    serial.packageIndex = 0;
                    int endTime = (item.DataLen + item.PacketLen - 1) / item.PacketLen;
                    for (int i = 0; i < endTime; i++)
                    {
                        serial.packageIndex = i;
                        sumOk += item.PacketLen;
                        var addr = item.DataStartAddress + i * item.PacketLen;//需要读取的数据的起始地址
                        // Write frame: 0x03 0x57 and the same three-byte address and two-byte
                        // length layout as the read request, then the data and one checksum byte.
                        var readDataBytes = (new List<byte>() { 0x03,0x57,
                            (byte)(addr >> 16), (byte)(addr >> 8),(byte)addr,
                            (byte)(item.PacketLen>>8),(byte)item.PacketLen
                        });
                        // Data is taken from the same Allbytes address where Read stores it, so a
                        // buffer that was read can be written back unchanged.
                        var writeByte = Allbytes.Skip(addr).Take(item.PacketLen);
                        readDataBytes.AddRange(writeByte);
                        // The checksum covers only the data bytes, not the seven header bytes.
                        readDataBytes.Add(writeByte.ToArray().CalculateSumChecksumByte());
                        // Type 2 makes HandleReciverFeedbackEvent accept a reply starting 0x03
                        // 0x41 as the acknowledgement.
                        CurrentSendType = 2;
                        CurrentPageBytes = null;
                        serial.IsFinish = false;
                        Success = await SendPageData(readDataBytes.ToArray());
                        if (!Success)
                        {
                            await SendFailStr();
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            return;
                        }
                        UpdateProgress?.Invoke("Progress", sumOk, serial.totalpackage);
                        serial.IsFinish = false;
                    }
                }

                await SendFailStr();
                UpdateProgress?.Invoke("Success", 1, 1);
            }
            catch (Exception ex)
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
                await SendFailStr();
                LogsUtil.Error(ex.ToString());
            }
            finally
            {
                ClosePort();
            }
        else
        {
            LogsUtil.Error("端口异常");
            UpdateProgress?.Invoke("Fail", 0, 0);
        }
    }
    #endregion

    #region 保存
    /// <summary>
    /// json存储，hashTable转为json字符串[带格式，易于后续查看修改]
    /// </summary>
    /// <param name="hashTable"></param>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public virtual bool Save(string filePath)
    {
        try
        {
            // Removing and re-adding replaces any RadioType left from an earlier save, since
            // Hashtable.Add throws on an existing key.
            if (!hashTable.ContainsKey("RadioType"))
            {
                hashTable.Add("RadioType", RadioType);
            }
            else
            {
                hashTable.Remove("RadioType");
                hashTable.Add("RadioType", RadioType);
            }
            // Writes the whole static table, including entries added elsewhere.
            System.IO.File.WriteAllText(filePath, JsonUtil.ToJson(hashTable, false));
            return true;
        }
        catch (Exception ex)
        {
            LogsUtil.Error(ex.ToString());
            return false;
        }
    }

    /// <summary>
    /// 读取json字符串
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public virtual async Task<bool> Open(string filePath)
    {
        try
        {
            // Loads nothing and always reports success.
            return await Task.FromResult(true);
        }
        catch (Exception ex)
        {
            return await Task.FromResult(false);
        }
    }
    #endregion

    #region bin
    public virtual void InitFactoryDataByNewCps()
    {
    }

    public bool GenerateBinFile(string filePath)
    {
        // Allocates only when no buffer exists; a buffer of another size from earlier use is kept.
        if (Allbytes == null)
            Allbytes = new byte[DataByteLen + 100];
        if (GetAllInfo())
        {
            using System.IO.FileStream fsWrite = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            // Skips the first eight bytes of Allbytes; with DataByteLen of 1000 the file holds
            // bytes 8 through 1007.
            fsWrite.Write(Allbytes, 8, DataByteLen);
            fsWrite.Close();
            return true;
        }
        return false;
    }

    public bool ReadJsonFile(string filePath)
    {
        return true;
    }
    #endregion

    #region 串口事件
    /// <summary>
    /// 握手连接时串口返回的数据
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    public async Task HandShakeConnectEvent(byte[] buffer)
    {
        if (buffer == null || buffer.Length == 0)
        {
            return;
        }
        // Reply bytes can arrive in several chunks, so each chunk is appended until enough bytes
        // are present.
        if (CurrentPageBytes == null || CurrentPageBytes.Length == 0)
        {
            CurrentPageBytes = buffer;
        }
        else
        {
            byte[] newBytes = new byte[CurrentPageBytes.Length + buffer.Length];
            Buffer.BlockCopy(CurrentPageBytes, 0, newBytes, 0, CurrentPageBytes.Length);
            Buffer.BlockCopy(buffer, 0, newBytes, CurrentPageBytes.Length, buffer.Length);
            CurrentPageBytes = newBytes;
        }
        // Both the status byte and the result byte are needed before any decision.
        if (CurrentPageBytes.Length < 2)
        {
            return;
        }
        // IsFinish is set as soon as two bytes have arrived, even when the reply turns out to be a
        // failure. SendPageData therefore stops retrying and reads the verdict from
        // serialFeedbackStatus, which is set first.
        if (serial.serialStatus != SerialOperationStreamUtil.SerialStatus.Connect)
        {
            serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.Fail;
            serial.IsFinish = true;
            return;
        }
        // The first reply byte is 00 for the handshake and 01 for the password; the second is 0x41
        // on acceptance.
        var pack = CurrentPageBytes[0];
        var pack2 = CurrentPageBytes[1];
        // 00 41 is accepted for any non-negative send type. A 01 reply counts only while
        // CurrentSendType is 1, and anything other than 0x41 there marks the password as wrong.
        if ((pack == 0 && CurrentSendType >= 0) && (pack2 == 0x41))
        {
            serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.Success;
        }
        else if (pack == 1 && CurrentSendType == 1)
        {
            if (pack2 == 0x41)
            {
                serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.Success;
            }
            else
            {
                serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.Fail;
                IsErrorPwd = true;
            }

        }
        else
        {
            serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.Fail;
        }
        serial.IsFinish = true;
    }

    /// <summary>
    ///  从耳机返回的数据
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    public virtual async Task HandleReciverFeedbackEvent(byte[] e)
    {
        // Each chunk is appended. A reply that matches no branch below leaves IsFinish unset, so
        // SendPageData times out and resends.
        if (CurrentPageBytes == null)
        {
            CurrentPageBytes = e;
        }
        else
        {
            byte[] combinedArray = new byte[CurrentPageBytes.Length + e.Length];
            Array.Copy(CurrentPageBytes, 0, combinedArray, 0, CurrentPageBytes.Length);
            Array.Copy(e, 0, combinedArray, CurrentPageBytes.Length, e.Length);
            CurrentPageBytes = combinedArray;
        }
        // Info reply in Read state: at least 17 bytes are needed, and the first 16 are then copied
        // into Allbytes starting at index 1.
        if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.Read && CurrentSendType == 0 && CurrentPageBytes[0] == 0x02 && CurrentPageBytes.Length >= 17)
        {
            serial.IsFinish = true;
            Array.Copy(CurrentPageBytes, 0, Allbytes, 1, 16);
        }
        else if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.Read && CurrentSendType == 1 && CurrentPageBytes[0] == 0x04 && CurrentPageBytes.Skip(7).Take(CurrentPageBytes.Length - 8).ToArray().CalculateSumChecksumByte() == CurrentPageBytes[^1] && CurrentItem != null && CurrentPageBytes.Length >= CurrentItem.PacketLen + 8)
        {
            serial.IsFinish = true;
            // Data lands at DataStartAddress plus packageIndex times PacketLen, the same address
            // the request named.
            Array.Copy(CurrentPageBytes, 7, Allbytes, CurrentItem.DataStartAddress + serial.packageIndex * CurrentItem.PacketLen, CurrentItem.PacketLen);
        }
        else if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.Write && CurrentSendType == 2 && CurrentPageBytes.Length > 1 && CurrentPageBytes[0] == 0x03 && CurrentPageBytes[1] == 0x41)
        {
            serial.IsFinish = true;
        }
        else if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.Write && CurrentSendType == 0 && CurrentPageBytes[0] == 0x02 && CurrentPageBytes.Length >= 17)
        {
            serial.IsFinish = true;
        }
    }
    #endregion

    #region 串口操作
    public virtual void InitSerialOperationStream()
    {
        // Only the first call creates and wires the port object; later calls keep the existing
        // one.
        if (serial == null)
        {
            serial = new SerialOperationStreamUtil();
            serial.BaudRate = 115200;
            // Handshake replies go to HandShakeConnectEvent and all other replies go to
            // HandleReciverFeedbackEvent.
            serial.ConnectFunc = HandShakeConnectEvent;
            serial.ReciverFeedbackFunc = HandleReciverFeedbackEvent;
        }
    }
    #endregion

    #region 串口公共操作
    public void InitSerialDownloadStream()
    {
        InitSerialOperationStream();
    }

    /// <summary>
    /// Up to 15 attempts, each waiting at most 30 × 20 ms = 600 ms, about 9 seconds in total. A
    /// reply that completes but is marked Fail returns false at once, without a retry.
    /// </summary>
    private async Task<bool> SendPageData(string dataStr)
    {
        int sendNum = 0;
        while (sendNum < 15)
        {
            CurrentPageBytes = null;
            serial.IsFinish = false;
            serial.DataSend(dataStr);
            for (int j = 0; !serial.IsFinish && j < 30; j++)
            {
                await Task.Delay(20);
            }
            if (serial.IsFinish)
            {
                return serial.serialFeedbackStatus == SerialOperationStreamUtil.SerialFeedbackStatus.Success;
            }
            sendNum++;
        }
        return false;
    }

    /// <summary>
    /// Same retry timing as the string overload, but any completed reply counts as success, because
    /// HandleReciverFeedbackEvent sets IsFinish only for replies it accepts. IsFinish is not
    /// cleared here, so callers must clear it before each call.
    /// </summary>
    private async Task<bool> SendPageData(byte[] dataBytes)
    {
        int sendNum = 0;
        while (sendNum < 15)
        {
            CurrentPageBytes = null;
            serial.DataSendByte(dataBytes);
            for (int j = 0; !serial.IsFinish && j < 30; j++)
            {
                await Task.Delay(20);
            }
            if (serial.IsFinish)
            {
                return true;
            }
            sendNum++;
        }
        return false;
    }

    /// <summary>
    /// Sent at the end of every read and write, successful or not; the 100 ms pause gives the frame
    /// time to go out before the port closes.
    /// </summary>
    public virtual async Task SendFailStr()
    {
        serial.DataSend("05454e4400");
        await Task.Delay(100);
        ClosePort();
    }

    public virtual void HandleReciverEvent()
    {

    }
    #endregion

    /// <summary>
    /// 打开串口
    /// </summary>
    public virtual bool OpenPort(string port)
    {
        if (serial.SerialOpen(port))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 关闭串口
    /// </summary>
    public void ClosePort()
    {
        // The null check lets this run from finally blocks even if the port object was never
        // created.
        if (serial != null)
        {
            serial.serialStatus = SerialOperationStreamUtil.SerialStatus.Close;
            serial.SerialClose();
        }
    }

    /// <summary>
    /// The base version fails, so Write and GenerateBinFile do nothing unless a subclass fills
    /// Allbytes.
    /// </summary>
    public virtual bool GetAllInfo()
    {
        return false;
    }

    public virtual string GetShakeHandStr()
    {
        return "";
    }

    public virtual string GetSpecName(string Spec)
    {
        return Spec;
    }

    /// <summary>
    /// Empty by default, so Read and Write send only the INFORMATION request.
    /// </summary>
    public virtual List<RadioDataRange> GetRadioDataRanges()
    {
        return new List<RadioDataRange>();
    }

    /// <summary>
    /// Send errors are logged, not thrown.
    /// </summary>
    public virtual void SendData(string text)
    {
        try
        {
            serial.SendText(text);
        }
        catch (Exception ey)
        {
            LogsUtil.Error(ey.ToString());
        }
    }
}

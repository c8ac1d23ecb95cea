/*
 * Transfers a radio's memory image over a serial port, either reading it into the shared Allbytes
 * buffer or writing it back from that buffer in fixed-size blocks. Read and Write send each
 * command through SendPageData, which resends and polls serial.IsFinish. The receive callbacks
 * HandleReciverFeedbackEvent and HandShakeConnectEvent append incoming fragments to
 * CurrentPageBytes and set IsFinish once the reply matching CurrentSendType and
 * serial.serialStatus is complete. Callers must run InitSerialOperationStream first, then set
 * IsFinish to false and choose CurrentSendType before every send, because the callbacks judge
 * completeness from that state. RadioType adds extra ack, mode and checksum steps for some models,
 * and the overridable hooks GetShakeHandStr, GetAllInfo and HandleReciverEvent supply the
 * handshake command, fill the buffer before a write and decode it after a read.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZentaRo.Model.Common;
using ZentaRo.Utils;
using System.Linq;
using System.Net.NetworkInformation;

namespace CpsHelper.Comm
{
    public class MivaVik_ReadAndWrite : Abstract.ICps
    {
        /// <summary>
        /// Bytes requested per read command; it also sets the reply length (ReadBytesCount + 4)
        /// that the receive handler waits for and the stride at which read blocks land in Allbytes.
        /// </summary>
        public int ReadBytesCount = 32;
        /// <summary>
        /// Bytes per write command; block i is taken from Allbytes at offset 8 + i × 16 and
        /// announced with the length byte "10".
        /// </summary>
        public int WriteBytesCount = 16;
        /// <summary>
        /// Serial link used by every transfer step; it is created only by InitSerialOperationStream
        /// and is dereferenced without a null check in Read, Write and OpenPort.
        /// </summary>
        public SerialOperationStreamUtil serial;
        /// <summary>
        /// Progress callback that receives a status word and two counters: ("Progress", block
        /// index, block total), ("Fail", 0, 0) or ("Success", 1, 1).
        /// </summary>
        public Func<string, int, int, Task> UpdateProgress { get; set; }
        /// <summary>
        /// Static image buffer shared by every instance. Bytes 0–7 hold the reply to the mode
        /// command and data starts at offset 8. The 100 spare bytes cover that header and the
        /// write-mode probe reply copied to DataByteLen + 10.
        /// </summary>
        public static byte[] Allbytes { get; set; }
        /// <summary>
        /// Length of the data region. Block counts are its integer quotient by the block size, so a
        /// tail shorter than one block is never transferred: 1000 bytes are read as 31 blocks of
        /// 32, which is 992 bytes.
        /// </summary>
        public int DataByteLen { get; set; }
        /// <summary>
        /// 当前发送的类型
        /// </summary>
        public int CurrentSendType { get; set; }
        /// <summary>
        /// Accumulates reply fragments for the current command; SendPageData resets it to null
        /// before each transmission, so leftover bytes cannot satisfy the length check of a new
        /// command.
        /// </summary>
        public byte[] CurrentPageBytes { get; set; }



        /// <summary>
        /// Static table serialized by Save; it is shared across instances, and its RadioType entry
        /// is replaced on every save.
        /// </summary>
        public static Hashtable hashTable = new Hashtable();
        /// <summary>
        /// Model selector compared against "RT97", "RT97P" and "RT21H" to add or change protocol
        /// steps; any other value takes the default path.
        /// </summary>
        public string RadioType { get; set; }

        public MivaVik_ReadAndWrite()
        {

        }

        /// <summary>
        /// Performs no I/O and always reports success; the real handshake command is sent inside
        /// Read and Write.
        /// </summary>
        public virtual async Task<ReturnResult> Handshake(string com, string pwd)
        {
            await Task.CompletedTask;
            return new ReturnResult { Success = true, Msg = "Success" };
        }

        public virtual async Task Read(string com)
        {
            // If SerialOpen fails, the whole transfer is skipped and Fail is reported without
            // sending the end command.
            if (serial.SerialOpen(com))
            {
                try
                {
                    await Task.Delay(100);
                    serial.IsFinish = false;
                    // OPENCOM makes HandleReciverFeedbackEvent use its read-mode branches, which
                    // copy reply data into Allbytes.
                    serial.serialStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialStatus.OPENCOM;
                    // Read always replaces the shared buffer, discarding any image loaded earlier.
                    Allbytes = new byte[DataByteLen + 100];
                    CurrentSendType = 0;
                    CurrentPageBytes = null;

                    // Handshake command sent with CurrentSendType 0, so it completes only on an
                    // ack whose first or second byte is 0x06.
                    bool res = await SendPageData(GetShakeHandStr());
                    if (res == false)
                    {
                        UpdateProgress?.Invoke("Fail", 0, 0);
                        await SendFailStr();
                        return;
                    }
                    serial.IsFinish = false;
                    // Type 2 waits for at least 8 reply bytes and copies them to Allbytes[0..7] as
                    // the header. RT97P uses type 4 instead, which only waits for ReadBytesCount +
                    // 4 bytes and stores nothing.
                    CurrentSendType = 2;
                    CurrentPageBytes = null;
                    if(RadioType == "RT97P")
                    {
                        CurrentSendType = 4;
                        res = await SendPageData("52008020");
                        if (res == false)
                        {
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            await SendFailStr();
                            return;
                        }
                    }
                    else
                    {
                        res = await SendPageData("02");
                        if (res == false)
                        {
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            await SendFailStr();
                            return;
                        }
                    }
                    // Integer division: a DataByteLen of 2048 gives 64 blocks of 32 bytes.
                    serial.totalpackage = DataByteLen / ReadBytesCount;
                    // Models that need an extra mode command, given here by its value, after the
                    // first ack.
                    Dictionary<string, string> Radio_Other = new Dictionary<string, string>
                    {
                        {"RT97","07" },
                        {"RT21H", "05" }
                    };
                    for (int i = 0; i < serial.totalpackage; i++)
                    {
                        // For RadioType values outside Radio_Other, RT97P included, every block is
                        // preceded by an "06" ack. For RT97 and RT21H this branch fires only at i
                        // = 1. At i = 0 they take the else-if below, which adds the mode command,
                        // and from i = 2 on the read is sent with no ack.
                        if (!(Radio_Other.Any(l => l.Key == RadioType) && i != 1) || RadioType == "RT97P")
                        {
                            CurrentSendType = 0;
                            CurrentPageBytes = null;
                            serial.IsFinish = false;
                            res = await SendPageData("06");
                            if (res == false)
                            {
                                UpdateProgress?.Invoke("Fail", 0, 0);
                                await SendFailStr();
                                return;
                            }
                        }
                        else if (Radio_Other.Any(l => l.Key == RadioType) && i == 0)
                        {
                            CurrentSendType = 0;
                            CurrentPageBytes = null;
                            serial.IsFinish = false;
                            res = await SendPageData("06");
                            if (res == false)
                            {
                                UpdateProgress?.Invoke("Fail", 0, 0);
                                await SendFailStr();
                                return;
                            }
                            // Type 3 completes on a reply that starts with 0x4e; for RT21H it also
                            // completes on any 6 bytes.
                            CurrentSendType = 3;
                            CurrentPageBytes = null;
                            serial.IsFinish = false;
                            res = await SendPageData(Radio_Other.First(l => l.Key == RadioType).Value);
                            if (res == false)
                            {
                                UpdateProgress?.Invoke("Fail", 0, 0);
                                await SendFailStr();
                                return;
                            }
                            // RT21H needs one more ack after its mode command before the first
                            // read.
                            if (RadioType == "RT21H")
                            {
                                CurrentSendType = 0;
                                CurrentPageBytes = null;
                                serial.IsFinish = false;
                                res = await SendPageData("06");
                                if (res == false)
                                {
                                    UpdateProgress?.Invoke("Fail", 0, 0);
                                    await SendFailStr();
                                    return;
                                }
                            }
                        }
                        serial.packageIndex = i;
                        // Read command: "52", the block's byte address as at least four hex
                        // digits, then the length. Block 3 gives 96 → "60" → "0060", so the
                        // command is "52006020". PadLeft never truncates, so addresses above
                        // 0xFFFF produce a longer string.
                        string Order = "52" + (serial.packageIndex * ReadBytesCount).ToString("x2").PadLeft(4, '0') + ReadBytesCount.ToString("x2");
                        // Type 1 under OPENCOM waits for ReadBytesCount + 4 bytes and copies bytes
                        // 4..35 to Allbytes at 8 + packageIndex × 32, which is why packageIndex is
                        // set before sending.
                        CurrentSendType = 1;
                        CurrentPageBytes = null;
                        serial.IsFinish = false;
                        res = await SendPageData(Order);
                        if (res == false)
                        {
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            await SendFailStr();
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            return;

                        }
                        // The index is zero-based, so the last Progress report is total − 1 of
                        // total; completion is reported separately as Success.
                        UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);

                        serial.IsFinish = false;

                    }
                    // Hook for subclasses to decode the completed image; the base does nothing.
                    HandleReciverEvent();
                    // Setting status NULL before SendFailStr makes RT97P send a final "06" ack
                    // ahead of the end command.
                    serial.serialStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialStatus.NULL;
                    UpdateProgress?.Invoke("Success", 1, 1);
                    // Sent on success as well as on failure. It also closes the port, and the
                    // finally block closes it again.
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
            else
            {
                LogsUtil.Error("端口异常");
                UpdateProgress?.Invoke("Fail", 0, 0);
            }
        }
        public virtual async Task Write(string com)
        {
            if (serial.SerialOpen(com))
            {
                try
                {
                    await Task.Delay(100);
                    // The buffer is reallocated only when missing or too small, so an image filled
                    // earlier, for example by a read, survives into GetAllInfo.
                    if (Allbytes == null || Allbytes.Length < DataByteLen)
                    {
                        Allbytes = new byte[DataByteLen + 100];
                    }
                    // GetAllInfo must write the image into Allbytes from offset 8. The base
                    // returns false, so Write fails before any I/O unless a subclass overrides it.
                    if (!GetAllInfo())
                    {
                        UpdateProgress?.Invoke("Fail", 0, 0);
                        ClosePort();
                        return;
                    }
                    serial.IsFinish = false;
                    // OPENWRITE switches HandleReciverFeedbackEvent to its write-mode branches,
                    // where the mode reply is only checked for length and is not stored.
                    serial.serialStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialStatus.OPENWRITE;
                    CurrentSendType = 0;
                    CurrentPageBytes = null;
                    bool res = await SendPageData(GetShakeHandStr());
                    if (res == false)
                    {
                        UpdateProgress?.Invoke("Fail", 0, 0);
                        await SendFailStr();
                        ClosePort();
                        return;
                    }
                    serial.IsFinish = false;
                    CurrentSendType = 2;
                    CurrentPageBytes = null;
                    if(RadioType == "RT97P")
                    {
                        CurrentSendType = 4;
                        res = await SendPageData("52008020");
                        if (res == false)
                        {
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            await SendFailStr();
                            return;
                        }
                    }
                    else
                    {
                        CurrentSendType = 2;
                        res = await SendPageData("02");
                        if (res == false)
                        {
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            await SendFailStr();
                            return;
                        }
                    }

                    serial.IsFinish = false;
                    CurrentPageBytes = null;
                    CurrentSendType = 0;
                    // Ack that opens the write phase; it completes on 0x06 in the first or second
                    // reply byte.
                    res = await SendPageData("06");
                    if (res == false)
                    {
                        UpdateProgress?.Invoke("Fail", 0, 0);
                        await SendFailStr();
                        ClosePort();
                        return;

                    }
                    serial.IsFinish = false;
                    CurrentPageBytes = null;
                    // Type 1 is the default for the probe read below. RT97 and RT21H switch to
                    // type 3 for their mode commands, and RT97P sends nothing here.
                    CurrentSendType = 1;
                    if (RadioType == "RT97")
                    {
                        CurrentSendType = 3;
                        res = await SendPageData("07");
                        if (res == false)
                        {
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            await SendFailStr();
                            ClosePort();
                            return;

                        }

                    }
                    else if (RadioType == "RT21H")
                    {
                        CurrentSendType = 3;
                        res = await SendPageData("05");
                        if (res == false)
                        {
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            await SendFailStr();
                            ClosePort();
                            return;

                        }
                        CurrentSendType = 0;
                        serial.IsFinish = false;
                        res = await SendPageData("06");
                        // Extra pause after the RT21H ack before the first block is sent.
                        await Task.Delay(50);
                        if (res == false)
                        {
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            await SendFailStr();
                            ClosePort();
                            return;

                        }
                    }
                    else if(RadioType != "RT97P")
                    {
                        // Reads the first 32 bytes under OPENWRITE. The handler copies the reply's
                        // leading 32 bytes to Allbytes[DataByteLen + 10], outside the data region,
                        // so the image being written is untouched.
                        res = await SendPageData("52000020");
                        if (res == false)
                        {
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            await SendFailStr();
                            ClosePort();
                            return;
                        }
                    }
                    // Write uses 16-byte blocks, so the same DataByteLen gives twice as many
                    // packages as Read.
                    serial.totalpackage = DataByteLen / WriteBytesCount;
                    for (int i = 0; i < serial.totalpackage; i++)
                    {
                        CurrentPageBytes = null;
                        serial.packageIndex = i;
                        // Offset 8 skips the header; block 2 takes Allbytes[40..55].
                        var Item_byte = Allbytes.Skip(8 + serial.packageIndex * WriteBytesCount)
                                            .Take(WriteBytesCount)
                                            .ToArray();
                        // Write command: "57", the four-digit hex address, the length "10" (16),
                        // then the data as hex without spaces. Block 2 gives address 32 → "0020".
                        string Order = "57" + (serial.packageIndex * WriteBytesCount).ToString("x2").PadLeft(4, '0') + "10" + DataConvertUtil.ByteToHexStr(Item_byte).Replace(" ", "");
                        if(RadioType == "RT97")
                        {
                            // RT97 appends a sum checksum over the 16 data bytes only.
                            Order += CRCUtil.CalculateSumChecksum(Item_byte);
                        }
                        else if(RadioType == "RT97P")
                        {
                            // RT97P appends a sum checksum over the whole command, including
                            // opcode, address and length.
                            Order += CRCUtil.CalculateSumChecksum(DataConvertUtil.HexStrTobyte(Order));
                        }
                        else if (RadioType == "RT21H")
                        {
                            // RT21H rebuilds the command with the length "0C" and no checksum. The
                            // address is padded to 4 hex digits.
                            Order = "57" + (serial.packageIndex * WriteBytesCount).ToString("x2").PadLeft(4, '0') + "0C" + DataConvertUtil.ByteToHexStr(Item_byte).Replace(" ", "");
                        }
                        // Each block is accepted only when the radio acks with 0x06.
                        CurrentSendType = 0;
                        serial.IsFinish = false;
                        res = await SendPageData(Order);
                        if (res == false)
                        {
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            await SendFailStr();
                            ClosePort();
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            return;

                        }
                        UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                    }
                    UpdateProgress?.Invoke("Success", 1, 1);
                    // CLOSEREAD keeps SendFailStr from sending the RT97P closing ack after a
                    // finished write.
                    serial.serialStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialStatus.CLOSEREAD;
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
            else
            {
                LogsUtil.Error("端口异常");
                UpdateProgress?.Invoke("Fail", 0, 0);
            }
        }
        public virtual bool OpenPort(string port)
        {
            if (serial.SerialOpen(port))
            {
                return true;
            }
            return false;
        }

        public void ClosePort()
        {
            // Does nothing if InitSerialOperationStream never ran. Read and Write may call this
            // several times per transfer, and each call sets CLOSEWRITE and closes the port.
            if (serial != null)
            {
                serial.serialStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialStatus.CLOSEWRITE;
                serial.SerialClose();
            }
        }


        public bool Save(string filePath)
        {
            try
            {

                // The key is removed before adding again because Hashtable.Add throws on a
                // duplicate key.
                if (!hashTable.ContainsKey("RadioType"))
                {
                    hashTable.Add("RadioType", RadioType);
                }
                else
                {
                    hashTable.Remove("RadioType");
                    hashTable.Add("RadioType", RadioType);
                }
                // Only the table is saved, not Allbytes.
                File.WriteAllText(filePath, hashTable.ToJson());
                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Error(e.ToString());
                return false;
            }
        }
        public virtual Task<bool> Open(string filePath)
        {
            try
            {
                // The base loads nothing and reports success.
                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// 初始化工厂资料
        /// </summary>
        public virtual void InitFactoryDataByNewCps()
        {
        }

        /// <summary>
        /// 生成bin文件
        /// </summary>
        /// <param name="filePath"></param>
        public bool GenerateBinFile(string filePath)
        {
            // Allocates only when the buffer is null; GetAllInfo is expected to fill the data
            // region from offset 8.
            if (Allbytes == null)
            {
                Allbytes = new byte[DataByteLen + 100];
            }
            if (GetAllInfo())
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    // Writes the DataByteLen data bytes and leaves out the 8-byte header.
                    fs.Write(Allbytes, 8, DataByteLen);
                    fs.Close();
                }
                return true;
            }
            return false;
        }

        public bool ReadJsonFile(string filePath)
        {
            // The base reads nothing and reports success.
            return true;
        }

        /// <summary>
        /// Connect-phase receive callback, wired as serial.ConnectFunc. Unlike
        /// HandleReciverFeedbackEvent, it reports a result through serialFeedbackStatus as well as
        /// IsFinish, and it acts on types 1 and 2 only in CONNECTSOFTWARE status.
        /// </summary>
        public async Task HandShakeConnectEvent(byte[] buffer)
        {
            if (CurrentPageBytes == null)
            {
                CurrentPageBytes = buffer;
            }
            else
            {
                byte[] combinedBytes = new byte[CurrentPageBytes.Length + buffer.Length];
                //拷贝数据
                Array.Copy(CurrentPageBytes, 0, combinedBytes, 0, CurrentPageBytes.Length);
                Array.Copy(buffer, 0, combinedBytes, CurrentPageBytes.Length, buffer.Length);
                CurrentPageBytes = combinedBytes;
            }
            // Type 2 takes the first 8 bytes as the header.
            if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.CONNECTSOFTWARE && CurrentSendType == 2 && CurrentPageBytes.Length >= 8)
            {
                serial.IsFinish = true;
                serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.Successful;
                Array.Copy(CurrentPageBytes, 0, Allbytes, 0, 8);
            }
            else if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.CONNECTSOFTWARE && CurrentSendType == 1 && CurrentPageBytes.Length >= 36)
            {
                serial.IsFinish = true;
                serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.Successful;
                // The target is always offset 8; packageIndex is not used here.
                Array.Copy(CurrentPageBytes, 4, Allbytes, 8, 32);
            }
            else if (CurrentSendType == 0 && CurrentPageBytes.Length >= 0 && CurrentPageBytes[0] == 0x06)
            {
                serial.IsFinish = true;
                serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.Successful;
            }
            else
            {
                // Any incomplete or unmatched buffer is marked Exception, even when more fragments
                // may still arrive.
                serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.Exception;
            }
        }

        /// <summary>
        /// Main receive callback, wired as serial.ReciverFeedbackFunc. It joins fragments, then
        /// sets IsFinish when the buffer matches the shape expected for serialStatus and
        /// CurrentSendType. Branches are tried in order and the first match wins. If none matches,
        /// IsFinish stays false, so SendPageData keeps waiting or resends.
        /// </summary>
        public virtual async Task HandleReciverFeedbackEvent(byte[] e)
        {
            if (CurrentPageBytes == null)
            {
                CurrentPageBytes = e;
            }
            else
            {
                // Fragments are concatenated so that a reply split across several serial events is
                // judged as a whole.
                byte[] combinedBytes = new byte[CurrentPageBytes.Length + e.Length];
                //拷贝数据
                Array.Copy(CurrentPageBytes, 0, combinedBytes, 0, CurrentPageBytes.Length);
                Array.Copy(e, 0, combinedBytes, CurrentPageBytes.Length, e.Length);
                CurrentPageBytes = combinedBytes;
            }
            if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.OPENCOM && CurrentSendType == 2 && CurrentPageBytes.Length >= 8)
            {
                serial.IsFinish = true;
                Array.Copy(CurrentPageBytes, 0, Allbytes, 0, 8);
            }
            else if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.OPENCOM && CurrentSendType == 1 && CurrentPageBytes.Length >= ReadBytesCount + 4)
            {
                serial.IsFinish = true;
                // Block i lands at 8 + i × ReadBytesCount and the 4-byte reply prefix is dropped:
                // block 2 fills Allbytes[72..103].
                Array.Copy(CurrentPageBytes, 4, Allbytes, 8 + serial.packageIndex * ReadBytesCount, ReadBytesCount);
            }
            else if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.OPENWRITE && CurrentSendType == 2 && CurrentPageBytes.Length >= 8)
            {
                serial.IsFinish = true;
            }
            else if (serial.serialStatus == SerialOperationStreamUtil.SerialStatus.OPENWRITE && CurrentSendType == 1 && CurrentPageBytes.Length >= ReadBytesCount + 4)
            {
                serial.IsFinish = true;
                Array.Copy(CurrentPageBytes, 0, Allbytes, (DataByteLen + 10), ReadBytesCount);
            }
            else if (CurrentSendType == 0 && CurrentPageBytes.Length >= 0 && CurrentPageBytes[0] == 0x06)
            {
                serial.IsFinish = true;
            }
            else if (CurrentSendType == 3 && RadioType == "RT21H" && CurrentPageBytes.Length >= 6)
            {
                serial.IsFinish = true;
            }
            else if (CurrentSendType == 3 && CurrentPageBytes.Length >= 0 && CurrentPageBytes[0] == 0x4e)
            {
                serial.IsFinish = true;
            }
            else if (CurrentSendType == 0 && CurrentPageBytes.Length >= 1 && (CurrentPageBytes[0] == 0x06 || (CurrentPageBytes.Length >= 2 && CurrentPageBytes[1] == 0x06)))
            {
                // Reached only when the first byte isn't 0x06, so this accepts an ack in the
                // second byte after one leading byte.
                serial.IsFinish = true;
            }
            else if (CurrentSendType == 4 && CurrentPageBytes.Length >= ReadBytesCount + 4)
            {
                // Type 4 only waits for the length of the RT97P mode reply; the bytes are not
                // kept.
                serial.IsFinish = true;
            }
        }

        /// <summary>
        /// 初始化串口信息
        /// </summary>
        public virtual void InitSerialOperationStream()
        {
            // Created once; later calls keep the existing link and callbacks.
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
                // Fixed 9600 baud.
                serial.BaudRate = 9600;
                serial.ConnectFunc = HandShakeConnectEvent;
                serial.ReciverFeedbackFunc = HandleReciverFeedbackEvent;
            }
        }
        public void InitSerialDownloadStream()
        {
            // Uses the same setup as the operation stream.
            InitSerialOperationStream();
        }

        /// <summary>
        /// Sends up to 15 times and polls IsFinish 30 times at 20 ms after each send, so a silent
        /// radio costs about 9 s before false is returned. IsFinish is not cleared here; callers
        /// reset it first, otherwise a true left over from the previous reply ends the wait at
        /// once.
        /// </summary>
        private async Task<bool> SendPageData(string dataStr)
        {
            int sendNum = 0;
            while (sendNum < 15)
            {
                // A fresh buffer for each attempt, so a partial earlier reply is not merged with
                // the reply to the resend.
                CurrentPageBytes = null;
                serial.DataSend(dataStr);
                for (int j = 0; j < 30; j++)
                {
                    if (serial.IsFinish == false)
                    {
                        await Task.Delay(20);
                    }
                    else
                    {
                        break;
                    }
                }
                if (serial.IsFinish)
                {
                    break;
                }
                else
                {
                    sendNum++;
                }
            }
            if (!serial.IsFinish)
            {
                return false;
            }
            return true;

        }
        /// <summary>
        /// 发送结束命令
        /// </summary>
        public virtual async Task SendFailStr()
        {
            // RT97P gets a closing ack only after a completed read, which leaves status NULL.
            if(serial.serialStatus == SerialOperationStreamUtil.SerialStatus.NULL  && RadioType == "RT97P")
            {
                CurrentSendType = 0;
                await SendPageData("06");
            }
            // "45" is sent without waiting for any reply.
            serial.DataSend("45");
            await Task.Delay(100);
            // Closes the port, so any step after SendFailStr that touches the port must reopen it.
            ClosePort();
        }

        /// <summary>
        /// 处理接收返回的数据
        /// </summary>
        public virtual void HandleReciverEvent()
        {

        }
        /// <summary>
        /// 获取全部的信息
        /// </summary>
        public virtual bool GetAllInfo()
        {
            // The base has nothing to write, which makes Write and GenerateBinFile fail until this
            // is overridden.
            return false;
        }

        /// <summary>
        /// 获取握手码
        /// </summary>
        public virtual string GetShakeHandStr()
        {
            // Subclasses return the model's handshake command; Read and Write send it first with
            // CurrentSendType 0.
            return "";
        }
        public virtual string GetSpecName(string Spec)
        {
            // The base returns the input unchanged.
            return Spec;
        }

        /// <summary>
        /// 发送文本
        /// </summary>
        /// <param name="text"></param>
        public virtual void SendData(string text)
        {
            try
            {
                // Sends raw text outside the paged protocol; exceptions are logged and not
                // rethrown.
                serial.SendText(text);
            }
            catch (Exception e)
            {
                LogsUtil.Error(e.ToString());
            }
        }

    }
}

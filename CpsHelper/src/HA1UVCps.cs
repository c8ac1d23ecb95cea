/*
 * Programs an HA1UV radio over a serial port. It handshakes, reads or writes the configuration in
 * numbered frames, and saves or loads that configuration as JSON or as a raw binary file. Every
 * frame is a hex string: the ASCII "RDTP" header, fixed bytes, a payload, a CRC16 and a trailing
 * FF. The shared serial helper sends these frames and reports replies through callbacks that this
 * class supplies. The handshake polls serialFeedbackStatus, while Read and Write poll IsFinish,
 * packageIndex and serialStatus. InitSerialOperationStream must run before OpenPort,
 * StartHandshake, Read or Write, because they use serial without checking it for null.
 */
using CpsHelper.Abstract;
using CpsHelper.Spec.HA1UV;
using ZentaRo.Model.Common;
using ZentaRo.Utils;
using static ZentaRo.Utils.SerialOperationStreamUtil;

namespace CpsHelper.Spec
{
    public partial class HA1UVCps : ICps
    {
        /// <summary>
        /// The single serial helper whose status fields are the shared state between the senders
        /// here and the reply callbacks.
        /// </summary>
        public SerialOperationStreamUtil serial;
        private bool IsReadRadioVer = false;
        public byte[] CurrentPageByte;
        public string orderTitle = "RDTP";


        public byte YmodemSTX { get; set; } = 2; //Data packet header  
        public int YmodemDataSize { get; set; } = 1024; //Ymodem 


        /// <summary>
        /// Progress sink called as (status, current, total), with status "Progress", "Fail",
        /// "Analyzing" or "Success"; it is optional because every call is null-conditional.
        /// </summary>
        public Func<string, int, int, Task> UpdateProgress { get; set; }
        /// <summary>
        /// Set only when the handshake reply carries 0x01 at byte 20; nothing here resets it.
        /// </summary>
        public bool IsErrorPwd { get; set; }

        
        public HA1UVCps()
        {
        }
        /// <summary>
        /// Runs only once, so repeated calls keep the existing port settings and callbacks.
        /// </summary>
        public void InitSerialOperationStream()
        {
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
                serial.BaudRate = 115200;
                serial.ConnectFunc = HandleConnectEvent;
                serial.ReciverFeedbackFunc = HandleReciverFeedbackEvent;
            }
        }

        public void InitFactoryDataByNewCps()
        {
            HA1UV_Table = HA1UVReader.InitFactoryData(1);
        }

        /// <summary>
        /// Replies shorter than 24 bytes, or without 00 01 at bytes 14-15, leave the status
        /// untouched, so the handshake poll times out instead of failing at once.
        /// </summary>
        async Task HandleConnectEvent(byte[] buffer)
        {
            LogsUtil.Info("HA1UV握手回复：" + DataConvertUtil.ByteToHexStr(buffer));
            if (buffer.Length >= 24 && buffer[14] == 0x00 && buffer[15] == 0x01)
            {
                if (buffer != null && buffer[20] != 0x01)
                {

                    var modelName = DataConvertUtil.ASCIItoHEXByte("HA1UV");
                    // The reply matches when the bytes from offset 20 equal the ASCII of "HA1UV";
                    // any other model name counts as a failure.
                    if (buffer.Skip(20).Take(modelName.Length).ToArray().SequenceEqual(modelName))
                    {
                        serial.serialFeedbackStatus = SerialFeedbackStatus.SUCCESS;
                    }
                    else
                    {
                        serial.serialFeedbackStatus = SerialFeedbackStatus.FAIL;
                    }
                }
                else
                {
                    IsErrorPwd = true;
                    serial.serialFeedbackStatus = SerialFeedbackStatus.FAIL;
                }
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// Returns a 16-bit value as little-endian hex, e.g. 300 gives "012C", which becomes
        /// "2C01". Only the first four hex digits are used, so the value must fit in 16 bits.
        /// </summary>
        private string GetPackageNum(int index, int resultLength)
        {
            var newNum = index.ToString("X").PadLeft(4, '0');
            newNum = newNum.Substring(2, 2) + newNum.Substring(0, 2);

            return newNum;
        }
        #region
        /// <summary>
        /// Reports whether the helper opened the named port.
        /// </summary>
        public bool OpenPort(string port)
        {
            if (serial.SerialOpen(port))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public void ClosePort()
        {
            if (serial != null)
            {
                serial.serialStatus = SerialStatus.OPERATION_CLOSE;//串口命令清零，避免触发串口自动断开
                serial.SerialClose();
            }

        }
        public async Task<ReturnResult> Handshake(string com, string pwd = "00")
        {
            return await Handshack(com, pwd);
        }

        private bool StartHandshake(string pwd)
        {
            string startStr = DataConvertUtil.ASCIItoHEX("RDTP") + "0100000000000000";
            var p = DataConvertUtil.ASCIItoHEX("HA1UV-0000000000000000000-PCB-10");
            // The password is cut to its first 18 characters, which is 9 bytes if it is hex. A
            // null or empty password adds nothing to the frame.
            string deviceInfoStr = "000000000100" + p + (!string.IsNullOrEmpty(pwd) && pwd.Length > 18 ? pwd.Substring(0, 18) : pwd);
            // The length field is the payload's byte count, which is half its hex length.
            string midStr = startStr + GetPackageNum(deviceInfoStr.Length / 2, 2) + deviceInfoStr;
            serial.serialStatus = SerialStatus.OPERATION_HANDSHAKE;
            // The status is reset before sending so that the poll cannot pick up a result from an
            // earlier exchange.
            serial.serialFeedbackStatus = SerialFeedbackStatus.IDLE;
            // The CRC covers every byte of the frame built so far, and FF ends the frame.
            var sendStr = midStr + CRCUtil.CalculateCRC16(midStr, (short)(midStr.Length / 2), 2) + "FF";
            LogsUtil.Info("HA1UV握手指令:" + startStr);
            serial.DataSend(sendStr);
            if (HA1UV_HandShakeDone())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Blocks the calling thread. The count runs from 2 to 16 with one 50 ms wait per step, so
        /// it gives up after 15 waits, about 750 ms. It returns true only on SUCCESS.
        /// </summary>
        private bool HA1UV_HandShakeDone()
        {
            int count = 1;
            while (serial.serialFeedbackStatus != SerialFeedbackStatus.SUCCESS && serial.serialFeedbackStatus != SerialFeedbackStatus.FAIL)
            {
                count++;
                Task.Delay(50).Wait();
                if (count > 15)
                {
                    return false;
                }
            }
            if (serial.serialFeedbackStatus == SerialFeedbackStatus.SUCCESS)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Requests one package per loop pass. The reply callback must set IsFinish, advance
        /// packageIndex and totalpackage, and finally set serialStatus to NONE to end the loop.
        /// </summary>
        public async Task Read(string com)
        {
            if (serial.SerialOpen(com))
            {
                serial.packageIndex = 0;
                serial.serialStatus = SerialStatus.OPERATION_READ;

                do
                {
                    string orderTitle = DataConvertUtil.ASCIItoHEX("RDTP");
                    string deviceNum01 = "0800010200000100" + GetPackageNum(serial.packageIndex, 2);
                    string deviceId = orderTitle + "0100000000000000";
                    string midStr = deviceId + deviceNum01;
                    // The CRC spans 22 bytes: 12 bytes of header and fixed fields plus 10 bytes of
                    // deviceNum01.
                    string sendStr = midStr + CRCUtil.CalculateCRC16(midStr, 22, 2) + "FF";

                    // Each package gets up to 5 sends, each followed by up to 20 waits of 50 ms,
                    // so a silent radio costs about 5 s before "Fail".
                    for (int sendNum = 0; !serial.IsFinish && sendNum < 5; sendNum++)
                    {
                        int num = 0;
                        serial.DataSend(sendStr);
                        while (!serial.IsFinish && num < 20)//readconnectTime
                        {
                            await Task.Delay(50);
                            ++num;
                        }
                    }
                    //发送五次后仍然没有收到回复确定是超时
                    if (!serial.IsFinish)
                    {
                        UpdateProgress?.Invoke("Fail", 0, 0);
                        ClosePort();
                        return;
                    }
                    else
                    {
                        UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                    }
                    // Cleared so that the next package waits for a fresh reply.
                    serial.IsFinish = false;


                } while (serial.serialStatus != SerialStatus.NONE);

                // Reported after the callback sets serialStatus to NONE.
                UpdateProgress?.Invoke("Analyzing", 1, 1);
                ClosePort();
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
                ClosePort();
            }

        }

        public async Task Write(string com)
        {
            if (serial.SerialOpen(com))
            {
                try
                {
                    serial.packageIndex = 0;
                    serial.serialStatus = SerialStatus.OPERATION_WRITE;

                    {
                        InitFactoryData();

                        // Nothing is sent unless GetAllInfor succeeds; otherwise the write reports
                        // "Fail".
                        if (GetAllInfor())
                        {

                            byte[] binBytes = new byte[55134];
                            // Allbytes must hold at least 55134 bytes. If it is shorter,
                            // Array.Copy throws, and the catch below reports "Fail".
                            Array.Copy(Allbytes, 0, binBytes, 0, 55134);
                            int splitLength = 1024;
                            // 55134 / 1024 rounds up to 54 packages, and the last one carries 862
                            // bytes.
                            serial.totalpackage = (int)Math.Ceiling(Convert.ToDouble(binBytes.Length) / splitLength);
                            do
                            {
                                byte[] buffer = binBytes.Skip(serial.packageIndex * splitLength).Take(splitLength).ToArray();
                                string orderTitle = DataConvertUtil.ASCIItoHEX("RDTP");
                                // The length field counts the data plus 6 bytes: 0100, the package
                                // index and the package total, each 2 bytes little-endian. A full
                                // package gives 1030, sent as "0604".
                                string deviceNum01 = $"{GetPackageNum(buffer.Length + 6, 2)}0100{GetPackageNum(serial.packageIndex, 2)}{GetPackageNum(serial.totalpackage, 2)}{DataConvertUtil.ByteToHexStr(buffer).Replace(" ", "")}";
                                string deviceId = orderTitle + "0100000000000000";

                                string midStr = deviceId + deviceNum01;
                                string sendStr = midStr + CRCUtil.CalculateCRC16(midStr, (short)(midStr.Length / 2), 2) + "FF";
                                serial.DataSend(sendStr);
                                UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                                int i = 0;
                                // The callback sets IsFinish when the radio acknowledges. Within
                                // the 60 ticks of 50 ms (about 3 s), the frame is resent at ticks
                                // 12, 24, 36 and 48.
                                while (!serial.IsFinish)
                                {
                                    if (i >= 60)
                                    {
                                        LogsUtil.Error("HA1UV写频失败超时");
                                        UpdateProgress?.Invoke("Fail", 0, 0);
                                        ClosePort();
                                        Task.Delay(30).Wait();
                                        return;
                                    }
                                    else if (i != 0 && i % 12 == 0)//600ms重发一次数据
                                    {
                                        serial.DataSend(sendStr);
                                    }
                                    Task.Delay(50).Wait();
                                    ++i;
                                }
                                serial.IsFinish = false;

                            } while (serial.serialStatus != SerialStatus.OPERATION_HOST_RESET);

                            UpdateProgress?.Invoke("Success", 1, 1);
                            ClosePort();
                        }
                        else
                        {
                            UpdateProgress?.Invoke("Fail", 1, 1);
                            ClosePort();
                        }
                    }
                }
                catch (Exception)
                {
                    UpdateProgress?.Invoke("Fail", 1, 1);
                    ClosePort();
                }
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
            }
        }

        public bool Save(string filePath)
        {
            try
            {
                // Tags the saved JSON with the radio type, adding the tag only once so that Add
                // cannot throw on a duplicate key.
                if (!HA1UV_Table.ContainsKey("RadioType"))
                {
                    HA1UV_Table.Add("RadioType", "HA1UV");
                }
                File.WriteAllText(filePath, JsonUtil.ToJson(HA1UV_Table, false));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public Task<bool> Open(string filePath)
        {
            try
            {
                // A null result from the reader counts as a failed open, in the same way as an
                // exception.
                HA1UV_Table = HA1UVReader.ReadJsonFile_HA1UVCps(filePath);
                if (HA1UV_Table == null)
                    return Task.FromResult(false);
                return Task.FromResult(true);
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return Task.FromResult(false);
            }
        }

        public bool GenerateBinFile(string filePath)
        {
            try
            {
                // Writes the whole Allbytes array, not just the 55134-byte slice that Write sends,
                // and only when CreateBinFile succeeds.
                if (CreateBinFile())
                {
                    using (FileStream fsWrite = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                    {
                        fsWrite.Write(Allbytes, 0, Allbytes.Length);
                        fsWrite.Close();
                    }
                    return true;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        public bool ReadJsonFile(string filePath)
        {
            try
            {
                var model = HA1UVReader.GetHA1UVFile(filePath);
                if (model == null)
                    return false;
                // The entry is removed before it is added, so that loading a second file replaces
                // the data instead of throwing on a duplicate key.
                HA1UV_Table.Remove("HA1UV_CommissioningData");
                HA1UV_Table.Add("HA1UV_CommissioningData", model);
                // Runs after the table is updated so that it works from the commissioning data
                // just loaded.
                GetCommissioningData();
                return true;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
                return false;
            }
        }

        #endregion
    }
}

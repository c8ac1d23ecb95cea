/*
 * Drives a radio over a serial link: it opens a port, runs a password handshake, reads and writes
 * the radio's memory in numbered packets, and saves or loads JSON and binary copies. Each frame is
 * built as a hex string made of "RDTP" in ASCII hex, a fixed 8-byte field, a little-endian length
 * or index, the payload, a CRC16 and a trailing "FF". A single shared serial object carries state
 * between the sending code and the receive callbacks: serialStatus, serialFeedbackStatus,
 * packageIndex, totalpackage and IsFinish. One of the Init methods must run before OpenPort, Read,
 * Write or the handshake, because these use serial without creating it.
 */
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CpsHelper.Spec.RB58;
namespace CpsHelper.Spec
{
    public partial class RB58Cps : Abstract.ICps
    {
        /// <summary>
        /// Stays null until InitSerialOperationStream or InitSerialDownloadStream runs, and every
        /// method that sends or opens a port dereferences it.
        /// </summary>
        public ZentaRo.Utils.SerialOperationStreamUtil serial = null;

        /// <summary>
        /// Static, so it is shared by every instance; HandleConnectEvent sets it to true when a
        /// handshake reply carries 0x01 at byte 20.
        /// </summary>
        public static bool IsErrorPwd { get; set; }

        /// <summary>
        /// Called with a stage string ("Progress", "Fail", "Analyzing" or "Success") and two
        /// counters. It is invoked with ?. so it may be null, and the Task it returns is never
        /// awaited.
        /// </summary>
        public Func<string, int, int, Task> UpdateProgress
        {
            set;
            get;
        }

        /// <summary>
        /// Creates the serial object only once, at 115200 baud. If it already exists, the existing
        /// object and its receive handler are kept, so whichever Init method runs first decides how
        /// replies are handled.
        /// </summary>
        public void InitSerialOperationStream()
        {
            if (serial == null)
            {
                serial = new ZentaRo.Utils.SerialOperationStreamUtil();
                serial.BaudRate = 115200;
                serial.ConnectFunc = HandleConnectEvent;
                serial.ReciverFeedbackFunc = HandleReciverFeedbackEvent;
            }
        }

        /// <summary>
        /// Same setup as InitSerialOperationStream, except that received bytes go to
        /// HandleReciverReadyDownloadEvent as text instead of to the normal feedback handler.
        /// </summary>
        public void InitSerialDownloadStream()
        {
            if (serial == null)
            {
                serial = new ZentaRo.Utils.SerialOperationStreamUtil();
                serial.BaudRate = 115200;
                serial.ConnectFunc = HandleConnectEvent;
                serial.ReciverFeedbackFunc = HandleReciverReadyDownloadEvent;
            }
        }

        /// <summary>
        /// Turns each received chunk into a string and passes it to serial.DeviceFeedback when that
        /// is set; any exception is logged and swallowed.
        /// </summary>
        private async Task HandleReciverReadyDownloadEvent(byte[] e)
        {
            try
            {
                byte[] bytes = e.ToArray();
                string data2 = ZentaRo.Utils.DataConvertUtil.BytesToStr(bytes, 0, bytes.Length);
                // When this marker line shows up in the text, the receive path blocks for 500 ms
                // before it forwards the data.
                if (data2.Contains("4========================================================"))
                {
                    Task.Delay(500).Wait();
                }
                if (serial.DeviceFeedback != null)
                {
                    serial.DeviceFeedback(data2);
                }
            }
            catch (Exception ex)
            {
                ZentaRo.Utils.LogsUtil.Info(ex.ToString());
            }
            // The body has no real await, so this line only completes the async method.
            await Task.CompletedTask;
        }

        public bool OpenPort(string port)
        {
            if (serial.SerialOpen(port))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Parses a handshake reply, which needs at least 24 bytes with 00 01 at bytes 14 and 15.
        /// If byte 20 is not 0x01, up to 6 ASCII characters from offset 20 are compared with the
        /// two accepted model strings, and a match marks the status recived. Any other model leaves
        /// the status at sended, so RB58_HandShakeDone times out. A byte 20 of 0x01 flags a
        /// password error.
        /// </summary>
        private async Task HandleConnectEvent(byte[] buffer)
        {
            if (buffer.Length >= 24 && buffer[14] == 0x00 && buffer[15] == 0x01)
            {
                if (buffer != null && buffer[20] != 0x01)
                {
                    String _type = ZentaRo.Utils.CommUtil.GetAsciiStrByBytes(buffer.Skip(20).Take(6).ToArray());
                    if (_type.Equals(RadioStrUS) || _type.Equals(RadioStrEU))
                    {
                        ZentaRo.Utils.LogsUtil.Info("握手机型验证通过");
                        serial.serialFeedbackStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialFeedbackStatus.recived;
                    }
                }
                else
                {
                    IsErrorPwd = true;
                    serial.serialFeedbackStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialFeedbackStatus.error;
                }
            }
            await Task.CompletedTask;
        }

        //计数对应数据包产生对应长度的16进制数据 长度参数为16进制字节数量
        private string GetPackageNum(int index, int resultLength)
        {
            // Gives the value as a 4-digit hex string with its two bytes swapped, so it comes out
            // little-endian. For example, 39 becomes "27", is padded to "0027" and is returned as
            // "2700".
            string result = index.ToString("X").PadLeft(4, '0');//截取长度 不足左边补0

            //数据高低交换位置
            result = result.Substring(2, 2) + result.Substring(0, 2);
            return result;
        }

        private string GetPackageLen(int index, int resultLength)
        {
            // Produces exactly the same string as GetPackageNum for the same index.
            string result = index.ToString("X").PadLeft(4, '0');//截取长度 不足左边补0

            //数据高低交换位置
            result = result.Substring(2, 2) + result.Substring(0, 2);
            return result;
        }

        /// <summary>
        /// Setting the status before closing lets code that polls serialStatus see the port as
        /// closed. The method does nothing to serial when it is null, but it still logs.
        /// </summary>
        public void ClosePort()
        {
            if (serial != null)
            {
                serial.serialStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialStatus.close;
                serial.SerialClose();
            }

            ZentaRo.Utils.LogsUtil.Info("关闭端口");
        }

        //握手流程
        //主机发送->RDTP ff 00 手台回复->0403开头数据部分无数据
        public async Task<ZentaRo.Model.Common.ReturnResult> Handshake(string com, string pwd = "00")
        {
            // Returns whatever Identification produces for the given port and password; pwd
            // defaults to "00".
            return await Identification(com, pwd);
        }

        //RDTP+100000000000000+Len+RB58+密码数据+CRC+FF 密码明文数据 方式发送密码，如果仅仅发送RDTP+100000000000+0c000001000000042052424331+CRC+FF开启软件会报错开不了机
        private bool StartHandshake(string pwd)
        {
            //开始握手
            string start = ZentaRo.Utils.DataConvertUtil.ASCIItoHEX("RDTP") + "0100000000000000";



            // 系列 22字节（头10+20+2= 32字节）
            string radioType = ZentaRo.Utils.DataConvertUtil.ASCIItoHEX("RB58").PadRight(64, '0');


            // type 6位数据
            string data2 = "000000000100" + radioType + (!string.IsNullOrEmpty(pwd) && pwd.Length > 18 ? pwd.Substring(0, 18) : pwd);


            // The payload is 6 fixed bytes, then "RB58" in hex padded to 32 bytes, then the
            // password, cut to 18 hex digits. With pwd "00" that is 12+64+2 = 78 hex digits, or 39
            // bytes, so the length field is "2700".
            string pattern = start + GetPackageNum(data2.Length / 2, 2) + data2;


            //此时只记录握手机型，无需再发送预设机型过去
            serial.serialStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialStatus.hand;
            // The status is reset to sended before sending, so the wait below only ends on this
            // reply, which HandleConnectEvent turns into recived or error.
            serial.serialFeedbackStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialFeedbackStatus.sended;

            // The CRC covers every byte built so far; the byte count is the hex length divided by
            // 2.
            pattern += ZentaRo.Utils.CRCUtil.CalculateCRC16(pattern, (short)(pattern.Length / 2), 2) + "FF";
            serial.DataSend(pattern);

            // Blocks the caller until the reply arrives or the wait gives up.
            if (RB58_HandShakeDone())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //检测RB58_HandShake是否结束 true代表结束
        private bool RB58_HandShakeDone()
        {
            // num goes up before each 100 ms wait and the loop stops once it passes 10. That means
            // 10 waits, about 1 s, before a missing reply returns false. An error status also ends
            // the loop, but the method then returns false.
            int num = 1;//设置检测次数标记 超时关闭连接
            while (serial.serialFeedbackStatus != ZentaRo.Utils.SerialOperationStreamUtil.SerialFeedbackStatus.recived && serial.serialFeedbackStatus != ZentaRo.Utils.SerialOperationStreamUtil.SerialFeedbackStatus.error)
            {
                num++;
                Task.Delay(100).Wait();
                if (num > 10)
                {
                    return false;
                }
            }
            if (serial.serialFeedbackStatus == ZentaRo.Utils.SerialOperationStreamUtil.SerialFeedbackStatus.recived)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //MCU1001  Read_0  RDTP+0 8 0 0 01020000+00 FF  当16进制为01064 进入读取模式 收到的内容为16进制
        //OR7910 Read RDTP+0800010200000100＋00 FF     当16进制为01066 进入读取模式 收到的内容为16进制完全相同
        public async Task Read(string com)
        {
            if (serial.SerialOpen(com) != false)
            {
                try
                {
                    // Reading always starts from packet 0.
                    serial.packageIndex = 0;
                    serial.serialStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialStatus.read;
                    do
                    {
                        string head = ZentaRo.Utils.DataConvertUtil.ASCIItoHEX("RDTP");
                        // The 8-byte command is followed by the packet index in little-endian
                        // order. For example, index 3 gives "0300".
                        string model = "0800010200000100"+ GetPackageNum(serial.packageIndex, 2);
                        // The frame is 4+8+8+2 = 22 bytes, which is why the CRC that follows is
                        // computed over a fixed 22 bytes.
                        string packageCMD = head + "0100000000000000" + model;


                        //做成数据 计算CRC
                        packageCMD += ZentaRo.Utils.CRCUtil.CalculateCRC16(packageCMD, 22, 2) + "FF";


                        //发送1次 不需要重复
                        serial.DataSend(packageCMD);

                        //在收到反馈数据前等待 设置最大2秒超时退出
                        int num = 0;

                        // Waits in 100 ms steps until serial.IsFinish becomes true. The request
                        // fails once num exceeds 20, which is about 2.1 s.
                        while (!serial.IsFinish)
                        {
                            if (num > 20)
                            {
                                // A timeout reports Fail with counters 0,0; an exception or an
                                // open failure reports Fail with 1,1.
                                UpdateProgress?.Invoke("Fail", 0, 0);
                                ClosePort();
                                await Task.Delay(30);
                                return;
                            }
                            await Task.Delay(100);
                            num++;
                        }

                        // Neither packageIndex nor serialStatus is changed inside this loop. The
                        // request is repeated with the current index until serialStatus becomes
                        // SerialClose.
                        UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                        // Cleared so that the next request waits for a new reply and does not
                        // reuse the previous one.
                        serial.IsFinish = false;
                    }
                    while (serial.serialStatus != ZentaRo.Utils.SerialOperationStreamUtil.SerialStatus.SerialClose);

                    // The end of reading reports "Analyzing" and not "Success".
                    UpdateProgress?.Invoke("Analyzing", 1, 1);

                    ClosePort();
                    await Task.Delay(30);
                    return;
                }
                catch (Exception ex)
                {
                    //读频失败
                    UpdateProgress?.Invoke("Fail", 1, 1);
                    ClosePort();
                    await Task.Delay(30);
                    return;
                }
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 1, 1);
                ClosePort();
                // Unlike the other exits of this method, this path blocks synchronously instead of
                // awaiting.
                Task.Delay(30).Wait();
                return;
            }
        }

        //MCU1001 Write_0 RDTP+0100000000000000+1506+0100+0000+000000040a70000000000000000000 16位原始数据+CRC+FF   RDTP+0100000000000000+05121A000212FF0408

        //OR7910 Write RDTP+1004001200000100＋000300000004139c00000000000000 16位原始数据+CRC+FF RDTP+0100000000000000+05121C0003120004080405
        public async Task Write(string com)
        {
            if (serial.SerialOpen(com) != false)
            {
                ZentaRo.Utils.LogsUtil.Info("RB58开始写频");
                serial.packageIndex = 0;
                serial.serialStatus = ZentaRo.Utils.SerialOperationStreamUtil.SerialStatus.write;
                try
                {
                    // If GetAllInfor returns false, nothing is sent and Fail 1,1 is reported.
                    if (GetAllInfor())
                    {
                        {
                            // Exactly 16466 bytes are taken from Allbytes. If Allbytes is shorter,
                            // Array.Copy throws, and the catch reports Fail.
                            byte[] writeBytes = new byte[16466];
                            Array.Copy(Allbytes, 0, writeBytes, 0, 16466);

                            // ceil(16466 / 1024) gives 17 packets: 16 full ones and a last one of
                            // 82 bytes.
                            int datapackageSize = 1024;
                            //计算总数据包
                            serial.totalpackage = (int)Math.Ceiling(Convert.ToDouble(writeBytes.Length) / datapackageSize);
                            // If packageIndex*1024 is past the end of the data, Skip/Take yields
                            // an empty chunk and the frame carries only the 6-byte header.
                            do
                            {
                                //计算每次要发送的数据长度
                                var dataResult = writeBytes.Skip(serial.packageIndex * datapackageSize).Take(datapackageSize).ToArray();

                                string head = ZentaRo.Utils.DataConvertUtil.ASCIItoHEX("RDTP");

                                string dataPackageHeader = "0100" + GetPackageNum(serial.packageIndex, 2) + GetPackageNum(serial.totalpackage, 2) + ZentaRo.Utils.DataConvertUtil.ByteToHexStr(dataResult).Replace(" ", "");



                                // The length field counts the data plus 6 bytes for "0100", the
                                // index and the total. A full packet gives 1030, written "0604";
                                // the last one gives 88, written "5800".
                                string resultCMD = $"{GetPackageNum(dataResult.Length + 6, 2)}0100{GetPackageNum(serial.packageIndex, 2)}{GetPackageNum(serial.totalpackage, 2)}{ZentaRo.Utils.DataConvertUtil.ByteToHexStr(dataResult).Replace(" ", "")}";

                                //做成数据 计算CRC
                                string dataSend1 = head + "0100000000000000" + resultCMD;
                                // The CRC covers the whole frame so far. For a full packet that is
                                // 4+8+2+1030 = 1044 bytes.
                                string sendData = dataSend1 + ZentaRo.Utils.CRCUtil.CalculateCRC16(dataSend1, (short)(dataSend1.Length / 2), 2) + "FF";

                                serial.DataSend(sendData);

                                // Progress is reported as soon as the packet is sent, before any
                                // reply arrives.
                                UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);

                                int i = 0;
                                // Polls every 100 ms and gives up at i = 60, about 6 s. Meanwhile
                                // it resends the same frame at i = 12, 24, 36 and 48.
                                while (serial.IsFinish == false)
                                {
                                    if (i >= 60)
                                    {
                                        ZentaRo.Utils.LogsUtil.Error("RB58写频失败超时");
                                        UpdateProgress?.Invoke("Fail", 0, 0);
                                        ClosePort();
                                        await Task.Delay(30);
                                        return;
                                    }
                                    // Skipping i = 0 keeps the packet from being sent twice back
                                    // to back.
                                    if (i != 0)
                                    {
                                        if (i % 12 == 0)//一个短不动 反馈需要超过1200ms
                                        {
                                            serial.DataSend(sendData);
                                        }
                                    }

                                    await Task.Delay(100);
                                    i++;
                                }


                                // The loop body never changes packageIndex or serialStatus. It
                                // keeps sending until serialStatus becomes writed.
                                serial.IsFinish = false;

                            }
                            while (serial.serialStatus != ZentaRo.Utils.SerialOperationStreamUtil.SerialStatus.writed);

                            ZentaRo.Utils.LogsUtil.Info("RB58写频成功");

                            //最后一个写频包没有回复时间
                            UpdateProgress?.Invoke("Success", 1, 1);
                            ClosePort();
                            Task.Delay(30).Wait();
                            return;
                        }
                    }
                    else
                    {
                        UpdateProgress?.Invoke("Fail", 1, 1);
                        ClosePort();
                        Task.Delay(30).Wait();
                    }

                }
                catch (Exception ex)
                {
                    ZentaRo.Utils.LogsUtil.Error("RB58写频失败" + ex.ToString());
                    UpdateProgress?.Invoke("Fail", 1, 1);
                    ClosePort();
                    Task.Delay(30).Wait();
                }
            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
                ClosePort();
                Task.Delay(30).Wait();
            }
        }

        //保存功能，保存json
        public bool Save(string filePath)
        {
            //在文件头添加项目名字方便之后的反序列化区分
            try
            {
                // "RadioType" is added only when it is missing, so repeated saves leave a single
                // entry. Saving changes the in-memory table as well as writing the file.
                if (!RB58_Table.ContainsKey("RadioType"))
                {
                    RB58_Table.Add("RadioType", "RB58");
                }
                File.WriteAllText(filePath, ZentaRo.Utils.JsonUtil.ToJson(RB58_Table));

                return true;
            }
            catch (Exception ex)
            {
                ZentaRo.Utils.LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        //打开json
        public async Task<bool> Open(string filePath)
        {
            try
            {
                // The table is replaced before the check, so a null result leaves RB58_Table null
                // and the method returns false.
                RB58_Table = RB58Reader.ReadJsonFile_RB58Cps(filePath);

                if (RB58_Table == null)
                {
                    return false ;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                ZentaRo.Utils.LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        //生成本地bin
        public bool GenerateBinFile(string filePath)
        {
            try
            {
                // CreateBinFile must succeed first, because the bytes written come from Allbytes.
                if (CreateBinFile())
                {
                    // OpenOrCreate does not truncate, so any bytes in an existing longer file
                    // beyond Allbytes.Length stay in place.
                    using (FileStream stream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        stream.Write(Allbytes, 0, Allbytes.Length);
                        stream.Close();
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
                ZentaRo.Utils.LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        public bool ReadJsonFile(string filePath)
        {
            try
            {
                // A null result from the reader leaves the table unchanged.
                var rb58 = RB58Reader.GetRB58File(filePath);
                if (rb58 == null)
                {
                    return false;
                }

                // The old entry is removed first so that Add does not run into an existing key.
                // GetCommissioningData then runs on the new data.
                RB58_Table.Remove("RB58_CommissioningData");
                RB58_Table.Add("RB58_CommissioningData", rb58);
                GetCommissioningData();

                return true;
            }
            catch (Exception ex)
            {
                ZentaRo.Utils.LogsUtil.Info(ex.ToString());
                return false;
            }
        }


    }

}

/*
 * Runs a serial programming session for one device model and converts its 792-byte memory image to
 * and from a table of typed settings objects. Handshake, Read and Write send hex-string frames
 * headed by "RDTP", each closed by a CRC16 and "FF". The receive callbacks rebuild the reply
 * frames, check their CRC and advance packageIndex, IsFinish and the status fields on the shared
 * serial object, which the send loops poll. A finished read fills the static Allbytes array, and
 * HandleReciverEvent parses it section by section into RA88_Table; GetAllInfor runs the other way
 * before Write or GenerateBinFile. Save and Open move RA88_Table to and from JSON, and a second
 * initializer wires a text-forwarding download handler instead.
 */
using CpsHelper.Abstract;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using static ZentaRo.Utils.SerialOperationStreamUtil;

namespace CpsHelper.Spec
{
    /// <summary>
    /// RA88_Table and Allbytes are static, so every instance shares one image and one settings
    /// table; a read in one instance replaces what any other instance would write.
    /// </summary>
    public class RA88Cps : ICps
    {
        /// <summary>
        /// RA88总数据集
        /// </summary>
        public static Hashtable RA88_Table = new Hashtable();

        /// <summary>
        /// RA88商品的字节数组
        /// </summary>
        public static byte[] Allbytes = new byte[792];

        /// <summary>
        /// Shared with the receive callbacks: they write packageIndex, totalpackage, IsFinish,
        /// serialStatus and serialFeedbackStatus, and the send loops here poll them. Every method
        /// except the Init methods and ClosePort dereferences it without a null check, so an Init
        /// method must run first.
        /// </summary>
        public SerialOperationStreamUtil serial;

        /// <summary>
        /// Progress callback that takes a status word ("Fail", "Progress", "Analyzing" or
        /// "Success"), a current count and a total. It is invoked with ?. so it may stay null.
        /// </summary>
        public Func<string, int, int, Task> UpdateProgress { get; set; }
        /// <summary>
        /// Set by HandleConnectEvent when byte 20 of the reply equals 1. Handshake clears it before
        /// the first attempt and turns it into the "Handle_IsErrorPwd" message.
        /// </summary>
        public bool IsErrorPwd { get; set; }
        public void InitSerialOperationStream()
        {
            // The serial object is created only once, so whichever of this method and
            // InitSerialDownloadStream runs first decides which receive handler stays wired for
            // the life of the instance.
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
                serial.BaudRate = 115200;
                serial.ConnectFunc = new Func<byte[], Task>(HandleConnectEvent);
                serial.ReciverFeedbackFunc = new Func<byte[], Task>(HandleReciverFeedbackEvent);
            }
        }

        public void InitFactoryDataByNewCps()
        {
            // Factory defaults come from a JSON file below the application base directory.
            // Whatever RA88Reader returns, null included, replaces the shared table, and a null
            // table makes GetAllInfor return false.
            var filePath = AppDomain.CurrentDomain.BaseDirectory + "/Assets/Resource/FactoryData/RA88_出厂设置参数.json";
            RA88_Table = RA88Reader.ReadJsonFile_RA88Cps(filePath);
        }


        private async Task HandleConnectEvent(byte[] buffer)
        {
            // A connect reply must hold at least 24 bytes, with bytes 14 and 15 equal to 0 and 1.
            // Any other reply leaves serialFeedbackStatus unchanged, so RA88_HandShakeDone keeps
            // polling until it times out.
            if (buffer.Length >= 24 && (buffer[14] == 0 && buffer[15] == 1))
            {
                // Byte 20 equal to 1 counts as a rejected password: IsErrorPwd is set and the
                // status fails. Otherwise the bytes from offset 20 must match the ASCII model
                // name, four bytes here, for Success.
                if (buffer != null && buffer[20] != 1)
                {
                    byte[] modelName = DataConvertUtil.ASCIItoHEXByte("RA88");
                    if (buffer.Skip(20).Take(modelName.Length).ToArray().SequenceEqual(modelName))
                    {
                        serial.serialFeedbackStatus = SerialFeedbackStatus.Success;
                    }
                    else
                    {
                        serial.serialFeedbackStatus = SerialFeedbackStatus.Fail;
                    }
                }
                else
                {
                    IsErrorPwd = true;
                    serial.serialFeedbackStatus = SerialFeedbackStatus.Fail;
                }
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// 打开串口
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        public bool OpenPort(string port)
        {
            // Returns whatever SerialOpen reports.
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
            if (serial != null)
            {
                // The status becomes Closing before SerialClose runs. The null check lets
                // ClosePort be called before either Init method.
                serial.serialStatus = SerialStatus.Closing;
                serial.SerialClose();
            }
        }

        /// <summary>
        /// 握手
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public async Task<ReturnResult> Handshake(string com, string pwd = "00")
        {
            try
            {
                // Every path closes this port again before returning, so Handshake never leaves
                // the port open; Read and Write open it themselves.
                if (serial.SerialOpen(com))
                {
                    bool Ahandler = false;
                    int ShankCount = 0;
                    //握手口令
                    IsErrorPwd = false;
                    serial.serialFeedbackStatus = SerialFeedbackStatus.Connecting;
                    // Makes at most 15 attempts. Each StartHandshake waits about one second at
                    // most for a reply, and 60 ms pass between attempts, so a silent device fails
                    // after roughly 16 seconds. Any Success or Fail status ends the loop at once.
                    while (serial.serialFeedbackStatus != SerialFeedbackStatus.Success && serial.serialFeedbackStatus != SerialFeedbackStatus.Fail && ShankCount < 15)
                    {
                        Ahandler = await StartHandshake(pwd);
                        ShankCount++;
                        await Task.Delay(60);
                    }
                    ClosePort();
                    // A password rejection takes priority even though Ahandler is false in that
                    // case. Otherwise the last attempt's result picks "Success" or "Fail".
                    return new ReturnResult { Success = Ahandler, Msg = IsErrorPwd ? "Handle_IsErrorPwd" : Ahandler ? "Success" : "Fail" };
                }
                return new ReturnResult { Success = false, Msg = "Fail" };
            }
            catch (Exception e)
            {
                // Any exception, whether from opening the port or from sending, is logged, closes
                // the port and ends as a plain "Fail".
                LogsUtil.Info("握手异常:" + e.ToString());
                ClosePort();
                return new ReturnResult { Success = false, Msg = "Fail" };
            }
        }

        /// <summary>
        /// 开始握手
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        private async Task<bool> StartHandshake(string pwd)
        {
            var title = DataConvertUtil.ASCIItoHEX("RDTP");
            var trans = "0100000000000000";

            string str2 = DataConvertUtil.ASCIItoHEX("RA88-0000000000000000000-PCB-10");//机器信息
            // The length field counts the machine-info bytes plus 6. The info is a hex string with
            // two characters per byte, so half its length is the byte count.
            var handshakeNum = CommUtil.GetPackageNum((str2.Length / 2) + 6, 2);
            var num = handshakeNum + "000000000000" + str2;
            var hand = title + trans + num;
            // Connecting is set just before sending, so RA88_HandShakeDone waits for a result from
            // this attempt rather than from an earlier one.
            serial.serialStatus = SerialStatus.Command;
            serial.serialFeedbackStatus = SerialFeedbackStatus.Connecting;
            // The CRC16 covers the frame's byte count, which is half the hex length, and is
            // appended as hex, followed by "FF". HandleReciverFeedbackEvent strips three trailing
            // bytes of the same shape from each reply.
            serial.DataSend(hand + CRCUtil.CalculateCRC16(hand, (short)(hand.Length / 2), 2) + "FF");

            //握手回复是否成功
            if (await RA88_HandShakeDone())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// RA88 握手是否获取成功
        /// </summary>
        /// <returns></returns>
        private async Task<bool> RA88_HandShakeDone()
        {
            // j starts at 1 and is checked after each 100 ms delay, so the loop gives up after ten
            // delays, about one second, and returns false. A Fail status also returns false.
            int j = 1;
            while (serial.serialFeedbackStatus != SerialFeedbackStatus.Success && serial.serialFeedbackStatus != SerialFeedbackStatus.Fail)
            {
                j++;
                await Task.Delay(100);
                if (j > 10)
                {
                    return false;
                }
            }
            if (serial.serialFeedbackStatus == SerialFeedbackStatus.Success)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Receive buffer that HandleReciverFeedbackEvent grows one fragment at a time until a
        /// whole frame is present. Read and Write reset it to null after each package, so the next
        /// reply starts from an empty buffer.
        /// </summary>
        public byte[] CurrentPageByte { get; set; }
        /// <summary>
        /// 读
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public async Task Read(string com)
        {
            if (serial.SerialOpen(com))//串口打开成功
            {
                // packageIndex starts at 0 and only the feedback handler advances it, storing the
                // next index to request. Each pass of the loop asks for that index.
                serial.packageIndex = 0;
                serial.serialStatus = SerialStatus.Read;
                do
                {
                    string str = DataConvertUtil.ASCIItoHEX("RDTP");
                    string num = "0800010200000400" + CommUtil.GetPackageNum(serial.packageIndex, 2);
                    string s = str + "0100000000000000" + num;
                    // The fixed part of the request is 20 bytes: a 4-byte title, then 8 bytes,
                    // then 8 more. The two-byte package number brings the total to the 22 bytes
                    // passed to the CRC.
                    serial.DataSend(s + CRCUtil.CalculateCRC16(s, 22, 2) + "FF");
                    int waitCount = 0;
                    // The feedback handler sets IsFinish once a complete read reply with a valid
                    // CRC arrives. After 21 checks 50 ms apart, about one second, without it, Read
                    // reports "Fail" and closes the port, and Allbytes stays only partly filled.
                    while (!serial.IsFinish)
                    {
                        if (waitCount > 20)
                        {
                            UpdateProgress?.Invoke("Fail", 0, 0);
                            ClosePort();
                            return;
                        }
                        await Task.Delay(50);
                        waitCount += 1;
                    }
                    UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                    // Clearing IsFinish and CurrentPageByte before the next request makes both the
                    // wait and the frame rebuilding start fresh for each package.
                    serial.IsFinish = false;
                    CurrentPageByte = null;
                }
                while (serial.serialStatus != SerialStatus.Default);
                // Reaching this line means the handler received the last package, set Default,
                // parsed Allbytes into RA88_Table and already reported "Success". "Analyzing" is
                // sent after that.
                UpdateProgress?.Invoke("Analyzing", 1, 1);
                ClosePort();
            }
            else
            {
                // A port that fails to open is reported as "Fail", and ClosePort still runs to set
                // the Closing status.
                UpdateProgress?.Invoke("Fail", 0, 0);
                ClosePort();
                return;
            }
        }

        /// <summary>
        /// 写
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        public async Task Write(string com)
        {
            if (serial.SerialOpen(com))
            {
                serial.packageIndex = 0;
                serial.serialStatus = SerialStatus.Write;
                // GetAllInfor rebuilds Allbytes from RA88_Table. If a section key is missing or a
                // value cannot be packed, nothing is sent and "Fail" is reported.
                InitFactoryData();
                if (GetAllInfor())
                {
                    //生成数据
                    int MaxBytesLen = 100;
                    // Splitting 792 bytes into 100-byte pieces gives Ceiling(7.92) = 8 packages,
                    // and the last one carries the remaining 92 bytes.
                    serial.totalpackage = (int)Math.Ceiling(Convert.ToDouble(Allbytes.Length) / MaxBytesLen);
                    do
                    {
                        //截取数据
                        byte[] newByte = Allbytes.Skip(serial.packageIndex * MaxBytesLen).Take(MaxBytesLen).ToArray();

                        // A data frame holds the chunk size plus 6 as its length field, a fixed
                        // two-byte word, the package index, the package total and then the chunk
                        // as hex. For the first package that is length 106, index 0, total 8 and
                        // 100 data bytes.
                        string str2 = DataConvertUtil.ASCIItoHEX("RDTP");
                        //发送指令
                        var ccc = $"{CommUtil.GetPackageNum(((newByte.Length + 6)), 2)}0100{CommUtil.GetPackageNum(serial.packageIndex, 2)}{CommUtil.GetPackageNum(serial.totalpackage, 2)}{DataConvertUtil.ByteToHexStr(newByte).Replace(" ", "")}";
                        var coreOrder = str2 + "0100000000000000" + ccc;
                        serial.DataSend(coreOrder + CRCUtil.CalculateCRC16(coreOrder, (short)(coreOrder.Length / 2), 2) + "FF");

                        // Progress is reported before the acknowledgement arrives, so the count
                        // shown is the index just sent.
                        UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                        int waitCount = 0;
                        // The handler sets IsFinish on a write acknowledgement. Each package gets
                        // up to 41 checks 50 ms apart, about two seconds, before Write reports
                        // "Fail".
                        while (!serial.IsFinish)
                        {
                            if (waitCount > 40)
                            {
                                UpdateProgress?.Invoke("Fail", 0, 0);
                                ClosePort();
                                return;
                            }
                            await Task.Delay(50);
                            waitCount += 1;
                        }
                        CurrentPageByte = null;
                        serial.IsFinish = false;
                    }
                    while (serial.serialStatus != SerialStatus.WriteFinish);
                    // The loop ends when the handler finds that the acknowledged index plus one
                    // equals totalpackage and sets WriteFinish. With 8 packages, that is the
                    // acknowledgement for index 7.
                    UpdateProgress?.Invoke("Success", 1, 1);
                    ClosePort();
                }
                else
                {
                    // A failed image build reports "Fail" with counts 1 and 1, while a port or
                    // timeout failure reports 0 and 0.
                    UpdateProgress?.Invoke("Fail", 1, 1);
                    ClosePort();
                    return;
                }
            }
            else
            {
                // ClosePort is not called on this path.
                UpdateProgress?.Invoke("Fail", 0, 0);
                return;
            }
        }

        /// <summary>
        /// 保存为json文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool Save(string filePath)
        {
            try
            {
                // The "RadioType" key is added only when it is missing, and an existing value is
                // kept. Any serialization or file exception is logged and turns into false.
                if (!RA88_Table.ContainsKey("RadioType"))
                {
                    RA88_Table.Add("RadioType", "RA88");
                }
                File.WriteAllText(filePath, JsonUtil.ToJson(RA88_Table, false));
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        public async Task<bool> Open(string filePath)
        {
            try
            {
                // The loaded table replaces the shared one before the null check. A failed load
                // therefore leaves RA88_Table null, and GetAllInfor returns false until another
                // load succeeds.
                RA88_Table = RA88Reader.ReadJsonFile_RA88Cps(filePath);
                if (RA88_Table == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 生成bin文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool GenerateBinFile(string filePath)
        {
            try
            {
                // CreateBinFile rebuilds Allbytes from RA88_Table before the whole 792-byte image
                // is written. A false result writes nothing.
                if (CreateBinFile())
                {
                    using (FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        fileStream.Write(Allbytes, 0, Allbytes.Length);
                        fileStream.Close();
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

        private bool CreateBinFile()
        {
            try
            {
                // Uses the same build step as Write: InitFactoryData, then GetAllInfor, and only
                // on success GetCommissioningData, whose result is returned.
                InitFactoryData();
                if (GetAllInfor())
                {
                    return GetCommissioningData();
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
        /// 读取Json文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool ReadJsonFile(string filePath)
        {
            try
            {
                // The file data is stored under its own key, replacing any earlier entry.
                // Hashtable.Remove does nothing when the key is absent, so the following Add never
                // meets a duplicate.
                var data = RA88Reader.GetRA88File(filePath);
                if (data == null)
                {
                    return false;
                }
                RA88_Table.Remove("RA88_CommissioningData");
                RA88_Table.Add("RA88_CommissioningData", data);
                GetCommissioningData();
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        private bool GetCommissioningData()
        {
            try
            {
                int MaxBytesLen = 100;
                byte[] newByte = Allbytes.Skip(859).Take(MaxBytesLen).ToArray();
                var data = RA88_Table["RA88_CommissioningData"];
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 初始出场数据
        /// </summary>
        private void InitFactoryData() { }

        /// <summary>
        /// 从读取返回数据中初始化数据
        /// </summary>
        public void HandleReciverEvent()
        {
            try
            {
                // Parsing starts from a new table. A failure partway through is only logged and
                // leaves a table without the later section keys, so GetAllInfor refuses to build
                // until a complete table is loaded.
                RA88_Table = new Hashtable();
                var RA88_Paradata = new RA88_Para();
                // Allbytes is read as fixed sections in order: header 14 bytes, parameters 68,
                // user header 10, system 28, channels 541, scan 38, alarm 8, weather 73 and knobs
                // 12. These add up to 792. Each step takes its slice and drops it from startArr,
                // so a size change here shifts every later section.
                var shift = 14;
                var head = Allbytes.Take(shift).ToArray();
                var startArr = Allbytes.Skip(shift).ToArray();
                //分离头部信息
                var headArr = head.Take(4).ToArray();
                // The first four header bytes are read as text, but only the total length at bytes
                // 4 to 7 and the two-byte boundary value at bytes 8 and 9 are kept. GetAllInfor
                // writes both back at the same offsets.
                var fh = DataConvertUtil.BytesToStr(headArr, 0, 4);
                //总长度
                RA88_Paradata.AllLen = DataConvertUtil.BytesToInt(head, 4, 4);
                //分界点
                RA88_Paradata.TunerDataOff = BitConverter.ToInt16(head.Skip(8).Take(2).ToArray());

                //固定
                int l = 68;
                //对讲机参数头
                byte[] newByte1 = startArr.Take(l).ToArray();
                startArr = startArr.Skip(l).ToArray();
                // MachineCode is set to a fixed string rather than read from the bytes;
                // GetAllInfor likewise writes its own fixed string into the first 32 parameter
                // bytes.
                RA88_Paradata.MachineCode = "SYVENEX2S -0000000000000000000-PCB-15";
                // The firmware version comes from two one-byte fields at offsets 32 and 33, joined
                // as "V", major, ".", minor. GetAllInfor strips the "V" and the dots and writes
                // the remaining characters back as two ASCII bytes.
                RA88_Paradata.FirmwareVersion = "V" + DataConvertUtil.BytesToStr(newByte1, 32, 1) + "." + DataConvertUtil.BytesToStr(newByte1, 33, 1);
                RA88_Paradata.SerialNumber = DataConvertUtil.BytesToStr(newByte1, 34, 16);
                // Frequencies are 4-byte integers divided by one million, so 400000000 becomes
                // 400. GetAllInfor multiplies by the same factor.
                RA88_Paradata.FrequencyStart = (decimal)DataConvertUtil.BytesToInt(newByte1, 50, 4) / 1000000.0M;
                RA88_Paradata.FrequencyEnd = (decimal)DataConvertUtil.BytesToInt(newByte1, 54, 4) / 1000000.0M;
                var tmp1 = DataConvertUtil.BytesToStr(newByte1, 58, 2);
                int val1;
                // The sale area is two text characters, and anything that does not parse as an
                // integer becomes 0. GetAllInfor writes it back left-padded to two digits, so 5
                // becomes "05".
                if (int.TryParse(tmp1, out val1))
                {
                    RA88_Paradata.SaleArea = Convert.ToInt32((tmp1));
                }
                else
                {
                    RA88_Paradata.SaleArea = 0;
                }
                // Byte 60 holds two 4-bit fields: bits 7 to 4 give DigitalMode and bits 3 to 0
                // give AnalogMode.
                RA88_Paradata.DigitalMode = Convert.ToInt32(DataConvertUtil.GetBits(newByte1[60], 7, 4));
                RA88_Paradata.AnalogMode = Convert.ToInt32(DataConvertUtil.GetBits(newByte1[60], 3, 0));
                RA88_Table.Add("RA88_ParaData", RA88_Paradata);


                //user设置参数头
                int l1 = 10;
                var newByte2 = startArr.Take(l1).ToArray();
                startArr = startArr.Skip(l1).ToArray();
                // Two bytes are printed in reverse order as hex digits, as the write parses them.
                // For example, bytes [5,12] become "0C05".
                RA88_Paradata.DataVer = newByte2[1].ToString("X2") + newByte2[0].ToString("X2");
                RA88_Paradata.SoftVer = $"V{Convert.ToInt32(newByte2[2])}.{Convert.ToInt32(newByte2[3]).ToString().PadLeft(2, '0')}.{Convert.ToInt32(newByte2[4]).ToString().PadLeft(2, '0')}.{Convert.ToInt32(newByte2[5]).ToString().PadLeft(3, '0')}";

                //系统参数
                int len = 28;  //长度为：28字节
                byte[] newByte3 = startArr.Take(len).ToArray();
                startArr = startArr.Skip(len).ToArray();
                RA88_Settings RA88_Settingdata = new RA88_Settings();
                // Each GetBits call below names a byte plus a high and a low bit. Single-bit
                // fields become booleans and wider fields become ints, at the same positions
                // GetAllInfor writes.
                RA88_Settingdata.SquelchLevel = (int)DataConvertUtil.GetBits(newByte3[16], 7, 4);
                RA88_Settingdata.IsScan = Convert.ToBoolean(DataConvertUtil.GetBits(newByte3[16], 3, 3));
                RA88_Settingdata.IskeyLock = Convert.ToBoolean(DataConvertUtil.GetBits(newByte3[16], 2, 2));
                RA88_Settingdata.BatteryMode = (int)DataConvertUtil.GetBits(newByte3[17], 7, 4);
                RA88_Settingdata.BatteryDelayTime = (int)DataConvertUtil.GetBits(newByte3[17], 3, 0);
                RA88_Settingdata.IsLowBatteryReminder = Convert.ToBoolean(DataConvertUtil.GetBits(newByte3[18], 2, 2));
                RA88_Settingdata.IsBatterLevelReport = Convert.ToBoolean(DataConvertUtil.GetBits(newByte3[18], 3, 3));
                RA88_Settingdata.IsSubTone = Convert.ToBoolean(DataConvertUtil.GetBits(newByte3[18], 5, 5));
                RA88_Settingdata.IsWx_Scan = Convert.ToBoolean(DataConvertUtil.GetBits(newByte3[18], 7, 7));
                RA88_Settingdata.IsNR = Convert.ToBoolean(DataConvertUtil.GetBits(newByte3[19], 0, 0));
                RA88_Settingdata.IsVox = Convert.ToBoolean(DataConvertUtil.GetBits(newByte3[19], 1, 1));
                RA88_Settingdata.IsRogerBeep = Convert.ToBoolean(DataConvertUtil.GetBits(newByte3[19], 2, 2));
                RA88_Settingdata.IsTransmissionEndTone = Convert.ToBoolean(DataConvertUtil.GetBits(newByte3[19], 5, 5));
                RA88_Settingdata.IsTouchTone = Convert.ToBoolean(DataConvertUtil.GetBits(newByte3[19], 6, 6));
                RA88_Settingdata.IsVoicePrompts = Convert.ToBoolean(DataConvertUtil.GetBits(newByte3[19], 7, 7));
                RA88_Settingdata.ChannelIndex = (int)DataConvertUtil.GetBits(newByte3[20], 7, 0);
                RA88_Settingdata.MIC = (int)DataConvertUtil.GetBits(newByte3[21], 7, 0);
                RA88_Settingdata.Threshold_Vox = (int)DataConvertUtil.GetBits(newByte3[23], 7, 4);
                RA88_Settingdata.VoxDelayTime = (int)DataConvertUtil.GetBits(newByte3[23], 3, 0);
                RA88_Settingdata.BacklightTime = (int)DataConvertUtil.GetBits(newByte3[24], 3, 0);

                RA88_Settingdata.WxChannel = (int)DataConvertUtil.GetBits(newByte3[25], 7, 4);
                // The call tone is stored zero-based and shown one-based, and GetAllInfor
                // subtracts 1 again, so index 1 is written as 0.
                RA88_Settingdata.CallToneIndex = DataConvertUtil.GetBits(newByte3[25], 3, 0) + 1;
                RA88_Settingdata.Volume = (int)DataConvertUtil.GetBits(newByte3[26], 7, 0);
                RA88_Table.Add("RA88_SettingsData", RA88_Settingdata);

                //信道表
                List<RA88_Channel> RA88_Channelist = new List<RA88_Channel>();
                int lenth = 541;
                byte[] newByte4 = startArr.Take(lenth).ToArray();
                startArr = startArr.Skip(lenth).ToArray();
                // The channel section is a count at byte 0, an index list at bytes 1 to 30, then
                // 17-byte records from byte 31. Since 31 + 30 × 17 = 541, the section size, it
                // holds at most 30 records.
                var num = Convert.ToInt32(DataConvertUtil.GetBits(newByte4[0], 7, 0));
                for (int i = 0; i < num; i++)
                {
                    RA88_Channel Channel = new RA88_Channel();
                    var index = DataConvertUtil.GetBits(newByte4[i + 1], 7, 0);
                    // The displayed index is the stored index plus one. On write the index list is
                    // rebuilt from list positions, so the list order decides the numbering.
                    Channel.Index = Convert.ToInt32(index) + 1;
                    var ia = i * 17;
                    // Byte 31 of a record packs bandwidth (bits 1-0), power (bits 3-2) and tail
                    // elimination (bits 6-4). The receive and transmit frequencies follow as
                    // 4-byte integers at offsets 32 and 36.
                    Channel.BandWidth = (int)DataConvertUtil.GetBits(newByte4[31 + ia], 1, 0);
                    Channel.ChannelPower = (int)DataConvertUtil.GetBits(newByte4[31 + ia], 3, 2);
                    Channel.TailElimination = (int)DataConvertUtil.GetBits(newByte4[31 + ia], 6, 4);
                    Channel.ReciverFre = Convert.ToDecimal(DataConvertUtil.BytesToInt(newByte4, 32 + ia, 4)) / 1000000;
                    Channel.LaunchFre = Convert.ToDecimal(DataConvertUtil.BytesToInt(newByte4, 36 + ia, 4)) / 1000000;
                    Channel.ReciverHighValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(newByte4[40 + ia], 3, 0).ToString(), 4);
                    Channel.ReciverValueType = (int)DataConvertUtil.GetBits(newByte4[40 + ia], 7, 6);
                    Channel.ReciverLowValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(newByte4[41 + ia], 7, 0).ToString(), 8);
                    // Each tone value is 12 bits: the low nibble of byte 40 is the high part and
                    // byte 41 the low part, while bits 7-6 of byte 40 give the type. Type 0 shows
                    // "0". Type 1 shows tenths, so 0x375 = 885 gives "88.5". Types 2 and 3 print
                    // the value in octal, padded to three digits, between "D" and "N" or "I", so
                    // 19 gives "D023N".
                    var r_ReciverValueIndex = (DataConvertUtil.GetBits(newByte4[40 + ia], 3, 0) << 8) | (newByte4[41 + ia] & 0xFF);
                    Channel.ReciverValueIndex = Channel.ReciverValueType == 0 ? "0" : Channel.ReciverValueType == 1 ? $"{Convert.ToDecimal(r_ReciverValueIndex) / 10}" : Channel.ReciverValueType == 2 ? "D" + Convert.ToString(r_ReciverValueIndex, 8).PadLeft(3, '0') + "N" : "D" + Convert.ToString(r_ReciverValueIndex, 8).PadLeft(3, '0') + "I";

                    Channel.LaunchHighValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(newByte4[43 + ia], 3, 0).ToString(), 4);
                    Channel.LaunchValueType = (int)DataConvertUtil.GetBits(newByte4[43 + ia], 7, 6);
                    Channel.LaunchLowValue = DataConvertUtil.StrToInt2(DataConvertUtil.GetBits(newByte4[44 + ia], 7, 0).ToString(), 8);
                    // The transmit tone uses bytes 43 and 44 in the same way. Byte 45 holds the
                    // permissions in bits 7-6 and the time in bits 5-0.
                    var r_LaunchValueIndex = ((DataConvertUtil.GetBits(newByte4[43 + ia], 3, 0) << 8) | DataConvertUtil.GetBits(newByte4[44 + ia], 7, 0) & 0xFF);
                    Channel.LaunchValueIndex = Channel.LaunchValueType == 0 ? "0" : Channel.LaunchValueType == 1 ? $"{Convert.ToDecimal(r_LaunchValueIndex) / 10}" : Channel.LaunchValueType == 2 ? "D" + Convert.ToString(r_LaunchValueIndex, 8).PadLeft(3, '0') + "N" : "D" + Convert.ToString(r_LaunchValueIndex, 8).PadLeft(3, '0') + "I";
                    Channel.LaunchPermissions = (int)DataConvertUtil.GetBits(newByte4[45 + ia], 7, 6);
                    Channel.LaunchTime = (int)DataConvertUtil.GetBits(newByte4[45 + ia], 5, 0);
                    // buff joins the two stored parts as a string of binary digits, which
                    // Convert.ToInt32(buff, 2) reads back. The formatted text is then looked up by
                    // display text in RA88_Array.CTCSS_DCSArray, and FindIndex gives -1 when
                    // nothing matches. Type 0 sets ValueType to 0 directly.
                    var buff = Channel.LaunchHighValue + Channel.LaunchLowValue;
                    var value = 0;
                    var finalValue = "";
                    switch (Channel.LaunchValueType)
                    {
                        case 0:
                            Channel.ValueType = 0;
                            break;
                        case 1:
                            value = Convert.ToInt32(buff, 2);
                            finalValue = $"{Convert.ToDouble(value) / 10}";
                            Channel.ValueType = RA88_Array.CTCSS_DCSArray.ToList().FindIndex(x => x.dmiitem2 == finalValue);
                            break;
                        case 2:
                            finalValue = Convert.ToString(Convert.ToInt32(buff, 2), 8).ToString();
                            while (finalValue.Length < 3)
                            {
                                finalValue = "0" + finalValue;
                            }
                            finalValue = "D" + finalValue + "N";
                            Channel.ValueType = RA88_Array.CTCSS_DCSArray.ToList().FindIndex(x => x.dmiitem2 == finalValue);
                            break;
                        case 3:
                            finalValue = Convert.ToString(Convert.ToInt32(buff, 2), 8).ToString();
                            while (finalValue.Length < 3)
                            {
                                finalValue = "0" + finalValue;
                            }
                            finalValue = "D" + finalValue + "I";
                            Channel.ValueType = RA88_Array.CTCSS_DCSArray.ToList().FindIndex(x => x.dmiitem2 == finalValue);
                            break;
                    }
                    RA88_Channelist.Add(Channel);
                }
                RA88_Table.Add("RA88_ChannelData", RA88_Channelist);

                //扫描参数
                int len1 = 38;  //长度为：38字节
                byte[] newByte5 = startArr.Take(len1).ToArray();
                startArr = startArr.Skip(len1).ToArray();
                // In the scan section, byte 0 holds the table count and byte 1 the selected table.
                // Settings sit in bytes 2 to 5, and 30 channel slots fill bytes 8 to 37, where
                // 0xFF marks an empty slot.
                var num1 = DataConvertUtil.GetBits(newByte5[0], 7, 0);

                RA88_Scan RA88_ScanSettingdata = new RA88_Scan();
                RA88_ScanSettingdata.ScanSheetIndex = DataConvertUtil.GetBits(newByte5[1], 7, 0);
                for (int i = 0; i < num1; i++)
                {
                    RA88_ScanSettingdata.ScanStayConditions = (int)DataConvertUtil.GetBits(newByte5[2], 3, 0);
                    RA88_ScanSettingdata.SpecifyTransmitChannel = (int)DataConvertUtil.GetBits(newByte5[2], 7, 4);
                    RA88_ScanSettingdata.ScanMode = (int)DataConvertUtil.GetBits(newByte5[3], 1, 0);
                    RA88_ScanSettingdata.IsTalkback = Convert.ToBoolean(DataConvertUtil.GetBits(newByte5[3], 3, 3));
                    RA88_ScanSettingdata.HangTime = (int)DataConvertUtil.GetBits(newByte5[3], 7, 4);
                    RA88_ScanSettingdata.ChannelsNum = DataConvertUtil.GetBits(newByte5[4], 7, 0);
                    RA88_ScanSettingdata.TransmitChannel = (int)DataConvertUtil.GetBits(newByte5[5], 7, 0);
                    // Only slots other than 0xFF are added, so the list keeps the order of the
                    // used slots.
                    for (int j = 0; j < 30; j++)
                    {
                        if (DataConvertUtil.GetBits(newByte5[8 + j], 7, 0) != 0xFF)
                        {
                            RA88_ScanSettingdata.Channels.Add((int)DataConvertUtil.GetBits(newByte5[8 + j], 7, 0));
                        }
                    }
                }
                RA88_Table.Add("RA88_ScanData", RA88_ScanSettingdata);

                //报警参数
                int len2 = 8;  //长度为：8字节
                byte[] newByte6 = startArr.Take(len2).ToArray();
                startArr = startArr.Skip(len2).ToArray();
                var y = new RA88_Emer();
                if (y != null)
                {
                    y.AlarmSheetCount = (int)DataConvertUtil.GetBits(newByte6[0], 7, 0);
                    y.AlarmSheetIndex = (int)DataConvertUtil.GetBits(newByte6[1], 7, 0);
                    y.AlarmMode = (int)DataConvertUtil.GetBits(newByte6[2], 3, 0);
                    y.AlarmType = (int)DataConvertUtil.GetBits(newByte6[2], 7, 4);
                    // The alarm type is also copied into the settings object, and GetAllInfor
                    // writes bits 7-4 of byte 2 from that settings copy, not from the alarm
                    // object.
                    RA88_Settingdata.AlarmType = (int)DataConvertUtil.GetBits(newByte6[2], 7, 4);

                    // 0xFF in byte 3 means no revert channel and becomes 0. Other values are shown
                    // one-based, so 0 becomes 1.
                    byte x = DataConvertUtil.GetBits(newByte6[3], 7, 0);
                    if (x == 0xFF)
                    {
                        y.AlarmRevertCh = 0;
                    }
                    else
                    {
                        y.AlarmRevertCh = Convert.ToInt32(x) + 1;
                    }
                    y.AlarmSqlMode = (int)DataConvertUtil.GetBits(newByte6[4], 5, 4);
                    y.LocalAlarmTone = Convert.ToBoolean(DataConvertUtil.GetBits(newByte6[4], 7, 7));
                    y.AlarmDuration = (int)DataConvertUtil.GetBits(newByte6[5], 7, 4);
                    y.AlarmCycle = (int)DataConvertUtil.GetBits(newByte6[5], 3, 0);
                    y.AlarmMICTime = (int)DataConvertUtil.GetBits(newByte6[6], 7, 4);
                    y.AlarmFiringInterval = (int)DataConvertUtil.GetBits(newByte6[6], 3, 0);
                }
                RA88_Table.Add("RA88_EmerData", y);

                //天气频道表
                List<RA88_NOAA> emN = new List<RA88_NOAA>();
                int len3 = 73;  //长度为：73字节
                byte[] newByte7 = startArr.Take(len3).ToArray();
                startArr = startArr.Skip(len3).ToArray();
                // The weather section holds a count at byte 0, indexes at bytes 1 to 12, and
                // frequencies every 5 bytes from byte 13. Since 13 + 12 × 5 = 73, it fits up to 12
                // entries, each 4-byte frequency followed by one byte that is not read here.
                var numN = Convert.ToInt32(DataConvertUtil.GetBits(newByte7[0], 7, 0));
                for (int i = 0; i < numN; i++)
                {
                    RA88_NOAA emN_One = new RA88_NOAA();
                    var r = i * 5;
                    emN_One.Index = DataConvertUtil.GetBits(newByte7[i + 1], 7, 0);
                    emN_One.Fre = Convert.ToDecimal(DataConvertUtil.BytesToInt(newByte7, 13 + r, 4)) / 1000000;
                    emN.Add(emN_One);
                }
                RA88_Table.Add("RA88_NOAAData", emN);


                //旋钮的参数
                List<RA88_Micro> emK = new List<RA88_Micro>();
                int len4 = 12;  //长度为：12字节
                byte[] newByte8 = startArr.Take(len4).ToArray();
                startArr = startArr.Skip(len4).ToArray();
                var numK = Convert.ToInt32(DataConvertUtil.GetBits(newByte8[0], 7, 0));
                // Six knob entries are built whatever byte 0 holds. Bytes 0 to 5 give the
                // GMRSChannel values and bytes 6 to 11 the WeatherChannel values, for knob numbers
                // 1 to 6.
                for (int i = 0; i < 6; i++)
                {
                    RA88_Micro emK_One = new RA88_Micro();
                    emK_One.KnobIndex = i + 1;
                    emK_One.GMRSChannel = (int)DataConvertUtil.GetBits(newByte8[0 + i], 7, 0);
                    emK_One.WeatherChannel = (int)DataConvertUtil.GetBits(newByte8[0 + i + 6], 7, 0);
                    emK.Add(emK_One);
                }
                RA88_Table.Add("RA88_MicroData", emK);
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }

        }

        /// <summary>
        /// 写设备反馈事件
        /// </summary>
        /// <param name="e"></param>
        private async Task HandleReciverFeedbackEvent(byte[] e)
        {
            try
            {
                // Each callback appends its bytes to CurrentPageByte. The frame is processed only
                // once it is long enough and its CRC matches; otherwise the method returns and
                // waits for more bytes.
                byte[] buf = e.Take(e.Length).ToArray();
                byte[] p = new byte[buf.Length];
                if (CurrentPageByte != null)
                {
                    p = new byte[CurrentPageByte.Length + buf.Length];
                    CurrentPageByte.CopyTo(p, 0);
                    buf.CopyTo(p, CurrentPageByte.Length);
                }
                else
                {
                    buf.CopyTo(p, 0);
                }
                CurrentPageByte = p;
                if (CurrentPageByte.Length > 13)
                {
                    // The payload length comes from bytes 12 and 13: byte 12 minus 6 (or 0 when
                    // byte 12 is 6 or less), plus byte 13 times 250. A frame is complete when its
                    // length minus 23 reaches that value. For bytes 0 and 1 the payload is 250, so
                    // 273 bytes are needed; for bytes 98 and 0 it is 92, so 115 are needed.
                    int dataLen = (CurrentPageByte[12] > 6 ? CurrentPageByte[12] - 6 : 0) + CurrentPageByte[13] * 250;
                    if (CurrentPageByte.Length - 23 >= dataLen)
                    {
                        // The CRC is the two bytes before the last byte and covers everything
                        // before them; both sides are compared as hex strings. A mismatch returns
                        // with the bytes still held in CurrentPageByte.
                        byte[] crc = CurrentPageByte.Skip(CurrentPageByte.Length - 3).Take(2).ToArray();
                        byte[] bodys = CurrentPageByte.Take(CurrentPageByte.Length - 3).ToArray();
                        var calculateCRC16 = CRCUtil.CalculateCRC16(DataConvertUtil.ByteToHexStr(bodys).Replace(" ", ""), (short)bodys.Length, 2);
                        if (DataConvertUtil.ByteToHexStr(crc).Replace(" ", "").Equals(calculateCRC16))
                        {
                            buf = CurrentPageByte;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
                // Bytes 14 and 15 select the reply kind: 1,3 is a read package, 0,1 a handshake
                // and 1,1 a write acknowledgement. Any other pair is ignored once the frame is
                // complete.
                if (buf[14] == 1 && buf[15] == 3)   //读取数据中
                {
                    serial.IsFinish = true;
                    // The package index and total are little-endian two-byte values at bytes 16-17
                    // and 18-19. The index is stored plus one, so it is both the count received so
                    // far and the next index Read requests.
                    serial.packageIndex = buf[16] + (buf[17] * 256);
                    serial.totalpackage = buf[18] + (buf[19] * 256);
                    var bb = buf[16];
                    var cc = buf[17];
                    serial.packageIndex += 1;
                    // The payload is the frame minus its 20 header bytes and 3 trailing bytes. It
                    // is placed at index × 250 in Allbytes only when it has 1 to 250 bytes and
                    // fits in the remaining space. With 792 bytes, indexes 0 to 2 fill bytes 0-749
                    // and index 3 brings the last 42.
                    int byteLen = buf.Length;
                    //截断数据
                    var cutBuf = buf.Skip(20).Take(byteLen - 23).ToArray();
                    //如果正常拆分数据，每包最大数据长度250
                    if (cutBuf.Length > 0 && cutBuf.Length <= 250)
                    {
                        //如果截取数据长度小于最大包数据
                        if (cutBuf.Length <= Allbytes.Length - (serial.packageIndex - 1) * 250)
                            cutBuf.CopyTo(Allbytes, (serial.packageIndex - 1) * 250);
                    }
                    //完成读取，取消计时计数
                    if (Allbytes != null && (serial.packageIndex == serial.totalpackage))
                    { 
                        // Setting Default here is what ends the Read loop. The status changes
                        // first, then the image is parsed and "Success" is reported, all inside
                        // this callback.
                        serial.serialStatus = SerialStatus.Default;
                        HandleReciverEvent();
                        UpdateProgress?.Invoke("Success", 1, 1);
                    }
                }
                else if(buf[14] == 0 && buf[15] == 1)//握手数据
                {
                    // A handshake reply here sets Success on its type bytes alone; the model-name
                    // and password checks happen only in HandleConnectEvent.
                    serial.serialFeedbackStatus = SerialFeedbackStatus.Success;
                }
                else if (buf[14] == 1 && buf[15]==1)//写入数据中
                {
                    serial.IsFinish = true;
                    // A write acknowledgement carries the acknowledged index at bytes 20-21. Plus
                    // one, it is compared with the total that Write set, and equality ends the
                    // write loop through WriteFinish.
                    serial.packageIndex = buf[20] + (buf[21] * 256);
                    serial.packageIndex += 1;
                    if (serial.packageIndex == serial.totalpackage)
                    {
                        serial.serialStatus = SerialStatus.WriteFinish;
                    }
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
            await Task.CompletedTask;
        }

        public bool GetAllInfor()
        {
            // bate is the frequency scale factor, the same one million the parser divides by.
            long bate = 1000000;
            try
            {
                //1.数组初始化
                if (RA88_Table == null || !RA88_Table.ContainsKey("RA88_ParaData") || !RA88_Table.ContainsKey("RA88_SettingsData") || !RA88_Table.ContainsKey("RA88_ChannelData") || !RA88_Table.ContainsKey("RA88_ScanData") || !RA88_Table.ContainsKey("RA88_EmerData") || !RA88_Table.ContainsKey("RA88_NOAAData") || !RA88_Table.ContainsKey("RA88_MicroData"))
                {
                    // All seven section keys must be present. A table from a partial parse or a
                    // null load stops the build here, before Allbytes changes.
                    return false;
                }
                // Every section follows one pattern: take the current slice of Allbytes, overwrite
                // the fields this code sets and copy the slice back to the same offset. Bits not
                // set here keep whatever the last read or build left there, and the offsets match
                // the parse order in HandleReciverEvent.
                var newByte_resetHead = RA88_Table["RA88_ParaData"] as RA88_Para;
                var newByte_allHead = Allbytes.Take(14).ToArray();
                //2.分类数组赋值

                //头部数据
                var headPara = System.Text.Encoding.ASCII.GetBytes("RCDB");
                // The header gets the ASCII text "RCDB" in bytes 0-3, the total length in bytes
                // 4-7 and the first two bytes of the boundary value in bytes 8-9, in
                // BitConverter's machine byte order. A null parameter object gives 0 for both
                // numbers.
                newByte_allHead = DataConvertUtil.CopyModifyToTotal(newByte_allHead, headPara, 4, 0);
                var headLen = BitConverter.GetBytes((newByte_resetHead?.AllLen).GetValueOrDefault());
                newByte_allHead = DataConvertUtil.CopyModifyToTotal(newByte_allHead, headLen, 4, 4);
                var headDefLen = BitConverter.GetBytes((newByte_resetHead?.TunerDataOff).GetValueOrDefault());
                newByte_allHead = DataConvertUtil.CopyModifyToTotal(newByte_allHead, headDefLen.Take(2).ToArray(), 2, 8);
                newByte_allHead.CopyTo(Allbytes, 0);

                //1.参数表
                byte[] newByte_para = Allbytes.Skip(14).Take(68).ToArray();
                if (newByte_resetHead != null)
                {
                    // CopyModifyToTotal is given a field width and an offset for each field; the
                    // first 32 parameter bytes receive a fixed ASCII string.
                    byte[] paraStr = System.Text.Encoding.ASCII.GetBytes("RA88 -0000000000000000000-PCB-15");
                    newByte_para = DataConvertUtil.CopyModifyToTotal(newByte_para, paraStr, 32, 0);
                    var buff = newByte_resetHead.FirmwareVersion.Replace("V", "").Replace(".", "");
                    byte[] firmwareVer = System.Text.Encoding.ASCII.GetBytes(buff);
                    newByte_para = DataConvertUtil.CopyModifyToTotal(newByte_para, firmwareVer, 2, 32);
                    byte[] serialNum = System.Text.Encoding.ASCII.GetBytes(newByte_resetHead.SerialNumber);
                    newByte_para = DataConvertUtil.CopyModifyToTotal(newByte_para, serialNum, 16, 34);
                    // Frequencies are multiplied by one million and stored as 4-byte integers.
                    // Convert.ToInt32 rounds to an integer and throws when the result is outside
                    // the int range, and the catch turns that into false.
                    byte[] beginFre = BitConverter.GetBytes(Convert.ToInt32(newByte_resetHead.FrequencyStart * bate));
                    newByte_para = DataConvertUtil.CopyModifyToTotal(newByte_para, beginFre, 4, 50);
                    byte[] endFre = BitConverter.GetBytes(Convert.ToInt32(newByte_resetHead.FrequencyEnd * bate));
                    newByte_para = DataConvertUtil.CopyModifyToTotal(newByte_para, endFre, 4, 54);
                    var saleArea = System.Text.Encoding.ASCII.GetBytes(newByte_resetHead.SaleArea.ToString().PadLeft(2, '0'));
                    newByte_para = DataConvertUtil.CopyModifyToTotal(newByte_para, saleArea, 2, 58);
                    newByte_para[60] = DataConvertUtil.SetBits(newByte_para[60], 7, 4, Convert.ToByte(newByte_resetHead.DigitalMode));
                    newByte_para[60] = DataConvertUtil.SetBits(newByte_para[60], 3, 0, Convert.ToByte(newByte_resetHead.AnalogMode));
                    newByte_para.CopyTo(Allbytes, 14);
                }

                //2.user设置参数
                var newByte_SetUserHead = new byte[10];
                // The first byte from HexStrTobyte goes to position 1 and the second to position
                // 0, undoing the parse's swap. A shorter result leaves the other bytes 0, because
                // this 10-byte block starts new rather than being copied from Allbytes.
                if (!string.IsNullOrEmpty(newByte_resetHead.DataVer))
                {
                    var datav = DataConvertUtil.HexStrTobyte(newByte_resetHead.DataVer);
                    if (datav.Length > 0)
                        newByte_SetUserHead[1] = datav[0];
                    if (datav.Length > 1)
                        newByte_SetUserHead[0] = datav[1];
                }
                if (!string.IsNullOrEmpty(newByte_resetHead.SoftVer))
                {
                    var softs = newByte_resetHead.SoftVer.Replace("V", "").Split('.');
                    // At most four dot-separated parts are used. A part that does not parse leaves
                    // its byte at 0, and a number above 255 makes Convert.ToByte throw, so the
                    // build returns false.
                    for (int i = 0; i < softs.Length; i++)
                    {
                        if (i >= 4) break;
                        int val;
                        if (int.TryParse(softs[i], out val))
                            newByte_SetUserHead[2 + i] = Convert.ToByte(val);
                    }
                }
                newByte_SetUserHead.CopyTo(Allbytes, 82);

                //3.系统参数
                byte[] newByte_SetPara = Allbytes.Skip(92).Take(28).ToArray();
                var RA88_Settingdata = RA88_Table["RA88_SettingsData"] as RA88_Settings;
                if (RA88_Settingdata != null)
                {
                    // Bytes 0-7 and 8-15 are 8-byte password fields, each filled from
                    // GetPwdByteByStr.
                    var readFrePwd = CommUtil.GetPwdByteByStr(RA88_Settingdata.Password_ReadFrequency);
                    newByte_SetPara = DataConvertUtil.CopyModifyToTotal(newByte_SetPara, readFrePwd, 8, 0);
                    var sendFrePwd = CommUtil.GetPwdByteByStr(RA88_Settingdata.Password_ReadFrequency);
                    newByte_SetPara = DataConvertUtil.CopyModifyToTotal(newByte_SetPara, sendFrePwd, 8, 8);

                    newByte_SetPara[16] = DataConvertUtil.SetBits(newByte_SetPara[16], 7, 4, Convert.ToByte(RA88_Settingdata.SquelchLevel));
                    // Bits 3 and 2 of byte 16 are always written as 0, whatever scan and key-lock
                    // values were parsed. Bit 3 of byte 18 is not written, so it keeps its
                    // previous value.
                    newByte_SetPara[16] = DataConvertUtil.SetBits(newByte_SetPara[16], 3, 3, Convert.ToByte(0));
                    newByte_SetPara[16] = DataConvertUtil.SetBits(newByte_SetPara[16], 2, 2, Convert.ToByte(0));
                    newByte_SetPara[17] = DataConvertUtil.SetBits(newByte_SetPara[17], 7, 4, Convert.ToByte(RA88_Settingdata.BatteryMode));
                    newByte_SetPara[17] = DataConvertUtil.SetBits(newByte_SetPara[17], 3, 0, Convert.ToByte(RA88_Settingdata.BatteryDelayTime));
                    newByte_SetPara[18] = DataConvertUtil.SetBits(newByte_SetPara[18], 2, 2, Convert.ToByte(RA88_Settingdata.IsLowBatteryReminder));//低电提醒
                    newByte_SetPara[18] = DataConvertUtil.SetBits(newByte_SetPara[18], 5, 5, Convert.ToByte(RA88_Settingdata.IsSubTone));//亚音开关
                    newByte_SetPara[18] = DataConvertUtil.SetBits(newByte_SetPara[18], 7, 7, Convert.ToByte(RA88_Settingdata.IsWx_Scan));
                    newByte_SetPara[19] = DataConvertUtil.SetBits(newByte_SetPara[19], 0, 0, Convert.ToByte(RA88_Settingdata.IsNR));
                    newByte_SetPara[19] = DataConvertUtil.SetBits(newByte_SetPara[19], 1, 1, Convert.ToByte(RA88_Settingdata.IsVox));//是否开启Vox
                    newByte_SetPara[19] = DataConvertUtil.SetBits(newByte_SetPara[19], 2, 2, Convert.ToByte(RA88_Settingdata.IsRogerBeep));
                    newByte_SetPara[19] = DataConvertUtil.SetBits(newByte_SetPara[19], 5, 5, Convert.ToByte(RA88_Settingdata.IsTransmissionEndTone));
                    newByte_SetPara[19] = DataConvertUtil.SetBits(newByte_SetPara[19], 6, 6, Convert.ToByte(RA88_Settingdata.IsTouchTone));
                    newByte_SetPara[19] = DataConvertUtil.SetBits(newByte_SetPara[19], 7, 7, Convert.ToByte(RA88_Settingdata.IsVoicePrompts));
                    newByte_SetPara[20] = DataConvertUtil.SetBits(newByte_SetPara[20], 7, 0, Convert.ToByte(RA88_Settingdata.ChannelIndex));
                    newByte_SetPara[21] = DataConvertUtil.SetBits(newByte_SetPara[21], 7, 0, Convert.ToByte(RA88_Settingdata.MIC));
                    newByte_SetPara[23] = DataConvertUtil.SetBits(newByte_SetPara[23], 7, 4, Convert.ToByte(RA88_Settingdata.Threshold_Vox));
                    newByte_SetPara[23] = DataConvertUtil.SetBits(newByte_SetPara[23], 3, 0, Convert.ToByte(RA88_Settingdata.VoxDelayTime));
                    newByte_SetPara[24] = DataConvertUtil.SetBits(newByte_SetPara[24], 3, 0, Convert.ToByte(RA88_Settingdata.BacklightTime));

                    newByte_SetPara[25] = DataConvertUtil.SetBits(newByte_SetPara[25], 7, 4, Convert.ToByte(RA88_Settingdata.WxChannel));
                    // CallToneIndex is one-based in the object. An index of 0 gives -1,
                    // Convert.ToByte throws, and the build fails.
                    newByte_SetPara[25] = DataConvertUtil.SetBits(newByte_SetPara[25], 3, 0, Convert.ToByte(RA88_Settingdata.CallToneIndex - 1));

                    newByte_SetPara[26] = DataConvertUtil.SetBits(newByte_SetPara[26], 7, 0, Convert.ToByte(RA88_Settingdata.Volume));

                    newByte_SetPara.CopyTo(Allbytes, 92);
                }

                //4.信道表
                byte[] newByte_SetChannel = Allbytes.Skip(120).Take(541).ToArray();
                var RA88_ChannelData = RA88_Table["RA88_ChannelData"] as List<RA88_Channel>;
                // The channel count and the index list come from the list itself: entry i is
                // written with index i, and its 17-byte record starts at byte 31 + 17 × i. A 31st
                // entry's record would start at byte 541, past the slice, which throws and returns
                // false.
                newByte_SetChannel[0] = DataConvertUtil.SetBits(newByte_SetChannel[0], 7, 0, Convert.ToByte(RA88_ChannelData.Count));
                for (int i = 0; i < RA88_ChannelData.Count; i++)
                {
                    newByte_SetChannel[i + 1] = DataConvertUtil.SetBits(newByte_SetChannel[i + 1], 7, 0, Convert.ToByte(i));
                    var currentByte = i * 17;
                    var a = RA88_ChannelData[i];
                    newByte_SetChannel[31 + currentByte] = DataConvertUtil.SetBits(newByte_SetChannel[31 + currentByte], 1, 0, Convert.ToByte(a.BandWidth));
                    newByte_SetChannel[31 + currentByte] = DataConvertUtil.SetBits(newByte_SetChannel[31 + currentByte], 3, 2, Convert.ToByte(a.ChannelPower));
                    newByte_SetChannel[31 + currentByte] = DataConvertUtil.SetBits(newByte_SetChannel[31 + currentByte], 6, 4, Convert.ToByte(a.TailElimination));
                    // A receive frequency of 462.5625 becomes 462562500 and is stored as four
                    // bytes at record offset 32.
                    byte[] rxFre = BitConverter.GetBytes(Convert.ToInt32(a.ReciverFre * (decimal)1000000));
                    if (rxFre.Length == 4)
                    {
                        rxFre.CopyTo(newByte_SetChannel, 32 + currentByte);
                    }
                    byte[] tfFre = BitConverter.GetBytes(Convert.ToInt32(a.LaunchFre * 1000000));
                    if (tfFre.Length == 4)
                    {
                        tfFre.CopyTo(newByte_SetChannel, 36 + currentByte);
                    }
                    {
                        // The tone type is recomputed from the display text. Text starting with
                        // "D" is type 2 when it ends in "N" and type 3 otherwise; empty text or
                        // "0" is type 0; anything else is type 1.
                        a.ReciverValueType = !string.IsNullOrEmpty(a.ReciverValueIndex) && a.ReciverValueIndex.StartsWith("D") ? (a.ReciverValueIndex.EndsWith("N") ? 2 : 3) : (string.IsNullOrEmpty(a.ReciverValueIndex) || a.ReciverValueIndex == "0" ? 0 : 1);

                        // The markers are stripped and the digits parsed. Types 2 and 3 reread the
                        // number as octal, and types 0 and 1 store it in tenths. "D023N" gives 23,
                        // read as octal 19 = 0x013; "88.5" gives 885 = 0x375, so byte 40 gets 3 in
                        // its low nibble and byte 41 gets 0x75. When parsing fails, only the type
                        // bits are written.
                        if (double.TryParse(a.ReciverValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "") ?? "", out var indexSymbol))
                        {
                            var specialVal = a.ReciverValueType > 1 ? Convert.ToInt32($"{indexSymbol}", 8) : Convert.ToInt32(indexSymbol * 10);
                            newByte_SetChannel[40 + currentByte] = DataConvertUtil.SetBits(newByte_SetChannel[40 + currentByte], 3, 0, Convert.ToByte((specialVal >> 8) & 0x0F));
                            newByte_SetChannel[41 + currentByte] = DataConvertUtil.SetBits(newByte_SetChannel[41 + currentByte], 7, 0, (byte)(specialVal & 0xff));
                        }
                        newByte_SetChannel[40 + currentByte] = DataConvertUtil.SetBits(newByte_SetChannel[40 + currentByte], 7, 6, Convert.ToByte(a.ReciverValueType));

                        a.LaunchValueType = !string.IsNullOrEmpty(a.LaunchValueIndex) && a.LaunchValueIndex.StartsWith("D") ? (a.LaunchValueIndex.EndsWith("N") ? 2 : 3) : (string.IsNullOrEmpty(a.LaunchValueIndex) || a.LaunchValueIndex == "0" ? 0 : 1);
                        // The transmit tone follows the same rules at bytes 43 and 44. Null text
                        // parses as "0" here, so its value bits are cleared.
                        if (double.TryParse(a.LaunchValueIndex?.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", "") ?? "0", out var laIndexSymbol))
                        {
                            var underlhy = a.LaunchValueType > 1 ? Convert.ToInt32($"{laIndexSymbol}", 8) : Convert.ToInt32(laIndexSymbol * 10);
                            newByte_SetChannel[43 + currentByte] = DataConvertUtil.SetBits(newByte_SetChannel[43 + currentByte], 3, 0, Convert.ToByte((underlhy >> 8) & 0x0F));
                            newByte_SetChannel[44 + currentByte] = DataConvertUtil.SetBits(newByte_SetChannel[44 + currentByte], 7, 0, (byte)(underlhy & 0xff));
                        }

                        newByte_SetChannel[43 + currentByte] = DataConvertUtil.SetBits(newByte_SetChannel[43 + currentByte], 7, 6, Convert.ToByte(a.LaunchValueType));

                        newByte_SetChannel[45 + currentByte] = DataConvertUtil.SetBits(newByte_SetChannel[45 + currentByte], 7, 6, Convert.ToByte(a.LaunchPermissions));
                        newByte_SetChannel[45 + currentByte] = DataConvertUtil.SetBits(newByte_SetChannel[45 + currentByte], 5, 0, Convert.ToByte(a.LaunchTime));
                    }
                }
                newByte_SetChannel.CopyTo(Allbytes, 120);

                //5:扫描表
                byte[] newByte_SetScan = Allbytes.Skip(661).Take(38).ToArray();
                var RA88_ScanSettingdata = RA88_Table["RA88_ScanData"] as RA88_Scan;
                // One scan table is always written, with index 0. Talkback is forced off in both
                // the object and the bit.
                newByte_SetScan[0] = DataConvertUtil.SetBits(newByte_SetScan[0], 7, 0, Convert.ToByte(1));
                newByte_SetScan[1] = DataConvertUtil.SetBits(newByte_SetScan[1], 7, 0, Convert.ToByte(0));
                newByte_SetScan[2] = DataConvertUtil.SetBits(newByte_SetScan[2], 3, 0, Convert.ToByte(RA88_ScanSettingdata.ScanStayConditions));
                newByte_SetScan[2] = DataConvertUtil.SetBits(newByte_SetScan[2], 7, 4, Convert.ToByte(RA88_ScanSettingdata.SpecifyTransmitChannel));
                newByte_SetScan[3] = DataConvertUtil.SetBits(newByte_SetScan[3], 1, 0, Convert.ToByte(RA88_ScanSettingdata.ScanMode));
                RA88_ScanSettingdata.IsTalkback = false;
                newByte_SetScan[3] = DataConvertUtil.SetBits(newByte_SetScan[3], 3, 3, Convert.ToByte(RA88_ScanSettingdata.IsTalkback));
                newByte_SetScan[3] = DataConvertUtil.SetBits(newByte_SetScan[3], 7, 4, Convert.ToByte(RA88_ScanSettingdata.HangTime));


                // Removes FF slots before counting. The count always follows the list, so an empty
                // list writes a count of 0 whatever the count box holds.
                if (RA88_ScanSettingdata.Channels.Any(l => l != 0xFF))
                {
                    RA88_ScanSettingdata.Channels = RA88_ScanSettingdata?.Channels.FindAll(l => l != 0xFF);
                }
                // Up to 30 channel numbers go to bytes 8-37, and the remaining slots are set to
                // 0xFF. A list longer than 30 still writes its full count in byte 4.
                RA88_ScanSettingdata.ChannelsNum = RA88_ScanSettingdata.Channels.Count;
                newByte_SetScan[4] = DataConvertUtil.SetBits(newByte_SetScan[4], 7, 0, Convert.ToByte(RA88_ScanSettingdata.ChannelsNum));
                newByte_SetScan[5] = DataConvertUtil.SetBits(newByte_SetScan[5], 7, 0, Convert.ToByte(RA88_ScanSettingdata.TransmitChannel));
                for (int i = 0; i < 30; i++)
                {
                    if (i < RA88_ScanSettingdata.ChannelsNum)
                    {
                        newByte_SetScan[i + 8] = DataConvertUtil.SetBits(newByte_SetScan[i + 8], 7, 0, Convert.ToByte(RA88_ScanSettingdata.Channels[i]));
                    }
                    else
                    {
                        newByte_SetScan[i + 8] = DataConvertUtil.SetBits(newByte_SetScan[i + 8], 7, 0, (byte)0XFF);
                    }
                }
                newByte_SetScan.CopyTo(Allbytes, 661);

                //6:报警表
                byte[] newByte_SetEmerg = Allbytes.Skip(699).Take(8).ToArray();
                var ys = RA88_Table["RA88_EmerData"] as RA88_Emer;
                if (ys != null)
                {
                    // Most alarm fields are written as fixed values, some also stored back into
                    // the object: count 1, index 0, mode 0, revert byte 0xFF, local tone on,
                    // squelch mode 1, and 0 in the four nibbles of bytes 5 and 6. Only the alarm
                    // type comes from the settings object.
                    newByte_SetEmerg[0] = DataConvertUtil.SetBits(newByte_SetEmerg[0], 7, 0, Convert.ToByte(1));
                    newByte_SetEmerg[1] = DataConvertUtil.SetBits(newByte_SetEmerg[1], 7, 0, Convert.ToByte(0));
                    ys.AlarmMode = 0;
                    newByte_SetEmerg[2] = DataConvertUtil.SetBits(newByte_SetEmerg[2], 3, 0, Convert.ToByte(ys.AlarmMode));
                    if (RA88_Settingdata != null)
                    {
                        newByte_SetEmerg[2] = DataConvertUtil.SetBits(newByte_SetEmerg[2], 7, 4, Convert.ToByte(RA88_Settingdata.AlarmType));
                    }
                    var alarmRv = 0xFF;
                    newByte_SetEmerg[3] = DataConvertUtil.SetBits(newByte_SetEmerg[3], 7, 0, Convert.ToByte(alarmRv));
                    ys.LocalAlarmTone = true;
                    newByte_SetEmerg[4] = DataConvertUtil.SetBits(newByte_SetEmerg[4], 7, 7, Convert.ToByte(ys.LocalAlarmTone));
                    ys.AlarmSqlMode = 1;
                    newByte_SetEmerg[4] = DataConvertUtil.SetBits(newByte_SetEmerg[4], 5, 4, Convert.ToByte(ys.AlarmSqlMode));
                    var sxsc = 0;
                    newByte_SetEmerg[5] = DataConvertUtil.SetBits(newByte_SetEmerg[5], 7, 4, Convert.ToByte(sxsc));
                    ys.AlarmCycle = 0;
                    newByte_SetEmerg[5] = DataConvertUtil.SetBits(newByte_SetEmerg[5], 3, 0, Convert.ToByte(ys.AlarmCycle));
                    var scsx = 0;
                    newByte_SetEmerg[6] = DataConvertUtil.SetBits(newByte_SetEmerg[6], 7, 4, Convert.ToByte(scsx));
                    var ccff = 0;
                    newByte_SetEmerg[6] = DataConvertUtil.SetBits(newByte_SetEmerg[6], 3, 0, Convert.ToByte(ccff));
                }
                newByte_SetEmerg.CopyTo(Allbytes, 699);


                //7.天气频道表
                byte[] newByte_SetNOAA = Allbytes.Skip(707).Take(73).ToArray();
                var RA88_NOAAData = RA88_Table["RA88_NOAAData"] as List<RA88_NOAA>;
                // The weather count and indexes come from the list, and entry i's frequency goes
                // to byte 13 + 5 × i, so entry 2 lands at byte 23. A 13th entry would put its
                // frequency past the 73-byte slice and fail the build.
                newByte_SetNOAA[0] = DataConvertUtil.SetBits(newByte_SetNOAA[0], 7, 0, Convert.ToByte(RA88_NOAAData.Count));
                for (int i = 0; i < RA88_NOAAData.Count; i++)
                {
                    newByte_SetNOAA[i + 1] = DataConvertUtil.SetBits(newByte_SetNOAA[i + 1], 7, 0, Convert.ToByte(i));
                    //频点
                    byte[] rxFre = BitConverter.GetBytes(Convert.ToInt32(RA88_NOAAData[i].Fre * (decimal)1000000));
                    if (rxFre.Length == 4)
                    {
                        rxFre.CopyTo(newByte_SetNOAA, i * 5 + 13);
                    }
                }
                newByte_SetNOAA.CopyTo(Allbytes, 707);


                //8.旋钮表
                byte[] newByte_SetMicro = Allbytes.Skip(780).Take(12).ToArray();
                var RA88_MicroData = RA88_Table["RA88_MicroData"] as List<RA88_Micro>;
                // Knob entry i writes byte i and byte i + 6, so six entries fill all 12 bytes.
                for (int i = 0; i < RA88_MicroData.Count; i++)
                {

                    newByte_SetMicro[i] = DataConvertUtil.SetBits(newByte_SetMicro[i], 7, 0, Convert.ToByte(RA88_MicroData[i].GMRSChannel));
                    newByte_SetMicro[i + 6] = DataConvertUtil.SetBits(newByte_SetMicro[i + 6], 7, 0, Convert.ToByte(RA88_MicroData[i].WeatherChannel));
                }
                newByte_SetMicro.CopyTo(Allbytes, 780);

                var DTMFbuff = new byte[3];
                var BusinesslistBuff = new byte[100];
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
            return true;
        }

        public string GetSpecName(string Spec)
        {
            // Returns the same fixed name for any Spec value.
            return "SYVENEX 2S";
        }

        public void InitSerialDownloadStream()
        {
            // Same once-only creation as InitSerialOperationStream, but the receiver is the
            // download handler, which forwards text instead of parsing frames.
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
                serial.BaudRate = 115200;
                serial.ConnectFunc = new Func<byte[], Task>(HandleConnectEvent);
                serial.ReciverFeedbackFunc = new Func<byte[], Task>(HandleReciverReadyDownloadEvent);
            }
        }

        public void GotoDownload(string com,Func<Task> deviceIsReady,Func<string, Task> deviceFeedback)
        {
            try
            {
                // Only opens the port and stores the two callbacks on serial; no data is sent
                // here. Exceptions are logged and not rethrown, so the caller gets no failure
                // signal.
                if (serial.SerialOpen(com))//串口打开成功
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
                byte[] buf = e.Take(e.Length).ToArray();
                // The raw bytes are turned into text and handed to DeviceFeedback. When the text
                // contains the marker line, forwarding waits 500 ms first.
                string readyInfo = DataConvertUtil.BytesToStr(buf, 0, buf.Length);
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
            await Task.CompletedTask;
        }

        public void SendData(string text)
        {
            try
            {
                // Any exception from SendText, including one from a null serial, is logged and not
                // rethrown.
                serial.SendText(text);
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }

        public byte YmodemSTX { get; set; } = 0x01;

        public string orderTitle = "RDTP";

        public int YmodemDataSize { get; set; } = 128;
    }
}

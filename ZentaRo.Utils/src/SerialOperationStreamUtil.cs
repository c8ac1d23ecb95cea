/*
 * Drives one serial port through the RJCP SerialPortStream: SerialOpen configures and opens it and
 * attaches the event handlers, the send methods write bytes to it, and SerialClose detaches,
 * closes and disposes it. Incoming bytes arrive on the DataReceived event, and the public
 * serialStatus decides whether they go to ConnectFunc, to ReciverFeedbackFunc, or nowhere. The
 * stream is a static field, so every instance and the static send methods act on the same port.
 * The callbacks and serialStatus must be set before data arrives, and the static methods need an
 * instance to have been constructed first.
 */
using ZentaRo.Model.Spec;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace ZentaRo.Utils
{
    public class SerialOperationStreamUtil
    {
        /// <summary>
        /// Sp_DataReceived switches on the value held in serialStatus; a state missing from that
        /// switch falls to its default branch, so any bytes received under it are discarded.
        /// </summary>
        public enum SerialStatus
        {
            ReadDone = 0,
            ReadError = 1,
            WriteDone = 2,
            WriteError = 3,
            HandShakeDone = 4,
            Reading = 5,
            Writing = 6,
            HandShake = 7,
            None = 8,
            // The names the Cps families use. Two names given to one state (one set when a
            // transfer ends, the other waited for) are joined to one value.
            OPENCOM = 9,
            OPENWRITE = 10,
            CONNECTSOFTWARE = 11,
            CLOSEREAD = 12,
            CLOSEWRITE = 13,
            NULL = 14,
            Connect = 15,
            Read = 16,
            Write = 17,
            Default = 18,
            Close = 19,
            Command = 20,
            WriteFinish = 21,
            Closing = 22,
            OPERATION_HANDSHAKE = 23,
            OPERATION_READ = 24,
            OPERATION_WRITE = 25,
            OPERATION_CLOSE = 26,
            OPERATION_HOST_RESET = 27,
            Contact = OPERATION_HOST_RESET,
            NONE = 28,
            finsh = NONE,
            ClearWriteStep3 = 29,
            hand = 30,
            read = 31,
            write = 32,
            close = 33,
            success = 34,
            SerialClose = success,
            writeSuccess = 35,
            writed = writeSuccess,
            正在连接 = 36,
            起始握手 = 37,
            收取信息 = 38,
            写频进度 = 39,
            写频成功 = 40,
            Success = 写频成功,
            写频失败 = 41,
            Error = 写频失败,
            写频完成 = 42,
            Null = 43,
            Handshake = 44,
            Idle = 45,
            IDLE = 46,
            WRITE = 47,
            写 = 48,
            WritingPos = 49,
            Finish = 50,
        }
        /// <summary>
        /// All values here are distinct, unlike SerialStatus, so each name is a separate state.
        /// </summary>
        public enum SerialFeedbackStatus
        {
            Normal = 0,
            NoResponse = 1,
            Wrong = 2,
            Successful = 3,
            Exception = 4,
            Success = 5,
            Fail = 6,
            Connecting = 7,
            SUCCESS = 8,
            FAIL = 9,
            IDLE = 10,
            Optimal = 11,
            Step1 = 12,
            Default = 13,
            DecodeMac = 14,
            sended = 15,
            recived = 16,
            success = 17,
            error = 18,
            下发中空闲状态 = 19,
            下发中接受失败状态 = 20,
            接受中空闲状态 = 21,
            接受中接受失败状态 = 22,
            等待响应 = 23,
            握手成功 = 24,
            握手失败 = 25,
            Handshake = 26,
        }
        public SerialFeedbackStatus serialFeedbackStatus;
        public bool IsFinish;
        public bool IsSingleFinish;
        public int packageSingleIndex = 0;
        public int packageIndex = 0;
        /// <summary>
        /// Gets the bytes of one DataReceived event while serialStatus is a handshake state; the
        /// Task it returns is not awaited.
        /// </summary>
        public Func<byte[], Task> ConnectFunc;

        /// <summary>
        /// Gets the bytes of one DataReceived event while serialStatus is a read, write or download
        /// state; its Task is not awaited either.
        /// </summary>
        public Func<byte[], Task> ReciverFeedbackFunc;

        public Func<Task>? DeviceIsReadyUpdate { get; set; }

        public Func<string, Task>? DeviceFeedback { get; set; }

        /// <summary>
        /// Applied by SerialOpen only when it configures a closed stream; a change made while the
        /// port is open has no effect until the port is closed and opened again.
        /// </summary>
        public int BaudRate { get; set; } = 115200;

        /// <summary>
        /// SerialOpen opens the port passed to it; this value appears only in the log text of
        /// SerialOpen's missing-stream branch and of SerialDispose.
        /// </summary>
        public string PortName { get; set; } = "";

        /// <summary>
        /// Static, so all instances and the static send methods share one port; each constructor
        /// call replaces it with a new, unopened stream.
        /// </summary>
        public static RJCP.IO.Ports.SerialPortStream stream;

        public int totalpackage = 2;

        /// <summary>
        /// Starts at None, which Sp_DataReceived does not route, so bytes arriving before it is
        /// changed are logged and dropped.
        /// </summary>
        public SerialStatus serialStatus = SerialStatus.None;

        /// <summary>
        /// Filled and emptied inside each Sp_DataReceived call, so no bytes carry over from one
        /// event to the next.
        /// </summary>
        public Queue<byte> resultBytes { get; set; } = new Queue<byte>();

        public SerialOperationStreamUtil()
        {
            stream = new RJCP.IO.Ports.SerialPortStream();
        }

        /// <summary>
        /// Lists port names through the static stream, so an instance must have been constructed
        /// first; the names are copied into a new array.
        /// </summary>
        public static string[] SerialCheck()
        {
            List<string> list = new List<string>();
            list.AddRange(stream.GetPortNames());
            return list.ToArray();

        }

        public bool SerialOpen(string port)
        {
            // SerialClose disposes the shared stream: a port closed by one step (a handshake) is
            // opened again on a new stream by the next (the firmware download mode).
            if (stream != null && stream.IsDisposed) stream = new RJCP.IO.Ports.SerialPortStream();
            if (stream != null)
            {
                // An open stream returns true at once, without applying the port name, BaudRate or
                // any of the settings below.
                if (stream.IsOpen)
                {
                    return true;
                }
                // Eight data bits, one stop bit, no parity and no flow control, with reads timing
                // out after one second.
                stream.PortName = port;
                stream.BaudRate = BaudRate;//波特率
                stream.StopBits = RJCP.IO.Ports.StopBits.One;//停止位
                stream.DataBits = 8;     //数据位
                stream.Parity = RJCP.IO.Ports.Parity.None;   //校验位
                stream.ReadTimeout = 1000;//1秒
                stream.Handshake = RJCP.IO.Ports.Handshake.None;
                stream.Encoding = Encoding.GetEncoding("utf-8");
                // The handlers are attached to each stream that reaches this point; SerialClose
                // removes them before it disposes that stream.
                stream.ErrorReceived += Sp_ErrorReceived;//绑定接收错误事件Sp_ErrorReceived方法
                stream.DataReceived += Sp_DataReceived;//绑定数据接收事件Sp_DataReceived方法
                stream.PinChanged += new EventHandler<RJCP.IO.Ports.SerialPinChangedEventArgs>(Sp_PinChanged);
                try
                {
                    stream.Open();//打开串口
                    // RTS is raised only after Open succeeds.
                    stream.RtsEnable = true;
                    LogsUtil.Info("打开串口" + stream?.PortName);
                    return true;
                }
                catch (Exception)
                {
                    LogsUtil.Info("串口" + stream?.PortName + "打开失败,串口处于关闭状态");
                    return false;
                }
            }
            else
            {
                LogsUtil.Info("串口" + this.PortName + "打开失败,串口不存在");
                return false;
            }
        }
        private void Sp_ErrorReceived(object sender, RJCP.IO.Ports.SerialErrorReceivedEventArgs e)
        {
            LogsUtil.Error("串口接收失败" + e.ToString());
        }
        public void SerialClose()
        {
            // Handlers are removed before the close, unread input is dropped, and after Dispose
            // the next SerialOpen builds a new stream.
            if (stream != null && !stream.IsDisposed && stream.IsOpen)
            {
                stream.ErrorReceived -= Sp_ErrorReceived;//绑定接收错误事件Sp_ErrorReceived方法
                stream.DataReceived -= Sp_DataReceived;//绑定数据接收事件Sp_DataReceived方法
                stream.PinChanged -= Sp_PinChanged;
                stream.DiscardInBuffer();
                stream.Close();//关闭串口
                LogsUtil.Info("关闭串口" + stream?.PortName);
                stream.Dispose();
            }
            else
            {
                // A stream already disposed, as after an earlier SerialClose, is passed over
                // without a log line.
                if(!stream.IsDisposed)
                {
                    LogsUtil.Info("串口" + stream?.PortName + "关闭失败,串口处于关闭状态");
                }
                
            }
        }

        public void SerialDispose()
        {
            // Unlike SerialClose, the event handlers stay attached and the log names
            // this.PortName; a stream that is not open is left as it is and only logged.
            if (stream != null && stream.IsOpen)
            {
                stream.DiscardInBuffer();
                stream.Close();//关闭串口
                stream.Dispose();
                LogsUtil.Info("关闭串口" + this.PortName);
            }
            else
            {
                LogsUtil.Info("串口" + this.PortName + "关闭失败,串口处于关闭状态");
            }

        }

        
        
        public void Sp_DataReceived(object sender, RJCP.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                // Takes whatever is buffered when the event fires; only the readLen bytes actually
                // read are used further on.
                int byteLen = stream.BytesToRead;
                byte[] dataBytes = new byte[byteLen];     //初始化数据流
                int readLen = stream.Read(dataBytes, 0, byteLen);
                for (int i = 0; i < readLen; i++)
                {
                    resultBytes.Enqueue(dataBytes[i]);
                }

                // The bytes just queued are taken straight back out and the queue is cleared, so
                // each callback gets only this event's chunk; a reply split over several events
                // reaches it in several calls.
                var tempResult = new byte[readLen];
                for (int i = 0; i < tempResult.Length; i++)
                {
                    tempResult[i] = resultBytes.Dequeue();
                }

                resultBytes.Clear();
                LogsUtil.Info("接收数据" +  DataConvertUtil.ByteToHexStr(tempResult));
                // The handshake statuses of each family go to ConnectFunc. The statuses a family
                // reads, writes or downloads under go to ReciverFeedbackFunc. The idle, finished,
                // error and closing statuses drop the data.
                switch (serialStatus)
                {

                    case SerialStatus.HandShake:
                        ConnectFunc.Invoke(tempResult);
                        break;
                    case SerialStatus.HandShakeDone:
                    case SerialStatus.CONNECTSOFTWARE:
                    case SerialStatus.Connect:
                    case SerialStatus.Command:
                    case SerialStatus.OPERATION_HANDSHAKE:
                    case SerialStatus.hand:
                    case SerialStatus.起始握手:
                        ConnectFunc?.Invoke(tempResult);
                        break;
                    case SerialStatus.Reading:
                        ReciverFeedbackFunc?.Invoke(tempResult);
                        break;

                    case SerialStatus.Writing:
                        ReciverFeedbackFunc?.Invoke(tempResult);
                        break;
                    case SerialStatus.ReadDone:
                        ReciverFeedbackFunc?.Invoke(tempResult);
                        break;
                    case SerialStatus.WriteDone:
                        ReciverFeedbackFunc?.Invoke(tempResult);
                        break;
                    case SerialStatus.OPENCOM:
                    case SerialStatus.OPENWRITE:
                    case SerialStatus.NULL:
                    case SerialStatus.Read:
                    case SerialStatus.Write:
                    case SerialStatus.OPERATION_READ:
                    case SerialStatus.OPERATION_WRITE:
                    case SerialStatus.ClearWriteStep3:
                    case SerialStatus.read:
                    case SerialStatus.write:
                    case SerialStatus.正在连接:
                    case SerialStatus.收取信息:
                    case SerialStatus.写频进度:
                    case SerialStatus.Handshake:
                    case SerialStatus.WRITE:
                    case SerialStatus.写:
                    case SerialStatus.WritingPos:
                        ReciverFeedbackFunc?.Invoke(tempResult);
                        break;
                    default:
                        break;
                }
            }

            catch (Exception ex)
            {
                LogsUtil.Error("接收数据失败" + ex.ToString() + ex.StackTrace);
            }
        }
        public void Sp_PinChanged(object sender, RJCP.IO.Ports.SerialPinChangedEventArgs e)
        {
        }
        //发送数据,串口直接发送字符串
        public bool DataSend(string data)
        {
            try
            {
                // The data is a hex string that SendHex turns into bytes; false comes back when
                // the port is closed or the write throws.
                if (stream != null && stream.IsOpen)
                {
                    SendHex(data);
                    LogsUtil.Info("发送数据成功,数据:" + data);
                    return true;
                }
                else
                {
                    LogsUtil.Info("发送数据失败,串口处于关闭状态,数据:" + data);
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Info("发送数据失败,数据:" + data + "\r\n 报错内容:" + ex.ToString());
                return false;
            }
        }

        public bool DataSendByte(byte[] data)
        {
            try
            {
                if (stream != null && stream.IsOpen)
                {
                    // SendByteAry catches its own write errors, so true here means the port was
                    // open, not that every byte went out.
                    SendByteAry(data);
                    // The log shows the bytes as spaced hex, for example { 0x0A, 0xFF } as "0A
                    // FF".
                    LogsUtil.Info("发送数据成功,数据:" + BitConverter.ToString(data).Replace("-", " "));
                    return true;
                }
                else
                {
                    LogsUtil.Info("发送数据失败,串口处于关闭状态,数据:" + BitConverter.ToString(data).Replace("-", " "));
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Info("发送数据失败,数据:" + BitConverter.ToString(data).Replace("-", " ") + "\r\n 报错内容:" + ex.ToString());
                return false;
            }
        }

        //发送数据,串口发送字符串
        public bool SendText(string data)
        {
            try
            {

                // No open check here: writing to a closed or missing stream throws, which is
                // caught and reported as false.
                byte[] buffer = Encoding.GetEncoding("UTF-8").GetBytes(data);
                stream.Write(buffer, 0, buffer.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
        //发送数据,串口发送16进制
        public static void SendHex(string data)
        {
            // Writes the first data.Length / 2 bytes of the converted buffer, so "A1B2" writes two
            // bytes.
            byte[] buffer = DataConvertUtil.ToUTF16(data);
            LogsUtil.Info(DataConvertUtil.ByteToHexStr(buffer) ?? "");
            stream.Write(buffer, 0, data.Length / 2);
        }
        // 向串口发送字节数组
        public static void SendByteAry(byte[] byts)
        {
            try
            {
                // Write errors end here without a log line or any result the caller can see.
                stream.Write(byts, 0, byts.Length);
            }
            catch (Exception)
            {
                return;
            }

        }
        public static async Task SendBytes(byte[] byts)
        {
            // The write runs synchronously; because this is an async method, a failed write comes
            // back as a faulted Task rather than a throw at the call.
            stream.Write(byts, 0, byts.Length);
            await Task.CompletedTask;
        }
    }
   
}

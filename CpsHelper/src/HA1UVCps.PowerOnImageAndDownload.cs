/*
 * Runs serial-port sessions through a shared helper. InitSerialDownloadStream creates the helper
 * once and wires its callbacks. Handshack retries the password handshake until the helper's
 * feedback state settles, and WritePowerOnImage sends an image in 1024-byte packages, waiting for
 * each to complete. GotoDownload keeps the port open with caller callbacks, which
 * HandleReciverReadyDownloadEvent feeds with received text, while SendData writes text out.
 * Outcomes go to UpdateProgress as Progress, Success or Fail.
 */
using CpsHelper.Abstract;
using CpsHelper.Comm;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model;
using ZentaRo.Model.Common;
using ZentaRo.Utils;
using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices.JavaScript;
using System.Threading.Tasks;
using static ZentaRo.Utils.SerialOperationStreamUtil;

namespace CpsHelper.Spec
{
    public partial class HA1UVCps : ICps
    {
        public static Hashtable HA1UV_Table = new Hashtable();
        public static byte[] Allbytes = new byte[0xFFFA];

        /// <summary>
        /// Ends with a Success or Fail report and closes the port on every outcome except a failed
        /// open.
        /// </summary>
        public void WritePowerOnImage(string com, int type, byte[] buffers)
        {
            if (serial.SerialOpen(com))
            {
                try
                {
                    RDTP_RRCP_ReadAndWrite rrcp = new RDTP_RRCP_ReadAndWrite();
                    serial.packageIndex = 0;
                    serial.serialStatus = SerialStatus.ClearWriteStep3;
                    int pagesize = 1024;
                    // Rounds up so a partial tail still gets a package: 2500 bytes gives 2500/1024
                    // = 2.44, so 3 packages, the last holding 452 bytes.
                    serial.totalpackage = (int)Math.Ceiling(Convert.ToDouble(buffers.Length) / pagesize);
                    do
                    {
                        byte[] stepbytes = buffers.Skip(serial.packageIndex * pagesize).Take(pagesize).ToArray();
                        var resultCom = rrcp.GetStepWirteStr(type, serial.packageIndex, serial.totalpackage, stepbytes);
                        serial.DataSend(resultCom);
                        UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);



                        int i = 0;
                        // Nothing here sets IsFinish, so the loop relies on it turning true from
                        // the serial side; otherwise it times out.
                        while (!serial.IsFinish)
                        {
                            // Polls are 50 ms apart, so 60 polls give about 3 seconds per package
                            // before the whole write is abandoned.
                            if (i >= 60)
                            {
                                LogsUtil.Error("HA1UV写频失败超时");
                                UpdateProgress?.Invoke("Fail", 0, 0);
                                ClosePort();
                                Task.Delay(30).Wait();
                                return;
                            }
                            // Resends the same package every 12 polls (about 600 ms), at i = 12,
                            // 24, 36 and 48, before the timeout at 60.
                            if (i != 0 && i % 12 == 0)
                            {
                                serial.DataSend(resultCom);
                            }
                            Task.Delay(50).Wait();
                            i++;
                        }
                        serial.packageIndex++;
                        UpdateProgress?.Invoke("Progress", serial.packageIndex, serial.totalpackage);
                        // Cleared so the next package waits for its own completion rather than
                        // reusing the previous one's.
                        serial.IsFinish = false;
                    }
                    while (serial.packageIndex != serial.totalpackage);


                    UpdateProgress?.Invoke("Success", 1, 1);
                    ClosePort();
                }
                catch (Exception)
                {
                    // Any exception mid-transfer reports Fail with 1, 1 and closes the port; the
                    // exception itself is not logged.
                    UpdateProgress?.Invoke("Fail", 1, 1);
                    ClosePort();
                }

            }
            else
            {
                UpdateProgress?.Invoke("Fail", 0, 0);
                return;
            }
        }

        public void InitSerialDownloadStream()
        {
            // Creates the helper only once; later calls keep the existing instance, its 115200
            // baud rate and its callbacks.
            if (serial == null)
            {
                serial = new SerialOperationStreamUtil();
                serial.BaudRate = 115200;
                serial.ConnectFunc = HandleConnectEvent;
                serial.ReciverFeedbackFunc = HandleReciverReadyDownloadEvent;
            }
        }


        public async Task<ReturnResult> Handshack(string com, string pwd) 
        {
            try
            {

                if (serial.SerialOpen(com))
                {
                    bool isSuccess = false;
                    int cur = 0;
                    IsErrorPwd = false;
                    serial.serialFeedbackStatus = SerialFeedbackStatus.Step1;
                    // Retries StartHandshake up to 15 times, 100 ms apart (about 1.5 s), stopping
                    // early once the feedback state reaches Default or DecodeMac.
                    while (serial.serialFeedbackStatus != SerialFeedbackStatus.Default && serial.serialFeedbackStatus != SerialFeedbackStatus.DecodeMac && cur < 15)
                    {
                        isSuccess = StartHandshake(pwd);
                        cur++;
                        Task.Delay(100).Wait();
                    }
                    // Default counts as success even if the last StartHandshake call returned
                    // false; otherwise the last call's result stands.
                    if (serial.serialFeedbackStatus == SerialFeedbackStatus.Default)
                    {
                        isSuccess = true;
                    }
                    ClosePort();
                    return new ReturnResult { Success = isSuccess,Msg= IsErrorPwd ? "Handle_IsErrorPwd" : isSuccess ? "Success" : "Fail" };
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

        /// <summary>
        /// Unlike the other operations, leaves the port open so later traffic reaches the stored
        /// callbacks; a failed open is ignored.
        /// </summary>
        public void GotoDownload(string com, Func<Task> deviceIsReady, Func<string, Task> deviceFeedback)
        {
            try
            {
                if (serial.SerialOpen(com))
                {
                    serial.packageIndex = 0;
                    serial.serialStatus = SerialStatus.ClearWriteStep3;
                    serial.DeviceIsReadyUpdate = deviceIsReady;
                    serial.DeviceFeedback = deviceFeedback;
                }
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }


        private async Task HandleReciverReadyDownloadEvent(byte[] e)
        {
            try
            {
                var bs = e.ToArray();
                var todata = DataConvertUtil.BytesToStr(bs, 0, bs.Length);
                // When this marker text arrives, the receive handler blocks for 500 ms before
                // forwarding it.
                if (todata.Contains("4========================================================"))
                {
                    Task.Delay(500).Wait();
                }
                if (serial.DeviceFeedback != null)
                {
                    // The callback's task is discarded, so this handler does not wait for it to
                    // finish.
                    _ = serial.DeviceFeedback(todata);
                }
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
                serial.SendText(text);
            }
            catch (Exception e) 
            {
                LogsUtil.Info(e.ToString());
            }
            
        }
    }
}

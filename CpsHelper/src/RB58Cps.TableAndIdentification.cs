/*
 * Holds static state shared by all RB58Cps instances and runs an identification handshake over a
 * serial port. GetSpecName takes the machine code from the parameter object stored in the shared
 * table, or returns its input. Identification opens the port, retries the handshake every 100 ms
 * while the feedback status stays idle or failed, then closes the port and turns the outcome into
 * a message key.
 */
using CpsHelper.Abstract;
using ZentaRo.Model.Common;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using Serilog;
using System;
using System.Collections;
using System.Threading.Tasks;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace CpsHelper.Spec
{
    public partial class RB58Cps : ICps
    {
        /// <summary>
        /// Static, so every instance reads the same entries; GetSpecName looks up the
        /// "RB58_ParaData" key here.
        /// </summary>
        public static Hashtable RB58_Table = new Hashtable();

        private static string RadioStrUS = "RB58";

        private static string RadioStrEU = "RB658";

        /// <summary>
        /// Fixed-size 18514-byte buffer, shared across instances because it is static.
        /// </summary>
        public static byte[] Allbytes = new byte[18514];

        public string GetSpecName(string Spec)
        {
            if (RB58_Table != null && RB58_Table.ContainsKey("RB58_ParaData"))
            {
                // Returns Spec unchanged when the entry is not an RB58_Para.
                return RB58_Table["RB58_ParaData"] is RB58_Para rB58_Para ? rB58_Para.MachineCode : Spec;
            }

            return Spec;
        }

        public string orderTitle = "RDTP";

        public RB58Cps()
        {
        }

        public async Task<ReturnResult> Identification(string com, string pwd)
        {
            try
            {
                if (this.serial != null && this.serial.SerialOpen(com))
                {
                    bool sucess = false;
                    int i = 0;
                    IsErrorPwd = false;
                    // Resetting the status to an idle state makes the loop run at least once.
                    this.serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.下发中空闲状态;
                    // Stops once the status leaves these four states or after 15 tries, so at most
                    // about 1.5 s of delays; sucess keeps only the last attempt's result.
                    while ((this.serial.serialFeedbackStatus == SerialOperationStreamUtil.SerialFeedbackStatus.下发中空闲状态 || this.serial.serialFeedbackStatus == SerialOperationStreamUtil.SerialFeedbackStatus.下发中接受失败状态 || this.serial.serialFeedbackStatus == SerialOperationStreamUtil.SerialFeedbackStatus.接受中空闲状态 || this.serial.serialFeedbackStatus == SerialOperationStreamUtil.SerialFeedbackStatus.接受中接受失败状态) && i < 15)
                    {
                        sucess = this.StartHandshake(pwd);
                        i++;
                        await Task.Delay(100);
                    }
                    this.ClosePort();
                    // A wrong password gives "Handle_IsErrorPwd" even when sucess is true.
                    return new ReturnResult { Success = sucess, Msg = IsErrorPwd  == true? "Handle_IsErrorPwd": (sucess ? "Success" : "Fail") };
                }
                else
                {
                    this.ClosePort();
                    return new ReturnResult() { Success = false, Msg = "Fail" };
                }
            }
            catch (Exception ex)
            {
                LogsUtil.Info("握手异常:" + ex.ToString());
                this.ClosePort();


                return new ReturnResult() { Success = false, Msg = "Fail" };
            }
            finally
            {
                this.ClosePort();
            }
        }
    }
}

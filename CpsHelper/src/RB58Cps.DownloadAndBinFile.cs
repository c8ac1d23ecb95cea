/*
 * Sends text over the shared serial helper, opens a port and prepares it for a download session,
 * and builds bin data from factory defaults plus data read from the device. Exceptions are logged
 * rather than rethrown.
 */
using CpsHelper.Abstract;
using CpsHelper.Spec.RB58;
using ZentaRo.Utils;
using System;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace CpsHelper.Spec
{
    public partial class RB58Cps:ICps
    {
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

        public void GotoDownload(string com,Func<Task> deviceIsReady, Func<string, Task> deviceFeedback)
        {
            try
            {
                // Only when the port opens are the package counter, status and callbacks reset; if
                // it fails to open, the serial state is left unchanged.
                if (serial.SerialOpen(com))
                {
                    serial.packageIndex = 0;
                    serial.serialStatus = SerialOperationStreamUtil.SerialStatus.正在连接;
                    serial.DeviceIsReadyUpdate = deviceIsReady;
                    serial.DeviceFeedback = deviceFeedback;
                }

            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }
        
        private bool CreateBinFile()
        {
            try
            {
                InitFactoryData();
                // Commissioning data is read only if GetAllInfor succeeds; any failure or
                // exception yields false.
                if(GetAllInfor())
                    return GetCommissioningData();

                return false;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

        public void InitFactoryDataByNewCps()
        {
            // The path starts at the application's base directory.
            RB58_Table = RB58Reader.ReadJsonFile_RB58Cps(AppDomain.CurrentDomain.BaseDirectory+ "/Assets/Resource/FactoryData/RB58_出厂设置参数.json");
        }
    }

}

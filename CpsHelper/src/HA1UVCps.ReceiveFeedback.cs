/*
 * Reassembles serial chunks into complete pages and acts on each page's command bytes. Chunks are
 * appended to CurrentPageByte until the CRC check in CommUtil passes. The page is then dispatched
 * on bytes 14 and 15. A data page copies its payload into Allbytes in 1024-byte slots, and the
 * last package triggers HandleReciverEvent. Other pages update the serial state's feedback status,
 * finish flag or package counter.
 */
using CpsHelper.Abstract;
using ZentaRo.Model;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static ZentaRo.Utils.SerialOperationStreamUtil;

namespace CpsHelper.Spec
{
    public partial class HA1UVCps : ICps
    {
        private async Task HandleReciverFeedbackEvent(byte[] e)
        {
            try
            {

                // Each chunk is appended after any buffered partial page, so a page split across
                // several events is rebuilt before it is checked.
                byte[] tempByte = new byte[e.Length];
                if (CurrentPageByte != null)
                {
                    tempByte = new byte[CurrentPageByte.Length + e.Length];
                    CurrentPageByte.CopyTo(tempByte, 0);
                    e.CopyTo(tempByte, CurrentPageByte.Length);
                }
                else
                {
                    e.CopyTo(tempByte, 0);
                }
                CurrentPageByte = tempByte;
                bool bytecrc = CommUtil.RDTP_PageDataCrc16Ver(CurrentPageByte, 255);
                // When the CRC check fails, the combined bytes stay in CurrentPageByte and wait
                // for the next chunk.
                if (bytecrc == false)
                {
                    return;
                }
                byte[] PageByte = CurrentPageByte;
                // Clearing the buffer makes the next event start a new page.
                CurrentPageByte =null;
                if (PageByte[14] == 1 && PageByte[15] == 3)//当前包的数据
                {
                    serial.IsFinish = true;
                    // The index and total are little-endian 16-bit values. Index bytes 2,0 give 2,
                    // which becomes 3 after the increment, so the payload lands at offset
                    // (3-1)*1024 = 2048.
                    serial.packageIndex = PageByte[16] + PageByte[17] * 256;
                    serial.totalpackage = PageByte[18] + PageByte[19] * 256;
                    serial.packageIndex++;
                    int pl = PageByte.Length;
                    // The payload follows a 20-byte header and excludes the last 3 bytes.
                    byte[] data = PageByte.Skip(20).Take(pl - 23).ToArray();
                    if (data.Length > 0 && data.Length <= 1024)
                    {
                        if (data.Length <= Allbytes.Length - (serial.packageIndex - 1) * 1024)
                        {
                            data.CopyTo(Allbytes, (serial.packageIndex - 1) * 1024);
                        }
                    }
                    if (Allbytes != null && serial.packageIndex == serial.totalpackage)
                    {
                        serial.serialStatus = SerialStatus.finsh;
                        HandleReciverEvent();
                        UpdateProgress?.Invoke("Success", 1, 1);
                    }
                }
                else if (PageByte[14] == 0 && PageByte[15] == 1)
                {
                    serial.serialFeedbackStatus = SerialFeedbackStatus.Optimal;
                }
                else if (PageByte[14] == 99 && PageByte[15] == 1)
                {
                    serial.IsFinish = true;
                }
                else if (PageByte[14] == 1 && PageByte[15] == 1)
                {
                    serial.IsFinish = true; 
                    // The acknowledged index comes from bytes 20-21 and is compared against the
                    // totalpackage recorded earlier.
                    serial.packageIndex = PageByte[20] + PageByte[21] * 256;
                    serial.packageIndex++;
                    if (serial.packageIndex == serial.totalpackage)
                    {
                        serial.serialStatus = SerialStatus.Contact;
                    }                    
                }

            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so the returned task still completes normally.
                LogsUtil.Info(ex.ToString());
            }

            await Task.CompletedTask;
        }



    }
}

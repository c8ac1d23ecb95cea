/*
 * Builds flash-programming frames and pushes them over the serial link.
 * FlashDownLoad_WriteDataFrame sends every HexDataList entry as a hex string built by the model,
 * with spaces removed. After each send it polls serial.IsFinish for up to about five seconds and
 * resends once if no answer came. Once the page index has reached the page count, it switches to
 * the program-end step and sends the end string. GetFlashDownLoad_WriteDataFrameStr lays out a
 * frame as a fixed five-byte header, a big-endian address, the data and a one-byte additive
 * checksum.
 */
using CpsHelper.Spec.NR40.Enum;
using CpsHelper.Spec.NR40.Model;
using ZentaRo.Utils;

namespace CpsHelper.Spec.NR40.Util;

public class FlashDownLoadUtil
{
    public static void FlashDownLoad_WriteDataFrame(byte[] buffer, ref NR40CpsModel NR40ConfigModel,
        ref SerialOperationStreamUtil serial)
    {
        if (NR40ConfigModel.CurrentStepPageIndex < NR40ConfigModel.CurrentStepPageCount &&
            NR40ConfigModel.HexDataList.Count > NR40ConfigModel.CurrentStepPageIndex)
        {
            var count = 0;
            for (var i = 0; i < NR40ConfigModel.HexDataList.Count; i++)
            {
                serial.DataSend(NR40ConfigModel.FlashDownLoad_WriteDataFrameStr(
                    NR40ConfigModel.FlashDownLoad_AddrWidth, NR40ConfigModel.FlashDownLoad_McuPageNum,
                    NR40ConfigModel.HexDataList[i]).Replace(" ", ""));
                NR40ConfigModel.CurrentStepPageIndex += 1;
                // The flag is cleared before polling, so a completion left over from the previous
                // frame is not taken as this frame's answer.
                serial.IsFinish = false;
                var Answer = false;
                // Five checks one second apart block the calling thread. Answer becomes true only
                // if IsFinish is set within that time.
                for (count = 0; count < 5; count++)
                {
                    if (serial.IsFinish == true)
                    {
                        Answer = true;
                        break;
                    }
                    Task.Delay(1000).Wait();
                }

                // The frame is resent only once, and the loop does not wait for an answer to that
                // resend.
                if (Answer == false)
                {
                    serial.DataSend(NR40ConfigModel.FlashDownLoad_WriteDataFrameStr(
                        NR40ConfigModel.FlashDownLoad_AddrWidth, NR40ConfigModel.FlashDownLoad_McuPageNum,
                        NR40ConfigModel.HexDataList[i]).Replace(" ", ""));
                }
            }
        }
        else
        {
            NR40ConfigModel.CurrentGetInfoStep = GetInfoStepEnum.FlashDownLoad_ProgramEnd;
            NR40ConfigModel.CurrentStepPageLen = NR40ConfigModel.FlashDownLoad_ProgramEndLen;
            serial.DataSend(NR40ConfigModel.FlashDownLoad_ProgramEndStr);
        }
    }

    /// <summary>
    /// 获取编程数据帧
    /// </summary>
    public static string GetFlashDownLoad_WriteDataFrameStr(int WidthAddr, int PageNum, DataStructure DataFrame)
    {
        var DataFrameList = new List<byte> { 0x02, 0x23, 0xEB, 0xF0, 0x59 };

        //添加地址位 大端模式
        if (WidthAddr == 2)
        {
            //添加地址位 大端模式
            var AddrPos2 = (byte)((DataFrame.Addr & 0x00FF0000) >> 16);
            // Width 2 sends only bits 16–23 and then 8–15 of Addr, so 0x00123400 gives 12 34.
            DataFrameList.Add(AddrPos2);
            var AddrPos1 = (byte)((DataFrame.Addr & 0x0000FF00) >> 8);
            DataFrameList.Add(AddrPos1);
        }
        else if (WidthAddr == 4)
        {
            // Width 4 sends all four bytes, high byte first, so 0x08001000 gives 08 00 10 00. Any
            // other width adds no address bytes.
            var AddrPos4 = (byte)((DataFrame.Addr & 0xFF000000) >> 24);
            DataFrameList.Add(AddrPos4);

            var AddrPos3 = (byte)((DataFrame.Addr & 0x00FF0000) >> 16);
            DataFrameList.Add(AddrPos3);

            var AddrPos2 = (byte)((DataFrame.Addr & 0x0000FF00) >> 8);
            DataFrameList.Add(AddrPos2);

            var AddrPos1 = (byte)((DataFrame.Addr & 0x000000FF) >> 0);
            DataFrameList.Add(AddrPos1);
        }

        //添加数据区
        for (ushort i = 0; i <= DataFrame.Data.Count() - 1; i++)
        {
            DataFrameList.Add(DataFrame.Data[i]);
        }

        // The checksum covers WidthAddr + PageNum bytes just after the header. With width 4 and
        // PageNum 2, that is the four address bytes plus the first two data bytes.
        var Crc = DataCrc_Calculate(DataFrameList.ToArray(), WidthAddr + PageNum); //执行Crc校验计算
        DataFrameList.Add(Crc);

        return DataConvertUtil.ByteToHexStr(DataFrameList.ToArray());
    }

    /// <summary>
    /// 拷频附属功能添加CRC校验码
    /// </summary>
    public static byte DataCrc_Calculate(byte[] Clone_Data, int Length)
    {
        UInt32 CrcSum = 0;

        for (ushort i = 0; i <= Length - 1; i++)
        {
            // The offset of 5 skips the fixed header. 5 + Length must not exceed the array length,
            // or the index throws.
            CrcSum += Clone_Data[5 + i];
        }

        // Only the low byte of the sum is kept, so a sum of 0x1F3 gives 0xF3.
        return (byte)(CrcSum & 0xFF);
    }
}

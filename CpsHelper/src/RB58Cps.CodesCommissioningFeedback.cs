/*
 * Converts commissioning values between display strings and stored integers, maps codes between
 * two numberings, packs the commissioning model into a fixed 2048-byte region of Allbytes, and
 * reassembles replies arriving over the serial link. HandleReciverFeedbackEvent appends each
 * incoming chunk to CurrentPageByte until the buffer passes the CRC check, then dispatches on
 * bytes 14 and 15 of the frame. Read-data packets are copied into Allbytes in 1024-byte slots, and
 * acknowledgements update the shared serial state. GetCommissioningData works on a copy of its
 * region and writes it back into Allbytes only after every field has been set.
 */
using CpsHelper.Abstract;
using ZentaRo.Model.Spec.RB58;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace CpsHelper.Spec
{
    public partial class RB58Cps : ICps
    {
        /// <summary>
        /// Holds bytes of a frame that has not yet passed the CRC check, carried between calls of
        /// HandleReciverFeedbackEvent; null means nothing is pending, and it is reset to null once
        /// a frame validates.
        /// </summary>
        public byte[] CurrentPageByte { get; set; }

        /// <summary>
        /// Formats a stored number by valueType: 0 gives "0", 1 gives tenths (885 gives "88.5"), 2
        /// gives "D" plus three-digit octal plus "N" (23 gives octal 27, so "D027N"), and 3 or more
        /// gives the same with "I". A negative valueType falls through to "0".
        /// </summary>
        public string GetValueIndex(int value, int typeCode, int valueType, List<(string, string, int, bool)> CTC_DPLArray)
        {
            if (valueType == 0)
            {
                return "0";
            }
            else if (valueType == 1)
            {
                return (Convert.ToDouble(value) / 10).ToString();
            }
            else if (valueType == 2)
            {
                return "D" + Convert.ToString(value, 8).PadLeft(3, '0') + "N";
            }
            else if (valueType >= 3)
            {
                return "D" + Convert.ToString(value, 8).PadLeft(3, '0') + "I";
            }
            else
            {
                return "0";
            }
        }


        public int SetValueIndex(string valueStr, int valueIndex)
        {
            try
            {
                // Null, empty or unparseable input skips both conversions and returns 0.
                if (!string.IsNullOrEmpty(valueStr) && double.TryParse(valueStr.Replace("D", "").Replace("N", "").Replace("I", "").Replace(" ", ""), out var result))
                {
                    if (valueStr.StartsWith("D"))
                    {
                        // The parsed double is turned back into text before the base-8 conversion,
                        // so a digit 8 or 9 throws FormatException, which the catch turns into 0.
                        return Convert.ToInt32(result.ToString(), 8);
                    }

                    // Convert.ToInt32 on a double rounds to the nearest integer, with ties going
                    // to the even value, so "1.25" gives 12.5 and then 12.
                    return Convert.ToInt32(result * 10);
                }

                return 0;
            }
            catch (Exception)
            {

            }

            return 0;
        }


        /// <summary>
        /// Maps the eight accepted codes 1, 2, 5, 12, 15, 29, 30 and 33 to positions 1 through 8.
        /// Any other input gives 0.
        /// </summary>
        public int GetSkCode(int num)
        {
            switch (num)
            {
                case 1:
                    {
                        return 1;
                    }
                case 2:
                    {
                        return 2;
                    }
                case 5:
                    {
                        return 3;
                    }
                case 12:
                    {
                        return 4;
                    }
                case 15:
                    {
                        return 5;
                    }
                case 29:
                    {
                        return 6;
                    }
                case 30:
                    {
                        return 7;
                    }
                case 33:
                    {
                        return 8;
                    }
                default:
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// Inverse of GetSkCode: positions 1 through 8 return the matching code, so
        /// GetSkCode(SetSkCode(n)) equals n for those positions. Zero or any other value returns 0.
        /// </summary>
        public int SetSkCode(int num)
        {
            switch (num)
            {
                case 1:
                    {
                        return 1;
                    }
                case 2:
                    {
                        return 2;
                    }
                case 3:
                    {
                        return 5;
                    }
                case 4:
                    {
                        return 12;
                    }
                case 5:
                    {
                        return 15;
                    }
                case 6:
                    {
                        return 29;
                    }
                case 7:
                    {
                        return 30;
                    }
                case 8:
                    {
                        return 33;
                    }
                default:
                    {
                        return 0;
                    }
            }
        }
        /// <summary>
        /// Copies 2048 bytes starting at offset 16466 out of Allbytes, overwrites selected offsets
        /// with values from the RB58_CommissioningData model, and copies the block back. Because
        /// ToArray produces a separate array and the copy back is the last step, any exception,
        /// such as a model value outside 0–255 in Convert.ToByte, returns false with Allbytes
        /// untouched. Offsets that are never written keep the bytes read from Allbytes.
        /// </summary>
        private bool GetCommissioningData()
        {
            try
            {
                const int COMMISSIONING_DATA_LENGTH = 2048;
                const int COMMISSIONING_DATA_START_ADDRESS = 16466;

                // 1. 从Allbytes中读取原始数据块
                byte[] rawData = Allbytes.Skip(COMMISSIONING_DATA_START_ADDRESS).Take(COMMISSIONING_DATA_LENGTH).ToArray();

                // 2. 从RB58_Table中获取RB58_CommissioningData的值对象 
                RB58_TunerModel commissioningData = RB58_Table["RB58_CommissioningData"] as RB58_TunerModel;

                // Writes the four ASCII bytes of this literal at region offset 0 (absolute 16466).
                // The literals at offsets 49, 126, 160 and 166 are written the same way.
                byte[] modifyData1 = Encoding.ASCII.GetBytes("ABCD");
                rawData = DataConvertUtil.CopyModifyToTotal(rawData, modifyData1, 4, 0);

                // Each SetBits call is given bit positions 7 and 0 for a single-byte field. The
                // power values skip offsets 35, 38, 41, 44 and 47, which keep their previous
                // contents.
                rawData[34] = DataConvertUtil.SetBits(rawData[34], 7, 0, Convert.ToByte(commissioningData.Power_U1_Power1));
                rawData[36] = DataConvertUtil.SetBits(rawData[36], 7, 0, Convert.ToByte(commissioningData.Power_U1_Power2));
                rawData[37] = DataConvertUtil.SetBits(rawData[37], 7, 0, Convert.ToByte(commissioningData.Power_U1_Power3));
                rawData[39] = DataConvertUtil.SetBits(rawData[39], 7, 0, Convert.ToByte(commissioningData.Power_U1_Power4));
                rawData[40] = DataConvertUtil.SetBits(rawData[40], 7, 0, Convert.ToByte(commissioningData.Power_U1_Power5));
                rawData[42] = DataConvertUtil.SetBits(rawData[42], 7, 0, Convert.ToByte(commissioningData.Power_U1_Power6));
                rawData[43] = DataConvertUtil.SetBits(rawData[43], 7, 0, Convert.ToByte(commissioningData.Power_U1_Power7));
                rawData[45] = DataConvertUtil.SetBits(rawData[45], 7, 0, Convert.ToByte(commissioningData.Power_U1_Power8));
                rawData[46] = DataConvertUtil.SetBits(rawData[46], 7, 0, Convert.ToByte(commissioningData.Power_U1_Power9));
                rawData[48] = DataConvertUtil.SetBits(rawData[48], 7, 0, Convert.ToByte(commissioningData.Power_U1_Power10));

                byte[] modifyData2 = Encoding.ASCII.GetBytes("EFGH");
                rawData = DataConvertUtil.CopyModifyToTotal(rawData, modifyData2, 4, 49);

                // Level sits at offset 53, right after the four bytes written at 49.
                rawData[53] = DataConvertUtil.SetBits(rawData[53], 7, 0, Convert.ToByte(commissioningData.Level));

                // Each frequency group takes four consecutive bytes in the order narrow on, wide
                // on, narrow off, wide off. The V1 groups occupy offsets 54 through 73.
                rawData[54] = DataConvertUtil.SetBits(rawData[54], 7, 0, Convert.ToByte(commissioningData.NarrowOn_V1_136812500));
                rawData[55] = DataConvertUtil.SetBits(rawData[55], 7, 0, Convert.ToByte(commissioningData.WideOn_V1_136812500));
                rawData[56] = DataConvertUtil.SetBits(rawData[56], 7, 0, Convert.ToByte(commissioningData.NarrowOff_V1_136812500));
                rawData[57] = DataConvertUtil.SetBits(rawData[57], 7, 0, Convert.ToByte(commissioningData.WideOff_V1_136812500));

                rawData[58] = DataConvertUtil.SetBits(rawData[58], 7, 0, Convert.ToByte(commissioningData.NarrowOn_V1_146062500));
                rawData[59] = DataConvertUtil.SetBits(rawData[59], 7, 0, Convert.ToByte(commissioningData.WideOn_V1_146062500));
                rawData[60] = DataConvertUtil.SetBits(rawData[60], 7, 0, Convert.ToByte(commissioningData.NarrowOff_V1_146062500));
                rawData[61] = DataConvertUtil.SetBits(rawData[61], 7, 0, Convert.ToByte(commissioningData.WideOff_V1_146062500));

                rawData[62] = DataConvertUtil.SetBits(rawData[62], 7, 0, Convert.ToByte(commissioningData.NarrowOn_V1_155312500));
                rawData[63] = DataConvertUtil.SetBits(rawData[63], 7, 0, Convert.ToByte(commissioningData.WideOn_V1_155312500));
                rawData[64] = DataConvertUtil.SetBits(rawData[64], 7, 0, Convert.ToByte(commissioningData.NarrowOff_V1_155312500));
                rawData[65] = DataConvertUtil.SetBits(rawData[65], 7, 0, Convert.ToByte(commissioningData.WideOff_V1_155312500));

                rawData[66] = DataConvertUtil.SetBits(rawData[66], 7, 0, Convert.ToByte(commissioningData.NarrowOn_V1_164562500));
                rawData[67] = DataConvertUtil.SetBits(rawData[67], 7, 0, Convert.ToByte(commissioningData.WideOn_V1_164562500));
                rawData[68] = DataConvertUtil.SetBits(rawData[68], 7, 0, Convert.ToByte(commissioningData.NarrowOff_V1_164562500));
                rawData[69] = DataConvertUtil.SetBits(rawData[69], 7, 0, Convert.ToByte(commissioningData.WideOff_V1_164562500));

                rawData[70] = DataConvertUtil.SetBits(rawData[70], 7, 0, Convert.ToByte(commissioningData.NarrowOn_V1_173812500));
                rawData[71] = DataConvertUtil.SetBits(rawData[71], 7, 0, Convert.ToByte(commissioningData.WideOn_V1_173812500));
                rawData[72] = DataConvertUtil.SetBits(rawData[72], 7, 0, Convert.ToByte(commissioningData.NarrowOff_V1_173812500));
                rawData[73] = DataConvertUtil.SetBits(rawData[73], 7, 0, Convert.ToByte(commissioningData.WideOff_V1_173812500));

                // The U1 groups continue the same four-byte pattern from offset 94 through 113;
                // offsets 74 through 93 are left as read.
                rawData[94] = DataConvertUtil.SetBits(rawData[94], 7, 0, Convert.ToByte(commissioningData.NarrowOn_U1_400812500));
                rawData[95] = DataConvertUtil.SetBits(rawData[95], 7, 0, Convert.ToByte(commissioningData.WideOn_U1_400812500));
                rawData[96] = DataConvertUtil.SetBits(rawData[96], 7, 0, Convert.ToByte(commissioningData.NarrowOff_U1_400812500));
                rawData[97] = DataConvertUtil.SetBits(rawData[97], 7, 0, Convert.ToByte(commissioningData.WideOff_U1_400812500));

                rawData[98] = DataConvertUtil.SetBits(rawData[98], 7, 0, Convert.ToByte(commissioningData.NarrowOn_U1_418062500));
                rawData[99] = DataConvertUtil.SetBits(rawData[99], 7, 0, Convert.ToByte(commissioningData.WideOn_U1_418062500));
                rawData[100] = DataConvertUtil.SetBits(rawData[100], 7, 0, Convert.ToByte(commissioningData.NarrowOff_U1_418062500));
                rawData[101] = DataConvertUtil.SetBits(rawData[101], 7, 0, Convert.ToByte(commissioningData.WideOff_U1_418062500));

                rawData[102] = DataConvertUtil.SetBits(rawData[102], 7, 0, Convert.ToByte(commissioningData.NarrowOn_U1_435312500));
                rawData[103] = DataConvertUtil.SetBits(rawData[103], 7, 0, Convert.ToByte(commissioningData.WideOn_U1_435312500));
                rawData[104] = DataConvertUtil.SetBits(rawData[104], 7, 0, Convert.ToByte(commissioningData.NarrowOff_U1_435312500));
                rawData[105] = DataConvertUtil.SetBits(rawData[105], 7, 0, Convert.ToByte(commissioningData.WideOff_U1_435312500));

                rawData[106] = DataConvertUtil.SetBits(rawData[106], 7, 0, Convert.ToByte(commissioningData.NarrowOn_U1_452562500));
                rawData[107] = DataConvertUtil.SetBits(rawData[107], 7, 0, Convert.ToByte(commissioningData.WideOn_U1_452562500));
                rawData[108] = DataConvertUtil.SetBits(rawData[108], 7, 0, Convert.ToByte(commissioningData.NarrowOff_U1_452562500));
                rawData[109] = DataConvertUtil.SetBits(rawData[109], 7, 0, Convert.ToByte(commissioningData.WideOff_U1_452562500));

                rawData[110] = DataConvertUtil.SetBits(rawData[110], 7, 0, Convert.ToByte(commissioningData.NarrowOn_U1_469812500));
                rawData[111] = DataConvertUtil.SetBits(rawData[111], 7, 0, Convert.ToByte(commissioningData.WideOn_U1_469812500));
                rawData[112] = DataConvertUtil.SetBits(rawData[112], 7, 0, Convert.ToByte(commissioningData.NarrowOff_U1_469812500));
                rawData[113] = DataConvertUtil.SetBits(rawData[113], 7, 0, Convert.ToByte(commissioningData.WideOff_U1_469812500));

                byte[] modifyData3 = Encoding.ASCII.GetBytes("IJKL");
                rawData = DataConvertUtil.CopyModifyToTotal(rawData, modifyData3, 4, 126);
                // Narrow settings occupy offsets 150 through 154 (MIC, a two-byte tx value at
                // 151–152, CTC, CDC) and wide settings occupy 155 through 159 in the same order.
                // The shifted CTC and CDC offsets depend on tx being exactly two bytes.
                rawData[150] = DataConvertUtil.SetBits(rawData[150], 7, 0, Convert.ToByte(commissioningData.U1_Narrow_MIC));
                byte[] narrow_tx = DataConvertUtil.NumToDoubleBytes(commissioningData.U1_Narrow_tx, false);
                rawData = DataConvertUtil.CopyModifyToTotal(rawData, narrow_tx, 2, 151);
                rawData[153] = DataConvertUtil.SetBits(rawData[153], 7, 0, Convert.ToByte(commissioningData.U1_Narrow_CTC));
                rawData[154] = DataConvertUtil.SetBits(rawData[154], 7, 0, Convert.ToByte(commissioningData.U1_Narrow_CDC));
                rawData[155] = DataConvertUtil.SetBits(rawData[155], 7, 0, Convert.ToByte(commissioningData.U1_Wide_MIC));
                byte[] wide_tx = DataConvertUtil.NumToDoubleBytes(commissioningData.U1_Wide_tx, false);
                rawData = DataConvertUtil.CopyModifyToTotal(rawData, wide_tx, 2, 156);
                rawData[158] = DataConvertUtil.SetBits(rawData[158], 7, 0, Convert.ToByte(commissioningData.U1_Wide_CTC));
                rawData[159] = DataConvertUtil.SetBits(rawData[159], 7, 0, Convert.ToByte(commissioningData.U1_Wide_CDC));

                byte[] modifyData4 = Encoding.ASCII.GetBytes("MNOP");
                rawData = DataConvertUtil.CopyModifyToTotal(rawData, modifyData4, 4, 160);
                // The value is turned into a binary string and split into two bytes: the last
                // eight digits go to 164 and the first eight to 165, so the low byte comes first.
                // For a 16-digit string, 300 is 0000000100101100, giving 44 at 164 and 1 at 165.
                string value1 = DataConvertUtil.Int10ToInt2(commissioningData.Voltage, 16);
                rawData[164] = DataConvertUtil.SetBits(rawData[164], 7, 0, Convert.ToByte(Convert.ToInt32(value1.Substring(8), 2)));
                rawData[165] = DataConvertUtil.SetBits(rawData[165], 7, 0, Convert.ToByte(Convert.ToInt32(value1.Substring(0, 8), 2)));

                byte[] modifyData5 = Encoding.ASCII.GetBytes("QRST");
                rawData = DataConvertUtil.CopyModifyToTotal(rawData, modifyData5, 4, 166);
                // VOX_Threshold is split the same way, with the low byte at 170 and the high byte
                // at 171.
                string value2 = DataConvertUtil.Int10ToInt2(commissioningData.VOX_Threshold, 16);
                rawData[170] = DataConvertUtil.SetBits(rawData[170], 7, 0, Convert.ToByte(Convert.ToInt32(value2.Substring(8), 2)));
                rawData[171] = DataConvertUtil.SetBits(rawData[171], 7, 0, Convert.ToByte(Convert.ToInt32(value2.Substring(0, 8), 2)));

                // Writes the modified block back at the same absolute address it was read from.
                rawData.CopyTo(Allbytes, COMMISSIONING_DATA_START_ADDRESS);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Called with each received chunk. It returns early while the accumulated bytes fail the
        /// CRC check, so a frame split across several calls is handled only after its last piece
        /// arrives.
        /// </summary>
        private async Task HandleReciverFeedbackEvent(byte[] e)
        {
            try
            {
                // Works on a copy, so later changes do not touch the caller's array.
                var data = e.ToArray();
                // 接收到数据之后，判断数据是否正确。
                byte[] new_data = new byte[data.Length];
                // Appends the new chunk after any bytes still pending from earlier calls.
                if (CurrentPageByte != null)
                {
                    new_data = new byte[CurrentPageByte.Length + data.Length];
                    CurrentPageByte.CopyTo(new_data, 0);
                    data.CopyTo(new_data, CurrentPageByte.Length);
                }
                else
                {
                    data.CopyTo(new_data, 0);
                }

                CurrentPageByte = new_data;

                // A failed check leaves the combined bytes in CurrentPageByte, so the next chunk
                // is added to them.
                if (!CommUtil.RDTP_PageDataCrc16Ver(CurrentPageByte, 255))
                {
                    return;
                }

                // The buffer is cleared only after a valid frame, so the next frame starts from an
                // empty buffer.
                data = CurrentPageByte;
                // 当接收到一帧完整的数据包时，需要将其清空
                CurrentPageByte = null;

                // Bytes 14 and 15 equal to 0x01 and 0x03 mark a read-data packet. Frames too short
                // to index here throw, and the exception is logged below.
                if ((data[14] == 0x01 && data[15] == 0x03))
                {
                    serial.IsFinish = true;
                    // Packet index and total are little-endian 16-bit values at bytes 16–17 and
                    // 18–19. The index is then made 1-based, so a raw index of 2 writes to offset
                    // (3 - 1) * 1024 = 2048.
                    serial.packageIndex = data[16] + data[17] * 256;
                    serial.totalpackage = data[18] + data[19] * 256;
                    serial.packageIndex++;

                    int fileLength = data.Length;
                    // The payload starts after the 20-byte header and drops the last three bytes,
                    // so a 1047-byte frame yields 1024 payload bytes.
                    byte[] dataArray = data.Skip(20).Take(fileLength - 23).ToArray();
                    // The payload is copied only if it holds 1 to 1024 bytes and fits in the rest
                    // of Allbytes; otherwise it is dropped silently.
                    if (dataArray.Length > 0 && dataArray.Length <= 1024)
                    {
                        if (dataArray.Length <= Allbytes.Length - (serial.packageIndex - 1) * 1024)
                        {
                            dataArray.CopyTo(Allbytes, (serial.packageIndex - 1) * 1024);
                        }
                    }

                    // 当最后一个数据包拼接完成之后，状态切为成功
                    if (Allbytes != null)
                    {
                        // The read is complete when the 1-based index reaches the total; for
                        // example, a total of 16 completes on the packet whose raw index is 15.
                        if (serial.packageIndex == serial.totalpackage)
                        {
                            serial.serialStatus = SerialOperationStreamUtil.SerialStatus.success;

                            HandleReciverEvent();
                            UpdateProgress?.Invoke("Success", 1, 1);
                        }
                    }

                }
                else if (data[14] == 0x00 && data[15] == 0x01)
                {
                    // 发送完读取命令，如果设备有反馈应答命令为0x01,参数为0x01
                    serial.serialFeedbackStatus = SerialOperationStreamUtil.SerialFeedbackStatus.success;
                }
                else if (data[14] == 0x01 && data[15] == 0x01)
                {
                    // Write acknowledgement: the acknowledged packet index comes from bytes 20–21,
                    // not 16–17. totalpackage is not read from this frame, so it must already hold
                    // the packet count of the current write.
                    serial.IsFinish = true;
                    // 写数据到模拟器，成功之后返回参数为0x01
                    serial.packageIndex = data[20] + data[21] * 256;
                    serial.packageIndex++;
                    if (serial.packageIndex == serial.totalpackage)
                    {
                        // 当最后一个数据包拼接完成之后，状态切为成功
                        serial.serialStatus = SerialOperationStreamUtil.SerialStatus.writeSuccess;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged instead of thrown. CurrentPageByte has already been
                // cleared by that point, so a malformed valid-CRC frame is simply discarded.
                LogsUtil.Info(ex.ToString());
            }
            // The method contains no other await; this line satisfies the async signature.
            await Task.CompletedTask;
        }

    }
}

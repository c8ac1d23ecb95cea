/*
 * Patches a 2048-byte commissioning block inside the shared buffer Allbytes, which starts at
 * offset 63418, using the tuner model stored in HA1UV_Table under "HA1UV_CommissioningData". The
 * block is copied out and gets the four-letter ASCII markers ABCD, EFGH, IJKL, MNOP and QRST at
 * fixed offsets. Power, level, receive noise, per-band transmit settings, voltage and VOX
 * threshold values are written after those markers, and the block is then copied back in place.
 * CreateBinFile runs InitFactoryData, then GetAllInfor, then this patch, and reports false if any
 * step fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CpsHelper.Abstract;
using System.Reflection.Metadata;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using System.Reflection.Metadata.Ecma335;

namespace CpsHelper.Spec
{
    public partial class HA1UVCps :ICps 
    {
        /// <summary>
        /// Returns true once the block is written back into Allbytes, and false on any exception.
        /// Because the block is a new array made by ToArray, an exception before the final CopyTo
        /// leaves Allbytes unchanged.
        /// </summary>
        private bool GetCommissioningData()
        {
            try
            {
                // Block length; the highest index written below is 171, so bytes 172 to 2047 of
                // the block are never assigned by this method.
                int radioDataCount = 2048;
                //===========================Copy Commissioning data
                byte[] copyBytes = Allbytes.Skip(63418).Take(radioDataCount).ToArray();
                // The as-cast yields null for an entry of another type, so the first model access
                // throws NullReferenceException and the method returns false.
                HA1UV_TunerModel model = HA1UV_Table["HA1UV_CommissioningData"] as HA1UV_TunerModel;

                //===========add identifiers to locate data
                byte[] bufferOne = Encoding.ASCII.GetBytes("ABCD");
                // Marker ABCD is passed with offset 0, and every later write to a block index
                // starts at 4, right after it. Each CopyModifyToTotal result becomes the working
                // array, so later writes must target the newest copyTotalN.
                byte[] copyTotal1 = DataConvertUtil.CopyModifyToTotal(copyBytes, bufferOne, bufferOne.Length,0);
                //Power value
                copyTotal1[0 + 4] = (byte)model.Power_V1_Power1;
                // Power bytes are packed 15 per band with no gaps: V1 uses block indexes 4 to 18,
                // V2 uses 19 to 33, and U1 uses 34 to 48.
                copyTotal1[1 + 4] = (byte)model.Power_V1_Power2;
                copyTotal1[2 + 4] = (byte)model.Power_V1_Power3;
                copyTotal1[3 + 4] = (byte)model.Power_V1_Power4;
                copyTotal1[4 + 4] = (byte)model.Power_V1_Power5;
                copyTotal1[5 + 4] = (byte)model.Power_V1_Power6;
                copyTotal1[6 + 4] = (byte)model.Power_V1_Power7;
                copyTotal1[7 + 4] = (byte)model.Power_V1_Power8;
                copyTotal1[8 + 4] = (byte)model.Power_V1_Power9;
                copyTotal1[9 + 4] = (byte)model.Power_V1_Power10;
                copyTotal1[10 + 4] = (byte)model.Power_V1_Power11;
                copyTotal1[11 + 4] = (byte)model.Power_V1_Power12;
                copyTotal1[12 + 4] = (byte)model.Power_V1_Power13;
                copyTotal1[13 + 4] = (byte)model.Power_V1_Power14;
                copyTotal1[14 + 4] = (byte)model.Power_V1_Power15;
                // V2 starts at 4 + 15 = 19, straight after the last V1 byte at 18.
                copyTotal1[0 + 4 + 15] = (byte)model.Power_V2_Power1;
                copyTotal1[1 + 4 + 15] = (byte)model.Power_V2_Power2;
                copyTotal1[2 + 4 + 15] = (byte)model.Power_V2_Power3;
                copyTotal1[3 + 4 + 15] = (byte)model.Power_V2_Power4;
                copyTotal1[4 + 4 + 15] = (byte)model.Power_V2_Power5;
                copyTotal1[5 + 4 + 15] = (byte)model.Power_V2_Power6;
                copyTotal1[6 + 4 + 15] = (byte)model.Power_V2_Power7;
                copyTotal1[7 + 4 + 15] = (byte)model.Power_V2_Power8;
                copyTotal1[8 + 4 + 15] = (byte)model.Power_V2_Power9;
                copyTotal1[9 + 4 + 15] = (byte)model.Power_V2_Power10;
                copyTotal1[10 + 4 + 15] = (byte)model.Power_V2_Power11;
                copyTotal1[11 + 4 + 15] = (byte)model.Power_V2_Power12;
                copyTotal1[12 + 4 + 15] = (byte)model.Power_V2_Power13;
                copyTotal1[13 + 4 + 15] = (byte)model.Power_V2_Power14;
                copyTotal1[14 + 4 + 15] = (byte)model.Power_V2_Power15;
                // U1 starts at 4 + 30 = 34 and ends at 48, one byte before the EFGH marker at 49.
                copyTotal1[0 + 4 + 30] = (byte)model.Power_U1_Power1;
                copyTotal1[1 + 4 + 30] = (byte)model.Power_U1_Power2;
                copyTotal1[2 + 4 + 30] = (byte)model.Power_U1_Power3;
                copyTotal1[3 + 4 + 30] = (byte)model.Power_U1_Power4;
                copyTotal1[4 + 4 + 30] = (byte)model.Power_U1_Power5;
                copyTotal1[5 + 4 + 30] = (byte)model.Power_U1_Power6;
                copyTotal1[6 + 4 + 30] = (byte)model.Power_U1_Power7;
                copyTotal1[7 + 4 + 30] = (byte)model.Power_U1_Power8;
                copyTotal1[8 + 4 + 30] = (byte)model.Power_U1_Power9;
                copyTotal1[9 + 4 + 30] = (byte)model.Power_U1_Power10;
                copyTotal1[10 + 4 + 30] = (byte)model.Power_U1_Power11;
                copyTotal1[11 + 4 + 30] = (byte)model.Power_U1_Power12;
                copyTotal1[12 + 4 + 30] = (byte)model.Power_U1_Power13;
                copyTotal1[13 + 4 + 30] = (byte)model.Power_U1_Power14;
                copyTotal1[14 + 4 + 30] = (byte)model.Power_U1_Power15;
                
                byte[] bufferTwo = Encoding.ASCII.GetBytes("EFGH");
                // EFGH sits at block indexes 49 to 52, so Level lands at 53 and the noise table
                // starts at 54.
                byte[] copyTotal2 = DataConvertUtil.CopyModifyToTotal(copyTotal1, bufferTwo, bufferTwo.Length,49);
                //===========Level 
                copyTotal2[4 + 49] = (byte)model.Level;
                //===========RX V1 Nosie 
                copyTotal2[0 + 5 + 49] = (byte)model.NarrowOn_V1_136000000;
                // Every frequency takes four consecutive bytes in the order NarrowOn, WideOn,
                // NarrowOff, WideOff. For example, 141000000 starts at 4 + 5 + 49 = 58. The nine
                // V1 frequencies fill indexes 54 to 89.
                copyTotal2[1 + 5 + 49] = (byte)model.WideOn_V1_136000000;
                copyTotal2[2 + 5 + 49] = (byte)model.NarrowOff_V1_136000000;
                copyTotal2[3 + 5 + 49] = (byte)model.WideOff_V1_136000000;

                copyTotal2[4 + 5 + 49] = (byte)model.NarrowOn_V1_141000000;
                copyTotal2[5 + 5 + 49] = (byte)model.WideOn_V1_141000000;
                copyTotal2[6 + 5 + 49] = (byte)model.NarrowOff_V1_141000000;
                copyTotal2[7 + 5 + 49] = (byte)model.WideOff_V1_141000000;

                copyTotal2[8 + 5 + 49] = (byte)model.NarrowOn_V1_146000000;
                copyTotal2[9 + 5 + 49] = (byte)model.WideOn_V1_146000000;
                copyTotal2[10 + 5 + 49] = (byte)model.NarrowOff_V1_146000000;
                copyTotal2[11 + 5 + 49] = (byte)model.WideOff_V1_146000000;

                copyTotal2[12 + 5 + 49] = (byte)model.NarrowOn_V1_151000000;
                copyTotal2[13 + 5 + 49] = (byte)model.WideOn_V1_151000000;
                copyTotal2[14 + 5 + 49] = (byte)model.NarrowOff_V1_151000000;
                copyTotal2[15 + 5 + 49] = (byte)model.WideOff_V1_151000000;

                copyTotal2[16 + 5 + 49] = (byte)model.NarrowOn_V1_156000000;
                copyTotal2[17 + 5 + 49] = (byte)model.WideOn_V1_156000000;
                copyTotal2[18 + 5 + 49] = (byte)model.NarrowOff_V1_156000000;
                copyTotal2[19 + 5 + 49] = (byte)model.WideOff_V1_156000000;

                copyTotal2[20 + 5 + 49] = (byte)model.NarrowOn_V1_161000000;
                copyTotal2[21 + 5 + 49] = (byte)model.WideOn_V1_161000000;
                copyTotal2[22 + 5 + 49] = (byte)model.NarrowOff_V1_161000000;
                copyTotal2[23 + 5 + 49] = (byte)model.WideOff_V1_161000000;

                copyTotal2[24 + 5 + 49] = (byte)model.NarrowOn_V1_166000000;
                copyTotal2[25 + 5 + 49] = (byte)model.WideOn_V1_166000000;
                copyTotal2[26 + 5 + 49] = (byte)model.NarrowOff_V1_166000000;
                copyTotal2[27 + 5 + 49] = (byte)model.WideOff_V1_166000000;

                copyTotal2[28 + 5 + 49] = (byte)model.NarrowOn_V1_171000000;
                copyTotal2[29 + 5 + 49] = (byte)model.WideOn_V1_171000000;
                copyTotal2[30 + 5 + 49] = (byte)model.NarrowOff_V1_171000000;
                copyTotal2[31 + 5 + 49] = (byte)model.WideOff_V1_171000000;

                copyTotal2[32 + 5 + 49] = (byte)model.NarrowOn_V1_174000000;
                copyTotal2[33 + 5 + 49] = (byte)model.WideOn_V1_174000000;
                copyTotal2[34 + 5 + 49] = (byte)model.NarrowOff_V1_174000000;
                copyTotal2[35 + 5 + 49] = (byte)model.WideOff_V1_174000000;
                //===========RX V2 Nosie 
                copyTotal2[36 + 5 + 49] = (byte)model.NarrowOn_V2_223500000;
                // V2 has a single frequency at indexes 90 to 93.
                copyTotal2[37 + 5 + 49] = (byte)model.WideOn_V2_223500000;
                copyTotal2[38 + 5 + 49] = (byte)model.NarrowOff_V2_223500000;
                copyTotal2[39 + 5 + 49] = (byte)model.WideOff_V2_223500000;
                //===========RX U1 Nosie 
                copyTotal2[40 + 5 + 49] = (byte)model.NarrowOn_U1_400000000;
                // The eight U1 frequencies fill 94 to 125, ending right before the IJKL marker at
                // 126.
                copyTotal2[41 + 5 + 49] = (byte)model.WideOn_U1_400000000;
                copyTotal2[42 + 5 + 49] = (byte)model.NarrowOff_U1_400000000;
                copyTotal2[43 + 5 + 49] = (byte)model.WideOff_U1_400000000;

                copyTotal2[44 + 5 + 49] = (byte)model.NarrowOn_U1_410000000;
                copyTotal2[45 + 5 + 49] = (byte)model.WideOn_U1_410000000;
                copyTotal2[46 + 5 + 49] = (byte)model.NarrowOff_U1_410000000;
                copyTotal2[47 + 5 + 49] = (byte)model.WideOff_U1_410000000;

                copyTotal2[48 + 5 + 49] = (byte)model.NarrowOn_U1_420000000;
                copyTotal2[49 + 5 + 49] = (byte)model.WideOn_U1_420000000;
                copyTotal2[50 + 5 + 49] = (byte)model.NarrowOff_U1_420000000;
                copyTotal2[51 + 5 + 49] = (byte)model.WideOff_U1_420000000;

                copyTotal2[52 + 5 + 49] = (byte)model.NarrowOn_U1_430000000;
                copyTotal2[53 + 5 + 49] = (byte)model.WideOn_U1_430000000;
                copyTotal2[54 + 5 + 49] = (byte)model.NarrowOff_U1_430000000;
                copyTotal2[55 + 5 + 49] = (byte)model.WideOff_U1_430000000;

                copyTotal2[56 + 5 + 49] = (byte)model.NarrowOn_U1_440000000;
                copyTotal2[57 + 5 + 49] = (byte)model.WideOn_U1_440000000;
                copyTotal2[58 + 5 + 49] = (byte)model.NarrowOff_U1_440000000;
                copyTotal2[59 + 5 + 49] = (byte)model.WideOff_U1_440000000;

                copyTotal2[60 + 5 + 49] = (byte)model.NarrowOn_U1_450000000;
                copyTotal2[61 + 5 + 49] = (byte)model.WideOn_U1_450000000;
                copyTotal2[62 + 5 + 49] = (byte)model.NarrowOff_U1_450000000;
                copyTotal2[63 + 5 + 49] = (byte)model.WideOff_U1_450000000;

                copyTotal2[64 + 5 + 49] = (byte)model.NarrowOn_U1_460000000;
                copyTotal2[65 + 5 + 49] = (byte)model.WideOn_U1_460000000;
                copyTotal2[66 + 5 + 49] = (byte)model.NarrowOff_U1_460000000;
                copyTotal2[67 + 5 + 49] = (byte)model.WideOff_U1_460000000;

                copyTotal2[68 + 5 + 49] = (byte)model.NarrowOn_U1_470000000;
                copyTotal2[69 + 5 + 49] = (byte)model.WideOn_U1_470000000;
                copyTotal2[70 + 5 + 49] = (byte)model.NarrowOff_U1_470000000;
                copyTotal2[71 + 5 + 49] = (byte)model.WideOff_U1_470000000;
                //============data first
                byte[] bufferThree = Encoding.ASCII.GetBytes("IJKL");
                // After IJKL at 126 to 129 come six 5-byte records: V1 narrow, V1 wide, V2 narrow,
                // V2 wide, U1 narrow and U1 wide, starting at 130. Each record holds MIC, then two
                // tx bytes, then CTC, then CDC.
                byte[] copyTotal3 = DataConvertUtil.CopyModifyToTotal(copyTotal2, bufferThree, bufferThree.Length, 126);
                //------V1
                copyTotal3[0 + 4 + 126] = (byte)model.V1_Narrow_MIC;
                //Tx 2 byte ---
                byte[] data1v = DataConvertUtil.NumToDoubleBytes(model.V1_Narrow_tx, false);
                // The tx bytes go to 131 and 132, and the CTC write at 133 assumes
                // NumToDoubleBytes returned exactly two bytes.
                byte[] copyTotal4 = DataConvertUtil.CopyModifyToTotal(copyTotal3, data1v, data1v.Length, 1 + 4 + 126);

                copyTotal4[3 + 4 + 126] = (byte)model.V1_Narrow_CTC;
                copyTotal4[4 + 4 + 126] = (byte)model.V1_Narrow_CDC;

                copyTotal4[5 + 4 + 126] = (byte)model.V1_Wide_MIC;
                //Tx 2 byte ---
                byte[] data2v =  DataConvertUtil.NumToDoubleBytes(model.V1_Wide_tx,false);
                // The V1 wide record covers 135 to 139, so its tx bytes go to 136 and 137.
                byte[] copyTotal5 = DataConvertUtil.CopyModifyToTotal(copyTotal4, data2v, data2v.Length, 6 + 4 + 126);

                copyTotal5[8 + 4 + 126] = (byte)model.V1_Wide_CTC;
                copyTotal5[9 + 4 + 126] = (byte)model.V1_Wide_CDC;
                //------V2
                copyTotal5[10 + 4 + 126] = (byte)model.V2_Narrow_MIC;
                //Tx 2 byte ---
                byte[] data3v = DataConvertUtil.NumToDoubleBytes(model.V2_Narrow_tx, false);
                // The V2 narrow record covers 140 to 144, with tx at 141 and 142.
                byte[] copyTotal6 = DataConvertUtil.CopyModifyToTotal(copyTotal5, data3v, data3v.Length, 11 + 4 + 126);

                copyTotal6[13 + 4 + 126] = (byte)model.V2_Narrow_CTC;
                copyTotal6[14 + 4 + 126] = (byte)model.V2_Narrow_CDC;

                copyTotal6[15 + 4 + 126] = (byte)model.V2_Wide_MIC;
                //Tx 2 byte ---
                byte[] data4v = DataConvertUtil.NumToDoubleBytes(model.V2_Wide_tx, false);
                // The V2 wide record covers 145 to 149, with tx at 146 and 147.
                byte[] copyTotal7 = DataConvertUtil.CopyModifyToTotal(copyTotal6,data4v,data4v.Length,16 + 4 + 126);

                copyTotal7[18 + 4 + 126] = (byte)model.V2_Wide_CTC;
                copyTotal7[19 + 4 + 126] = (byte)model.V2_Wide_CDC;
                //------U1
                copyTotal7[20 + 4 + 126] = (byte)model.U1_Narrow_MIC;
                //Tx 2 byte ---
                byte[] data5v = DataConvertUtil.NumToDoubleBytes(model.U1_Narrow_tx, false);
                // The U1 narrow record covers 150 to 154, with tx at 151 and 152.
                byte[] copyTotal8 = DataConvertUtil.CopyModifyToTotal(copyTotal7, data5v,data5v.Length,21 + 4 + 126);

                copyTotal8[23 + 4 + 126] = (byte)model.U1_Narrow_CTC;
                copyTotal8[24 + 4 + 126] = (byte)model.U1_Narrow_CDC;

                copyTotal8[25 + 4 + 126] = (byte)model.U1_Wide_MIC;
                //Tx 2 byte ---
                byte[] data6v = DataConvertUtil.NumToDoubleBytes(model.U1_Wide_tx, false);
                // The U1 wide record covers 155 to 159, with tx at 156 and 157. Its CDC at 159 is
                // the last byte before the MNOP marker.
                byte[] copyTotal9 = DataConvertUtil.CopyModifyToTotal(copyTotal8, data6v,data6v.Length,26 + 4 + 126);

                copyTotal9[28 + 4 + 126] = (byte)model.U1_Wide_CTC;
                copyTotal9[29 + 4 + 126] = (byte)model.U1_Wide_CDC;

                //=============data second
                byte[] bufferFour = Encoding.ASCII.GetBytes("MNOP");
                // MNOP occupies 160 to 163, so the voltage takes the two bytes 164 and 165.
                byte[] copyTotal10 = DataConvertUtil.CopyModifyToTotal(copyTotal9, bufferFour, bufferFour.Length, 160);
                //============Voltage value
                string tempValue = DataConvertUtil.Int10ToInt2(model.Voltage, 16);
                // The binary string is split in two, with the low half stored first. For a
                // 16-digit string such as 0000000100101100 (300), Substring(8) gives 00101100,
                // which is 44 at index 164. Substring(0, 8) gives 00000001, which is 1 at index
                // 165. A string shorter than 8 characters makes Substring throw, which ends in the
                // catch.
                copyTotal10[4 + 160] = (byte)Convert.ToInt32(tempValue.Substring(8), 2);
                copyTotal10[5 + 160] = (byte)Convert.ToInt32(tempValue.Substring(0, 8), 2);
                byte[] bufferFive= Encoding.ASCII.GetBytes("QRST");
                // QRST occupies 166 to 169, and the VOX threshold is then stored low byte first at
                // 170 and 171, split the same way as the voltage.
                byte[] copyTotal11 = DataConvertUtil.CopyModifyToTotal(copyTotal10, bufferFive, bufferFive.Length, 166);

                string tempValue2 = DataConvertUtil.Int10ToInt2(model.VOX_Threshold, 16);
                copyTotal11[4 + 166] = (byte)Convert.ToInt32(tempValue2.Substring(8), 2);
                copyTotal11[5 + 166] = (byte)Convert.ToInt32(tempValue2.Substring(0, 8), 2);
                // Writes the finished block back at the same offset it was read from, making the
                // patched values part of Allbytes.
                copyTotal11.CopyTo(Allbytes, 63418);
                return true;
            }
            catch (Exception)
            {
                // Index errors, such as an Allbytes shorter than 63418 + 2048 yielding a short
                // block, also end here as false, with nothing logged.
                return false;
            }
        }

        /// <summary>
        /// Builds the image in a fixed order: factory defaults, then all other data, then the
        /// commissioning patch. It returns false as soon as GetAllInfor fails, so the commissioning
        /// block is then never written.
        /// </summary>
        private bool CreateBinFile()
        {
            try
            {
                // Runs first and is outside any result check, so only an exception from it stops
                // the build.
                InitFactoryData();
                // On false, the commissioning step is skipped and false is returned directly.
                if (GetAllInfor()==false) return false;
                // GetCommissioningData catches its own exceptions, so its failures come back as
                // false and never reach the log below.
                return GetCommissioningData();
            }
            catch (Exception ex)
            {
                // Logs the full exception text from InitFactoryData or GetAllInfor before
                // reporting failure.
                LogsUtil.Info(ex.ToString());
                return false;
            }
        }

    }
}

/*
 * Converts one radio channel between the packed StChanel record stored on the device and the
 * NR40_Channel model used for display. GetNewChannelItem unpacks the record's flag bytes with
 * masks and shifts, and calls Get_NewDecodeSubaudioStr, Get_NewEncodeSubaudioStr and
 * Get_DtmfIdText to turn coded values into text. GetNewWriteChannelInfo goes the other way: it
 * starts from a new record and writes each model field into the same bit positions, using
 * GetSubCodeByStr to turn subaudio text back into a code. Frequencies are integers scaled by
 * 100000, and the range helpers check them against up to seven configured bands.
 * ChannelListStatus_Read tests one channel's bit in a bitmap.
 */
using System;
using System.Collections.Generic;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using CpsHelper.Spec.NR40.Model;
using Microsoft.VisualBasic;
using static CpsHelper.Spec.NR40.Model.NR40NewDataModel;

namespace CpsHelper.Spec.NR40
{
    /// <summary>
    /// Static helpers only; the class keeps no fields, so the methods can be called in any order.
    /// </summary>
    public class ChannelUtil
    {
        /// <summary>
        /// i becomes ChNum and realChNum becomes RealChNum, while ShowChNum is one-based, so
        /// realChNum 0 is displayed as "1". The bit positions read here are the same ones
        /// GetNewWriteChannelInfo writes, so a layout change must be made in both methods.
        /// </summary>
        public static NR40_Channel GetNewChannelItem(int i, NR40NewDataModel.StChanel currentChannel, NR40NewDataModel.NewProgramData currSetInfo, int realChNum)
        {
            NR40_Channel model = new NR40_Channel();
            model.RealChNum = realChNum;
            model.ShowChNum = (realChNum + 1).ToString();
            model.ChNum = i; // 通道号

            model.ChName = CommUtil.GetStringByGB2312En(NR40CpsUtil.Get_ValidAliasStr(currentChannel.ChannelAlias)); // 通道名称
            // A stored 43850000 becomes 438.5 and is shown as "438.50000" with five decimals.
            model.RxFrequency = currentChannel.RxFrequency / 100000.0;
            model.TxFrequency = currentChannel.TxFrequency / 100000.0;
            model.RxFrequencyStr = model.RxFrequency == null ? "" : ((double)model.RxFrequency).ToString("N5");  //通道的RX值
            model.TxFrequencyStr = model.TxFrequency == null ? "" : ((double)model.TxFrequency).ToString("N5"); //通道的TX值
            // CH_FLAG1 packs four two-bit fields: bits 0-1 channel type, bits 2-3 power, bits 4-5
            // busy lock and bits 6-7 the offline/reversal value. A byte of 0x5B gives type 3,
            // power 2, busy lock 1 and offline value 1.
            model.ChType = currentChannel.CH_FLAG1 & 3;              //通道带宽
            model.Power = (currentChannel.CH_FLAG1 & 12) >> 2;       //功率

            // Bandwidth is bits 7..6 of CH_FLAG5, the range the write side sets with SetBits; bits
            // 0-1 of the same byte hold the battery reset mode.
            model.BandWidth = (int)DataConvertUtil.GetBits(currentChannel.CH_FLAG5, 7, 6);



            // Both strings depend on the type bits in CH_FLAG3 or CH_FLAG4, so they are formatted
            // from the raw record, not from DecSubToneType and EncSubToneType, which are set
            // further down.
            model.DecSubToneStr = Get_NewDecodeSubaudioStr(currentChannel);//接收哑音转字符
            model.EncSubToneStr = Get_NewEncodeSubaudioStr(currentChannel);//发射哑音转字符



            model.RadioID = Convert.ToInt32(currentChannel.RadioIdGroup);

            // Mask 0x70 takes the three-bit field in bits 4-6 of CH_FLAG2, giving 0 to 7.
            model.OptionSignal = (short)(currentChannel.CH_FLAG2 & 0x70) >> 4;//呼号

            model.AdjFrequency = currentChannel.AdjFrequency;               //邻道频率
            model.AdjFrequencyName = model.AdjFrequency == null ? "" : ((double)model.AdjFrequency).ToString();

            model.ScanList = currentChannel.ScanList;                  //扫描组

            model.TxTimeoutTime = currentChannel.TxTimeoutTime;         //发射超时
            model.TOTPreAlertTime = currentChannel.TOTPreAlertTime;     //超时预警
            model.TOTRekeyTime = currentChannel.TOTRekeyTime;           //超时间隔
            model.TOTResetTime = currentChannel.TOTResetTime;           //超时复位

            model.TxProhibit = Convert.ToBoolean(currentChannel.CH_FLAG2 & BIT1);                   //发射禁止

            // The two top bits of CH_FLAG1, giving 0 to 3.
            model.IsOffline_ReversalEnable = (currentChannel.CH_FLAG1 & 0xC0) >> 6;                 //含义存疑-信道离线/反转使能
            model.WorkAlone = Convert.ToBoolean(DataConvertUtil.GetBits(currentChannel.CH_FLAG4, 5, 5));  //单独上电开机

            // Bits 2-3 of CH_FLAG3; bits 0-1 of that byte are the receive subaudio type, and
            // BIT4-BIT7 are the emergency and data flags read below.
            model.PTTID = (currentChannel.CH_FLAG3 & 0xC) >> 2;//PTT_ID
            // DtmfID_NUM is the count of meaningful digits in the packed DtmfID bytes.
            model.DTMFID = Get_DtmfIdText(currentChannel.DtmfID, currentChannel.DtmfID_NUM);

            // CH_FLAG4 layout: bits 0-1 transmit subaudio type, bits 2-4 squelch mode, bit 5 work
            // alone, bits 6-7 squelch level.
            model.RxSqlMode = (int)DataConvertUtil.GetBits(currentChannel.CH_FLAG4, 4, 2);          //静噪模式
            model.SqlLevel = (int)DataConvertUtil.GetBits(currentChannel.CH_FLAG4, 7, 6);           //静噪等级

            model.RstMode = currentChannel.CH_FLAG5 & 3;                 //电池复位模式
            model.RstTime = currentChannel.ResetTime;                  //电池复位时间



            //20240627添加数字紧急报警选项

            model.EmergencyAlarmIndication = Convert.ToBoolean(currentChannel.CH_FLAG3 & BIT7);           //数字紧急报警指示
            model.EmergencyAlarmAck = Convert.ToBoolean(currentChannel.CH_FLAG3 & BIT6);                   //数字紧急报警应答
            model.EmergencyCallIndication = Convert.ToBoolean(currentChannel.CH_FLAG3 & BIT5);           //数字紧急呼叫指示
            model.SubaudioRequiredForData = Convert.ToBoolean(currentChannel.CH_FLAG3 & BIT4);             //数据要求子音



            // The transmit contact is 19 bits wide: the low 16 bits come from TxContactName and
            // bits 16-18 from the low three bits of CH_Func1Bit. With CH_Func1Bit 0x0A and
            // TxContactName 5 the result is (2 << 16) | 5 = 131077, and bit 3 of 0x0A gives a
            // contact type of 1.
            model.TXContactName = (currentChannel.CH_Func1Bit & 0x07) << 16 | currentChannel.TxContactName;

            model.TXContactNameType = (currentChannel.CH_Func1Bit & BIT3) >> 3;

            //20240311添加应急系统
            model.EmergencySystem = currentChannel.DigitEmergencySystem;

            // Colour code is the low four bits of CH_FLAG6, so 0 to 15; BIT5-BIT7 of that byte are
            // written by GetNewWriteChannelInfo from separate flags.
            model.ColorCode = (int)DataConvertUtil.GetBits(currentChannel.CH_FLAG6, 3, 0);//颜色码

            // CH_FLAG7 layout: bits 0-1 DMR mode, BIT2 ranging, BIT3 message confirm, BIT4 call
            // confirm, bit 6 slot operation, BIT7 encrypt.
            model.SlotOperation = (currentChannel.CH_FLAG7 & BIT6) >> 6; //时隙操作

            model.RxGroupList = currentChannel.RxGroupList;                  //接收组列表

            model.Encrypt = Convert.ToBoolean(currentChannel.CH_FLAG7 & BIT7);                               //加密
            model.EncryptType = (int)DataConvertUtil.GetBits(currentChannel.EncryptType, 1, 0);   //加密类型
            model.EncryptKey = currentChannel.EncryptKey;             //加密密钥



            // The encryption channel value is kept in the record's GPSRevertChannel field, and the
            // write side stores it back there.
            model.BaiscEncrypt = currentChannel.GPSRevertChannel;//加密通道
            model.BaiscEncryptStr = model.BaiscEncrypt.ToString();//加密通道

            model.DMR_Mode = (int)DataConvertUtil.GetBits(currentChannel.CH_FLAG7, 1, 0);              //DMR模式

            model.Ranging = Convert.ToBoolean(currentChannel.CH_FLAG7 & BIT2);                        //DMR测距
            model.MessageAffirm = Convert.ToBoolean(currentChannel.CH_FLAG7 & BIT3);                  //DMR短消息确认
            model.CallAffirm = Convert.ToBoolean(currentChannel.CH_FLAG7 & BIT4);                     //DMR呼叫确认

            model.BusyLock = (currentChannel.CH_FLAG1 & 0x30) >> 4;      //信道繁忙锁

            model.RXSignalingSystem = currentChannel.RxSignalingSystem;   //接收信令系统
            model.TXSignalingSystem = currentChannel.TxSignalingSystem;   //发射信令系统

            model.DecSubToneType = currentChannel.CH_FLAG3 & 0x3;     //接收模拟哑音类型
            model.EncSubToneType = currentChannel.CH_FLAG4 & 0x3;     //发射模拟哑音类型


            //20240312添加扰码
            //20241128扰码BIT4 置位生效
            model.Scrambler = currentChannel.Scrambler & 0x0f;//4+0位表示扰码类型
            // A byte of 0x13 reads as scrambler type 3 switched on, while 0x03 keeps type 3 but
            // switched off.
            model.IsScrambler =Convert.ToBoolean(currentChannel.Scrambler&0x10);//只要保留了第5位 表示开扰码

            return model;
        }

        /// <summary>
        /// 转换写频数据 显示通道->设备存储通道
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static NR40NewDataModel.StChanel GetNewWriteChannelInfo(NR40_Channel model)
        {
            // Nullable model fields are written only when they have a value, so a null leaves
            // whatever StChanel(1) put in that field. Boolean flags are always written, either
            // setting or clearing their bit. Most bit fields are masked before the new value is
            // ORed in, so neighbouring bits in the same byte keep their value.
            NR40NewDataModel.StChanel info = new NR40NewDataModel.StChanel(1);
            info.ChannelAlias = CommUtil.ConvertBytesArray(CommUtil.GetBytesByGB2312En(model.ChName), 16); // 通道名称
            // Reverses the read scaling, so 438.5 becomes 43850000. Convert.ToUInt32 rounds to the
            // nearest integer, and a missing frequency is written as 0.
            info.RxFrequency = Convert.ToUInt32((model.RxFrequency ?? 0) * 100000);        // 通道接收频率
            info.TxFrequency = Convert.ToUInt32((model.TxFrequency ?? 0) * 100000);      // 通道发射频率

            //信道局域频偏
            if (model.AdjFrequency != null)
            {
                info.AdjFrequency = (short)model.AdjFrequency;
            }

            //通道类型
            if (model.ChType != null)
            {
                // Mask 0xFC keeps bits 2-7 and places the type in bits 0-1. With ChType 2 and a
                // byte of 0x35 this gives 0x36, and the next line then clears bits 4-5, leaving
                // 0x06.
                info.CH_FLAG1 = Convert.ToByte((info.CH_FLAG1 & 0xFC) | model.ChType);
                info.CH_FLAG1 = Convert.ToByte(info.CH_FLAG1 & 0xCF);
            }

            //发射功率
            if (model.Power != null)
            {
                // Clears bits 2-3 first so a lower power cannot leave an old bit set; power 3 then
                // ORs in 0x0C.
                info.CH_FLAG1 = Convert.ToByte(info.CH_FLAG1 & 0xF3);
                info.CH_FLAG1 = Convert.ToByte((info.CH_FLAG1) | (model.Power << 2));
            }

            if (model.BandWidth != null)
            {
                info.CH_FLAG5 = DataConvertUtil.SetBits(info.CH_FLAG5, 7, 6, Convert.ToByte(model.BandWidth));//信道宽带
            }


            //信道繁忙锁
            if (model.BusyLock != null)
            {
                // Busy lock goes into bits 4-5 after they are cleared, so its value replaces
                // whatever the channel-type block left in those bits.
                info.CH_FLAG1 = Convert.ToByte(info.CH_FLAG1 & 0xCF);
                info.CH_FLAG1 = Convert.ToByte((info.CH_FLAG1) | ((int)model.BusyLock) << 4);
            }

            //扫描列表
            if (model.ScanList != null)
            {
                info.ScanList = Convert.ToByte(model.ScanList);
            }

            //发射超时
            if (model.TxTimeoutTime != null)
            {
                info.TxTimeoutTime = Convert.ToByte(model.TxTimeoutTime);
            }
            //发射超时预警
            if (model.TOTPreAlertTime != null)
            {
                info.TOTPreAlertTime = Convert.ToByte(model.TOTPreAlertTime);
            }
            //发射超时间隔
            if (model.TOTRekeyTime != null)
            {
                info.TOTRekeyTime = Convert.ToByte(model.TOTRekeyTime);
            }
            //发射超时复位
            if (model.TOTResetTime != null)
            {
                info.TOTResetTime = Convert.ToByte(model.TOTResetTime);
            }
            //发射禁止
            if (model.TxProhibit)
            {
                info.CH_FLAG2 = Convert.ToByte(info.CH_FLAG2 | BIT1);
            }
            else
            {
                info.CH_FLAG2 = Convert.ToByte(info.CH_FLAG2 & ~BIT1);
            }

            // The shift and mask 0xC0 keep only bits 6-7, so a value above 3 loses its upper bits:
            // 5 is written as 1. A null value counts as 0.
            info.CH_FLAG1 = (byte)((info.CH_FLAG1) | ((model.IsOffline_ReversalEnable.GetValueOrDefault() << 6) & 0XC0));//信道离线/反转使能

            info.CH_FLAG4 = DataConvertUtil.SetBits(info.CH_FLAG4, 5, 5, Convert.ToByte(model.WorkAlone));//单独上电开机

            //接收亚音类型
            if (model.DecSubToneType != null)
            {
                info.CH_FLAG3 = Convert.ToByte((info.CH_FLAG3 & 0xFC) | model.DecSubToneType);
            }
            //接收模拟哑音
            if (model.DecSubTone != null && !string.IsNullOrEmpty(model.DecSubToneStr))
            {
                // The code is written only when DecSubTone is set and the text is not empty. Type
                // 1 parses the text as a number and stores tenths, so "88.5" becomes 885. Types 2
                // and 3 parse the "Dnnn" form through GetSubCodeByStr.
                if (model.DecSubToneType != null && model.DecSubToneType == 1)
                {
                    info.DecSubCode = (ushort)Math.Round(Convert.ToDouble(model.DecSubToneStr) * 10);
                }
                else if (model.DecSubTone != null && !string.IsNullOrEmpty(model.DecSubToneStr))
                {
                    if (model.DecSubToneType != null && (model.DecSubToneType == 2 || model.DecSubToneType == 3))
                    {
                        info.DecSubCode = GetSubCodeByStr(model.DecSubToneStr);
                    }
                }
            }

            //发射亚音类型
            if (model.EncSubToneType != null)
            {
                // The transmit type uses bits 1..0 of CH_FLAG4 and takes the same values as the
                // receive type.
                info.CH_FLAG4 = DataConvertUtil.SetBits(info.CH_FLAG4, 1, 0, Convert.ToByte(model.EncSubToneType));
            }
            //发射模拟哑音
            if (model.EncSubTone != null && !string.IsNullOrEmpty(model.EncSubToneStr))
            {
                // Same rules as the receive code: "67.0" becomes 670 and "D023N" becomes 19.
                if (model.EncSubToneType != null && model.EncSubToneType == 1)
                {
                    info.EncSubCode = (ushort)Math.Round(Convert.ToDouble(model.EncSubToneStr) * 10);
                }
                else if (model.EncSubTone != null && !string.IsNullOrEmpty(model.EncSubToneStr))
                {
                    if (model.EncSubToneType != null && (model.EncSubToneType == 2 || model.EncSubToneType == 3))
                    {
                        info.EncSubCode = GetSubCodeByStr(model.EncSubToneStr);
                    }
                }
            }

            //信令选项
            if (model.OptionSignal != null)
            {
                // Mask 0x8F clears bits 4-6 before the option is shifted in, so option 5 adds
                // 0x50.
                info.CH_FLAG2 = Convert.ToByte((info.CH_FLAG2 & 0x8F) | (int)model.OptionSignal << 4);
            }
            //PTT_ID类型
            if (model.PTTID != null)
            {
                // PTT ID goes into bits 2-3 after they are cleared; the subaudio type in bits 0-1
                // stays as it is.
                info.CH_FLAG3 = Convert.ToByte(info.CH_FLAG3 & 0xF3);
                info.CH_FLAG3 = Convert.ToByte((info.CH_FLAG3) | (((int)model.PTTID) << 2));
            }
            //发射信令系统
            if (model.TXSignalingSystem != null)
            {
                info.TxSignalingSystem = Convert.ToByte(model.TXSignalingSystem);
            }
            //接收信令系统
            if (model.RXSignalingSystem != null)
            {
                info.RxSignalingSystem = Convert.ToByte(model.RXSignalingSystem);
            }

            if (model.DTMFID != null)
            {
                // The digit count is the string length, and Get_DtmfIdText uses it on read to cut
                // off unused digits.
                info.DtmfID_NUM = Convert.ToByte(model.DTMFID.Length);
                info.DtmfID = DTMFUtil.GetDTMF_Byte(model.DTMFID);
            }

            //静噪模式
            if (model.RxSqlMode != null)
            {
                // Squelch mode occupies bits 4..2 of CH_FLAG4.
                info.CH_FLAG4 = DataConvertUtil.SetBits(info.CH_FLAG4, 4, 2, Convert.ToByte(model.RxSqlMode));
            }

            model.SqlLevel = 1;
            //静噪电平 
            if (model.SqlLevel != null)
            {
                info.CH_FLAG4 = DataConvertUtil.SetBits(info.CH_FLAG4, 7, 6, Convert.ToByte(model.SqlLevel));
            }

            //模拟紧急系统
            if (model.AnaAlarmSys != null)
            {
                info.AnalogEmergencySystem = Convert.ToByte(model.AnaAlarmSys);
            }

            //电池复位模式（容错）
            if (model.RstMode != null)
            {
                // Reset mode goes into bits 0-1 of CH_FLAG5 after they are cleared, leaving the
                // bandwidth bits 6-7 unchanged.
                info.CH_FLAG5 = Convert.ToByte(info.CH_FLAG5 & 0xFC);
                info.CH_FLAG5 = Convert.ToByte((info.CH_FLAG5) | (int)model.RstMode);
            }

            //电池复位时间
            if (model.RstTime != null)
            {
                info.ResetTime = Convert.ToByte(model.RstTime);
            }

            //数字紧急报警指示
            if (model.EmergencyAlarmIndication)
            {
                // These four CH_FLAG3 bits are the ones GetNewChannelItem reads back into the
                // emergency and data flags.
                info.CH_FLAG3 = Convert.ToByte(info.CH_FLAG3 | BIT7);
            }
            else
            {
                info.CH_FLAG3 = Convert.ToByte(info.CH_FLAG3 & ~BIT7);
            }

            //报警确认回铃
            if (model.EmergencyAlarmAck)
            {
                info.CH_FLAG3 = Convert.ToByte(info.CH_FLAG3 | BIT6);
            }
            else
            {
                info.CH_FLAG3 = Convert.ToByte(info.CH_FLAG3 & ~BIT6);
            }

            //数字紧急呼叫指示
            if (model.EmergencyCallIndication)
            {
                info.CH_FLAG3 = Convert.ToByte(info.CH_FLAG3 | BIT5);
            }
            else
            {
                info.CH_FLAG3 = Convert.ToByte(info.CH_FLAG3 & ~BIT5);
            }

            // 数据要求亚音
            if (model.SubaudioRequiredForData)
            {
                info.CH_FLAG3 = Convert.ToByte(info.CH_FLAG3 | BIT4);
            }
            else
            {
                info.CH_FLAG3 = Convert.ToByte(info.CH_FLAG3 & ~BIT4);
            }

            //发射联系信息
            if (model.TXContactName != null)
            {
                // Only the low 16 bits fit here; 131077 is stored as 5. Bits 16-18 are written
                // into CH_Func1Bit in the contact-type block below, so they are stored only when
                // TXContactNameType has a value.
                info.TxContactName = Convert.ToUInt16(model.TXContactName & 0xFFFF);
            }
            //发射联系类型
            if (model.TXContactNameType != null)
            {
                // This replaces the whole CH_Func1Bit byte with the contact's bits 16-18, then
                // writes the type value into bit 3.
                info.CH_Func1Bit = Convert.ToByte((model.TXContactName >> 16) & 0x07);
                // With contact 131077 and type 1, the byte becomes 2 | 0x08 = 0x0A, which is the
                // value the read example starts from.
                info.CH_Func1Bit = Convert.ToByte((info.CH_Func1Bit & ~BIT3) | (((int)model.TXContactNameType & 1) << 3));
            }

            //数字紧急系统
            if (model.EmergencySystem != null)
            {
                info.DigitEmergencySystem = Convert.ToByte(model.EmergencySystem);
            }

            //颜色码
            if (model.ColorCode != null)
            {
                // Colour code fills bits 3..0 of CH_FLAG6; bits 4-7 of that byte are left
                // unchanged.
                info.CH_FLAG6 = DataConvertUtil.SetBits(info.CH_FLAG6, 3, 0, Convert.ToByte(model.ColorCode));
            }

            //时隙操作
            if (model.SlotOperation != null)
            {
                // Slot operation is the single bit 6 of CH_FLAG7.
                info.CH_FLAG7 = DataConvertUtil.SetBits(info.CH_FLAG7, 6, 6, Convert.ToByte(model.SlotOperation));
            }

            //DMR模式
            if (model.DMR_Mode != null)
            {
                info.CH_FLAG7 = DataConvertUtil.SetBits(info.CH_FLAG7, 1, 0, Convert.ToByte(model.DMR_Mode));
            }

            //私人呼叫ID列表
            if (model.RadioID != null)
            {
                // Convert.ToByte throws OverflowException for values above 255, as it does for the
                // other byte-sized fields written this way.
                info.RadioIdGroup = Convert.ToByte(model.RadioID);
            }

            //接收组列表
            if (model.RxGroupList != null)
            {
                info.RxGroupList = Convert.ToByte(model.RxGroupList);
            }

            //加密
            if (model.Encrypt)
            {
                info.CH_FLAG7 = Convert.ToByte(info.CH_FLAG7 | BIT7);
            }
            else
            {
                info.CH_FLAG7 = Convert.ToByte(info.CH_FLAG7 & ~BIT7);
            }

            //加密类型
            if (model.EncryptType != null)
            {
                // Only bits 1..0 of EncryptType are replaced; the byte's other bits stay as they
                // were.
                info.EncryptType = DataConvertUtil.SetBits(info.EncryptType, 1, 0, Convert.ToByte(model.EncryptType));
            }

            //加密通道
            if (model.BaiscEncrypt != null)
            {
                info.GPSRevertChannel = (ushort)model.BaiscEncrypt;
            }
            //加密key
            if (model.EncryptKey != null)
            {
                info.EncryptKey = Convert.ToByte(model.EncryptKey);
            }

            //static ie     表示开启【数字紧急指示】，对应专业版“呼叫响应”
            if (model.EmergencyAlarmIndication1)
            {
                // These three CH_FLAG6 flags come from the properties ending in 1, which
                // GetNewChannelItem does not set, so on a read they keep the model's own defaults.
                info.CH_FLAG6 = Convert.ToByte(info.CH_FLAG6 | BIT7);
            }
            else
            {
                info.CH_FLAG6 = Convert.ToByte(info.CH_FLAG6 & ~BIT7);
            }

            //static id     表示开启【数字紧急系统】，对应专业版“报警响应”
            if (model.EmergencyAlarmAck1)
            {
                info.CH_FLAG6 = Convert.ToByte(info.CH_FLAG6 | BIT6);
            }
            else
            {
                info.CH_FLAG6 = Convert.ToByte(info.CH_FLAG6 & ~BIT6);
            }

            //static is    表示开启【数字发射联系名称】，对应专业版“报警响应”DIGIT ALARM RESP
            if (model.EmergencyCallIndication1)
            {
                info.CH_FLAG6 = Convert.ToByte(info.CH_FLAG6 | BIT5);
            }
            else
            {
                info.CH_FLAG6 = Convert.ToByte(info.CH_FLAG6 & ~BIT5);
            }
            //呼叫确认
            if (model.CallAffirm)
            {
                info.CH_FLAG7 = Convert.ToByte(info.CH_FLAG7 | BIT4);
            }
            else
            {
                info.CH_FLAG7 = Convert.ToByte(info.CH_FLAG7 & ~BIT4);
            }
            //距离计算
            if (model.Ranging)
            {
                info.CH_FLAG7 = Convert.ToByte(info.CH_FLAG7 | BIT2);
            }
            else
            {
                info.CH_FLAG7 = Convert.ToByte(info.CH_FLAG7 & ~BIT2);
            }
            //短信确认
            if (model.MessageAffirm)
            {
                info.CH_FLAG7 = Convert.ToByte(info.CH_FLAG7 | BIT3);
            }
            else
            {
                info.CH_FLAG7 = Convert.ToByte(info.CH_FLAG7 & ~BIT3);
            }

            //20240312添加扰码
            //20241128扰码BIT4 置位生效
            if (model.Scrambler != null)
            {
                // The type's low four bits are ORed into the byte. IsScrambler then sets or clears
                // the enable bit separately, so type and switch are stored independently.
                info.Scrambler = (byte)(info.Scrambler|(model.Scrambler & 0x0f));//4+0位表示扰码类型
            }
            info.Scrambler=(byte)(model.IsScrambler ? info.Scrambler | BIT4 : info.Scrambler &(~BIT4));//只要保留了第5位 表示开扰码

            return info;
        }

        /// <summary>
        /// 根据配置中可设置的频率范围判断
        /// 是否在频率范围内，如果是，返回该频率区间的下标,否则返回-1
        /// </summary>
        /// <param name="currSetInfo"></param>
        /// <param name="Freq"></param>
        /// <returns></returns>
        public static int NewJudge_RxFreqRangID(NewProgramData currSetInfo, double Freq)
        {
            // Scales the frequency back to stored units, then tries bands 0 to 6 in order. It
            // returns the first index whose RX_LOFREQ..RX_HIFREQ range holds the value, both ends
            // included, and whose bit in RadioType.OPTION3 (masked with BitAry at that index) is
            // clear; a set bit disables the band. If index 6 also fails, the result is -1. For
            // example, 438.5 gives 43850000, which matches an enabled band from 40000000 to
            // 48000000.
            uint num = (uint)(Math.Round((Math.Round(Freq * 100000.0))));
            uint num2 = 0;
            while (true)
            {
                if (currSetInfo.commSetting.FreqRang[(int)num2].RX_HIFREQ >= num && num >= currSetInfo.commSetting.FreqRang[(int)num2].RX_LOFREQ && (currSetInfo.commSetting.RadioType.OPTION3 & BitAry[(int)num2]) == 0)
                {
                    break;
                }
                num2++;
                if (num2 > 6)
                {
                    return -1;
                }
            }
            return (int)num2;
        }

        /// <summary>
        /// 根据配置中可设置的频率范围判断是否在频率范围内
        /// </summary>
        /// <param name="currSetInfo"></param>
        /// <param name="Freq"></param>
        /// <returns></returns>
        public static object NewJudge_TxFreqRangID(NewProgramData currSetInfo, double Freq)
        {
            // Same search as the receive version, but with TX_LOFREQ/TX_HIFREQ and OPTION4. The
            // return type is object: a match returns the index boxed as uint and a miss returns -1
            // boxed as int, so callers convert with Convert.ToInt32, as Get_NewTxFrequencyString
            // does.
            uint num = (uint)(Math.Round((Math.Round(Freq * 100000.0))));
            uint num2 = 0;
            while (true)
            {
                if (currSetInfo.commSetting.FreqRang[(int)num2].TX_HIFREQ >= num && num >= currSetInfo.commSetting.FreqRang[(int)num2].TX_LOFREQ && (currSetInfo.commSetting.RadioType.OPTION4 & BitAry[(int)num2]) == 0)
                {
                    break;
                }
                num2++;
                if (num2 > 6)
                {
                    return -1;
                }
            }
            return num2;
        }

        public static double? Get_NewRxFrequencyString(NewProgramData currSetInfo, uint rxFrequency)
        {
            // Gives the display value only when it falls in an enabled receive band, and null
            // otherwise, so an out-of-range stored value shows as empty. 43850000 yields 438.5.
            double Rx = (rxFrequency / 100000.0);
            double? result;
            if (Convert.ToInt32(NewJudge_RxFreqRangID(currSetInfo, Rx)) == -1)
            {
                result = null;
            }
            else
            {
                result = Rx;
            }
            return result;
        }
        public static double? Get_NewTxFrequencyString(NewProgramData currSetInfo, uint txFrequency)
        {
            // Transmit counterpart, checked against the transmit bands and OPTION4.
            double Rx = (txFrequency / 100000.0);
            double? result;
            if (Convert.ToInt32(NewJudge_TxFreqRangID(currSetInfo, Rx)) == -1)
            {
                result = null;
            }
            else
            {
                result = Rx;
            }
            return result;
        }

        //subtone 字符串转hex code
        public static UInt16 GetSubCodeByStr(string subDataStr)
        {
            // Reads the three characters after the leading letter as octal, so "D023N" gives 19.
            // The hex text and parse that follow produce the same number, 0x13, which becomes the
            // stored code. The text must be at least four characters long, or Substring throws.
            return Convert.ToUInt16(Convert.ToInt32(Convert.ToInt32(subDataStr.Substring(1, 3), 8).ToString("X"), 16));
        }


        //根据接收解码类型得到解码的字符串
        public static string Get_NewDecodeSubaudioStr(NR40NewDataModel.StChanel currentChannel)
        {
            string text;

            // Type 0 in bits 0-1 of CH_FLAG3 shows "OFF" whatever code is stored.
            if ((currentChannel.CH_FLAG3 & 3) == 0)
            {
                text = "OFF";
            }
            else
            {
                int i = currentChannel.DecSubCode;
                if ((currentChannel.CH_FLAG3 & 3) > 1)
                {
                    // Digital codes keep the low nine bits (mask 511) and are printed in octal,
                    // padded to three digits: code 19 is octal 23 and is shown as "D023", then
                    // type 2 appends "N" and type 3 appends "I".
                    int num = Convert.ToInt32(Convert.ToString((int)(i & 511L), 8));
                    if ((currentChannel.CH_FLAG3 & 3) != 2)
                    {
                        text = "D" + string.Format("{0:D3}", num) + "I";
                    }
                    else
                    {
                        text = "D" + string.Format("{0:D3}", num) + "N";
                    }
                }
                else
                {
                    // Analog tones are stored in tenths, so 885 prints as "88.5". With the ###.0
                    // format, a code of 0 prints as ".0".
                    text = $"{(i / 10.0):###.0}";
                }
            }

            return text;
        }

        //根据发射编码类型得到编码的字符串
        public static string Get_NewEncodeSubaudioStr(NR40NewDataModel.StChanel currentChannel)
        {
            string text;

            // Works like Get_NewDecodeSubaudioStr, but reads the type from bits 0-1 of CH_FLAG4
            // and the value from EncSubCode.
            if ((currentChannel.CH_FLAG4 & 3) == 0)
            {
                text = "OFF";
            }
            else
            {
                int i = currentChannel.EncSubCode;
                if ((currentChannel.CH_FLAG4 & 3) > 1)
                {
                    int num = Convert.ToInt32(Convert.ToString((int)(i & 511L), 8));
                    if ((currentChannel.CH_FLAG4 & 3) != 2)
                    {
                        text = "D" + string.Format("{0:D3}", num) + "I";
                    }
                    else
                    {
                        text = "D" + string.Format("{0:D3}", num) + "N";
                    }
                }
                else
                {
                    text = $"{(i / 10.0):###.0}";
                }
            }

            return text;
        }


       

        public static string Get_DtmfIdText(byte[] TextId, int Sum)
        {
            byte[] numbArray = TextId;
            string text = "";
           
            int index = 0;
            do
            {
                // BitConverter.ToString writes each byte as two hex digits, high nibble first,
                // joined by dashes. E becomes *, F becomes #, and the dashes are removed. Bytes
                // 0x12, 0x3E, 0xF0 give "123*#0". Letters A to D stay as they are.
                text = BitConverter.ToString(numbArray, 0).Replace("E", "*").Replace("F", "#").Replace("-", "");
                index++;
            }
            while (index <= 4);

            // Sum cuts the text to the stored digit count, so the example above with Sum 5 returns
            // "123*#"; RTrim then drops trailing spaces.
            if (text.Length > Sum)
            {
                return Strings.RTrim(text.Substring(0, Sum));
            }
            else
            {
                return Strings.RTrim(text);
            }

        }


        /// <summary>
        /// Function 信道菜单状态检测
        /// </summary>
        /// <param name="CHNo">信道号</param>
        /// <param name="ArrayData">数据AX</param>
        /// <returns></returns>
        public static bool ChannelListStatus_Read(int CHNo, ref byte[] ArrayData)
        {
            // One mask per bit position, starting with bit 0.
            byte[] bDatax = new byte[8];
            bDatax[0] = 0x1;
            bDatax[1] = 0x2;
            bDatax[2] = 0x4;
            bDatax[3] = 0x8;
            bDatax[4] = 0x10;
            bDatax[5] = 0x20;
            bDatax[6] = 0x40;
            bDatax[7] = 0x80;
            // Each byte holds eight channels, lowest bit first, so channel 10 is byte 1 with mask
            // 0x04. A channel number past the end of the array throws IndexOutOfRangeException.
            int btCHNo = CHNo % 8;//算出余数
            int btCHPos = Convert.ToInt32(CHNo / 8);//算出下标
            // A clear bit returns true and a set bit returns false; ArrayData is only read, never
            // replaced.
            if ((ArrayData[btCHPos] & bDatax[btCHNo]) == 0x0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


    }
}

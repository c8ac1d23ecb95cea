/*
 * Maps one channel record of a binary image through ByteModel and ByteField attributes: each
 * mapped property gets a byte offset and length, and packed ones also get a bit slice inside that
 * span. Four layouts, numbered 0-3 by their last ByteModel argument, share a 64-byte record and
 * differ in record count, and the same numbers tag the four ChNum ByteFields. The Name and Str
 * companions, IsEdit, ErrorMessage, IsVFOCH, ChannelSheetIndex and InternalId have no ByteField
 * and so no byte position.
 */
using System;
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Every layout fits total = lead + count × 64 with lead = 2 + 2 × count: 6002 + 3000 × 64 =
    /// 198002, 8 + 3 × 64 = 200, 1026 + 512 × 64 = 33794 and 514 + 256 × 64 = 16898, so changing a
    /// count constant means changing its lead and total as well.
    /// </summary>
    [ByteModel(0, ByteOverallLen, 0, 2, 6002, 64, MaxCount, 0)]
    [ByteModel(0, VFOByteOverallLen,0,2,8,64,VFOMaxCount,1)]//VFO区域
    [ByteModel(0, RB48DByteOverallLen, 0, 2, 1026, 64, RB48DMaxCount, 2)]//RB48D
    [ByteModel(0, RT81SByteOverallLen, 0, 2, 514, 64, RT81SMaxCount, 3)]//RT81S
    public class HD2_Channel
    {
        /// <summary>
        /// POS101的
        /// </summary>
        public const int MaxCount = 3000;

        public const int VFOMaxCount = 3;

        public const int RB48DMaxCount = 512;
        public const int RT81SMaxCount = 256;

        /// <summary>
        /// POS101的
        /// </summary>
        public const int ByteOverallLen = 198002;
        public const int VFOByteOverallLen = 200;
        public const int RB48DByteOverallLen = 33794;
        public const int RT81SByteOverallLen = 16898;


        public string Index { get; set; }
        /// <summary>
        /// ChNum reads 2 bytes at offset 2 in every layout, and each of its ByteFields carries the
        /// index and sheetAmount of one ByteModel, so those index values and counts must stay in
        /// step when a layout is added or resized.
        /// </summary>
        [ByteField(isSheetNum: true, offSet: 2, length: 2, sheetAmount: MaxCount,index:0)]
        [ByteField(isSheetNum: true, offSet: 2, length: 2, sheetAmount: VFOMaxCount, index: 1)]
        [ByteField(isSheetNum: true, offSet: 2, length: 2, sheetAmount: RB48DMaxCount, index: 2)]
        [ByteField(isSheetNum: true, offSet: 2, length: 2, sheetAmount: RT81SMaxCount, index: 3)]
        public int? ChNum { get; set; }
        public string ChNumStr { get; set; }

        public bool ChannelStatus { get; set; } = false;
        /// <summary>
        /// ChannelSheetName reads 14 ASCII bytes from offset 0, so bytes 0-13 hold the name and the
        /// packed settings start at 14.
        /// </summary>
        [ByteField(0, 14, EncodingType.ASCII)]
        public string ChannelSheetName { get; set; }
        //【CHANNEL PROPERTY】CHANNEL_TYPE=0 DIGITAL=1  ANALOG=2 TYPE_SR12=3
        [ByteField(offSet: 14, length: 1, trimStart: 4, trimLength: 4, encoding: EncodingType.UTF8)]
        public int? ChannelMode { get; set; }
        /// <summary>
        /// Byte 14 is split 4/1/3: ChannelMode in slice 4-7, LoneWorker at bit 3 and ChannelPro in
        /// bits 0-2, so ChannelPro tops out at 7.
        /// </summary>
        public string ChannelModeName { get; set; }

        /// <summary>
        /// 【LONE WORKER MODULE】OFF，ON
        /// </summary>
        [ByteField(offSet: 14, length: 1, trimStart: 3, trimLength: 1, encoding: EncodingType.UTF8)]
        public bool LoneWorker { get; set; }
        public string LoneWorkerName { get; set; }

        //COMMON
        [ByteField(offSet: 14, length: 1, trimStart: 0, trimLength: 3, encoding: EncodingType.UTF8)]
        public int? ChannelPro { get; set; } = 0;
        public string ChannelProName { get; set; }

        //【BANDWIDTH】12.5KHz=0 7.5KHz=1

        [ByteField(offSet: 15, length: 1, trimStart: 0, trimLength: 2, encoding: EncodingType.UTF8)]
        public int? BandWidth { get; set; }
        /// <summary>
        /// Byte 15 is fully used: BandWidth 0-1, ChPower 2-3, TailElimination 4-5, BandWidthFixed 6
        /// and PowerFixed 7. Each 2-bit slice holds 0-3, which fits the four listed power and tail
        /// values.
        /// </summary>
        public string BandWidthName { get; set; }

        //【BANDWIDTH FIXED】OFF：可以在频道模式中通过按键修改频宽，ON：不可以频道模式中修改频宽
        [ByteField(offSet: 15, length: 1, trimStart: 6, trimLength: 1, encoding: EncodingType.UTF8)]
        public bool BandWidthFixed { get; set; }
        public string BandWidthFixedName { get; set; }

        //【POWER OPTION】OFF：可以在频道模式中通过按键修改发射功率，ON：不可以详 频道模式中修改功率
        [ByteField(offSet: 15, length: 1, trimStart: 7, trimLength: 1, encoding: EncodingType.UTF8)]
        public bool PowerFixed { get; set; }
        public string PowerFixedName { get; set; }

        //【OUTPUT POWER】LOW: 0.5w = 0 , MID:1w =1 ,HIGH :5w =2 ,TURBO:25w =3
        [ByteField(offSet: 15, length: 1, trimStart: 2, trimLength: 2, encoding: EncodingType.UTF8)]
        public int? ChPower { get; set; }

        //CommonField
        public int? ChannelPower { get; set; }
        /// <summary>
        /// ChannelPower has no ByteField, unlike ChPower, which holds the 2-bit value from byte 15.
        /// </summary>
        public string ChannelPowerName { get; set; }




        //【TAIL ELIMINATION】OFF = 0 TYPE_1=1 TYPE_2=2 TYPE_3=3
        [ByteField(offSet: 15, length: 1, trimStart: 4, trimLength: 2, encoding: EncodingType.UTF8)]
        public int? TailElimination { get; set; } = 0;
        public string TailEliminationName { get; set; }




        //SCN file takes this column as RX

        //【RECEIVE FREQ】
        [ByteField(offSet: 16, length: 4)]

        public double? ReciverFre { get; set; }
        /// <summary>
        /// ReciverFre and LaunchFre take 4 bytes each at offsets 16 and 20, straight after the
        /// packed bytes 14-15.
        /// </summary>
        public string ReciverFreStr { get; set; }

        //【LAUNCH FREQ】
        [ByteField(offSet: 20, length: 4)]

        public double? LaunchFre { get; set; }
        public string LaunchFreStr { get; set; }

        //接收亚音
        [ByteField(offSet: 24, length: 2, trimStart: 13, trimLength: 1)]
        public int? ReciverTypeCode { get; set; } = 0;
        /// <summary>
        /// Offsets 24-25 form a 16-bit word: RxValue in bits 0-11 (0-4095), ReciverTypeCode at bit
        /// 13 and ReciverValueType in bits 14-15; bit 12 has no property.
        /// </summary>
        public string ReciverTypeCodeName { get; set; }

        //接收类型
        [ByteField(offSet: 24, length: 2, trimStart: 14, trimLength: 2)]

        public int? ReciverValueType { get; set; }
        public string ReciverValueTypeName { get; set; }

        /// <summary>
        /// SquelchLevel takes all of byte 26, between the two 16-bit words at 24 and 27.
        /// </summary>
        [ByteField(offSet: 26, length: 1)]
        public int? SquelchLevel { get; set; } = 4;
        public string SquelchLevelName { get; set; }


        [ByteField(offSet: 27, length: 2, trimStart: 13, trimLength: 1)]
        public int? LaunchTypeCode { get; set; } = 0;
        /// <summary>
        /// Offsets 27-28 use the same 12/1/2 split for TxValue, LaunchTypeCode and LaunchValueType.
        /// </summary>
        public string LaunchTypeCodeName { get; set; }
        [ByteField(offSet: 27, length: 2, trimStart: 14, trimLength: 2)]
        public int? LaunchValueType { get; set; } = 0;
        public string LaunchValueTypeName { get; set; }

        //CommonField
        public string ReciverValueIndex { get; set; }
        /// <summary>
        /// ReciverValue, ReciverValueIndex and their Name have no byte position; only RxValue,
        /// below, is read from the word at 24.
        /// </summary>
        public string ReciverValueIndexName { get; set; }
        public int? ReciverValue { get; set; }
        [ByteField(offSet: 24, length: 2, trimStart: 0, trimLength: 12)]
        public int? RxValue { get; set; } = 0;


        //CommonField
        public string LaunchValueIndex { get; set; }
        public string LaunchValueIndexName { get; set; }
        public int? LaunchValue { get; set; }
        [ByteField(offSet: 27, length: 2, trimStart: 0, trimLength: 12)]
        public int? TxValue { get; set; } = 0;

        //【LAUNCH PERMISSIONS】NORMOL=0 ,CAN_NOT_LAUNCH=1 ,AUTHORIZED_=2
        [ByteField(offSet: 29, length: 1, trimStart: 6, trimLength: 2, encoding: EncodingType.UTF8)]
        public int? LaunchPermissions { get; set; } = 0;
        /// <summary>
        /// Byte 29 splits into LaunchTime in bits 0-5 and LaunchPermissions in bits 6-7 (0-3).
        /// </summary>
        public string LaunchPermissionsName { get; set; }


        //【LAUNCH TIME】OFF，5-100s
        [ByteField(offSet: 29, length: 1, trimStart: 0, trimLength: 6, encoding: EncodingType.UTF8)]
        public int? LaunchTime { get; set; } = 10;
        public string LaunchTimeName { get; set; }


        //【DTMF ENABLE】OFF ON
        [ByteField(offSet: 30, length: 1, trimStart: 1, trimLength: 1, encoding: EncodingType.UTF8)]
        public int? DTMFEnable { get; set; } = 0;
        /// <summary>
        /// Byte 30 is fully packed: OneHalfPower 0, DTMFEnable 1, GPS 2, offline/reversal 3-4
        /// (0-3), scramble 5, companding 6 and VOX 7.
        /// </summary>
        public string DTMFEnableName { get; set; }


        //【ONE-HALF POWER】OFF ON
        [ByteField(offSet: 30, length: 1, trimStart: 0, trimLength: 1, encoding: EncodingType.UTF8)]
        public bool OneHalfPower { get; set; }
        public string OneHalfPowerName { get; set; }


        //【GPS ENABLE】OFF ON
        [ByteField(offSet: 30, length: 1, trimStart: 2, trimLength: 1, encoding: EncodingType.UTF8)]
        public bool IsGpsEnable { get; set; }
        public string IsGpsEnableName { get; set; }

        //【OFFLINE REVERSAL】OFF = 0 REVERSAL=1 SELFTEST_IN_RX_MODE=2

        [ByteField(offSet: 30, length: 1, trimStart: 3, trimLength: 2, encoding: EncodingType.UTF8)]
        public int? IsOffline_ReversalEnable { get; set; } = 0;
        public string IsOffline_ReversalEnableName { get; set; }

        //【REPEATER TALKAROUND】OFF，ON
        public bool IsRepeaterTalkaround { get; set; }
        /// <summary>
        /// IsRepeaterTalkaround has no ByteField, so it has no byte in the record.
        /// </summary>
        public string IsRepeaterTalkaroundName { get; set; }

        //【SCRAMBLE ENABLE】OFF ON
        [ByteField(offSet: 30, length: 1, trimStart: 5, trimLength: 1, encoding: EncodingType.UTF8)]
        public bool IsScrambleEnable { get; set; }
        public string IsScrambleEnableName { get; set; }

        //【COMPANDING ENABLE】OFF ON
        [ByteField(offSet: 30, length: 1, trimStart: 6, trimLength: 1, encoding: EncodingType.UTF8)]
        public bool IsCompandingEnable { get; set; } = false;
        public string IsCompandingEnableName { get; set; }

        //【VOX ENABLE】OFF ON
        [ByteField(offSet: 30, length: 1, trimStart: 7, trimLength: 1, encoding: EncodingType.UTF8)]
        public bool IsVoxEnable { get; set; } = false;
        public string IsVoxEnableName { get; set; }

        //【CHANNEL SPACING】12.5KHz = 0 10.0 KHz = 1 6.25=2 5.0 KHz = 3 2.5 KHz = 4  VFO专用
        [ByteField(offSet: 31, length: 1, trimStart: 4, trimLength: 4, encoding: EncodingType.UTF8)]
        public int? VFOChFreStep { get; set; }
        /// <summary>
        /// Byte 31 holds VFOChFreStep in bits 4-7 and VoxLevel in bits 0-3.
        /// </summary>
        public string VFOChFreStepName { get; set; }

        //【VOX LEVEL】0-5
        [ByteField(offSet: 31, length: 1, trimStart: 0, trimLength: 4, encoding: EncodingType.UTF8)]
        public int? VoxLevel { get; set; } = 2;
        public string VoxLevelName { get; set; }



        //【AUTO-SCAN】OFF，ON
        [ByteField(offSet: 32, length: 1, trimStart: 7, trimLength: 1, encoding: EncodingType.UTF8)]
        public bool Auto_Scan { get; set; } = false;
        public string Auto_ScanName { get; set; }



        //【SCAN SYSTEM】SYSTEM1-7 SYSTEM1-7
        [ByteField(offSet: 32, length: 1, trimStart: 0, trimLength: 7, encoding: EncodingType.UTF8)]
        public int? Scan_System { get; set; } = 127;
        /// <summary>
        /// The Scan_System default of 127 sets all seven bits of its slice (0b1111111), and
        /// Auto_Scan takes the remaining bit 7 of byte 32.
        /// </summary>
        public string Scan_SystemName { get; set; }





        //【EMERGENCY SYSTEM】SYSTEM_0 SYSTEM1-7
        [ByteField(offSet: 33, length: 1)]

        public int? Emer_System { get; set; } = 0;
        /// <summary>
        /// Emer_System takes the whole of byte 33 rather than a slice.
        /// </summary>
        public string Emer_SystemName { get; set; }


        //【PTT ID TYPE】
        [ByteField(offSet: 34, length: 1, trimStart: 4, trimLength: 2, encoding: EncodingType.UTF8)]
        public int? PTTIdType { get; set; } = 0;
        public string PTTIdTypeName { get; set; }


        //【DTMF SYSTEM】SYSTEM1-7
        [ByteField(offSet: 34, length: 1, trimStart: 0, trimLength: 4, encoding: EncodingType.UTF8)]
        public int? DTMF_System { get; set; } = 0;
        /// <summary>
        /// Byte 34 holds DTMF_System in bits 0-3 and PTTIdType in bits 4-5; bits 6-7 have no
        /// property.
        /// </summary>
        public string DTMF_SystemName { get; set; }


        //【DTMF CALL ID】
        [ByteField(offSet: 35, length: 2)]
        public string DTMFCallId { get; set; }





        //【WORKING MODE】Normal/Switch
        [ByteField(offSet: 37, length: 1, trimStart: 5, trimLength: 3, encoding: EncodingType.UTF8)]
        public int? DMRWrokingMode { get; set; } = 0;
        /// <summary>
        /// Byte 37 packs ColorCode in bits 0-3 (default 1), Slot at bit 4 and DMRWrokingMode in
        /// bits 5-7.
        /// </summary>
        public string DMRWrokingModeName { get; set; }


        //Slot
        [ByteField(offSet: 37, length: 1, trimStart: 4, trimLength: 1, encoding: EncodingType.UTF8)]
        public int? Slot { get; set; } = 0;
        public string SlotName { get; set; }

        //CCode(COLOR CODE)
        [ByteField(offSet: 37, length: 1, trimStart: 0, trimLength: 4, encoding: EncodingType.UTF8)]
        public int? ColorCode { get; set; } = 1;
        public string ColorCodeName { get; set; }


        //(RX_GROUP)
        [ByteField(offSet: 38, length: 1)]
        public int? RxGroup { get; set; } = 0;
        /// <summary>
        /// RxGroup takes all of byte 38, so it spans 0-255.
        /// </summary>
        public string RxGroupName { get; set; }


        //(SFR)
        [ByteField(offSet: 39, length: 3, trimStart: 21, trimLength: 1)]

        public int? SFR { get; set; } = 0;
        public string SFRName { get; set; }

        //【TX CONTACT TYPE】Group/Private/All
        //0-2
        [ByteField(offSet: 39, length: 3, trimStart: 19, trimLength: 1)]

        public int? TxContactType { get; set; } = 0;
        
        //the types have the contact
        public string TxContactTypeName { get; set; }

        
        /// <summary>
        /// Offsets 39-41 form a 24-bit group: TxContact in bits 0-18, TxContactType at 19,
        /// IsValidTxContact at 20 and SFR at 21; bits 22-23 have no property. A 19-bit slice holds
        /// at most 524287.
        /// </summary>
        [ByteField(offSet: 39, length: 3, trimLength: 19, trimStart: 0)]

        public int? TxContact { get; set; } = 0;
        public string TxContactName { get; set; }
        [ByteField(offSet: 39, length: 3, trimStart: 20, trimLength: 1)]

        public bool IsValidTxContact { get; set; } = false;

        /// <summary>
        /// TxAddrBookContact and its Name have no ByteField and are not part of the record bytes.
        /// </summary>
        public string TxAddrBookContactName { get; set; }
        public int? TxAddrBookContact { get; set; }



        //【RADIO ID】自定义列表中所选的RadioID
        [ByteField(offSet: 42, length: 1)]

        public int? RadioId { get; set; } = 1;
        public string RadioIdName { get; set; }



        //【ENCRYPTION ON/OFF】OFF ON
        [ByteField(offSet: 43, length: 1, trimStart: 4, trimLength: 1, encoding: EncodingType.UTF8)]

        public bool EncryptSwitch { get; set; } = false;
        public string EncryptSwitchName { get; set; }


        /// <summary>
        /// Byte 43 holds EncryptType in bits 0-3, EncryptSwitch at bit 4 and Reserve_43 in bits
        /// 5-7, so every bit of the byte has a property.
        /// </summary>
        [ByteField(offSet: 43, length: 1, trimStart: 5, trimLength: 3, encoding: EncodingType.UTF8)]

        public int? Reserve_43 { get; set; } = 0;

        //【ENCRYPTION TYPE】NORMOL=0 BASIC=1 ENHANCED=2 ECLIPSE=3
        [ByteField(offSet: 43, length: 1, trimStart: 0, trimLength: 4, encoding: EncodingType.UTF8)]

        public int? EncryptType { get; set; } = 1;
        public string EncryptTypeName { get; set; }

        //【ENCRYPTION KEY】0-999
        [ByteField(offSet: 44, length: 2)]

        public int? EncryptKey { get; set; } = 0;
        /// <summary>
        /// EncryptKey reads 2 bytes at offset 44, room for 0-65535.
        /// </summary>
        public string EncryptKeyName { get; set; }


        //【STEP】10/12.5/20/25/30/50/100/125/200KHz AUTO
        [ByteField(offSet: 46, length: 1)]

        public int? StepIndex { get; set; } = 0;
        public string StepIndexName { get; set; }


        //【SHIFT DIRECTION】OFF=0,+=1,-=2 同样也是addmode
        [ByteField(offSet: 47, length: 1, trimStart: 0, trimLength: 2, encoding: EncodingType.UTF8)]

        public int? ShiftUpDir { get; set; } = 0;
        /// <summary>
        /// ShiftUpDir uses bits 0-1 of byte 47. The same byte also carries the flags at bits 2-6
        /// declared further down, and bit 7 has no property.
        /// </summary>
        public string ShiftUpDirName { get; set; }


        //【SHIFT FREQUENCY】0-199.95 MHz
        [ByteField(offSet: 48, length: 4)]

        public double? ShiftFreq { get; set; }
        /// <summary>
        /// ShiftFreq takes 4 bytes at offset 48, the last field before the GPS group at 52.
        /// </summary>
        public string ShiftFreqStr { get; set; }







        //【GPS CALL】IM TALK
        public string GpsCallName { get; set; }

        //【REPORT TX TIME】OFF ON
        [ByteField(offSet: 47, length: 1, trimStart: 6, trimLength: 1, encoding: EncodingType.UTF8)]

        public bool TxGPSInfo { get; set; } = false;
        public string TxGPSInfoName { get; set; }

        //【REPORT RX TIME】OFF ON
        [ByteField(offSet: 47, length: 1, trimStart: 5, trimLength: 1, encoding: EncodingType.UTF8)]

        public bool RxGPSInfo { get; set; } = false;
        public string RxGPSInfoName { get; set; }
       
        [ByteField(offSet: 47, length: 1, trimStart: 4, trimLength: 1, encoding: EncodingType.UTF8)]

        public bool MixedEnable { get; set; } = false;
        public string MixedEnableName { get; set; }

        [ByteField(offSet: 47, length: 1, trimStart: 3, trimLength: 1, encoding: EncodingType.UTF8)]

        public bool RxAllPrivateCall { get; set; } = false;
        public string RxAllPrivateCallName { get; set; }

        [ByteField(offSet: 47, length: 1, trimStart: 2, trimLength: 1, encoding: EncodingType.UTF8)]

        public bool RxAllColorCode { get; set; } = false;
        public string RxAllColorCodeName { get; set; }








        //【GPS CALLTYPE】GROUP1 PRIVATE1 ALL1
        //0-2
        [ByteField(offSet: 52, length: 3, trimStart: 20, trimLength: 2)]

        public int? GpsCallType { get; set; } = 0;
        /// <summary>
        /// Offsets 52, 56 and 59 each hold a 24-bit group split the same way: contact in bits 0-18,
        /// contact type at bit 19 and call type in bits 20-21 (0-3), with bits 22-23 unmapped.
        /// </summary>
        public string GPSContactTypeName { get; set; }


        [ByteField(offSet: 52, length: 3, trimStart: 19, trimLength: 1)]

        public int? GPSContactType { get; set; }

        [ByteField(offSet: 52, length: 3, trimStart: 0, trimLength: 19)]

        public int? GpsContact { get; set; }
        public string GpsContactName { get; set; }




        //【GPS INFO TX TIME】5-30S
        [ByteField(offSet: 55, length: 1)]

        public int? GpsInfoTxInterval { get; set; } = 0;
        /// <summary>
        /// GpsInfoTxInterval uses all of byte 55, the gap between the 24-bit groups at 52 and 56.
        /// </summary>
        public string GpsInfoTxIntervalName { get; set; }

        //【STUN RX CALL TYPE】
        [ByteField(offSet: 56, length: 3, trimStart: 20, trimLength: 2)]

        public int? StunRXCallType { get; set; } = 0;
        public string StunRXCallTypeName { get; set; }
        public string StunRXCallName { get; set; }



        //【STUN RX CONTACT TYPE】
        [ByteField(offSet: 56, length: 3, trimStart: 19, trimLength: 1)]

        public int? StunRXContactType { get; set; } = 0;
        public string StunRXContactTypeName { get; set; }

        //【STUN RX CONTACT】
        //0-2
        [ByteField(offSet: 56, length: 3, trimStart: 0, trimLength: 19)]

        public int? StunRXContact { get; set; }
        public string StunRXContactName { get; set; }

        //【WAKE UP CALL TYPE】
        //0-2
        [ByteField(offSet: 59, length: 3, trimStart: 20, trimLength: 2)]

        public int? WakeUpCallType { get; set; } = 0;
        public string WakeUpCallTypeName { get; set; }
        public string WakeUpCallName { get; set; }

        //【WAKE UP CONTACT TYPE】
        //0-2
        [ByteField(offSet: 59, length: 3, trimStart: 19, trimLength: 1)]

        public int? WakeUpContactType { get; set; } = 0;
        public string WakeUpContactTypeName { get; set; }

        //【WAKE UP CONTACT】
        [ByteField(offSet: 59, length: 3, trimStart: 0, trimLength: 19)]

        public int? WakeUpContact { get; set; }
        public string WakeUpContactName { get; set; }

        //【TOT PRE-ALERT TIME】

        [ByteField(offSet: 62, length: 1)]

        public int? TOTPreAlertTime { get; set; } = 5;
        public string TOTPreAlertTimeName { get; set; }

        //【TOT REKEY TIME】
        //10-250s

        [ByteField(offSet: 63, length: 1)]

        public int? TOTRekeyTime { get; set; } = 0;
        /// <summary>
        /// TOTPreAlertTime at 62 and TOTRekeyTime at 63 are whole single bytes, and 63 is the last
        /// of the 64 record bytes.
        /// </summary>
        public string TOTRekeyTimeName { get; set; }





        #region 添加的字段

        public bool IsEdit { get; set; } = false;
        public string ErrorMessage { get; set; }


        public bool IsVFOCH { get; set; } = false;
        /// <summary>
        /// ChannelSheetIndex is declared as a field, not a property, unlike the rest of the class.
        /// InternalId below gets a fresh Guid per instance and has no ByteField, so two channels
        /// built from identical bytes still differ in it.
        /// </summary>
        public int? ChannelSheetIndex = 0;

        //内部ID 跟展示没有关系
        public Guid InternalId { get; set; } = Guid.NewGuid();
        #endregion



    }
}

/*
 * Maps one alarm record of a binary image: each ByteField gives a property a byte offset and
 * length, plus a bit slice for packed settings. The Name, edit and error properties have no
 * ByteField and sit beside the bytes. The ByteModel numbers satisfy 18 + 8 × 30 = 258, so eight
 * 30-byte records follow an 18-byte lead, and 18 = 2 + 8 × 2.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    [ByteModel(0, ByteOverallLen, 0, 2, 18, 30, MaxCount)]
    public class HD2_Alarm
    {
        public const int MaxCount = 8;
        /// <summary>
        ///  1个Bank 8个  BANK2 258
        /// </summary>

        public const int ByteOverallLen = 258;

        #region MyRegion

        public string Index { get; set; }

        /// <summary>
        /// AlarmNum is flagged as the sheet number, read from 2 bytes at offset 2, with sheetAmount
        /// tied to MaxCount (8).
        /// </summary>
        [ByteField(isSheetNum:true,offSet:2, length:2, sheetAmount:MaxCount)]
        public int? AlarmNum { get; set; }
        #region 做一个跳转的类型名称

        //【ALARM ON/OFF】
        public bool AlarmStatus { get; set; } = false;
        public string AlarmStatusName { get; set; }

        //【ALARM TYPE】Type1-4
        [ByteField(offSet: 14, length: 1, trimStart: 4, trimLength: 4, encoding: EncodingType.UTF8)]

        public int? AlarmType { get; set; } = 1;
        /// <summary>
        /// AlarmType above and AlarmMode below share byte 14, taking slices 4-7 and 0-3, so each
        /// holds 0-15 and neither overlaps the other.
        /// </summary>
        public string AlarmTypeName { get; set; }

        //【ALARM MODE】LOCAL_TX=0,LOCAL=1,RECV_PC=2,INCALL_TX=3,TX=4,RX=5,N/C=6
        [ByteField(offSet: 14, length: 1, trimStart: 0, trimLength: 4, encoding: EncodingType.UTF8)]
        public int? AlarmMode { get; set; } = 0;
        public string AlarmModeName { get; set; }

        //【ALARM REVERT CHANNEL】
        [ByteField(offSet:15, length:2)]
        public int? AlarmRevertCh { get; set; } = 65535;
        /// <summary>
        /// The revert channel default 65535 is the largest value the 2-byte field at offset 15 can
        /// hold.
        /// </summary>
        public string AlarmRevertChName { get; set; }

        //【ALARM TONE MODE】
        //POS101: MODE_1=0, MODE_2=1, MODE_3=2, MODE_4=3, TOMODE_5=4,//MODE_6=5
        [ByteField(offSet:17, length:1,trimStart: 4, trimLength: 2, encoding: EncodingType.UTF8)]
        public int? AlarmToneMode { get; set; } = 1;
        /// <summary>
        /// Byte 17 is shared: tone mode sits in slice 4-5 (0-3), BackgroundTx at bit 6 and
        /// LocalAlarm at bit 7; bits 0-3 have no property.
        /// </summary>
        public string AlarmToneModeName { get; set; }


        //【LOCAL ALARM】
        [ByteField(offSet: 17, length: 1, trimStart: 7, trimLength: 1, encoding: EncodingType.UTF8)]
        public bool LocalAlarm { get; set; }
        public string LocalAlarmName { get; set; }

        //【BACKGROUND TX】
        [ByteField(offSet: 17, length: 1, trimStart: 6, trimLength: 1, encoding: EncodingType.UTF8)]
        public bool BackgroundTx { get; set; }
        public string BackgroundTxName { get; set; }



        //【ALARM DURATION】
        //0:1s,1:3s,2:5s,3:8s,4:10s,5-2-5s
        [ByteField(offSet:18, length:1, trimStart: 4, trimLength: 4, encoding: EncodingType.UTF8)]

        public int? AlarmDuration { get; set; } = 0;
        /// <summary>
        /// Byte 18 packs duration in slice 4-7 and cycle in slice 0-3, and byte 19 does the same
        /// for MIC time and interval.
        /// </summary>
        public string AlarmDurationName { get; set; }

        //【ALARM CYCLE】
        [ByteField(offSet: 18, length: 1, trimStart: 0, trimLength: 4, encoding: EncodingType.UTF8)]

        public int? AlarmCycle { get; set; } = 0;
        public string AlarmCycleName { get; set; }

        //【ALARM MIC TIME】
        //0-20s
        [ByteField(offSet: 19, length: 1, trimStart: 4, trimLength: 4, encoding: EncodingType.UTF8)]

        public int? AlarmMICTime { get; set; } = 5;
        public string AlarmMICTimeName { get; set; }

        //【ALARM INTERVAL】
        //0-20s
        [ByteField(offSet: 19, length: 1, trimStart: 0, trimLength: 4, encoding: EncodingType.UTF8)]

        public int? AlarmInterval { get; set; } = 0;
        public string AlarmIntervalName { get; set; }


        /// <summary>
        /// AlarmId takes 8 raw bytes at offset 20, ending at byte 27, the last mapped byte of the
        /// 30-byte record.
        /// </summary>
        [ByteField(offSet:20, length:8)]
        public byte[] AlarmId { get; set; }

        #endregion
        #endregion

        public bool IsEdit { get; set; } = false;

        public string ErrorMessage { get; set; }

        [ByteField(0, 14, EncodingType.ASCII)]
        public string AlarmSheetName { get; set; } = string.Empty;

        public int? AlarmSheetIndex { get; set; } = 0;
    }

}

/*
 * Holds one radio channel as numeric values marked with ByteModel and ByteField attributes, each
 * paired with unmarked string properties for display and editing. The attribute arguments put
 * several values under one shared first argument: 14 holds bandwidth, power and tail settings; 28
 * holds the TOT pair; 29 holds the scramble group; 23 and 26 hold the receive and transmit tone
 * words. Plain properties such as the Name and Str strings, IsEdit and ErrorMessage carry no
 * attribute, so only the marked members take part in that mapping.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;
using System;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 通道数据
    /// </summary>
    [ByteModel(0, 0x2102, 0, 0x2, 514, 0x1f, 256, 0)]
    [ByteModel(0, 0x0044, 0x0000, 0x0002, 6, 0x1f, 0x0003, 0x0001)]
    public class SYVENEX5_Channel
    {
        /// <summary>
        /// Index has no ByteField. ChNum below carries two, with arguments (256, 0) and (3, 1);
        /// these match the seventh and last arguments of the first and second ByteModel attributes
        /// on the class.
        /// </summary>
        public String Index { get; set; }
        /// <summary>
        /// 通道号
        /// </summary>
        [ByteField(true, 2, 2, 256, 0)]
        [ByteField(true, 2, 2, 3, 1)]
        public int? ChNum { get; set; }
        /// <summary>
        /// 通道格式化字符串
        /// </summary>
        public string ChNumStr { get; set; }
        /// <summary>
        /// 通道状态
        /// </summary>
        public bool ChannelStatus { get; set; }
        /// <summary>
        /// 通道序号下标：通过该下表获取设备信频率电平等（此处为15个字节）此处32个通道
        /// </summary>
        public int? ChannelSheetIndex = 0;

        /// <summary>
        /// 通道名称 字节大小：14
        /// </summary>
        [ByteField(0, 14, EncodingType.UTF8)]
        public string ChannelSheetName { get; set; }


        /// <summary>
        /// 带宽: 0=12.5k,1=20k, 2=25k
        /// </summary>
        [ByteField(14, 1, 0, 2, EncodingType.UTF8)]
        public int? BandWidth { get; set; } = 3;
        public String BandWidthName { get; set; }

        /// <summary>
        /// Under first argument 14, the third and fourth argument pairs follow one another without
        /// overlap: BandWidth (0,2), ChannelPower (2,2), TailElimination (4,2), this flag (6,1) and
        /// PowerFixed (7,1). Widening any one of them would run into its neighbour.
        /// </summary>
        [ByteField(14, 1, 6, 1, EncodingType.UTF8)]
        public Boolean BandWidthFixed { get; set; }
        public String BandWidthFixedName { get; set; }

        /// <summary>
        /// 通道功率. 0=Pass..1=Low,2=High
        /// </summary>
        [ByteField(14, 1, 2, 2, EncodingType.UTF8)]
        public int? ChannelPower { get; set; } = 2;
        public string ChannelPowerName { get; set; }

        [ByteField(14, 1, 7, 1, EncodingType.UTF8)]
        public Boolean PowerFixed { get; set; }
        public String PowerFixedName { get; set; }

        /// <summary>
        /// 尾音设置(下拉选择框)(0=取消,1=远程)
        /// </summary>
        [ByteField(14, 1, 4, 2, EncodingType.UTF8)]
        public int? TailElimination { get; set; } = 0;
        public string TailEliminationName { get; set; }

        /// <summary>
        /// LTR
        /// </summary>
        [ByteField(15, 4)]
        public double? ReciverFre { get; set; } = 400.0;
        /// <summary>
        /// GMRSFreFixed defaults to false and carries no ByteField, so it is not part of the
        /// attribute mapping.
        /// </summary>
        public bool GMRSFreFixed { get; set; } = false;
        public String ReciverFreStr { get; set; }

        /// <summary>
        /// By their (offset, length) pairs, ReciverFre (15,4) and LaunchFre (19,4) sit back to back
        /// and end just before 23, where the receive tone word begins.
        /// </summary>
        [ByteField(19, 4)]
        public double? LaunchFre { get; set; } = 400.0;
        public String LaunchFreStr { get; set; }


        /// <summary>
        /// TOT 字节大小：1
        /// </summary>
        [ByteField(28, 1, 6, 2, EncodingType.UTF8)]
        public int? LaunchPermissions { get; set; } = 0;
        public string LaunchPermissionsName { get; set; }


        /// <summary>
        /// TOT时间,[-1-36] 步长5s 单位s 字节大小：1
        /// </summary>
        [ByteField(28, 1, 0, 6, EncodingType.UTF8)]
        public int? LaunchTime { get; set; } = 36;
        /// <summary>
        /// LaunchTime (0,6) and LaunchPermissions (6,2) split first argument 28 between them, so
        /// LaunchTime's pair leaves room for only six positions.
        /// </summary>
        public string LaunchTimeName { get; set; }

        /// <summary>
        /// TOT通道优先
        /// </summary>
        [ByteField(29, 1, 6, 2, EncodingType.UTF8)]
        public int? IsOffline_ReversalEnable { get; set; } = 0;
        public string IsOffline_ReversalEnableName { get; set; }

        /// <summary>
        /// 是否开启加密
        /// </summary>
        [ByteField(29, 1, 4, 1, EncodingType.UTF8)]
        public bool IsScrambleEnable { get; set; }
        public string IsScrambleEnableName { get; set; }

        /// <summary>
        /// 下拉值，扰码模式。
        /// </summary>
        [ByteField(29, 1, 0, 4, EncodingType.UTF8)]
        public int? ScrambleFreq { get; set; } = 0xff;
        /// <summary>
        /// First argument 29 is split by ScrambleFreq (0,4), IsScrambleEnable (4,1),
        /// IsCompandingEnable (5,1) and IsOffline_ReversalEnable (6,2).
        /// </summary>
        public string ScrambleFreqName { get; set; }

        /// <summary>
        /// 是否开启压扩功能
        /// </summary>
        [ByteField(29, 1, 5, 1, EncodingType.UTF8)]
        public bool IsCompandingEnable { get; set; } = false;
        public string IsCompandingEnableName { get; set; }

        /// <summary>
        /// 播放的类型, 0=CT, 1=DT&amp;CT., 2=DT
        /// </summary>
        [ByteField(23, 2, 13, 1, false)]
        public int? ReciverTypeCode { get; set; } = 0;
        public string ReciverTypeCodeName { get; set; }

        /// <summary>
        /// 播放的静噪, 0=禁用, 1=CT, 2=DTC.DTCS, 3=DTCI, 4=ADTC.
        /// </summary>
        [ByteField(23, 2, 14, 2, false)]
        public int? ReciverValueType { get; set; }
        public string ReciverValueTypeName { get; set; }

        public string ReciverHighValue { get; set; }

        public string ReciverLowValue { get; set; }

        /// <summary>
        /// 静噪等级, 0~9. 默认必须是4.
        /// </summary>
        [ByteField(25, 1)]
        public int? SquelchLevel { get; set; } = 4;
        public string SquelchLevelName { get; set; }

        /// <summary>
        /// 发射的类型, 0=CT, 1=DT&amp;CT., 2=DT
        /// </summary>
        [ByteField(26, 2, 13, 1, false)]
        public int? LaunchTypeCode { get; set; } = 0;
        public string LaunchTypeCodeName { get; set; }

        /// <summary>
        /// 发射的静噪, 0=禁用, 1=CT, 2=DTC.DTCS, 3=DTCI, 4=ADTC.
        /// </summary>
        [ByteField(26, 2, 14, 2, false)]
        public int? LaunchValueType { get; set; }
        public string LaunchValueTypeName { get; set; }
        public int? LaunchHighValue { get; set; }
        public int? LaunchLowValue { get; set; }

        /// <summary>
        /// 播放的静噪val, 0 - 50.
        /// </summary> 
        public string ReciverValueIndexName { get; set; }
        /// <summary>
        /// ReciverValueIndex and LaunchValueIndex are strings defaulting to "0", unlike the int?
        /// tone values, and carry no attribute.
        /// </summary>
        public string ReciverValueIndex { get; set; } = "0";

        /// <summary>
        /// 发射的静噪val, 0 - 50.
        /// </summary> 
        public string LaunchValueIndexName { get; set; }
        public string LaunchValueIndex { get; set; } = "0";

        /// <summary>
        /// RxValue, ReciverTypeCode (13,1) and ReciverValueType (14,2) all use the two-long word at
        /// 23 with false as the last argument; RxValue's (0,12) pair takes its lowest twelve
        /// positions. ReciverValue below has no attribute.
        /// </summary>
        [ByteField(23, 2, 0, 12, false)]
        public Int32? RxValue { get; set; }
        public int? ReciverValue { get; set; }

        /// <summary>
        /// TxValue, LaunchTypeCode and LaunchValueType use the word at 26 with the same pairs,
        /// mirroring the receive side at 23.
        /// </summary>
        [ByteField(26, 2, 0, 12, false)]
        public Int32? TxValue { get; set; }
        public int? LaunchValue { get; set; }
        /// <summary>
        /// IsEdit and ErrorMessage have no ByteField, so they are not part of the attribute
        /// mapping.
        /// </summary>
        public bool IsEdit { get; set; }
        public string ErrorMessage { get; set; }

    }
}

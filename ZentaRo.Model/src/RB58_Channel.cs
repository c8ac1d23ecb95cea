using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 通道参数
    /// </summary>
    [ByteModel(0, ByteOverallLen, 0, 2, 0x202, 0x1F, 0x100, 0)]
    [ByteModel(0, GroupByteOverallLen, 0, 2, 0x4, 0x1F, 0x01, 0x1)]
    public class RB58_Channel
    {
        /// <summary>
        /// 通道全部长度
        /// </summary>
        public const int ByteOverallLen = 0x2102;
        /// <summary>
        /// FRS完整每条长度
        /// </summary>
        public const int FRSByteOverallLen = 0x4AC;
        /// <summary>
        /// PMR完整每条长度
        /// </summary>
        public const int PMRByteOverallLen = 0x3F2;
        /// <summary>
        /// 通道组每条长度
        /// </summary>
        public const int GroupByteOverallLen = 0x23;
        /// <summary>
        /// FRS最大通道数
        /// </summary>
        public const int FRSMaxCount = 22;
        /// <summary>
        /// PMR最大通道数
        /// </summary>
        public const int PMRMaxCount = 16;

        /// <summary>
        /// 编程软件使用
        /// </summary>
        public bool ChannelStatus;     //此通道是否有数据

        #region 正向  - 入库通道属性

        /// <summary>
        /// 正向  -  数据库键
        /// </summary>
        public string Index { get; set; }      //通道编号 与数据库保持一致

        /// <summary>
        /// 机器byte[]
        /// 通道索引
        /// max = 256 * 8 = 2048
        /// 2字节(两个8bit)
        /// </summary>
        [ByteField(true, 2, 2, 0x100, 0)]
        [ByteField(true, 2, 2, 0x1 , 1)] 
        public int ChannelSheetIndex { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 1字节(8bit)
        /// </summary>
        [ByteField(0xe, 1, 0, 2, EncodingType.UTF8)] 
        public int BandWidth { get; set; }

        /// <summary>
        /// 机器byte[] - WX用
        /// </summary>
        public string BandWidthName { get; set; }   //此字段常规模式也会有值，不用会设置为null

        /// <summary>
        /// 机器byte[]
        /// 1字节(8bit)
        /// </summary>
        [ByteField(0xe, 1, 2, 2, EncodingType.UTF8)]
        public int ChannelPower { get; set; }

        /// <summary>
        /// 机器byte[] - WX用
        /// </summary>
        public string ChannelPowerName { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 1字节(8bit)
        /// </summary>
        [ByteField(0xe, 1, 4, 2, EncodingType.UTF8)]
        public int TailElimination { get; set; }

        /// <summary>
        /// 机器byte[] - WX用
        /// </summary>
        public string TailEliminationName { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 固定了带宽
        /// 半个字节(4bit)
        /// </summary>
        [ByteField(0xe, 1, 6, 1, EncodingType.UTF8)]
        public bool FixedBandWith { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 固定了功率
        /// 半个字节(4bit)
        /// </summary>
        [ByteField(0xe, 1, 7, 1, EncodingType.UTF8)]
        public bool FixedPower { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 4个字节(32位)
        /// </summary>
        [ByteField(0xf, 4)]
        public double ReciverFre { get; set; }

        /// <summary>
        /// 机器byte[] - WX用
        /// </summary>
        public string ReciverFreStr { get; set; }      //此字段常规模式也会有值，不用会设置为null

        /// <summary>
        /// 机器byte[]
        /// 4个字节(32位)
        /// </summary>
        [ByteField(0x13, 4)]
        public double LaunchFre { get; set; }

        /// <summary>
        /// 机器byte[] - WX用
        /// </summary>
        public string LaunchFreStr { get; set; }       //此字段常规模式也会有值，不用会设置为null

        /// <summary>
        /// 机器byte[]
        /// 1字节(8bit)
        /// </summary>
        [ByteField(0x1c, 1, 6, 2, EncodingType.UTF8)]
        public int LaunchPermissions { get; set; }

        /// <summary>
        /// 机器byte[] - WX用
        /// </summary>
        public string LaunchPermissionsName { get; set; }

        /// <summary>
        /// 机器byte[] - WX用
        /// 发射时发射时间
        /// 1字节(8bit)
        /// </summary>
        public string LaunchTimeName { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 1字节(8bit)
        /// </summary>
        [ByteField(0x1d, 1, 6, 2, EncodingType.UTF8)]
        public int IsOffline_ReversalEnable { get; set; }

        /// <summary>
        /// 机器byte[] - WX用
        /// </summary>
        public string IsOffline_ReversalEnableName { get; set; }

        /// <summary>
        /// 前向  -  机器byte[] - WX用
        /// 是否开启加密decimMethiod
        /// 半个字节(4bit) - true:打开,false:关闭
        /// </summary>
        [ByteField(0x1d, 1, 4, 1, EncodingType.UTF8)]
        public bool IsScrambleEnable { get; set; }

        /// <summary>
        /// 机器byte[] - WX用
        /// </summary>
        public string IsScrambleEnableName { get; set; }

        /// <summary>
        /// 前向  -  机器byte[] - WX用
        /// 加密类型
        /// 半个字节(4bit) - 6:关闭,0:Color1,1:Color2,2:Color3,3:Color4,4:Color5,5:Color6,6:Color7,7:Color8,8:Color9,9:Color10,10:Color11,11:Color12
        /// </summary>
        public string ScrambleName { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 开启单音解码压伸
        /// 半个字节(4bit) - 0:禁用,7:启用
        /// 有效检测
        /// </summary>
        [ByteField(0x1d, 1, 5, 1, EncodingType.UTF8)]
        public bool IsCompandingEnable { get; set; }

        /// <summary>
        /// 机器byte[] - WX用
        /// </summary>
        public string IsCompandingEnableName { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 第13bit：0x1 亚音(CTCSS) 0x2 数字(DCS)
        /// 第14bit：1|3 高低值 2|0 数值
        /// </summary>
        [ByteField(23, 2, 13, 1, false)]
        public int ReciverTypeCode { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 第13bit：0x1 亚音(CTCSS) 0x2 数字(DCS)
        /// 第14bit：1|3 高低值 2|0 数值
        /// </summary>
        [ByteField(23, 2, 14, 2, false)]
        public int ReciverValueType { get; set; }       //ReciverTypeCode  ReciverValueType 获取RxValue值
        /// <summary>
        /// Plain text with no ByteField, so the byte mapping never reads or writes it; it only
        /// travels alongside the channel, like the other WX text fields.
        /// </summary>
        public string ReciverHighValue { get; set; }
        /// <summary>
        /// Pairs with ReciverHighValue. Both come from ReciverTypeCode and ReciverValueType and are
        /// never stored in the channel bytes themselves.
        /// </summary>
        public string ReciverLowValue { get; set; }
        /// <summary>
        /// Display text for SquelchLevel, which is stored at byte 0x19. This string has no byte
        /// position of its own.
        /// </summary>
        public string SquelchLevelName { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 第13bit：0x1 亚音(CTCSS) 0x2 数字(DCS)
        /// 第14bit：1|3 高低值 2|0 数值
        /// </summary>
        [ByteField(26, 2, 13, 1, false)]
        public int LaunchTypeCode { get; set; }
        /// <summary>
        /// This attribute binds to LaunchValueType below, because the doc comment in between does
        /// not end the declaration. It covers bits 14-15 of the two-byte word at offset 26. Bits
        /// 0-11 of that word are TxValue and bit 13 is LaunchTypeCode, so the three fields must
        /// stay in separate bits.
        /// </summary>
        [ByteField(26, 2, 14, 2, false)]

        /// <summary>
        /// 机器byte[]
        /// 第13bit：0x1 亚音(CTCSS) 0x2 数字(DCS)
        /// 第14bit：1|3 高低值 2|0 数值
        /// </summary>
        public int LaunchValueType { get; set; }        //LaunchTypeCode LaunchValueType 获取TxValue值
        /// <summary>
        /// Not byte-mapped. It is derived together with LaunchLowValue from LaunchTypeCode and
        /// LaunchValueType.
        /// </summary>
        public string LaunchHighValue { get; set; }
        /// <summary>
        /// Counterpart of LaunchHighValue, with no byte position.
        /// </summary>
        public string LaunchLowValue { get; set; }
        /// <summary>
        /// Not byte-mapped. The stored value is RxValue, in bits 0-11 of the word at offset 23, so
        /// it can hold only 0 to 4095.
        /// </summary>
        public int ReciverValueIndex { get; set; }
        /// <summary>
        /// Text shown for ReciverValueIndex. It has no byte position.
        /// </summary>
        public string ReciverValueIndexValue { get; set; }

        /// <summary>
        /// 机器byte[] - WX用
        /// </summary>
        public string ReciverValueIndexName { get; set; }
        /// <summary>
        /// Not byte-mapped. The value written to the radio is RxValue, and it must fit 12 bits:
        /// 4095 fits, but 4096 would spill into the type bits 12-15.
        /// </summary>
        public string ReciverValue { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 12位(bit)
        /// </summary>
        [ByteField(23, 2, 0, 12, false)]
        public int? RxValue { get; set; }
        /// <summary>
        /// Not byte-mapped. The stored counterpart is TxValue, in bits 0-11 of the word at offset
        /// 26, with a range of 0 to 4095.
        /// </summary>
        public int LaunchValueIndex { get; set; }
        /// <summary>
        /// Text shown for LaunchValueIndex, with no byte position.
        /// </summary>
        public string LaunchValueIndexValue { get; set; }

        /// <summary>
        /// 机器byte[] - WX用
        /// </summary>
        public string LaunchValueIndexName { get; set; }
        /// <summary>
        /// Not byte-mapped. The value written is TxValue, which shares its two-byte word with
        /// LaunchTypeCode (bit 13) and LaunchValueType (bits 14-15).
        /// </summary>
        public string LaunchValue { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 12位(bit)
        /// </summary>
        [ByteField(26, 2, 0, 12, false)]
        public int? TxValue { get; set; }

        /// <summary>
        /// 机器byte[]
        /// 每16个字节为一个文本
        /// 后128字节为文档开启标志
        /// </summary>
        [ByteField(0x0, 0xe, EncodingType.ASCII)]
        public string ChannelSheetName { get; set; } = string.Empty;    //此字段常规模式也会有值，不用会设置为null

        #endregion

        #region 通道组 - 入库通道组属性

        /// <summary>
        /// 机器byte[]
        /// 发射时间时间
        /// 1字节(8bit)
        /// </summary>
        [ByteField(0x1c, 1, 0, 6, EncodingType.UTF8)]
        public int LaunchTime { get; set; } = 36;

        /// <summary>
        /// 机器byte[]
        /// 加密
        /// 半个字节(4bit) - 0-5
        /// </summary>
        [ByteField(0x1D, 1, 0, 4, EncodingType.UTF8)]
        public int Scramble { get; set; } = 0x5;

        /// <summary>
        /// 机器byte[]
        /// 接收者静噪级别
        /// 1字节(8bit)
        /// 1:  低
        /// 2： 中
        /// 3： 高
        /// 4： 适中
        /// 5： 最严格
        /// </summary>
        [ByteField(0x19, 1)]
        public int SquelchLevel { get; set; } = 0x4;

        #endregion

        /// <summary>
        /// 是否分组通道
        /// </summary>
        public bool IsGroupCh { get; set; } = false;

        /// <summary>
        /// 是否编辑
        /// </summary>
        public bool IsEdit { get; set; } = false;

    }

}

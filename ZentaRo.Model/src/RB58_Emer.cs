using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 紧急警报参数
    /// </summary>
    [ByteModel(0, ByteOverallLen, 0, 2, 0x4, 0x1E, 0x1, 0)]
    public class RB58_Emer
    {
        /// <summary>
        /// 紧急警报全部长度
        /// </summary>
        public const int ByteOverallLen = 0x22;

        /// <summary>
        /// 机器byte[]
        /// 2字节(两个8bit)
        /// Max = 65536 / 4
        /// </summary>
        public int? AlarmSheetCount = 0x1;

        /// <summary>
        /// 机器byte[]
        /// 每条长度34，AlarmSheetIndex*34 起始地址
        /// max = 256 * 8 = 2048
        /// 2字节(两个8bit)
        /// </summary>
        [ByteField(true, 2, 2, 0x1, 0)]
        public int? AlarmSheetIndex { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 每16个字节为一个文本
        /// 后128字节为文档开启标志
        /// </summary>
        [ByteField(0, 0xe, EncodingType.ASCII)]
        public string AlarmSheetName { get; set; } = "Emergency";    //此字段常规模式也会有值，不用会设置为null

        /// <summary>
        /// 机器byte[]
        /// 紧急警报类型
        /// 半个字节(4bit)
        /// 0x0-6 FRS紧急警报
        /// 0x8-E DMR紧急警报
        /// </summary>
        [ByteField(14, 1, 4, 4, EncodingType.UTF8)]
        public int? AlarmType { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 警报工作模式
        /// <br/>  
        /// 1字节(1bit)
        /// 取值:
        /// <br/>  
        /// 0：当接收者下一次接收电台信号时，警报焦虑（发射机停用）
        /// <br/>  
        /// 1：警报开始，直到关机（发射机停用）
        /// <br/>  
        /// 2：无警报，仅图标显示
        /// <br/>  
        /// 3：当接收者下一次接收电台信号时，警报工作（发射机启用）
        /// </summary>
        [ByteField(17, 1, 0, 1, EncodingType.UTF8)]
        public int? AlarmMode { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// alarm类型： 
        /// <br/>
        /// 半个字节(4bit)
        /// <br/>
        /// 取值:
        /// <br/> 
        /// 0：开
        /// <br/>  
        /// 1：关
        /// <br/>  
        /// 2：仅发送声音
        /// <br/>  
        /// 3：仅发送光音
        /// </summary>
        [ByteField(17, 1, 1, 1, EncodingType.UTF8)]
        public int? AlarmToneMode { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 警报发送通道（1B = 8bit）
        /// 紧急警报类型为DMR时才有作用
        /// </summary>
        [ByteField(15, 2)] //映射的通道索引
        public int? AlarmRevertCh { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 发射信道类型
        /// 半个字节(4bit)
        /// <br/>
        /// 0:背景信道，1：原发信道
        /// <br/>
        /// 紧急警报类型为DMR时才有作用
        /// </summary>
        [ByteField(17, 1, 2, 2, EncodingType.UTF8)]
        public int? AlarmTransmittingChannelType { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 每个发射持续时间
        /// 半个字节(4bit)
        /// <br/> 
        /// 0:1Sec
        /// <br/> 
        /// 1:2Sec
        /// <br/> 
        /// 2:3Sec
        /// <br/> 
        /// 3:4Sec
        /// <br/> 
        /// 4:5Sec
        /// <br/> 
        /// 5:10Sec
        /// </summary>
        [ByteField(18, 1, 4, 4, EncodingType.UTF8)]
        public int? AlarmDuration { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 发送循环
        /// 半个字节(4bit)
        /// <br/>
        /// 0:连续
        /// <br/>
        /// 1:1时间
        /// <br/>
        /// 2:2次间隔
        /// <br/>
        /// 3:3次间隔
        /// <br/>
        /// 4:4次间隔
        /// <br/>
        /// 5:5次间隔
        /// </summary>
        [ByteField(18, 1, 0, 4, EncodingType.UTF8)]
        public int? AlarmCycle { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 发射间隔
        /// 半个字节(4bit)
        /// <br/> 
        /// 0:0.5Sec
        /// <br/>  
        /// 1:1Sec
        /// <br/> 
        /// 2:2Sec
        /// <br/> 
        /// 3:3Sec
        /// <br/> 
        /// 4:4Sec
        /// <br/> 
        /// 5:5Sec
        /// </summary>
        [ByteField(19, 1, 0, 4, EncodingType.UTF8)]
        public int? AlarmInterval { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// 最大静音检测时间
        /// 半个字节(4bit)
        /// <br/>  
        /// 0:5Sec
        /// <br/>  
        /// 1:10Sec
        /// <br/>  
        /// 2:15Sec
        /// <br/>  
        /// 3:20Sec
        /// <br/>  
        /// 4:25Sec
        /// <br/>  
        /// 5:30Sec
        /// </summary>
        [ByteField(19, 1, 4, 4, EncodingType.UTF8)]
        public int? AlarmMICTime { get; set; } = 0x0;

        /// <summary>
        /// 机器byte[]
        /// dec：0=>15
        /// <br/>
        /// 用DTMF音调发送的紧急警报代码。紧急警报代码将发送5次，每次发送代码”A-B-x“，并以等号”=“结尾
        /// </summary>
        public string AlarmID { get; set; } = string.Empty;

    }

}

using ZentaRo.Model.Attribute;
using ZentaRo.Model.Common;
using static System.Net.Mime.MediaTypeNames;

namespace ZentaRo.Model.Spec
{
    // Channel parameters
    [ByteModel(0x0000 * 8, 480, 0, 16, 30)]
    public class RB26H_Channel
    {
        public int? ChannelSheetIndex { get; set; }
        /// <summary>
        /// Index is a string here, while ChNum holds the channel number as an int.
        /// </summary>
        public string Index { get; set; }
        public bool Status { get; set; }
        //频道号
        public int? ChNum { get; set; }
        //This parameter refers to the receive frequency of the channel
        public double? ReciverFre { get; set; }

        /// <summary>
        /// 游戏机接收频率(MHz, 3 位小数)
        /// </summary>
        public string? ReciverFreStr { get; set; }
        //This parameter refers to the transmit frequency of the channel
        public double? LaunchFre { get; set; }
        /// <summary>
        /// 发射频率 (MHz, 3 位小数)
        /// </summary>
        public string? LaunchFreStr { get; set; }
        //Channel bandwidth 0 - Narrow    1 - Wide
        public int? BandWidth { get; set; }
        /// <summary>
        /// 游戏机频道带宽（显示值，如 “1. 25k”、“2. 5k”、“12.5k”）
        /// </summary>
        public string? BandWidthStr { get; set; }
        /// <summary>
        /// 窄带是否固定（由 CapBandWidth 决定，true 表示固定不可切换）
        /// </summary>
        public bool BandWidthFixed { get; set; }
        //transmit power 0 - High    1 - Mid 2 - Low
        public int? ChannelPower { get; set; }
        /// <summary>
        /// 发射功率（高/中/低功率）
        /// </summary>
        public string? ChannelPowerStr { get; set; }

        /// <summary>
        /// 发射功率是否固定
        /// </summary>
        public bool PowerFixed { get; set; }
        //游戏机接收静噪控制方式（利率显示）0 - None 1 - Tone QT 2 - Brightness 3 - Brightness&Tone 4 - Scramble 5 - Scramble&Tone
        public int? ReciverTypeCode { get; set; }
        /// <summary>
        /// Most numeric fields come paired with a Str field for display text. Nothing here keeps
        /// each pair in agreement, so both need updating together.
        /// </summary>
        public string? ReciverTypeCodeStr { get; set; }
        //This parameter relates to CTC/DCS mode and reception of tone paramters 亮度对应解扰 音频 PL CTCSS(Value=1) DPL CDCSS(Value=2)
        public int? ReciverValueType { get; set; }
        /// <summary>
        /// ReciverValueType names PL CTCSS as 1 and DPL CDCSS as 2.
        /// </summary>
        public string? ReciverValueTypeStr { get; set; }
        //This parameter refers to the index in the CTC/DCS table for the receiving end 接收音频表号（游戏机范围1-50，复选框选定）
        public string? ReciverValueIndex { get; set; }
        /// <summary>
        /// ReciverValueIndex is itself a string; the Str field is its display form.
        /// </summary>
        public string? ReciverValueIndexStr { get; set; }
        //游戏机发射静噪控制方式（利率显示）0 - None 1 - Tone QT 2 - Brightness 3 - Brightness&Tone 4 - Scramble 5 - Scramble&Tone
        public int? LaunchTypeCode { get; set; }
        /// <summary>
        /// This is display text for LaunchTypeCode; its name drops the "Code" part.
        /// </summary>
        public string? LaunchTypeStr { get; set; }
        //This parameter relates to coding way and transmitted tone paramters
        public int? LaunchValueType { get; set; }//TransmitModeFieldItemValue PL:0 QT:1 DPL:2
        /// <summary>
        /// 游戏机发射频段表号（1-50）
        /// </summary>
        public string? LaunchValueIndex { get; set; }
        /// <summary>
        /// The meaning of LaunchValue depends on LaunchValueType.
        /// </summary>
        public string? LaunchValueIndexStr { get; set; }

        /// <summary>
        /// 收发频段值（根据 LaunchValueType 决定含义）
        /// </summary>
        public int? LaunchValue { get; set; }
        //个性化音频 静噩音频输出 0关闭 其他打开
        // 个性化音频 (Audio, 0~15) 静噩声音 0 是关闭
        public int? Audio { get; set; }
        // 显示文本，如“关闭”或“开启”
        public string? AudioStr { get; set; }

        //频段接收繁忙占用锁文字版本
        public bool BusyLock { get; set; }
        /// <summary>
        /// 繁忙锁显示文本（“开启”、“关闭”）
        /// </summary>
        public string? BusyLockStr { get; set; }

        //Whether to include this channel in the scan
        public int? ScanAdd { get; set; }
        /// <summary>
        /// ScanAdd is an int, not a bool, so it carries a value plus a display string.
        /// </summary>
        public string? ScanAddStr { get; set; }
        public int? PttId { get; set; }
        public string? PttIdStr { get; set; }
        //Busy lock：“Spec” or “Normal”  AM 非法发射
        public bool Spec { get; set; }
        /// <summary>
        /// 频道标签 ：Normal 
        /// </summary>
        public string? SpecStr { get; set; }

        //个性化密钥  数字 字母和符号 最长8个
        public string? Code { get; set; }

        //加扰解扰方式 属于模拟静噪 type值=4，
        public int? Scramble { get; set; }
        /// <summary>
        /// Scramble applies to analog squelch when the type code is 4.
        /// </summary>
        public string? ScrambleStr { get; set; }


        //companding  (0 - OFF 1 - ON)CmpdOnly  CmpdEN
        public int? Compand { get; set; }
        // 修改标志，标识当前通道是否被修改
        public bool IsEdit { get; set; }
    }
}

using System;
using ZentaRo.Model.Attribute;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// The five numbers are passed to ByteModel as they stand; their meaning is set by that
    /// attribute, not by this class.
    /// </summary>
    [ByteModel(0, 480, 0, 16, 30)]
    public class RB48Plus_Channel
    {
        /// <summary>
        ///仅编辑软件内部使用
        /// </summary>
        public int? ChannelSheetIndex { get; set; }//only for editor software
        /// <summary>
        /// 序号
        /// </summary>
        public string Index { get; set; }
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Status { get; set; }
        /// <summary>
        /// 子音频通道号
        /// </summary>
        public int? ChNum { get; set; }
        /// <summary>
        /// 接收频率
        /// </summary>
        public double? ReciverFre { get; set; }
        /// <summary>
        /// Text form of ReciverFre, kept beside the number; setting one does not update the other.
        /// </summary>
        public string ReciverFreStr { get; set; }
        /// <summary>
        /// 发射频率
        /// </summary>
        public double? LaunchFre { get; set; }
        /// <summary>
        /// Text form of LaunchFre; both must be set together, since neither property derives from
        /// the other.
        /// </summary>
        public string LaunchFreStr { get; set; }
        /// <summary>
        /// 带宽
        /// </summary>
        public int? BandWidth { get; set; }
        /// <summary>
        /// 带宽字符串
        /// </summary>
        public string BandWidthStr { get; set; }
        /// <summary>
        /// Paired with BandWidth; the flag is stored separately and does not change the bandwidth
        /// value itself.
        /// </summary>
        public bool BandWidthFixed { get; set; }
        /// <summary>
        /// 发射功率
        /// </summary>
        public int? ChannelPower { get; set; }
        public string ChannelPowerStr { get; set; }
        public bool PowerFixed { get; set; }
        /// <summary>
        /// 接收亚音/码
        /// </summary>
        public int? ReciverValue { get; set; }
        public string ReciverValueStr { get; set; }
        /// <summary>
        /// Type of the receive tone held in ReciverValue, each with its own text form for display.
        /// </summary>
        public int? ReciverValueType { get; set; }
        public string ReciverValueTypeStr { get; set; }
        public string ReciverValueIndex { get; set; }
        public string ReciverValueIndexStr { get; set; }
        /// <summary>
        /// 发射亚音/码
        /// </summary>
        public int? LaunchTypeCode { get; set; }
        public string LaunchTypeStr { get; set; }
        /// <summary>
        /// 1CTCSS/DCS 2ID码/PTT码
        /// </summary>
        public int? LaunchValueType { get; set; }
        /// <summary>
        /// Read together with LaunchValueType: when that type is 2, LaunchValue holds an ID or PTT
        /// id instead of a tone.
        /// </summary>
        public string LaunchValueIndex { get; set; }
        public string LaunchValueIndexStr { get; set; }
        /// <summary>
        /// LaunchValueType==2,存储的是对应的ID号或PTT id
        /// </summary>
        public int? LaunchValue { get; set; }
        public string LaunchValueStr { get; set; }
        /// <summary>
        /// 监听
        /// </summary>
        public int? Audio { get; set; }
        public string AudioStr { get; set; }
        /// <summary>
        /// 忙锁
        /// </summary>
        public bool BusyLock { get; set; }
        /// <summary>
        /// BusyLock itself is a bool, so this text and BusyLockType carry any detail beyond on or
        /// off.
        /// </summary>
        public string BusyLockStr { get; set; }
        public int? BusyLockType { get; set; }
        public string BusyLockTypeStr { get; set; }
        /// <summary>
        /// 扫描增减
        /// </summary>
        public int? ScanAdd { get; set; }
        public string ScanAddStr { get; set; }
        /// <summary>
        /// 当前使用的PTT ID
        /// </summary>
        public int? PttId { get; set; }
        public string PttIdStr { get; set; }
        /// <summary>
        /// 群聊
        /// </summary>
        public bool Spec { get; set; }
        public string SpecStr { get; set; }
        /// <summary>
        /// 数字加密代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 模拟转频加密
        /// </summary>
        public int? Scramble { get; set; }
        public string ScrambleStr { get; set; }
        /// <summary>
        /// 模拟压扩
        /// </summary>
        public int? Compand { get; set; }

        /// <summary>
        /// Plain bool, so a new entry always starts as not edited until something sets it.
        /// </summary>
        public bool IsEdit { get; set; }
    }
}

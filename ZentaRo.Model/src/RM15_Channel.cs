using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 通道设置模型
    /// </summary>
    public class RM15_Channel
    {
        /// <summary>
        /// 通道表索引
        /// </summary>
        public int Index;

        /// <summary>
        /// 别名
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// 该通道是否开启：false-关闭；true-开启
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// 该通道是否开启名称：0-关闭；1-开启
        /// </summary>
        public string StatusName { get; set; }

        /// <summary>
        /// 通道号
        /// </summary>
        public int ChNum { get; set; }

        /// <summary>
        /// 接收频率
        /// </summary>
        public decimal? ReciverFre { get; set; } = 462.5M;

        /// <summary>
        /// 接收频率
        /// </summary>
        public string ReciverFreStr { get; set; }

        /// <summary>
        /// 发射频率
        /// </summary>
        public decimal? LaunchFre { get; set; } = 462.5M;

        /// <summary>
        /// Transmit frequency as text for display. It is set separately from LaunchFre, so the two
        /// can drift apart unless whoever sets one also updates the other.
        /// </summary>
        public string LaunchFreStr { get; set; }

        /// <summary>
        /// 接收和发射同频：false-关闭；true-开启
        /// </summary>
        public bool RXAndTxSameFreBit { get; set; }

        /// <summary>
        /// 接收和发射同频名称：0-关闭；1-开启（选中）
        /// </summary>
        public string RXAndTxSameFreBitName { get; set; }

        /// <summary>
        /// TX禁用：false-关闭；true-开启（选中）
        /// </summary>
        public bool TXDisableBit { get; set; }

        /// <summary>
        /// TX禁用名称：0-关闭；1-开启（选中）
        /// </summary>
        public string TXDisableBitName { get; set; }

        /// <summary>
        /// 发射功率固定：0-关闭；1-开启
        /// </summary>
        public int? PowerFixedBit { get; set; } = 0;

        /// <summary>
        /// 发射功率固定名称：0-关闭；1-开启
        /// </summary>
        public string PowerFixedBitName { get; set; }

        /// <summary>
        /// 通道是否加入通道组标志位：0-加入；1-不加入
        /// </summary>
        public int? CHFlagBit { get; set; } = 0;

        /// <summary>
        /// 通道是否加入通道组标志位名称：0-加入；1-不加入
        /// </summary>
        public string CHFlagBitName { get; set; }

        /// <summary>
        /// 通道是否加入通道组标志位：0-加入；1-不加入
        /// </summary>
        public int? CHInvalidBit { get; set; } = 0;

        /// <summary>
        /// 通道是否加入通道组标志位名称：0-加入；1-不加入
        /// </summary>
        public string CHInvalidBitName { get; set; }

        /// <summary>
        /// 接收静噪模式
        /// </summary>
        public int? ReceiveSquelchMode { get; set; } = 3;

        /// <summary>
        /// 接收静噪模式名称
        /// </summary>
        public string ReceiveSquelchModeStr { get; set; }

        /// <summary>
        /// 扫描带宽
        /// </summary>
        public int? BandWidth { get; set; } = 1;

        /// <summary>
        /// 扫描带宽
        /// </summary>
        public string BandWidthStr { get; set; }

        /// <summary>
        /// 发射功率
        /// </summary>
        public int? ChannelPower { get; set; } = 2;

        /// <summary>
        /// 发射功率
        /// </summary>
        public string ChannelPowerStr { get; set; }

        /// <summary>
        /// 断音延时名称
        /// </summary>
        public int? TailElimination { get; set; } = 0;

        /// <summary>
        /// 断音延时名称
        /// </summary>
        public string TailEliminationStr { get; set; }

        /// <summary>
        /// 带宽固定
        /// </summary>
        public int? FixedBandWidth { get; set; } = 0;

        /// <summary>
        /// 带宽固定名称
        /// </summary>
        public string FixedBandWidthStr { get; set; }

        /// <summary>
        /// 发射固定
        /// </summary>
        public int? FixedPower { get; set; } = 0;

        /// <summary>
        /// 发射固定名称
        /// </summary>
        public string FixedPowerStr { get; set; }

        /// <summary>
        /// 发射权限
        /// </summary>
        public int? LaunchPermissions { get; set; } = 2;

        /// <summary>
        /// 发射权限名称
        /// </summary>
        public string LaunchPermissionsStr { get; set; }

        /// <summary>
        /// 拒绝传输时间
        /// </summary>
        public int? LaunchTime { get; set; } = 32;

        /// <summary>
        /// 拒绝传输时间名称
        /// </summary>
        public string LaunchTimeStr { get; set; }

        /// <summary>
        /// 反转
        /// </summary>
        public bool Reversal { get; set; }

        /// <summary>
        /// 反转名称
        /// </summary>
        public string ReversalStr { get; set; }

        /// <summary>
        /// 离线
        /// </summary>
        public bool OffLine { get; set; }

        /// <summary>
        /// 离线名称
        /// </summary>
        public string OffLineStr { get; set; }

        /// <summary>
        /// 压扩
        /// </summary>
        public bool Companding { get; set; }

        /// <summary>
        /// 压扩名称
        /// </summary>
        public string CompandingStr { get; set; }

        /// <summary>
        /// 加密
        /// </summary>
        public bool Scramble { get; set; }

        /// <summary>
        /// 加密名称
        /// </summary>
        public string ScrambleStr { get; set; }

        /// <summary>
        /// 接收类型选项
        /// </summary>
        public int? ReciverTypeCode { get; set; } = 0;

        /// <summary>
        /// 接收类型选项名称
        /// </summary>
        public string ReciverTypeCodeStr { get; set; }

        /// <summary>
        /// 选项类型
        /// </summary>
        public int? ReciverValueType { get; set; } = 0;

        /// <summary>
        /// 选项类型
        /// </summary>
        public string ReciverValueTypeStr { get; set; }

        /// <summary>
        /// 选项序号
        /// </summary>
        public string ReciverValueIndex { get; set; } = "67";

        /// <summary>
        /// 当ReciverValueType=2/3时需要有此值文字提示
        /// </summary>
        public string ReciverValueIndexStr { get; set; }

        /// <summary>
        /// 当ReciverValueType=2/3时需要有此值文字提示
        /// </summary>
        public string ReciverHighValue { get; set; }

        /// <summary>
        /// 当ReciverValueType=2/3时需要有此值文字提示
        /// </summary>
        public string ReciverLowValue { get; set; }

        /// <summary>
        ///  发射类型选项
        /// </summary>
        public int? LaunchTypeCode { get; set; } = 0;

        /// <summary>
        /// 发射类型选项名称
        /// </summary>
        public string LaunchTypeStr { get; set; }

        /// <summary>
        /// 选项类型
        /// </summary>
        public int? LaunchValueType { get; set; } = 0;

        /// <summary>
        /// 发射类型
        /// </summary>
        public string ValueTypeStr { get; set; }

        /// <summary>
        /// 选项序号 当ReciverValueType=1时需要有此项
        /// </summary>
        public string LaunchValueIndex { get; set; } = "67";

        /// <summary>
        /// 当ReciverValueType=2时需要有此值文字提示
        /// </summary>
        public string LaunchValueIndexStr { get; set; }

        /// <summary>
        /// 当ReciverValueType=3时需要有此值文字提示
        /// </summary>
        public string LaunchHighValue { get; set; }

        /// <summary>
        /// 当ReciverValueType=3时需要有此值文字提示
        /// </summary>
        public string LaunchLowValue { get; set; }

        /// <summary>
        /// 选项类型
        /// </summary>
        public int? ValueType { get; set; } = 0;

        /// <summary>
        /// 是否被动态修改
        /// </summary>
        public bool IsEdit { get; set; }
    }
}

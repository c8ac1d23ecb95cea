using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 通道组模型
    /// </summary>
    public class RM15_CHGroup
    {
        /// <summary>
        /// 别名
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// 通道序号
        /// </summary>
        public int ChNum { get; set; }

        /// <summary>
        /// 通道开关
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// 通道开关名称
        /// </summary>
        public string StatusName { get; set; }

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

        public string LaunchFreStr { get; set; }

        /// <summary>
        /// 选中
        /// </summary>
        public int? IsScan { get; set; }

        /// <summary>
        /// 选中名称
        /// </summary>
        public string IsScanName { get; set; }

        /// <summary>
        /// 发射功率
        /// </summary>
        public int? ChannelPower { get; set; } = 2;

        /// <summary>
        /// 发射功率名称
        /// </summary>
        public string ChannelPowerStr { get; set; }

        /// <summary>
        ///  固定
        /// </summary>
        public bool PowerFixed { get; set; }

        /// <summary>
        ///  固定名称
        /// </summary>
        public string PowerFixedName { get; set; }

        /// <summary>
        ///  是否被动态修改
        /// </summary>
        public bool IsEdit { get; set; }
    }
}

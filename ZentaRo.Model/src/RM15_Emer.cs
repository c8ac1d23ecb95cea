using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 紧急报警模型
    /// </summary>
    public class RM15_Emer
    {
        /// <summary>
        /// 清单定义的可选范围
        /// </summary>
        public int? AlarmSheetIndex { get; set; } = 0;

        /// <summary>
        /// 警报类型
        /// </summary>
        public int? AlarmType { get; set; } = 0;

        /// <summary>
        /// 警报模式
        /// </summary>
        public int? AlarmMode { get; set; } = 0;

        /// <summary>
        /// 伴随传输通道
        /// </summary>
        public int? AlarmRevertCh { get; set; } = 0;

        /// <summary>
        /// 静噪模式
        /// </summary>
        public int? AlarmSqlMode { get; set; } = 0;

        /// <summary>
        /// 是否开启警报
        /// </summary>
        public bool? Status;

        /// <summary>
        /// 本地警报声
        /// </summary>
        public int? LocalAlarmTone { get; set; }

        /// <summary>
        /// 背景传输
        /// </summary>
        public bool BackgroundTX { get; set; }

        /// <summary>
        ///  发射信道
        /// </summary>
        public int? TXChannelType { get; set; } = 0;

        /// <summary>
        /// 警报持续时间
        /// </summary>
        public int? AlarmDuration { get; set; } = 0;

        /// <summary>
        ///  警报循环
        /// </summary>
        public int? AlarmCycle { get; set; } = 0;

        /// <summary>
        ///  警报MIC增益时间
        /// </summary>
        public int? AlarmMICTime { get; set; } = 10;

        /// <summary>
        /// 警报发射间隔
        /// </summary>
        public int? AlarmFiringInterval { get; set; } = 10;
    }
}

using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// FM设置模型
    /// </summary>
    public class RM15_FM
    {
        /// <summary>
        /// 通道表索引
        /// </summary>
        public int Index;

        /// <summary>
        /// 频率
        /// </summary>
        public decimal Fre;

        /// <summary>
        /// 通道序号
        /// </summary>
        public int FMNum { get; set; }

        /// <summary>
        /// 接收频率
        /// </summary>
        public string FreStr { get; set; }

        /// <summary>
        /// 步进
        /// </summary>
        public int? FreqStep { get; set; }

        /// <summary>
        /// 步进名称
        /// </summary>
        public string FreqStepStr { get; set; }

        /// <summary>
        /// 别名
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// 是否被动态修改
        /// </summary>
        public bool IsEdit { get; set; }
    }
}

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Recording settings. The delay is a decimal in seconds, so a value such as 0.1 stays exact
    /// rather than picking up binary rounding.
    /// </summary>
    public class H1_Recode
    {
        /// <summary>
        /// 录音功能
        /// true--开启
        /// false--关闭
        /// </summary>

        public bool RecodeFunc { get; set; }
        /// <summary>
        /// 录音延时
        /// 单位：秒
        /// </summary>
        public decimal RecodeDelay { get; set; } = 0.1M;
    }
}

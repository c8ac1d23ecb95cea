namespace ZentaRo.Model.Common
{
    /// <summary>
    /// Holds one named frequency band. Min and Max are the numbers, and MinStr and MaxStr hold the
    /// same bounds as text for editing or display.
    /// </summary>
    public class FrequencyRange
    {
        /// <summary>
        /// 范围最小值
        /// </summary>
        public double Min { get; set; }
        public string MinStr { get; set; }
        /// <summary>
        /// 范围最大值
        /// </summary>
        public double Max { get; set; }
        public string MaxStr { get; set; }
        /// <summary>
        /// 范围名称
        /// </summary> 
        public string Name { get; set; }
        /// <summary>
        /// ID
        /// </summary>
        public int? Id { get; set; }
        /// <summary>
        /// 是否展示
        /// </summary>
        public bool IsShow { get; set; }
        /// <summary>
        /// 是否编辑
        /// </summary>
        public bool IsEdit { get; set; }

        /// <summary>
        /// IsRX and IsTX are separate, so one band can be marked for receive, for transmit, or for
        /// both.
        /// </summary>
        public bool IsRX { get; set; }

        public bool IsTX { get; set; }
    }
}

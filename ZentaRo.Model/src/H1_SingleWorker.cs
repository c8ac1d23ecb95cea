namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// HA1G_Invert
    /// 是否可用：是
    /// 数据库： GCPlus5/GC66PLUS_INTEREST
    /// </summary>
    public class H1_SingleWorker
    {
        /// <summary>
        /// 是否为单工勤务模式
        /// </summary>
        public bool IsSingle { get; set; } = true;
        /// <summary>
        /// 响应时间
        /// </summary>
        public int ResponseTime { get; set; } = 10;
        /// <summary>
        /// 响应操作
        /// </summary>
        public int ResponseOperation { get; set; }
        /// <summary>
        ///  提示时间
        /// </summary>
        public int RemindTime { get; set; } = 10;
        /// <summary>
        /// 是否开启方向探测
        /// </summary>
        public bool IsInvert { get; set; } = true;
        /// <summary>
        /// 方向探测进入时间
        /// </summary>
        public int EnterSecond { get; set; } = 10;
        /// <summary>
        ///  方向探测弹出时间
        /// </summary>
        public int ExitSecond { get; set; } = 10;
        /// <summary>
        ///  弹出前提示
        /// </summary>
        public int InvertPreSecond { get; set; } = 5;

    }
}

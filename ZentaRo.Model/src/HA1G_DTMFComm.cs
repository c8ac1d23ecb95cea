namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// HA1G_DTMFComm
    /// 是否可用：是 
    /// 数据库： GCPlus5/GC66PLUS_DTMFCOMM
    /// </summary>
    public class HA1G_DTMFComm
    {
        /// <summary>
        /// 发射持续时间
        /// 1：Off
        /// 0：On
        /// </summary>
        public int? AutoResetTime { get; set; }
        /// <summary>
        /// 编码相应延时
        /// </summary>
        public int? CodeDelayTime { get; set; }
        /// <summary>
        /// 静止模式
        /// 0：DispatchApprove
        /// 1:Use the visible
        /// </summary>
        public int? StunMode { get; set; }
        /// <summary>
        /// 本机ID显示
        /// 0：System ID
        /// 1：Counter its ID
        /// </summary>
        public bool ShowAni { get; set; }
        /// <summary>
        /// 侧音
        /// 关：0   开：1
        /// </summary>
        public bool SideTone { get; set; }
        /// <summary>
        /// PTT-ID
        /// 0：Invisible
        /// 1：End of Call
        /// 2：Start of Call
        /// 3：Start/End of Call
        /// </summary>
        public int? PTTIdType { get; set; }
        /// <summary>
        /// 呼叫ID
        /// </summary>
        public string CallId { get; set; }
        /// <summary>
        /// 遥毙使能
        /// </summary>
        public string StunId { get; set; }
        /// <summary>
        /// 遥毙使能
        /// </summary>
        public string ReviveId { get; set; }
        /// <summary>
        /// 通话开始字符 
        /// 0000.~CCAE
        /// </summary>
        public string BOT { get; set; }
        /// <summary>
        /// 通话结束字符 
        /// 0000.~CCAE
        /// </summary> 
        public string EOT { get; set; }


       
    }
}

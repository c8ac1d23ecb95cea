using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 编码
    /// </summary>
    public class H1_Encod
    {
        /// <summary>
        /// 1路识别码发送持续时间
        /// </summary>
        public int FirstFrameTime { get; set; }
        /// <summary>
        /// 2路识别码发送持续时间
        /// </summary>
        public int SecondFrameTime { get; set; }
        /// <summary>
        /// 发送延时时间
        /// 取值范围：0--15
        /// </summary>
        public int SendDelayTime { get; set; }
        /// <summary>
        /// 应答延迟时间
        /// 取值范围：0--22
        /// </summary>
        public int ReplyDelayTime { get; set; }

        /// <summary>
        /// 延长码长度
        /// </summary>
        public int ExtendLength { get; set; }
        /// <summary>
        /// 音频等长间隔
        /// </summary>
        public string AudioInterval { get; set; }
        /// <summary>
        /// 侧音
        /// </summary>
        public bool SideTone { get; set; }

        /// <summary>
        /// 消息码
        /// </summary>
        public int MessageCode { get; set; }
        /// <summary>
        /// 1路识别码发送频率
        /// </summary>
        public string FirstFrame { get; set; }
        /// <summary>
        /// 1路识别码发送是否传输声音
        /// </summary>
        public bool FirstFrameSound { get; set; }
        /// <summary>
        /// 2路识别码发送频率
        /// </summary>
        public string SecondFrame { get; set; }
        /// <summary>
        /// 2路识别码发送是否传输声音
        /// </summary>
        public bool SecondFrameSound { get; set; }
        /// <summary>
        /// 解码应答
        /// </summary>
        public string ReplyDecode { get; set; }

        /// <summary>
        ///  消息码别名
        /// </summary>
        public string MessageCodeAlias { get; set; }

    }
}

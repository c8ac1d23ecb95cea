namespace ZentaRo.Model.VM
{
    /// <summary>
    /// Message payload sent along with its port and model; the type must be supplied at
    /// construction.
    /// </summary>
    public class VMMsgData
    {
        public VMMsgData(MsgType mt)
        {
            // Data, Com and Spec stay null until they are set.
            this.MsgType = mt;
        }
        /// <summary>
        /// 消息数据
        /// </summary>
        public string Data { get; set; }
        /// <summary>
        /// 端口
        /// </summary>
        public string Com {  get; set; }
        /// <summary>
        /// 型号
        /// </summary>
        public string Spec  { get; set; }
        /// <summary>
        /// 发送消息类型
        /// </summary>
        public MsgType MsgType {  get; set; }
    }
}

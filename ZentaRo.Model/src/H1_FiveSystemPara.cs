namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Only DecodType is a reference type, and it stays null until set. The numbers start at 0 and
    /// the bool starts false.
    /// </summary>
    public class H1_FiveSystemPara
    {
        /// <summary>
        /// 序号
        /// </summary>
        public int Parameter { get; set; }
        /// <summary>
        /// 本机ID
        /// </summary>
        public int KeyId { get; set; }
        /// <summary>
        /// 致盲ID
        /// </summary>
        public int LooseKeyId { get; set; }
        /// <summary>
        /// 解码类型
        /// </summary>
        public string DecodType { get; set; }
        /// <summary>
        /// 组呼识别
        /// </summary>
        public bool GroupCallCode { get; set; }
    }
}
